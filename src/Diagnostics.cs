/*
 * Builds and runs the diagnostics menu shown below the count area. Each list entry carries a
 * ButtonID in its ScanSetting. OnClickItem turns the chosen entry into a scanner message, a
 * confirmation pop-up or a meter request. Touch-screen calibration and alterations first open a
 * PopUpYesNo, and its answer comes back through OnClickButton, which reads m_lastbuttonclicked to
 * know which question was answered. Meter requests record their requester in m_meterrequester, so
 * the reply passed to PerformanceMeterData opens the matching screen. CleanupScreens closes any
 * open pop-up before another opens, so at most one is alive at a time.
 */
using System;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvteTo
{
    /// <summary>
    /// Owns the scroll list, button area, item group and any pop-ups it opens; Dispose must be
    /// called to unhook their events and release them.
    /// </summary>
    class Diagnostics : IDisposable
    {
        //Member variables
        private ButtonEventArgs.ButtonEventHandler m_buttonHandler;
        /// <summary>
        /// Kept so the meter history and meter management screens, created later in
        /// PerformanceMeterData, are placed on the same parent as the menu.
        /// </summary>
        private Control m_controlParent;
        private int         m_iOffset;
        private PictureBox  m_Background;
        private ItemScroll  m_itemscroll;
        private Groups      m_groups;
        private ButtonArea  m_buttonarea;
        private TouchCalHandler  m_touchcalhandler;
        /// <summary>
        /// The pop-up fields are null while nothing is open; CleanupScreens sets them back to null
        /// after disposing them, and the next request creates a fresh instance.
        /// </summary>
        private MeterHistory     m_meterhistory       = null;
        private PopUpMeterManagement m_metermanagement   = null;
        private PopUpAlterations     m_alterations       = null;
        private PopUpYesNo       m_popupyesno       = null;
        /// <summary>
        /// Which entry asked for the last performance meter data, as an int ButtonID: 12
        /// (ScanHistory) or 13 (MeterManagement). The initial 0 equals PrintTest and matches
        /// neither, so data arriving before any request is ignored.
        /// </summary>
        private int              m_meterrequester    = 0;

        /// <summary>
        /// The entry last picked in the list, read by OnClickButton to know which confirmation a
        /// Yes answers; MaxButtons means nothing has been picked yet, so a Yes at that point does
        /// nothing.
        /// </summary>
        private ButtonID m_lastbuttonclicked = ButtonID.MaxButtons;

        /// <summary>
        /// Values travel as long in Items.ScanSetting and as int in m_meterrequester; they run from
        /// PrintTest 0 to Alterations 14, and MaxButtons 15 is used only as the "nothing chosen"
        /// marker.
        /// </summary>
        private enum ButtonID
        {
            PrintTest,    
            SelfTest,     
            CountOnlyMode,
            CountOnlyModeMultifeed,
            CountOnlySimpleSorting,
            CountOnlyBarcodeSorting,
            CountOnlyPatchSorting,
            PatchTest,
                        
            PatchTestIA,
            
            UDDSCalibration,
            ImageCalibration,
            TouchScreenCalibraion,
            ScanHistory,
            MeterManagement,
            Alterations,
        
            MaxButtons    

        }



        /// <summary>
        /// Standard dispose pattern; SuppressFinalize stops a finalizer from running the cleanup a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Each child's handler is removed before the child is disposed, so no late event calls
        /// back into this instance; CleanupScreens then closes any pop-ups. Exceptions are
        /// swallowed, and a false argument releases nothing.
        /// </summary>
        protected virtual void Dispose(bool a_blDisposing)
        {
            if (a_blDisposing == true)
            {
                try
                {
                    if( m_itemscroll != null )
                    {
                        // Removing a newly created delegate works because delegates compare equal
                        // by target and method, so this removes the handler added in the
                        // constructor.
                        m_itemscroll.Click -= new EventHandler( OnClickItem );
                        m_itemscroll.Dispose();
                        m_itemscroll = null;
                    }

                    if ( m_buttonarea != null )
                    {
                        m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler( OnClickButton );
                        m_buttonarea.Dispose();
                        m_buttonarea = null;
                    }

                    if( m_groups != null )
                    {
                        m_groups.Dispose();
                        m_groups = null;
                    }

                    if( m_Background != null )
                    {
                        Image imageBackground = m_Background.Image;
                        m_Background.Image = null;
                        if( imageBackground != null )
                        {
                            imageBackground.Dispose();
                        }
                        m_Background.Dispose();
                        m_Background = null;
                    }
                    
                    CleanupScreens();
                }
                catch
                {
                }
    
            }
        }

        /// <summary>
        /// Custom accessors keep the subscribers in m_buttonHandler. OnClickButton raises it only
        /// when the operator leaves diagnostics, with Button ExitDiagnostics.
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler Click
        {
            add
            {
                m_buttonHandler += value;
            }
            remove
            {
                m_buttonHandler -= value;
            }
        }
        
        #region Construction
        /// <summary>
        /// The whole screen is built between SuspendLayout and ResumeLayout, so the parent lays out
        /// once; a_iOffset only reaches the ButtonArea.
        /// </summary>
        public Diagnostics( Control a_controlParent, int a_iOffset )
        {
            a_controlParent.SuspendLayout();

            m_controlParent = a_controlParent;
            
            m_iOffset = a_iOffset;

            // Always true for a new instance. The picture spans the full 320-pixel width and the
            // height left below the count area; for example, a count area 40 pixels high gives a
            // 320 x 200 bitmap.
            if( m_Background == null )
            {
                m_Background = new PictureBox();
                m_Background.Left = 0;
                m_Background.Top = CountArea.CountAreaHeight();
                m_Background.Width = 320; 
                m_Background.Height = 240 - CountArea.CountAreaHeight();

                m_Background.Image =  new Bitmap( m_Background.Width,
                                        m_Background.Height ); 
                // The using blocks dispose both the brush and the Graphics once the bitmap is
                // painted in the mid background colour.
                using ( SolidBrush brushBackground = new SolidBrush(Utils.colorMID_BACKGROUND) )
                using ( Graphics g = Graphics.FromImage( m_Background.Image ) )
                {
                    g.FillRectangle(brushBackground, 0, 0, m_Background.Width, m_Background.Height );
                }

            }
                                                                           
            // The list starts at the bottom of the count area and shows up to Utils.MaxItemButtons
            // entries at a time.
            m_itemscroll = new ItemScroll( a_controlParent, 
                                           CountArea.CountAreaHeight(), 
                                           43, 
                                           Utils.MaxItemButtons, 
                                           ItemScroll.ItemStyle.Scanning, true );
            m_itemscroll.Click += new EventHandler( OnClickItem );

            m_buttonarea = new ButtonArea( a_controlParent, ButtonArea.ButtonAreaStyle.Diagnostics, a_iOffset );

            // SYS-275158 . "Select to exit" button appears on diagnostic screen.
            // - Added a new button area for diagnostic button area is subscribing only OCP button area
            //   This event is responsible for button area button clickevent
            // - Earlier the ocp button area click subscribing same button clickevent.
			// - While subscribing the ocp button area clickevent, 
            //   check whether the button area is null or dispose to prevent the multi clickevent
            //   Since Blaze always calling for this disposal and allocation, checking is needed
            m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);

            // CreateButtons replaces m_groups, so it must run before SetItems hands the group to
            // the list.
            CreateButtons();
            m_itemscroll.SetItems( m_groups );
        
            // The counters are hidden and the state text replaced for as long as the diagnostics
            // menu is up.
            CountArea.HideCounterGraphics(true);
            CountArea.SetStateText(ResourceString.LoadStr("DIAGNOSTICS"));

            a_controlParent.ResumeLayout();
            // Set last, once the screen is built; OnClickButton clears it when the operator exits.
            Settings.DiagnosicSession = true;
        }
        #endregion
        
        #region Destruction
        #endregion

        #region Events

        /// <summary>
        /// Event occurs when MeterManagement/MeterHistory Data Arrives. 
        /// </summary>
        public void PerformanceMeterData(byte[] data)
        {
            // Both screens use the same reply, so the requester recorded in OnClickItem picks
            // which one shows it; any other value drops the data. A screen is created on the first
            // reply and reused for later ones until CleanupScreens disposes it.
            if ( m_meterrequester == (int)Diagnostics.ButtonID.ScanHistory )
            {
                if ( m_meterhistory == null )
                {
                    m_meterhistory = new MeterHistory( m_controlParent, 0 );                  
                }
             
                m_meterhistory.SetMeterData( data );                	
                m_meterhistory.Show();
            }
            else if ( m_meterrequester == (int)Diagnostics.ButtonID.MeterManagement )
            {
                if ( m_metermanagement == null )
                {
                    m_metermanagement = new PopUpMeterManagement( m_controlParent, 0 );                  
                }
             
                m_metermanagement.SetMeterData( data );                	
                m_metermanagement.Show();
            }
        }

		
        /// <summary>
        /// Alteration data reaches the pop-up only while one is open; data that arrives before Yes
        /// is pressed on the alteration warning, or after CleanupScreens, is dropped.
        /// </summary>
        public void AlterationData(byte[] data)
        {
            if(m_alterations != null)
            {
                m_alterations.AlterationData(data);
            }
        }

        /// <summary>
        /// Event occurs when Click button is pressed. 
        /// </summary>
        private void OnClickButton( object a_objectSender, ButtonEventArgs a_buttoneventargs )
        {
            Items item = m_groups.Entries[ m_itemscroll.HighlightedIndex ] as Items;

            // This handler serves both the diagnostics button area and the PopUpYesNo opened by
            // OnClickItem. A Yes acts only when the last entry picked was touch-screen calibration
            // or alterations, and does nothing after any other entry.
            if ( a_buttoneventargs.Button == Utils.Button.Yes )
            {
                if ( m_lastbuttonclicked == Diagnostics.ButtonID.TouchScreenCalibraion )
                {
                    if( m_touchcalhandler == null )
                    {
                        // Created once and reused for every later confirmed calibration.
                        m_touchcalhandler = new TouchCalHandler();
					}
                    m_touchcalhandler.Run();
                    return;
                }
                else if (m_lastbuttonclicked == Diagnostics.ButtonID.Alterations)
                {
                    // A new alterations pop-up is made on each confirmation; CleanupScreens
                    // already disposed the previous one when the entry was picked.
                    m_alterations = new PopUpAlterations();
                    m_alterations.Show();

                    return;
                }
            }
            else if ( a_buttoneventargs.Button == Utils.Button.No )
            {
                //Nothing to do
                return; 
            }
            else
            {
                // Any button other than Yes or No leaves diagnostics. The session flag is cleared
                // before listeners are told, so they already see it as false.
                Settings.DiagnosicSession = false;                   
                if (m_buttonHandler != null)
                {
                    m_buttonHandler(this, new ButtonEventArgs(Utils.Button.ExitDiagnostics));
                }
            }
        }

        /// <summary>
        /// Call back to perform the required item select function 
        /// </summary>
        private void OnClickItem( object a_objectSender, EventArgs a_eventargs )
        {
            // Entries differ by printer, platform and diverters, so the action comes from the
            // entry's ScanSetting, not its position. For example, on a Blaze without a printer,
            // index 2 is Self Test with ScanSetting 1.
            Items item = m_groups.Entries[ m_itemscroll.HighlightedIndex ] as Items;
    
            // Recorded on every pick, so a later Yes always refers to the most recent entry
            // chosen.
            m_lastbuttonclicked = (ButtonID)item.ScanSetting;
            
            switch ( item.ScanSetting )
            {
               case (long)ButtonID.PrintTest         :
                                                        // In SCB count-only mode, the SCB runs the test. The
                                                        // feed roller is lowered, the calling thread blocks
                                                        // 250 ms, the mode is stored in Settings, and only
                                                        // then is SetUp sent. Otherwise the IPB is notified
                                                        // instead.
                                                        if (Settings.SCBCountOnlyMode)
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MoveElevator, OCPClient.SCB, (int)PaperSource.Adf));
                                                            System.Threading.Thread.Sleep(250);
                                                            Settings.SCBMode = ScannerMode.PrintTest;
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SetUp, OCPClient.SCB, (int)ScannerMode.PrintTest));
                                                        }
                                                        else
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.PrintTest));
                                                        }
                                                        break;

               case (long)ButtonID.SelfTest          :
                                                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.SelfTest));
                                                        break;
                                                      
               case (long)ButtonID.CountOnlyMode     :
                                                        // Same SCB sequence as the print test, but with
                                                        // CountOnlyMode.
                                                        if (Settings.SCBCountOnlyMode)
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MoveElevator, OCPClient.SCB, (int)PaperSource.Adf));
                                                            System.Threading.Thread.Sleep(250);
                                                            Settings.SCBMode = ScannerMode.CountOnlyMode;
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SetUp, OCPClient.SCB, (int)ScannerMode.CountOnlyMode));
                                                        }
                                                        else
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.CountOnly));
                                                        }
                                                        break;
                                                      
               // The remaining count-only and patch entries only notify the IPB with their own
               // test index.
               case (long)ButtonID.CountOnlyModeMultifeed: 
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.CountOnlyModeMultifeed ) );
                                                        break;

               case (long)ButtonID.CountOnlySimpleSorting:   
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.CountOnlySimpleSorting ) );
                                                        break;
                
               case (long)ButtonID.CountOnlyBarcodeSorting:
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.CountOnlyBarcodeSorting ) );
                                                        break;

               case (long)ButtonID.CountOnlyPatchSorting:
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.CountOnlyPatchSorting ) );
                                                        break;
                                                      
               case (long)ButtonID.PatchTest        :   
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.PatchTest ) );
                                                        break;

               case (long)ButtonID.PatchTestIA   :   
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.TestNotify, OCPClient.IPB, (int)TestType.PatchReaderTest ) );

                                                        break;

               case (long)ButtonID.UDDSCalibration  :
                                                        // The count area text is cleared before calibration;
                                                        // the SCB path repeats the roller-down, 250 ms wait
                                                        // and SetUp sequence.
                                                        CountArea.ClearText();
                                                        if (Settings.SCBCountOnlyMode)
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MoveElevator, OCPClient.SCB, (int)PaperSource.Adf));
                                                            System.Threading.Thread.Sleep(250);
                                                            Settings.SCBMode = ScannerMode.UddsCalibration;
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SetUp, OCPClient.SCB, (int)ScannerMode.UddsCalibration));
                                                        }
                                                        else
                                                        {
                                                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.CalibrationRun, OCPClient.IPB, (int)CalibrationType.UDDSCalibration));
                                                        }
                                                        break;

               case (long)ButtonID.ImageCalibration  :
                                                        CountArea.ClearText();
                                                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.CalibrationRun, OCPClient.IPB, (int)CalibrationType.ImageCalibration));
                                                        break;

                case (long)ButtonID.TouchScreenCalibraion:
                                                        // Any open pop-up is closed first, so an earlier
                                                        // yes/no pop-up is unhooked before this one takes
                                                        // over the field; the answer arrives in
                                                        // OnClickButton.
                                                        CleanupScreens();
                                                        m_popupyesno = new PopUpYesNo( "TOUCHSCREEN_CALIBRATION_TITLE", ResourceString.LoadStr( "TOUCHSCREEN_CALIBRATION_CONFIRMATION" ) );
                                                        m_popupyesno.ClickEvent += new ButtonEventArgs.ButtonEventHandler( OnClickButton );
                                                        m_popupyesno.Show();
                                                        break;

                case (long)ButtonID.ScanHistory       :   
                                                        // Nothing is shown here. The screen appears when the
                                                        // reply reaches PerformanceMeterData, routed by the
                                                        // requester recorded below.
                                                        CleanupScreens();
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.GetPerformanceMeterReq, OCPClient.IPB ) );
                                                        m_meterrequester = (int)Diagnostics.ButtonID.ScanHistory;
                                                        break;

                case (long)ButtonID.MeterManagement  :   
                                                        CleanupScreens();
                                                        MessageMgr.SendMessage( new InternalMsg( ScannerMessage.GetPerformanceMeterReq, OCPClient.IPB ) );
                                                        m_meterrequester = (int)Diagnostics.ButtonID.MeterManagement;
                                                        break;

                case (long)ButtonID.Alterations:
                                                        // The alterations pop-up opens only after the
                                                        // operator confirms this warning with Yes in
                                                        // OnClickButton.
                                                        CleanupScreens();
                                                        m_popupyesno = new PopUpYesNo("ALTERATION_WARNING_TITLE", ResourceString.LoadStr("ALTERATION_WARNING"));
                                                        m_popupyesno.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                                                        m_popupyesno.Show();
                                                        break;

                default:                                
                                                        break;
            }
        }


        /// <summary>
        /// Hides, disposes and nulls every pop-up this screen may have open. The yes/no pop-up is
        /// unhooked from OnClickButton first, so disposing it raises nothing here. Exceptions are
        /// swallowed.
        /// </summary>
        private void CleanupScreens()
        {
            try
            {
                if ( m_meterhistory != null )  
                {
                    m_meterhistory.Hide();
                    m_meterhistory.Dispose();
                    m_meterhistory = null;                    
                }

                if ( m_metermanagement != null )  
                {
                    m_metermanagement.Hide();
                    m_metermanagement.Dispose();
                    m_metermanagement = null;                    
                }

                if ( m_popupyesno != null )  
                {
                    m_popupyesno.ClickEvent -= new ButtonEventArgs.ButtonEventHandler( OnClickButton );
                    m_popupyesno.Hide();
                    m_popupyesno.Dispose();
                    m_popupyesno = null;                    
                }

                if (m_alterations != null)
                {
                    m_alterations.Hide();
                    m_alterations.Dispose();
                    m_alterations = null;
                }
            }
            catch
            {
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the menu in a fixed order: document history, meter management, print test (only
        /// with a printer), self test, count entries by platform, patch tests, UDDS and
        /// touch-screen calibration, then alterations. For example, a Blaze II with a tray diverter
        /// and a printer gets 14 entries, and a Blaze without a printer gets 8.
        /// </summary>
        private void CreateButtons()
        {
            // Any earlier group is disposed before it is replaced.
            if( m_groups != null )
            {
               m_groups.Dispose();
               m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.None;
            m_groups.Title = ResourceString.LoadStr("DIAGNOSTICS");
            m_groups.Entries = new ArrayList();

            Items item;

            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "DOCUMENT_HISTORY" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.ScanHistory;
            item.Enabled = true;
            item.PopUp = true;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );


            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "METER_MANAGEMENT" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.MeterManagement;
            item.Enabled = true;
            item.PopUp = true;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );


            // create standard  buttons for print test machines. 
            if (Settings.PrinterInstalled) 
            {
                item = new Items( m_groups );
                item.Description = ResourceString.LoadStr( "PRINT_TEST" );
                item.Actual = "";
                item.ScanSetting = ( long )Diagnostics.ButtonID.PrintTest;
                item.Enabled = true;
                item.PopUp = false;
                item.IsSelectedEnabled = false;
                m_groups.Entries.Add( ( object )item );
            }
    
            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "SELF_TEST" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.SelfTest;
            item.Enabled = true;
            item.PopUp = false;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );


            // Only Blaze and Blaze II add count entries; any other platform value adds none here.
            switch(Settings.GetBlazePlatform())
            {
                case BlazePlatform.Blaze:
                    item = new Items( m_groups );
                    item.Description = ResourceString.LoadStr( "COUNT_ONLY_MODE" );
                    item.Actual = "";
                    item.ScanSetting = ( long )Diagnostics.ButtonID.CountOnlyMode;
                    item.Enabled = true;
                    item.PopUp = false;
                    item.IsSelectedEnabled = false;
                    m_groups.Entries.Add( ( object )item );
                    break;
                case BlazePlatform.BlazeII:
                    // counting options - add & enable for counting systems
                    item = new Items( m_groups );
                    item.Description = ResourceString.LoadStr( "COUNT_ONLY" );
                    item.Actual = "";
                    item.ScanSetting = ( long )Diagnostics.ButtonID.CountOnlyMode;
                    item.Enabled = true;
                    item.PopUp = false;
                    item.IsSelectedEnabled = false;
                    m_groups.Entries.Add( ( object )item );

                    item = new Items( m_groups );
                    item.Description = ResourceString.LoadStr( "COUNT_ONLY_MULTIFEED" );
                    item.Actual = "";
                    item.ScanSetting = ( long )Diagnostics.ButtonID.CountOnlyModeMultifeed;
                    item.Enabled = true;
                    item.PopUp = false;
                    item.IsSelectedEnabled = false;
                    m_groups.Entries.Add( ( object )item );

                    // The three sorting tests are offered only with a tray diverter, alone or
                    // together with the rear exit diverter.
                    if( Settings.DivertersPresent == DiverterType.TrayDiverter || 
                        Settings.DivertersPresent == DiverterType.RearExitAndTrayDiverters )
                    {
                        // add counting and sorting modes 
                        item = new Items( Items.ItemStyle.Action, (int)Diagnostics.ButtonID.CountOnlySimpleSorting, m_groups );
                        item.Description = ResourceString.LoadStr( "COUNT_ONLY_SORTER_TEST" );
                        m_groups.Entries.Add( ( object )item );

                        item = new Items( Items.ItemStyle.Action, (int)Diagnostics.ButtonID.CountOnlyBarcodeSorting, m_groups );
                        item.Description = ResourceString.LoadStr( "COUNT_ONLY_BARCODE_SORTING" );
                        m_groups.Entries.Add( ( object )item );

                        item = new Items( Items.ItemStyle.Action, (int)Diagnostics.ButtonID.CountOnlyPatchSorting, m_groups );
                        item.Description = ResourceString.LoadStr( "COUNT_ONLY_PATCH_SORTING" );
                        m_groups.Entries.Add( ( object )item );
                    }
                    break;
            }
                       

            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "PATCH_TEST" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.PatchTest;
            item.Enabled = true;
            item.PopUp = false;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );

            // The hardware patch test is added only on Blaze II, like the multifeed and sorting
            // entries.
            if (Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
            {
                item = new Items( m_groups );
                item.Description = ResourceString.LoadStr( "PATCH_TEST_HARDWARE" );
                item.Actual = "";
                item.ScanSetting = ( long )Diagnostics.ButtonID.PatchTestIA;
                item.Enabled = true;
                item.PopUp = false;
                item.IsSelectedEnabled = false;
                m_groups.Entries.Add( ( object )item );
            }


            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "UDDS_CALIBRATION_TITLE" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.UDDSCalibration;
            item.Enabled = true;
            item.PopUp = false;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );


            item = new Items( m_groups );
            item.Description = ResourceString.LoadStr( "TOUCHSCREEN_CALIBRATION_TITLE" );
            item.Actual = "";
            item.ScanSetting = ( long )Diagnostics.ButtonID.TouchScreenCalibraion;
            item.Enabled = true;
            item.PopUp = false;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add( ( object )item );

            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr( "ALTERATIONS" );
            item.Actual = "";
            item.ScanSetting = (long)Diagnostics.ButtonID.Alterations;
            item.Enabled = true;
            item.PopUp = true;
            item.IsSelectedEnabled = false;
            m_groups.Entries.Add((object)item);

        }
        #endregion
    }
}
