/*
 * Holds per-job scanner overrides in process-wide static state and draws the operator panel's
 * bottom button bar. JobOverrides.Init copies the job's configured values from JobSetup, resets
 * the long-document flag and forces multifeed detection on when an IDP sensitivity is set; callers
 * then read or change the overrides through static properties. ButtonArea is built with a parent
 * control and a style: the constructor picks borders, places a 43-pixel strip at the parent's
 * bottom and creates up to two picture buttons whose labels come from resource keys. Taps go
 * through OnClick, which maps the button and the style to a Utils.Button value and raises
 * ClickEvent. The enums at the end name models, diverters, calibration, download and
 * document-handling options.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace EvteTo
{
    #region Structures

    /// <summary>
    /// All state is static, so a single set of overrides is shared by every caller in the process;
    /// within this code only Init and the property setters change it.
    /// </summary>
    public class JobOverrides
    {
        #region Members

        /// <summary>
        /// These defaults hold only until Init runs; Init overwrites every field from JobSetup
        /// except the long-document flag, which it forces to false.
        /// </summary>
        private static bool m_bprintingenabled = false;
        private static bool m_bmultifeedenabled = false;
        private static bool m_ballowlongdocument = false;
        /// <summary>
        /// Backs DocumentHandling and starts at ADFHandling.Normal, the first value of that enum.
        /// </summary>
        private static ADFHandling m_overridestacking = ADFHandling.Normal;
        private static bool m_bDualStacking = false;

        //Can change per job in WF
        private static UDDSSensorState m_uddssensorleft = UDDSSensorState.SensorOn;
        /// <summary>
        /// Like the left sensor field above, this and the three below start as SensorOn and are
        /// replaced by Init with the job's values, one field per sensor position.
        /// </summary>
        private static UDDSSensorState m_uddssensorleftcenter = UDDSSensorState.SensorOn;
        private static UDDSSensorState m_uddssensorcenter = UDDSSensorState.SensorOn;
        private static UDDSSensorState m_uddssensorrightcenter = UDDSSensorState.SensorOn;
        private static UDDSSensorState m_uddssensorright = UDDSSensorState.SensorOn;

        //IDP
        private static IDPSensitivity m_IDPSensitivity = EvteTo.IDPSensitivity.None;
        #endregion

        /// <summary>
        /// Plain static accessors: a set takes effect for every reader at once, with no validation
        /// or change notification.
        /// </summary>
        public static bool PrintingEnabled
        {
            get
            {
                return m_bprintingenabled;
            }
            set
            {
                m_bprintingenabled = value;
            }
        }

        public static bool MultifeedEnabled
        {
            get
            {
                return m_bmultifeedenabled;
            }
            set
            {
                m_bmultifeedenabled = value;
            }
        }

        /// <summary>
        /// Init always resets this to false, so a per-job long-document allowance has to be set
        /// after Init has run.
        /// </summary>
        public static bool AllowLongDocument
        {
            get
            {
                return m_ballowlongdocument;
            }
            set 
            {
                m_ballowlongdocument = value;
            }
        }

        public static ADFHandling DocumentHandling
        {
            get
            {
                return m_overridestacking;
            }
            set
            {
                m_overridestacking = value;
            }
        }
        
        //UDDS - these values will be used to override during a job, if one is selected
        public static UDDSSensorState UDDSSensorLeft
        {
            get
            {
                return m_uddssensorleft;
            }
            set
            {
                m_uddssensorleft = value;
            }
        }
        public static UDDSSensorState UDDSSensorLeftCenter
        {
            get
            {
                return m_uddssensorleftcenter;
            }
            set
            {
                m_uddssensorleftcenter = value;
            }
        }
        public static UDDSSensorState UDDSSensorCenter
        {
            get
            {
                return m_uddssensorcenter;
            }
            set
            {
                m_uddssensorcenter = value;
            }
        }
        public static UDDSSensorState UDDSSensorRightCenter
        {
            get
            {
                return m_uddssensorrightcenter;
            }
            set
            {
                m_uddssensorrightcenter = value;
            }
        }
        public static UDDSSensorState UDDSSensorRight
        {
            get
            {
                return m_uddssensorright;
            }
            set
            {
                m_uddssensorright = value;
            }
        }

        /// <summary>
        /// A bool here, while the DualStacking enum further down is byte-based; the two are
        /// separate types that share a name.
        /// </summary>
        public static bool DualStacking
        {
            get
            {
                return m_bDualStacking;
            }
            set
            {
                m_bDualStacking = value;
            }
        }

        /// <summary>
        /// Setting this alone does not turn MultifeedEnabled on; that coupling happens only inside
        /// Init.
        /// </summary>
        public static IDPSensitivity IDPSensitivity
        {
            get
            {
                return m_IDPSensitivity;
            }
            set
            {
                m_IDPSensitivity = value;
            }
        }

        #region Methods

        /// <summary>
        /// Call this before a job so the overrides start from the job's saved setup; calling it
        /// again discards any override changes made since the previous call.
        /// </summary>
        public static void Init()
        {
            PrintingEnabled = JobSetup.PrintingEnabled;
            MultifeedEnabled = JobSetup.MultifeedEnabled;
            // Not copied from JobSetup: each Init starts with long documents disallowed.
            m_ballowlongdocument = false;
            m_overridestacking = JobSetup.DocumentHandling;
            UDDSSensorLeft = JobSetup.UDDSSensorLeft;
            UDDSSensorLeftCenter = JobSetup.UDDSSensorLeftCenter;
            UDDSSensorCenter = JobSetup.UDDSSensorCenter;
            UDDSSensorRightCenter = JobSetup.UDDSSensorRightCenter;
            UDDSSensorRight = JobSetup.UDDSSensorRight;
            DualStacking = JobSetup.DualStacking;
            IDPSensitivity = JobSetup.IDPSensitivity;

            // Any IDPSensitivity whose numeric value is nonzero forces multifeed detection on, and
            // the reverse never happens. Example: JobSetup gives MultifeedEnabled false and a
            // sensitivity with numeric value 2, so MultifeedEnabled ends true; with value 0 it
            // stays false.
            if (!JobOverrides.MultifeedEnabled && (int)IDPSensitivity != 0)
            {
                JobOverrides.MultifeedEnabled = true;
            }
        }
        #endregion
    }

    #endregion

    #region Controls

    /// <summary>
    /// Button Area control
    /// </summary>
    public class ButtonArea : Control
    {
        #region Enumerations

        /// <summary>
        /// Fixed per instance at construction; it decides the borders, which buttons LoadControls
        /// creates and which Utils.Button each tap reports. Styles with no LoadControls case, such
        /// as MessageOk, MessageCancel or MessagePopUp, get the background strip but no buttons.
        /// </summary>
        public enum ButtonAreaStyle
        {
            ScanIdle,
            ScanEnabled,
            Scanning,
            SettingsPopUp,
            SettingsPopUpDone,
            MessageOk,
            MessageCancel,
            MessageRetryCancel,
            MessageScanCancel,
            MessageYesNo,
            MultifeedAcceptReject,
            AlterationNew,
            MessageLog,
            MessagePopUp,
            ScanEnabledOK,
            ScanningResume,
            CountDownPopUp,
            PrintOffsetPopUp,
            Diagnostics,
            TouchCalibrationInfo,
            EnabledDiagnostics,
            AlterationDelete
        }

        #endregion

        #region Constants

        const int iBORDER = 6;
        /// <summary>
        /// Scaled into m_iButtonWidth on every LoadControls call; the buttons' bounds, however, are
        /// taken from the size of their images.
        /// </summary>
        const int iBUTTON_WIDTH = 198;
        const int iSTATUS_SPACING = 4;

        #endregion

        #region Members

        //Notification
        ButtonEventArgs.ButtonEventHandler bi = null;

        //Local Variables
        System.Windows.Forms.Control m_controlParent = null;
        ButtonAreaStyle m_buttonareastyle;

        //Back Control
        private PictureBox m_pictureboxBack = null;
        /// <summary>
        /// Smallest acceptable top for the strip; LoadControls clears the strip's image when the
        /// computed top lies above this value.
        /// </summary>
        private int m_iMinLocationY;

        //Left Controls
        private PictureButton m_buttonsLeft = null;

        //Right Controls
        private PictureButton m_buttonsRight = null;

        //Other Settings
        private int m_iBorderLeft = Utils.BorderLeft;
        /// <summary>
        /// The borders start from the Utils defaults, and the constructor zeroes some of them per
        /// style before any layout reads them.
        /// </summary>
        private int m_iBorderRight = Utils.BorderRight;
        private int m_iBorderTop = Utils.BorderTop;
        private int m_iBorderBottom = Utils.BorderBottom;
        private int m_iButtonWidth;
        /// <summary>
        /// Set to the height of whichever button was created last; every style gives both buttons
        /// the same image names, so the two heights match.
        /// </summary>
        private int m_iButtonHeight;
        private System.Drawing.Color m_BackgroundColor;
        /// <summary>
        /// Cleared on MouseDown and set by OnClick; MouseUp reads it to tell whether a Click
        /// already fired for the current press.
        /// </summary>
        private bool m_clickeventhandled;
        private Label m_labelMiddle;
        private Label m_labelRight;
        #endregion

        /// <summary>
        /// Releases the child controls this class created, detaching its handlers from the buttons
        /// first so a disposed area's OnClick can no longer be reached through them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_pictureboxBack != null)
                {
                    if (m_pictureboxBack.Image != null)
                    {
                        m_pictureboxBack.Image.Dispose();
                        m_pictureboxBack.Image = null;
                    }
                    m_pictureboxBack.Dispose();
                    m_pictureboxBack = null;
                }

                if (m_buttonsLeft != null)
                {
                    // Removing a newly built delegate works because delegate equality compares
                    // target and method, so this matches the handler added in InitLeftButton.
                    m_buttonsLeft.MouseDown -= new MouseEventHandler(OnMouseDownHandler);
                    m_buttonsLeft.MouseUp -= new MouseEventHandler(OnMouseUpHandler);
                    m_buttonsLeft.Click -= new EventHandler(OnClick);
                    m_buttonsLeft.Dispose();
                    m_buttonsLeft = null;
                }

                if (m_buttonsRight != null)
                {
                    m_buttonsRight.MouseDown -= new MouseEventHandler(OnMouseDownHandler);
                    m_buttonsRight.MouseUp -= new MouseEventHandler(OnMouseUpHandler);
                    m_buttonsRight.Click -= new EventHandler(OnClick);
                    m_buttonsRight.Dispose();
                    m_buttonsRight = null;
                }

                if ( m_labelMiddle != null )
                {
                    m_labelMiddle.Dispose();
                    m_labelMiddle = null;
                }

                if ( m_labelRight != null )
                {
                    m_labelRight.Dispose();
                    m_labelRight = null;
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the left button on the parent control, sized to its unpressed image and placed
        /// at the strip's left edge plus Utils.BorderLeft. Example: parent client height 480, strip
        /// height 43, bottom border 0 and a 35-pixel image give iAreaTop 437 and a top of 437 + (43
        /// − 35) / 2 = 441.
        /// </summary>
        private void InitLeftButton(string a_sButtonText, string a_sButton, string a_sPressedButton)
        {
            using (System.Drawing.Font font = Utils.CreateFont(11))
            {
                int iXCoordinate = 0;
                int iYCoordinate = 0;
                // Needs m_pictureboxBack to have a parent already; a null Parent throws
                // NullReferenceException here.
                int iAreaTop = m_pictureboxBack.Parent.ClientRectangle.Height - m_pictureboxBack.Height - m_iBorderBottom;

                m_buttonsLeft = new PictureButton();
                m_buttonsLeft.Parent = m_controlParent;
                m_buttonsLeft.ForeColor = Utils.colorButton_TEXT;
                m_buttonsLeft.BackColor = System.Drawing.Color.White;
                m_buttonsLeft.BackgroundImage = Utils.GetGraphic(a_sButton);
                m_buttonsLeft.PressedImage = Utils.GetGraphic(a_sPressedButton);
                m_buttonsLeft.IsTextCentered = true;

                //Left edge, centered vertically in the area
                iXCoordinate = m_pictureboxBack.Left + Utils.BorderLeft;
                // Integer division: an odd height difference puts the extra pixel below the
                // button, e.g. 43 − 34 = 9 leaves 4 above and 5 below.
                iYCoordinate = iAreaTop + (m_pictureboxBack.Height - m_buttonsLeft.BackgroundImage.Height) / 2;

                // The argument is a resource key; the string LoadStr returns for it becomes the
                // label.
                m_buttonsLeft.Text = ResourceString.LoadStr(a_sButtonText);
                m_buttonsLeft.Bounds = new Rectangle(iXCoordinate, iYCoordinate, m_buttonsLeft.BackgroundImage.Width, m_buttonsLeft.BackgroundImage.Height);
                m_buttonsLeft.Font = font;
                m_buttonsLeft.Click += new EventHandler(OnClick);
                m_buttonsLeft.MouseDown += new MouseEventHandler(OnMouseDownHandler);
                m_buttonsLeft.MouseUp += new MouseEventHandler(OnMouseUpHandler);
                m_buttonsLeft.BringToFront();

                // The height follows the image because Bounds was just set from the image size.
                m_iButtonHeight = m_buttonsLeft.Height;
            }
        }

        /// <summary>
        /// Same as InitLeftButton except the horizontal start, which is the strip's midpoint plus
        /// Utils.BorderLeft; with an 800-pixel strip and a border of 10 it starts at x = 410. The
        /// pair fits without overlap or clipping only if each image is at most half the strip width
        /// minus Utils.BorderLeft.
        /// </summary>
        private void InitRightButton(string a_sButtonText, string a_sButton, string a_sPressedButton)
        {
            using (System.Drawing.Font font = Utils.CreateFont(11))
            {
                int iXCoordinate = 0;
                int iYCoordinate = 0;
                int iAreaTop = m_pictureboxBack.Parent.ClientRectangle.Height - m_pictureboxBack.Height - m_iBorderBottom;

                m_buttonsRight = new PictureButton();
                m_buttonsRight.Parent = m_controlParent;
                m_buttonsRight.ForeColor = Utils.colorButton_TEXT;
                m_buttonsRight.BackColor = System.Drawing.Color.White;
                m_buttonsRight.BackgroundImage = Utils.GetGraphic(a_sButton);
                m_buttonsRight.PressedImage = Utils.GetGraphic(a_sPressedButton);
                m_buttonsRight.IsTextCentered = true;

                //Right half, centered vertically in the area
                iXCoordinate = m_pictureboxBack.Width / 2 + Utils.BorderLeft;
                iYCoordinate = iAreaTop + (m_pictureboxBack.Height - m_buttonsRight.BackgroundImage.Height) / 2;

                m_buttonsRight.Text = ResourceString.LoadStr(a_sButtonText);
                m_buttonsRight.Bounds = new Rectangle(iXCoordinate, iYCoordinate, m_buttonsRight.BackgroundImage.Width, m_buttonsRight.BackgroundImage.Height);
                m_buttonsRight.Font = font;
                m_buttonsRight.Click += new EventHandler(OnClick);
                m_buttonsRight.MouseDown += new MouseEventHandler(OnMouseDownHandler);
                m_buttonsRight.MouseUp += new MouseEventHandler(OnMouseUpHandler);
                m_buttonsRight.BringToFront();

                m_iButtonHeight = m_buttonsRight.Height;
            }
        }

        #region Constructors

        /// <summary>
        /// Constructor called to initialize inputs
        /// </summary>
        /// <param name="a_controlParent"></param>
        /// <param name="a_buttonareastyle"></param>
        /// <param name="a_iMinLocationY"></param>
        public ButtonArea(System.Windows.Forms.Control a_controlParent, ButtonAreaStyle a_buttonareastyle, int a_iMinLocationY)
        {
            int iYCoordinate = 0;
            
            m_controlParent = a_controlParent;
            m_iMinLocationY = a_iMinLocationY;
            m_buttonareastyle = a_buttonareastyle;

            // Every branch sets the bottom border to 0, so AreaHeight is the strip's 43 pixels;
            // scan and diagnostics styles keep the side and top borders from Utils, message styles
            // clear all four, and the rest clear only the sides.
            switch (m_buttonareastyle)
            {
                case ButtonAreaStyle.ScanIdle:
                case ButtonAreaStyle.ScanEnabled:
                case ButtonAreaStyle.Scanning:
                case ButtonAreaStyle.EnabledDiagnostics:
                case ButtonAreaStyle.ScanEnabledOK:
                case ButtonAreaStyle.ScanningResume:
                case ButtonAreaStyle.Diagnostics:
                    m_iBorderBottom = 0;
                    break;
                case ButtonAreaStyle.SettingsPopUp:
                case ButtonAreaStyle.SettingsPopUpDone:
                case ButtonAreaStyle.CountDownPopUp:
                    m_iBorderLeft = m_iBorderRight = 0;
                    m_iBorderBottom = 0;
                    break;
                case ButtonAreaStyle.MessageOk:
                case ButtonAreaStyle.MessageCancel:
                case ButtonAreaStyle.MessageRetryCancel:
                case ButtonAreaStyle.MessageScanCancel:
                    m_iBorderLeft = m_iBorderRight = 0;
                    m_iBorderTop = m_iBorderBottom = 0;
                    break;
                default:
                    m_iBorderLeft = m_iBorderRight = 0;
                    m_iBorderBottom = 0;
                    break;
            }

            //Back screen
            m_pictureboxBack = new PictureBox();
            m_pictureboxBack.Visible = true;
            m_pictureboxBack.Width = a_controlParent.Width;
            m_pictureboxBack.BackColor = Utils.colorMID_BACKGROUND_DARK;
            // Later steps read m_pictureboxBack.Parent, so the strip must have a parent once this
            // call returns.
            Utils.UseParent(ref m_pictureboxBack, a_controlParent);

            //Down here
            iYCoordinate = a_controlParent.ClientRectangle.Height - 43;
            m_pictureboxBack.Location = new Point(0, iYCoordinate);
            m_pictureboxBack.Height = 43;

            m_BackgroundColor = Utils.colorMID_BACKGROUND_DARK;

            // Brought to front before the buttons exist, so the buttons, each brought to front
            // after creation, end up above it.
            m_pictureboxBack.BringToFront();

            #region Buttons
            // Runs last because LoadControls and the Init*Button methods read the strip's height,
            // width and parent set above; with false it creates the style's buttons.
            LoadControls(false);
            #endregion
        }
        #endregion

        /// <summary>
        /// Passes true, which in every style skips button creation, so only the strip's
        /// minimum-position check runs again.
        /// </summary>
        public void RefreshText()
        {
            LoadControls(true);
        }

        /// <summary>
        /// Explicit accessors over the private delegate bi, marked Synchronized so concurrent add
        /// and remove lock on this instance; raising goes through bi?.Invoke, which does nothing
        /// when no one has subscribed.
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler ClickEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                bi += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                bi -= value;
            }
        }

        #region OnClick
        /// <summary>
        /// Maps the tapped button and the current style to one Utils.Button value and raises
        /// ClickEvent with it. Left: ScanningResume gives Resume; Scanning, ScanEnabled,
        /// ScanEnabledOK and EnabledDiagnostics give Cancel; PrintOffsetPopUp OK;
        /// TouchCalibrationInfo TouchCalibrateOK; MessageYesNo Yes; all others Go. Right: MessageOk
        /// Go; TouchCalibrationInfo TouchCalibrateCancel; Scanning and ScanEnabled EnterOverrides;
        /// MessageYesNo No; all others Cancel.
        /// </summary>
        private void OnClick(object a_objectSender, System.EventArgs a_eventargs)
        {
            MessageMgr.SendActivityNotification();

            // Set before the sender check so the MouseUp of the same press does not call this
            // again, even for a null sender.
            m_clickeventhandled = true;

            // A null sender still counts as activity and marks the press handled, but raises
            // nothing.
            if (a_objectSender == null)
            {
                return;
            }

            if (a_objectSender == m_buttonsLeft)
            {
                if (m_buttonareastyle == ButtonAreaStyle.ScanningResume)
                {
                    Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Resume));
                }                
                else if( (m_buttonareastyle == ButtonAreaStyle.Scanning) || 
                         (m_buttonareastyle == ButtonAreaStyle.ScanEnabled) || 
                         (m_buttonareastyle == ButtonAreaStyle.ScanEnabledOK) ||
                         (m_buttonareastyle == ButtonAreaStyle.EnabledDiagnostics))
                {
                    Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Cancel));
                }
                else if (m_buttonareastyle == ButtonAreaStyle.PrintOffsetPopUp)
                {
                    Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.OK));
                }
                else if (m_buttonareastyle == ButtonAreaStyle.TouchCalibrationInfo)
                {
                    Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.TouchCalibrateOK));
                }
                else if (m_buttonareastyle == ButtonAreaStyle.MessageYesNo)
                {
                    // Unlike the other left-button branches, no tone is played for Yes.
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Yes));
                }                
                else
                {
                    Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Go));
                }
            }

            // A separate if rather than else; a non-null sender can equal at most one of the two
            // button fields.
            if (a_objectSender == m_buttonsRight)
            {
                // Played for every right-button tap before the style is examined.
                Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                if (m_buttonareastyle == ButtonAreaStyle.MessageOk)
                {
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Go));
                }                
                else if (m_buttonareastyle == ButtonAreaStyle.TouchCalibrationInfo)
                {
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.TouchCalibrateCancel));
                }
                else if (m_buttonareastyle == ButtonAreaStyle.Scanning ||
                         m_buttonareastyle == ButtonAreaStyle.ScanEnabled )
                {
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.EnterOverrides));
                }
                else if (m_buttonareastyle == ButtonAreaStyle.MessageYesNo)
                {
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.No));
                }
                else
                {
                    bi?.Invoke(this, new ButtonEventArgs(Utils.Button.Cancel));
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates the buttons the style calls for when a_blRefreshText is false, then checks the
        /// strip's top against m_iMinLocationY. The top is the parent's client height minus the
        /// strip height and bottom border: 300 − 43 − 0 = 257, and with a minimum of 280 the
        /// strip's image is disposed and cleared.
        /// </summary>
        private void LoadControls( bool a_blRefreshText )
        {
            int iYCoordinate;

            // A throwaway control supplies a Graphics object; both are disposed when their using
            // blocks end, including on the early return below.
            using( Control control = new Control() )
            {
                using( System.Drawing.Graphics graphics = control.CreateGraphics() )
                {
                    iYCoordinate = m_pictureboxBack.Parent.ClientRectangle.Height - m_pictureboxBack.Height - m_iBorderBottom;

                    // Utils.ScaleNumber is applied to the constant on every call, refreshes
                    // included.
                    m_iButtonWidth = Utils.ScaleNumber( iBUTTON_WIDTH );

                    // Styles missing from this switch get no buttons; MessageLog, Diagnostics and
                    // CountDownPopUp get only a right button, while ScanIdle, Scanning and
                    // EnabledDiagnostics get only a left one.
                    switch( m_buttonareastyle )
                    {
                        case ButtonAreaStyle.AlterationNew:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("NEXT", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.MultifeedAcceptReject:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("VRS_RESCAN", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("ACCEPT", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.MessageLog:
                            if( a_blRefreshText == false )
                            {
                                InitRightButton("CLOSE", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.EnabledDiagnostics:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.SettingsPopUp:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("OK", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.ScanIdle:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("SETTINGS", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.Diagnostics:
                            if( a_blRefreshText == false )
                            {
                                InitRightButton("CLOSE", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.ScanEnabled:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("STOP", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("OVERRIDES", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.Scanning:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("STOP", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.CountDownPopUp:
                            if( a_blRefreshText == false )
                            {
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.MessageYesNo:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("YES", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("NO", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.PrintOffsetPopUp:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("OK", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.TouchCalibrationInfo:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("OK", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;

                        case ButtonAreaStyle.AlterationDelete:
                            if( a_blRefreshText == false )
                            {
                                InitLeftButton("DELETE", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                                InitRightButton("CANCEL", "ButtonAreaButtons.SettingsUp.png", "ButtonAreaButtons.SettingsDown.png");
                            }
                            break;
                    }

                    System.Drawing.Bitmap trash;

                    if( iYCoordinate < m_iMinLocationY )
                    {
                        // Read as a Bitmap before being detached so it can be disposed; an image
                        // of any other type yields null here and is only detached.
                        trash = m_pictureboxBack.Image as System.Drawing.Bitmap;
                        m_pictureboxBack.Image = null;
                        if( trash != null )
                        {
                            trash.Dispose();
                            trash = null;
                        }
                        return;
                    }
                }
            }
        }

        #region public properties
        /// <value>
        /// Property to represent the height of the button area
        /// </value>
        public int AreaHeight
        {
            get
            {
                // Returns 0 before the strip exists or after Dispose; because the constructor
                // zeroes the bottom border for every style, a live area reports 43.
                return (m_pictureboxBack != null) ? m_pictureboxBack.Height + m_iBorderBottom : 0;
            }
        }
        #endregion

        /// <summary>
        /// Windows Forms raises Click before MouseUp, so after a normal tap the flag is already set
        /// and nothing more happens; when a press ends without a Click, this raises OnClick once
        /// with empty EventArgs.
        /// </summary>
        private void OnMouseUpHandler( object a_objectSender, MouseEventArgs  a_mouseeventargs )
        {
            if( m_clickeventhandled == false )
            {
                OnClick( a_objectSender, new System.EventArgs( ) );
            }
        }

        private void OnMouseDownHandler( object a_objectSender, MouseEventArgs  a_mouseeventargs )
        {
            // Starts a new press; clearing here lets the following MouseUp fall back to OnClick if
            // no Click arrives.
            m_clickeventhandled = false;
        }
    }


    #endregion


    //Types
    public enum BlazeModel
    {
        /// <summary>
        /// Values are explicit numbers rather than positions, so code that casts or stores them
        /// depends on these exact values; reordering the names is harmless, renumbering is not.
        /// </summary>
        i5100 = 5100,
        vrs5100 = 5101,
        i5200 = 5200,
        vrs5200 = 5201,
        i5250 = 5250,
        vrs5250 = 5251,
        i5600 = 5600,
        vrs5600 = 5601,
        i5650 = 5650,
        vrs5650 = 5651,
        i5650S = 5654,
        i5800 = 5800,
        i5850 = 5850,
        i5850S = 5854
    }

    public enum BlazePlatform
    {
        /// <summary>
        /// Implicit values 0 and 1, so Blaze is the default of this type.
        /// </summary>
        Blaze,
        BlazeII
    }

    /// <summary>
    /// Backed by uint so NotApplicable can hold 0xFFFFFFFF, which does not fit an int.
    /// </summary>
    public enum DiverterType : uint
    {
        NoDiverters = 0x00,
        RearExitDiverter = 0x01,
        TrayDiverter = 0x02,
        RearExitAndTrayDiverters = (RearExitDiverter | TrayDiverter),
        /// <summary>
        /// All 32 bits are set, so a bit test such as (value &amp; TrayDiverter) != 0 is also true
        /// for NotApplicable; check for it before testing single bits. RearExitAndTrayDiverters is
        /// the OR of the two single bits, 0x03.
        /// </summary>
        NotApplicable = 0xFFFFFFFF
    };
    
    public enum CalibrationType
    {
        ImageCalibration = 0,
        MechanicalCalibration = 1,
        UDDSCalibration = 2,
        PatchReaderCalibration = 3,
        MagnificationCalibration = 4,
        MagnificationTest = 5,
        GetRawImages = 6,
        MicrophoneTestCal = 7,

        /// <summary>
        /// Values 0 to 7 are consecutive; NoCalibration sits apart at 0xFF (255), so a range check
        /// of 0 to 7 excludes it.
        /// </summary>
        NoCalibration = 0xFF
    };

    public enum DownloadType
    {
        Application,
        OperatingSystem
    };

    public enum DiverterPosition
    {
        /// <summary>
        /// Numbering starts at 1, so default(DiverterPosition), which is 0, matches no named
        /// position.
        /// </summary>
        DivertToLowerTray = 1,
        DivertToUpperTray = 2
    };

    public enum DownloadStates
    {
        /// <summary>
        /// UNKNOWN is 0, the value a new field or array element of this type holds until it is set.
        /// </summary>
        UNKNOWN,
        SUCCESS,
        FAIL,
        IN_PROGRESS
    }

    /// <summary>
    /// Byte-sized with values 0 and 1; a separate type from the bool JobOverrides.DualStacking
    /// property.
    /// </summary>
    public enum DualStacking : byte
    {
        Disabled = 0x00,
        Enabled = 0x01
    };

    public enum ADFHandling
    {
        /// <summary>
        /// Normal is 0, the starting value of JobOverrides.DocumentHandling until Init copies the
        /// job's setting.
        /// </summary>
        Normal,
        StackingImproved,
        StackingBest,
        Fragile,
        Special,
        Thick,
        Thin
    };
}
