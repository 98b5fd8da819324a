/*
 * Checks the Settings screen by acting as the SCB and as the operator. Open reports a machine
 * type, rebuilds the menus and taps down to Settings; TapRow, OpenRow and Choose scroll and tap
 * list rows and pop-up buttons at fixed screen points, which TapScreen turns into each form's
 * client coordinates. What the panel did is read back from private fields, the SCB's received
 * messages and Settings.xml. Run snapshots the static settings named in Kept and the tone table on
 * the UI thread, then restores and rewrites them, because every test in the collection shares one
 * running program.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// The Settings screen and its pop-ups, kept in Settings.xml. Each test opens the
    /// screen from the idle menu after the board's machine type, taps as the operator does (screen
    /// points of the 320x240 window), and shows a restart as the program's own ReadSettings of the
    /// saved file.
    /// </summary>
    [Collection("panel")]
    public class SettingsTests
    {
        readonly Panel p;
        public SettingsTests(Panel panel) { p = panel; }

        /// <summary>
        /// Model numbers sent in the MachineType message, taken from BlazeModel.
        /// </summary>
        const int BlazeII = (int)BlazeModel.i5650, Blaze = (int)BlazeModel.i5200;
        // Rows of a list, its arrows and the two buttons, on the screen.
        static readonly int[] RowY = { 72, 107, 142, 177 };
        /// <summary>
        /// ArrowX with UpY or DownY taps the list's scroll arrows; Ok and Cancel are the x
        /// positions of the two bottom buttons at ButtonY. RowY has four entries, so a list shows
        /// four rows at a time, and TapRow uses that length as the page size.
        /// </summary>
        const int ArrowX = 300, UpY = 76, DownY = 122, Ok = 80, Cancel = 240, ButtonY = 218;

        // What the machine type and these tests change, put back after each test.
        static readonly string[] Kept = { "ScannerModel", "ActiveElevatorEnabled", "DualStacking", "ExitTogglePatch",
            "StapleDetectionPresent", "StapleDetectionEnabled", "PrinterInstalled", "PatchDetectionSource", "IDPEnabled",
            "DivertersPresent", "SCBCountOnlyMode", "UserCounterEnabled", "Counter", "Volume", "PrinterUnits", "OmitStyle" };

        /// <summary>
        /// Rows and choices are matched by this resource text, so the tests follow the current
        /// language.
        /// </summary>
        static string Text(string key) { return ResourceString.LoadStr(key); }

        /// <summary>
        /// The file on disk as the program last wrote it.
        /// </summary>
        static string Xml() { return File.ReadAllText(Panel.HardDisk + "Settings.xml"); }

        /// <summary>Runs a test and then puts the settings, the idle menu and the files back.</summary>
        void Run(Action test)
        {
            // Each name must be a public static property of Settings; the values are read on the
            // UI thread, where the program changes them.
            var props = Kept.Select(n => typeof(Settings).GetProperty(n)).ToArray();
            object[] saved = p.OnUi(() => props.Select(x => x.GetValue(null)).ToArray());
            // Cloned, so later changes to the live array do not alter the saved copy.
            byte[] tones = p.OnUi(() => (byte[])Settings.GetToneFromEventArray().Clone());
            try { test(); }
            finally
            {
                p.OnUi(() =>
                {
                    // Child pop-ups are closed first, so a test that failed inside a dialog leaves
                    // none over the next test's taps.
                    Settings.GetSettingsPopUp.CloseChildDialogs();
                    // Restored before WriteSettings, so the file again holds the values from
                    // before the test.
                    for (int i = 0; i < props.Length; i++) props[i].SetValue(null, saved[i]);
                    Settings.SetToneFromEventArray(tones);
                    Settings.WriteSettings();
                    // The counter area and the menus are rebuilt from the restored values.
                    CountArea.SetCounterType(Settings.Counter, Settings.UserCounterEnabled || JobSetup.BatchCountEnabled);
                    p.Ui.LanguageChange();
                });
            }
        }

        /// <summary>
        /// The board reports its machine type, and the operator opens Settings from the idle menu.
        /// The screen builds its rows once; LanguageChange is the program's own rebuild of the idle
        /// menu and the settings screen.
        /// </summary>
        PopUpSettings Open(int model, int elevator = 1, int dualStack = 1, int patch = 3, int staple = 1, int stapleOn = 1)
        {
            // Starts from Idle; the SCB record is cleared so the MachineTypeResponse awaited
            // answers this report.
            p.Idle();
            p.Scb.Clear();
            // 176 bytes: 1 at byte 12, the model at 40, the elevator at 76, dual stacking at 120,
            // the patch at 132 and staple detection presence at 164.
            p.Scb.Send(ScannerMessage.MachineType, 176, (12, 1), (40, model), (76, elevator), (120, dualStack),
                (132, patch), (164, staple));
            p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
            // A BlazeII with staple detection present makes the panel ask the SCB whether
            // detection is on; the reply sets StapleDetectionEnabled, polled until it matches.
            if (staple == 1 && model == BlazeII)
            {
                p.Scb.WaitFor(ScannerMessage.GetStapleDetection);
                p.Scb.Send(ScannerMessage.GetStapleDetectionReply, 12, (8, stapleOn));
                p.WaitUntil(() => Settings.StapleDetectionEnabled == (stapleOn == 1));
            }
            p.OnUi(() => p.Ui.LanguageChange());
            // Three taps on the down arrow bring the end of the idle menu into view.
            for (int i = 0; i < 3; i++) p.Tap(p.Form, ArrowX, DownY);
            p.Tap(p.Form, 100, 212);      // Settings, the idle menu's last row
            // The pop-up is taken from Settings after the tap and waited on until shown.
            PopUpSettings s = p.OnUi(() => Settings.GetSettingsPopUp);
            p.WaitUntil(() => s.Visible);
            // Cleared again, so each test sees only what its own taps send to the SCB.
            p.Scb.Clear();
            return s;
        }

        void TapScreen(Form f, int x, int y)
        {
            // Form.Location is in screen coordinates, so a screen point (80, 218) on a pop-up at
            // (0, 20) becomes (80, 198) for Tap; this holds when the client area starts at the
            // form's Location.
            var at = p.OnUi(() => f.Location);
            p.Tap(f, x - at.X, y - at.Y);
        }

        Items[] Rows(Form f)
        {
            // All rows the list was built with, in view or not, in list order.
            return p.OnUi(() => ((Groups)Panel.Field(f, "m_groups")).Entries.Cast<Items>().ToArray());
        }

        Items Row(Form f, string key)
        {
            // Null when no row carries that text.
            return Rows(f).FirstOrDefault(i => i.Description == Text(key));
        }

        /// <summary>Scrolls the list with its arrows until the row is in view, then taps it.</summary>
        void TapRow(Form f, string description)
        {
            // The index in the whole list, compared with the first row in view to choose arrow
            // taps.
            int index = Array.FindIndex(Rows(f), i => i.Description == description);
            Assert.True(index >= 0, "no row " + description);
            var scroll = p.OnUi(() => Panel.Field(f, "m_itemscroll"));
            Func<int> first = () => p.OnUi(() => (int)Panel.Field(scroll, "m_iIndexFirstItemInView"));
            while (index >= first() + RowY.Length) TapScreen(f, ArrowX, DownY);
            while (index < first()) TapScreen(f, ArrowX, UpY);
            // Example: index 5 with the view starting at 0; down taps repeat while 5 >= first + 4,
            // that is until first reaches 2, and then the tap goes to RowY[5 - 2], y 177.
            TapScreen(f, 100, RowY[index - first()]);
        }

        /// <summary>Taps a settings row and returns the pop-up it opened.</summary>
        T OpenRow<T>(PopUpSettings s, string key, string field) where T : Form
        {
            TapRow(s, Text(key));
            // Read once after the tap; if the row opened nothing, popup stays null and the wait
            // below times out.
            T popup = p.OnUi(() => (T)Panel.Field(s, field));
            p.WaitUntil(() => popup != null && popup.Visible);
            return popup;
        }

        string Selected(Form popup)
        {
            // Single fails the check unless exactly one row is marked selected.
            return Rows(popup).Single(i => i.Selected).Description;
        }

        /// <summary>Taps the choice and OK; the pop-up closes.</summary>
        void Choose(Form popup, string description)
        {
            TapRow(popup, description);
            TapScreen(popup, Ok, ButtonY);
            p.WaitUntil(() => !popup.Visible);
        }

        void Close(PopUpSettings s)
        {
            // The tests that check Settings.xml read it only after this close.
            TapScreen(s, Cancel, ButtonY);
            p.WaitUntil(() => !s.Visible);
        }

        /// <summary>The next start: the in-memory value is changed, then ReadSettings reads the file.</summary>
        T Restart<T>(Action change, Func<T> value)
        {
            // The in-memory value is changed first, so a passing check proves ReadSettings took
            // its value from the file; all three steps run in one UI call, with no other UI
            // messages handled between them.
            return p.OnUi(() => { change(); Settings.ReadSettings(); return value(); });
        }

        [Fact]
        public void RowsFollowTheMachineType()
        {
            Run(() =>
            {
                // A Blaze without dual stacking and without staple detection.
                PopUpSettings s = Open(Blaze, dualStack: 0, staple: 0);
                // Six rows; LANGUAGE is among them here and is absent from the BlazeII list below.
                Assert.Equal(new[] { "USER_COUNTER", "AUTOMATIC_ELEVATOR", "LANGUAGE", "VOLUME", "TONES", "PRINTER_UNITS" }
                    .Select(Text), Rows(s).Select(i => i.Description));
                Close(s);
                // A BlazeII with the defaults of Open: elevator on, dual stacking, patch 3 and
                // staple detection on.
                s = Open(BlazeII);
                Assert.Equal(new[] { "USER_COUNTER", "EXIT_TRAY_TOGGLE_PATCH", "AUTOMATIC_ELEVATOR", "STAPLE_DETECTION",
                    "VOLUME", "TONES", "PRINTER_UNITS", "OMIT_TYPE", "APPLICATION_OVERRIDES", "RESET_ALL_SETTINGS" }
                    .Select(Text), Rows(s).Select(i => i.Description));
                // The application overrides row opens its screen.
                Form overrides = OpenRow<PopUpApplicationOverrides>(s, "APPLICATION_OVERRIDES", "m_popUpApplicationOverrides");
                // The overrides screen closes with its own Cancel before the settings screen is
                // closed.
                TapScreen(overrides, Cancel, ButtonY);
                p.WaitUntil(() => !overrides.Visible);
                Close(s);
            });
        }

        [Fact]
        public void UserCounterIsSavedAndReadBackAtTheNextStart()
        {
            Run(() =>
            {
                PopUpSettings s = Open(BlazeII);
                // The row's Actual column shows the current value, OFF at this point.
                Assert.Equal(Text("OFF"), Row(s, "USER_COUNTER").Actual);
                Form popup = OpenRow<PopUpUserCounter>(s, "USER_COUNTER", "m_popUpUserCounter");
                Assert.Equal(Text("OFF"), Selected(popup));
                Choose(popup, Text("ON"));
                Assert.Equal(Text("ON"), Row(s, "USER_COUNTER").Actual);
                Close(s);
                // Closing the settings screen has written the choice to the file.
                Assert.Contains("<UserCounter Enabled=\"True\" />", Xml());
                // Restart sets false in memory, so true can only come from the file.
                Assert.True(Restart(() => Settings.UserCounterEnabled = false, () => Settings.UserCounterEnabled));
                // A file cut short is replaced with the factory settings at the next start.
                File.WriteAllText(Panel.HardDisk + "Settings.xml", "<Settings><UserCounter Enabled=\"True\" />");
                // The cut-short file, with no closing tag, reads back as false, and the rewritten
                // file holds the factory value.
                Assert.False(Restart(() => { }, () => Settings.UserCounterEnabled));
                Assert.Contains("<UserCounter Enabled=\"False\" />", Xml());
            });
        }

        [Fact]
        public void ExitTrayTogglePatchIsSentToTheBoard()
        {
            Run(() =>
            {
                PopUpSettings s = Open(BlazeII, patch: 3);
                // GetExitTogglePatchString turns the patch number into the text shown, both in the
                // row and in the pop-up's list.
                Assert.Equal(Settings.GetExitTogglePatchString(3), Row(s, "EXIT_TRAY_TOGGLE_PATCH").Actual);
                Form popup = OpenRow<PopUpToggleExit>(s, "EXIT_TRAY_TOGGLE_PATCH", "m_popUpToggleExit");
                Assert.Equal(Settings.GetExitTogglePatchString(3), Selected(popup));
                // OK without a tap keeps the current patch.
                TapScreen(popup, Ok, ButtonY);
                // Even an unchanged choice sends DualStackingTogglePatchCmd: 1 at word 8, and the
                // patch, 3, at word 12.
                byte[] sent = p.Scb.WaitFor(ScannerMessage.DualStackingTogglePatchCmd);
                Assert.Equal(new[] { 1, 3 }, new[] { Board.Word(sent, 8), Board.Word(sent, 12) });
                // Cleared so the next WaitFor returns the second command, not this one.
                p.Scb.Clear();
                popup = OpenRow<PopUpToggleExit>(s, "EXIT_TRAY_TOGGLE_PATCH", "m_popUpToggleExit");
                Choose(popup, Settings.GetExitTogglePatchString(1));
                sent = p.Scb.WaitFor(ScannerMessage.DualStackingTogglePatchCmd);
                // Choosing patch 1 sends 1 and 1.
                Assert.Equal(new[] { 1, 1 }, new[] { Board.Word(sent, 8), Board.Word(sent, 12) });
                Assert.Equal(Settings.GetExitTogglePatchString(1), Row(s, "EXIT_TRAY_TOGGLE_PATCH").Actual);
                Close(s);
            });
        }

        [Fact]
        public void AutomaticElevatorIsSentToTheBoard()
        {
            Run(() =>
            {
                PopUpSettings s = Open(BlazeII, elevator: 1);
                Assert.Equal(Text("ON"), Row(s, "AUTOMATIC_ELEVATOR").Actual);
                Form popup = OpenRow<PopUpElevator>(s, "AUTOMATIC_ELEVATOR", "m_popUpElevator");
                Assert.Equal(Text("ON"), Selected(popup));
                Choose(popup, Text("OFF"));
                // Word 8 is 0 for off.
                Assert.Equal(0, Board.Word(p.Scb.WaitFor(ScannerMessage.EnableActiveElevator), 8));
                Assert.Equal(Text("OFF"), Row(s, "AUTOMATIC_ELEVATOR").Actual);
                Close(s);
            });
        }

        [Fact]
        public void StapleDetectionIsSentToTheBoard()
        {
            Run(() =>
            {
                PopUpSettings s = Open(BlazeII, staple: 1, stapleOn: 1);
                Assert.Equal(Text("ON"), Row(s, "STAPLE_DETECTION").Actual);
                Form popup = OpenRow<PopUpStapleDetect>(s, "STAPLE_DETECTION", "m_popUpStapleDetect");
                Assert.Equal(Text("ON"), Selected(popup));
                Choose(popup, Text("OFF"));
                // As for the elevator, 0 at word 8 turns detection off.
                Assert.Equal(0, Board.Word(p.Scb.WaitFor(ScannerMessage.SetStapleDetection), 8));
                Assert.Equal(Text("OFF"), Row(s, "STAPLE_DETECTION").Actual);
                Close(s);
            });
        }

        [Fact]
        public void VolumeIsSavedAndReadBackAtTheNextStart()
        {
            Run(() =>
            {
                // Set first, so the test starts from NORMAL whatever earlier tests left.
                p.OnUi(() => Settings.Volume = Settings.Volumes.NORMAL);
                PopUpSettings s = Open(BlazeII);
                Assert.Equal(Text("NORMAL"), Row(s, "VOLUME").Actual);
                Form popup = OpenRow<PopUpVolume>(s, "VOLUME", "m_popUpVolume");
                Assert.Equal(Text("NORMAL"), Selected(popup));
                Choose(popup, Text("MEDIUM"));
                Assert.Equal(Text("MEDIUM"), Row(s, "VOLUME").Actual);
                Close(s);
                // The level is saved as the enum's number.
                Assert.Contains("<Volume Level=\"" + (int)Settings.Volumes.MEDIUM + "\" />", Xml());
                Assert.Equal(Settings.Volumes.MEDIUM,
                    Restart(() => Settings.Volume = Settings.Volumes.NORMAL, () => Settings.Volume));
            });
        }

        [Fact]
        public void ToneOfAnEventIsSavedAndReadBackAtTheNextStart()
        {
            Run(() =>
            {
                PopUpSettings s = Open(BlazeII);
                Form tones = OpenRow<PopUpToneSelect>(s, "TONES", "m_popUpToneSelect");
                // JAM's row in the tone list shows the event's current tone.
                Items jam = Row(tones, "JAM");
                Assert.Equal(Settings.GetToneStringFromEvent(Settings.ToneEvent.Jam), jam.Actual);
                TapRow(tones, jam.Description);
                // Tapping the row opens a second pop-up, held by the tone list, for that event's
                // tone.
                Form popup = p.OnUi(() => (Form)Panel.Field(tones, "m_popUpToneEvent"));
                p.WaitUntil(() => popup.Visible);
                Assert.Equal(Settings.GetToneStringFromEvent(Settings.ToneEvent.Jam), Selected(popup));
                Choose(popup, Settings.GetToneString(Settings.ToneType.Chimes));
                Assert.Equal(Settings.GetToneString(Settings.ToneType.Chimes), Row(tones, "JAM").Actual);
                // Cancel on the tone list does not undo the choice: the file below still holds
                // Chimes after the settings screen closes.
                TapScreen(tones, Cancel, ButtonY);
                p.WaitUntil(() => !tones.Visible);
                Close(s);
                Assert.Contains("<ToneEvents Jam=\"" + (int)Settings.ToneType.Chimes + "\" />", Xml());
                // Ding is in memory before ReadSettings, so Chimes must come from the file.
                Assert.Equal(Settings.ToneType.Chimes, Restart(
                    () => Settings.SetToneFromEvent(Settings.ToneEvent.Jam, Settings.ToneType.Ding),
                    () => Settings.GetToneFromEvent(Settings.ToneEvent.Jam)));
            });
        }

        [Fact]
        public void PrinterUnitsAreSavedAndReadBackAtTheNextStart()
        {
            Run(() =>
            {
                p.OnUi(() => Settings.PrinterUnits = Settings.PrinterUnitsType.English);
                PopUpSettings s = Open(BlazeII);
                Assert.Equal(Text("PRINTER_UNITS_ENGLISH"), Row(s, "PRINTER_UNITS").Actual);
                Form popup = OpenRow<PopUpPrintSetup>(s, "PRINTER_UNITS", "m_popUpPrintSetup");
                Assert.Equal(Text("PRINTER_UNITS_ENGLISH"), Selected(popup));
                Choose(popup, Text("PRINTER_UNITS_METRIC"));
                Assert.Equal(Text("PRINTER_UNITS_METRIC"), Row(s, "PRINTER_UNITS").Actual);
                Close(s);
                // Metric is saved as 2.
                Assert.Contains("<PrinterUnits Value=\"2\" />", Xml());
                Assert.Equal(Settings.PrinterUnitsType.Metric,
                    Restart(() => Settings.PrinterUnits = Settings.PrinterUnitsType.English, () => Settings.PrinterUnits));
            });
        }

        [Fact]
        public void OmitStyleIsSavedAndReadBackAtTheNextStart()
        {
            Run(() =>
            {
                p.OnUi(() => Settings.OmitStyle = Settings.OMITStyle.Toggle);
                PopUpSettings s = Open(BlazeII);
                Assert.Equal(Text("OMIT_TOGGLE"), Row(s, "OMIT_TYPE").Actual);
                Form popup = OpenRow<PopUpOMITStyle>(s, "OMIT_TYPE", "m_popUpOMITStyle");
                Assert.Equal(Text("OMIT_TOGGLE"), Selected(popup));
                Choose(popup, Text("OMIT_SINGLE"));
                Assert.Equal(Text("OMIT_SINGLE"), Row(s, "OMIT_TYPE").Actual);
                Close(s);
                // Single is saved as 0.
                Assert.Contains("<OMITStyle Value=\"0\" />", Xml());
                Assert.Equal(Settings.OMITStyle.Single,
                    Restart(() => Settings.OmitStyle = Settings.OMITStyle.Toggle, () => Settings.OmitStyle));
            });
        }

        /// <summary>Answers each override file the panel offers a board, as a board does.</summary>
        static void Accept(Board b, int timeoutMs)
        {
            byte[] offer;
            // With no offer in time, Accept returns without answering, so a board offered nothing
            // does not fail the test.
            try { offer = b.WaitFor(ScannerMessage.FileDownload, timeoutMs); }
            catch (TimeoutException) { return; }
            // Cleared before answering, so the WriteFile awaited next belongs to this offer.
            b.Clear();
            // Word 8 of 1 accepts the offer.
            b.Send(ScannerMessage.FileDownloadResponse, 12, (8, 1));
            byte[] file = b.WaitFor(ScannerMessage.WriteFile);
            // The reply reports success at word 8 and, at word 12, the file's length without its
            // 8-byte header.
            b.Send(ScannerMessage.WriteChunkResponse, 16, (8, 1), (12, file.Length - 8));
        }

        [Fact]
        public void ResetAllRestoresFactorySettingsAndTellsTheBoards()
        {
            Run(() =>
            {
                // An override in use, already sent to the boards.
                p.OnUi(() => { HostOverrides.PaperSource = 1; HostOverrides.UpdateOverrideFiles(); });
                // The SCB gets up to 3 s to be offered its override file, the IPB half a second;
                // Accept lets either pass when nothing comes.
                Accept(p.Scb, 3000);
                Accept(p.Ipb, 500);
                p.OnUi(() =>
                {
                    Settings.UserCounterEnabled = true;
                    Settings.Volume = Settings.Volumes.HIGH;
                    Settings.PrinterUnits = Settings.PrinterUnitsType.Metric;
                    Settings.OmitStyle = Settings.OMITStyle.Single;
                });
                // Elevator off, patch 3 and staple detection off, so each can be seen to change on
                // reset.
                PopUpSettings s = Open(BlazeII, elevator: 0, patch: 3, staple: 1, stapleOn: 0);
                // No leaves everything as it was.
                TapRow(s, Text("RESET_ALL_SETTINGS"));
                Form yesno = p.OnUi(() => (Form)Panel.Field(s, "m_popupyesno"));
                p.WaitUntil(() => yesno.Visible);
                // Cancel answers No.
                TapScreen(yesno, Cancel, ButtonY);
                p.WaitUntil(() => !yesno.Visible);
                // Still true, so nothing was reset.
                Assert.True(p.OnUi(() => Settings.UserCounterEnabled));

                // Cleared so the IPB's offer after the reset is not mixed with the earlier one.
                p.Ipb.Clear();
                TapRow(s, Text("RESET_ALL_SETTINGS"));
                yesno = p.OnUi(() => (Form)Panel.Field(s, "m_popupyesno"));
                p.WaitUntil(() => yesno.Visible);
                // OK answers Yes; the commands awaited below are the reset's.
                TapScreen(yesno, Ok, ButtonY);
                p.WaitUntil(() => !yesno.Visible);
                // Elevator back on and staple detection on, 1 at word 8 of each.
                Assert.Equal(1, Board.Word(p.Scb.WaitFor(ScannerMessage.EnableActiveElevator), 8));
                Assert.Equal(1, Board.Word(p.Scb.WaitFor(ScannerMessage.SetStapleDetection), 8));
                byte[] patch = p.Scb.WaitFor(ScannerMessage.DualStackingTogglePatchCmd);
                // The patch command now carries 0 and 0.
                Assert.Equal(new[] { 0, 0 }, new[] { Board.Word(patch, 8), Board.Word(patch, 12) });
                byte[] offer = p.Scb.WaitFor(ScannerMessage.FileDownload);
                // The SCB is offered a new ScbOverrides.txt, its name read as big-endian UTF-16
                // text from byte 20.
                Assert.Equal("ScbOverrides.txt", System.Text.Encoding.BigEndianUnicode.GetString(offer, 20, 2 * Board.Word(offer, 16)));
                // Cleared so the WriteFile awaited is the one that follows this acceptance.
                p.Scb.Clear();
                p.Scb.Send(ScannerMessage.FileDownloadResponse, 12, (8, 1));
                byte[] file = p.Scb.WaitFor(ScannerMessage.WriteFile);
                // The paper source override set to 1 earlier now carries 4294967295, the largest
                // 32-bit unsigned value.
                Assert.Contains("PAPER_SOURCE_OVERRIDE     4294967295", System.Text.Encoding.ASCII.GetString(file, 8, file.Length - 8));
                p.Scb.Send(ScannerMessage.WriteChunkResponse, 16, (8, 1), (12, file.Length - 8));
                // Any IPB offer after the reset is answered the same way.
                Accept(p.Ipb, 500);

                // The rows now show the factory values.
                Assert.Equal(new[] { Text("OFF"), Settings.GetExitTogglePatchString(0), Text("ON"), Text("ON") },
                    new[] { "USER_COUNTER", "EXIT_TRAY_TOGGLE_PATCH", "AUTOMATIC_ELEVATOR", "STAPLE_DETECTION" }
                        .Select(k => Row(s, k).Actual));
                string xml = Xml();
                // The file holds the factory values of the four settings changed at the start.
                foreach (string v in new[] { "<UserCounter Enabled=\"False\" />", "<Volume Level=\"" + (int)Settings.Volumes.NORMAL + "\" />",
                    "<PrinterUnits Value=\"1\" />", "<OMITStyle Value=\"1\" />" })
                    Assert.Contains(v, xml);
                Close(s);
            });
        }
    }
}
