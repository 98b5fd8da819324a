/*
 * Drives the operator panel from scanner messages and touch events. Public handlers decode
 * fixed-offset byte messages, update the shared Settings and CountArea, and switch the visible
 * screen. Start-up runs ShowGui, which either calibrates the touchscreen first or goes straight to
 * ShowInitScreen, where a two-minute timer waits for the scanner's first state report.
 * UpdateScannerState then moves m_scannerState between Init, Idle, WaitForStart, Scanning and
 * Calibration, and each state maps to one screen object built by a Ui...Show(true) call that first
 * hides the others. Every screen, popup and the count area send button presses to OnClickButton.
 * Because the Ui...Show methods read m_scannerState, the state must be set before they are called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvteTo
{
	//*************************************************************************
	/// <summary> Class to define the main user interface.
	/// </summary>
	//*************************************************************************

	//*************************************************************************
	public class MainUi : Control
	//*************************************************************************
	{
        public enum AppType { Embedded, Configuration };
		/// <summary>
		/// Fixed width of the event text field in EventCmdWithText. The text is read from at most
		/// this many bytes, and the read position always moves past the full width, so up to 64
		/// UTF-16 characters fit.
		/// </summary>
		public const int iOCP_MESSAGE_STRING_SIZE_IN_BYTES = 128;
		/// <summary>
		/// Byte stride that ScannerLifeDataResponse moves past after reading a non-empty image
		/// address, whatever the actual address size was.
		/// </summary>
		public const int iIMAGE_ADDRESS_STRING_SIZE_IN_BYTES = 60;

        /// <summary>
        /// Form that hosts every screen and popup. It is disabled while the countdown or download
        /// popups are up, and it is re-enabled by the break cases of OnClickButton and by the
        /// completion paths.
        /// </summary>
        private System.Windows.Forms.Control		m_controlParent;
        /// <summary>
        /// One timer serves two jobs at different times: first a 100 ms one-shot that starts touch
        /// calibration, then a 120000 ms start-up timeout. Each handler detaches itself before the
        /// next one is attached, so only one Tick handler is wired at any time.
        /// </summary>
        private System.Windows.Forms.Timer			m_timer = new System.Windows.Forms.Timer();
		private int									m_iOffset;
		private ScanIdle							m_scanidle;
        /// <summary>
        /// Ready-to-scan screen. It shares its slot with m_multifeedpreview: UiScanEnabledShow
        /// builds one or the other, and hiding the slot disposes both.
        /// </summary>
        private ScanPaused							m_scanenabled;
        private Scanning							m_scanning;
		/// <summary>
		/// Preview screen built instead of the ready screen after a multifeed stop. It exists only
		/// while in WaitForStart or Calibration, and it is the target that UpdatePreviewImage loads
		/// images into.
		/// </summary>
		private MultifeedPreview					m_multifeedpreview;
		private Diagnostics							m_diagnostics;
		private Overrides							m_overrides; 
		private TextArea							m_textarea;
		private System.Windows.Forms.PictureBox		m_picturebox;
		private Log									m_messagelog;
		/// <summary>
		/// Scanner life-data popup built by ScannerLifeDataResponse. While one is open, further
		/// responses are ignored. It is disposed on CloseInfo or when the idle screen is hidden.
		/// </summary>
		private Log									m_informationPopUp;
		private PopUpCountdown						m_countDownPopUp;
		private DownloadProgress					m_progressBar;
		private PopUpMeterManagement				m_popupmetermanagement;
		private PopUpApplicationOverrides			m_popupapplicationoverrides;
		/// <summary>
		/// Current state as this panel sees it. The Ui...Show methods read it to decide whether to
		/// build a screen, so every transition sets it before showing.
		/// </summary>
		private ScannerState						m_scannerState; 
        /// <summary>
        /// Patch-test style mode passed to the Scanning and ScanPaused constructors. It is reset to
        /// None whenever the idle screen is shown in Idle state.
        /// </summary>
        private ScannerMode                         m_scannerMode;

		/// <summary>
		/// Vertical offset handed to every screen constructor. It is recomputed from the count-area
		/// height minus one on each idle show, and it stays 0 until the first idle screen is built.
		/// </summary>
		private int									m_scrollOffset;
		/// <summary>
		/// Patch-test image carried from one screen to the next across WaitForStart and Scanning
		/// transitions. It is disposed when the idle or diagnostics screen is shown.
		/// </summary>
		private Bitmap								m_patchTestBmp;
		/// <summary>
		/// Once a download completion sets this, UpdateScannerState ignores every state report.
		/// Nothing in this class sets it back to false, so the download message stays on screen.
		/// </summary>
		private bool								m_bDownloadCompleted = false;

		/// <summary>
		/// Shared indexing area. The methods below treat null as not being in image-address mode
		/// and check for it before every use.
		/// </summary>
		public static ImageAddressArea				m_imageAddressArea = null;

		/// <summary> 
		/// Initializes a new instance of the MainUi class.
		/// </summary>
		public MainUi(System.Windows.Forms.Control a_controlParent, int a_iOffset)
		{
			m_controlParent	= a_controlParent;
			m_iOffset		= a_iOffset;

			// Utils holds static layout settings read by the screen classes, so these are set
			// before any screen is built.
			Utils.Title = a_controlParent.Text ;
			Utils.Scale = true;

            Utils.MaxScrollButtons = 4;
            Utils.MaxItemButtons = 4;
            Utils.DialogFrame = false;

			m_controlParent.BackColor = Utils.colorMID_BACKGROUND_DARK;

			BackColor = Utils.colorMID_BACKGROUND_DARK;
			ForeColor = Utils.colorMID_BACKGROUND_DARK;

			// Starts in Init. Communication and the start-up timeout begin only when ShowGui
			// reaches ShowInitScreen.
			m_scannerState = ScannerState.Init;
		}

        //---------------------------------------------------------------------
        private void InitComm()
        {
            // Registers this instance with MessageMgr. It is called on every ShowInitScreen,
            // including the repeat after a touch recalibration.
            MessageMgr.Init(this);
        }

        //---------------------------------------------------------------------
		///<summary>
		///  Cleans up all resources used.
		///</summary>
        ~MainUi()
        {
            // Finalizer path: releases through Dispose(false), the branch of the Control dispose
            // pattern used when not called from Dispose().
            this.Dispose(false);
        }

        //---------------------------------------------------------------------
        public void ShowGui()
        {
			// Settings and meter data are loaded before any screen is built, so the init graphic
			// can select the scanner model from them.
			Settings.ReadSettings();
			MaintenanceMeterData.Init();

			// Without the touch-calibration file, calibration is deferred to the first 100 ms
			// timer tick instead of running inside this call. The tick handler then calls
			// ShowInitScreen itself, so start-up continues either way.
			if (!File.Exists("\\.\\Hard Disk\\TouchCal.Dat"))
			{
				m_timer.Tick += new EventHandler(this.TouchscreenEventProcessor);
				m_timer.Interval = 100;
				m_timer.Enabled = true;
			}
			else
			{
				ShowInitScreen();
			}
        }

		//---------------------------------------------------------------------
		public void ShowInitScreen()
		{
			// Draws the model splash with the first init message. The state is then forced to
			// Init, so the first Idle report from the scanner takes the full start-up path in
			// UpdateScannerState.
			UpdateInitScreenAndText(ResourceString.LoadStr("INIT_MESSAGE_1"));

			m_scannerState = ScannerState.Init;
			InitComm();

			// The count area and message log route their buttons to OnClickButton, just as every
			// screen does.
			CountArea.Init(m_controlParent);
			CountArea.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
			CountArea.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);

			// The message log lives for the whole session and receives every event from
			// EventCmdWithText. The OpenLog button shows it, and hiding the idle screen hides it
			// again.
			if (m_messagelog != null)
			{
				m_messagelog.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
				m_messagelog.Close();
				m_messagelog.Dispose();
			}
			m_messagelog = new Log(m_controlParent, 0, false);
			m_messagelog.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);

			// Start-up timeout: if no repeated Init or first Idle report disables it within 120000 ms,
			// TimerEventProcessor shows the init-failed message and plays the error tone.
			m_timer.Tick += new EventHandler(this.TimerEventProcessor);
			m_timer.Interval = 120000; 
			m_timer.Enabled = true;
		}

        //---------------------------------------------------------------------
        public void SetTextArea(string a_text)
        {
			// Creates the text area lazily and reuses it for later messages. UiScanIdleShow
			// disposes it on every call, so a message stays visible only until the idle screen is
			// next shown or hidden.
			if (m_textarea == null)
			{
				m_textarea = new TextArea(m_controlParent);
				m_textarea.Visible = true;
			}
			m_textarea.Text = a_text;
        }

        //---------------------------------------------------------------------
        public void LanguageChange()
        {
			// The count area is laid out for the new language first, so the state text that the
			// rebuilt idle screen shows is placed against the icon where that language puts it.
			CountArea.UpdateLayout();
			// Hiding and then showing rebuilds the idle screen with the new language's strings.
			// The show takes effect only in Idle state.
			UiScanIdleShow(false);
			UiScanIdleShow(true);
			Settings.CreateNewSettingsScreen();

			// m_messagelog exists only after ShowInitScreen, so this method needs start-up to have
			// reached that point.
			m_messagelog.LanguageChange();
        }

        //---------------------------------------------------------------------
		public void PerformanceMeterData(byte[] data)
		{
			// Meter data is stored first, so the threshold check and an open diagnostics screen
			// both see the new values.
			MaintenanceMeterData.InitMeterData(data);

			// Lights the count-area maintenance indicator. Pressing that indicator opens the meter
			// popup through OnClickButton.
			CountArea.SetMaintenanceIntervalExceeded(MaintenanceMeterData.MeterThresholdExceeded());

			if (m_diagnostics != null)
			{
				m_diagnostics.PerformanceMeterData(data);
			}
		}

		//---------------------------------------------------------------------
		public void UpdatePreviewImage( MemoryStream a_memstream, int a_ImageSide, ImageFormat a_ImageFormat )
		{
			// Images are accepted only while waiting for start. In any other state, the else
			// branch disposes the stream and ignores the push.
			if( ScannerState.WaitForStart == m_scannerState )
			{
				/// In the event the the scanner stopped the scan, and finished it's 
				/// document processing before the the host requested multifeed info, 
				/// block this call and restore the bezel to "P.08 STOP" and exit the 
				/// method.
				if( null == m_multifeedpreview )
				{
					// For a multifeed or length stop that arrives before the preview exists,
					// hiding and reshowing the ready screen lets UiScanEnabledShow build the
					// preview, so the image below has a target. A preview is built only for
					// multifeed stop codes in simplex jobs with a matching multifeed or misfeed
					// setting. Otherwise a ScanPaused screen appears and the image is not loaded.
					if ( (Settings.MessageCode == EventCode.SCB_UDDS_MULTIFEED_STOP_ERR) ||
						 (Settings.MessageCode == EventCode.SCB_LENGTH_STOP_ERROR) )
					{
						this.UiScanEnabledShow( false );
						this.UiScanEnabledShow( true );
					}	
					else
					{
						// Any other event code means no preview is wanted, so the stream is
						// released and the call ends. A failure while disposing is only traced.
						try
						{
							a_memstream.Dispose();
							a_memstream = null;
						}
						catch( Exception ex )
						{
							SystemManager.Trace( ex.Message );
						}
						
						SystemManager.Trace( string.Format( "Ignoring PushImage Cmd as current error code = {0}",Settings.MessageCode));
						return;
					}
				}

				if( m_multifeedpreview != null )
				{
					// Locking the preview object serializes LoadImage with any other code that
					// locks the same instance.
					lock( m_multifeedpreview )
					{
						m_multifeedpreview.LoadImage( a_memstream, a_ImageSide, a_ImageFormat  );
					}
				}
			}
			else
			{
				a_memstream.Dispose();
				a_memstream = null;
				SystemManager.Trace( string.Format( "Ignoring PushImage Cmd as current state = {0}",m_scannerState ) );
			}
		}

        //---------------------------------------------------------------------
        public void ParameterFileData(byte[] a_data, string filename)
        {
			// The alteration file name is matched case-insensitively, and the file goes to the
			// diagnostics screen only while that screen is open. With diagnostics closed, the same
			// data falls through to the override handling below.
			if ((filename.ToLower() == "AltParams.txt".ToLower()) && (m_diagnostics != null))
			{
				m_diagnostics.AlterationData(a_data);
				return;
			}

			// Every other file is parsed as host overrides before the checks below read them.
			HostOverrides.Init(a_data);
			// When application overrides are hidden (setting 0) but the file turns some on, all
			// overrides are reset. Any override language is dropped in favour of the host
			// language, and the font and count-area layout are redone to match.
			if ((0 == Settings.ApplicationOverridesVisible) && HostOverrides.OverridesInUse())
			{
				HostOverrides.ResetAll();

				if (Settings.LanguageType.UnKnown != Settings.OverrideLanguage)
				{
					Settings.OverrideLanguage = Settings.LanguageType.UnKnown;

					Settings.SetLanguage(Settings.HostLanguage);
					Settings.SetCurrentFont();
					CountArea.UpdateLayout();
				}
			}
			else
			{
				// Otherwise the count-area override indicator follows whether any override is in
				// use.
				CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());

				// Only the IPB override file carries a language, and a change in it is applied and
				// saved. A language of uint.MaxValue means no override, so the host language is
				// used, while OverrideLanguage still records the raw value.
				if ((filename == ParameterFile.sIpbOverrideFile) && (Settings.OverrideLanguage != (Settings.LanguageType)HostOverrides.Language))
				{
					Settings.OverrideLanguage = (Settings.LanguageType)HostOverrides.Language;

					if (HostOverrides.Language == uint.MaxValue)
					{
						Settings.SetLanguage(Settings.HostLanguage);
					}
					else
					{
						Settings.SetLanguage((Settings.LanguageType)HostOverrides.Language);
					}

					Settings.SetCurrentFont();
					Settings.OverrideLanguage = (Settings.LanguageType)HostOverrides.Language;
					Settings.WriteSettings();
					// The idle screen already shown is rebuilt in the new language.
					LanguageChange();
				}
			}
        }


		#region OnClick Event Handler
		//-------------------------------------
		// Method to handle a Button Click event
		//-------------------------------------
		private void OnClickButton( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{


			// Cases that end in break fall out to re-enable the parent form. Cases that return
			// leave its Enabled state as it is, so those buttons leave a form disabled by a
			// countdown or download popup still disabled.
			switch( a_buttoneventargs.Button )
			{
			// Leaving count-only mode forces Idle first, because the screen show methods build
			// only in the matching state.
			case Utils.Button.EndCountOnlyMode:
                SetScannerState(ScannerState.Idle);
                if( Settings.DiagnosicSession )
                {
                    UiDiagnosticsShow( true );
                }
                else
                {
                    UiScanIdleShow(true);
                }
				break;

			// UiDiagnosticsShow(true) hides the idle screen itself when it builds. The extra hide
			// covers the case where diagnostics was already open.
			case Utils.Button.EnterDiagnostics:
				UiDiagnosticsShow( true );
				UiScanIdleShow( false );
				break;

			// The state is set to Idle before the idle show, which builds nothing in any other
			// state. If the diagnostic session setting is still on, UiScanIdleShow sends the user
			// straight back to diagnostics.
			case Utils.Button.ExitDiagnostics:
				SetScannerState(ScannerState.Idle);
				UiScanIdleShow( true );
				break;

			case Utils.Button.Go:
				CountArea.DisplayChecklogIcon(false);
				break;

			case Utils.Button.OpenLog:
				if (null != m_messagelog)
				{
					m_messagelog.Show();
				}
				break;

			// Pressed on the power-save countdown. The break then re-enables the form that
			// EnergyStarCountDown disabled, and the idle screen appears only if the state is Idle.
			case Utils.Button.EnergyStar:
				UiScanIdleShow( true );
				break;

			// Closes the life-data popup fully and clears the field, so the next
			// ScannerLifeDataResponse can build a new one.
			case Utils.Button.CloseInfo:
				if (m_informationPopUp != null)
				{
					m_informationPopUp.Hide();
					m_informationPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_informationPopUp.Close();
					m_informationPopUp.Dispose();
					m_informationPopUp = null;
				}
				break;

			// Calibration runs synchronously. Start-up then repeats from the init screen, which
			// sets the state back to Init and restarts the timeout.
			case Utils.Button.TouchCalibrateOK:
				TouchCalHandler touchCal = new TouchCalHandler();
				touchCal.Run();
				ShowInitScreen();
				break;

			case Utils.Button.TouchCalibrateCancel:
				ShowInitScreen();
				break;

			case Utils.Button.EnterOverrides:
				UiOverridesShow( true );
				break;

			// Leaving overrides shows the ready screen, and building it also closes the overrides
			// screen. In any state other than WaitForStart or Calibration, nothing is built and
			// overrides stays up.
			case Utils.Button.ExitOverrides:
				UiScanEnabledShow( true );
				break;

			// These buttons are not acted on here. Returning skips the re-enable at the end.
			case Utils.Button.Printer:
				return;

			case Utils.Button.ClearMsgText:
				break;

			case Utils.Button.OK:
				return;

			case Utils.Button.ChangePrintSetup:
				return;

			case Utils.Button.ChangePrintOffset:
				return;

			case Utils.Button.ChangeOverRides:
				return;

			case Utils.Button.UserCounterState:
				return;

			case Utils.Button.ExitScannerOverrides:
				return;
			// The meter and override popups open only from the idle screen in count display mode.
			// Each popup is created once and reused until the idle screen is hidden, which closes
			// and clears it.
			case Utils.Button.MeterThresholdIndicator:
				if ((m_scannerState == ScannerState.Idle) && (CountArea.DisplayMode.Status == CountArea.GetDisplayMode()))
				{
					if (null == m_popupmetermanagement)
					{
						m_popupmetermanagement = new PopUpMeterManagement(m_controlParent, 0);
					}
					m_popupmetermanagement.Show();
				}
				break;
			case Utils.Button.OverrideIndicator:
				if ((m_scannerState == ScannerState.Idle) && (CountArea.DisplayMode.Status == CountArea.GetDisplayMode()))
				{
					if (null == m_popupapplicationoverrides)
					{
						m_popupapplicationoverrides = new PopUpApplicationOverrides(m_controlParent, 0);
						m_popupapplicationoverrides.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					}
					m_popupapplicationoverrides.Show();
				}
				break;
			// Routes the toggle to the screen that matches the current state. A missing screen, or
			// any other state, is skipped.
			case Utils.Button.ToggleCounter:
				if (m_scannerState == ScannerState.Idle)
				{
                    if( m_scanidle != null )
                    {
                        m_scanidle.CounterToggled();
                    }
				}
				else if (m_scannerState == ScannerState.WaitForStart)
				{
                    if (m_scanenabled != null)
                    {
                        m_scanenabled.CounterToggled();
                    }
				}
                else if (m_scannerState == ScannerState.Scanning)
                {
                    if (m_scanning != null)
                    {
                        m_scanning.CounterToggled();
                    }
                }
				break;
			// A language override refreshes only the message log here.
			case Utils.Button.LanguageOverride:
				m_messagelog.LanguageChange();
				break;
			case Utils.Button.StapleDetection:
				return;
			default:
				return;
			}

			// Reached only by the break cases.
			m_controlParent.Enabled = true;
		}
		#endregion

		#region UI Creation Methods
		//-------------------------------------------
		//  Method to create & show/not show the ScanIdle screen
		//  creating & showing, and hiding & destroying
		//-------------------------------------------
		private void UiScanIdleShow( bool a_blShow )
		{
			// Set when a diagnostics screen was open and closed during this show. It is passed to
			// the new ScanIdle.
			bool blDiagnostics = false;

			// Cleanup the IA Text Area display
			if( m_textarea != null )
			{
				m_textarea.Dispose();
				m_textarea = null;
			}

			// If this method was invoked to hide the ScanIdle screen
			// release the ScanIdle object and set it's refrence to null
			// else create a ScanIdle object
			if( !a_blShow ) 
			{
				// Hiding tears down everything tied to the idle screen. The log is hidden, the
				// info popup and both indicator popups are closed, and the idle screen closes its
				// own child dialogs before disposal.
				if( m_messagelog != null )
				{
					m_messagelog.Hide();
				}
				if (m_informationPopUp != null)
				{
					m_informationPopUp.Hide();
					m_informationPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_informationPopUp.Close();
					m_informationPopUp.Dispose();
					m_informationPopUp = null;
				}
				if( m_scanidle != null )
				{
					m_scanidle.CloseChildDialogs();
					// The handler is detached before Dispose, so the old screen no longer reaches
					// OnClickButton. The same order is used for every screen below.
					m_scanidle.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_scanidle.Dispose();
					m_scanidle = null;
				}
				if (m_popupmetermanagement != null)
				{
					m_popupmetermanagement.Close();
					m_popupmetermanagement = null;
				}
				if (m_popupapplicationoverrides != null)
				{
					m_popupapplicationoverrides.Close();
					m_popupapplicationoverrides = null;
				}

			}
			else // Show ScanIdle
			{
				// Any carried patch-test image is dropped on every show request, even one that
				// then builds nothing because the state is not Idle.
				if( m_patchTestBmp != null )
				{
					m_patchTestBmp.Dispose();
					m_patchTestBmp = null;
				}
				
				// Only show scanIdle if the scanner is in the Idle State
				if( ScannerState.Idle == m_scannerState )
				{
					// If scanner state is idle and currently in PatchTest Mode, 
					// set mode back to None
					if( ScannerMode.None != this.m_scannerMode )
					{
						this.m_scannerMode = ScannerMode.None;
					}

					// Recomputed on each idle show and reused by every later screen. For example,
					// a count area 40 pixels high gives an offset of 39.
					m_scrollOffset = CountArea.CountAreaHeight() - 1;

					// Always transition to Diagnostics Screen if settings down after scan
					if (Settings.DiagnosicSession)
					{
						// If diagnostics is already open, nothing is rebuilt. Otherwise building
						// it hides this idle screen, so the session setting wins over the idle
						// request.
						UiDiagnosticsShow(true);
					}
					else
					{
						// Hiding the ready screen also disposes any multifeed preview.
						UiScanEnabledShow( false );// clean up Scan Enabled
						UiOverridesShow( false );   // Close overrides window
						UiScanningShow(false);   // Clean up Scanning
						if( m_diagnostics != null )
						{
							blDiagnostics = true;
							UiDiagnosticsShow(false); // this closes the previous instance of diagnostics!!
						}
                        // An existing idle screen is always replaced, so each show request
                        // rebuilds it with the current settings and counter state.
                        if(m_scanidle != null)
						{
							m_scanidle.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
							m_scanidle.Dispose();
							m_scanidle = null;
						}
                        if (m_scanidle == null)
						{
							m_scanidle = new ScanIdle( m_controlParent, m_scrollOffset, blDiagnostics );                          
						}

						// Only save the settings if there is a valid user counter
						// or an indexing format enabled. 
						if( Settings.UserCounterEnabled || 
							( IndexingFormat.None != JobSetup.IndexingFormat ))
						{
							Settings.WriteSettings();
						}


						if( m_scanidle != null )
						{
							// The handler is attached once per new instance, matching the detach
							// done on hide.
							m_scanidle.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
						}

					}
				}
			}
		}

        //-------------------------------------------
        //  Method to create & show/not show the Scanning screen
        //  creating & showing, and hiding & destroying
        //-------------------------------------------
        private void UiScanningShow(bool a_blShow)
        {
            // If this method was invoked to hide the Scanning screen
            // release the Scanning object and set it's refrence to null
            // else create a Scanning object
            if (!a_blShow)
            {
                if (m_scanning != null)
                {
                    m_scanning.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
                    m_scanning.Dispose();
                    m_scanning = null;
                }
            }
            else // Show Scanning
            {
                // Execute this only if scanner state is Scanning or Calibration
                if (m_scanning == null)
				{
					// Builds only in Scanning or Calibration. In any other state the call does
					// nothing, and an existing scanning screen is left as it is.
					if ((ScannerState.Scanning == m_scannerState) || 
						(ScannerState.Calibration == m_scannerState))
					{
						UiScanIdleShow(false);
						UiScanEnabledShow(false);
						UiOverridesShow(false);
						UiDiagnosticsShow( false );  // Do this to clean up maintenance page.

                        m_scanning = new Scanning(m_controlParent, m_scrollOffset, m_scannerMode);
					}

					if( m_scanning != null )
					{
						m_scanning.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					}
				}
            }
        }

		//-------------------------------------------
		//  Method to create & show/not show the Ready To Scan screen
		//  creating & showing, and hiding & destroying
		//-------------------------------------------
		public void UiScanEnabledShow(bool a_blShow)
		{
			// If this method was invoked to hide the ScanEnabled screen
			// release the ScanEnabled object and set it's refrence to null
			// else create a ScanEnabled object
			if (!a_blShow)
			{
				// Hiding clears both occupants of the ready slot: the ready screen and any
				// multifeed preview.
				if (m_scanenabled != null)
				{
					m_scanenabled.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_scanenabled.Dispose();
					m_scanenabled = null;
				}

				if (m_multifeedpreview != null)
				{
					m_multifeedpreview.Dispose();
					m_multifeedpreview = null;
				}
			}
			else if (m_scanenabled == null) // Show ScanEnabled
			{
				// Execute this only if scanner state is Waiting for Start
				if ((ScannerState.WaitForStart == m_scannerState) ||
					(ScannerState.Calibration == m_scannerState))
				{
					// Reached only when no ready screen exists and the state is WaitForStart or
					// Calibration. A preview leaves m_scanenabled null, so a later show call gets
					// here again and replaces the preview with a fresh one.
					UiScanIdleShow(false);
					UiScanningShow( false );
					UiDiagnosticsShow( false );
					UiOverridesShow( false );

					// An old preview is disposed through the hide path before a new screen or
					// preview is chosen.
					if( m_multifeedpreview != null )
					{
						UiScanEnabledShow( false );
					}

                    // A preview replaces the ready screen only in simplex, non-count-only jobs
                    // whose multifeed response or misfeed setting (1, 2 or 3) asks for operator
                    // confirmation. The current event must also be one of the three multifeed stop
                    // codes.
                    if (!JobSetup.CountOnlyMode && JobSetup.ScanType == ScanType.KodakPerfectPage)
                    {
                        if (((JobSetup.MultifeedResponse == MultifeedResponse.StopFeeder) &&
                              JobSetup.MultifeedRescan ) ||
                             (JobSetup.MultifeedResponse == MultifeedResponse.StopFeederHoldPaperAtExitConfirmImage) ||
                             (HostOverrides.MisfeedDetection == 1) ||
                             (HostOverrides.MisfeedDetection == 2) ||
                             (HostOverrides.MisfeedDetection == 3))
                        {
                            if ((Settings.MessageCode == EventCode.SCB_UDDS_MULTIFEED_STOP_ERR) ||
                                (Settings.MessageCode == EventCode.SCB_UDDS_MULTIFEED_STOP_HAE_CI_ERR) ||
                                (Settings.MessageCode == EventCode.SCB_UDDS_MULTIFEED_STOP_CPP_CI_ERR))
                            {
                                m_multifeedpreview = new MultifeedPreview(m_controlParent, m_scrollOffset, m_scannerState);
                                // Returns before the click wiring, so the preview's buttons are
                                // not routed to OnClickButton and m_scanenabled stays null.
                                return;
                            }
                        }
                    }

                    // Otherwise the normal ready screen is built with the current mode and state.
                    m_scanenabled = new ScanPaused(m_controlParent, m_scrollOffset, m_scannerMode, m_scannerState);

					if( m_scanenabled != null )
					{
						m_scanenabled.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					}
				}
			}
		}

		//-------------------------------------------
		//  Method to create & show/not show the Overrides screen
		//  creating & showing, and hiding & destroying
		//-------------------------------------------
		public void UiOverridesShow( bool a_blShow )
		{
			// If this method was invoked to hide the Overrides screen
			// release the Overrides object and set it's refrence to null
			// else create an Overrides object
			if( !a_blShow )
			{
				if( m_overrides != null )
				{
					m_overrides.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_overrides.Dispose();
					m_overrides = null;
				}
			}
			else // Show Overrides
			{
				// There is no state check, so overrides can open from any state. The idle, ready
				// and scanning screens are closed first, and diagnostics is left as it is.
				if( m_overrides == null )
				{
					UiScanIdleShow( false );
					UiScanEnabledShow( false );
					UiScanningShow( false );

					m_overrides = new Overrides(m_controlParent, m_scrollOffset);

					if( m_overrides != null )
					{
						m_overrides.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					}
				}
			}
		}

		//------------------------------------------------
		//  Method to create & show/not show the Diagnostics screen
		//  creating & showing, and hiding & destroying
		//------------------------------------------------
		public void UiDiagnosticsShow( bool a_blShow )
		{
			// If this method was invoked to hide the Diagnostics screen
			// release the Diagnostics object and set it's refrence to null
			// else create a Diagnostics object
			if( !a_blShow )
			{
				if( m_diagnostics != null )
				{
					m_diagnostics.Click -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_diagnostics.Dispose();
					m_diagnostics = null;
				}
			}
			else// Show Diagnostics
			{
				// Built once. A repeat show request while diagnostics is open changes nothing.
				if( m_diagnostics == null )
				{
					// The patch-test image is not carried into diagnostics.
					if( m_patchTestBmp != null )
					{
						m_patchTestBmp.Dispose();
						m_patchTestBmp = null;
					}

					UiScanIdleShow( false );
					UiScanEnabledShow( false );
					UiScanningShow( false );

					m_diagnostics = new Diagnostics(m_controlParent, m_scrollOffset);

					if( m_diagnostics != null )
					{
						m_diagnostics.Click += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					}
				}
			}
		}
		#endregion
	
		#region Utility Methods
		//-----------------------------------------------------------
		//Method to close everything, scaninit, userscreen, maintscreen, and Ready to scan
		//-----------------------------------------------------------
		private void CloseAllScreens()
		{
			// Hides every screen in a fixed order. Each hide does nothing when its screen is
			// absent.
			UiScanIdleShow( false );
			UiScanEnabledShow( false );
			UiScanningShow(false);
			UiDiagnosticsShow( false );
			UiOverridesShow( false );
		}

        //---------------------------------------------------------------------
        private void CloseEverything()
        {
			// Runs before the power-save and download popups take over. It removes the text area,
			// hides the log and the screens, and disposes the countdown and progress popups.
			if( m_textarea != null )
			{
				m_textarea.Dispose();
				m_textarea = null;
			}
            if (m_messagelog != null)
            {
                m_messagelog.Hide();
            }

            // Each screen is hidden through its Ui...Show(false) path, so click handlers are
            // detached the same way as elsewhere.
            if (m_scanidle != null)
            {
                UiScanIdleShow(false);
            }

            if (m_scanning != null)
            {
                UiScanningShow(false);
            }

            if (m_scanenabled != null)
            {
                UiScanEnabledShow(false);
            }

            if (m_diagnostics != null)
            {
                UiDiagnosticsShow(false);
            }

			if ( m_countDownPopUp != null )
			{
				m_countDownPopUp.Hide();
				m_countDownPopUp.Close();
				m_countDownPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
				m_countDownPopUp.Dispose();
				m_countDownPopUp = null;
			}

			if (m_progressBar != null)
			{
				m_progressBar.Close();
				m_progressBar.Dispose();
				m_progressBar = null;
			}
        }

        //---------------------------------------------------------------------
        public void EnergyStarCountDown(uint delay_in_seconds, uint is_canceled, uint message_type)
        {
            // A zero is_canceled starts the countdown. All screens close and the parent form is
            // disabled; OnClickButton reverses that on a break case such as the EnergyStar button.
            if (is_canceled == 0)
            {
                CloseEverything();
                m_controlParent.Enabled = false;
          
                // CloseEverything has just disposed any previous countdown. A repeated start
                // therefore always builds a fresh popup with the new timeout and plays the warning
                // tone again.
                if (m_countDownPopUp == null)
                {
                    m_countDownPopUp = new PopUpCountdown(m_controlParent,0, message_type);
                    // The delay is narrowed to short, so only values up to 32767 seconds pass
                    // through unchanged.
                    m_countDownPopUp.SetTimout((short)delay_in_seconds);
                    m_countDownPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);

                    m_countDownPopUp.Show();
					Settings.PlayEvent(Settings.ToneEvent.Warning);
                }
            }
			else
			{
				// Cleanup the popup
				if( m_countDownPopUp != null )
				{
					// Cancel removes the popup, re-enables the form and asks for the idle screen,
					// which appears only if the state is Idle.
					m_countDownPopUp.Hide();
					m_countDownPopUp.Close();
					m_countDownPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					m_countDownPopUp.Dispose();
					m_countDownPopUp = null;
				}

				m_controlParent.Enabled = true;
				UiScanIdleShow( true );
			}
        }

        //---------------------------------------------------------------------
        public void WriteFileComplete(int a_status)
        {
            // OverrideDownloadCount counts completions to absorb silently. Each one decrements it,
            // and the result is shown only when it is 0. For example, with a count of 2 the first
            // two calls bring it to 0 and the third shows a message.
            if (Settings.OverrideDownloadCount == 0)
            {
                // A non-zero status means success. The complete message is skipped if a download
                // already completed, while the failure message is always shown.
                if (a_status != 0)
                {
					if (!m_bDownloadCompleted)
					{
						SetTextArea(ResourceString.LoadStr("DOWNLOAD_COMPLETE"));
					}
                }
                else
                {
					SetTextArea(ResourceString.LoadStr("DOWNLOAD_FAILED"));
                }
				// Set for success and failure alike, which freezes UpdateScannerState from then
				// on.
				m_bDownloadCompleted = true;
            }
            else
            {
                Settings.OverrideDownloadCount--;
            }
        }
		#endregion


		#region Image Address 
		//---------------------------------------------------------------------
		public void CheckIndexingFormatChange()
		{
			// Acts only while the idle screen exists, since the comparison uses the idle screen's
			// IndexingFormat.
			if( null != m_scanidle )
			{
				// Rebuild when the job's indexing format differs from the idle screen's, when the
				// image-address template format changed, or when batch counting was switched.
				if( (m_scanidle.IndexingFormat != JobSetup.IndexingFormat) ||
					((IndexingFormat.ImageAddress == m_scanidle.IndexingFormat) && 
					 (null != MainUi.m_imageAddressArea) &&
					 ( m_imageAddressArea.CurrentIATemplateFormat != Utils.GetIATemplateFormat() ) ) ||
					(JobSetup.BatchCountingChanged ) )
				{
					// The shared image-address area is disposed and cleared before the rebuild.
					if( null != MainUi.m_imageAddressArea )
					{
						MainUi.m_imageAddressArea.Dispose();
						MainUi.m_imageAddressArea = null;
					}
					try
					{
						UiScanIdleShow(false);
						UiScanIdleShow(true);
					}
					catch
					{
						// If the rebuild throws, indexing and batch counting are switched off, the
						// next address is reset to its initial value, the settings are saved, and
						// the rebuild is tried once more. A second failure propagates to the
						// caller.
						SystemManager.Trace( "Exception building Idle screen on IA Change.  Resetting IA fields");

                        JobSetup.IndexingFormat = IndexingFormat.None;
                        JobSetup.BatchCountEnabled = false;
                        Settings.LastIndexingFormat = IndexingFormat.None;
						Settings.NextImageAddress = "A.0.0.1";
						Settings.WriteSettings();

						UiScanIdleShow(false);
						UiScanIdleShow(true);
					}
				}

				// Keeps the counter type consistent with the job. A batch counter without batch
				// counting falls back to the document counter, and newly enabled batch counting
				// selects the batch counter.
				if( ( Settings.CounterType.BatchCounter == Settings.Counter ) &&
					( !JobSetup.BatchCountEnabled ))
				{
					CountArea.SetCounterType( Settings.CounterType.DocumentCounter, Settings.UserCounterEnabled );
				} 
				else if( ( JobSetup.BatchCountingChanged ) &&
						 ( JobSetup.BatchCountEnabled ) )
				{
					Settings.Counter = Settings.CounterType.BatchCounter;
					CountArea.SetCounterType( Settings.CounterType.BatchCounter, true );
				}
			}
		}
		#endregion


		#region External Command Handling

		//---------------------------------------------------------------------
		public void ProgressBarCmd( byte[] data )
		{
			// Four 32-bit fields are read through GetMsgData at byte offsets 8, 12, 16 and 20:
			// initial progress, mode, control message and status.
			int offset = 8;
			uint intialprogress = (uint)ExternalComm.GetMsgData( data, offset );
			offset += sizeof(int);
			uint mode           = (uint)ExternalComm.GetMsgData( data, offset );
			offset += sizeof(int);
			uint controlmsg     = (uint)ExternalComm.GetMsgData( data, offset );
			offset += sizeof(int);
			uint status         = (uint)ExternalComm.GetMsgData( data, offset );
			offset += sizeof(int);

			// Control message 0 starts the download view by closing everything and disabling the
			// form. If a view already exists, it only resets the view's progress.
			if( m_progressBar == null && controlmsg == 0 )
			{
				// CloseEverything also disposes any countdown popup, so a download replaces a
				// running power-save countdown.
				CloseEverything();
				m_controlParent.Enabled = false;
				m_progressBar = new DownloadProgress(m_controlParent, 0, (int) intialprogress, (int) mode);
                m_progressBar.StartTimer();
				m_progressBar.Show();
			}
			else if( m_progressBar != null && controlmsg == 0 )
			{
				m_progressBar.ResetProgressBar((int) intialprogress);
			}

			// Control message 1 finishes. Mode 5 only marks one component done and leaves the bar
			// up. Any other mode re-enables the form, shows the result with status 1 as success,
			// and closes the bar. Other control values, or 1 with no bar, do nothing.
			if( m_progressBar != null && controlmsg == 1 )
			{
				if( mode == 5 )
				{
					m_progressBar.OnComponentComplete(status == 1);
				}
				else
				{
					m_controlParent.Enabled = true;
					if( status == 1 )
					{
						m_progressBar.OnComplete(true);
					}
					else
					{
						m_progressBar.OnComplete(false);
					}

					// The result is left on screen for 2.5 s before the bar closes. The calling
					// thread is blocked meanwhile, so the result is painted first.
					Application.DoEvents();
					Thread.Sleep(2500);

					m_progressBar.Close();
					m_progressBar.Dispose();
					m_progressBar = null;
					// Mode 2 ends on the download-complete text and sets m_bDownloadCompleted, so
					// later state reports are ignored. Other modes return to the idle screen.
					if (mode == 2)
					{
						SetTextArea(ResourceString.LoadStr("DOWNLOAD_COMPLETE"));
						m_bDownloadCompleted = true;
					}
					else
					{
						UiScanIdleShow(true);
					}
				}
			}
		}

        //---------------------------------------------------------------------
        public void ScannerLifeDataResponse(byte[] data)
        {
            try
            {
                 SystemManager.Trace("ScannerLifeDataRspCmd");
                 // Fields are read in sequence, each int advancing 4 bytes: documents at 8,
                 // transport hours at 12, serial at 16, and a 32-byte firmware string at 20.
                 // Power, front lamp and rear lamp hours follow at 52, 56 and 60. The first-scan,
                 // GMT and local date-time fields (six each) start at 64, 88 and 112, the
                 // image-address flag is at 136, the address size at 140, and the address text at
                 // 144.
                 int offset = 8;

                int total_documents_scanned = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" total_documents_scanned: " + total_documents_scanned.ToString());

                int raw_value_uint_transport_on_hours = ExternalComm.GetMsgData(data, offset);
                offset += sizeof(int);
                // Hour counters arrive in tenths. For example, a raw 12345 becomes 1234.5 hours.
                float uint_transport_on_hours = (float)raw_value_uint_transport_on_hours;
                uint_transport_on_hours /= (float)10.0;
                SystemManager.Trace(" uint_transport_on_hours: " + uint_transport_on_hours.ToString());

                int serial_number = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" serial_number: " + serial_number);

                string firmware_version = System.Text.Encoding.ASCII.GetString(data, offset, 32);
                // The firmware text is cut at its first NUL byte. If none is in the 32 bytes,
                // Substring throws, and the outer catch ends the method without a popup.
                firmware_version = firmware_version.Substring(0, firmware_version.IndexOf('\0'));
                offset += 32;
                SystemManager.Trace(" firmware_version: " + firmware_version);

                int raw_value_uint_power_on_hours = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                float uint_power_on_hours = (float)raw_value_uint_power_on_hours;
                uint_power_on_hours /= (float)10.0;
                SystemManager.Trace(" uint_power_on_hours: " + uint_power_on_hours.ToString());

                int raw_value_int_front_lamp_on_hours = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                float int_front_lamp_on_hours = (float)raw_value_int_front_lamp_on_hours;
                int_front_lamp_on_hours /= (float)10.0;
                SystemManager.Trace(" int_front_lamp_on_hours: " + raw_value_int_front_lamp_on_hours.ToString());

                int raw_value_int_rear_lamp_on_hours = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                float int_rear_lamp_on_hours = (float)raw_value_int_rear_lamp_on_hours;
                int_rear_lamp_on_hours /= (float)10.0;
                SystemManager.Trace(" int_rear_lamp_on_hours: " + raw_value_int_rear_lamp_on_hours.ToString());

                int first_scan_year = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_year: " + first_scan_year.ToString());

                int first_scan_month = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_month: " + first_scan_month.ToString());

                int first_scan_day = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_day: " + first_scan_day.ToString());

                int first_scan_hour = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_hour: " + first_scan_hour.ToString());

                int first_scan_minute = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_minute: " + first_scan_minute.ToString());

				int first_scan_second = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
                SystemManager.Trace(" first_scan_second: " + first_scan_second.ToString());

                int gmt_year = ExternalComm.GetMsgData(data, offset); 
                offset += sizeof(int);
				SystemManager.Trace( " gmt_year: " + gmt_year.ToString());

				int gmt_month = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " gmt_month: " + gmt_month.ToString());

				int gmt_day = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " gmt_day: " + gmt_day.ToString());

				int gmt_hour = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " gmt_hour: " + gmt_hour.ToString());

				int gmt_minute = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " gmt_minute: " + gmt_minute.ToString());

				int gmt_second = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " gmt_second: " + gmt_second.ToString());

				int local_year = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_year: " + local_year.ToString());

				int local_month = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_month: " + local_month.ToString());

				int local_day = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_day: " + local_day.ToString());

				int local_hour = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_hour: " + local_hour.ToString());

				int local_minute = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_minute: " + local_minute.ToString());

				int local_second = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " local_second: " + local_second.ToString());

				int image_address_enabled = ExternalComm.GetMsgData( data, offset ); 
				offset += sizeof(int);
				SystemManager.Trace( " ia_enabled: " + image_address_enabled.ToString());

				int image_address_size = ExternalComm.GetMsgData( data, offset );
				offset += sizeof(int);
				SystemManager.Trace( " last_ia_size: " + image_address_size.ToString());

				string image_address = "";
				// The address is read only when a size is given. It is big-endian UTF-16, so the
				// size is a byte count, twice the character count.
				if( 0 != image_address_size )
				{
					try 
					{
						image_address = System.Text.Encoding.BigEndianUnicode.GetString( data, offset, image_address_size );
						offset += iIMAGE_ADDRESS_STRING_SIZE_IN_BYTES;

						SystemManager.Trace( " image_address: " + image_address );
					}
					catch( Exception ex ) 
						{ SystemManager.Trace( ex.ToString() ); }
				}

				// Assign GMT clock time if the scanner sent a bogus value
				DateTime  gmtClock;     
				// DateTime throws on out-of-range parts such as month 0. Each of the three clocks
				// then falls back to the same fixed default instead.
				try
				{
					gmtClock = new DateTime( gmt_year, gmt_month, gmt_day, gmt_hour, gmt_minute, gmt_second);
				}
				catch
				{
					gmtClock = new DateTime( 2010, 01, 01, 01,01,01);
				}

                // Assign local clock time if the scanner sent a bogus value
				DateTime  localClock;     
				try
				{
					localClock = new DateTime( local_year, local_month, local_day, local_hour, local_minute, local_second);
				}
				catch
				{
					localClock = new DateTime( 2010, 01, 01, 01,01,01);
				}

                // Assign power-on first scan clock time if the scanner sent a bogus value
				DateTime  firstScanClock;     
				try
				{
                    firstScanClock = new DateTime(first_scan_year, first_scan_month, first_scan_day, first_scan_hour, first_scan_minute, first_scan_second); 
				}
				catch
				{
                    firstScanClock = new DateTime(2010, 01, 01, 01, 01, 01);
				}

				// Built only if no info popup is open. A response that arrives while one is shown
				// is decoded and dropped.
				if (m_informationPopUp == null)
				{
                    m_informationPopUp = new Log(m_controlParent, 0, true);
					m_informationPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
					try
					{
						// GMT, local and first-scan times all use the 24-hour HH format.
						string strFormat = "M/d/yyyy HH:mm:ss";
						string strGmtClock = gmtClock.ToString(strFormat);
						m_informationPopUp.AddInfo( ResourceString.LoadStr("INFO_GMT_CLOCK") + strGmtClock);
						strFormat = "M/d/yyyy HH:mm:ss";
						string strLocalClock = localClock.ToString(strFormat);
						m_informationPopUp.AddInfo(ResourceString.LoadStr("INFO_LOCAL_CLOCK") + strLocalClock);
						// Hour values use the format #######0.0, which always gives one decimal,
						// for example 1234.5 or 0.0.
						m_informationPopUp.AddInfo(ResourceString.LoadStr("POWER_ON_HOURS") + string.Format(ResourceString.LoadStr("METER_HOURS"), uint_power_on_hours.ToString("#######0.0"))); 
						m_informationPopUp.AddInfo(ResourceString.LoadStr("TRANSPORT_ON_HOURS") + string.Format(ResourceString.LoadStr("METER_HOURS"), uint_transport_on_hours.ToString("#######0.0"))); 
						m_informationPopUp.AddInfo(ResourceString.LoadStr("REAR_LAMPS_ON_HOURS") + string.Format(ResourceString.LoadStr("METER_HOURS"), int_rear_lamp_on_hours.ToString("#######0.0"))); 
						m_informationPopUp.AddInfo(ResourceString.LoadStr("FRONT_LAMPS_ON_HOURS") + string.Format(ResourceString.LoadStr("METER_HOURS"), int_front_lamp_on_hours.ToString("#######0.0"))); 
						string strFirstScanClock = firstScanClock.ToString(strFormat);
						m_informationPopUp.AddInfo(ResourceString.LoadStr("FIRST_SCAN_DATE") + strFirstScanClock);
						m_informationPopUp.AddInfo(ResourceString.LoadStr("TOTAL_SCANNED_DOCUMENTS") + total_documents_scanned.ToString());
						m_informationPopUp.AddInfo(ResourceString.LoadStr("SCANNER_SERIAL_NUMBER") + serial_number.ToString());
						m_informationPopUp.AddInfo(ResourceString.LoadStr("FIRMWARE_VERSION")+ firmware_version.Trim());

                        // Indexing details depend on the platform. The first branch reports
                        // address mode on or off, and only when a patch detection source is
                        // configured. The second branch applies only to PerfectPage scanners and
                        // trims the last address according to the job's indexing format.
                        if ((int)Settings.GetBlazePlatform() == (int)BlazePlatform.Blaze)
                        {
							if( (PatchDetectionSource.NoPatchDetection != Settings.PatchDetectionSource) && ( 1 == image_address_enabled) )
							{
								m_informationPopUp.AddInfo(ResourceString.LoadStr("IMAGE_ADDRESS_MODE") + ResourceString.LoadStr("ON"));
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_IMAGE_ADDRESS") + image_address);
							}
							else if(PatchDetectionSource.NoPatchDetection != Settings.PatchDetectionSource)
							{
								m_informationPopUp.AddInfo(ResourceString.LoadStr("IMAGE_ADDRESS_MODE") + ResourceString.LoadStr("OFF"));
							}
                        }
                        else if (Settings.GetBlazePlatform() == BlazePlatform.BlazeII && 
							     Settings.PerfectPageScanner())
                        {
							// The address is split on dots, and the branches below pick segments
							// by the number of parts. The untrimmed address is the fallback
							// whenever no rule matches.
							string sTrimmedImageAddress = image_address;
							string[] image_address_split_string = null;
							try
							{
								image_address_split_string = image_address.Split('.');
							}
							catch
							{
								sTrimmedImageAddress = image_address;
							}

							if(  IndexingFormat.None == JobSetup.IndexingFormat )
							{

								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_FORMAT") + ResourceString.LoadStr("INDEXING_FORMAT_NONE"));
							}
							else if (IndexingFormat.SinglePage == JobSetup.IndexingFormat)
							{
								// Single-page shows one segment: the first when there are one or
								// two parts, the second when there are three or more. For example,
								// "A.12.3" gives ".12", and "12" gives ".12".
								try
								{
									if( null == image_address_split_string )
									{
										sTrimmedImageAddress = image_address;
									}
									else if ((image_address_split_string.Length == 1) || ( image_address_split_string.Length == 2))
									{
										sTrimmedImageAddress = "." + image_address_split_string[0];
									}
									else if (image_address_split_string.Length > 2)
									{
										sTrimmedImageAddress = "." + image_address_split_string[1];
									}
								}
								catch
								{
								}

								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_VALUE") + sTrimmedImageAddress);
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_FORMAT") + ResourceString.LoadStr("INDEXING_FORMAT_SINGLE_PAGE"));
							}
							else if (IndexingFormat.MultiplePage == JobSetup.IndexingFormat)
							{
								// Shows two segments: parts 1 and 2 of a two-part address, or
								// parts 2 and 3 of a longer one. For example, "A.12.3" gives
								// ".12.3". A one-part address is shown unchanged.
								try
								{
									if( null == image_address_split_string )
									{
										sTrimmedImageAddress = image_address;
									}
									else if (image_address_split_string.Length == 2)
									{
										sTrimmedImageAddress = "." + image_address_split_string[0] + "." + image_address_split_string[1];
									}
									else if (image_address_split_string.Length > 2)
									{
										sTrimmedImageAddress = "." + image_address_split_string[1] + "." + image_address_split_string[2];
									}
								}
								catch
								{
								}
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_VALUE") + sTrimmedImageAddress);
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_FORMAT") + ResourceString.LoadStr("INDEXING_FORMAT_MULTIPLE_PAGES"));
							}
							else if (IndexingFormat.BatesStamp == JobSetup.IndexingFormat)
							{
								// The same trimming as the multiple-page format.
								try
								{
									if( null == image_address_split_string )
									{
										sTrimmedImageAddress = image_address;
									}
									else if (image_address_split_string.Length == 2)
									{
										sTrimmedImageAddress = "." + image_address_split_string[0] + "." + image_address_split_string[1];
									}
									else if (image_address_split_string.Length > 2)
									{
										sTrimmedImageAddress = "." + image_address_split_string[1] + "." + image_address_split_string[2];
									}
								}
								catch
								{
								}
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_VALUE") + sTrimmedImageAddress);
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_FORMAT") + ResourceString.LoadStr("INDEXING_FORMAT_BATES_STAMP"));
							}
							else if (IndexingFormat.ImageAddress == JobSetup.IndexingFormat)
							{
								// The image-address format shows the address untrimmed.
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_VALUE") + image_address);
								m_informationPopUp.AddInfo(ResourceString.LoadStr("LAST_INDEXING_FORMAT") + ResourceString.LoadStr("IMAGE_ADDRESS"));
							}
                        }

					}
					catch
					{
					}
					// Shown even if adding lines threw part-way, because the inner catch swallows
					// the exception. The popup then holds the lines added so far.
					m_informationPopUp.Show();
				}
			}
			catch
			{
				SystemManager.Trace("Error decoding ScannerLifeDataResponse message ");
			}
        }

		//---------------------------------------------------------------------
		public void PatchTestData( byte[] data )
		{
			// Patch data is forwarded only while a scanning screen exists. Otherwise it is
			// dropped.
			if( m_scanning != null )
			{
				m_scanning.UpdatePatchData( data );
			}
		}

        //---------------------------------------------------------------------
		public void UpdateIAData(byte[] data)
		{
			// m_imageAddressArea == null when not in IA Mode
			try
			{
				// Applied only in image-address mode, outside a diagnostic session, and while not
				// Idle. Otherwise the first failing reason in the order below is traced and the
				// data ignored.
				if( ( null != m_imageAddressArea ) && 
					( !Settings.DiagnosicSession ) && 
					( GetScannerState() != ScannerState.Idle ) )
				{
					// The size is at offset 8, and the big-endian UTF-16 text starts at offset 12.
					int offset = 8;
					int ImageAddress_size = ExternalComm.GetMsgData(data, offset);

					offset += sizeof(int);

					// Trims trailing zero pairs. Each pass tests the byte at offset+size and the
					// one before it, and if both are zero it drops the size by 2. For example,
					// size 8 with zeros at offset+8 and offset+7 becomes 6, and the test repeats
					// there. It stops at 0.
					for( ; ( 0 == data[offset + ImageAddress_size] ) &&
						   ( 0 == data[offset + ImageAddress_size - 1] ) &&
						   ( 0 != ImageAddress_size ); ImageAddress_size -= 2 ); 

					// The trimmed text becomes the stored next address, the same setting
					// DocumentInfo writes.
					Settings.NextImageAddress = System.Text.Encoding.BigEndianUnicode.GetString(data, offset, ImageAddress_size);
					SystemManager.Trace( "Redisplay IA Data :"  + Settings.NextImageAddress );

					// The batch count sits at fixed offset 72, independent of the address length.
					offset = 72;
					
					Settings.IABatchCount = (uint)ExternalComm.GetMsgData( data, offset );
					SystemManager.Trace( "Redisplay Batch Count :"  + Settings.IABatchCount  );
					
					// The address level comes from the stored setting last written by
					// DocumentInfo.
					m_imageAddressArea.UpdateIAFields( Settings.NextImageAddress, Settings.IABatchCount, Settings.NextImageAddressLevel,0,false);
				}
				else if( m_imageAddressArea == null )
				{
					SystemManager.Trace( "Ignoring UpdateIAData : m_imageAddressArea == null" );
				}
				else if( GetScannerState() == ScannerState.Idle )
				{
					SystemManager.Trace( "Ignoring UpdateIAData : ScannerState() == ScannerState.Idle" );
				}
				else if( Settings.DiagnosicSession )
				{
					SystemManager.Trace( "Ignoring UpdateIAData : Settings.DiagnosicSession == true" );
				}

			}
			catch
			{
				// Any exception, including an index past the end of data, is traced and the update
				// dropped.
				SystemManager.Trace( "Caught exception in UpdateIAData" );
			}
		}

        //---------------------------------------------------------------------
		public void DocumentInfo(byte[] data)
		{
			// The count is at 8, jam at 12 and multifeed at 16. The offset then jumps 84 to a time
			// value at 100, and 8 more to the patch flag at 108.
			int offset = 8;
			int iDocumentCount	= ExternalComm.GetMsgData( data, offset );

			offset += sizeof(int);
			int iJam			= ExternalComm.GetMsgData( data, offset );

			offset += sizeof(int);
			int iMultifeed		= ExternalComm.GetMsgData( data, offset );

			offset += 84;
			int iTimeInMS       = ExternalComm.GetMsgData( data,offset);

			offset += 8;
			int iPatch       	= ExternalComm.GetMsgData( data,offset);

			Settings.DocumentCount = (uint)iDocumentCount;

			SystemManager.Trace( string.Format( "DocInfo : Doc ID({0}) Jam Detected({1}) Multifeed Detected({2}) Patch Detected({3})",iDocumentCount, iJam, iMultifeed, iPatch ) );

			// Supress the increment of the user counter if Multipfeed 
			// and we are in multifeed preview mode. 
			if( Settings.UserCounterEnabled )
			{
				// The user counter is not incremented for a multifeed sheet while the preview is
				// up, nor for count-only, calibration, print-test or patch-test jobs. For the
				// multifeed case, RescanNotification increments it once the multifeed is accepted.
				if( ( m_multifeedpreview != null ) &&
					( 1 == iMultifeed ))
				{
					SystemManager.Trace("Skip increment of user counter.  Multifeed in multifeed preview mode");
				}
				else if(( JobSetup.CountOnlyMode ) || 
					    ( JobSetup.Calibration != CalibrationType.NoCalibration ) || 
					    (JobSetup.PrintTestEnabled) || 
					    (PatchTestType.None != JobSetup.PatchTest))
				{
					SystemManager.Trace("Skip increment of user counter.  Diagnostic detected");
				}
				else
				{
					Settings.IncrementUserCounter();
				}
			}
					
			// Indexing fields are read only for non-diagnostic jobs with an indexing format, all
			// at fixed offsets. The address size is at 120 with text at 124, the next-address size
			// at 184 with text at 188, the level at 248, the next level at 252, the batch count at
			// 256 and the patch type at 260.
			if ((IndexingFormat.None != JobSetup.IndexingFormat ) && 
				(!JobSetup.DiagnosticJob) )
			{
				SystemManager.Trace( ">>> DocInfo : IA Info");

				offset = 120;

				uint iIaSizeBytes	= (uint)ExternalComm.GetMsgData( data, offset );
				offset += sizeof(int);
				// The same trailing-zero trim as in UpdateIAData, stepping down 2 bytes per UTF-16
				// character and stopping at 0.
				for( ; ( iIaSizeBytes > 0 ) &&
					   ( 0 == data[offset + iIaSizeBytes] ) && 
					   ( 0 == data[offset + iIaSizeBytes-1] ); iIaSizeBytes -= 2 ); 

				string image_address = System.Text.Encoding.BigEndianUnicode.GetString( data, offset, (int) iIaSizeBytes);

				SystemManager.Trace( "Image Address = " + image_address );


				offset = 184;

				uint iNextIaSizeBytes	= (uint)ExternalComm.GetMsgData( data, offset );
				offset += sizeof(int);
				for( ; ( iNextIaSizeBytes > 0 ) &&
					   ( 0 == data[offset + iNextIaSizeBytes] ) && 
					   ( 0 == data[offset + iNextIaSizeBytes-1] ); iNextIaSizeBytes -= 2 ); 

				string next_image_address = System.Text.Encoding.BigEndianUnicode.GetString( data, offset, ( int ) iNextIaSizeBytes );

				SystemManager.Trace( "Next Image Address = " + next_image_address );


				offset = 248;

				uint image_address_level	= (uint)ExternalComm.GetMsgData( data, offset );

				SystemManager.Trace( "Level = " + image_address_level );

				offset = 252;

				uint next_image_address_level	= (uint)ExternalComm.GetMsgData( data, offset );

				SystemManager.Trace( "Next Level = " + next_image_address_level );

				offset = 256;

				uint batch_count	= (uint)ExternalComm.GetMsgData( data, offset );

				SystemManager.Trace( "Batch Count = " + batch_count );

				offset = 260;

				uint patch_type	= (uint)ExternalComm.GetMsgData( data, offset );

				SystemManager.Trace( "Patch Type = " + patch_type );

				SystemManager.Trace( "<<< DocInfo : IA Info");

				// Only the next address, its level and the batch count are kept. They feed the
				// image-address area and the later UpdateIAData calls.
				Settings.NextImageAddress = next_image_address;
				Settings.NextImageAddressLevel = (uint)next_image_address_level;
				Settings.IABatchCount = (uint)batch_count;


				// The area is refreshed only outside diagnostic sessions.
				if( (null !=	m_imageAddressArea ) && 
					( !Settings.DiagnosicSession ) )
				{
					m_imageAddressArea.UpdateIAFields(next_image_address, batch_count, next_image_address_level,0,false);
				}
			}
					

			// Update the Counter
			if( ( Settings.CounterType.DocumentCounter == Settings.Counter ) ||
				( Settings.DiagnosicSession ) )
			{
				// Diagnostic sessions always show the raw document count. Otherwise the selected
				// counter type picks document, batch or user count.
				CountArea.SetCount( (uint)iDocumentCount );
			}
			else if( Settings.CounterType.BatchCounter == Settings.Counter )
			{
				CountArea.SetCount( Settings.IABatchCount );
			}
			else
			{
                CountArea.SetCount(Settings.UserCount);
			}

			// The patch alarm plays only when the job enables it.
			if( ( 1 == iPatch ) && ( true == JobSetup.PlayPatchAlarm ) )
			{
				Settings.PlayEvent(Settings.ToneEvent.PatchDetected);
			}

			// Clears selections on the ready screen, and on the scanning screen only outside
			// patch-test modes.
			if( null != m_scanenabled )
			{
				m_scanenabled.ClearSelectedItems();
			}

			if( ( null != m_scanning ) && 
				 ( ScannerMode.None == this.m_scannerMode ) 
				 )
			{
				m_scanning.ClearSelectedItems();
			}

			// The four toggle flags are reset after every document.
			Settings.ToggleMaxDocumentLengthState = false;
			Settings.TogglePrinterState = false;
			Settings.ToggleMultifeedState = false;
			Settings.TogglePatchState = false;

		}

        //---------------------------------------------------------------------
		public void RescanNotification(byte[] data)
		{
			SystemManager.Trace( "RescanNotification : "  + ExternalComm.GetMsgData( data, 8 ) );

			if( Settings.UserCounterEnabled ) 
			{
				// The warning code is at offset 8, and 0 means the multifeed was accepted. The
				// user count is then incremented, and it is displayed only if the user counter is
				// the selected one.
				int multifeed_warning_code = ExternalComm.GetMsgData( data, 8 );
				if ( multifeed_warning_code == 0) 
				{
					SystemManager.Trace( "Multifeed accepted, Incrementing User Counter" );
                    Settings.IncrementUserCounter();
					if( Settings.CounterType.UserCounter == Settings.Counter )
					{
                        CountArea.SetCount(Settings.UserCount);
					} 
				}
			}
		}

		//---------------------------------------------------------------------
		public void UpdateScannerState( ScannerState state )
		{
			SystemManager.Trace( "UpdateScannerState(" + state + ")" );
			//Ignore Scanner State updates when download complete pop-up is shown
			if (m_bDownloadCompleted)
			{
				SystemManager.Trace( "In OCP download complete state : ignore state change" );
				return;
			}
			switch( state )
			{
			case ScannerState.Init:
				// A repeated Init while already in Init stops the start-up timeout and redraws the
				// init text with a trailing dot. An Init in any other state is ignored.
				if( ScannerState.Init == GetScannerState() )
				{
					if( null != m_timer && m_timer.Enabled )
					{
						m_timer.Enabled = false;
						m_timer.Tick -= new EventHandler( this.TimerEventProcessor );
					}
					SetScannerState(ScannerState.Init);
					string initializingString = ResourceString.LoadStr( "INIT_MESSAGE_1" );
					UpdateInitScreenAndText( initializingString + "." );
				}
				break;

			case ScannerState.Idle:
			// CriticalError is handled exactly like Idle and also sets the state to Idle.
			case ScannerState.CriticalError:

				// This is the first Idle after start-up. It plays the ready tone and requests the
				// download-type and overrides parameter files with a 100 ms pause between them. It
				// then replaces the init screen with the idle screen and shows the count area.
				if (ScannerState.Init == m_scannerState)
				{
					if( null != m_timer && m_timer.Enabled )
					{
						m_timer.Enabled = false;
						m_timer.Tick -= new EventHandler( this.TimerEventProcessor );
					}
					Settings.PlayEvent(Settings.ToneEvent.Initilized);

					MessageMgr.SendMessage( new InternalMsg( ScannerMessage.FileUploadCmd, OCPClient.SCB, (int)ParameterFileType.ScbOverrides ) );
					Thread.Sleep(100); // Ensure that communication to the OCP of scanner config is complete
					MessageMgr.SendMessage( new InternalMsg( ScannerMessage.FileUploadCmd, OCPClient.IPB, (int)ParameterFileType.IpcOverrides ) );

					ClearInitScreen();
					// The state must be Idle before UiScanIdleShow, which builds nothing
					// otherwise.
					m_scannerState = ScannerState.Idle;

					UiScanIdleShow( true );
					CountArea.Show( true );
				}
				else
				{
					m_scannerState = ScannerState.Idle;

					if( Settings.DiagnosicSession )
					{
						UiDiagnosticsShow(true);
					}
					else
					{
						UiScanIdleShow( true );
					}
				}

				// Every Idle or CriticalError report requests fresh performance meter data from
				// the IPB.
				MessageMgr.SendMessage( new InternalMsg( ScannerMessage.GetPerformanceMeterReq, OCPClient.IPB ) );
				break;
			case ScannerState.WaitForStart:
				// Check to see if we are transitioning from a Patch detected state 
				// without a pre-scan command.  i.e. PrintTest Response patch detection
				if( ScannerState.Scanning == m_scannerState )
				{
					// When coming from Scanning in a patch-test mode, the patch image is taken
					// from the scanning screen so it can pass to the ready screen.
					if( ( ScannerMode.PatchTest == m_scannerMode ) || 
						( ScannerMode.PatchReaderTest == m_scannerMode ) )
					{
						// Bring the previous bmp over, if scanning screen shown
						if( m_scanning != null )
						{
							// Skip this step since Blaze II does not support it
							if( Settings.GetBlazePlatform() != BlazePlatform.BlazeII )
							{
								m_patchTestBmp = m_scanning.GetPatchBmp();
							}
						}
					}
				}

				// Count-area text is cleared when leaving Idle.
				if( ScannerState.Idle == m_scannerState )
				{
					CountArea.ClearText();
				}

				// The state is stored before UiScanEnabledShow, which builds only in WaitForStart
				// or Calibration.
				m_scannerState = state;

                // In count-only mode, diagnostics is closed explicitly, because UiScanEnabledShow
                // closes it only when it builds a new ready screen.
                if (Settings.SCBCountOnlyMode)
				{
					UiDiagnosticsShow(false);
				}

				UiScanEnabledShow(true);

				// Gen 1 (Blaze I) specific to clean patch image, preserving this behaviour 
				// while not actively supporting it.
				if( ( Settings.GetBlazePlatform() == BlazePlatform.Blaze ) && 
					( m_scanenabled != null ) && ( m_patchTestBmp != null ) )
				{
					// Pass image if it exists
					m_scanenabled.SetPatchBmp( m_patchTestBmp );	
				}

				break;
			case ScannerState.Scanning:
				// A repeated Scanning report is ignored.
				if( m_scannerState != ScannerState.Scanning )
				{
					// Records whether a patch image was taken from the ready screen in a
					// patch-test mode, so that only such an image is handed to the new scanning
					// screen.
					bool setPatch = false;
					// Bring the previous bmp over, if scanning screen shown
					if( ( m_scanenabled != null ) && ( m_patchTestBmp != null ) )
					{
						if (( ScannerMode.PatchTest == m_scannerMode ) || 
							( ScannerMode.PatchReaderTest == m_scannerMode ))
						{
							m_patchTestBmp = m_scanenabled.GetPatchBmp();
							setPatch = true;
						}
					}

					// Cleared on entering scanning from Idle or WaitForStart.
					if(( ScannerState.Idle == m_scannerState ) ||
					    (ScannerState.WaitForStart == m_scannerState ))
					{
						CountArea.ClearText();
					}

					// The state is set first, because UiScanningShow builds only in Scanning or
					// Calibration.
					m_scannerState = ScannerState.Scanning;
					UiScanningShow(true);

					if( ( null != m_scanning) &&
						( setPatch ) &&  
						( null != m_patchTestBmp ) )
					{
						m_scanning.SetPatchBmp( m_patchTestBmp );
					}
				}
				break;
			// Entering power save only removes the countdown popup. The state is not changed here.
			case ScannerState.EnergyStar:
				CleanupCountDownPopup();
				break;
			case ScannerState.Calibration:
					// Calibration uses the ready screen, which accepts the Calibration state.
					SetScannerState( ScannerState.Calibration );
					UiScanEnabledShow(true);
				break;
			}
		}

        //---------------------------------------------------------------------
        public void CleanupCountDownPopup()
        {
            // The same teardown as the cancel path of EnergyStarCountDown, but it leaves the
            // form's Enabled state and the screens untouched.
            if (m_countDownPopUp != null)
            {
                m_countDownPopUp.Hide();
                m_countDownPopUp.Close();
                m_countDownPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
				m_countDownPopUp.Dispose();
                m_countDownPopUp = null;
            }
        }

        //---------------------------------------------------------------------
        private void TouchscreenEventProcessor(object myObject, EventArgs myEventArgs)
        {
            // One-shot: the timer is stopped and this handler detached before calibration, so
            // ShowInitScreen can reuse the timer for the start-up timeout.
            m_timer.Enabled = false;
            m_timer.Tick -= new EventHandler(TouchscreenEventProcessor);

            ClearInitScreen();

			TouchCalHandler touchCal = new TouchCalHandler();
			touchCal.Run();

			ShowInitScreen();
        }

		//---------------------------------------------------------------------
		private void TimerEventProcessor(object myObject, EventArgs myEventArgs)
		{
			// Fires once after 120000 ms without a repeated Init or Idle report. It detaches itself and
			// leaves the failure message up until a later Idle report replaces the init screen.
			if( null != m_timer )
			{
				m_timer.Enabled = false;
				m_timer.Tick -= new EventHandler( this.TimerEventProcessor );
			}
	       
			UpdateInitScreenAndText( ResourceString.LoadStr( "INIT_FAILED_MSG" ) );
			Settings.PlayEvent(Settings.ToneEvent.Error);
		}
        #endregion

		#region Init Methods
		//-------------------------------------
		// Method to clear the init page
		//-------------------------------------
		private void ClearInitScreen()
		{
			// Clean up m_picturebox if it's open
			if( m_picturebox != null)
			{
				// The old image is disposed together with the box. A fresh 320 by 240 box is then
				// filled with the dark background, which covers the splash.
				if( m_picturebox.Image != null)
				{
					m_picturebox.Image.Dispose();
					m_picturebox.Image = null;
				}
				m_picturebox.Dispose();
				m_picturebox = null;
			}

			// Refresh the local resources
            m_picturebox = new PictureBox();
            m_picturebox.Left = 0;
            m_picturebox.Top = 0;
            m_picturebox.Height = 240;
            m_picturebox.Width = 320;
            m_picturebox.Parent = m_controlParent;

			//To make the init screen background dark.
            m_picturebox.Image = new Bitmap(m_picturebox.Width, m_picturebox.Height);
			using (Graphics graphics = Graphics.FromImage(m_picturebox.Image))
			{
				using (Brush brush = new SolidBrush(Utils.colorMID_BACKGROUND_DARK))
				{
					graphics.FillRectangle(
						brush,
						0,
						0,
						320,
						240);
				}
			}
            this.Update();
		}

        //-------------------------------------
        // Method to clear draw Message on the init page
        //-------------------------------------
        private void UpdateInitScreenAndText( string a_string )
        {
            // Clean up m_picturebox if it's open
            if( m_picturebox != null)
            {
				// Each call builds a new box, loads the model graphic and draws the message into
				// its image.
				if( m_picturebox.Image != null)
				{
					m_picturebox.Image.Dispose();
					m_picturebox.Image = null;
				}
				m_picturebox.Dispose();
				m_picturebox = null;
            }

            // Refresh the local resources
            m_picturebox = new PictureBox();
            m_picturebox.Left = 0;
            m_picturebox.Top = 0;
            m_picturebox.Height = 240;
            m_picturebox.Width = 320;
            m_picturebox.Parent = m_controlParent;
            switch (Settings.ScannerModel)
            {
                case BlazeModel.i5100:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5100.png" ); 
                    break;
                case BlazeModel.i5200:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5200.png" );
                    break;
                case BlazeModel.i5600:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5600.png" );
                    break;
                case BlazeModel.vrs5100:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5100V.png" ); 
                    break;
                case BlazeModel.vrs5200:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5200V.png" );
                    break;
                case BlazeModel.vrs5600:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5600V.png" );
                    break;
                case BlazeModel.i5800:
                    m_picturebox.Image = Utils.GetGraphic( "General.Init_5800.png" );
                    break;
                default:
                    // Models without their own graphic are chosen by the lowest bit of the model
                    // value: odd values get the V graphic, even values the plain one.
                    if (((int)Settings.ScannerModel & 1) == 1)
                    {
                        m_picturebox.Image = Utils.GetGraphic( "General.Init_5000V.png" ); 
                    }
                    else
                    {
                        m_picturebox.Image = Utils.GetGraphic( "General.Init_5000.png" );
                    }
                    break;
            }
            
            // Brought in front of the parent's other children so the splash and its text are
            // visible.
            m_picturebox.BringToFront();

			using (Graphics graphics = Graphics.FromImage(m_picturebox.Image))
			{
				using (Font font = Utils.CreateFont(12))
				{
					using (Brush brush = new SolidBrush(Utils.colorSplash_TEXT))
					{
						using (StringFormat stringFormat = new StringFormat())
						{
							// Display Text
							SizeF textSize = graphics.MeasureString(
								a_string,
								font);

							// The text box starts at y = 240/2 + 60 = 180. It is 310 wide with a
							// 5-pixel margin on each side and three text lines tall, and NoClip
							// lets longer text run past it.
							RectangleF rectangle = new RectangleF(
								5,
								((m_picturebox.Height / 2) + 60),
								m_picturebox.Width - 10,
								textSize.Height * 3);

							stringFormat.Alignment		= StringAlignment.Center;
							stringFormat.LineAlignment	= StringAlignment.Near;
							stringFormat.FormatFlags	= StringFormatFlags.NoClip;
							graphics.DrawString(
								a_string,
								font,
								brush,
								rectangle,
								stringFormat);
						}
					}
				}
			}
            this.Update();
        }
		//-------------------------------------
		// Method to clear the count area text
		//-------------------------------------
		public void ClearCountAreaText()
		{
			CountArea.ClearText();
		}
		#endregion

		#region Status Bar Methods
		//-------------------------------------
		// Method to clear an event from Ready to scan or Loaded to scan
		//-------------------------------------
		public void ClearEvent( byte[] a_data )
		{
			// The event code is at offset 8, two ints in.
			EventCode eventcode				= (EventCode)ExternalComm.GetMsgData( a_data, sizeof(int) * 2 );	    
			SystemManager.Trace("ClearEvent(" + (int)eventcode + ")" );

			// Only the event currently displayed is cleared. Clearing an older code leaves a newer
			// message in place.
			if( Settings.MessageCode == eventcode )
            {
                Settings.ClearEventCode();
                CountArea.ClearEvent(eventcode);
            }
        }

        //---------------------------------------------------------------------
        public void EventCmdWithText(byte[] data)
        {
            // Layout from offset 8: year, month, day, hour, minute and second at 8 to 28, the
            // event code at 32, the text size at 36, the text at 40 in a fixed 128-byte field, and
            // the severity at 168.
            int offset = sizeof(int) * 2;

			// Get the time date which is passed as part of the message
			// Endian conversion not required since we dooing the byte swapping ourselves
			uint year = BitConverter.ToUInt32( data, offset );
			// The date fields are in network byte order. NetworkToHostOrder swaps them on a
			// little-endian host.
			year = (uint)IPAddress.NetworkToHostOrder((int)year);
			offset += 4;
			uint month = BitConverter.ToUInt32( data, offset );
			month = (uint)IPAddress.NetworkToHostOrder((int)month);
			offset += 4;
			uint day = BitConverter.ToUInt32( data, offset );
			day = (uint)IPAddress.NetworkToHostOrder((int)day);
			offset += 4;
			uint hour = BitConverter.ToUInt32( data, offset );
			hour = (uint)IPAddress.NetworkToHostOrder((int)hour);
			offset += 4;
			uint minute = BitConverter.ToUInt32( data, offset );
			minute = (uint)IPAddress.NetworkToHostOrder((int)minute);
			offset += 4;
			uint second = BitConverter.ToUInt32( data, offset );
			second = (uint)IPAddress.NetworkToHostOrder((int)second);
			offset += 4;


			// Get the event code
			EventCode eventcode = (EventCode)ExternalComm.GetMsgData( data, offset );	    
			offset += sizeof(int);

			//Get the string size
			uint stringsize		= BitConverter.ToUInt32( data, offset );
			stringsize			=  (uint)IPAddress.NetworkToHostOrder((int)stringsize);
			// Sizes over 128 are capped; for example, 200 reads 128 bytes, which is 64 UTF-16
			// characters. The next field always starts 128 bytes on, whatever the size.
			if (stringsize > iOCP_MESSAGE_STRING_SIZE_IN_BYTES)
			{
				stringsize = iOCP_MESSAGE_STRING_SIZE_IN_BYTES;

			}
			offset += sizeof(int);

			//Get the alert string
			string text = System.Text.Encoding.BigEndianUnicode.GetString( data, offset, (int)stringsize );
			offset += iOCP_MESSAGE_STRING_SIZE_IN_BYTES;

			Severity	m_messageseverity	= (Severity)(int)BitConverter.ToUInt32( data, offset );
			m_messageseverity		= (Severity)IPAddress.NetworkToHostOrder((int)m_messageseverity);
			offset += sizeof(int);

			DateTime dt					= new DateTime((int)year, (int)month, (int)day, (int)hour, (int)minute, (int)second);

			// Calculate the date and time strings
			string sFormat1				= "M/d/yyyy";
	        string sDate				= dt.ToString(sFormat1);
			// HH is a 24-hour clock.
			string sFormat2				= "HH:mm:ss";
	        string sTime				= dt.ToString(sFormat2);

			eventcode.ToString();
			
			// An undefined severity is dropped before the event is logged or shown.
			if( Severity.UNDEFINED == m_messageseverity )
			{
				SystemManager.Trace( "Received unsupported event severity : " + m_messageseverity);
				return;
			}

			if( null != m_messagelog )
			{
				m_messagelog.AddEvent(sDate, sTime, (int)eventcode, text);
			}

			try 
			{
				SystemManager.Trace( string.Format( "Event({0}) Severity({1}) Description : {2}", (int)eventcode, m_messageseverity, text ) );
			}
			catch( Exception ex ) 
			{
				SystemManager.Trace( ex.ToString() );
			}

			if (Severity.ES_CRITICAL == m_messageseverity)
			{
				// An error always replaces the current message, sets the critical error state and
				// plays the error tone.
				Settings.CriticalErrorState		= true;
				Settings.CriticalErrorMsgText	= text;
	
				Settings.MessageCode			= eventcode;
				Settings.MessageText			= text;
				Settings.MessageSeverity		= m_messageseverity;

				Settings.PlayEvent(Settings.ToneEvent.Error);

			}
			else if( ( (int)Settings.MessageSeverity >= (int)m_messageseverity ) ||
					 ( (int)eventcode == (int)EventCode.SCB_INTERLOCK_OPEN ) ||
					 ( (int)eventcode == (int)EventCode.SCB_INTERLOCK_CLOSED ) )
			{
				// A non-error replaces the current message only if its severity value is not above
				// the current one, or if it is an interlock open or closed event. The tone depends
				// on the code: multifeed and length codes, jam codes, or a warning tone for
				// severities from WARNING to ENDBATCH.
				Settings.MessageCode			= eventcode;
				Settings.MessageText			= text;
				Settings.MessageSeverity		= m_messageseverity;

				if (((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_INFO_ERR) ||
					((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_STOP_ERR) ||
					((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_END_JOB_ERR) ||
					((int)eventcode == (int)EventCode.SCB_LENGTH_STOP_ERROR) ||
					((int)eventcode == (int)EventCode.SCB_LENGTH_END_JOB_ERROR) ||
					((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_END_JOB_LPP_ERR) ||
					((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_END_JOB_GI_ERR) ||
					((int)eventcode == (int)EventCode.SCB_UDDS_MULTIFEED_STOP_LPP_ERR))
				{
					Settings.PlayEvent(Settings.ToneEvent.MultiFeed);
				}
				else if( ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_DISABLE ) ||
						 ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_DISABLE ) ||
						 ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_DISABLE ) ||
						 ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_PAUSE ) ||
						 ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_PAUSE ) ||
						 ( (int)eventcode == (int)EventCode.SCB_DOCUMENT_JAM_AT_FEEDER_PAUSE ) )
				{
					Settings.PlayEvent(Settings.ToneEvent.Jam);
				}
				else if(((int)m_messageseverity >= (int)Severity.ES_STOP_IMMEDIATE) && ((int)m_messageseverity <= (int)Severity.ES_STOP_CPP_CI))
				{
					Settings.PlayEvent(Settings.ToneEvent.Warning);
				}

			}
			// The count area shows every accepted event, even one that did not replace the current
			// message.
			CountArea.DisplayLastEvent(eventcode);
        }


		//---------------------------------------------------------------------
		public void PaperStatusNotification( byte[] a_data )
		{
			// The tray status is at offset 8 and is stored before the count area is updated.
			Settings.PaperInTray		= (PaperInTrayStatus)ExternalComm.GetMsgData( a_data, sizeof(int) * 2 );	

			SystemManager.Trace( "Paper Tray Status - "+ Settings.PaperInTray);
			
			CountArea.SetPaperStatus(Settings.PaperInTray);
		}
		#endregion
		public ScannerState GetScannerState()
		{
			return m_scannerState;
		}
		/// <summary>
		/// Changes the state without building or hiding any screen. Callers show the matching
		/// screen themselves after this call.
		/// </summary>
		public void SetScannerState( ScannerState a_ScannerState )
		{
			m_scannerState = a_ScannerState;
		}

        public void SetScannerMode( ScannerMode a_ScannerMode )
        {
            m_scannerMode = a_ScannerMode;
        }

        public System.Windows.Forms.Control ControlParent 
        {
            get { return m_controlParent; }
        }
	}
}
