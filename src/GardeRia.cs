/*
 * Base for the full-width pop-up screens of the operator panel. It places a borderless window just
 * under the count area and builds the bottom button area when GardeRia_Load runs. It keeps the
 * window in front by bringing it back whenever it is deactivated, unless m_bOKtoLoseFocus is set.
 * Subclasses supply InitializeComponent, which the constructor calls first, and the button and
 * item click handlers, which GardeRia_Load and Dispose wire and unwire. Activation shows the
 * screen's title in the count area, and hiding clears it again when the form was loaded in the
 * show-all-scan-jobs display mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// Summary description for GardeRia.
    /// </summary>
    public abstract class GardeRia : Form
    {
        protected ItemScroll m_itemscroll;
        protected Groups m_groups;
        protected int m_iBorderLeft = Utils.BorderLeft;
        protected int m_iBorderRight = Utils.BorderRight;
        protected ButtonArea m_buttonarea;

        protected string m_strTitleResource;
        protected System.Drawing.Font m_Font;
        /// <summary>
        /// When false, GardeRia_Deactivate pulls the form back to the front. Activation resets it to
        /// false, while closing, hiding or clearing TopMostForm sets it true.
        /// </summary>
        protected bool m_bOKtoLoseFocus = false;
        /// <summary>
        /// Set on load only in the ShowAllScanJobs display mode; it decides whether hiding clears
        /// the count-area title.
        /// </summary>
        protected bool m_bFirstPopup = false;

        protected abstract void InitializeComponent();
        protected abstract void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs);
        protected abstract void OnClickItem(object a_objectSender, System.EventArgs a_eventargs);

        public GardeRia()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;

            BackColor = Utils.colorMID_BACKGROUND;

            // The form starts one pixel above the bottom of the count area and stretches to the
            // 240-pixel screen bottom. For example, a count area 30 high gives Top 29 and Height
            // 211.
            Top = CountArea.CountAreaHeight() - 1;

            Left = 0;
            Width = 320;
            Height = 240 - Top;

            this.Activated += new System.EventHandler(GardeRia_Activate);
            this.Deactivate += new System.EventHandler(GardeRia_Deactivate);
            m_bOKtoLoseFocus = false;
            
        }

        /// <summary>
        /// Routes hiding through GardeRia_Hide so focus release and title clearing happen on every
        /// hide.
        /// </summary>
        public void Hide()
        {
            GardeRia_Hide();
        }

        protected void SetTitle(string a_strTitle)
        {
            m_strTitleResource = a_strTitle;
        }

        protected void GardeRia_Load(ButtonArea.ButtonAreaStyle a_buttonAreaStyle)
        {
            // Subclasses must call this from their Load handler, because the button area and its
            // wiring to OnClickButton exist only after it runs.
            m_buttonarea = new ButtonArea(this, a_buttonAreaStyle, 43);
            m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
            if (EvteTo.CountArea.GetDisplayMode() == CountArea.DisplayMode.Status)
            {
                m_bFirstPopup = true;
            }
        }

        protected void GardeRia_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_bOKtoLoseFocus = true;
        }

        /// <summary>
        /// TopMostForm is cleared before hiding so the deactivation caused by hiding does not bring
        /// the form straight back to the front. Failures while clearing the title are ignored.
        /// </summary>
        protected void GardeRia_Hide()
        {
            TopMostForm = false;
            base.Hide();
            try
            {
                if (m_bFirstPopup)
                {
                    EvteTo.CountArea.ClearTitle();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handlers are detached before each part is disposed so a disposed control cannot call
        /// back into the form. Any exception during disposal is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {

                    if (m_itemscroll != null)
                    {
                        m_itemscroll.Click -= new EventHandler(OnClickItem);
                        m_itemscroll.Dispose();
                        m_itemscroll = null;
                    }

                    if (m_groups != null)
                    {
                        m_groups.Dispose();
                        m_groups = null;
                    }

                    if (m_buttonarea != null)
                    {
                        m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                        m_buttonarea.Dispose();
                        m_buttonarea = null;
                    }

                    if (m_Font != null)
                    {
                        m_Font.Dispose();
                        m_Font = null;
                    }
                    this.Activated -= new EventHandler(GardeRia_Activate);

                }

                base.Dispose(disposing);
            }
            catch
            {

            }
        }

        private void GardeRia_Deactivate(object sender, System.EventArgs e)
        {
            SystemManager.Trace(String.Format("{0} GardeRia_Deactivated", m_strTitleResource));
            // A form that has not released focus reasserts its z-order whenever another window
            // takes over.
            if (!m_bOKtoLoseFocus)
            {
                BringToFront();
            }
        }

        private void GardeRia_Activate(object sender, System.EventArgs e)
        {
            SystemManager.Trace(String.Format("{0} Activated", m_strTitleResource));
            // Gaining focus re-arms the keep-in-front behaviour and shows this screen's title in
            // the count area.
            m_bOKtoLoseFocus = false;
            EvteTo.CountArea.SetTitle(m_strTitleResource);
        }

        /// <summary>
        /// True while the form keeps itself in front; it is simply the inverse of m_bOKtoLoseFocus.
        /// </summary>
        public bool TopMostForm
        {
            get
            {
                return !m_bOKtoLoseFocus;
            }
            set
            {
                m_bOKtoLoseFocus = !value;
            }
        }
    }
}
