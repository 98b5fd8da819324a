using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>From Program's Form1 to the Idle menu (the Panel fixture takes the steps, in order, and keeps what each showed), and the boards' link.</summary>
    [Collection("panel")]
    public class StartTests
    {
        readonly Panel p;
        public StartTests(Panel panel) { p = panel; }

        static string FileName(byte[] upload)
        {
            return System.Text.Encoding.BigEndianUnicode.GetString(upload, 12, Board.Word(upload, 8));
        }

        /// <summary>The text drawn into the splash's lower band, as the set of its dark pixels.</summary>
        static string Text(Bitmap screen)
        {
            var sb = new System.Text.StringBuilder();
            for (int y = 180; y < 240; y++)
                for (int x = 0; x < 320; x++)
                    if (screen.GetPixel(x, y).GetBrightness() < 0.5f) sb.Append(x).Append(',').Append(y).Append(' ');
            return sb.ToString();
        }

        [Fact]
        public void StartShowsTheInitScreenThenTheFirstIdleShowsTheIdleMenu()
        {
            Assert.Equal(new Rectangle(0, 0, 320, 240), p.OnUi(() => p.Form.Bounds));
            Assert.True(File.Exists(Panel.HardDisk + "Settings.xml"), "factory settings not written");
            // The init screen: the model's splash with the INIT_MESSAGE text in its lower band;
            // with no report for 120 s it turns to INIT_FAILED; a board's ImAlive redraws the
            // init text.
            Assert.Equal(ScannerState.Init, p.StartState);
            Assert.Equal(new Size(320, 240), p.StartScreen.Size);
            Assert.Equal(120000, p.StartTimeout);
            string init = Text(p.StartScreen), failed = Text(p.FailedScreen), alive = Text(p.AliveScreen);
            Assert.NotEqual("", init);
            Assert.NotEqual(init, failed);
            Assert.NotEqual(failed, alive);

            // The first Idle asks each board for its override file, then shows the Idle menu.
            Assert.Equal("ScbOverrides.txt", FileName(p.ScbUpload));
            Assert.Equal("IpbOverrides.txt", FileName(p.IpbUpload));
            Assert.NotNull(p.IpbMeters);
            Assert.True(p.IdleMenu);
        }

        [Fact]
        public void BoardMessageIsReadWhenItsHeaderComesInPiecesAndAfterABadHeader()
        {
            // A header whose size is below 8 is dropped, and the next report is still handled.
            byte[] bad = new byte[8];
            Board.Put(bad, 0, (int)ScannerMessage.ScannerState);
            Board.Put(bad, 4, 4);
            p.Scb.SendRaw(bad);
            p.Idle();
            // An Idle report whose header comes in two pieces is handled as one.
            byte[] idle = new byte[12];
            Board.Put(idle, 0, (int)ScannerMessage.ScannerState);
            Board.Put(idle, 4, idle.Length);
            Board.Put(idle, 8, (int)ScannerState.Idle);
            int meters = p.Ipb.Received(ScannerMessage.GetPerformanceMeterReq).Count;
            p.Scb.SendRaw(idle.Take(3).ToArray());
            System.Threading.Thread.Sleep(300);
            p.Scb.SendRaw(idle.Skip(3).ToArray());
            p.WaitUntil(() => p.Ipb.Received(ScannerMessage.GetPerformanceMeterReq).Count > meters);
        }
    }
}
