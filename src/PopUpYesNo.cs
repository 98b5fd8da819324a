/*
 * Shows a titled message in a pop-up form with a yes/no button area and passes the pressed button
 * on to listeners. The constructor only stores the title and the text. The panel and label are
 * built in the Load handler, so the text reaches the screen only after the form loads. A button
 * press hides the form, raises ClickEvent with a new ButtonEventArgs carrying the same button, and
 * then calls Messages.ActivityNotification.
 */
using System;
using System.Runtime;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EvteTo
{
    /// <summary>
    /// Summary description for PopUpYesNo.
    /// 
    /// This is a generic Pop Up Yes/No form used to convey a message and collect customer input for dialogs.
    /// </summary>
    
    public class PopUpYesNo : GardeRia
    {
        #region GardeRia Events

        /// <summary>
        /// delegate and click event for PopUp
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;

        #endregion

        #region Members

        /// <summary>
        /// Gray backing panel behind the message; it is created once in the Load handler and
        /// released in Dispose.
        /// </summary>
        System.Windows.Forms.PictureBox m_pictureboxBack;
        /// <summary>
        /// Holds the message from construction until the label exists in the Load handler.
        /// </summary>
        string m_LabelText;
        Label m_messageLabel;
        /// <summary>
        /// Released in Dispose together with any image it holds.
        /// </summary>
        PictureBox m_Background;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// The title goes through ResourceString.LoadStr, but a_sText is stored as given, so the
        /// message is shown exactly as passed.
        /// </summary>
        public PopUpYesNo(string a_sTitle, string a_sText)
        {       
            SetTitle(ResourceString.LoadStr(a_sTitle));
            m_LabelText = a_sText;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Needs the form to have loaded, because m_messageLabel is created in the Load handler and
        /// is null before then; Invalidate asks for a repaint so the new text shows at once.
        /// </summary>
        public void UpdateMessage(string a_message)
        {
            m_messageLabel.Text = a_message;
            m_messageLabel.Invalidate();
        }

        #endregion

        #region Events Methods

        private void PopUpYesNo_Load(object a_objectSender, System.EventArgs a_eventargs)
        {
            // Base setup with the yes/no button style runs before the panel and label below are
            // added.
            GardeRia_Load(ButtonArea.ButtonAreaStyle.MessageYesNo);

            // The null check stops a repeated Load from adding a second panel.
            if (m_pictureboxBack == null)
            {
                m_pictureboxBack = new PictureBox();
                m_pictureboxBack.Location = new Point(0, 0);
                m_pictureboxBack.Width = ClientRectangle.Width;
                // The panel height is derived from the count area. For example, if
                // CountAreaHeight() returned 30, the panel would be 240 - 30 - 43 = 167 pixels
                // tall.
                m_pictureboxBack.Height = 240 - CountArea.CountAreaHeight() - 43;
                m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
                Utils.UseParent(ref m_pictureboxBack, this);
                // Raises the panel above the form's sibling controls already present.
                m_pictureboxBack.BringToFront();
            }

            m_Font = Utils.CreateFont(11);

            m_messageLabel = Utils.CreateLabel(this);            
            m_messageLabel.Font = m_Font;            
            // Insets the label 6 pixels inside the panel on every side. For example, a
            // 638-pixel-wide panel gives a label 626 wide starting at x = 6.
            m_messageLabel.Bounds = new Rectangle(m_pictureboxBack.Left + 6, m_pictureboxBack.Top + 6, m_pictureboxBack.Width - 12, m_pictureboxBack.Height - 12);
            m_messageLabel.ForeColor = Utils.colorMenu_TEXT;
            m_messageLabel.BackColor = Utils.color_GCG_LT_GRAY;

            // Text hugs the left edge normally and the right edge when the right-to-left setting
            // is on.
            if (Settings.RightToLeftTextMode == false)
            {
                m_messageLabel.TextAlign = ContentAlignment.TopLeft;
            }
            else
            {
                m_messageLabel.TextAlign = ContentAlignment.TopRight;
            }

            m_messageLabel.Text = m_LabelText;
            // Brought to front after the panel so the label draws over it.
            m_messageLabel.BringToFront();
        }

        
        private void PopUpYesNo_Close(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }


        /// <summary>
        /// Hides the form first, then tells any listener which button was pressed, then reports
        /// activity; all three steps run for every button.
        /// </summary>
        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)       
        {
            GardeRia_Hide();

            //  If there's a listener call the click event
            if (ClickEvent != null)
            {
                // Passes a new argument object with only the button copied, with this form as
                // sender.
                ClickEvent(this, new ButtonEventArgs(a_buttoneventargs.Button));
            }

            Messages.ActivityNotification();
        }


        /// <summary>
        /// Left empty because this form has no item list, so item clicks do nothing.
        /// </summary>
        protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
        {

        }


        /// <summary>
        /// Centers the label on the given point from its measured text size. For example, text
        /// measuring 80x20 centered at (100,50) gives Left 60, Top 40, Width 90 (10 pixels of
        /// slack) and Height 20. Odd sizes round down through integer division.
        /// </summary>
        private void CenterText(ref Label a_label, int a_centerX, int a_centerY)
        {
            //  Get the text size
            Size s = Utils.GetTextSize(a_label);

            //  Set it's left & top                   
            a_label.Left = a_centerX - s.Width / 2;
            a_label.Top = a_centerY - s.Height / 2;
            a_label.Width = s.Width + 10;
            a_label.Height = s.Height;
        }


        #endregion

        #region Events

        /// <summary>
        /// Overridden empty, so the form erases no background before its child controls paint.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the panel and, if present, m_Background and its image. It sets each to null so
        /// a second call skips them. Base disposal runs last, after the owned controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            if (disposing)
            {
                if (m_pictureboxBack != null)
                {
                    m_pictureboxBack.Dispose();
                    m_pictureboxBack = null;
                }

                if (m_Background != null)
                {
                    if (m_Background.Image != null)
                    {
                        m_Background.Image.Dispose();
                        m_Background.Image = null;
                    }

                    m_Background.Dispose();
                    m_Background = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// Updated with GardeRia_Load &Close event methods
        /// </summary>

        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpYesNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpYesNo";
            this.Text = "PopUpYesNo";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpYesNo_Close);
            this.Load += new System.EventHandler(this.PopUpYesNo_Load);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
