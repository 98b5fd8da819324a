/*
 * Drives the panel's diagnostics and alterations screens end to end. Taps go through the shared
 * Panel fixture at computed points. Screen state is read from private fields and properties by
 * reflection on the UI thread. The Ipb and Scb boards record what the panel sends and supply its
 * replies. Most steps follow one order: clear a board's records, tap, WaitFor the request, send
 * the reply, then wait for the resulting pop-up. Each test ends in a finally that calls CloseAll
 * and restores the settings or files it changed, so the next test in the shared "panel" collection
 * starts from the Idle menu.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// Diagnostics (meters, tests, patch test table, touch calibration) and alterations,
    /// opened from the Idle menu's Diagnostics row and driven by taps and board messages.
    /// </summary>
    [Collection("panel")]
    public class DiagnosticsTests
    {
        /// <summary>
        /// The fixture is shared by the collection, so state left by one test is seen by the next.
        /// </summary>
        readonly Panel p;
        public DiagnosticsTests(Panel panel) { p = panel; }

        #region helpers
        /// <summary>
        /// Walks from the runtime type up through its base types with DeclaredOnly, because
        /// reflection on a derived type does not return private properties declared on a base
        /// class. Throws MissingMemberException if no type in the chain declares the name.
        /// </summary>
        static object Prop(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (pi != null) return pi.GetValue(o);
            }
            throw new MissingMemberException(name);
        }

        static Point Center(Control c, Control root)
        {
            // Adds each control's Left and Top up to root, giving the center in root's client
            // coordinates. Example: a 40x30 button at (10,20) in a container at (100,50) directly
            // under root gives (20+10+100, 15+20+50) = (130, 85).
            Point pt = new Point(c.Width / 2, c.Height / 2);
            for (Control c0 = c; c != root; c = c.Parent)
            {
                // Reaching a null parent means root is not an ancestor. c0 keeps the original
                // control for the message.
                if (c == null) throw new Exception(c0 + " is not under " + root);
                pt.Offset(c.Left, c.Top);
            }
            return pt;
        }

        void TapControl(Control root, Control c)
        {
            // Geometry is read on the UI thread, and the tap is issued from the test thread.
            Point pt = p.OnUi(() => Center(c, root));
            p.Tap(root, pt.X, pt.Y);
        }

        static PictureButton FindButton(Control c, string text)
        {
            // Searches depth-first, including inside non-button children, and returns the first
            // visible PictureButton whose text matches exactly.
            foreach (Control ch in c.Controls)
            {
                if (ch is PictureButton b && b.Visible && b.Text == text) return b;
                PictureButton r = FindButton(ch, text);
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>Taps the visible picture button (button area or keypad key) with this text.</summary>
        void TapButton(Control root, string text)
        {
            PictureButton b = null;
            // Retries until root is visible and the button exists, because pop-ups and keypads
            // appear asynchronously after earlier taps.
            p.WaitUntil(() => root.Visible && (b = FindButton(root, text)) != null);
            TapControl(root, b);
        }

        /// <summary>
        /// Taps the row of owner's list (its m_itemscroll) that shows this description, paging
        /// with the list's arrows until the row is in view.
        /// </summary>
        void TapItem(Control root, object owner, string description)
        {
            // Each pass taps either the row or one paging arrow, and ten passes bound the paging.
            for (int tries = 0; tries < 10; tries++)
            {
                bool row = false;
                Control target = p.OnUi(() =>
                {
                    object isc = Panel.Field(owner, "m_itemscroll");
                    var items = ((ArrayList)Panel.Field(isc, "m_arraylistItems")).Cast<Items>().ToList();
                    int idx = items.FindIndex(i => i.Description == description);
                    if (idx < 0) throw new Exception("no row " + description);
                    // first and n describe the visible window. A visible row's area sits at its
                    // list index minus first.
                    int first = (int)Prop(isc, "IndexFirstItemInView"), n = (int)Prop(isc, "NumberItemsInView");
                    if (row = idx >= first && idx < first + n)
                        return (Control)((ArrayList)Panel.Field(isc, "m_arraylistArea"))[idx - first];
                    // A row above the window pages up; any other row outside it pages down.
                    object arrow = Panel.Field(isc, idx < first ? "m_buttonsUp" : "m_buttonsDown");
                    return (Control)Panel.Field(arrow, "m_pictureboxButton");
                });
                TapControl(root, target);
                // Returns only after the row itself was tapped. After an arrow tap the loop
                // rereads the window.
                if (row) return;
            }
            throw new Exception("row never came into view: " + description);
        }

        T WaitShown<T>(Func<T> get) where T : Form
        {
            T f = null;
            // The form must be both set and Visible, because the field can be assigned before the
            // form is shown.
            p.WaitUntil(() => (f = get()) != null && f.Visible);
            return f;
        }

        /// <summary>
        /// Null while diagnostics is not open.
        /// </summary>
        object Diagnostics() { return p.OnUi(() => Panel.Field(p.Ui, "m_diagnostics")); }

        /// <summary>Idle, with the IPB's records cleared.</summary>
        void Idle()
        {
            // Clearing first keeps a later WaitFor from matching an IPB message left by an earlier
            // test.
            p.Ipb.Clear();
            p.Idle();
        }

        /// <summary>The board's machine type for a Blaze (i5200, imaging): Count only mode is a Blaze row.</summary>
        void Blaze()
        {
            p.Scb.Clear();
            // Scb is cleared before sending, so only this MachineType's response ends the wait.
            // Waiting lets the panel apply the machine type before later taps.
            p.Scb.Send(ScannerMessage.MachineType, 176, (12, 1), (40, (int)BlazeModel.i5200));
            p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
        }

        /// <summary>From the Idle menu's Diagnostics row, as an operator opens it.</summary>
        object OpenDiagnostics()
        {
            Idle();
            // From Idle the panel shows either the Idle menu or, during a diagnostics session,
            // diagnostics itself. Only in the first case is the Diagnostics row tapped.
            p.WaitUntil(() => Panel.Field(p.Ui, "m_scanidle") != null || Panel.Field(p.Ui, "m_diagnostics") != null);
            if (Diagnostics() == null)
                TapItem(p.Form, p.OnUi(() => Panel.Field(p.Ui, "m_scanidle")), ResourceString.LoadStr("DIAGNOSTICS"));
            object d = null;
            p.WaitUntil(() => (d = Panel.Field(p.Ui, "m_diagnostics")) != null);
            return d;
        }

        /// <summary>Hides every pop-up left open, then leaves diagnostics with its Close button.</summary>
        void CloseAll()
        {
            p.OnUi(() =>
            {
                // ToList takes a snapshot of the open forms before any is hidden.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f != p.Form && f.Visible) f.Hide();
            });
            if (Diagnostics() != null)
            {
                TapButton(p.Form, "CLOSE");
                // Waits for the Idle menu so the next test's OpenDiagnostics starts from it.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_diagnostics") == null && Panel.Field(p.Ui, "m_scanidle") != null);
            }
        }

        /// <summary>
        /// Layout: an 8-byte header, feedTires at offset 8, then eight 16-byte records from offset
        /// 28, each holding scans, year, month and day. Record k holds scans + k and the date k
        /// months before day. Record 7 spans bytes 140..155 and ends exactly at the 156-byte
        /// length.
        /// </summary>
        static byte[] MeterData(int feedTires, int scans, DateTime day)
        {
            byte[] m = new byte[156];
            Board.Put(m, 0, (int)ScannerMessage.GetPerformanceMeterResp);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 8, feedTires);
            for (int k = 0; k < 8; k++)
            {
                DateTime d = day.AddMonths(-k);
                Board.Put(m, 28 + 16 * k, scans + k);
                Board.Put(m, 32 + 16 * k, d.Year);
                Board.Put(m, 36 + 16 * k, d.Month);
                Board.Put(m, 40 + 16 * k, d.Day);
            }
            return m;
        }

        /// <summary>Diagnostics' Meter management row: asks the IPB (67) and shows its reply.</summary>
        PopUpMeterManagement OpenMeterManagement(int feedTires)
        {
            object d = OpenDiagnostics();
            p.Ipb.Clear();
            TapItem(p.Form, d, ResourceString.LoadStr("METER_MANAGEMENT"));
            // IPB was cleared before the tap so this wait matches the new request. The meters
            // appear only after the reply below.
            p.Ipb.WaitFor(ScannerMessage.GetPerformanceMeterReq);
            p.Ipb.SendRaw(MeterData(feedTires, 0, DateTime.Today));
            return WaitShown(() => (PopUpMeterManagement)Panel.Field(d, "m_metermanagement"));
        }

        bool MaintenanceIconLit()
        {
            // A static field of CountArea, read through the type rather than an instance.
            return p.OnUi(() => ((Control)Panel.Field(typeof(CountArea), "m_pictureboxMaintenanceInterval")).Visible);
        }

        static string Drawn(object itemScrollOwner, int row)
        {
            object isc = Panel.Field(itemScrollOwner, "m_itemscroll");
            object button = ((ArrayList)Panel.Field(isc, "m_arraylistButtons"))[row];
            // A drawn row's button strings joined with "|", e.g. label|value. A row with no value
            // ends in "|".
            return string.Join("|", (string[])Panel.Field(button, "m_sButtonStrings"));
        }
        #endregion

        [Fact]
        public void DocumentHistoryAsksTheIpbAndShowsItsMeterHistory()
        {
            try
            {
                object d = OpenDiagnostics();
                // The session flag is set while diagnostics is open, and the end of the test
                // checks it is cleared after Close.
                Assert.True(Settings.DiagnosicSession);
                p.Ipb.Clear();
                TapItem(p.Form, d, ResourceString.LoadStr("DOCUMENT_HISTORY"));
                p.Ipb.WaitFor(ScannerMessage.GetPerformanceMeterReq);
                // Entry 0 gets 1234 scans and the given day. Entry 7 gets 1234 + 7 = 1241 scans
                // and the date seven months earlier, as asserted below.
                p.Ipb.SendRaw(MeterData(0, 1234, new DateTime(2026, 3, 9)));
                MeterHistory h = WaitShown(() => (MeterHistory)Panel.Field(d, "m_meterhistory"));
                var entries = p.OnUi(() => ((ArrayList)Panel.Field(h, "m_arrayList")).Cast<MeterHistory.HISTORYENTRY>().ToList());
                Assert.Equal(8, entries.Count);
                Assert.Equal(1234u, entries[0].scans);
                Assert.Equal(new DateTime(2026, 3, 9), entries[0].datetime);
                Assert.Equal(1241u, entries[7].scans);
                Assert.Equal(new DateTime(2025, 8, 9), entries[7].datetime);
                // The count column starts a spacer's width after the dates, not where they end.
                Assert.True(p.OnUi(() =>
                {
                    // The minimum indent is 10 plus the date's width plus one space.
                    // MeasureTrailingSpaces keeps that lone space from being trimmed out of the
                    // measurement.
                    using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
                    using (Font f = Utils.CreateFont(11))
                    using (StringFormat sf = new StringFormat(StringFormatFlags.MeasureTrailingSpaces))
                        return (float)Panel.Field(h, "m_listIndentLeft") >= 10 + g.MeasureString(entries[0].datetime.ToShortDateString(), f).Width + g.MeasureString(" ", f, PointF.Empty, sf).Width;
                }));
                // This closes only the history pop-up; diagnostics stays open.
                TapButton(h, "CLOSE");
                p.WaitUntil(() => !h.Visible);
                // Close leaves diagnostics for the Idle menu.
                TapButton(p.Form, "CLOSE");
                p.WaitUntil(() => Panel.Field(p.Ui, "m_diagnostics") == null && Panel.Field(p.Ui, "m_scanidle") != null);
                Assert.False(Settings.DiagnosicSession);
            }
            finally { CloseAll(); }
        }

        [Fact]
        public void MeterManagementShowsTheMetersAndResetSendsTheMeterToTheIpb()
        {
            try
            {
                // Reads the current threshold, so the test does not depend on its configured
                // value.
                int limit = MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires);
                // One past the threshold makes the feed-tire meter overdue.
                PopUpMeterManagement mm = OpenMeterManagement(limit + 1);
                // A meter past its interval lights the count area's maintenance icon.
                Assert.True(MaintenanceIconLit());
                Items feed = p.OnUi(() => ((Groups)Panel.Field(mm, "m_groups")).Entries.Cast<Items>().First(i => i.Description == ResourceString.LoadStr("METER_FEED_TIRES")));
                // The value reads "meter / threshold"; with a threshold of 1000 it would be "1001
                // / 1000".
                Assert.Equal((limit + 1) + " / " + limit, feed.Actual);
                Assert.Equal(Items.ItemStyle.ResetError, feed.Style);
                // The rows are drawn (three rows built, four fit the pop-up).
                Assert.Equal(ResourceString.LoadStr("MAINTENANCE_INTERVALS") + "|", p.OnUi(() => Drawn(mm, 0)));
                Assert.Equal(ResourceString.LoadStr("METER_FEED_TIRES") + "|" + (limit + 1) + " / " + limit, p.OnUi(() => Drawn(mm, 1)));

                TapItem(mm, mm, ResourceString.LoadStr("METER_FEED_TIRES"));
                PopUpYesNo yes = WaitShown(() => (PopUpYesNo)Panel.Field(mm, "m_popupyesno"));
                p.Ipb.Clear();
                TapButton(yes, "YES");
                // The word at offset 8 of ResetPerformanceMeter must be 1 after the feed tires row
                // is reset.
                Assert.Equal(1, Board.Word(p.Ipb.WaitFor(ScannerMessage.ResetPerformanceMeter), 8));
                // feed is the Items object the pop-up holds, so its Actual changes in place once
                // the reset applies.
                p.WaitUntil(() => feed.Actual == "0 / " + limit);
                Assert.False(MaintenanceIconLit());
            }
            finally { CloseAll(); }
        }

        [Fact]
        public void MaintenanceIntervalIsEditedWithTheSpinAndKeptInItsFile()
        {
            int limit = MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires);
            try
            {
                // 1000 over the threshold is overdue now, but not once the threshold has been
                // raised by 5000.
                PopUpMeterManagement mm = OpenMeterManagement(limit + 1000);
                Assert.True(MaintenanceIconLit());
                TapItem(mm, mm, ResourceString.LoadStr("MAINTENANCE_INTERVALS"));
                var rem = WaitShown(() => (PopUpMaintenanceMeterReminder)Panel.Field(mm, "m_popupmaintenanceintervals"));
                TapItem(rem, rem, ResourceString.LoadStr("METER_FEED_TIRES"));
                var spin = WaitShown(() => (PopUpNumericSpin)Panel.Field(rem, "m_popupNumericSpin"));
                // The spin opens at the current threshold.
                Assert.Equal(limit, p.OnUi(() => spin.Value));
                // One increment; the wait below shows it raises the threshold by 5000.
                TapControl(spin, p.OnUi(() => (Control)Panel.Field(spin, "m_buttonIncrement")));
                TapButton(spin, "OK");
                p.WaitUntil(() => MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires) == limit + 5000);
                // The file holds "NAME value" lines, and the feed tires line must carry the new
                // threshold.
                Assert.Contains("METER_FEED_TIRES " + (limit + 5000), File.ReadAllLines(Panel.HardDisk + "MaintenanceInterval.txt"));
                // The meter is no longer past its interval.
                Assert.False(MaintenanceIconLit());
                // Closing the reminders refreshes the meter rows with the new interval.
                TapButton(rem, "CLOSE");
                // Row 1 then shows the unchanged meter over the new threshold, limit+1000 /
                // limit+5000.
                p.WaitUntil(() => Drawn(mm, 1).EndsWith((limit + 1000) + " / " + (limit + 5000)));
            }
            finally
            {
                CloseAll();
                // Restores the threshold and sends zeroed meters so the icon is off for later
                // tests. The wait keeps the next test from seeing the old state.
                MaintenanceMeterData.SetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires, limit);
                p.Ipb.SendRaw(MeterData(0, 0, DateTime.Today));
                p.WaitUntil(() => !MaintenanceIconLit());
            }
        }

        [Fact]
        public void TestRowsNotifyTheIpbAndUddsCalibrationRunsIt()
        {
            Blaze();
            try
            {
                object d = OpenDiagnostics();
                // Each row is paired with the test number expected in the word at offset 8 of
                // TestNotify.
                foreach (var (row, test) in new[] { ("SELF_TEST", 1), ("COUNT_ONLY_MODE", 4), ("PATCH_TEST", 3) })
                {
                    // Cleared per row, so each wait sees only that row's message.
                    p.Ipb.Clear();
                    TapItem(p.Form, d, ResourceString.LoadStr(row));
                    Assert.Equal(test, Board.Word(p.Ipb.WaitFor(ScannerMessage.TestNotify), 8));
                }
                p.Ipb.Clear();
                TapItem(p.Form, d, ResourceString.LoadStr("UDDS_CALIBRATION_TITLE"));
                Assert.Equal((int)CalibrationType.UDDSCalibration, Board.Word(p.Ipb.WaitFor(ScannerMessage.CalibrationRun), 8));
            }
            finally { CloseAll(); }
        }

        [Fact]
        public void InScbCountOnlyModePrintAndCountTestsLowerTheRollerAndSetUpTheScb()
        {
            Blaze();
            // These are saved and restored in finally because Settings outlive the test.
            bool countOnly = Settings.SCBCountOnlyMode, printer = Settings.PrinterInstalled;
            ScannerMode mode = Settings.SCBMode;
            try
            {
                // What the SCB's machine type reports for a count-only scanner with a printer.
                Settings.SCBCountOnlyMode = true;
                Settings.PrinterInstalled = true;
                object d = OpenDiagnostics();
                foreach (var (row, scbMode) in new[] { ("PRINT_TEST", ScannerMode.PrintTest), ("COUNT_ONLY_MODE", ScannerMode.CountOnlyMode) })
                {
                    p.Scb.Clear();
                    TapItem(p.Form, d, ResourceString.LoadStr(row));
                    // Each row must send MoveElevator with the Adf paper source at offset 8,
                    // followed by SetUp.
                    Assert.Equal((int)PaperSource.Adf, Board.Word(p.Scb.WaitFor(ScannerMessage.MoveElevator), 8));
                    p.Scb.WaitFor(ScannerMessage.SetUp);
                    // Checked right after SetUp arrives, so the mode is set no later than that
                    // message.
                    Assert.Equal(scbMode, Settings.SCBMode);
                }
            }
            finally
            {
                CloseAll();
                Settings.SCBCountOnlyMode = countOnly;
                Settings.PrinterInstalled = printer;
                Settings.SCBMode = mode;
            }
        }

        [Fact]
        public void PatchTestTableIsFilledByTheBoardsPatchTestData()
        {
            BlazeModel model = Settings.ScannerModel;
            try
            {
                // Set on the UI thread, as the restore in finally is.
                p.OnUi(() => Settings.ScannerModel = BlazeModel.i5650);
                object d = OpenDiagnostics();
                TapItem(p.Form, d, ResourceString.LoadStr("PATCH_TEST"));
                p.Ipb.WaitFor(ScannerMessage.TestNotify);
                // The Scanning state brings up the scanning screen, where the patch test table
                // field is looked up.
                p.Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)ScannerState.Scanning));
                object table = null;
                p.WaitUntil(() => Panel.Field(p.Ui, "m_scanning") is object s && (table = Panel.Field(s, "m_patchTestTable")) != null);
                // 264 bytes is the header plus 64 words. The word at byte offset o lands in
                // m_patchData[(o - 8) / 4]: 8, 12 and 16 go to 0, 1 and 2; 72 to 16; 76 to 17; 260
                // to 63.
                p.Scb.Send(ScannerMessage.PatchTestData, 264, (8, 5), (12, 2), (16, 3), (72, 7), (76, 4), (260, 9));
                // Waits until a value from this message appears, then reads the whole array once.
                p.WaitUntil(() => ((int[])Panel.Field(table, "m_patchData"))[16] == 7);
                int[] data = p.OnUi(() => (int[])Panel.Field(table, "m_patchData"));
                Assert.Equal(new[] { 5, 2, 3 }, data.Take(3));
                Assert.Equal(4, data[17]);
                Assert.Equal(9, data[63]);
                // The patch stops the transport: on BlazeII too, WaitForStart shows the ready screen.
                p.Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)ScannerState.WaitForStart));
                p.WaitUntil(() => p.Ui.GetScannerState() == ScannerState.WaitForStart && Panel.Field(p.Ui, "m_scanenabled") != null);
                // Back to Idle, the diagnostics session shows Diagnostics again.
                p.Idle();
                p.WaitUntil(() => Panel.Field(p.Ui, "m_diagnostics") != null);
            }
            finally { CloseAll(); p.OnUi(() => Settings.ScannerModel = model); }
        }

        [Fact]
        public void TouchCalibrationAsksThenRunsTheTouchCalHandler()
        {
            // The appearance of this file shows the handler ran.
            string strings = Panel.HardDisk + "TouchCalStrings.txt";
            try
            {
                object d = OpenDiagnostics();
                // Deleted after diagnostics opens and before the tap, so a later file can come
                // only from this run.
                File.Delete(strings);
                TapItem(p.Form, d, ResourceString.LoadStr("TOUCHSCREEN_CALIBRATION_TITLE"));
                PopUpYesNo yes = WaitShown(() => (PopUpYesNo)Panel.Field(d, "m_popupyesno"));
                // Nothing is written before Yes is tapped.
                Assert.False(File.Exists(strings));
                TapButton(yes, "YES");
                // TouchCalHandler writes the calibration prompts, then calibrates.
                p.WaitUntil(() => File.Exists(strings));
                Assert.NotNull(p.OnUi(() => Panel.Field(d, "m_touchcalhandler")));
            }
            finally { CloseAll(); }
        }

        /// <summary>Alterations row, warning, Yes: the alterations pop-up.</summary>
        PopUpAlterations OpenAlterations(out object d)
        {
            d = OpenDiagnostics();
            // A lambda cannot capture an out parameter, so the lambdas below use this local copy.
            object diag = d;
            TapItem(p.Form, d, ResourceString.LoadStr("ALTERATIONS"));
            PopUpYesNo warning = WaitShown(() => (PopUpYesNo)Panel.Field(diag, "m_popupyesno"));
            TapButton(warning, "YES");
            return WaitShown(() => (PopUpAlterations)Panel.Field(diag, "m_alterations"));
        }

        static string Rows(Form list)
        {
            // Rows look like "GAMMA=5;EDGE=12"; a row with no value gives "NAME=".
            return string.Join(";", ((Groups)Panel.Field(list, "m_groups")).Entries.Cast<Items>().Select(i => i.Description + "=" + i.Actual));
        }

        [Fact]
        public void AlterationEditedOnTheNumericKeypadIsSentToTheBoardWhenClosed()
        {
            string data = Panel.HardDisk + "AltParamData.txt";
            bool hadData = File.Exists(data);
            try
            {
                PopUpAlterations alt = OpenAlterations(out object d);
                p.Ipb.Clear();
                TapItem(alt, alt, ResourceString.LoadStr("IMAGE_PROCESSING"));
                byte[] ask = p.Ipb.WaitFor(ScannerMessage.FileUploadCmd);
                // The request carries the file name as UTF-16 big-endian at offset 12, with its
                // byte length at 8.
                Assert.Equal("AltParams.txt", Encoding.BigEndianUnicode.GetString(ask, 12, Board.Word(ask, 8)));
                byte[] file = Encoding.ASCII.GetBytes("GAMMA     5\r\nEDGE     12\r\n");
                // The reply holds the file length at 12, the name's byte length at 16 (13
                // characters x 2 = 26), the name at 20, and the file bytes from 164 onward.
                byte[] reply = new byte[164 + file.Length];
                Board.Put(reply, 0, (int)ScannerMessage.FileUploadResponseCmd);
                Board.Put(reply, 4, reply.Length);
                Board.Put(reply, 12, file.Length);
                Board.Put(reply, 16, 26);
                Board.PutText(reply, 20, "AltParams.txt");
                file.CopyTo(reply, 164);
                p.Ipb.SendRaw(reply);
                var list = WaitShown(() => (PopUpAlterationList)Panel.Field(alt, "m_popupalterationlist"));
                string newRow = ResourceString.LoadStr("NEW_ALTERATION"), delRow = ResourceString.LoadStr("DELETE_ALTERATIONS");
                // Two action rows with empty values come first, then one row per file line, with
                // the padding dropped.
                Assert.Equal(newRow + "=;" + delRow + "=;GAMMA=5;EDGE=12", p.OnUi(() => Rows(list)));

                TapItem(list, list, "GAMMA");
                var edit = WaitShown(() => (PopUpAlterationEdit)Panel.Field(list, "m_popupalterationedit"));
                Control keypad = p.OnUi(() => (Control)Panel.Field(edit, "m_numericentry"));
                // Backspace removes the "5", then 7 and 2 give "72".
                TapControl(edit, p.OnUi(() => (Control)Panel.Field(keypad, "backspace")));
                TapButton(keypad, "7");
                TapButton(keypad, "2");
                Assert.Equal("72", p.OnUi(() => edit.Value));
                TapButton(edit, "NEXT");
                TapButton(edit, "OK");
                p.WaitUntil(() => Rows(list).Contains("GAMMA=72"));
                TapButton(list, "CLOSE");
                p.WaitUntil(() => !list.Visible);

                TapButton(alt, "CLOSE");
                byte[] download = p.Ipb.WaitFor(ScannerMessage.FileDownload);
                // Here the word at 16 counts characters, so the byte count is twice it, unlike the
                // upload reply, where it counts bytes.
                Assert.Equal("OcpAltParams.txt", Encoding.BigEndianUnicode.GetString(download, 20, 2 * Board.Word(download, 16)));
                // The board takes the download; the panel then writes the file.
                p.Ipb.Send(ScannerMessage.FileDownloadResponse, 12, (8, 1));
                byte[] write = p.Ipb.WaitFor(ScannerMessage.WriteFile);
                // The text from byte 8 to the end keeps the file's padding with the new value.
                Assert.Equal("GAMMA     72\r\nEDGE     12\r\n", Encoding.ASCII.GetString(write, 8, write.Length - 8));
                Assert.Equal(new[] { "GAMMA 1", "EDGE 1" }, File.ReadAllLines(data));
            }
            finally
            {
                CloseAll();
                // Deletes the data file only if this test created it.
                if (!hadData) File.Delete(data);
            }
        }

        [Fact]
        public void ControlPanelAlterationsAreAddedOnTheLettersKeypadDeletedAndSaved()
        {
            string alt = Panel.HardDisk + "AltParams.txt";
            try
            {
                // Seeds one control panel alteration for the list to show.
                File.WriteAllText(alt, "EDGE 12\r\n");
                PopUpAlterations alts = OpenAlterations(out object d);
                TapItem(alts, alts, ResourceString.LoadStr("CONTROL_PANEL"));
                var list = WaitShown(() => (PopUpAlterationList)Panel.Field(alts, "m_popupalterationlist"));

                TapItem(list, list, ResourceString.LoadStr("NEW_ALTERATION"));
                var add = WaitShown(() => (PopUpAlterationNew)Panel.Field(list, "m_popupalterationnew"));
                Control letters = null;
                // The letters keypad appears after the pop-up does, so the test waits for its
                // field.
                p.WaitUntil(() => (letters = (Control)Panel.Field(add, "m_alphaentry")) != null);
                TapButton(letters, "Z");
                TapButton(letters, "X");
                TapButton(add, "NEXT");
                var edit = WaitShown(() => (PopUpAlterationEdit)Panel.Field(add, "m_popalterationedit"));
                TapButton((Control)p.OnUi(() => Panel.Field(edit, "m_numericentry")), "3");
                TapButton(edit, "NEXT");
                TapButton(edit, "OK");
                // The new row is added after the existing EDGE row.
                p.WaitUntil(() => Rows(list).EndsWith(";EDGE=12;ZX=3"));

                TapItem(list, list, ResourceString.LoadStr("DELETE_ALTERATIONS"));
                var del = WaitShown(() => (PopUpAlterationDelete)Panel.Field(list, "m_popupalterationdelete"));
                TapItem(del, del, "EDGE");
                TapButton(del, "DELETE");
                // After EDGE is deleted, the list ends with ZX and has no EDGE row.
                p.WaitUntil(() => Rows(list).EndsWith(";ZX=3") && !Rows(list).Contains("EDGE"));
                TapButton(list, "CLOSE");
                p.WaitUntil(() => !list.Visible);
                TapButton(alts, "CLOSE");
                p.WaitUntil(() => !alts.Visible);
                // Closing the alterations writes the list back as "NAME value" lines.
                Assert.Equal(new[] { "ZX 3" }, File.ReadAllLines(alt));
            }
            finally
            {
                CloseAll();
                File.Delete(alt);
            }
        }
    }
}
