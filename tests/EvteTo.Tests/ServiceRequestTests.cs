/*
 * Drives the shared Panel fixture through its IPB and SCB loopback boards and checks what the
 * panel shows and answers. Each test sends board messages with Send or SendRaw. It then polls
 * either the UI, through reflection on private fields (WaitUntil runs its condition on the UI
 * thread), or a board's received record, which WaitCount and WaitFor poll from the test thread.
 * One program instance serves the whole collection, so most tests start from Idle and put pop-ups,
 * flags and files back in finally blocks; a failed test still leaves the next one a usable panel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// The progress pop-up, downloads into the panel, the energy-star countdown,
    /// standby and the IPB's service requests.
    /// </summary>
    [Collection("panel")]
    public class ServiceRequestTests
    {
        readonly Panel p;
        public ServiceRequestTests(Panel panel) { p = panel; }

        /// <summary>Idle, with the IPB's records cleared.</summary>
        void Idle()
        {
            // Clearing first makes later WaitFor calls and Received counts see only what the panel
            // sends during this test.
            p.Ipb.Clear();
            p.Idle();
        }

        /// <summary>
        /// Null whenever no progress pop-up is open, and the tests use that null as the closed
        /// state; it reads a private field, so every use here runs on the UI thread through OnUi or
        /// WaitUntil.
        /// </summary>
        DownloadProgress Progress() { return (DownloadProgress)Panel.Field(p.Ui, "m_progressBar"); }

        void Progress(int seconds, int type, int phase, int status)
        {
            // A 24-byte message whose four fields sit at byte offsets 8, 12, 16 and 20 after the
            // command and length words. Phase 0 with status 0 opens and fills the bar; phase 1
            // reports the result, with status 1 in the self-test test and 0 when closing.
            p.Ipb.Send(ScannerMessage.ProgressBar, 24, (8, seconds), (12, type), (16, phase), (20, status));
        }

        /// <summary>Closes a progress pop-up a failed test left open (2.5 s result, then Idle).</summary>
        void CloseProgress(int type)
        {
            // Acts only when a pop-up is still open, so after a passing test this does nothing.
            if (p.OnUi(() => Progress() != null))
            {
                // A phase 1 result report; the wait below then covers the time the result stays up
                // before the pop-up is removed.
                Progress(0, type, 1, 0);
                p.WaitUntil(() => Progress() == null);
            }
        }

        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern IntPtr XGetImage(IntPtr display, IntPtr drawable, int x, int y, uint width, uint height, UIntPtr planes, int format);
        [DllImport("libX11")] static extern UIntPtr XGetPixel(IntPtr image, int x, int y);
        [DllImport("libX11")] static extern int XDestroyImage(IntPtr image);
        /// <summary>
        /// One display connection, opened on first use and kept for the whole run.
        /// </summary>
        static IntPtr s_display;

        /// <summary>
        /// The screen's pixels as another X client (the user's eye) sees them: only what the
        /// program has flushed to the server.
        /// </summary>
        static ulong[] Screen(Rectangle r)
        {
            if (s_display == IntPtr.Zero) s_display = XOpenDisplay(IntPtr.Zero);
            // Format 2 is ZPixmap, and an all-ones plane mask asks for every plane, so XGetPixel
            // returns each pixel's full value; the rectangle is in root-window, that is screen,
            // coordinates.
            IntPtr image = XGetImage(s_display, XDefaultRootWindow(s_display), r.X, r.Y, (uint)r.Width, (uint)r.Height, new UIntPtr(ulong.MaxValue), 2);
            // Row-major: pixel (x, y) lands at y * Width + x, so the 320x55 band of the self-test
            // gives 17600 values.
            ulong[] pixels = new ulong[r.Width * r.Height];
            for (int y = 0; y < r.Height; y++)
                for (int x = 0; x < r.Width; x++)
                    pixels[y * r.Width + x] = XGetPixel(image, x, y).ToUInt64();
            // The image is freed right after copying; only the copied array is compared.
            XDestroyImage(image);
            return pixels;
        }

        /// <summary>
        /// The same descent as Panel.Tap, without raising events: at each level the point is
        /// shifted into the child's own coordinates. For example, (238, 218) over a child at (200,
        /// 200) continues as (38, 18) inside it. Returns the deepest visible control there, or root
        /// itself when nothing covers the point.
        /// </summary>
        static Control TopAt(Control root, int x, int y)
        {
            Control c = root;
            Point pt = new Point(x, y);
            for (Control child; (child = c.GetChildAtPoint(pt, GetChildAtPointSkip.Invisible)) != null; c = child)
                pt = new Point(pt.X - child.Left, pt.Y - child.Top);
            return c;
        }

        /// <summary>
        /// Polls every 50 ms for up to 10 s; used where a reply is expected a second time and the
        /// test needs a count rather than one message.
        /// </summary>
        void WaitCount(Board b, ScannerMessage cmd, int n)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (b.Received(cmd).Count < n)
            {
                if (DateTime.Now > end) throw new TimeoutException("panel did not send " + n + " x " + cmd);
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void SelfTestProgressOpensFillsAndShowsTheResultThenIdle()
        {
            Idle();
            try
            {
                // Four seconds, the self-test type, phase 0 and status 0: the pop-up opens with
                // the self-test wait text.
                Progress(4, DownloadProgress.iSELF_TEST_BAR, 0, 0);
                p.WaitUntil(() => Progress() != null && Progress().Visible);
                Assert.Equal(ResourceString.LoadStr("SELF_TEST_WAIT"), p.OnUi(() => ((TextArea)Panel.Field(Progress(), "m_textarea")).Text));
                // The main screen stays disabled while the pop-up is up; the end of the test
                // checks that it is enabled again.
                Assert.False(p.OnUi(() => p.Ui.ControlParent.Enabled));
                // The 3 s limit lets the bar advance at least once from 0 on its own.
                p.WaitUntil(() => ((ProgressBarEx)Panel.Field(Progress(), "m_progressbar")).Value > 0, 3000);

                // The result stays up for 2.5 s while the UI thread waits: it must be on screen.
                Rectangle band = p.OnUi(() => Progress().RectangleToScreen(new Rectangle(0, 85, 320, 55)));
                // Captured before the result is sent, so the comparison shows the result reached
                // the X server and not just the control.
                ulong[] before = Screen(band);
                Progress(4, DownloadProgress.iSELF_TEST_BAR, 1, 1);
                // One second falls inside the time the result stays up, while the UI thread is
                // still waiting.
                Thread.Sleep(1000);
                Assert.NotEqual(before, Screen(band));

                // After the result the pop-up is removed and the idle menu comes back.
                p.WaitUntil(() => Progress() == null);
                Assert.True(p.OnUi(() => p.Ui.ControlParent.Enabled));
                Assert.NotNull(p.OnUi(() => Panel.Field(p.Ui, "m_scanidle")));
            }
            finally { CloseProgress(DownloadProgress.iSELF_TEST_BAR); }
        }

        [Fact]
        public void LampWarmupShowsItsCancelButton()
        {
            Idle();
            try
            {
                Progress(6, DownloadProgress.iLAMP_WARMUP_BAR, 0, 0);
                p.WaitUntil(() => Progress() != null && Progress().Visible);
                // (238, 218) is in the pop-up's own client coordinates; the control found there
                // must be the Cancel picture button.
                Control top = p.OnUi(() => TopAt(Progress(), 238, 218));
                Assert.IsType<PictureButton>(top);
                Assert.Equal(ResourceString.LoadStr("CANCEL"), p.OnUi(() => top.Text));
            }
            finally { CloseProgress(DownloadProgress.iLAMP_WARMUP_BAR); }
        }

        static byte[] Download(string name, int size, byte[] md5)
        {
            // Layout of the offer: word 0 the command, word 4 the total length (164), word 12 the
            // file size, word 16 the name's length in bytes (two per character), the name from
            // byte 20, and the 16-byte MD5 at bytes 148 to 163, leaving bytes 20 to 147 for the
            // name.
            byte[] m = new byte[164];
            Board.Put(m, 0, (int)ScannerMessage.FileDownload);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 12, size);
            Board.Put(m, 16, name.Length * 2);
            Board.PutText(m, 20, name);
            Array.Copy(md5, 0, m, 148, 16);
            return m;
        }

        static byte[] WriteFile(byte[] file)
        {
            // The whole file follows an 8-byte header of command and total length, so the
            // 16388-byte file makes a 16396-byte message and the first 16392-byte read takes 16384
            // bytes of data.
            byte[] m = new byte[8 + file.Length];
            Board.Put(m, 0, (int)ScannerMessage.WriteFile);
            Board.Put(m, 4, m.Length);
            file.CopyTo(m, 8);
            return m;
        }

        [Fact]
        public void BoardDownloadsAFileIntoThePanel()
        {
            // 16388 bytes: the first chunk the panel reads (16392) holds the header and all
            // but the last 4 bytes of the file.
            string path = Panel.HardDisk + "NewI17Test.bin";
            byte[] file = new byte[16388];
            // The fixed seed 17 gives the same content on every run.
            new Random(17).NextBytes(file);
            Idle();
            p.Ipb.Clear();
            try
            {
                // The panel stores the download under a "New" prefix, as path shows; the checksum
                // is taken over exactly the bytes sent next.
                p.Ipb.SendRaw(Download("I17Test.bin", file.Length, MD5.Create().ComputeHash(file)));
                // Word 8 of the first response is 1 when the offer is accepted.
                Assert.Equal(1, Board.Word(p.Ipb.WaitFor(ScannerMessage.FileDownloadResponse), 8));
                p.Ipb.SendRaw(WriteFile(file));
                WaitCount(p.Ipb, ScannerMessage.FileDownloadResponse, 2);
                // Index 1 is the response to the data, since the record was cleared before the
                // offer; 1 there means the write and the checksum succeeded.
                Assert.Equal(1, Board.Word(p.Ipb.Received(ScannerMessage.FileDownloadResponse)[1], 8));
                Assert.Equal(file, File.ReadAllBytes(path));

                // The link still carries commands after the download.
                p.Ipb.Send(ScannerMessage.Version, 8);
                // A reply shows the panel went back to reading whole commands after the file's
                // data.
                p.Ipb.WaitFor(ScannerMessage.VersionReponse);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void DownloadWithAWrongChecksumIsRefusedAndNotWritten()
        {
            string path = Panel.HardDisk + "NewI17Bad.txt";
            byte[] file = Encoding.ASCII.GetBytes("not what the checksum says\r\n");
            Idle();
            p.Ipb.Clear();
            try
            {
                // Sixteen bytes of 1 stand in the checksum field and do not match the text's MD5.
                p.Ipb.SendRaw(Download("I17Bad.txt", file.Length, Enumerable.Repeat((byte)1, 16).ToArray()));
                p.Ipb.WaitFor(ScannerMessage.FileDownloadResponse);
                p.Ipb.SendRaw(WriteFile(file));
                WaitCount(p.Ipb, ScannerMessage.FileDownloadResponse, 2);
                // The refusal comes only after the data: word 8 of the second response is 0.
                Assert.Equal(0, Board.Word(p.Ipb.Received(ScannerMessage.FileDownloadResponse)[1], 8));
                // The panel also sends the IPB an Event whose word 8 must be 4002.
                Assert.Equal(4002, Board.Word(p.Ipb.WaitFor(ScannerMessage.Event), 8));
                // Nothing is left under the New name after a refused download.
                Assert.False(File.Exists(path));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void WriteFileCompletionShowsDownloadCompleteOrFailed()
        {
            Idle();
            try
            {
                // Set on the UI thread, where the program reads its statics; at 0, the chunk
                // response below brings up the download result text.
                p.OnUi(() => { Settings.OverrideDownloadCount = 0; });
                // Word 8 is 1 for success; word 12 carries a written length of 10.
                p.Scb.Send(ScannerMessage.WriteChunkResponse, 16, (8, 1), (12, 10));
                p.WaitUntil(() => Panel.Field(p.Ui, "m_textarea") != null);
                Assert.Equal(ResourceString.LoadStr("DOWNLOAD_COMPLETE"), p.OnUi(() => ((TextArea)Panel.Field(p.Ui, "m_textarea")).Text));
                // A second response with 0 in both words turns the same text area to the failure
                // text.
                p.Scb.Send(ScannerMessage.WriteChunkResponse, 16, (8, 0), (12, 0));
                p.WaitUntil(() => ((TextArea)Panel.Field(p.Ui, "m_textarea")).Text == ResourceString.LoadStr("DOWNLOAD_FAILED"));
            }
            finally
            {
                // The panel ignores state reports after a download completes (it awaits a restart).
                p.OnUi(() => typeof(MainUi).GetField("m_bDownloadCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(p.Ui, false));
                // Back to Idle, which needs the flag above cleared or its wait would time out.
                Idle();
            }
        }

        [Fact]
        public void EnergyStarCountdownCountsAndEitherCancelReturnsToIdle()
        {
            // Both lookups read private fields and must run on the UI thread, as WaitUntil and
            // OnUi do.
            Func<PopUpCountdown> popup = () => (PopUpCountdown)Panel.Field(p.Ui, "m_countDownPopUp");
            Func<string> count = () => ((Label)Panel.Field(popup(), "m_countLabel")).Text;
            Idle();
            p.Ipb.Clear();
            try
            {
                // The operator's Cancel.
                p.Ipb.Send(ScannerMessage.EnergyStarCountDown, 16, (8, 30), (12, 0));
                // The send above puts 30 seconds at word 8 and 0 at word 12; while the pop-up is
                // up, the idle menu's field is null.
                p.WaitUntil(() => popup() != null && popup().Visible);
                Assert.Null(p.OnUi(() => Panel.Field(p.Ui, "m_scanidle")));
                // Starting from 30, ":29" within 3 s shows the countdown ticks on its own.
                p.WaitUntil(() => count() == ":29", 3000);
                PopUpCountdown shown = p.OnUi(popup);
                // At x 238, 22 pixels above the pop-up's bottom edge, is its Cancel button.
                p.Tap(shown, 238, p.OnUi(() => shown.ClientSize.Height) - 22);
                // The pop-up hides, the idle menu comes back and the main screen is enabled again,
                // all checked in one condition.
                p.WaitUntil(() => !shown.Visible && Panel.Field(p.Ui, "m_scanidle") != null && p.Ui.ControlParent.Enabled);
                // The operator's cancel is also reported to the IPB as activity.
                p.Ipb.WaitFor(ScannerMessage.ActivityNotification);

                // Again, and the board's cancel.
                p.Ipb.Send(ScannerMessage.EnergyStarCountDown, 16, (8, 20), (12, 0));
                // Each countdown builds a new pop-up, hence popup() != shown; starting from 20,
                // the label first shows ":20".
                p.WaitUntil(() => popup() != null && popup() != shown && popup().Visible && count() == ":20");
                // The board's cancel: 0 seconds, with 1 at word 12; the pop-up field is then
                // cleared to null.
                p.Ipb.Send(ScannerMessage.EnergyStarCountDown, 16, (8, 0), (12, 1));
                p.WaitUntil(() => popup() == null && Panel.Field(p.Ui, "m_scanidle") != null && p.Ui.ControlParent.Enabled);
            }
            finally
            {
                // A pop-up left open by a failure is cancelled the board's way before Idle.
                if (p.OnUi(() => popup() != null && popup().Visible))
                    p.Ipb.Send(ScannerMessage.EnergyStarCountDown, 16, (8, 0), (12, 1));
                Idle();
            }
        }

        [Fact]
        public void EnterStandbyWritesTheSettingsAndAnswers54()
        {
            string settings = Panel.HardDisk + "Settings.xml";
            Idle();
            p.Ipb.Clear();
            // An old timestamp makes any write by the panel show up as a later year; the file must
            // already exist, or SetLastWriteTime throws.
            File.SetLastWriteTime(settings, new DateTime(2000, 1, 1));
            p.Ipb.Send(ScannerMessage.EnterStandyRequest, 8);
            // The check follows at once, so the write must be done by the time the response
            // reaches the board.
            p.Ipb.WaitFor(ScannerMessage.EnterStandyResponse);
            Assert.True(File.GetLastWriteTime(settings).Year > 2000, "settings not written");
        }

        [Fact]
        public void VersionRequestAnswersTheProgramVersion()
        {
            p.Ipb.Clear();
            p.Ipb.Send(ScannerMessage.Version, 8);
            byte[] m = p.Ipb.WaitFor(ScannerMessage.VersionReponse);
            // The answer is compared with the version of the assembly that holds MainUi.
            Version v = typeof(MainUi).Assembly.GetName().Version;
            // Word 4, the message length, is 24; Major, Minor, Build and Revision follow at 8, 12,
            // 16 and 20.
            Assert.Equal(new[] { 24, v.Major, v.Minor, v.Build, v.Revision },
                new[] { 4, 8, 12, 16, 20 }.Select(o => Board.Word(m, o)));
        }

        [Fact]
        public void SerialNumberIsWrittenSentToTheScbAndAnswered()
        {
            string file = Panel.HardDisk + "SerialNumber.dat";
            p.Ipb.Clear();
            p.Scb.Clear();
            try
            {
                p.Ipb.Send(ScannerMessage.SetSerialNumberCmd, 12, (8, 24680));
                // The panel forwards the number to the SCB in a MachineType message, at word 32.
                Assert.Equal(24680, Board.Word(p.Scb.WaitFor(ScannerMessage.MachineType), 32));
                // SerialNumber.dat starts with the number as a 4-byte int in BitConverter's byte
                // order.
                Assert.Equal(24680, BitConverter.ToInt32(File.ReadAllBytes(file), 0));
                p.Ipb.Send(ScannerMessage.GetSerialNumberRequest, 8);
                // Read back through the IPB, at word 8.
                Assert.Equal(24680, Board.Word(p.Ipb.WaitFor(ScannerMessage.GetSerialNumberResponse), 8));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void GetLogAnswersTheTrace()
        {
            p.Ipb.Clear();
            p.Ipb.Send(ScannerMessage.GetLogRequest, 8);
            byte[] m = p.Ipb.WaitFor(ScannerMessage.GetLogResponse);
            // Word 4 is the whole message length, header included.
            Assert.Equal(m.Length, Board.Word(m, 4));
            // The trace after the 8-byte header is ASCII and already names this request.
            Assert.Contains("GetLogRequest", Encoding.ASCII.GetString(m, 8, m.Length - 8));
        }

        [Fact]
        public void ClearFlashDeletesTouchCalibrationAndAlterations()
        {
            string[] files = { Panel.HardDisk + "TouchCal.Dat", Panel.HardDisk + "AltParams.txt" };
            // Current contents are kept (null when a file is missing) so the finally block can
            // bring each file back or remove it.
            byte[][] kept = files.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            try
            {
                // Placeholder files give the panel something to delete.
                foreach (string f in files) File.WriteAllText(f, "x");
                p.Ipb.Send(ScannerMessage.ClearFlash, 8);
                // Polled, because the deletion sends no answer to wait for.
                p.WaitUntil(() => files.All(f => !File.Exists(f)));
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                    if (kept[i] != null) File.WriteAllBytes(files[i], kept[i]);
                    else File.Delete(files[i]);
            }
        }
    }
}
