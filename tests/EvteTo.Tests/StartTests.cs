using System.Drawing;
using System.IO;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>Issue 9: from Program's Form1 to the Idle menu.</summary>
    [Collection("panel")]
    public class StartTests
    {
        readonly Panel p;
        public StartTests(Panel panel) { p = panel; }

        static string FileName(byte[] upload)
        {
            return System.Text.Encoding.BigEndianUnicode.GetString(upload, 12, Board.Word(upload, 8));
        }

        [Fact]
        public void StartShowsTheInitScreenThenTheFirstIdleShowsTheIdleMenu()
        {
            Assert.Equal(new Rectangle(0, 0, 320, 240), p.OnUi(() => p.Form.Bounds));
            // The init screen: the model's splash, with the INIT_MESSAGE text drawn into its
            // lower band (the placeholder splash's band is one plain colour).
            Assert.Equal(ScannerState.Init, p.StartState);
            Assert.Equal(new Size(320, 240), p.StartScreen.Size);
            Color band = p.StartScreen.GetPixel(2, 235);
            bool text = false;
            for (int x = 0; x < 320 && !text; x++)
                for (int y = 180; y < 240 && !text; y++)
                    text = p.StartScreen.GetPixel(x, y) != band;
            Assert.True(text, "no init text");
            Assert.True(File.Exists(Panel.HardDisk + "Settings.xml"), "factory settings not written");

            p.Idle();
            // The first Idle asks each board for its override file, then shows the Idle menu.
            Assert.Equal("ScbOverrides.txt", FileName(p.Scb.WaitFor(ScannerMessage.FileUploadCmd)));
            Assert.Equal("IpbOverrides.txt", FileName(p.Ipb.WaitFor(ScannerMessage.FileUploadCmd)));
            Assert.NotNull(p.OnUi(() => Panel.Field(p.Ui, "m_scanidle")));
            p.Ipb.WaitFor(ScannerMessage.GetPerformanceMeterReq);
        }
    }
}
