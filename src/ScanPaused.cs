/*
 * Builds the touch-panel screen shown while a scan is paused or a diagnostic test runs, and turns
 * the operator's choices into controller messages. In normal scanning the constructor fills the
 * shared m_groups list through CreateButtons and shows it in an ItemScroll. In every other mode it
 * shows a picture box and a message label instead. A tap on a list entry reaches OnClickItem,
 * which reads the entry's ScanSetting as a ButtonID and sends a message to the SCB or IPB, or
 * opens a popup whose callback later updates Settings. Button-area taps reach OnClickButton, which
 * raises the Click event. Dispose unhooks every handler this class attached.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;


namespace EvteTo
{
	//*************************************************************************
	// Class: ScanPaused
	//
	// Description:
	// UI implementation for pausing a scan job.
	//*************************************************************************
	internal class ScanPaused : System.IDisposable
	{
		/// <summary>
		/// Each value is stored in an entry's ScanSetting and read back in OnClickItem. Values
		/// count up from 0, and OnClickItem rejects any id at or above MaxButtons, so new ids must
		/// go before MaxButtons.
		/// </summary>
		private enum ButtonID
		{
			OmitMultifeed = 0,
			OmitPrint,
			OmitLengthCheck,
            ToggleMisfeedDetection,
            TogglePrinting,
            ToggleLengthCheck,
            TogglePatchDetection,
			OmitPatch,
			EndBatch,
			LowerElevator,
            ToggleCounter,
            ResetUserCounter,
			ClearPath,
			VRSRescanDocument,
			RearExitDiverter,
			AdjustPrinterCounter,
			AdjustBatchCounter,
			AdjustIA,
			MaxButtons
		};

        /// <summary>
        /// Backing delegate for the Click event, invoked directly by OnClickButton after a null
        /// check.
        /// </summary>
        ButtonEventArgs.ButtonEventHandler bd;

		/// <summary>
		/// Draws m_groups.Entries; its HighlightedIndex is used as a direct index into that list,
		/// so the two must stay in step.
		/// </summary>
		private ItemScroll				m_itemscroll = null;
		/// <summary>
		/// Rebuilt from scratch by CreateButtons; in diagnostic modes it is created but its Entries
		/// list is left unset.
		/// </summary>
		private Groups					m_groups = null;
		private ButtonArea				m_buttonarea = null;

		private Label					m_labelText = null;
		
		/// <summary>
		/// Created only in the diagnostic path, so in normal mode GetPatchBmp returns null and
		/// SetPatchBmp does nothing to it.
		/// </summary>
		private PictureBox				m_picturebox = null;
		private ScannerMode				m_scannerMode;
		/// <summary>
		/// Set only when CreateButtons puts the VRS rescan entry first in the list; CounterToggled
		/// reads it to place the reset entry after that one.
		/// </summary>
		private bool					m_vrsRescanButtonEnabled;
		private ScannerState            m_scannerState = ScannerState.WaitForStart;

        /// <summary>
        /// Kept so the rear exit diverter popup can be created on the same parent later.
        /// </summary>
        private Control					m_controlParent;

		/// <summary>
		/// One numeric popup serves both the print-count and the batch-count adjustment; which
		/// handler is attached depends on the entry that opened it.
		/// </summary>
		private	PopUpNumericSpin		m_popupNumericSpin;
		private	PopUpImageAddressAdjust m_popupImageAddressAdjust;
		private	PopUpRearExit			m_rearExitDiverterPopUp;

		
		
		#region IDisposable Members

		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		
		/// <summary>
		/// Follows the standard dispose pattern: with a_blDisposing false (finalizer path) nothing
		/// is touched, since managed controls must not be used from the finalizer thread. Handler
		/// removal with a fresh delegate works because delegates compare equal by target and
		/// method.
		/// </summary>
		protected virtual void Dispose( bool a_blDisposing )
		{
			if( a_blDisposing )
			{
				if( null != m_popupNumericSpin )
				{
					m_popupNumericSpin.ClickEvent	-= new ButtonEventArgs.ButtonEventHandler(OnAdjustPrintCount);
					m_popupNumericSpin.Hide();
					m_popupNumericSpin.Dispose();
					m_popupNumericSpin = null;
				}

				if( null != m_popupImageAddressAdjust )
				{
					m_popupImageAddressAdjust.Hide();
					m_popupImageAddressAdjust.Dispose();
					m_popupImageAddressAdjust = null;
				}
				
				if(null != m_itemscroll )
				{
					m_itemscroll.Click	-= new System.EventHandler( OnClickItem );
					m_itemscroll.Dispose();
					m_itemscroll = null;
				}

				if(null != m_buttonarea )
				{
					m_buttonarea.ClickEvent	-= new ButtonEventArgs.ButtonEventHandler( OnClickButton );
					m_buttonarea.Dispose();
					m_buttonarea = null;
				}

				if( null != m_groups )
				{
					m_groups.Dispose();
					m_groups = null;
				}

				if( null != m_picturebox )
				{
					m_picturebox.Dispose();
					m_picturebox = null;
				}
				
				if( null != m_labelText )
				{
					// The label's text is cleared before the control is disposed.
					m_labelText.Text = "";
					m_labelText.Dispose();
					m_labelText = null;
				}

				if( null != m_rearExitDiverterPopUp )
				{
					m_rearExitDiverterPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnChangeRearExit);
					m_rearExitDiverterPopUp.Dispose();
					m_rearExitDiverterPopUp = null;
				}
			}
		}


		#endregion


		#region Events

		/// <summary>
		/// Custom accessors marked Synchronized lock on this instance, so subscribing and
		/// unsubscribing from several threads cannot lose a handler. Raised for EnterOverrides and
		/// Cancel, plus a synthesized EndCountOnlyMode.
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler Click
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				bd += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				bd -= value;
			}
		}

		#endregion


		#region construction & destruction

        /// <summary>
        /// Chooses one of two layouts: the override list when the mode is Normal and the job is not
        /// count-only, otherwise the diagnostic layout. Only the normal layout exposes entries that
        /// OnClickItem acts on.
        /// </summary>
        public ScanPaused(Control a_controlParent, Int32 a_iOffset, ScannerMode a_scannerMode, ScannerState a_scannerState)
        {

			m_scannerState = a_scannerState;
			m_scannerMode = a_scannerMode;
			m_controlParent = a_controlParent;

			if( ScannerMode.None == m_scannerMode && true != JobSetup.CountOnlyMode)
			{
				// Must run first, because the entry count read next comes from m_groups.
				CreateButtons(m_scannerMode);

				// The last ItemScroll argument is true only when the count exceeds 2 in the
				// image-address layout or 3 in the plain one; for example 3 entries give true with
				// image-address data shown and false without it.
				long a_entries = m_groups.Entries.Count;

				//	Items perscreen for these cases is different as we need to draw IA data also.
                if( PatchDetectionSource.NoPatchDetection != Settings.PatchDetectionSource && IndexingFormat.None != JobSetup.IndexingFormat )
				{
					m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 43, 2, ItemScroll.ItemStyle.ScanningWithIA, true, ((a_entries > 2) ? true : false));

					// The scroll's image-address area is published through MainUi so other code
					// can reach it, and it starts in WaitForStart.
					MainUi.m_imageAddressArea = m_itemscroll.m_rImageAddressArea;
					m_itemscroll.m_rImageAddressArea.ScannerState = ScannerState.WaitForStart;
				}
				else
				{
					m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, true, ((a_entries > 3) ? true : false));
				}

				m_itemscroll.Click += new System.EventHandler(OnClickItem);

				m_buttonarea = new ButtonArea(a_controlParent, ButtonArea.ButtonAreaStyle.ScanEnabled, a_iOffset);
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);

				// The style is set on the groups before SetItems so the list is drawn with it.
				m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
				m_itemscroll.SetItems(m_groups);

				CountArea.SetStateText( ResourceString.LoadStr("PAUSED") );
			}
			else
			{
				//	Diagnostic Type Mode
				m_buttonarea = new ButtonArea(a_controlParent, ButtonArea.ButtonAreaStyle.EnabledDiagnostics, a_iOffset);
				// The button area is built before the item scroll because the scroll's size uses
				// m_buttonarea.AreaHeight.
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);

				m_itemscroll = new ItemScroll(a_controlParent, a_iOffset, m_buttonarea.AreaHeight, Utils.MaxItemButtons, ItemScroll.ItemStyle.SpecialMode, false);

				// The frame bitmap is loaded only to read its height and is disposed at the end of
				// the using block.
				using( Bitmap bmp = Utils.GetGraphic("FrameScanning.FrameTop.png") )
				{
					m_picturebox = new PictureBox();
					m_picturebox.Top = CountArea.CountAreaHeight();
					m_picturebox.Left =	0;
                    m_picturebox.Width = a_controlParent.ClientRectangle.Width;
					// Fills the space between the count area and the button area; for example a
					// 480-pixel client height, an 80-pixel button area, a 20-pixel bitmap and an
					// offset of 10 give 480 - 80 - 20 - 10 - 2 = 368.
					m_picturebox.Height = ( a_controlParent.ClientRectangle.Height - m_buttonarea.AreaHeight - bmp.Height - a_iOffset - 2 );

					m_picturebox.BackColor = Utils.color_GCG_LT_GRAY;
					Utils.UseParent( ref m_picturebox, a_controlParent);

					m_picturebox.BringToFront();
				}

				// The label covers the picture box exactly, inset 6 pixels on each side, and stays
				// on top until SetPatchBmp disposes it.
				m_labelText = new Label();
				m_labelText.Top = m_picturebox.Top;
				m_labelText.Left = m_picturebox.Left + 6;
				m_labelText.Width = m_picturebox.Width - 12;
				m_labelText.Height = m_picturebox.Height;

				m_labelText.BackColor = Utils.color_GCG_LT_GRAY;
				m_labelText.ForeColor = Color.Black;
				m_labelText.Font = Utils.CreateFont(11);

				Utils.UseParent( ref m_labelText, a_controlParent );

				m_labelText.BringToFront();
				m_labelText.Show();
				
				// Called only after the label exists, so CreateButtons can write the mode's
				// message into it.
				CreateButtons(m_scannerMode);
				m_itemscroll.SetItems(m_groups);
			}

		}

		/// <summary>
		/// Clears the Selected flag on one-shot entries while leaving the toggle and diverter
		/// entries as they are. It only changes the list entries; the Settings fields those flags
		/// were loaded from are left alone. The list is redrawn only if some flag actually changed.
		/// </summary>
		public void ClearSelectedItems()
		{
			bool	blSetItems = false;

			// In diagnostic modes Entries is never assigned, so this check makes the call a no-op
			// there.
			if( m_groups.Entries != null )
			{
				foreach( Items singleItem in m_groups.Entries )
				{
					switch( (ButtonID)singleItem.ScanSetting )
					{
						case ButtonID.ToggleMisfeedDetection:
						case ButtonID.TogglePrinting:
						case ButtonID.ToggleLengthCheck:
						case ButtonID.TogglePatchDetection:
                        case ButtonID.ToggleCounter:
						case ButtonID.RearExitDiverter:
							// Skips these entries, because their Selected and Actual values mirror
							// live toggle state.
							continue;
						default:
							break;
					}

					if( true == singleItem.Selected )
					{
						singleItem.Selected = false;
						blSetItems = true;
					}
				}

				if( null != m_itemscroll )
				{
					if( true == blSetItems )
					{
						m_itemscroll.SetItems( m_groups );
					}
				}
			}
		}
		
		~ScanPaused()
		{
			Dispose( false );			
		}

		#endregion


		/// <summary>
		/// Returns a new copy of the shown image, so the caller can dispose it independently of the
		/// picture box; null when no picture box or image exists.
		/// </summary>
		public Bitmap GetPatchBmp()
		{
			if( null != m_picturebox && null != m_picturebox.Image )
				return new Bitmap(m_picturebox.Image);
			else
				return null;
		}
		/// <summary>
		/// Removes the message label the first time an image arrives so the picture box beneath
		/// becomes visible; later calls find it null and only swap the image. Update repaints at
		/// once instead of waiting for the next paint cycle.
		/// </summary>
		public void SetPatchBmp(Bitmap a_patchBmp)
		{
			if( null != m_labelText )
			{
				m_labelText.Dispose();
				m_labelText = null;
			}

			if( null != m_picturebox )
			{
				m_picturebox.Image = a_patchBmp;
				m_picturebox.Update();
			}
		}

        /// <summary>
        /// Called after the count area has switched counters; it reads Settings.Counter to decide
        /// whether to add or remove the reset-user-counter entry. FirstInView and Highlight are
        /// shifted by one so the same entry stays highlighted: with Highlight at 4, inserting at
        /// index 0 moves the toggle entry to 5, and Highlight becomes 5.
        /// </summary>
        public void CounterToggled()
        {
            if( ( Settings.Counter == Settings.CounterType.UserCounter) )
            {
                //Toggle on, all it takes is adding the reset user counter button
                Items item = new Items(Items.ItemStyle.Action, (long)ButtonID.ResetUserCounter, m_groups);
                item.Description = ResourceString.LoadStr("RESET_USER_COUNTER");
                //Insert at top, up front by its self, or second if vrs rescan button is being displayed.
                m_groups.Entries.Insert((m_vrsRescanButtonEnabled) ? 1 : 0, item);

                //Update firstinview index for new item.
                m_groups.FirstInView++;
                //Update highlight index for new item.
                m_groups.Highlight++;
                m_itemscroll.SetItems(m_groups);
            }
            else if (Settings.UserCounterEnabled)
            {
                // toggle user counter OFF.
                foreach (Items singleItem in m_groups.Entries)
                {
                    
                    // The loop stops right after Remove, because continuing a foreach over an
                    // ArrayList after changing it throws.
                    if (singleItem.ScanSetting == (long)ButtonID.ResetUserCounter)
                    {
                        m_groups.Entries.Remove(singleItem);
                        //Update firstinview index for removed item.
                        m_groups.FirstInView--;
                        //Update highlight index for removed item.
                        m_groups.Highlight--;
                        m_itemscroll.SetItems(m_groups);
                        break;
                    }
                }
            }
        }
		#region callback functions

		/// <summary>
		/// Acts only on the popup's OK button. The popup opens at DocumentCount + 1, so the chosen
		/// value is sent to the SCB as is and stored one lower: with DocumentCount 10 the popup
		/// shows 11, and choosing 25 sends 25 and stores 24. A value of 0 or less stores 0, which
		/// keeps the unsigned cast from wrapping.
		/// </summary>
		private void OnAdjustPrintCount ( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{
			if (a_buttoneventargs.Button == Utils.Button.NumericSpinOK)
			{
				Int32 lValue = m_popupNumericSpin.Value;
				
				MessageMgr.SendMessage(new InternalMsg(ScannerMessage.PrintCountAdjust, OCPClient.SCB, lValue));

				SystemManager.Trace( "Adjusting print count value : " + lValue );
				
				if(lValue > 0)
				{
					Settings.DocumentCount = (UInt32)(lValue - 1);

				}
				else
				{
    				Settings.DocumentCount = 0;
				}

				// The count area is refreshed only while it shows the document counter.
				if( Settings.Counter == Settings.CounterType.DocumentCounter )
				{
	                CountArea.SetCount( Settings.DocumentCount );
				}

			}
			
		}

		/// <summary>
		/// Reverses the offset used when the popup opened: with IABatchCount 5 the popup shows 4,
		/// and choosing 7 stores 8. The update message that follows carries no value of its own.
		/// </summary>
		private void OnAdjustBatchCount ( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{
			if (a_buttoneventargs.Button == Utils.Button.NumericSpinOK)
			{
				Settings.IABatchCount = (UInt32)(m_popupNumericSpin.Value + 1);
				MessageMgr.SendMessage(new InternalMsg(ScannerMessage.UpdateIAData, OCPClient.SCB));
            }
		}

		/// <summary>
		/// Runs on any click from the diverter popup and does not look at the event arguments. It
		/// reads the position from Settings and uses the same rule as CreateButtons: lower tray
		/// gives OPEN, anything else gives CLOSED. The count area's diverter status is updated even
		/// when no diverter entry is listed.
		/// </summary>
		private void OnChangeRearExit( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{
			foreach( Items singleItem in m_groups.Entries )
			{
				if( (long)ButtonID.RearExitDiverter == singleItem.ScanSetting )
				{
					singleItem.Description = ResourceString.LoadStr("REAR_EXIT_DIVERTER");

					if( Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray )
					{
						singleItem.Actual = ResourceString.LoadStr("OPEN");
					}
					else
					{
						singleItem.Actual = ResourceString.LoadStr("CLOSED");
					}

					m_itemscroll.SetItems(m_groups);
				}
			}

			CountArea.SetDiverterStatus( Settings.RearExitDiverterPosition );
                
		}

		/// <summary>
		/// Only EnterOverrides and Cancel are handled; other buttons are ignored. On Cancel,
		/// subscribers are told first, and only then is the job ended.
		/// </summary>
		private void OnClickButton ( object a_objectSender, ButtonEventArgs a_buttoneventargs )
		{
			if ( null == a_buttoneventargs )
			{
				return;
			}


			switch (a_buttoneventargs.Button)
			{
				case Utils.Button.EnterOverrides:
					if( null != bd )
					{
						bd( this, a_buttoneventargs );
					}
					break;

				case Utils.Button.Cancel:
					if( null != bd )
					{
						bd( this, a_buttoneventargs );
					}
					
					// In SCB count-only mode the transport is stopped, and subscribers get a
					// second, synthesized EndCountOnlyMode click; otherwise the IPB is told the
					// job has ended.
					if( true == Settings.SCBCountOnlyMode )
					{
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StopTransport, OCPClient.SCB));
						if( null != bd )
						{
							ButtonEventArgs eojArgs = new ButtonEventArgs(Utils.Button.EndCountOnlyMode);
							bd( this, eojArgs );
						}
					}
					else
					{
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.EndOfJob, OCPClient.IPB));
					}

					break;
			}
		}

		/// <summary>
		/// The entry is found by the scroll's highlighted index, so any code that inserts or
		/// removes entries must keep FirstInView and Highlight adjusted, as CounterToggled does.
		/// </summary>
		private void OnClickItem( object a_objectSender, System.EventArgs a_eventargs )
		{
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			long id = item.ScanSetting;

			// Ids outside 0 to MaxButtons - 1 are only traced.
			if( id < (long)ButtonID.MaxButtons && id >= 0 )
			{
                switch( (ButtonID)id )
                {
               
                    case ButtonID.LowerElevator:
                        {
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.LowerElevator, OCPClient.SCB));
                            break;
                        }
                    case ButtonID.ClearPath:
                        {
                            // Clearing the paper path is done by cycling the transport.
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.CycleTransport, OCPClient.SCB));
                            break;
                        }
                    case ButtonID.ResetUserCounter:
                        {
                            Settings.ResetUserCounter();
                            CountArea.SetCount(Settings.UserCount);
                            break;
                        }
                    case ButtonID.ToggleCounter:
                        {
                            // CounterToggled reads Settings.Counter, so it runs after the count
                            // area has switched counters.
                            CountArea.ToggleCounter();
                            CounterToggled();                            
                            break;
                        }
                    case ButtonID.OmitMultifeed:
                        {
                            // The entry's Selected flag is sent as 1 or 0 and also stored in
                            // Settings, so CreateButtons restores the same check mark the next
                            // time.
                            Settings.ToggleMultifeedState = item.Selected;
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, Convert.ToInt32(item.Selected)));
                            break;
                        }
                    case ButtonID.OmitPrint:
                        {
                            Settings.TogglePrinterState = item.Selected;
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, Convert.ToInt32(item.Selected)));
                            break;
                        }
                    case ButtonID.ToggleMisfeedDetection:
                        {
                            // The toggle style sends 0 when enabled and 2 when disabled, while the
                            // omit style sends the same message with 0 or 1. The entry's Actual
                            // text is updated to match the new state.
                            JobOverrides.MultifeedEnabled = !JobOverrides.MultifeedEnabled;
                            if (JobOverrides.MultifeedEnabled)
                            {
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 0));
                                item.Actual = ResourceString.LoadStr("ON");
                            }
                            else
                            {
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 2));
                                item.Actual = ResourceString.LoadStr("OFF");
                            }
                            
                            break;
                        }
                    case ButtonID.TogglePrinting:
                        {
                            JobOverrides.PrintingEnabled = !JobOverrides.PrintingEnabled;
                            if (JobOverrides.PrintingEnabled)
                            {
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 0));
                                item.Actual = ResourceString.LoadStr("ON");
                            }
                            else
                            {
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 2));
                                item.Actual = ResourceString.LoadStr("OFF");
                            }
                            
                            break;
                        }
                    case ButtonID.OmitLengthCheck:
                        {// Omit option behavior               
                            Settings.ToggleMaxDocumentLengthState = item.Selected;
                            //H200 IPB messages occupy 1-255 range and reserved SCB messages occupy 256 onwards range.
                            //Sending same message with different destination set to allow proper messages dispatch and parsing in IPB and SCB.
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, Convert.ToInt32(item.Selected)));
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, Convert.ToInt32(item.Selected)));
                            break;
                        }
                    case ButtonID.VRSRescanDocument:
                        {
                            /// Rescan - Param1[1] - Indicates rescan is requested through SCB so that appropriate
                            //  IPB transport jam response is sent.
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.Rescan, OCPClient.IPB, Convert.ToInt32(1)));
                            // Keeps the IPB message at least 100 ms ahead of the SCB message; the
                            // UI thread is blocked for that time.
                            Thread.Sleep(100);
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.Rescan, OCPClient.SCB, Convert.ToInt32(1)));
                            break;
                        }
                    case ButtonID.OmitPatch:
                        {
                            // The stored setting, rather than the entry, is what is sent, so the
                            // two always agree.
                            Settings.TogglePatchState = item.Selected;
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.OmitPatch, OCPClient.SCB, Convert.ToInt32(Settings.TogglePatchState)));
                            break;
                        }
                    case ButtonID.EndBatch:
                        {
                            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.EndOfBatch, OCPClient.SCB));
                            break;
                        }
                    case ButtonID.ToggleLengthCheck:
                        {
                            // AllowLongDocument is the inverse of the check: a checked entry means
                            // the length check is on, and 0 is sent to both IPB and SCB; unchecked
                            // sends 2 and lets long documents through.
                            JobOverrides.AllowLongDocument = !item.Selected;
                            if( item.Selected == true )
                            {
                                item.Actual = ResourceString.LoadStr("ON");
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 0));
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 0));
                            }
                            else
                            {
                                item.Actual = ResourceString.LoadStr("OFF");
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 2));
                                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 2));
                            }
                            break;
                        }
                    // Any earlier popup is disposed before a new one is made. The start value is
                    // DocumentCount + 1 (for example 11 when the count is 10), and
                    // OnAdjustPrintCount subtracts the 1 again.
                    case ButtonID.AdjustPrinterCounter:
                        {
                            // Create and show NumericSpin
                            if (m_popupNumericSpin != null)
                            {
                                m_popupNumericSpin.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnAdjustPrintCount);
                                m_popupNumericSpin.Dispose();
                                m_popupNumericSpin = null;
                            }

                            m_popupNumericSpin = new PopUpNumericSpin(item.Description, (int)Settings.DocumentCount + 1, (int)1);

                            m_popupNumericSpin.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnAdjustPrintCount);
                            m_popupNumericSpin.Show();
                            break;
                        }
                    case ButtonID.AdjustIA:
                        {
                            // The image-address popup is recreated on each tap and has no handler
                            // attached here.
                            if (null != m_popupImageAddressAdjust)
                            {
                                m_popupImageAddressAdjust.Dispose();
                                m_popupImageAddressAdjust = null;
                            }

                            m_popupImageAddressAdjust = new PopUpImageAddressAdjust();
                            m_popupImageAddressAdjust.Show();
                            break;
                        }
                    case ButtonID.AdjustBatchCounter:
                        {
                            // Create and show NumericSpin
                            if (null != m_popupNumericSpin)
                            {
                                m_popupNumericSpin.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnAdjustBatchCount);
                                m_popupNumericSpin.Dispose();
                                m_popupNumericSpin = null;
                            }

                            // The start value is IABatchCount - 1; OnAdjustBatchCount adds the 1
                            // back when OK is pressed.
                            m_popupNumericSpin = new PopUpNumericSpin(item.Description, (int)(Settings.IABatchCount - 1), (int)1);
                            m_popupNumericSpin.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnAdjustBatchCount);
                            m_popupNumericSpin.Show();
                            break;
                        }
                    case ButtonID.RearExitDiverter:
                        {
                            if (null != m_rearExitDiverterPopUp)
                            {
                                // Clean up current popup
                                m_rearExitDiverterPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnChangeRearExit);
                                m_rearExitDiverterPopUp.Dispose();
                                m_rearExitDiverterPopUp = null;
                            }

                            // A new popup is made on each tap, and its clicks route to
                            // OnChangeRearExit to refresh the entry's text.
                            m_rearExitDiverterPopUp = new PopUpRearExit(m_controlParent, 0);
                            m_rearExitDiverterPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnChangeRearExit);
                            m_rearExitDiverterPopUp.Show();

                            break;
                        }
                   // Ids within range that have no case above end here and are only traced.
                   default:
                        SystemManager.Trace("Unsupported item click received");
                        break;
                };

			}
			else
			{
				SystemManager.Trace("Unsupported item click received");
			}
		}
		#endregion


		#region helper functions

		/// <summary>
		/// Rebuilds m_groups from nothing. In normal mode it adds entries in a fixed order: VRS
		/// rescan and reset-user-counter come first, which is the order CounterToggled's insert
		/// index depends on. In diagnostic modes it adds no entries; it only hides the counter
		/// graphics and sets the state title and label message for the mode.
		/// </summary>
		private void CreateButtons( ScannerMode a_scannerMode )
		{
			if( null != m_groups )
			{
				m_groups.Dispose();
				m_groups = null;
			}
			
			m_groups = new Groups();

			m_groups.Type = Groups.GroupType.None;

			if( ScannerMode.None == a_scannerMode )
			{

				m_groups.Title = ResourceString.LoadStr("PAUSED");
				m_groups.Entries = new ArrayList();
				
				Items item = null;



				//	Add VRS rescan button.
				if( ScanType.KofaxVRS == JobSetup.ScanType  &&
					MultifeedResponse.StopFeeder == JobSetup.MultifeedResponse  &&
					( EventCode.SCB_UDDS_MULTIFEED_STOP_ERR == Settings.MessageCode ||
					  EventCode.SCB_LENGTH_STOP_ERROR == Settings.MessageCode) )
				{
					// This is the only place the flag is set, and the constructor calls
					// CreateButtons once, so it stays true for the life of the instance.
					m_vrsRescanButtonEnabled = true;

					item = new Items(m_groups);
					item.Description = ResourceString.LoadStr("VRS_RESCAN");
					item.Actual = "";
					item.ScanSetting = (long)ButtonID.VRSRescanDocument;
					item.Enabled = true;
					item.PopUp = false;
					item.IsSelectedEnabled = false;

					m_groups.Entries.Add(item);
				}
				
				// Added only while the user counter is both enabled and shown; CounterToggled adds
				// or removes it later as the counter changes.
				if( (Settings.UserCounterEnabled) &&
                    (Settings.Counter == Settings.CounterType.UserCounter) )
				{
					item = new Items(m_groups);
					item.Description = ResourceString.LoadStr("RESET_USER_COUNTER");
					item.Actual = "";
					item.ScanSetting = (long)ButtonID.ResetUserCounter;
					item.Enabled = true;
					item.IsSelectedEnabled = false;

					m_groups.Entries.Add(item);
				}
				
				//	Determine which button to show for multifeeds
				if( BlazePlatform.Blaze == Settings.GetBlazePlatform() || Settings.OMITStyle.Single == Settings.OmitStyle )
				{
					if( true == JobOverrides.MultifeedEnabled &&
                        0 != HostOverrides.MisfeedDetection )
					{
						item = new Items(m_groups);
						item.Description = ResourceString.LoadStr("OMIT_MULTIFEED");
						item.Actual = "";
						item.ScanSetting = (long)ButtonID.OmitMultifeed;
						item.Enabled = !JobOverrides.MultifeedEnabled;
                        item.Selected = Settings.ToggleMultifeedState;

						m_groups.Entries.Add(item);
					}
				}
				else if((BlazePlatform.BlazeII == Settings.GetBlazePlatform()) && Settings.OMITStyle.Toggle == Settings.OmitStyle)
                {
                    // Offered when the job has multifeed detection or a nonzero IDP sensitivity,
                    // and the host has not set misfeed detection to 0.
                    if (JobSetup.MultifeedEnabled || IDPSensitivity.None != JobSetup.IDPSensitivity)
                    {
                        if (0 != HostOverrides.MisfeedDetection)
                        {
							item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.ToggleMisfeedDetection, m_groups);
                            item.Description = ResourceString.LoadStr("MISFEED_DETECTION");

                            if (true == JobOverrides.MultifeedEnabled)
                            {
                              item.Actual = ResourceString.LoadStr("ON");
                            }
                            else
                            {
                                item.Actual = ResourceString.LoadStr("OFF");
                            }

                           item.Selected = JobOverrides.MultifeedEnabled;
                           m_groups.Entries.Add(item);
                        }
                    }
                }
				
				

				//	Determine whether to show the print button.
				if( (true == JobOverrides.PrintingEnabled) && 
					( HostOverrides.PRINTING_DISABLED != HostOverrides.PrintingDisabled ) )
				{
					// Offered only while printing is on for the job and the host has not disabled
					// it.
					item = new Items(m_groups);
					item.Description = ResourceString.LoadStr("OMIT_PRINT");
					item.Actual = "";
					item.ScanSetting = (long)ButtonID.OmitPrint;
					item.Enabled = !JobOverrides.PrintingEnabled;
					item.Selected = Settings.TogglePrinterState;

					m_groups.Entries.Add(item);
				}

				
				// Any indexing format other than None offers the omit-patch entry.
				if( IndexingFormat.None != JobSetup.IndexingFormat )
				{
					item = new Items(m_groups);
					item.Description = ResourceString.LoadStr("OMIT_PATCH");
					item.Actual = "";
					item.ScanSetting = (long)ButtonID.OmitPatch;
					item.Enabled = true;
					item.Selected = Settings.TogglePatchState;

					m_groups.Entries.Add(item);
				}
				
				//	Determine whether to show button
				if( IndexingFormat.ImageAddress == JobSetup.IndexingFormat && true == JobSetup.BatchCountEnabled )
				{
					// End batch is offered only for image-address indexing with batch counting;
					// AdjustBatchCounter below uses the same condition.
					item = new Items(m_groups);
					item.Description = ResourceString.LoadStr("END_BATCH");
					item.Actual = "";
					item.ScanSetting = (long)ButtonID.EndBatch;
					item.Enabled = true;
					item.IsSelectedEnabled = false;

					m_groups.Entries.Add(item);
				}

				
				// Clear path and lower elevator are always added in normal mode, so the list is
				// never empty there.
				item = new Items(m_groups);
				item.Description = ResourceString.LoadStr("CLEAR_PATH");
				item.Actual = "";
				item.ScanSetting = (long)ButtonID.ClearPath;
				item.Enabled = true;
				item.IsSelectedEnabled = false;

				m_groups.Entries.Add(item);

				
				item = new Items(m_groups);
				item.Description = ResourceString.LoadStr("LOWER_ELEVATOR");
				item.Actual = "";
				item.ScanSetting = (long)ButtonID.LowerElevator;
				item.Enabled = true;
				item.PopUp = false;
				item.IsSelectedEnabled = false;

				m_groups.Entries.Add(item);

                // Offered only on scanners where PerfectPageScanner is true, when long documents
                // are not already allowed, and when the host's length limit equals
                // UInt32.MaxValue.
                if( Settings.PerfectPageScanner() && true != JobOverrides.AllowLongDocument && 
					HostOverrides.AllowMaxDocumentLength == UInt32.MaxValue )
                {
                    item = new Items(m_groups);
                    item.Description = ResourceString.LoadStr("DISABLE_LENGTH_CHECK");
                    item.Actual = "";
					item.ScanSetting = (long)ButtonID.OmitLengthCheck;
					item.Enabled = true;
					item.Selected = Settings.ToggleMaxDocumentLengthState;

                    m_groups.Entries.Add(item);
                }
                
				if ( Settings.UserCounterEnabled || JobSetup.BatchCountEnabled )
				{
					// Offered when either the user counter or batch counting is available.
					item = new Items(Items.ItemStyle.Action, (long)ButtonID.ToggleCounter, m_groups);  
					item.Description = ResourceString.LoadStr("TOGGLE_COUNTER");

					m_groups.Entries.Add(item);
				}

                if( DiverterType.RearExitDiverter == Settings.DivertersPresent || 
           	        ( DiverterType.RearExitAndTrayDiverters == Settings.DivertersPresent ) )
				{
                    // The diverter entry appears only when a rear exit diverter is fitted and both
                    // sorting modes are off, because sorting would otherwise control the diverter.
                    if (Sorting.Disabled == JobSetup.IntelligentSorting && Sorting.Disabled == JobSetup.SimpleSorting )
                    {
                        item = new Items(Items.ItemStyle.Link, (long)ButtonID.RearExitDiverter, m_groups);
                        item.Description = ResourceString.LoadStr("REAR_EXIT_DIVERTER");

                        if (Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray)
                        {
                            item.Actual = ResourceString.LoadStr("OPEN");
                        }
                        else
                        {
                            item.Actual = ResourceString.LoadStr("CLOSED");
                        }

                        m_groups.Entries.Add(item);
                    }
                }

			    // If printing is enabled - OR - printing is turned off and we are printing on image
				if( (true == JobSetup.PrintingEnabled && HostOverrides.PrintingDisabled != HostOverrides.PRINTING_DISABLED) ||
						( JobSetup.PrintOnImageFront || JobSetup.PrintOnImageRear ) )
				{
					// If error is NOT recoverable (message is BLZ_MTCE_ADJUST_PRINT_FIELD), show popup
					if( Severity.ES_STOP_LPP == Settings.MessageSeverity ||
						Severity.ES_STOP_HAE == Settings.MessageSeverity ||
						Severity.ES_STOP_CPP == Settings.MessageSeverity ||
						Severity.ES_STOP_CPP_CI == Settings.MessageSeverity ||
						Severity.ES_STOP_IMMEDIATE == Settings.MessageSeverity)
					{
                        // Offered only when the current stop has one of the listed severities and
                        // the job prints, either physically or onto the image.
                        item = new Items(Items.ItemStyle.Link, (long)ButtonID.AdjustPrinterCounter, m_groups);
                        item.Description = ResourceString.LoadStr("ADJUST_PRINT_COUNT");

                        m_groups.Entries.Add(item);
                    }
				}

				if( ( IndexingFormat.None != JobSetup.IndexingFormat ) &&
					( IATemplateFormat.Fixed != Utils.GetIATemplateFormat() ) ) // NONE does not have any field adjust
				{
                    // Needs an indexing format and an image-address template that has fields to
                    // adjust.
                    item = new Items(Items.ItemStyle.Link, (long)ButtonID.AdjustIA, m_groups);
                    item.Description = ResourceString.LoadStr("ADJUST_IMAGE_ADDRESS");

                    m_groups.Entries.Add(item);
				}

				if( ( IndexingFormat.ImageAddress == JobSetup.IndexingFormat ) && ( false != JobSetup.BatchCountEnabled ) )
				{
                    item = new Items(Items.ItemStyle.Link, (long)ButtonID.AdjustBatchCounter, m_groups);
					item.Description = ResourceString.LoadStr("ADJUST_BATCH_COUNT");

					m_groups.Entries.Add(item);
				}


			}
			else
			{
				// The label can still be null here, which is why every branch checks it. A mode
				// not listed below only hides the counter graphics.
				CountArea.HideCounterGraphics(true);

				// Set text on Count Bitmap
				if( ScannerMode.CountOnlyMode == a_scannerMode ||
					ScannerMode.CountOnlyModeWithMultifeed == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("COUNT_ONLY_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("COUNT_ONLY_MSG"));
				}
				else if( ScannerMode.CountOnlyModeSimpleSorting == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("SIMPLE_SORTING_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("COUNT_ONLY_MSG"));
				}
				else if( ScannerMode.CountOnlyModePatchSorting == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("PATCH_SORTING_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("COUNT_ONLY_MSG"));
				}
				else if( ScannerMode.CountOnlyModeBarcodeSorting == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("BARCODE_SORTING_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("COUNT_ONLY_MSG"));
				}
				else if( ScannerMode.PatchTest == a_scannerMode ||
					ScannerMode.PatchReaderTest == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("PATCH_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("PATCH_TEST_MSG"));
				}
				else if( ScannerMode.PrintTest == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("PRINT_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("PRINT_TEST_MSG"));
				}
				else if( ScannerMode.ImageCalibration == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("IMAGE_CALIBRATION_TITLE") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("IMAGE_CAL_MSG"));
				}
				else if( ScannerMode.UddsCalibration == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("UDDS_CALIBRATION_TITLE") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("UDDS_CAL_MSG"));
				}
				else if( ScannerMode.MechCalibration == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("MECH_CALIBRATION") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("IMAGE_CAL_MSG"));
				}
				else if( ScannerMode.PatchReaderCalibration == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("PATCH_READER_CALIBRATION") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("IMAGE_CAL_MSG"));
				}
				else if( ScannerMode.MicrophoneTestCal == a_scannerMode )
				{
					CountArea.SetStateText( ResourceString.LoadStr("MICROPHONE_TEST") );
					if( null != m_labelText )
						m_labelText.Text = InsertBreak(ResourceString.LoadStr("IMAGE_CAL_MSG"));
				}

			}
		}

        /// <summary>
        /// For Japanese and Chinese UI languages, splits text into chunks of at most 15 characters
        /// that each end in a space, presumably so the label can wrap text written without spaces.
        /// Other languages get the text back unchanged, and empty text comes back empty. For
        /// example, 20 characters with no space become the first 15, a space, then the last 5.
        /// </summary>
        private string InsertBreak( string strOrig )
        {
			string strNew = null;
			int offset = 0;
			int idx = 0;
			int numperline = 15;

			switch( Settings.Language )
			{
				case "ja-JP":
				case "zh-CHS":
				case "zh-CHT":
					//insert break chars
					while (strOrig.Length - offset > numperline )
					{
						// Looks for a space only within the next 15 characters starting at offset.
						idx = strOrig.IndexOf(" ", offset, numperline);
						if( idx == -1 ) // Did not find a space break in our string, hard wrap here and oput a space at the end of our line
						{
							strNew += strOrig.Substring(offset, numperline);
							strNew +=  " ";
							offset = offset + numperline;
						}
						else // Found a space, override the spot in our new string.
						{
							// The chunk keeps the space it ends on, and offset moves past that
							// space; a space at index 9 with offset 0 gives a 10-character chunk
							// and an offset of 10.
							strNew += strOrig.Substring(offset, idx - offset + 1);
							offset = idx + 1;
						}
					}
					// Appends the remainder, which is at most 15 characters once the loop has
					// ended.
					strNew += strOrig.Substring(offset, strOrig.Length - offset);
					break;
				default:
					strNew = strOrig;
					break;
			}

            return strNew;
        }



		#endregion

	}
}
