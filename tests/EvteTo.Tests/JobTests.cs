using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>Issue 11: job setup, the ready (paused) screen, job overrides, the scanning screen.</summary>
    [Collection("panel")]
    public class JobTests
    {
        readonly Panel p;
        public JobTests(Panel panel) { p = panel; }

        // Row and button points of the 320x240 screen: rows 45 high under the count area, the
        // scroll arrows at the right, the two bottom buttons.
        const int RowX = 60, ArrowX = 300, Left = 80, Right = 238, Bottom = 218;

        /// <summary>A job setup (4) with the given words; [544] 0xFF = no calibration.</summary>
        void Job(params (int off, int val)[] fields)
        {
            byte[] m = new byte[1488];
            Board.Put(m, 0, (int)ScannerMessage.SetUp);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 544, 0xFF);
            foreach (var f in fields) Board.Put(m, f.off, f.val);
            p.Scb.Clear();
            p.Ipb.Clear();
            p.Scb.SendRaw(m);
            Assert.Equal(1, Board.Word(p.Scb.WaitFor(ScannerMessage.SetUpResponse), 8));
        }

        void State(ScannerState s, string screen)
        {
            p.Scb.Send(ScannerMessage.ScannerState, 12, (8, (int)s));
            p.WaitUntil(() => p.Ui.GetScannerState() == s && Panel.Field(p.Ui, screen) != null);
        }

        object Screen(string name) { return p.OnUi(() => Panel.Field(p.Ui, name)); }

        static string Str(string key) { return ResourceString.LoadStr(key); }

        static ArrayList Rows(object screen) { return ((Groups)Panel.Field(screen, "m_groups")).Entries; }

        static Items Row(object screen, string key)
        {
            return Rows(screen).Cast<Items>().FirstOrDefault(i => i.Description == Str(key));
        }

        /// <summary>Taps the row titled by key, paging down with the arrow until it is in view.</summary>
        void TapRow(object screen, string key)
        {
            int index = p.OnUi(() => Rows(screen).IndexOf(Row(screen, key)));
            Assert.True(index >= 0, key + " not listed");
            for (int n = 0; n < 10; n++)
            {
                // The rows' areas and the down arrow give their points.
                var view = p.OnUi(() =>
                {
                    ItemScroll s = (ItemScroll)Panel.Field(screen, "m_itemscroll");
                    int[] ys = ((ArrayList)Panel.Field(s, "m_arraylistArea")).Cast<Control>()
                        .Append((Control)Panel.Field(Panel.Field(s, "m_buttonsDown"), "m_pictureboxButton"))
                        .Select(c => p.Form.PointToClient(c.PointToScreen(new System.Drawing.Point(0, c.Height / 2))).Y).ToArray();
                    return Tuple.Create((int)Panel.Field(s, "m_iIndexFirstItemInView"), (int)Panel.Field(s, "m_iMaxItemsInView"), ys);
                });
                int first = view.Item1, rows = view.Item2;
                int[] y = view.Item3;
                if (index < first + rows)
                {
                    p.Tap(p.Form, RowX, y[index - first]);
                    return;
                }
                p.Tap(p.Form, ArrowX, y[y.Length - 1]);
            }
            throw new Exception(key + " not reached");
        }

        /// <summary>Taps a pop-up's bottom button (x on the screen).</summary>
        void TapPopUp(Form popup, int x)
        {
            p.Tap(popup, x, Bottom - p.OnUi(() => popup.Top));
        }

        int Sent(Board b, ScannerMessage cmd)
        {
            return Board.Word(b.WaitFor(cmd), 8);
        }

        [Fact]
        public void OverridesRowsAndPopUpsSendTheirMessagesAndCloseReturnsToReady()
        {
            p.Idle();
            try
            {
                // Printing, UDDS sensitivity Low with the five sensors on, dual stacking.
                Job((104, 1), (64, 1), (72, 1), (76, 1), (80, 1), (84, 1), (88, 1), (668, 1));
                Assert.True(JobOverrides.PrintingEnabled && JobOverrides.MultifeedEnabled && JobOverrides.DualStacking);
                State(ScannerState.WaitForStart, "m_scanenabled");
                p.Tap(p.Form, Right, Bottom);
                object ov = Screen("m_overrides");
                Assert.NotNull(ov);
                p.Scb.Clear();

                TapRow(ov, "DUAL_STACKING");
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.DualStackingOverride));
                Assert.False(JobOverrides.DualStacking);

                // Multifeed off drops the sensors link (and only it); on brings it back.
                TapRow(ov, "DISABLE_MULTIFEED");
                Assert.Equal(2, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));
                Assert.Null(p.OnUi(() => Row(ov, "MUTLIFEED_SENSORS")));
                Assert.NotNull(p.OnUi(() => Row(ov, "DISABLE_PRINTING")));
                p.Scb.Clear();
                TapRow(ov, "DISABLE_MULTIFEED");
                Assert.Equal(0, Sent(p.Scb, ScannerMessage.SuspendMultifeeds));

                TapRow(ov, "MUTLIFEED_SENSORS");
                Form sensors = (Form)p.OnUi(() => Panel.Field(ov, "m_multifeedsensors"));
                p.WaitUntil(() => sensors.Visible);
                TapPopUp(sensors, Left);
                p.Scb.WaitFor(ScannerMessage.UDDSSensorSelect);

                // Printing off drops the print offset link (and only it); on brings it back.
                TapRow(ov, "DISABLE_PRINTING");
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
                p.WaitUntil(() => Panel.Field(p.Ui, "m_overrides") == null && Panel.Field(p.Ui, "m_scanenabled") != null);
            }
            finally { p.Idle(); }
        }
    }
}
