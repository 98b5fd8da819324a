/*
 * Checks the image-address strip, the ready screen's pop-ups for the image address, print count
 * and batch count, and the multifeed preview, by sending raw board messages and tapping controls.
 * Messages are laid out with Board.Put and Board.PutText. MachineType also serves as a barrier: it
 * resends the panel's own options with a chosen patch source and returns only when the answer
 * arrives. Job sends a set-up message whose default words give an address with per-level
 * templates, batch counting and printing, and Plain zeros those words. Each test moves through
 * Idle, WaitForStart and Scanning with State, and ends with Restore so the shared panel returns to
 * Idle with a plain job and its starting patch source.
 */
using System.Collections;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// The image-address strip, the ready screen's image-address, batch and print count
    /// adjustments, and the multifeed preview.
    /// </summary>
    [Collection("panel")]
    public class ImageAddressTests
    {
        readonly Panel p;
        public ImageAddressTests(Panel panel) { p = panel; }

        /// <summary>
        /// Short form of Panel.Field for the many private-field reads below.
        /// </summary>
        static object F(object o, string name) { return Panel.Field(o, name); }

        /// <summary>
        /// The SCB reports the machine the panel already knows with the given patch source
        /// (indexing is read only with one) and answers once the panel has handled everything sent
        /// before.
        /// </summary>
        void MachineType(PatchDetectionSource patchSource)
        {
            // Built on the UI thread from the current Settings, so every other option is resent
            // unchanged and only word 124 differs. Booleans become 0 or 1, and word 12 is 0 in
            // count-only mode.
            var f = p.OnUi(() => new (int, int)[] { (12, Settings.SCBCountOnlyMode ? 0 : 1), (16, Settings.PrinterInstalled ? 1 : 0),
                (40, (int)Settings.ScannerModel), (76, Settings.ActiveElevatorEnabled ? 1 : 0), (120, (int)Settings.DualStacking),
                (124, (int)patchSource), (132, Settings.ExitTogglePatch), (136, Settings.IDPEnabled ? 1 : 0),
                (160, (int)Settings.DivertersPresent), (164, Settings.StapleDetectionPresent ? 1 : 0) });
            p.Scb.Clear();
            p.Scb.Send(ScannerMessage.MachineType, 176, f);
            p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
        }

        /// <summary>
        /// A job with a patch source: by default image address "A.1.2.3" with templates F / 3333 /
        /// 22 / 111 and leading zeros, batch counting (count 5, level 1) and printing; extra
        /// (offset, value) words change it.
        /// </summary>
        void Job(params (int offset, int value)[] extra)
        {
            MachineType(PatchDetectionSource.CameraPatchDetection);
            // A 1488-byte SetUp message. The header holds the type and length, and the pairs below
            // set the default words.
            byte[] m = new byte[1488];
            Board.Put(m, 0, (int)ScannerMessage.SetUp);
            Board.Put(m, 4, m.Length);
            foreach (var w in new[] { (104, 1), (544, 255), (720, 1), (724, 5), (728, 1), (876, 2), (880, 4) })
                Board.Put(m, w.Item1, w.Item2);
            // The text fields are the address and then the templates for the fixed field and for
            // levels 3, 2 and 1, spaced 18 bytes apart.
            Board.PutText(m, 756, "A.1.2.3");
            Board.PutText(m, 884, "F");
            Board.PutText(m, 902, "3333");
            Board.PutText(m, 920, "22");
            Board.PutText(m, 938, "111");
            // Extras are written last, so an extra at a default's offset overrides that default.
            foreach (var w in extra) Board.Put(m, w.offset, w.value);
            p.Scb.Clear();
            p.Scb.SendRaw(m);
            p.Scb.WaitFor(ScannerMessage.SetUpResponse);
        }

        /// <summary>
        /// Zeros every default word that Job writes except 544, and leaves the text fields as they
        /// are.
        /// </summary>
        static readonly (int, int)[] Plain = { (104, 0), (720, 0), (724, 0), (728, 0), (876, 0), (880, 0) };

        void State(ScannerState s)
        {
            // A 12-byte state message with the state in word 8. The wait makes the state change
            // visible before the caller continues.
            p.Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)s));
            p.WaitUntil(() => p.Ui.GetScannerState() == s);
        }

        /// <summary>
        /// Read when xUnit creates the class for a test, so Restore can put back the patch source
        /// that was in force before that test.
        /// </summary>
        readonly PatchDetectionSource m_patchSource = Settings.PatchDetectionSource;

        /// <summary>Ends at Idle with a plain job and the patch source found at the start.</summary>
        void Restore()
        {
            // Returns to Idle before the plain job and again after the machine type, so the test
            // ends on Idle with both in place.
            p.Idle();
            Job(Plain);
            MachineType(m_patchSource);
            p.Idle();
        }

        /// <summary>Taps the middle of c, at its place on its top-level form.</summary>
        void TapOn(Control c)
        {
            var (root, x, y) = p.OnUi(() =>
            {
                int cx = c.Width / 2, cy = c.Height / 2;
                Control t = c;
                // Adds the offsets of c and of each parent up to, but not including, the top-level
                // control, giving a point in the root's client area. For example, a 20×10 button
                // at (5, 8) inside a panel at (100, 200) is tapped at (115, 213).
                for (; t.Parent != null; t = t.Parent) { cx += t.Left; cy += t.Top; }
                return (t, cx, cy);
            });
            p.Tap(root, x, y);
        }

        /// <summary>
        /// Null while another screen, such as the multifeed preview, replaces the ready screen.
        /// </summary>
        object ReadyScreen() { return p.OnUi(() => F(p.Ui, "m_scanenabled")); }

        /// <summary>Scrolls the ready screen's list with its down arrow until the entry shows, then taps it.</summary>
        void TapEntry(string key)
        {
            object ready = ReadyScreen();
            object scroll = F(ready, "m_itemscroll");
            string text = ResourceString.LoadStr(key);
            ArrayList entries = p.OnUi(() => ((Groups)F(ready, "m_groups")).Entries);
            // Searches on the UI thread for the entry whose description equals the localized text,
            // returning -1 if there is none.
            int index = p.OnUi(() => { for (int i = 0; i < entries.Count; i++) if (((Items)entries[i]).Description == text) return i; return -1; });
            Assert.True(index >= 0, key + " not on the ready screen");
            ArrayList rows = (ArrayList)F(scroll, "m_arraylistArea");
            // Makes at most one down-arrow tap per entry, which is enough to reach the last entry.
            // The list is only ever paged down.
            for (int n = 0; n < entries.Count; n++)
            {
                int first = p.OnUi(() => (int)F(scroll, "m_iIndexFirstItemInView"));
                if (index >= first && index < first + rows.Count) { TapOn((Control)rows[index - first]); return; }
                TapOn((Control)F(F(scroll, "m_buttonsDown"), "m_pictureboxButton"));
            }
            Assert.Fail(key + " never scrolled into view");
        }

        /// <summary>An event with its text, as the board logs and shows it.</summary>
        void Event(EventCode code, Severity severity, string text)
        {
            // A 172-byte EventNotificationwText. Word 32 holds the code, word 36 holds the text
            // length in bytes at two per character (the 9 characters of "Multifeed" give 18), the
            // text starts at 40, and word 168 holds the severity.
            byte[] m = new byte[172];
            Board.Put(m, 0, (int)ScannerMessage.EventNotificationwText);
            Board.Put(m, 4, m.Length);
            foreach (var w in new[] { (8, 2024), (12, 1), (16, 1), (32, (int)code), (36, text.Length * 2), (168, (int)severity) })
                Board.Put(m, w.Item1, w.Item2);
            Board.PutText(m, 40, text);
            p.Scb.SendRaw(m);
        }

        static string Text(object button) { return ((Control)button).Text; }

        [Fact]
        public void TheStripShowsTheJobsAddressPaddedThenTheBoardsAndATapIncrementsALevel()
        {
            try
            {
                p.Idle();
                Job();
                State(ScannerState.WaitForStart);
                ImageAddressArea strip = p.OnUi(() => MainUi.m_imageAddressArea);
                Assert.NotNull(strip);
                // Reads the strip's four buttons in address order: the fixed field, then levels 3,
                // 2 and 1.
                string[] Fields() => p.OnUi(() => new[] { "m_fixedFieldButton", "m_levelThreeButton", "m_levelTwoButton", "m_levelOneButton" }
                    .Select(f => Text(F(strip, f))).ToArray());
                // The job's address, each level padded to its template; the level advanced next (1) is white.
                Assert.Equal(new[] { "A", "0001", "02", "003" }, Fields());
                Assert.Equal(Color.White, p.OnUi(() => ((Control)F(strip, "m_levelOneButton")).ForeColor));

                // The board's UpdateIAData rewrites the address and the batch count.
                byte[] ia = new byte[76];
                // Word 8 is the address text's length in bytes, 20 for the ten characters of
                // A.7.08.009, and word 72 is the batch count.
                Board.Put(ia, 0, (int)ScannerMessage.UpdateIAData);
                Board.Put(ia, 4, 76);
                Board.Put(ia, 8, 20);
                Board.PutText(ia, 12, "A.7.08.009");
                Board.Put(ia, 72, 6);
                p.Scb.SendRaw(ia);
                p.WaitUntil(() => Settings.IABatchCount == 6);
                // The board's text is shown as sent, with no padding to the templates.
                Assert.Equal(new[] { "A", "7", "08", "009" }, Fields());

                // A tap on the level-two field asks the board to increment level 2.
                p.Scb.Clear();
                TapOn((Control)F(strip, "m_levelTwoButton"));
                // The increment request names the tapped level in word 8.
                Assert.Equal(2, Board.Word(p.Scb.WaitFor(ScannerMessage.IncrementImageAddress), 8));

                // A document's info moves to Scanning; its next address and level show on that screen's strip.
                byte[] doc = new byte[264];
                Board.Put(doc, 0, (int)ScannerMessage.DocumentInfo);
                Board.Put(doc, 4, 264);
                Board.Put(doc, 8, 1);
                // Word 184 is 26, the byte length of the 13-character address at offset 188.
                Board.Put(doc, 184, 26);
                Board.PutText(doc, 188, "A.0002.03.005");
                Board.Put(doc, 252, 2);
                Board.Put(doc, 256, 5);
                p.Scb.SendRaw(doc);
                p.WaitUntil(() => Settings.NextImageAddress == "A.0002.03.005");
                // Read again because the Scanning screen has its own strip.
                strip = p.OnUi(() => MainUi.m_imageAddressArea);
                Assert.Equal(new[] { "A", "0002", "03", "005" }, Fields());
                Assert.Equal(Color.White, p.OnUi(() => ((Control)F(strip, "m_levelTwoButton")).ForeColor));
            }
            finally { Restore(); }
        }

        [Fact]
        public void AdjustImageAddressEditsTheLevelsAndSendsTheNewAddress()
        {
            try
            {
                p.Idle();
                Job();
                State(ScannerState.WaitForStart);
                TapEntry("ADJUST_IMAGE_ADDRESS");
                Form popup = p.OnUi(() => (Form)F(ReadyScreen(), "m_popupImageAddressAdjust"));
                // Waits both for the pop-up to show and for its controls to be created.
                p.WaitUntil(() => popup.Visible && F(popup, "m_buttonIncrement") != null);
                Control label = p.OnUi(() => (Control)F(popup, "m_label"));
                // The pop-up opens on level 3, padded to four digits.
                Assert.Equal("0001", p.OnUi(() => label.Text));
                // Level 3 up one, then the level-1 tab up two, then OK.
                TapOn((Control)F(popup, "m_buttonIncrement"));
                Assert.Equal("0002", p.OnUi(() => label.Text));
                TapOn((Control)F(popup, "m_TabButtonLevel1"));
                // Switching to the level-1 tab shows that level's own padded value.
                Assert.Equal("003", p.OnUi(() => label.Text));
                // The tapped tab shows its toggled image, the one left its untoggled image.
                Assert.Equal(new[] { true, false }, p.OnUi(() => new[] { (bool)F(F(popup, "m_TabButtonLevel1"), "m_blToggled"), (bool)F(F(popup, "m_TabButtonLevel3"), "m_blToggled") }));
                TapOn((Control)F(popup, "m_buttonIncrement"));
                TapOn((Control)F(popup, "m_buttonIncrement"));
                Assert.Equal("005", p.OnUi(() => label.Text));
                p.Scb.Clear();
                TapOn((Control)F(F(popup, "m_buttonarea"), "m_buttonsLeft"));
                byte[] sent = p.Scb.WaitFor(ScannerMessage.UpdateIAData);
                // The sent address is decoded as big-endian UTF-16 from offset 12, with word 8 as
                // its byte length.
                Assert.Equal("A.0002.2.5.", System.Text.Encoding.BigEndianUnicode.GetString(sent, 12, Board.Word(sent, 8)));
                // Word 72 keeps the job's batch count of 5.
                Assert.Equal(5, Board.Word(sent, 72));
                Assert.False(p.OnUi(() => popup.Visible));
            }
            finally { Restore(); }
        }

        [Fact]
        public void AdjustPrintCountSendsTheCountAndAdjustBatchCountSendsTheBatch()
        {
            try
            {
                p.Idle();
                Job();
                // Leaving Idle clears any earlier event; a stop while scanning (severity ES_STOP_CPP_CI)
                // then offers the print count on the ready screen.
                State(ScannerState.WaitForStart);
                State(ScannerState.Scanning);
                byte[] doc = new byte[264];
                Board.Put(doc, 0, (int)ScannerMessage.DocumentInfo);
                Board.Put(doc, 4, 264);
                Board.Put(doc, 8, 10);
                // Word 184 is 14, the byte length of A.1.2.4. The wait below checks that the
                // document count has become 10.
                Board.Put(doc, 184, 14);
                Board.PutText(doc, 188, "A.1.2.4");
                Board.Put(doc, 252, 1);
                Board.Put(doc, 256, 5);
                p.Scb.SendRaw(doc);
                Event(EventCode.SCB_LENGTH_STOP_ERROR, Severity.ES_STOP_CPP_CI, "Document too long");
                p.WaitUntil(() => Settings.MessageSeverity == Severity.ES_STOP_CPP_CI && Settings.DocumentCount == 10);
                // Returns to WaitForStart so the ready screen, with its adjust entries, is shown.
                State(ScannerState.WaitForStart);

                TapEntry("ADJUST_PRINT_COUNT");
                Form spin = p.OnUi(() => (Form)F(ReadyScreen(), "m_popupNumericSpin"));
                p.WaitUntil(() => spin.Visible && F(spin, "m_buttonIncrement") != null);
                // The print-count pop-up opens at 11 while the recorded document count is 10.
                Assert.Equal(11, p.OnUi(() => ((PopUpNumericSpin)spin).Value));
                TapOn((Control)F(spin, "m_buttonIncrement"));
                p.Scb.Clear();
                TapOn((Control)F(F(spin, "m_buttonarea"), "m_buttonsLeft"));
                // One increment makes 12, which is sent in word 8; the recorded document count
                // then reads 11.
                Assert.Equal(12, Board.Word(p.Scb.WaitFor(ScannerMessage.PrintCountAdjust), 8));
                Assert.Equal(11u, p.OnUi(() => Settings.DocumentCount));

                TapEntry("ADJUST_BATCH_COUNT");
                spin = p.OnUi(() => (Form)F(ReadyScreen(), "m_popupNumericSpin"));
                p.WaitUntil(() => spin.Visible && F(spin, "m_buttonIncrement") != null);
                // The batch pop-up opens at 4. After one increment, the UpdateIAData carries 6 in
                // word 72 and the address unchanged.
                Assert.Equal(4, p.OnUi(() => ((PopUpNumericSpin)spin).Value));
                TapOn((Control)F(spin, "m_buttonIncrement"));
                p.Scb.Clear();
                TapOn((Control)F(F(spin, "m_buttonarea"), "m_buttonsLeft"));
                byte[] sent = p.Scb.WaitFor(ScannerMessage.UpdateIAData);
                Assert.Equal(6, Board.Word(sent, 72));
                Assert.Equal("A.1.2.4", System.Text.Encoding.BigEndianUnicode.GetString(sent, 12, Board.Word(sent, 8)));
            }
            finally
            {
                // Clears the stop event so its severity does not carry over into later tests.
                p.Scb.Send(ScannerMessage.ClearEventMsgCmd, 12, (8, (int)EventCode.SCB_LENGTH_STOP_ERROR));
                Restore();
            }
        }

        static byte[] Png(Color c)
        {
            // A 40×60 bitmap filled with a single colour and encoded as PNG bytes.
            using (Bitmap b = new Bitmap(40, 60))
            using (Graphics g = Graphics.FromImage(b))
            using (MemoryStream s = new MemoryStream())
            {
                g.Clear(c);
                b.Save(s, System.Drawing.Imaging.ImageFormat.Png);
                return s.ToArray();
            }
        }

        void Push(int side, Color c)
        {
            byte[] png = Png(c);
            // A 20-byte header comes before the PNG: the type, the total length, a word of 1 at
            // offset 8, and the side at offset 12 (0 for front and 1 for rear, as the preview test
            // shows).
            byte[] m = new byte[20 + png.Length];
            Board.Put(m, 0, (int)ScannerMessage.PushImageCmd);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 8, 1);
            Board.Put(m, 12, side);
            png.CopyTo(m, 20);
            p.Scb.SendRaw(m);
        }

        /// <summary>A multifeed stop while scanning, in a simplex-type job that confirms images, front and rear.</summary>
        void MultifeedStop(int response)
        {
            p.Idle();
            // Plain zeros Job's defaults, and the extras written after it set the multifeed
            // response in word 60 plus three more words.
            Job(Plain.Concat(new[] { (60, response), (568, 0), (660, 1), (664, 1) }).ToArray());
            State(ScannerState.WaitForStart);
            State(ScannerState.Scanning);
            Event(EventCode.SCB_UDDS_MULTIFEED_STOP_ERR, Severity.ES_STOP_IMMEDIATE, "Multifeed");
            // The stop returns the panel to WaitForStart, and the wait also requires the ready
            // screen to be built before any image is pushed.
            p.WaitUntil(() => p.Ui.GetScannerState() == ScannerState.WaitForStart && ReadyScreen() != null);
        }

        [Fact]
        public void AMultifeedStopShowsThePushedImagesAndAcceptOrRescanAnswersTheIpb()
        {
            try
            {
                MultifeedStop((int)MultifeedResponse.StopFeederHoldPaperAtExitConfirmImage);
                Push(0, Color.Red);
                p.WaitUntil(() => F(p.Ui, "m_multifeedpreview") != null);
                object preview = p.OnUi(() => F(p.Ui, "m_multifeedpreview"));
                Assert.Null(ReadyScreen());
                // While only the front image has arrived, a wait text is shown.
                Assert.True(p.OnUi(() => ((Control)F(preview, "m_labelText")).Visible), "no wait text before the rear image");
                Push(1, Color.Green);
                p.WaitUntil(() => F(preview, "m_pictureboxRear") != null);
                // Samples the centre pixel of a preview box's image.
                Color Middle(string box) => p.OnUi(() => { Bitmap b = (Bitmap)((PictureBox)F(preview, box)).Image; return b.GetPixel(b.Width / 2, b.Height / 2); });
                // The colours are compared with ToArgb because Color equality also compares names,
                // and a pixel read back is not the named Color.Red.
                Assert.Equal(Color.Red.ToArgb(), Middle("m_pictureboxFront").ToArgb());
                Assert.Equal(Color.Green.ToArgb(), Middle("m_pictureboxRear").ToArgb());
                Assert.False(p.OnUi(() => ((Control)F(preview, "m_labelText")).Visible));

                object buttons = F(preview, "m_buttonarea");
                p.Ipb.Clear();
                TapOn((Control)F(buttons, "m_buttonsRight"));
                // The right button sends Rescan with 0 in word 8, and the left button sends it
                // with 1.
                Assert.Equal(0, Board.Word(p.Ipb.WaitFor(ScannerMessage.Rescan), 8));
                p.Ipb.Clear();
                TapOn((Control)F(buttons, "m_buttonsLeft"));
                Assert.Equal(1, Board.Word(p.Ipb.WaitFor(ScannerMessage.Rescan), 8));
            }
            finally { Restore(); }
        }

        [Fact]
        public void NoPreviewForAJobThatDoesNotConfirmImagesAndNoIaUpdateWhenIdle()
        {
            try
            {
                // The job stops the feeder without rescan: the pushed image is dropped, the ready screen stays.
                MultifeedStop((int)MultifeedResponse.StopFeeder);
                Push(0, Color.Red);
                // Sent as a barrier, so the pushed image has been handled before the checks that
                // follow.
                MachineType(PatchDetectionSource.CameraPatchDetection);
                Assert.Null(p.OnUi(() => F(p.Ui, "m_multifeedpreview")));
                Assert.NotNull(ReadyScreen());

                // An UpdateIAData while Idle leaves the address alone.
                p.Idle();
                Job();
                Assert.NotNull(p.OnUi(() => MainUi.m_imageAddressArea));
                byte[] ia = new byte[76];
                Board.Put(ia, 0, (int)ScannerMessage.UpdateIAData);
                Board.Put(ia, 4, 76);
                // Word 8 is 6, the byte length of B.9.
                Board.Put(ia, 8, 6);
                Board.PutText(ia, 12, "B.9");
                p.Scb.SendRaw(ia);
                // Another barrier, so the checked address reflects the update having been handled,
                // not still pending.
                MachineType(PatchDetectionSource.CameraPatchDetection);
                Assert.Equal("A.1.2.3", p.OnUi(() => Settings.NextImageAddress));
            }
            finally { Restore(); }
        }
    }
}
