/*
 * Drives the panel's job screens through the shared Panel fixture: each test sends board messages
 * over the simulated SCB and IPB, waits for the UI to reach a scanner state and screen, taps rows
 * and pop-ups by screen point, and then asserts on the messages the panel sends back. Job sends a
 * job setup and requires the panel to accept it, and State moves the scanner to a state and waits
 * for that state's screen. TapRow pages a screen's list until the row it wants is in view. The
 * [Collection] attribute keeps these tests from running in parallel with other tests that share
 * the panel. Tests that change the machine type restore it in finally through the Action that
 * Machine returns, and then send an empty Job.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>Job setup, the ready (paused) screen, job overrides, the scanning screen.</summary>
    [Collection("panel")]
    public class JobTests
    {
        /// <summary>
        /// The one panel shared by the collection; its boards, UI and Settings carry over from test
        /// to test, so each test starts and ends with p.Idle.
        /// </summary>
        readonly Panel p;
        public JobTests(Panel panel) { p = panel; }

        // Row and button points of the 320x240 screen: rows 45 high under the count area, the
        // scroll arrows at the right, the two bottom buttons.
        const int RowX = 60, ArrowX = 300, Left = 80, Right = 238, Bottom = 218;

        /// <summary>A job setup (4) with the given words; [544] 0xFF = no calibration.</summary>
        void Job(params (int off, int val)[] fields)
        {
            // Words 0 and 4 hold the message code and the total length, the same header layout
            // that Event and Upload build.
            byte[] m = new byte[1488];
            Board.Put(m, 0, (int)ScannerMessage.SetUp);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 544, 0xFF);
            // The fields are written after the defaults, so a field at offset 544 replaces the
            // no-calibration word.
            foreach (var f in fields) Board.Put(m, f.off, f.val);
            // Both queues are emptied so that the wait below sees the answer to this setup and not
            // one left over from an earlier test.
            p.Scb.Clear();
            p.Ipb.Clear();
            p.Scb.SendRaw(m);
            // The test requires word 8 of the answer to be 1; any other value fails the assertion
            // here.
            Assert.Equal(1, Board.Word(p.Scb.WaitFor(ScannerMessage.SetUpResponse), 8));
        }

        void State(ScannerState s, string screen)
        {
            // A 12-byte message with the state at offset 8.
            p.Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)s));
            // Waits for both the state and the screen's field, so a caller can read the screen
            // right after this returns.
            p.WaitUntil(() => p.Ui.GetScannerState() == s && Panel.Field(p.Ui, screen) != null);
        }

        /// <summary>
        /// Reads the private screen field on the UI thread; callers assert on it or use its null to
        /// tell that the screen is not shown.
        /// </summary>
        object Screen(string name) { return p.OnUi(() => Panel.Field(p.Ui, name)); }

        static string Str(string key) { return ResourceString.LoadStr(key); }

        /// <summary>
        /// TapRow compares positions in this list with the scroll's first-item index, so it relies
        /// on the list order matching the scroll order.
        /// </summary>
        static ArrayList Rows(object screen) { return ((Groups)Panel.Field(screen, "m_groups")).Entries; }

        static Items Row(object screen, string key)
        {
            // Rows are matched by their localized description, so the result is null when no row
            // has that text.
            return Rows(screen).Cast<Items>().FirstOrDefault(i => i.Description == Str(key));
        }

        /// <summary>Taps the row titled by key, paging down with the arrow until it is in view.</summary>
        void TapRow(object screen, string key)
        {
            // A missing row makes Row return null and IndexOf return -1, which the next assertion
            // reports by its key.
            int index = p.OnUi(() => Rows(screen).IndexOf(Row(screen, key)));
            Assert.True(index >= 0, key + " not listed");
            // Each pass reads the view again, because tapping the arrow moves the first visible
            // row.
            for (int n = 0; n < 10; n++)
            {
                // The rows' areas and the down arrow give their points.
                var view = p.OnUi(() =>
                {
                    ItemScroll s = (ItemScroll)Panel.Field(screen, "m_itemscroll");
                    // Client y of the middle of each visible row area, with the middle of the down
                    // arrow appended last when the arrow exists. Each point goes through screen
                    // coordinates because the areas are nested inside other controls.
                    int[] ys = ((ArrayList)Panel.Field(s, "m_arraylistArea")).Cast<Control>()
                        .Append(Panel.Field(s, "m_buttonsDown") is object down ? (Control)Panel.Field(down, "m_pictureboxButton") : null)
                        .Where(c => c != null)
                        .Select(c => p.Form.PointToClient(c.PointToScreen(new System.Drawing.Point(0, c.Height / 2))).Y).ToArray();
                    // The first row in view and how many rows the view holds.
                    return Tuple.Create((int)Panel.Field(s, "m_iIndexFirstItemInView"), (int)Panel.Field(s, "m_iMaxItemsInView"), ys);
                });
                int first = view.Item1, rows = view.Item2;
                int[] y = view.Item3;
                // For example, with index 7, first 0 and 4 rows, the arrow is tapped; if first
                // then becomes 4, 7 < 8 holds and y[3] is tapped.
                if (index < first + rows)
                {
                    p.Tap(p.Form, RowX, y[index - first]);
                    return;
                }
                // The last entry of y is the down arrow's middle.
                p.Tap(p.Form, ArrowX, y[y.Length - 1]);
            }
            // Ten pages without reaching the row fail the test.
            throw new Exception(key + " not reached");
        }

        /// <summary>Taps a pop-up's bottom button (x on the screen).</summary>
        void TapPopUp(Form popup, int x)
        {
            // Bottom is a screen y, and Tap takes points in the pop-up's own coordinates; with the
            // pop-up's Top at 40, the tap lands at y 178.
            p.Tap(popup, x, Bottom - p.OnUi(() => popup.Top));
        }

        int Sent(Board b, ScannerMessage cmd)
        {
            // Waits for the next message with this code and returns its word at offset 8, the
            // value each test checks (for example 1, 2, or 0 for a toggle turned back).
            return Board.Word(b.WaitFor(cmd), 8);
        }

        /// <summary>
        /// The board's machine type (2): imaging or SCB count-only ([12] 0), printer, model,
        /// patch source, diverters; the rest as the panel holds it. Returns what it replaced.
        /// </summary>
        Action Machine(bool countOnly, BlazeModel model, PatchDetectionSource patch, DiverterType diverters)
        {
            // Snapshot taken before anything is sent, so that the returned Action can put these
            // four settings back.
            var old = (Settings.SCBCountOnlyMode, Settings.ScannerModel, Settings.PatchDetectionSource, Settings.DivertersPresent);
            // Builds a 176-byte machine type message. Word 12 is 0 for count-only and 1 otherwise,
            // and every other field is copied from the current Settings, so only the four chosen
            // parts change.
            Action<bool, BlazeModel, PatchDetectionSource, DiverterType> send = (c, m, s, d) =>
            {
                p.Scb.Clear();
                p.Scb.Send(ScannerMessage.MachineType, 176, (8, 1), (12, c ? 0 : 1), (16, Settings.PrinterInstalled ? 1 : 0),
                    (40, (int)m), (76, Settings.ActiveElevatorEnabled ? 1 : 0), (120, (int)Settings.DualStacking),
                    (124, (int)s), (132, Settings.ExitTogglePatch), (136, Settings.IDPEnabled ? 1 : 0), (160, (int)d),
                    (164, Settings.StapleDetectionPresent ? 1 : 0));
                // Waits for the panel's answer, so the caller's next message follows the new
                // machine type.
                p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
            };
            send(countOnly, model, patch, diverters);
            // Callers run this in finally, which sends the saved values again.
            return () => send(old.Item1, old.Item2, old.Item3, old.Item4);
        }

        void Event(EventCode code, Severity severity)
        {
            // A 172-byte event notification that carries a text.
            byte[] m = new byte[172];
            Board.Put(m, 0, (int)ScannerMessage.EventNotificationwText);
            Board.Put(m, 4, m.Length);
            int[] now = { 2024, 1, 2, 3, 4, 5 };
            // Six time words from offset 8, four bytes apart.
            for (int i = 0; i < 6; i++) Board.Put(m, 8 + 4 * i, now[i]);
            Board.Put(m, 32, (int)code);
            Board.Put(m, 36, 18);
            Board.PutText(m, 40, "Multifeed");
            Board.Put(m, 168, (int)severity);
            p.Scb.SendRaw(m);
            // Waits until the panel has taken in the event before the test changes state.
            p.WaitUntil(() => Settings.MessageCode == code);
        }

        /// <summary>
        /// Reads the static count label on CountArea, with the padding trimmed so that it compares
        /// as a plain number.
        /// </summary>
        static string Count() { return ((Label)Panel.Field(typeof(CountArea), "m_labelCountNumber")).Text.Trim(); }

        [Fact]
        public void ReadyScreenRowsSendTheirMessagesAndStopEndsTheJob()
        {
            p.Idle();
            // The rear exit diverter gives the ready screen the diverter row that the test taps
            // later.
            Action restore = Machine(false, BlazeModel.i5650, PatchDetectionSource.CameraPatchDetection, DiverterType.RearExitDiverter);
            try
            {
                // Printing, UDDS, VRS with stop-feeder multifeeds, image-address indexing with
                // batch counting: every row of the ready screen.
                Job((104, 1), (64, 1), (568, (int)ScanType.KofaxVRS), (60, (int)MultifeedResponse.StopFeeder),
                    (880, (int)IndexingFormat.ImageAddress), (720, 1), (724, 5));
                State(ScannerState.WaitForStart, "m_scanenabled");
                object ready = Screen("m_scanenabled");
                // The ready screen's list is titled PAUSED.
                Assert.Equal(Str("PAUSED"), p.OnUi(() => ((Groups)Panel.Field(ready, "m_groups")).Title));
                // A multifeed stop while scanning brings the ready screen back with the rescan
                // and print count rows.
                State(ScannerState.Scanning, "m_scanning");
                // A multifeed stop event during scanning; the next State call waits for the ready
                // screen to come back.
                Event(EventCode.SCB_UDDS_MULTIFEED_STOP_ERR, Severity.ES_STOP_HAE);
                State(ScannerState.WaitForStart, "m_scanenabled");
                ready = Screen("m_scanenabled");
                // Emptied so that each Sent below reads only the answer to its own tap.
                p.Scb.Clear();
                p.Ipb.Clear();

                TapRow(ready, "VRS_RESCAN");
                // Rescan goes to both boards, and each message carries 1.
                Assert.Equal(1, Sent(p.Ipb, ScannerMessage.Rescan));
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.Rescan));
                TapRow(ready, "MISFEED_DETECTION");
                // From the ready screen the multifeed suspend carries 2, while the scanning
                // screen's row sends 1.
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));
                TapRow(ready, "OMIT_PRINT");
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.SuspendPrinting));
                // After the tap, the omit row must show its selected marker.
                Assert.True(p.OnUi(() => Row(ready, "OMIT_PRINT").IsSelectedEnabled), "omit row shows no check marker");
                TapRow(ready, "OMIT_PATCH");
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.OmitPatch));
                TapRow(ready, "END_BATCH");
                p.Scb.WaitFor(ScannerMessage.EndOfBatch);
                TapRow(ready, "CLEAR_PATH");
                p.Scb.WaitFor(ScannerMessage.CycleTransport);
                TapRow(ready, "LOWER_ELEVATOR");
                p.Scb.WaitFor(ScannerMessage.LowerElevator);
                TapRow(ready, "DISABLE_LENGTH_CHECK");
                Assert.Equal(1, Sent(p.Ipb, ScannerMessage.MaxDocLenghtOverride));
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.MaxDocLenghtOverride));
                // The counter setting is read before the tap, so the assertion after it proves
                // that the tap changed it.
                var counter = Settings.Counter;
                TapRow(ready, "TOGGLE_COUNTER");
                Assert.NotEqual(counter, Settings.Counter);

                TapRow(ready, "REAR_EXIT_DIVERTER");
                Form rear = (Form)p.OnUi(() => Panel.Field(ready, "m_rearExitDiverterPopUp"));
                p.WaitUntil(() => rear.Visible);
                // Subtracting rear.Top gives the point in the pop-up's own coordinates, as
                // TapPopUp does.
                p.Tap(rear, RowX, 55 + 22 + 35 - p.OnUi(() => rear.Top));   // Open
                TapPopUp(rear, Left);
                byte[] divert = p.Scb.WaitFor(ScannerMessage.SetDiverterPosition);
                // Word 12 of the diverter message carries the chosen position.
                Assert.Equal((int)DiverterPosition.DivertToLowerTray, Board.Word(divert, 12));
                Assert.Equal(Str("OPEN"), p.OnUi(() => Row(ready, "REAR_EXIT_DIVERTER").Actual));

                TapRow(ready, "ADJUST_PRINT_COUNT");
                Form spin = (Form)p.OnUi(() => Panel.Field(ready, "m_popupNumericSpin"));
                p.WaitUntil(() => spin.Visible);
                TapPopUp(spin, Left);
                // OK with the spin left as shown must send one more than Settings.DocumentCount.
                Assert.Equal((int)Settings.DocumentCount + 1, Sent(p.Scb, ScannerMessage.PrintCountAdjust));

                // The ready screen's left bottom button ends the job, which the IPB sees as
                // EndOfJob.
                p.Tap(p.Form, Left, Bottom);
                p.Ipb.WaitFor(ScannerMessage.EndOfJob);
            }
            finally
            {
                // Runs even when an assertion fails, so the next test in the collection starts at
                // idle with the earlier machine type.
                p.Idle();
                restore();
                Job();      // a job without batch counting: the counter falls back to documents
                p.Idle();
            }
        }

        [Fact]
        public void ScanningScreenFollowsEachDocumentAndItsRowsSendTheirMessages()
        {
            p.Idle();
            // Imaging with no diverters.
            Action restore = Machine(false, BlazeModel.i5200, PatchDetectionSource.CameraPatchDetection, DiverterType.NoDiverters);
            try
            {
                // Printing, UDDS and image-address indexing with batch counting, which makes the
                // counter follow word 256 of each document.
                Job((104, 1), (64, 1), (880, (int)IndexingFormat.ImageAddress), (720, 1), (724, 5));
                State(ScannerState.WaitForStart, "m_scanenabled");
                // A document in the ready state starts the scanning screen; the counter (the batch
                // counter, with batch counting on) follows.
                p.Scb.Send(ScannerMessage.DocumentInfo, 264, (8, 7), (256, 7));
                // Waits for both the scanning screen and the new count.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_scanning") != null && Count() == "7");
                Assert.Equal(ScannerState.Scanning, p.OnUi(() => p.Ui.GetScannerState()));
                p.Scb.Send(ScannerMessage.DocumentInfo, 264, (8, 8), (256, 8));
                p.WaitUntil(() => Count() == "8");
                object scanning = Screen("m_scanning");
                // Emptied after the document messages so that Sent reads only the row taps'
                // answers.
                p.Scb.Clear();

                TapRow(scanning, "OMIT_MULTIFEED");
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));
                TapRow(scanning, "OMIT_PRINT");
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.SuspendPrinting));
                TapRow(scanning, "OMIT_PATCH");
                Assert.Equal(1, Sent(p.Scb, ScannerMessage.OmitPatch));
                TapRow(scanning, "END_BATCH");
                p.Scb.WaitFor(ScannerMessage.EndOfBatch);
                // The next document clears the one-shot omit rows.
                p.Scb.Send(ScannerMessage.DocumentInfo, 264, (8, 9), (256, 9));
                // Both conditions are polled together, because the count and the row's marker may
                // update at different times.
                p.WaitUntil(() => Count() == "9" && !Row(scanning, "OMIT_PRINT").Selected);

                p.Tap(p.Form, Left, Bottom);
                p.Ipb.WaitFor(ScannerMessage.EndOfJob);
            }
            finally
            {
                p.Idle();
                restore();
                Job();
                p.Idle();
            }
        }

        [Fact]
        public void StopInCountOnlyModeStopsTheTransport()
        {
            p.Idle();
            // Count-only mode; the model, patch source and diverters keep their current values.
            Action restore = Machine(true, Settings.ScannerModel, Settings.PatchDetectionSource, Settings.DivertersPresent);
            try
            {
                Job((536, 1));
                State(ScannerState.WaitForStart, "m_scanenabled");
                p.Scb.Clear();
                // In count-only mode the left bottom button sends StopTransport, and the panel
                // returns to Idle by itself.
                p.Tap(p.Form, Left, Bottom);
                p.Scb.WaitFor(ScannerMessage.StopTransport);
                p.WaitUntil(() => p.Ui.GetScannerState() == ScannerState.Idle);
            }
            finally
            {
                restore();
                p.Idle();
            }
        }

        [Fact]
        public void OverridesRowsAndPopUpsSendTheirMessagesAndCloseReturnsToReady()
        {
            p.Idle();
            try
            {
                // Printing, UDDS sensitivity Low with the five sensors on (the left one with its
                // ignore zone), dual stacking.
                Job((104, 1), (64, 1), (72, 2), (76, 1), (80, 1), (84, 1), (88, 1), (668, 1));
                // The job setup must have turned on printing, multifeed detection and dual
                // stacking before the overrides screen is opened.
                Assert.True(JobOverrides.PrintingEnabled && JobOverrides.MultifeedEnabled && JobOverrides.DualStacking);
                State(ScannerState.WaitForStart, "m_scanenabled");
                // The ready screen's right bottom button opens the job overrides.
                p.Tap(p.Form, Right, Bottom);
                object ov = Screen("m_overrides");
                Assert.NotNull(ov);
                p.Scb.Clear();

                TapRow(ov, "DUAL_STACKING");
                // Turning dual stacking off sends 2 and clears JobOverrides.DualStacking.
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.DualStackingOverride));
                Assert.False(JobOverrides.DualStacking);

                // Multifeed off drops the sensors link (and only it); on brings it back.
                TapRow(ov, "DISABLE_MULTIFEED");
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));
                Assert.Null(p.OnUi(() => Row(ov, "MUTLIFEED_SENSORS")));
                Assert.NotNull(p.OnUi(() => Row(ov, "DISABLE_PRINTING")));
                p.Scb.Clear();
                TapRow(ov, "DISABLE_MULTIFEED");
                // Tapping the row again sends 0.
                Assert.Equal(0, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));

                TapRow(ov, "MUTLIFEED_SENSORS");
                Form sensors = (Form)p.OnUi(() => Panel.Field(ov, "m_multifeedsensors"));
                // Waits for m_bOKtoClick as well as visibility before tapping into the sensors
                // pop-up.
                p.WaitUntil(() => sensors.Visible && (bool)Panel.Field(sensors, "m_bOKtoClick"));
                // The left sensor, on with its ignore zone, is shown checked and can be turned off.
                Control left = p.OnUi(() => (Control)Panel.Field(Panel.Field(sensors, "m_multifeedsensorleft"), "m_pictureboxButton"));
                // The middle of the left sensor's button, in the pop-up's coordinates.
                var at = p.OnUi(() => sensors.PointToClient(left.PointToScreen(new System.Drawing.Point(left.Width / 2, left.Height / 2))));
                p.Tap(sensors, at.X, at.Y);
                TapPopUp(sensors, Left);
                Assert.Equal((int)UDDSSensorState.SensorOff, Sent(p.Scb, ScannerMessage.UDDSSensorSelect));

                // Printing off drops the print offset link (and only it); on brings it back.
                TapRow(ov, "DISABLE_PRINTING");
                // Printing off sends 2, and tapping the row again below sends 0.
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.SuspendPrinting));
                Assert.Null(p.OnUi(() => Row(ov, "PRINT_OFFSET")));
                Assert.NotNull(p.OnUi(() => Row(ov, "MUTLIFEED_SENSORS")));
                p.Scb.Clear();
                TapRow(ov, "DISABLE_PRINTING");
                Assert.Equal(0, Sent(p.Scb, ScannerMessage.SuspendPrinting));

                TapRow(ov, "PRINT_OFFSET");
                Form offset = (Form)p.OnUi(() => Panel.Field(ov, "m_printoffset"));
                p.WaitUntil(() => offset.Visible);
                TapPopUp(offset, Left);
                p.Scb.WaitFor(ScannerMessage.PrintOffset);

                p.Tap(p.Form, Right, Bottom);
                // The right bottom button closes the overrides screen, and the ready screen must
                // then be shown.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_overrides") == null && Panel.Field(p.Ui, "m_scanenabled") != null);
            }
            finally { p.Idle(); }
        }
        [Fact]
        public void OutputStackingPopUpSendsTheChosenHandling()
        {
            p.Idle();
            try
            {
                // A job with default fields only.
                Job();
                State(ScannerState.WaitForStart, "m_scanenabled");
                p.Tap(p.Form, Right, Bottom);
                object ov = Screen("m_overrides");
                TapRow(ov, "DOCUMENT_HANDLING");
                Form popup = (Form)p.OnUi(() => Panel.Field(ov, "m_documenthandling"));
                p.WaitUntil(() => popup.Visible);
                // The pop-up's second row (Improved), then OK.
                p.Tap(popup, RowX, 55 + 22 + 35 - p.OnUi(() => popup.Top));
                p.Scb.Clear();
                TapPopUp(popup, Left);
                Assert.Equal((int)ADFHandling.StackingImproved, Sent(p.Scb, ScannerMessage.StackerOptionOverride));
                // Waits half a second and then requires exactly one stacker message, so that a
                // second send of the same choice fails the test.
                System.Threading.Thread.Sleep(500);
                Assert.Single(p.Scb.Received(ScannerMessage.StackerOptionOverride));
                // The row's shown value follows the choice.
                Assert.Equal(Str("DOCUMENT_HANDLING_IMPROVED"), p.OnUi(() => Row(ov, "DOCUMENT_HANDLING").Actual));
            }
            finally { p.Idle(); }
        }
    }
}
