/*
 * Builds and updates a status strip across the top of a parent control. The strip holds a
 * background picture box, a counter number with its icon, a message label with a severity icon, a
 * paper and diverter icon, optional override and maintenance icons, and a title bar that can be
 * laid over the message area. All state is static, so there is one strip per process, and Init
 * must run first because every other member adds to or reads m_controlParent and the controls Init
 * creates. Messages go from SetStateText or DisplayLastEvent into SetEventText, which sizes the
 * label through CheckStringSize and ResetTextLabel and then chooses an icon from
 * Settings.MessageSeverity. Clicks on the counter, override and maintenance icons are forwarded
 * through the static Click event with a button code, and a counter click also cycles the counter
 * type held in Settings. Settings.RightToLeftTextMode mirrors most positions and alignments.
 */
namespace EvteTo
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// The class derives from Control, but its instance members only run cleanup. Every display
    /// member is static and works on child controls of the parent passed to Init.
    /// </summary>
    public class CountArea : Control
    {
        private const int iBORDER = 6;
        private const int iBUTTON_WIDTH = 0xc6;
        private const int iSTATUS_SPACING = 4;
        /// <summary>
        /// This is the parent that receives every control created here. It is null until Init runs,
        /// and most other members dereference it.
        /// </summary>
        private static System.Windows.Forms.Control m_controlParent;
        private static System.Drawing.Font m_countFont = null;
        /// <summary>
        /// The mode is Status while the message label is shown and TitleBar after SetTitle.
        /// ClearTitle and SetStateText put it back to Status.
        /// </summary>
        private static DisplayMode m_DisplayMode = DisplayMode.Status;
        /// <summary>
        /// While this flag is set, ShowCounterGraphics reports false whichever counters are
        /// enabled. HideCounterGraphics sets it and ResetCounters clears it.
        /// </summary>
        private static bool m_blHideCounterGraphicsForDiagnostics = false;
        /// <summary>
        /// The value is read once when the type initialises, so CountAreaHeight would not see a
        /// later change to Utils.BorderBottom.
        /// </summary>
        private static int m_iBorderBottom = Utils.BorderBottom;
        private static System.Windows.Forms.PictureBox m_pictureboxBack = null;
        private static System.Windows.Forms.PictureBox m_pictureboxCheckLog = null;
        private static System.Windows.Forms.PictureBox m_pictureboxCounter = null;
        private static System.Windows.Forms.PictureBox m_pictureboxMaintenanceInterval = null;
        private static System.Windows.Forms.PictureBox m_pictureboxOverridePresent = null;
        private static System.Windows.Forms.PictureBox m_pictureboxPaperPresent = null;
        private static System.Windows.Forms.PictureBox m_pictureboxTitleBar = null;
        /// <summary>
        /// Holds the last status given to SetPaperStatus, so SetDiverterStatus can redraw the paper
        /// icon without a new reading.
        /// </summary>
        private static PaperInTrayStatus m_PaperInTrayStatus = PaperInTrayStatus.NoPaperInTray;
        /// <summary>
        /// The title label sits over m_pictureboxTitleBar. SetTitle creates the two together and
        /// both stay null until then, which is why UpdateLayout checks for null.
        /// </summary>
        private static System.Windows.Forms.Label m_titleMessage = null;
        /// <summary>
        /// This font is the template cloned into the message label. UpdateLayout disposes and
        /// recreates it together with m_countFont.
        /// </summary>
        private static System.Drawing.Font m_textFont = null;
        /// <summary>
        /// Holds the last text passed to SetStateText, which ClearEvent and ClearText redraw.
        /// </summary>
        private static string m_stateText;
        private static System.Windows.Forms.Label m_labelCountNumber = null;
        private static System.Windows.Forms.Label m_labelMessage = null;

        /// <summary>
        /// Hides Control.Click with a static event. Its ButtonEventArgs names which indicator was
        /// pressed.
        /// </summary>
        public static new event ButtonEventArgs.ButtonEventHandler Click;

        /// <summary>
        /// Runs the same static cleanup as Dispose, so finalizing any instance also tears down the
        /// shared controls.
        /// </summary>
        ~CountArea()
        {
            this.Dispose(false);
        }
        /// <summary>
        /// The event code is not read. The severity icon is hidden and the stored state text is
        /// redrawn inside one layout suspension. If Settings still holds a severity, SetStateText
        /// shows that event's message instead, which can make the icon visible again.
        /// </summary>
        public static void ClearEvent(EventCode a_eventCode)
        {
            m_controlParent.SuspendLayout();
            m_pictureboxCheckLog.Visible = false;
            SetStateText(m_stateText);
            m_controlParent.ResumeLayout();
        }

        public static void ClearText()
        {
            // Acts only while Settings holds an event; otherwise the state text is already on
            // screen and nothing changes.
            if (Settings.MessageSeverity != Severity.UNDEFINED)
            {
                // The stored event is cleared before redrawing, so SetStateText takes its
                // state-text branch if the severity then reads UNDEFINED.
                Settings.ClearEventCode();
                SetStateText(m_stateText);
            }
        }

        /// <summary>
        /// The title bar and its label are hidden but not disposed, so a later SetTitle reuses
        /// both.
        /// </summary>
        public static void ClearTitle()
        {
            m_titleMessage.Visible = false;
            m_pictureboxTitleBar.Visible = false;
            m_DisplayMode = DisplayMode.Status;
        }

        /// <summary>
        /// Returns 0 before Init and after Dispose. Otherwise it returns the background height (54
        /// after Init) plus the bottom border read at type initialisation.
        /// </summary>
        public static int CountAreaHeight()
        {
            if (m_pictureboxBack == null)
            {
                return 0;
            }
            return (m_pictureboxBack.Height + m_iBorderBottom);
        }

        /// <summary>
        /// Fits a message into the message label in up to three steps: one line at the default
        /// size, then two lines in the taller area below the paper icon, then two lines with a font
        /// one point smaller. The line count is the wrapped height from Utils.GetTextHeight divided
        /// by the height of "X", truncated; a wrapped height of 40 with a line height of 15 gives
        /// 2. Empty text returns before the label is reset, so the previous layout stays.
        /// </summary>
        private static void CheckStringSize(string a_msg, Severity a_error_severity)
        {
            string text2 = "X";
            if (a_msg == "")
            {
                return;
            }
            ResetTextLabel();
            // The severities that SetEventText shows with an icon (UNDEFINED, that of the state
            // text, and ES_STOP_IMMEDIATE_DISABLE through ES_LOG_DISPLAY) put it beside the text,
            // so the label is narrowed by the icon width plus 2 pixels. Left-to-right does this by
            // moving the label's left edge past the icon; right-to-left only trims the width.
            if (((a_error_severity > Severity.ES_CRITICAL) && (a_error_severity < Severity.ES_LOG_ONLY)) || (a_error_severity == Severity.UNDEFINED))
            {
                if (!Settings.RightToLeftTextMode)
                {
                    m_labelMessage.Left = m_pictureboxCheckLog.Right + 2;
                    m_labelMessage.Width -= m_pictureboxCheckLog.Width + 2;
                }
                else
                {
                    m_labelMessage.Width -= m_pictureboxCheckLog.Width + 2;
                }
            }
            // A throwaway control supplies a Graphics for measuring, and the using blocks dispose
            // both.
            using (Control control = new Control())
            {
                using (Graphics graphics = control.CreateGraphics())
                {
                    SizeF ef;
                    // If measuring with the label font throws, the line height comes from a font
                    // one point smaller than m_textFont instead.
                    try
                    {
                        ef = graphics.MeasureString(text2, m_labelMessage.Font);
                    }
                    catch
                    {
                        ef = graphics.MeasureString(text2, new Font(m_textFont.Name, m_textFont.Size - 1f, m_textFont.Style));
                    }
                    Rectangle bounds = m_labelMessage.Bounds;
                    bounds.Height = (int)ef.Height;
                    int num = (int)(Utils.GetTextHeight(a_msg, bounds, m_textFont) / ef.Height);
                    if (num > 1)
                    {
                        // More than one line: the label grows downward into the area under the
                        // paper icon and the lines are counted again with its new bounds.
                        ExtendTextLabel();
                        bounds = m_labelMessage.Bounds;
                        num = (int)(Utils.GetTextHeight(a_msg, bounds, m_textFont) / ef.Height);
                        if (num * ef.Height > m_labelMessage.Height)
                        {
                            // Still more lines than the taller label holds (two lines of the
                            // default font can need more than its height): a font one point
                            // smaller replaces the label's current font, which is disposed first.
                            // The count taken with the smaller font decides whether anything
                            // more is done.
                            Font font = new Font(m_textFont.Name, m_textFont.Size - 1f, m_textFont.Style);
                            ef = graphics.MeasureString(text2, font);
                            num = (int)(Utils.GetTextHeight(a_msg, m_labelMessage.Bounds, font) / ef.Height);
                            m_labelMessage.Font.Dispose();
                            m_labelMessage.Font = font;
                            if (num <= 2)
                            {
                                return;
                            }
                            // If even the smaller font needs more than two lines, the label's
                            // width is set to the counter label's right edge. The counter label is
                            // then raised so it stays drawn above the overlap.
                            m_labelMessage.Bounds = new Rectangle(m_labelMessage.Bounds.Left, m_labelMessage.Bounds.Top, m_labelCountNumber.Right, m_labelMessage.Bounds.Height);
                            m_labelCountNumber.BringToFront();
                        }
                    }
                }
            }
        }

        public static void DisplayChecklogIcon(bool a_isDisplay)
        {
            m_pictureboxCheckLog.Visible = a_isDisplay;
        }

        /// <summary>
        /// Redisplays the message and severity stored in Settings. The given code only matters for
        /// the interlock check in SetEventText.
        /// </summary>
        public static void DisplayLastEvent(EventCode a_event_code)
        {
            SetEventText(Settings.MessageText, Settings.MessageSeverity, a_event_code);
        }

        /// <summary>
        /// Keeps the label's left edge and width but makes it span from one pixel below the paper
        /// icon to the bottom of the background, which leaves room for a second line.
        /// </summary>
        private static void ExtendTextLabel()
        {
            m_labelMessage.Bounds = new Rectangle(m_labelMessage.Bounds.Left, m_pictureboxPaperPresent.Bottom + 1, m_labelMessage.Bounds.Width, m_pictureboxBack.Bottom - (m_pictureboxPaperPresent.Bottom + 1));
        }

        public static CountArea.DisplayMode GetDisplayMode()
        {
            return m_DisplayMode;
        }

        /// <summary>
        /// Records the diagnostics flag and shows the document count with its icon hidden.
        /// Settings.Counter is left as it was, so ResetCounters can bring the chosen counter back.
        /// </summary>
        public static void HideCounterGraphics(bool a_blHide)
        {
            m_blHideCounterGraphicsForDiagnostics = a_blHide;
            SetCounterType(Settings.CounterType.DocumentCounter, false);
        }

        /// <summary>
        /// Creates the strip on the given parent, and the order of steps matters. The counter label
        /// must exist before ResetTextLabel reads its height, and SetPaperStatus must create the
        /// paper icon before the check-log icon is placed under it.
        /// </summary>
        public static void Init(System.Windows.Forms.Control a_controlParent)
        {
            Graphics graphics;
            SolidBrush brush;
            ImageAttributes attributes;
            Rectangle rectangle;
            Size textSize;
            Show(false);
            m_controlParent = a_controlParent;
            m_countFont = Utils.CreateFont(12);
            m_textFont = Utils.CreateFont(10);
            m_pictureboxBack = new System.Windows.Forms.PictureBox();
            m_pictureboxBack.Top = m_controlParent.ClientRectangle.Top;
            m_pictureboxBack.Left = m_controlParent.ClientRectangle.Left;
            m_pictureboxBack.Width = m_controlParent.ClientRectangle.Width;
            // The strip has a fixed height of 54 pixels; CountAreaHeight adds the bottom border to
            // it.
            m_pictureboxBack.Height = 0x36;
            m_pictureboxBack.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
            Utils.UseParent(ref m_pictureboxBack, a_controlParent);
            m_controlParent.Controls.Add(m_pictureboxBack);
            m_pictureboxBack.Top = m_controlParent.ClientRectangle.Top;
            m_pictureboxBack.Left = m_controlParent.ClientRectangle.Left;
            Label label = Utils.CreateLabel(m_controlParent);
            try
            {
                // Ten digits in the counter's font give the widest counter text the label must
                // hold. The throwaway label is disposed once it has been measured.
                label.Text = "0000000000";
                label.Font = m_countFont;
                textSize = Utils.GetTextSize(label);
            }
            finally
            {
                label.Dispose();
            }
            Image graphic = Utils.GetGraphic("Groups.counter_user.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            try
            {
                // The counter label is right-aligned inside the background and leaves room at its
                // right for the counter icon plus a 2-pixel gap. The user icon is loaded only for
                // its width.
                m_labelCountNumber = Utils.CreateLabel(m_controlParent, ((m_pictureboxBack.Right - Utils.BorderLeft) - textSize.Width) - graphic.Width - 2, 2, textSize.Width + Utils.BorderRight, textSize.Height, Color.Black);
            }
            finally
            {
                graphic.Dispose();
            }
            m_labelCountNumber.TextAlign = ContentAlignment.MiddleRight;
            m_labelCountNumber.Font = m_countFont;
            m_labelCountNumber.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
            m_labelCountNumber.ForeColor = Utils.colorMID_TEXT;
            // Clicking the number behaves the same as clicking the counter icon.
            m_labelCountNumber.Click += new EventHandler(CountArea.OnClickCounter);
            m_controlParent.Controls.Add((System.Windows.Forms.Control)m_labelCountNumber);
            m_labelMessage = Utils.CreateLabel(m_controlParent);
            m_labelMessage.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
            m_labelMessage.ForeColor = Utils.colorMID_TEXT;
            m_controlParent.Controls.Add(m_labelMessage);
            m_labelMessage.TextAlign = (!Settings.RightToLeftTextMode ? ContentAlignment.TopLeft : ContentAlignment.MiddleRight);
            m_labelMessage.Text = "";
            m_labelMessage.Visible = true;
            // Sizes the message label from the counter label's height, which is why that label was
            // created first.
            ResetTextLabel();
            // Creates the paper icon from the tray state in Settings. The check-log icon below is
            // positioned from that icon's bottom edge.
            SetPaperStatus(Settings.PaperInTray);
            Image information = Utils.GetGraphic("CountArea.information.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            try
            {
                m_pictureboxCheckLog = new System.Windows.Forms.PictureBox();
                m_pictureboxCheckLog.Height = information.Size.Height;
                m_pictureboxCheckLog.Width = information.Size.Width;
                m_pictureboxCheckLog.Top = m_pictureboxPaperPresent.Bottom + 1;
                if (!Settings.RightToLeftTextMode)
                {
                    m_pictureboxCheckLog.Left = m_labelMessage.Left;
                }
                else
                {
                    m_pictureboxCheckLog.Left = m_labelMessage.Right - information.Width;
                }
                m_pictureboxCheckLog.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
                // The icon is drawn into a fresh bitmap: first a background fill, then the
                // information graphic with pure black keyed out. Black pixels therefore show the
                // message-area background.
                m_pictureboxCheckLog.Image = new Bitmap(m_pictureboxCheckLog.Width, m_pictureboxCheckLog.Height);
                graphics = Graphics.FromImage(m_pictureboxCheckLog.Image);
                try
                {
                    brush = new SolidBrush(Utils.colorMESSAGE_AREA_BACKGROUND);
                    try
                    {
                        graphics.FillRectangle(brush, 0, 0, information.Width, information.Width);
                        attributes = new ImageAttributes();
                        attributes.SetColorKey(Color.Black, Color.Black);
                        rectangle = new Rectangle(0, 0, m_pictureboxCheckLog.Image.Width, m_pictureboxCheckLog.Image.Height);
                        graphics.DrawImage(information, rectangle, 0, 0, information.Width, information.Height, GraphicsUnit.Pixel, attributes);
                    }
                    finally
                    {
                        brush.Dispose();
                    }
                }
                finally
                {
                    graphics.Dispose();
                }
            }
            finally
            {
                information.Dispose();
            }
            Utils.UseParent(ref m_pictureboxCheckLog, a_controlParent);
            m_controlParent.Controls.Add(m_pictureboxCheckLog);
            // The icon stays hidden until SetEventText shows a message with a matching severity.
            m_pictureboxCheckLog.Visible = false;
            // The icon always starts as the document graphic, even when Settings.Counter holds
            // another type. Show(true) and SetCounterType replace it later.
            InitCounterGraphic(Settings.CounterType.DocumentCounter, ShowCounterGraphics());
            // The document counter starts at 0 here rather than at Settings.DocumentCount.
            switch (Settings.Counter)
            {
                case Settings.CounterType.DocumentCounter:
                    SetCount(0);
                    break;

                case Settings.CounterType.UserCounter:
                    SetCount(Settings.UserCount);
                    break;

                case Settings.CounterType.BatchCounter:
                    SetCount(Settings.IABatchCount);
                    break;
            }
        }

        /// <summary>
        /// Reapplies fonts and right-to-left positions without changing the title text.
        /// </summary>
        public static void UpdateLayout()
        {
            UpdateLayout(null, false);
        }

        /// <summary>
        /// Recreates the shared 12 and 10 point fonts and the 11 point title font, then moves the
        /// direction-dependent icons. Each control's old font is disposed before it is replaced.
        /// The message label gets a clone, so m_textFont is never disposed through it. When a_sText
        /// is given and a_blTitleBar is set, the title label is hidden while its font changes and
        /// then shown with the new text.
        /// </summary>
        public static void UpdateLayout(string a_sText, bool a_blTitleBar)
        {
            if (m_countFont != null)
            {
                m_countFont.Dispose();
                m_countFont = null;
            }
            m_countFont = Utils.CreateFont(12);
            // The counter label drew with the font just disposed. It takes the height of a line in
            // the new font, as Init gave it one in the font of then.
            if (m_labelCountNumber != null)
            {
                m_labelCountNumber.Font = m_countFont;
                m_labelCountNumber.Height = Utils.GetTextSize(m_labelCountNumber).Height;
            }
            if (m_textFont != null)
            {
                m_textFont.Dispose();
                m_textFont = null;
            }
            m_textFont = Utils.CreateFont(10);
            if (m_labelMessage != null)
            {
                // The label was sized for the old font: it takes a clone of the new one and one
                // line of it, full width, so the icon below is placed against it; its text is laid
                // out at the end.
                ResetTextLabel();
            }
            if (m_titleMessage != null)
            {
                if ((a_sText != null) && a_blTitleBar)
                {
                    m_titleMessage.Visible = false;
                }
                if (m_titleMessage.Font != null)
                {
                    m_titleMessage.Font.Dispose();
                    m_titleMessage.Font = null;
                }
                m_titleMessage.Font = Utils.CreateFont(11);
                if ((a_sText != null) && a_blTitleBar)
                {
                    m_titleMessage.Text = a_sText;
                    m_titleMessage.Visible = true;
                }
                // The title takes its height in the new font, as SetTitle gave it when the label
                // was made.
                CentreTitleLabel(m_titleMessage.Text);
            }
            if (!Settings.RightToLeftTextMode)
            {
                if (m_pictureboxOverridePresent != null)
                {
                    m_pictureboxOverridePresent.Left = 2;
                    m_pictureboxOverridePresent.Image.Dispose();
                    m_pictureboxOverridePresent.Image = Utils.GetGraphic("CountArea.override.png");
                }
                if (m_pictureboxMaintenanceInterval != null)
                {
                    // Left-to-right centres the icon on the point a quarter of the way across the
                    // strip, and right-to-left centres it at three quarters. With a strip 400 wide
                    // and an icon 20 wide, the left edge is 90 or 290.
                    m_pictureboxMaintenanceInterval.Left = (m_pictureboxBack.Width / 4) - (m_pictureboxMaintenanceInterval.Image.Size.Width / 2);
                }
            }
            else
            {
                if (m_pictureboxOverridePresent != null)
                {
                    // Right-to-left uses the corner graphic and places the icon 2 pixels in from a
                    // right edge at the fixed value 320.
                    m_pictureboxOverridePresent.Left = (320 - m_pictureboxOverridePresent.Image.Size.Width) - 2;
                    m_pictureboxOverridePresent.Image.Dispose();
                    m_pictureboxOverridePresent.Image = Utils.GetGraphic("CountArea.override_rightcorner.png");
                }
                if (m_pictureboxMaintenanceInterval != null)
                {
                    m_pictureboxMaintenanceInterval.Left = (m_pictureboxBack.Width / 2) + ((m_pictureboxBack.Width / 4) - (m_pictureboxMaintenanceInterval.Image.Size.Width / 2));
                }
            }
            if (m_pictureboxCheckLog != null)
            {
                // The information graphic is loaded only for its width, which right-aligns the
                // icon in right-to-left mode, and is disposed straight after.
                Image information = Utils.GetGraphic("CountArea.information.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                try
                {
                    if (!Settings.RightToLeftTextMode)
                    {
                        m_pictureboxCheckLog.Left = (m_pictureboxBack.Left + Utils.BorderLeft) + 2;
                    }
                    else
                    {
                        m_pictureboxCheckLog.Left = m_labelMessage.Right - information.Width;
                    }
                }
                finally
                {
                    information.Dispose();
                }
            }
            if (m_labelMessage != null)
            {
                m_labelMessage.TextAlign = (!Settings.RightToLeftTextMode ? ContentAlignment.TopLeft : ContentAlignment.MiddleRight);
                CheckStringSize(m_labelMessage.Text, Settings.MessageSeverity);
            }
        }

        /// <summary>
        /// Creates the counter icon on first use, sets its image for the requested type, and places
        /// it in the top-right corner, or at x = 3 in right-to-left mode. The box is sized to the
        /// image it ends up holding.
        /// </summary>
        private static void InitCounterGraphic(Settings.CounterType a_countertype, bool a_show)
        {
            if (m_pictureboxCounter == null)
            {
                m_pictureboxCounter = new System.Windows.Forms.PictureBox();
                m_controlParent.Controls.Add(m_pictureboxCounter);
                m_pictureboxCounter.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
                m_pictureboxCounter.Click += new EventHandler(CountArea.OnClickCounter);
            }
            m_pictureboxCounter.Visible = a_show;
            // The old image is disposed before a new one is assigned, so repeated switches do not
            // keep earlier bitmaps.
            if (m_pictureboxCounter.Image != null)
            {
                m_pictureboxCounter.Image.Dispose();
            }
            if (a_countertype == Settings.CounterType.DocumentCounter)
            {
                m_pictureboxCounter.Image = Utils.GetGraphic("Groups.counter_doc.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            }
            else if (a_countertype == Settings.CounterType.UserCounter)
            {
                m_pictureboxCounter.Image = Utils.GetGraphic("Groups.counter_user.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            }
            else if (a_countertype == Settings.CounterType.BatchCounter)
            {
                m_pictureboxCounter.Image = Utils.GetGraphic("Groups.counter_batch.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            }
            if (!Settings.RightToLeftTextMode)
            {
                m_pictureboxCounter.Left = (m_pictureboxBack.Right - m_pictureboxCounter.Image.Width) - 1;
            }
            else
            {
                m_pictureboxCounter.Left = 3;
            }
            m_pictureboxCounter.Height = m_pictureboxCounter.Image.Height;
            m_pictureboxCounter.Width = m_pictureboxCounter.Image.Width;
            m_pictureboxCounter.Top = 1;
            if (m_pictureboxCounter.Visible)
            {
                m_pictureboxCounter.Invalidate();
            }
        }

        /// <summary>
        /// Clears the diagnostics flag and redisplays the counter. If the chosen user or batch
        /// counter has been disabled, it falls back to the document counter and stores that choice
        /// in Settings.
        /// </summary>
        public static void ResetCounters()
        {
            m_blHideCounterGraphicsForDiagnostics = false;
            if (((Settings.Counter == Settings.CounterType.UserCounter) && !Settings.UserCounterEnabled) || ((Settings.Counter == Settings.CounterType.BatchCounter) && !JobSetup.BatchCountEnabled))
            {
                Settings.Counter = Settings.CounterType.DocumentCounter;
            }
            SetCounterType(Settings.Counter, ShowCounterGraphics());
        }

        /// <summary>
        /// The counter is toggled before Click is raised, so subscribers already see the new
        /// Settings.Counter.
        /// </summary>
        private static void OnClickCounter(object a_objectSender, EventArgs a_eventargs)
        {
            ToggleCounter();
            if (CountArea.Click != null)
            {
                CountArea.Click(a_objectSender, new ButtonEventArgs(Utils.Button.ToggleCounter));
            }
        }

        /// <summary>
        /// Forwards a maintenance icon click as MeterThresholdIndicator. Nothing happens when there
        /// are no subscribers.
        /// </summary>
        private static void OnClickMaintenanceInterval(object a_objectSender, EventArgs a_eventargs)
        {
            if (CountArea.Click != null)
            {
                CountArea.Click(a_objectSender, new ButtonEventArgs(Utils.Button.MeterThresholdIndicator));
            }
        }

        /// <summary>
        /// Forwards a click on the override icon as OverrideIndicator, and only when Click has
        /// subscribers.
        /// </summary>
        private static void OnClickOverride(object a_objectSender, EventArgs a_eventargs)
        {
            if (CountArea.Click != null)
            {
                CountArea.Click(a_objectSender, new ButtonEventArgs(Utils.Button.OverrideIndicator));
            }
        }

        /// <summary>
        /// Removes and disposes the background, message label, counter label and counter icon, and
        /// nulls their static fields. After this, CountAreaHeight returns 0 and a later Init
        /// creates these four afresh. The check-log icon is only hidden here. The disposing flag is
        /// passed on to Control only; the static cleanup runs the same way from the finalizer and
        /// from an explicit Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_pictureboxBack != null)
            {
                if (m_pictureboxBack.Image != null)
                {
                    m_pictureboxBack.Image.Dispose();
                    m_pictureboxBack.Image = null;
                }
                m_controlParent.Controls.Remove(m_pictureboxBack);
                m_pictureboxBack.Dispose();
                m_pictureboxBack = null;
            }
            if (m_labelMessage != null)
            {
                m_controlParent.Controls.Remove(m_labelMessage);
                m_labelMessage.Dispose();
                m_labelMessage = null;
            }
            if (m_labelCountNumber != null)
            {
                m_controlParent.Controls.Remove(m_labelCountNumber);
                m_pictureboxCheckLog.Visible = false;
                m_labelCountNumber.Dispose();
                m_labelCountNumber = null;
            }
            if (m_pictureboxCounter != null)
            {
                m_controlParent.Controls.Remove(m_pictureboxCounter);
                m_pictureboxCounter.Image.Dispose();
                m_pictureboxCounter.Image = null;
                m_pictureboxCounter.Dispose();
                m_pictureboxCounter = null;
            }
            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Writes the count padded to eight characters and places the label beside the counter
        /// icon, or against the border when the icon is hidden. Left-to-right pads on the left and
        /// sits 2 pixels left of the icon, so 42 becomes six spaces then 42. Right-to-left pads on
        /// the right and sits 2 pixels right of the icon. Counts longer than eight digits are
        /// written in full.
        /// </summary>
        public static void SetCount(uint a_count)
        {
            if (!Settings.RightToLeftTextMode)
            {
                m_labelCountNumber.TextAlign = ContentAlignment.MiddleRight;
                m_labelCountNumber.Text = a_count.ToString().PadLeft(8);
                if (ShowCounterGraphics())
                {
                    m_labelCountNumber.Left = (m_pictureboxCounter.Left - m_labelCountNumber.Width) - 2;
                }
                else
                {
                    m_labelCountNumber.Left = (m_pictureboxBack.Right - Utils.BorderLeft) - m_labelCountNumber.Width;
                }
            }
            else
            {
                m_labelCountNumber.TextAlign = ContentAlignment.TopLeft;
                m_labelCountNumber.Text = a_count.ToString().PadRight(8);
                if (ShowCounterGraphics())
                {
                    m_labelCountNumber.Left = m_pictureboxCounter.Right + 2;
                }
                else
                {
                    m_labelCountNumber.Left = m_pictureboxBack.Left + Utils.BorderLeft;
                }
            }
        }

        public static void SetCounterType(Settings.CounterType a_countertype)
        {
            SetCounterType(a_countertype, ShowCounterGraphics());
        }

        /// <summary>
        /// A user count is shown only while Settings.UserCounterEnabled is set, and a batch count
        /// only while JobSetup.BatchCountEnabled is set; otherwise Settings.DocumentCount is shown.
        /// The icon is still drawn for the requested type.
        /// </summary>
        public static void SetCounterType(Settings.CounterType a_countertype, bool a_bshowgraphic)
        {
            InitCounterGraphic(a_countertype, a_bshowgraphic);
            if ((a_countertype == Settings.CounterType.UserCounter) && Settings.UserCounterEnabled)
            {
                SetCount(Settings.UserCount);
            }
            else if ((a_countertype == Settings.CounterType.BatchCounter) && JobSetup.BatchCountEnabled)
            {
                SetCount(Settings.IABatchCount);
            }
            else
            {
                SetCount(Settings.DocumentCount);
            }
        }

        /// <summary>
        /// The position argument is not read. The paper icon is redrawn from the stored tray
        /// status, and SetPaperStatus reads the diverter state from Settings.
        /// </summary>
        public static void SetDiverterStatus(DiverterPosition a_diverterposition)
        {
            SetPaperStatus(m_PaperInTrayStatus);
        }

        /// <summary>
        /// Shows a message with a severity icon, adding a break point when the message cannot wrap
        /// on its own. A message that is too wide gets a space inserted at the last point where the
        /// text before it fits the label, if it has no space, or if it is shown with UNDEFINED
        /// severity and its last space is at index 3. The text and icon change only when
        /// Settings.MessageSeverity is at or above the given severity, or for the two interlock
        /// events; otherwise the label keeps its previous text.
        /// </summary>
        public static void SetEventText(string a_msg, Severity a_error_severity, EventCode a_event_code)
        {
            string left = a_msg;
            string text2 = null;
            // Sizes the label first, so the width checks below use its final width.
            CheckStringSize(a_msg, a_error_severity);
            Control control = new Control();
            Graphics graphics = control.CreateGraphics();
            SizeF ef = graphics.MeasureString(a_msg, m_textFont);
            if ((-1 != a_msg.IndexOf(" ")) && ((a_error_severity != Severity.UNDEFINED) || ((a_msg.LastIndexOf(' ') != 3) || (ef.Width <= m_labelMessage.Width))))
            {
                left = a_msg;
            }
            else
            {
                // Moves the break point back from the end one character at a time. If "ABCDEFGH"
                // is too wide and only "ABCDEF" fits, i = 7 tries "ABCDEFG H", then i = 6 gives
                // "ABCDEF GH" and the loop stops. Each pass inserts into the original string, so
                // only one space is ever added.
                for (int i = a_msg.Length - 1; ef.Width > m_labelMessage.Width; i--)
                {
                    left = a_msg.Insert(i, " ");
                    text2 = a_msg.Substring(0, i);
                    ef = graphics.MeasureString(text2, m_textFont);
                }
            }
            graphics.Dispose();
            control.Dispose();
            // Interlock open and closed events always update the text, whatever their severity.
            if (((Settings.MessageSeverity >= a_error_severity) || (EventCode.SCB_INTERLOCK_OPEN == a_event_code)) || (EventCode.SCB_INTERLOCK_CLOSED == a_event_code))
            {
                Image graphic = null;
                // The icon follows the severity stored in Settings, not the argument. UNDEFINED or
                // ES_STOP_IMMEDIATE_DISABLE gives the error icon, ES_STOP_IMMEDIATE through
                // ES_STOP_CPP_CI gives the warning icon, ES_LOG_DISPLAY gives the information
                // icon, and any other severity hides the icon.
                if ((Settings.MessageSeverity == Severity.UNDEFINED) || (Settings.MessageSeverity == Severity.ES_STOP_IMMEDIATE_DISABLE))
                {
                    graphic = Utils.GetGraphic("CountArea.error.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                else if ((Settings.MessageSeverity >= Severity.ES_STOP_IMMEDIATE) && (Settings.MessageSeverity <= Severity.ES_STOP_CPP_CI))
                {
                    graphic = Utils.GetGraphic("CountArea.warning.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                else if (Settings.MessageSeverity == Severity.ES_LOG_DISPLAY)
                {
                    graphic = Utils.GetGraphic("CountArea.information.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                if (graphic != null)
                {
                    m_pictureboxCheckLog.Visible = true;
                    // A clone is assigned, so the picture box gets its own copy of the loaded
                    // graphic.
                    if (m_pictureboxCheckLog.Image != null)
                    {
                        m_pictureboxCheckLog.Image.Dispose();
                    }
                    m_pictureboxCheckLog.Image = (Image)graphic.Clone();
                    graphic.Dispose();
                    m_labelMessage.Text = left;
                }
                else
                {
                    m_pictureboxCheckLog.Visible = false;
                    m_labelMessage.Text = left;
                }
            }
        }

        /// <summary>
        /// Creates the maintenance icon on first use, placed the same way UpdateLayout places it,
        /// then shows or hides it. Showing adds the click handler and raises the icon. Hiding
        /// removes one handler, and any exception while doing so is traced instead of thrown.
        /// </summary>
        public static void SetMaintenanceIntervalExceeded(bool a_blaintenanceIntervalExceeded)
        {
            SystemManager.Trace(string.Format("SetMaintenanceIntervalExceeded{0}", a_blaintenanceIntervalExceeded));
            if (m_pictureboxMaintenanceInterval == null)
            {
                m_pictureboxMaintenanceInterval = new System.Windows.Forms.PictureBox();
                m_controlParent.Controls.Add(m_pictureboxMaintenanceInterval);
                m_pictureboxMaintenanceInterval.Image = Utils.GetGraphic("CountArea.MaintenanceIndicator.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                m_pictureboxMaintenanceInterval.Height = m_pictureboxMaintenanceInterval.Image.Size.Height;
                m_pictureboxMaintenanceInterval.Width = m_pictureboxMaintenanceInterval.Image.Size.Width;
                m_pictureboxMaintenanceInterval.Top = 2;
                if (!Settings.RightToLeftTextMode)
                {
                    m_pictureboxMaintenanceInterval.Left = (m_pictureboxBack.Width / 4) - (m_pictureboxMaintenanceInterval.Image.Size.Width / 2);
                }
                else
                {
                    m_pictureboxMaintenanceInterval.Left = (m_pictureboxBack.Width / 2) + ((m_pictureboxBack.Width / 4) - (m_pictureboxMaintenanceInterval.Image.Size.Width / 2));
                }
                m_pictureboxMaintenanceInterval.BringToFront();
                m_pictureboxMaintenanceInterval.Click += new EventHandler(CountArea.OnClickMaintenanceInterval);
            }
            m_pictureboxMaintenanceInterval.Visible = a_blaintenanceIntervalExceeded;
            try
            {
                if (m_pictureboxMaintenanceInterval.Visible)
                {
                    m_pictureboxMaintenanceInterval.Click -= new EventHandler(CountArea.OnClickMaintenanceInterval);
                    m_pictureboxMaintenanceInterval.Click += new EventHandler(CountArea.OnClickMaintenanceInterval);
                    m_pictureboxMaintenanceInterval.BringToFront();
                }
                else
                {
                    m_pictureboxMaintenanceInterval.Click -= new EventHandler(CountArea.OnClickMaintenanceInterval);
                }
            }
            catch (Exception exception)
            {
                SystemManager.Trace("Exception add/removing Click handler : " + exception.Message);
            }
            m_pictureboxMaintenanceInterval.Invalidate();
        }

        /// <summary>
        /// Creates the override icon on first use, using the corner graphic and right-side position
        /// in right-to-left mode, then shows or hides it. The click handler is added when the icon
        /// is shown and one is removed when it is hidden.
        /// </summary>
        public static void SetOverrideStatus(bool a_blOverridesInPlace)
        {
            SystemManager.Trace(string.Format("SetOverrideStatus{0}", a_blOverridesInPlace));
            if (m_pictureboxOverridePresent == null)
            {
                m_pictureboxOverridePresent = new System.Windows.Forms.PictureBox();
                m_controlParent.Controls.Add(m_pictureboxOverridePresent);
                if (!Settings.RightToLeftTextMode)
                {
                    m_pictureboxOverridePresent.Image = Utils.GetGraphic("CountArea.override.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                else
                {
                    m_pictureboxOverridePresent.Image = Utils.GetGraphic("CountArea.override_rightcorner.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                m_pictureboxOverridePresent.Height = m_pictureboxOverridePresent.Image.Size.Height;
                m_pictureboxOverridePresent.Width = m_pictureboxOverridePresent.Image.Size.Width;
                m_pictureboxOverridePresent.Top = 2;
                if (!Settings.RightToLeftTextMode)
                {
                    m_pictureboxOverridePresent.Left = 2;
                }
                else
                {
                    m_pictureboxOverridePresent.Left = (320 - m_pictureboxOverridePresent.Image.Size.Width) - 2;
                }
                m_pictureboxOverridePresent.Click += new EventHandler(CountArea.OnClickOverride);
            }
            if (a_blOverridesInPlace)
            {
                m_pictureboxOverridePresent.BringToFront();
                m_pictureboxOverridePresent.Click -= new EventHandler(CountArea.OnClickOverride);
                m_pictureboxOverridePresent.Click += new EventHandler(CountArea.OnClickOverride);
            }
            else
            {
                m_pictureboxOverridePresent.Click -= new EventHandler(CountArea.OnClickOverride);
            }
            m_pictureboxOverridePresent.Visible = a_blOverridesInPlace;
            m_pictureboxOverridePresent.Invalidate();
        }

        /// <summary>
        /// Stores the status, creates the icon on first use and picks one of four graphics. The
        /// divert-rear variants are used when a rear exit diverter is fitted and set to
        /// DivertToLowerTray; otherwise the plain ones are used. Any other status value keeps the
        /// previous image.
        /// </summary>
        public static void SetPaperStatus(PaperInTrayStatus paperTrayStatus)
        {
            m_PaperInTrayStatus = paperTrayStatus;
            if (m_pictureboxPaperPresent == null)
            {
                m_pictureboxPaperPresent = new System.Windows.Forms.PictureBox();
                m_controlParent.Controls.Add(m_pictureboxPaperPresent);
                m_pictureboxPaperPresent.Visible = true;
            }
            Image previousImage = m_pictureboxPaperPresent.Image;
            if (((Settings.DivertersPresent == DiverterType.RearExitDiverter) || (Settings.DivertersPresent == DiverterType.RearExitAndTrayDiverters)) && (Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray))
            {
                if (paperTrayStatus == PaperInTrayStatus.NoPaperInTray)
                {
                    m_pictureboxPaperPresent.Image = Utils.GetGraphic("CountArea.PaperNotPresentDivertRear.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
                else if (paperTrayStatus == PaperInTrayStatus.PaperInTray)
                {
                    m_pictureboxPaperPresent.Image = Utils.GetGraphic("CountArea.PaperPresentDivertRear.png", Utils.colorMESSAGE_AREA_BACKGROUND);
                }
            }
            else if (paperTrayStatus == PaperInTrayStatus.NoPaperInTray)
            {
                m_pictureboxPaperPresent.Image = Utils.GetGraphic("CountArea.PaperNotPresent.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            }
            else if (paperTrayStatus == PaperInTrayStatus.PaperInTray)
            {
                m_pictureboxPaperPresent.Image = Utils.GetGraphic("CountArea.PaperPresent.png", Utils.colorMESSAGE_AREA_BACKGROUND);
            }
            if ((previousImage != null) && (previousImage != m_pictureboxPaperPresent.Image))
            {
                previousImage.Dispose();
            }
            m_pictureboxPaperPresent.Height = m_pictureboxPaperPresent.Image.Size.Height;
            m_pictureboxPaperPresent.Width = m_pictureboxPaperPresent.Image.Size.Width;
            m_pictureboxPaperPresent.Top = 2;
            // The icon is centred within the fixed value 320, so a 40-pixel image gets a left edge
            // of 140.
            m_pictureboxPaperPresent.Left = (320 - m_pictureboxPaperPresent.Image.Size.Width) / 2;
            m_pictureboxPaperPresent.Invalidate();
        }

        /// <summary>
        /// Records the state text and returns to status mode. With no event stored in Settings, the
        /// state text goes through SetEventText as UNDEFINED, and the icon branch there picks the
        /// error graphic because Settings.MessageSeverity is UNDEFINED. Otherwise the stored event
        /// message is shown, and the state text waits for ClearEvent or ClearText.
        /// </summary>
        public static void SetStateText(string a_msg)
        {
            m_controlParent.SuspendLayout();
            m_stateText = a_msg;
            m_DisplayMode = DisplayMode.Status;
            if (Settings.MessageSeverity == Severity.UNDEFINED)
            {
                SetEventText(a_msg, Severity.UNDEFINED, EventCode.UNUSED_ERROR);
            }
            else
            {
                SetEventText(Settings.MessageText, Settings.MessageSeverity, Settings.MessageCode);
            }
            m_controlParent.ResumeLayout();
        }

        /// <summary>
        /// Gives the title label the wrapped height of a_title in the label's font, across the
        /// parent and centred vertically on the title bar.
        /// </summary>
        private static void CentreTitleLabel(string a_title)
        {
            int num = Utils.GetTextHeight(a_title, m_pictureboxTitleBar.Bounds, m_titleMessage.Font);
            m_titleMessage.Bounds = new Rectangle(0, m_pictureboxTitleBar.Top + (m_pictureboxTitleBar.Height / 2) - (num / 2), m_controlParent.ClientRectangle.Width, num);
        }

        /// <summary>
        /// Shows a title over the lower part of the strip, creating the bar and label on the first
        /// call. The label's background is taken from pixel (1,1) of the bar graphic so the two
        /// blend. The font starts at 11 points and shrinks one point at a time until the title fits
        /// or 7 points is reached; a title too wide at 11 and 10 but fitting at 9 ends at 9.
        /// </summary>
        public static void SetTitle(string a_title)
        {
            SystemManager.Trace(string.Format("SetTitle({0})", a_title));
            if (m_pictureboxTitleBar == null)
            {
                m_pictureboxTitleBar = new System.Windows.Forms.PictureBox();
                m_controlParent.Controls.Add(m_pictureboxTitleBar);
                m_pictureboxTitleBar.Image = Utils.GetGraphic("CountArea.TitleBar.png");
                m_pictureboxTitleBar.Height = m_pictureboxBack.Bottom - (m_pictureboxPaperPresent.Bottom + 1);
                m_pictureboxTitleBar.Width = m_pictureboxTitleBar.Image.Size.Width;
                m_pictureboxTitleBar.Top = m_pictureboxPaperPresent.Bottom + 1;
                m_pictureboxTitleBar.Left = 0;
                m_titleMessage = Utils.CreateLabel(m_controlParent);
                m_titleMessage.BackColor = ((Bitmap)m_pictureboxTitleBar.Image).GetPixel(1, 1);
                m_titleMessage.ForeColor = Color.Black;
                m_titleMessage.TextAlign = ContentAlignment.TopCenter;
                m_titleMessage.Font = Utils.CreateFont(11);
                // The label is centred vertically on the bar using the title's wrapped height at
                // 11 points.
                CentreTitleLabel(a_title);
                m_controlParent.Controls.Add(m_titleMessage);
            }
            // A font left smaller by an earlier long title is reset to 11 points before measuring.
            if (m_titleMessage.Font.Size != 11f)
            {
                m_titleMessage.Font.Dispose();
                m_titleMessage.Font = Utils.CreateFont(11);
            }
            Control control = new Control();
            Graphics graphics = control.CreateGraphics();
            int num2 = 11;
            SizeF ef = graphics.MeasureString(a_title, m_titleMessage.Font);
            while (ef.Width > m_titleMessage.Bounds.Width)
            {
                num2--;
                m_titleMessage.Font.Dispose();
                m_titleMessage.Font = Utils.CreateFont(num2);
                ef = graphics.MeasureString(a_title, m_titleMessage.Font);
                if (num2 == 7)
                {
                    break;
                }
            }
            graphics.Dispose();
            control.Dispose();
            m_titleMessage.Text = a_title;
            // The bar and label are raised only when leaving status mode, so repeated titles only
            // change the text.
            if (m_DisplayMode != DisplayMode.TitleBar)
            {
                m_pictureboxTitleBar.BringToFront();
                m_pictureboxTitleBar.Visible = true;
                m_titleMessage.BringToFront();
                m_titleMessage.Visible = true;
            }
            m_DisplayMode = DisplayMode.TitleBar;
        }

        /// <summary>
        /// Only true has any effect. The counter is redisplayed, then the controls are raised in
        /// this order, so the background ends lowest and the paper icon highest among them.
        /// </summary>
        public static void Show(bool bShow)
        {
            if (bShow)
            {
                SetCounterType(Settings.Counter);
                m_pictureboxBack.BringToFront();
                m_labelCountNumber.BringToFront();
                m_labelMessage.BringToFront();
                m_pictureboxCheckLog.BringToFront();
                m_pictureboxCounter.BringToFront();
                m_pictureboxPaperPresent.BringToFront();
            }
        }

        /// <summary>
        /// Counter icons appear only when a user or batch counter can be selected and the
        /// diagnostics flag is not hiding them.
        /// </summary>
        private static bool ShowCounterGraphics()
        {
            if (m_blHideCounterGraphicsForDiagnostics)
            {
                return false;
            }
            if (Settings.UserCounterEnabled || JobSetup.BatchCountEnabled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cycles Settings.Counter among the enabled types and redisplays it. With only the user
        /// counter enabled it alternates document and user; with only batch it alternates document
        /// and batch; with both it goes document, user, batch, document. When neither is enabled,
        /// or the diagnostics flag hides the icons, nothing changes.
        /// </summary>
        public static void ToggleCounter()
        {
            if (ShowCounterGraphics())
            {
                if (Settings.UserCounterEnabled && !JobSetup.BatchCountEnabled)
                {
                    if (Settings.Counter == Settings.CounterType.DocumentCounter)
                    {
                        Settings.Counter = Settings.CounterType.UserCounter;
                        SetCounterType(Settings.CounterType.UserCounter);
                    }
                    else
                    {
                        Settings.Counter = Settings.CounterType.DocumentCounter;
                        SetCounterType(Settings.CounterType.DocumentCounter);
                    }
                }
                else if (!Settings.UserCounterEnabled && JobSetup.BatchCountEnabled)
                {
                    if (Settings.Counter == Settings.CounterType.BatchCounter)
                    {
                        Settings.Counter = Settings.CounterType.DocumentCounter;
                        SetCounterType(Settings.CounterType.DocumentCounter);
                    }
                    else
                    {
                        Settings.Counter = Settings.CounterType.BatchCounter;
                        SetCounterType(Settings.CounterType.BatchCounter);
                    }
                }
                else if (Settings.Counter == Settings.CounterType.DocumentCounter)
                {
                    Settings.Counter = Settings.CounterType.UserCounter;
                    SetCounterType(Settings.CounterType.UserCounter);
                }
                else if (Settings.Counter == Settings.CounterType.UserCounter)
                {
                    Settings.Counter = Settings.CounterType.BatchCounter;
                    SetCounterType(Settings.CounterType.BatchCounter);
                }
                else if (Settings.Counter == Settings.CounterType.BatchCounter)
                {
                    Settings.Counter = Settings.CounterType.DocumentCounter;
                    SetCounterType(Settings.CounterType.DocumentCounter);
                }
            }
        }

        /// <summary>
        /// Restores the message label to one line in the default font, replacing and disposing its
        /// old font with a fresh clone of m_textFont. The height is one "Ay" line, the top is half
        /// a line below the counter label, and the width spans the background minus the left border
        /// and 2 pixels. With a 20-pixel counter label and a 16-pixel line, the top is 21 + 8 = 29.
        /// </summary>
        private static void ResetTextLabel()
        {
            if (m_labelMessage.Font != null)
            {
                m_labelMessage.Font.Dispose();
                m_labelMessage.Font = null;
            }
            m_labelMessage.Font = (Font)m_textFont.Clone();
            int width = (m_pictureboxBack.Width - Utils.BorderLeft) - 2;
            int y = Utils.GetTextHeight("Ay", new Rectangle(0, 0, m_pictureboxBack.Right, m_pictureboxBack.Bottom), m_labelMessage.Font);
            int num3 = m_labelCountNumber.Height + 1;
            int num4 = (m_pictureboxBack.Left + Utils.BorderLeft) + 2;
            m_labelMessage.Bounds = new Rectangle(num4, num3 + (y / 2), width - m_pictureboxBack.Left, y);
        }

        /// <summary>
        /// Status means the message label is in front; TitleBar means SetTitle has raised the title
        /// bar over it.
        /// </summary>
        public enum DisplayMode
        {
            Status,
            TitleBar
        }
    }
}
