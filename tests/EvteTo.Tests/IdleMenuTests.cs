/*
 * Drives the panel through its SCB and IPB boards to check how a machine-type message is recorded
 * and answered, and how the Idle menu's rows follow from the recorded options. Helpers send a
 * machine type, wait for the panel to build a new Idle menu, read the menu's rows through private
 * fields, and tap rows or buttons at their screen position as a stylus would. Every test changes
 * global Settings or the board model, so its finally block puts back the values it changed, and
 * most finally blocks also rebuild the Idle menu for the next test in the collection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>The machine-type handshake and the rows of the Idle menu.</summary>
    [Collection("panel")]
    public class IdleMenuTests
    {
        /// <summary>
        /// Shared panel fixture given by the "panel" collection. xUnit runs a collection's tests
        /// one at a time, so each test starts from whatever state the previous one left.
        /// </summary>
        readonly Panel p;
        public IdleMenuTests(Panel panel) { p = panel; }

        const int BlazeII = 5850, Blaze = 5200;   // i5850, i5200
        const int RearExit = 1;                   // DiverterType.RearExitDiverter

        /// <summary>The board's machine type (2): an imaging SCB of the given model and options.</summary>
        void MachineType(int model, int elevator, int diverters, int staple = 0)
        {
            p.Scb.Clear();
            // A 176-byte message built from (byte offset, word) pairs. Word 12 is set to 1 here,
            // which keeps the board out of count-only mode; the count-only case below leaves it 0.
            p.Scb.Send(ScannerMessage.MachineType, 176, (12, 1), (40, model), (76, elevator), (160, diverters), (164, staple));
            // Waiting for the answer means the panel has handled the type before the caller goes
            // on.
            p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
        }

        /// <summary>
        /// Read on the UI thread through reflection. It is null while another screen replaces the
        /// Idle menu, which is what the diagnostics step waits for.
        /// </summary>
        ScanIdle Menu => p.OnUi(() => (ScanIdle)Panel.Field(p.Ui, "m_scanidle"));

        /// <summary>The board reports Idle; the panel builds a new Idle menu from the recorded options.</summary>
        ScanIdle Idle()
        {
            ScanIdle old = Menu;
            p.Idle();
            // Compares by reference, so only a new ScanIdle instance ends the wait; the menu that
            // existed before the Idle report does not.
            p.WaitUntil(() => { object s = Panel.Field(p.Ui, "m_scanidle"); return s != null && s != old; });
            // Clears both boards' records, so later WaitFor and Received calls see only messages
            // sent after the rebuild.
            p.Scb.Clear();
            p.Ipb.Clear();
            return Menu;
        }

        string[] Rows(ScanIdle s)
        {
            // Row texts are localized descriptions, so callers compare them in menu order with
            // ResourceString.LoadStr of the keys.
            return p.OnUi(() => ((Groups)Panel.Field(s, "m_groups")).Entries.Cast<Items>().Select(i => i.Description).ToArray());
        }

        string ActualOf(ScanIdle s, string key)
        {
            // First throws if no row has the key's text. Actual is the value shown beside the row,
            // such as the diverter's OPEN or CLOSED.
            return p.OnUi(() => ((Groups)Panel.Field(s, "m_groups")).Entries.Cast<Items>()
                .First(i => i.Description == ResourceString.LoadStr(key)).Actual);
        }

        /// <summary>Taps the middle of a control as the stylus does, on the form that holds it.</summary>
        void TapControl(Control c)
        {
            Form f = null;
            // Maps the control's centre to the screen and back into its form's client coordinates,
            // because Tap takes a point on the form. f is assigned inside the lambda and read
            // after OnUi returns.
            Point pt = p.OnUi(() => { f = c.FindForm(); return f.PointToClient(c.PointToScreen(new Point(c.Width / 2, c.Height / 2))); });
            p.Tap(f, pt.X, pt.Y);
        }

        void TapButton(object owner, string side)
        {
            TapControl((Control)Panel.Field(Panel.Field(owner, "m_buttonarea"), side));
        }

        /// <summary>Pages the menu with its arrows until the row shows, then taps the row.</summary>
        void TapRow(ScanIdle s, string key)
        {
            string text = ResourceString.LoadStr(key);
            int index = Array.IndexOf(Rows(s), text);
            Assert.True(index >= 0, key + " not offered");
            object scroll = Panel.Field(s, "m_itemscroll");
            // At most four arrow taps are made; a row still out of view after them fails the test.
            for (int n = 0; n < 4; n++)
            {
                int first = p.OnUi(() => (int)Panel.Field(scroll, "m_iIndexFirstItemInView"));
                ArrayList rows = (ArrayList)Panel.Field(scroll, "m_arraylistArea");
                // m_arraylistArea holds the visible row controls, so the row is shown when its
                // index lies in [first, first + visible count). For example, first 3 with 4
                // visible rows covers indexes 3 to 6.
                if (index >= first && index < first + rows.Count)
                {
                    TapControl((Control)rows[index - first]);
                    return;
                }
                // Pages up when the row lies above the view and down otherwise, then checks again
                // on the next pass.
                TapControl((Control)Panel.Field(Panel.Field(scroll, index < first ? "m_buttonsUp" : "m_buttonsDown"), "m_pictureboxButton"));
            }
            throw new Exception(key + " never came into view");
        }

        [Fact]
        public void MachineTypeIsRecordedAndAnsweredAndOnBlazeIIDiverterAndStapleAreAsked()
        {
            try
            {
                p.Scb.Clear();
                // A full BlazeII type with a printer, an elevator, dual stacking, hardware patch
                // detection, IDP, the rear-exit diverter and staple detection, matching the
                // Settings asserted below.
                p.Scb.Send(ScannerMessage.MachineType, 176, (12, 1), (16, 1), (40, BlazeII), (76, 1), (120, 1),
                    (124, (int)PatchDetectionSource.HardwarePatchDetection), (136, 1), (160, RearExit), (164, 1));
                byte[] answer = p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
                Assert.Equal(176, answer.Length);
                // With a diverter and staple detection on a BlazeII, the panel queries the board
                // for both; the diverter query carries 1, the RearExit value, in word 8.
                Assert.Equal(1, Board.Word(p.Scb.WaitFor(ScannerMessage.GetDiverterPosition), 8));
                p.Scb.WaitFor(ScannerMessage.GetStapleDetection);
                p.OnUi(() =>
                {
                    Assert.False(Settings.SCBCountOnlyMode);
                    Assert.Equal(BlazeModel.i5850, Settings.ScannerModel);
                    Assert.True(Settings.PrinterInstalled);
                    Assert.True(Settings.ActiveElevatorEnabled);
                    Assert.Equal(DualStacking.Enabled, Settings.DualStacking);
                    Assert.Equal(PatchDetectionSource.HardwarePatchDetection, Settings.PatchDetectionSource);
                    Assert.True(Settings.IDPEnabled);
                    Assert.Equal(DiverterType.RearExitDiverter, Settings.DivertersPresent);
                    Assert.True(Settings.StapleDetectionPresent);
                });
                // The board's answers to 92 and 98 are recorded too.
                p.Scb.Send(ScannerMessage.GetDiverterPositionReply, 16, (8, RearExit), (12, (int)DiverterPosition.DivertToLowerTray));
                p.Scb.Send(ScannerMessage.GetStapleDetectionReply, 12, (8, 1));
                // Replies are recorded asynchronously, so Settings is polled rather than waiting
                // for an outgoing message.
                p.WaitUntil(() => Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray && Settings.StapleDetectionEnabled);

                // A Blaze model is only answered.
                MachineType(Blaze, 1, RearExit, 1);
                // The absence of a message cannot be awaited, so the panel gets a fixed 300 ms
                // before the check that neither query went out.
                System.Threading.Thread.Sleep(300);
                Assert.Empty(p.Scb.Received(ScannerMessage.GetDiverterPosition));
                Assert.Empty(p.Scb.Received(ScannerMessage.GetStapleDetection));
                Assert.Equal(BlazeModel.i5200, p.OnUi(() => Settings.ScannerModel));

                // A count-only SCB ([12] 0) puts the panel in Idle and is told the panel's init event.
                ScanIdle old = Menu;
                p.Scb.Clear();
                // Word 12 is left at 0 here, unlike in every call to MachineType.
                p.Scb.Send(ScannerMessage.MachineType, 176, (40, Blaze), (76, 1));
                Assert.Equal((int)EventCommandWithText.Init, Board.Word(p.Scb.WaitFor(ScannerMessage.Event), 8));
                p.Scb.WaitFor(ScannerMessage.MachineTypeResponse);
                Assert.True(p.OnUi(() => Settings.SCBCountOnlyMode));
                p.WaitUntil(() => p.Ui.GetScannerState() == ScannerState.Idle && Panel.Field(p.Ui, "m_scanidle") != old);
            }
            finally
            {
                // Returns the diverter to the upper tray and turns staple detection off in
                // Settings before the Blaze type, so later tests start with the diverter closed
                // and staple detection off.
                p.Scb.Send(ScannerMessage.GetDiverterPositionReply, 16, (8, RearExit), (12, (int)DiverterPosition.DivertToUpperTray));
                p.Scb.Send(ScannerMessage.GetStapleDetectionReply, 12, (8, 0));
                MachineType(Blaze, 1, 0);
            }
        }

        /// <summary>The board reports the diverter closed (another test may have left it open).</summary>
        void Closed()
        {
            p.Scb.Send(ScannerMessage.GetDiverterPositionReply, 16, (8, RearExit), (12, (int)DiverterPosition.DivertToUpperTray));
            // Waiting for Settings to hold the upper-tray position makes the next menu built show
            // CLOSED.
            p.WaitUntil(() => Settings.RearExitDiverterPosition == DiverterPosition.DivertToUpperTray);
        }

        [Fact]
        public void IdleMenuOffersTheRowsTheRecordedOptionsAllow()
        {
            try
            {
                // The rows every menu in this test has. A Blaze with an elevator and a rear-exit
                // diverter adds nothing to them.
                string[] always = { "CLEAR_PATH", "OPERATOR_LOG", "INFORMATION", "DIAGNOSTICS", "SETTINGS" };
                MachineType(Blaze, 1, RearExit);
                Assert.Equal(always.Select(ResourceString.LoadStr), Rows(Idle()));

                // BlazeII with the rear-exit diverter: lower elevator and the diverter row with its position.
                MachineType(BlazeII, 1, RearExit);
                // Sets a known diverter position first, so the row's value can be asserted as
                // CLOSED.
                Closed();
                ScanIdle s = Idle();
                Assert.Equal(new[] { "CLEAR_PATH", "LOWER_ELEVATOR", "REAR_EXIT_DIVERTER", "OPERATOR_LOG", "INFORMATION", "DIAGNOSTICS", "SETTINGS" }
                    .Select(ResourceString.LoadStr), Rows(s));
                Assert.Equal(ResourceString.LoadStr("CLOSED"), ActualOf(s, "REAR_EXIT_DIVERTER"));

                // A Blaze without an active elevator offers lower elevator; the user counter adds the toggle.
                MachineType(Blaze, 0, 0);
                // Set directly in Settings on the UI thread; the next Idle rebuild reads it.
                p.OnUi(() => Settings.UserCounterEnabled = true);
                Assert.Equal(new[] { "CLEAR_PATH", "LOWER_ELEVATOR", "TOGGLE_COUNTER", "OPERATOR_LOG", "INFORMATION", "DIAGNOSTICS", "SETTINGS" }
                    .Select(ResourceString.LoadStr), Rows(Idle()));
            }
            finally
            {
                // Turned off before the final rebuild, so the menu left for later tests has no
                // toggle row.
                p.OnUi(() => Settings.UserCounterEnabled = false);
                MachineType(Blaze, 1, 0);
                Idle();
            }
        }

        [Fact]
        public void ClearPathAndLowerElevatorRowsSendTheirCommandsAndEveryTapTellsTheIpb()
        {
            try
            {
                MachineType(BlazeII, 1, 0);
                ScanIdle s = Idle();
                TapRow(s, "CLEAR_PATH");
                // Clear Path sends CycleTransport to the SCB, and each tap also sends
                // ActivityNotification to the IPB.
                p.Scb.WaitFor(ScannerMessage.CycleTransport);
                p.Ipb.WaitFor(ScannerMessage.ActivityNotification);
                // Cleared so that the second ActivityNotification is not satisfied by the first
                // one.
                p.Ipb.Clear();
                TapRow(s, "LOWER_ELEVATOR");
                p.Scb.WaitFor(ScannerMessage.LowerElevator);
                p.Ipb.WaitFor(ScannerMessage.ActivityNotification);
                // The SCB record has not been cleared since the first tap, so exactly one
                // CycleTransport shows that Lower Elevator did not send another.
                Assert.Single(p.Scb.Received(ScannerMessage.CycleTransport));
            }
            finally
            {
                MachineType(Blaze, 1, 0);
                Idle();
            }
        }

        [Fact]
        public void InformationRowAsksTheIpbAndItsAnswerOpensTheInformationPopUp()
        {
            ScanIdle s = Idle();
            try
            {
                TapRow(s, "INFORMATION");
                // The life-data request goes only to the IPB and never to the SCB.
                p.Ipb.WaitFor(ScannerMessage.ScannerLifeData);
                Assert.Empty(p.Scb.Received(ScannerMessage.ScannerLifeData));
                // A 204-byte ScannerLifeDataResponse: the first two words hold the type and
                // length, the values follow at the offsets below, and the firmware text is written
                // as ASCII at offset 20.
                byte[] life = new byte[204];
                Board.Put(life, 0, (int)ScannerMessage.ScannerLifeDataResponse);
                Board.Put(life, 4, life.Length);
                Board.Put(life, 8, 1234);      // documents
                Board.Put(life, 16, 4321);     // serial number
                System.Text.Encoding.ASCII.GetBytes("2.05").CopyTo(life, 20);
                p.Ipb.SendRaw(life);
                // The pattern match waits until the field is set and the pop-up is visible.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_informationPopUp") is Log l && l.Visible);
                Log info = p.OnUi(() => (Log)Panel.Field(p.Ui, "m_informationPopUp"));
                string[] lines = p.OnUi(() => ((ArrayList)Panel.Field(info, "m_arrayList")).Cast<Log.LOGENTRY>().Select(e => e.description).ToArray());
                // Each line is the label text with the value appended directly, for example the
                // documents label followed by 1234.
                Assert.Contains(ResourceString.LoadStr("TOTAL_SCANNED_DOCUMENTS") + "1234", lines);
                Assert.Contains(ResourceString.LoadStr("SCANNER_SERIAL_NUMBER") + "4321", lines);
                Assert.Contains(ResourceString.LoadStr("FIRMWARE_VERSION") + "2.05", lines);
                TapButton(info, "m_buttonsRight");
                // The right button closes the pop-up, and the panel then clears its field.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_informationPopUp") == null);
            }
            finally
            {
                Idle();
            }
        }

        [Fact]
        public void RearExitDiverterRowOpensItsPopUpAndGoSendsTheNewPosition()
        {
            try
            {
                MachineType(BlazeII, 1, RearExit);
                Closed();
                ScanIdle s = Idle();
                TapRow(s, "REAR_EXIT_DIVERTER");
                // Read on the UI thread after the tap; its visibility is then polled.
                PopUpRearExit popup = p.OnUi(() => (PopUpRearExit)Panel.Field(s, "m_rearExitDiverterPopUp"));
                p.WaitUntil(() => popup.Visible);
                ArrayList rows = (ArrayList)Panel.Field(Panel.Field(popup, "m_itemscroll"), "m_arraylistArea");
                // Row 1 of the pop-up's list is Open; the left button then sends the choice.
                TapControl((Control)rows[1]);          // Open
                TapButton(popup, "m_buttonsLeft");     // OK (Go)
                byte[] set = p.Scb.WaitFor(ScannerMessage.SetDiverterPosition);
                // The set message carries 1 in word 8 and the lower-tray position in word 12. The
                // menu then shows OPEN for the diverter.
                Assert.Equal(new[] { 1, (int)DiverterPosition.DivertToLowerTray }, new[] { Board.Word(set, 8), Board.Word(set, 12) });
                p.WaitUntil(() => !popup.Visible);
                Assert.Equal(ResourceString.LoadStr("OPEN"), ActualOf(s, "REAR_EXIT_DIVERTER"));
            }
            finally
            {
                // Puts the recorded position back to the upper tray before the Blaze type and the
                // Idle rebuild.
                p.Scb.Send(ScannerMessage.GetDiverterPositionReply, 16, (8, RearExit), (12, (int)DiverterPosition.DivertToUpperTray));
                MachineType(Blaze, 1, 0);
                Idle();
            }
        }

        [Fact]
        public void CounterRowsToggleToTheUserCounterAndResetIt()
        {
            try
            {
                // The user counter is allowed but the document counter is active, so no reset row
                // is built.
                p.OnUi(() => { Settings.UserCounterEnabled = true; Settings.Counter = Settings.CounterType.DocumentCounter; });
                ScanIdle s = Idle();
                Assert.DoesNotContain(ResourceString.LoadStr("RESET_USER_COUNTER"), Rows(s));
                // The Settings screen turning the user counter on lists the reset row, disabled;
                // the toggle enables that row rather than adding another.
                p.OnUi(() => typeof(ScanIdle).GetMethod("OnNewSettings", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(s, new object[] { s, new ButtonEventArgs(Utils.Button.UserCounterState) }));
                TapRow(s, "TOGGLE_COUNTER");
                Assert.Equal(Settings.CounterType.UserCounter, p.OnUi(() => Settings.Counter));
                // There is exactly one reset row after the toggle, because the toggle enables the
                // row that OnNewSettings added instead of adding a second one.
                Assert.Single(Rows(s), ResourceString.LoadStr("RESET_USER_COUNTER"));
                // Two increments give a nonzero user count, shown in the count area, so the reset
                // has something to clear.
                p.OnUi(() => { Settings.IncrementUserCounter(); Settings.IncrementUserCounter(); CountArea.SetCount(Settings.UserCount); });
                TapRow(s, "RESET_USER_COUNTER");
                Assert.Equal(0u, p.OnUi(() => Settings.UserCount));
                // The count label is a static field of CountArea, so it is read through the type
                // rather than an instance.
                Assert.Equal("0", p.OnUi(() => ((Control)Panel.Field(typeof(CountArea), "m_labelCountNumber")).Text.Trim()));
                TapRow(s, "TOGGLE_COUNTER");
                Assert.Equal(Settings.CounterType.DocumentCounter, p.OnUi(() => Settings.Counter));
                // Toggling back to the document counter removes the reset row again.
                Assert.DoesNotContain(ResourceString.LoadStr("RESET_USER_COUNTER"), Rows(s));
            }
            finally
            {
                p.OnUi(() => { Settings.UserCounterEnabled = false; Settings.Counter = Settings.CounterType.DocumentCounter; });
                Idle();
            }
        }

        [Fact]
        public void OperatorLogDiagnosticsAndSettingsRowsOpenTheirScreens()
        {
            try
            {
                TapRow(Idle(), "OPERATOR_LOG");
                Log log = p.OnUi(() => (Log)Panel.Field(p.Ui, "m_messagelog"));
                // Visibility is polled because the tap is handled on the UI thread.
                p.WaitUntil(() => log.Visible);
                TapButton(log, "m_buttonsRight");
                p.WaitUntil(() => !log.Visible);

                TapRow(Menu, "DIAGNOSTICS");
                // Diagnostics replaces the Idle menu, so the menu field stays null until the
                // diagnostics screen closes and a new menu is built. That is why Menu is read
                // again for the next row.
                p.WaitUntil(() => Panel.Field(p.Ui, "m_diagnostics") != null && Panel.Field(p.Ui, "m_scanidle") == null);
                TapButton(p.OnUi(() => Panel.Field(p.Ui, "m_diagnostics")), "m_buttonsRight");
                p.WaitUntil(() => Panel.Field(p.Ui, "m_diagnostics") == null && Panel.Field(p.Ui, "m_scanidle") != null);

                TapRow(Menu, "SETTINGS");
                // The settings pop-up is held by Settings, not by the UI.
                PopUpSettings settings = p.OnUi(() => Settings.GetSettingsPopUp);
                p.WaitUntil(() => settings.Visible);
                TapButton(settings, "m_buttonsRight");
                p.WaitUntil(() => !settings.Visible);
            }
            finally
            {
                Idle();
            }
        }
    }
}
