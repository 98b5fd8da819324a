/*
 * Checks how the panel reacts to board messages: events with text, clear event, paper status and
 * document info. It sends them through the simulated board p.Scb, then reads UI fields by name
 * through Panel.Field to see the operator log, the count area's label and icons, the tones and the
 * scanner state. Every test starts from p.Idle() and undoes its changes in a finally block,
 * usually through ClearShownEvent, because the tests in the "panel" collection share one Panel.
 * Event builds the raw event message and blocks until the log's newest entry carries its text.
 * Plays narrows the tone table to one event and detects a tone by a change in the sound handle.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>
    /// Events with text (45) into the operator log, the count area and the tones; the
    /// SCB's state by severity; clear event (69); paper status (25); the operator log screen's
    /// pages; the count area's counter.
    /// </summary>
    [Collection("panel")]
    public class EventTests
    {
        /// <summary>
        /// The shared panel fixture; each test reaches the UI and the simulated board through it.
        /// </summary>
        readonly Panel p;
        /// <summary>
        /// Static, so the numbering keeps going across the separate instances xUnit creates for
        /// each test, and no two events in a run share a text.
        /// </summary>
        static int s_serial;
        public EventTests(Panel panel) { p = panel; }

        Log TheLog { get { return (Log)Panel.Field(p.Ui, "m_messagelog"); } }
        /// <summary>
        /// The log's entries; the tests read index 0 as the newest, which is the entry Event waits
        /// on.
        /// </summary>
        ArrayList Entries { get { return (ArrayList)Panel.Field(TheLog, "m_arrayList"); } }
        /// <summary>
        /// Reads a field of the CountArea type by name and casts it to T, for example the message
        /// label or the icon picture boxes.
        /// </summary>
        static T Count<T>(string name) { return (T)Panel.Field(typeof(CountArea), name); }

        /// <summary>Sends an event with text as a board does and waits until the log has it.</summary>
        string Event(EventCode code, Severity severity, string text, DateTime? when = null)
        {
            // The suffix makes each text unique, so the wait below can't be satisfied by an older
            // entry with the same words; "Jam" might become "Jam #3".
            text += " #" + ++s_serial;
            DateTime t = when ?? DateTime.Now;
            // Layout: message id at 0, total length at 4, six date fields at 8 to 28, event code
            // at 32, text byte count at 36, text from 40, and severity at 168. The text therefore
            // has 128 bytes, or 64 characters at the two bytes per character the count at 36
            // records.
            byte[] m = new byte[172];
            Board.Put(m, 0, (int)ScannerMessage.EventNotificationwText);
            Board.Put(m, 4, m.Length);
            // Year first, four bytes each; the test time 14:07:09 puts 14, 7 and 9 at offsets 20,
            // 24 and 28.
            int[] date = { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };
            for (int i = 0; i < 6; i++) Board.Put(m, 8 + 4 * i, date[i]);
            Board.Put(m, 32, (int)code);
            Board.Put(m, 36, text.Length * 2);
            Board.PutText(m, 40, text);
            Board.Put(m, 168, (int)severity);
            p.Scb.SendRaw(m);
            // Returns only once the panel has handled the message, so callers can check the UI
            // straight away.
            p.WaitUntil(() => Entries.Count > 0 && ((Log.LOGENTRY)Entries[0]).description == text);
            return text;
        }

        /// <summary>
        /// Whether send makes the panel play the tone chosen for toneEvent: every other event is
        /// set to no tone, and the sound last handed to the device changes when one plays.
        /// </summary>
        bool Plays(Settings.ToneEvent toneEvent, Action send)
        {
            // Read on the UI thread and restored in the finally block even if send throws, so
            // later tests keep the normal tones.
            byte[] saved = p.OnUi(() => Settings.GetToneFromEventArray());
            // Every event gets NoTone except the one under test, so a tone played for any other
            // event can't change the playing sound and pass the check falsely.
            byte[] only = Enumerable.Repeat((byte)Settings.ToneType.NoTone, saved.Length).ToArray();
            only[(int)toneEvent] = (byte)Settings.ToneType.Ding;
            // Taken before the table swap and the send, so only a sound started by send counts.
            object before = p.OnUi(() => Playing());
            p.OnUi(() => Settings.SetToneFromEventArray(only));
            try
            {
                send();
                // A reference comparison: any new sound object handed to the device counts as
                // playing.
                return p.OnUi(() => Playing()) != before;
            }
            finally { p.OnUi(() => Settings.SetToneFromEventArray(saved)); }
        }

        static object Playing()
        {
            GCHandle h = (GCHandle)Panel.Field(typeof(Sound), "ms_playing");
            // A freed handle reads as null, so "nothing playing" compares equal to itself.
            return h.IsAllocated ? h.Target : null;
        }

        static Color Middle(Image i)
        {
            // The centre pixel serves as the image's fingerprint when it is compared with a named
            // graphic.
            return ((Bitmap)i).GetPixel(i.Width / 2, i.Height / 2);
        }

        Color Graphic(string name)
        {
            // Loads the graphic over the message area's background, the way the count area draws
            // its icons, so their centre pixels can be compared.
            return p.OnUi(() => Middle(Utils.GetGraphic(name, Utils.colorMESSAGE_AREA_BACKGROUND)));
        }

        /// <summary>Rows of a control's own drawing that hold light (text) pixels.</summary>
        int[] LitRows(Control c)
        {
            return p.OnUi(() =>
            {
                using (Bitmap b = new Bitmap(c.Width, c.Height))
                {
                    // Draws the control as it would appear on screen, then keeps each row index
                    // with at least one pixel brighter than 0.7, which counts light text on a dark
                    // background.
                    c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
                    return Enumerable.Range(0, c.Height)
                        .Where(y => Enumerable.Range(0, c.Width).Any(x => b.GetPixel(x, y).GetBrightness() > 0.7f)).ToArray();
                }
            });
        }

        /// <summary>Clears the event the count area shows, as the board does, and reports Idle.</summary>
        void ClearShownEvent()
        {
            int code = p.OnUi(() => (int)Settings.MessageCode);
            // UNDEFINED means nothing is shown, so no clear is sent and the wait on the next line
            // is skipped.
            if (p.OnUi(() => Settings.MessageSeverity) != Severity.UNDEFINED)
            {
                // The clear message is 12 bytes long with the event code at offset 8; it has to
                // match the shown code to take effect.
                p.Scb.Send(ScannerMessage.ClearEventMsgCmd, 12, (8, code));
                p.WaitUntil(() => Settings.MessageSeverity == Severity.UNDEFINED);
            }
            p.Idle();
        }

        [Fact]
        public void EventWithTextIsLoggedShownWithItsIconAndPlaysItsTone()
        {
            p.Idle();
            try
            {
                string text = null;
                // A fixed time makes the log's formatted time column predictable.
                DateTime when = new DateTime(2024, 5, 6, 14, 7, 9);
                Assert.True(Plays(Settings.ToneEvent.Jam, () => text = Event(EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_PAUSE,
                    Severity.ES_STOP_CPP, "Document jam at the feeder, open the cover and remove it", when)), "no jam tone");
                Log.LOGENTRY e = p.OnUi(() => (Log.LOGENTRY)Entries[0]);
                Assert.Equal("14:07:09", e.time);
                Assert.Equal("35", e.code);
                Label message = Count<Label>("m_labelMessage");
                Assert.Equal(text, p.OnUi(() => message.Text));
                PictureBox icon = Count<PictureBox>("m_pictureboxCheckLog");
                Assert.True(p.OnUi(() => icon.Visible));
                // ES_STOP_CPP shows the warning icon, checked by its centre pixel.
                Assert.Equal(Graphic("CountArea.warning.png"), p.OnUi(() => Middle(icon.Image)));
                // The text takes two lines, and both are drawn.
                Assert.Contains(LitRows(message), y => y > p.OnUi(() => message.Height) / 2 + 2);
            }
            finally { ClearShownEvent(); }
        }

        [Fact]
        public void EventReplacesOnlyALowerSeverityButInterlocksAlwaysAndEachKindHasItsTone()
        {
            p.Idle();
            try
            {
                Label message = Count<Label>("m_labelMessage");
                PictureBox icon = Count<PictureBox>("m_pictureboxCheckLog");
                string shown = null;
                // Sets a first shown event at ES_STOP_LPP; each later step compares against it.
                Assert.True(Plays(Settings.ToneEvent.MultiFeed, () => shown = Event(EventCode.SCB_UDDS_MULTIFEED_STOP_ERR, Severity.ES_STOP_LPP, "Multifeed")));
                // A lower severity is logged but neither shown nor sounded.
                string lower = null;
                Assert.False(Plays(Settings.ToneEvent.Jam, () => lower = Event(EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_DISABLE, Severity.ES_STOP_CPP_CI, "Jam")));
                Assert.Equal(lower, p.OnUi(() => ((Log.LOGENTRY)Entries[0]).description));
                Assert.Equal(shown, p.OnUi(() => message.Text));
                // A higher severity of no multifeed, length or jam code plays the warning tone.
                Assert.True(Plays(Settings.ToneEvent.Warning, () => shown = Event(EventCode.UNUSED_ERROR, Severity.ES_STOP_IMMEDIATE, "Stopped")));
                Assert.Equal(shown, p.OnUi(() => message.Text));
                // An interlock event replaces whatever its severity; log-only shows no icon.
                shown = Event(EventCode.SCB_INTERLOCK_OPEN, Severity.ES_LOG_ONLY, "Cover open");
                Assert.Equal(shown, p.OnUi(() => message.Text));
                Assert.False(p.OnUi(() => icon.Visible));
                // Replaces the log-only interlock event, and its disabling severity brings the
                // error icon back.
                shown = Event(EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_DISABLE, Severity.ES_STOP_IMMEDIATE_DISABLE, "Jam, disabled");
                Assert.Equal(Graphic("CountArea.error.png"), p.OnUi(() => Middle(icon.Image)));
                // A critical error always replaces, with the error tone.
                Assert.True(Plays(Settings.ToneEvent.Error, () => shown = Event(EventCode.SCB_LENGTH_STOP_ERROR, Severity.ES_CRITICAL, "Call service")));
                Assert.Equal(shown, p.OnUi(() => message.Text));
                // An ES_CRITICAL event also sets the panel's critical error flag.
                Assert.True(p.OnUi(() => Settings.CriticalErrorState));
            }
            finally { ClearShownEvent(); }
        }

        [Fact]
        public void ScbEventMovesTheStateBySeverityAndStopsTheTransport()
        {
            p.Idle();
            try
            {
                // Empties the board's record of received messages, so the StopTransport counts
                // below start at zero.
                p.Scb.Clear();
                Event(EventCode.SCB_LENGTH_END_JOB_ERROR, Severity.ES_LOG_DISPLAY, "Long document");
                Assert.Equal(ScannerState.Idle, p.OnUi(() => p.Ui.GetScannerState()));
                Event(EventCode.SCB_UDDS_MULTIFEED_STOP_ERR, Severity.ES_STOP_CPP, "Multifeed");
                // A stopping severity moves the panel to WaitForStart and makes it send
                // StopTransport to the board exactly once.
                Assert.Equal(ScannerState.WaitForStart, p.OnUi(() => p.Ui.GetScannerState()));
                p.Scb.WaitFor(ScannerMessage.StopTransport);
                Assert.Single(p.Scb.Received(ScannerMessage.StopTransport));
                Event(EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_DISABLE, Severity.ES_STOP_IMMEDIATE_DISABLE, "Jam");
                Assert.Equal(ScannerState.Idle, p.OnUi(() => p.Ui.GetScannerState()));
                // Waits instead of asserting at once, because the second StopTransport may reach
                // the board after the state changes.
                p.WaitUntil(() => p.Scb.Received(ScannerMessage.StopTransport).Count == 2);
            }
            finally { ClearShownEvent(); }
        }

        [Fact]
        public void ClearEventRemovesTheEventOnlyWhenItIsTheOneShown()
        {
            p.Idle();
            try
            {
                Label message = Count<Label>("m_labelMessage");
                string shown = Event(EventCode.SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_PAUSE, Severity.ES_STOP_LPP, "Too long");
                // A clear for a different code; it must leave the shown event alone.
                p.Scb.Send(ScannerMessage.ClearEventMsgCmd, 12, (8, (int)EventCode.SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_PAUSE));
                p.Scb.Send(ScannerMessage.ClearEventMsgCmd, 12, (8, (int)EventCode.SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_PAUSE));
                p.WaitUntil(() => Settings.MessageSeverity == Severity.UNDEFINED);
                // Once cleared, the label falls back to the count area's state text.
                Assert.Equal(Count<string>("m_stateText"), p.OnUi(() => message.Text));
                Assert.NotEqual(shown, Count<string>("m_stateText"));
                // Of the two, only the second cleared it: the first alone leaves it.
                shown = Event(EventCode.SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_PAUSE, Severity.ES_STOP_LPP, "Too long");
                p.Scb.Send(ScannerMessage.ClearEventMsgCmd, 12, (8, (int)EventCode.SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_PAUSE));
                // Serves as a barrier: once the log holds the marker, the clear sent before it has
                // been handled, so the assertion below can't run too early.
                Event(EventCode.UNUSED_ERROR, Severity.ES_LOG_DISPLAY, "Marker");
                Assert.Equal(shown, p.OnUi(() => message.Text));
            }
            finally { ClearShownEvent(); }
        }

        [Fact]
        public void TextMakesRoomForTheIconExactlyWhenOneIsShown()
        {
            p.Idle();
            try
            {
                Label message = Count<Label>("m_labelMessage");
                PictureBox icon = Count<PictureBox>("m_pictureboxCheckLog");
                // The state text is shown with the error icon, and starts after it.
                Assert.True(p.OnUi(() => icon.Visible && message.Left > icon.Right));
                // A critical event has no icon, and its text starts where the icon would be.
                Event(EventCode.SCB_LENGTH_STOP_ERROR, Severity.ES_CRITICAL, "Call service");
                // Without an icon, the text moves left to where the icon would start.
                Assert.True(p.OnUi(() => !icon.Visible && message.Left <= icon.Left));
            }
            finally { ClearShownEvent(); }
        }

        [Fact]
        public void PaperStatusChangesThePaperIcon()
        {
            p.Idle();
            PictureBox paper = Count<PictureBox>("m_pictureboxPaperPresent");
            try
            {
                // Paper status carries the tray state at offset 8 of a 12-byte message.
                p.Scb.Send(ScannerMessage.PaperStatus, 12, (8, (int)PaperInTrayStatus.PaperInTray));
                Color present = Graphic("CountArea.PaperPresent.png");
                p.WaitUntil(() => Middle(paper.Image) == present);
            }
            finally
            {
                // Sets the tray back to empty and waits for its icon, so later tests start without
                // paper.
                p.Scb.Send(ScannerMessage.PaperStatus, 12, (8, (int)PaperInTrayStatus.NoPaperInTray));
                Color absent = Graphic("CountArea.PaperNotPresent.png");
                p.WaitUntil(() => Middle(paper.Image) == absent);
            }
        }

        [Fact]
        public void OperatorLogFromTheIdleMenuPagesThroughItsEntriesWithItsArrows()
        {
            p.Idle();
            Log log = TheLog;
            try
            {
                // Twelve entries are enough to need more than one page.
                for (int i = 0; i < 12; i++)
                    Event(EventCode.SCB_UDDS_MULTIFEED_INFO_ERR, Severity.ES_LOG_ONLY, "Multifeed information, entry " + i);
                // "Operator log" is the Idle menu's second row.
                p.Tap(p.Form, 100, 122);
                p.WaitUntil(() => log.Visible);
                // The log opens on its first page.
                Assert.Equal(0, p.OnUi(() => (int)Panel.Field(log, "m_nCurrentPage")));
                // The code column starts clear of the time before it.
                float gap = p.OnUi(() =>
                {
                    // Measures a sample time in the list's size 10 font; the code column's indent
                    // must exceed it by at least 4 pixels.
                    using (Graphics g = log.CreateGraphics())
                    using (Font f = Utils.CreateFont(10))
                        return (float)Panel.Field(log, "m_listIndentLeft") - g.MeasureString("12:00:00", f).Width;
                });
                Assert.True(gap >= 4, "time and code run together");
                // The arrow buttons are composite controls; the taps go to their inner picture
                // box.
                PictureBox down = (PictureBox)Panel.Field(Panel.Field(log, "m_buttonDown"), "m_pictureboxButton");
                PictureBox up = (PictureBox)Panel.Field(Panel.Field(log, "m_buttonUp"), "m_pictureboxButton");
                int count = p.OnUi(() => Entries.Count), taps = 0;
                // Pages down until the last entry is on screen, capped at 100 taps so a stuck
                // arrow fails the test instead of hanging it.
                while (p.OnUi(() => (int)Panel.Field(log, "m_endTextIndex")) < count && taps++ < 100)
                    p.Tap(down, down.Width / 2, down.Height / 2);
                Assert.Equal(count, p.OnUi(() => (int)Panel.Field(log, "m_endTextIndex")));
                // A start index above zero proves the list actually scrolled and didn't just fit
                // on one page.
                Assert.True(p.OnUi(() => (int)Panel.Field(log, "m_startTextIndex")) > 0);
                // The same number of up taps must bring the list back to its first entry.
                for (int i = 0; i < taps; i++)
                    p.Tap(up, up.Width / 2, up.Height / 2);
                Assert.Equal(0, p.OnUi(() => (int)Panel.Field(log, "m_startTextIndex")));
                // CLOSE, in the button area's right half.
                p.Tap(log, 250, 215 - log.Top);
                p.WaitUntil(() => !log.Visible);
            }
            finally
            {
                // Hides the log if the CLOSE tap failed, so later tests start at the Idle menu.
                if (p.OnUi(() => log.Visible)) p.OnUi(() => log.Hide());
                ClearShownEvent();
            }
        }

        [Fact]
        public void CounterFollowsTheDocuments()
        {
            p.Idle();
            Label counter = Count<Label>("m_labelCountNumber");
            try
            {
                // A 264-byte document info message with the count 7 at offset 8.
                p.Scb.Send(ScannerMessage.DocumentInfo, 264, (8, 7));
                p.WaitUntil(() => counter.Text.Trim() == "7");
                // The label must also draw the count on screen, not only hold it as text.
                Assert.NotEmpty(LitRows(counter));
            }
            finally
            {
                // Sets the counter back to zero for the tests that follow.
                p.Scb.Send(ScannerMessage.DocumentInfo, 264, (8, 0));
                p.WaitUntil(() => counter.Text.Trim() == "0");
            }
        }
    }
}
