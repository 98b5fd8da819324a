/*
 * Builds the job overrides list from the job setup, the host overrides and the current job
 * overrides, shows it in a scrolling item list above a button area, and reacts to taps on it.
 * CreateButtons fills m_groups once in the constructor. After that, OnClickItem and
 * OnNewADFHandling edit the same entry list in place, inserting dependent rows at fixed offsets
 * from the highlighted row or removing them, then rebuild the ItemScroll so its scrollbar flag
 * matches the new count. Each toggle writes its JobOverrides value and sends the matching scanner
 * message, and at most one pop-up is open at a time.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace EvteTo
{
	//=================================================================
	// class Overrides
	// This class defines all buttons in the job overrides menu.
	//=================================================================
    internal class Overrides : IDisposable
    {
        #region Disposing, Destructor

	    //-----------------------------------------------------------------
	    // <Disposing, Destructor > The routines dealing with Disposing, 
	    //   Destructor chores.
	    // About the disposition of overrides.
	    // 
	    // POST:
	    //     Item scroll and buttons are disposed, preventing memory leaks.
	    //-----------------------------------------------------------------
        public void Dispose() 
        {
            // And get rid of our unmanaged resources, so that we don't create the
            // infamous "memory leak."
            this.Dispose(true);
            // Dispose(true) has already released everything, so the runtime is told to skip
            // finalization for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the true path does any work, and every field it touches is a control. Each handler
        /// is unhooked before its control is disposed, and each field is then set to null, so a
        /// second call finds nothing left to release.
        /// </summary>
        protected virtual void Dispose(bool a_blDisposing)
        {
            if(a_blDisposing)
            {
                if (m_itemscroll != null)
                {
                    m_itemscroll.Click -= new EventHandler(this.OnClickItem);
                    m_itemscroll.Dispose();
                    m_itemscroll = null;
                }

                if (m_buttonarea != null)
                {
                    m_buttonarea.Hide();
                    m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
                    m_buttonarea.Dispose();
                    m_buttonarea = null;
                }

                if (m_groups != null)
                {
                    m_groups.Dispose();
                    m_groups = null;
                }

                if (m_documenthandling != null)
                {
                    m_documenthandling.Hide();
                    m_documenthandling.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnNewADFHandling);
                    m_documenthandling.Dispose();
                    m_documenthandling = null;
                }

               
                if (m_printoffset != null)
                {
                    m_printoffset.Hide();
                    m_printoffset.Dispose();
                    m_printoffset = null;
                }

               
                if (m_multifeedsensors != null)
                {
                    m_multifeedsensors.Hide();
                    m_multifeedsensors.Dispose();
                    m_multifeedsensors = null;
                }
            }
        }

        #endregion

        #region Event

	    //-----------------------------------------------------------------
	    // <Events > The Control's events.
	    //-----------------------------------------------------------------

        public event ButtonEventArgs.ButtonEventHandler Click;

        #endregion

        #region Members

        /// <summary>
        /// Parent the ItemScroll is rebuilt on each time the entry list changes length.
        /// </summary>
        private Control m_controlParent;
        /// <summary>
        /// Offset handed to the ButtonArea when it is created.
        /// </summary>
        private int m_iOffset;
        /// <summary>
        /// Replaced by a new instance whenever rows are added or removed, so HighlightedIndex must
        /// always be read from the current one.
        /// </summary>
        private ItemScroll m_itemscroll;
        /// <summary>
        /// Entry list shared by the scroll list and both click handlers; they index into Entries by
        /// the highlighted row, so the row order decides what each insert or remove offset hits.
        /// </summary>
        private Groups m_groups;
        private ButtonArea m_buttonarea;
        /// <summary>
        /// The three pop-ups are created on demand and closed at the start of every item click.
        /// </summary>
        private PopUpPrintOffset m_printoffset;
        private PopUpMultifeedSensors m_multifeedsensors;
        private PopUpDocumentHandling m_documenthandling;

        #endregion

        #region Constructor

	    //-----------------------------------------------------------------
	    // <OverridesMenu > The Constructor.
		// Sets up a new overrides menu.
		//-----------------------------------------------------------------
    
        public Overrides(Control a_controlParent,int a_iOffset)
        {
            // Layout stays suspended while the scroll list and button area are added, and resumes
            // once both are in place.
            a_controlParent.SuspendLayout();

            m_controlParent = a_controlParent;
            m_iOffset = a_iOffset;

			CountArea.SetStateText(ResourceString.LoadStr("OVERRIDES"));

            // Must run before the ItemScroll is built, because that constructor reads
            // m_groups.Entries.Count.
            this.CreateButtons();

            // The last argument is true only when more than three entries exist; for example four
            // rows give true and three give false.
            m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 
				43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, false, (m_groups.Entries.Count > 3));
            m_itemscroll.Click += new System.EventHandler(this.OnClickItem);

            m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
			m_itemscroll.SetItems( m_groups);
			m_buttonarea = new ButtonArea(a_controlParent, ButtonArea.ButtonAreaStyle.Diagnostics, a_iOffset);
			m_buttonarea.ClickEvent +=new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);

            a_controlParent.ResumeLayout();
        }
        #endregion

        #region Events
	    //-----------------------------------------------------------------
	    // <Events > The routines that react to events.
	    //-----------------------------------------------------------------

        //-------------------------------------------------------------
        // OnClick Button
        // Called whenever a button in the button area is clicked; the
        // click is passed on as a request to leave the overrides menu.
        //
        // PARAMS:
        //     a_objectSender - The sender of the message.
        //     a_buttoneventargs - Which button is registering an event.
        //
        // RETURN:
        //     None.
        //-------------------------------------------------------------
        private void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Nothing is raised when no handler is attached, and the button that was pressed is
            // not looked at.
            if(this.Click != null)
            {
               this.Click(this, new ButtonEventArgs(Utils.Button.ExitOverrides));
            }
		}

        /// <summary>
        /// Runs when the document handling pop-up reports a choice. The highlighted row is the row
        /// that opened the pop-up, so its Actual text is refreshed from
        /// JobOverrides.DocumentHandling. A mode outside the six listed leaves the text unchanged.
        /// </summary>
        private void OnNewADFHandling(object a_objectSender, System.EventArgs a_buttoneventargs) 
		{
			Items itemsADF = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			switch(JobOverrides.DocumentHandling)
			{
                case ADFHandling.Normal:
					itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_NORMAL");
					break;
				case ADFHandling.StackingImproved:
					itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_IMPROVED");
					break;
                case ADFHandling.StackingBest:
            		itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_BEST");
					break;

                case ADFHandling.Fragile:
            		itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_FRAGILE");
					break;

                case ADFHandling.Thick:
					itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THICK");
					break;

                case ADFHandling.Thin:
					itemsADF.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THIN");
					break;
			}
			// When the job setup has dual stacking, the row directly below the highlighted one is
			// removed for the Normal mode and added back for any other mode.
			if(JobOverrides.DocumentHandling == ADFHandling.Normal && JobSetup.DualStacking)
			{
				Items itemsDualStacking = m_groups.Entries[m_itemscroll.HighlightedIndex+1] as Items;
				m_groups.Entries.Remove(itemsDualStacking);
			}
			else if(JobSetup.DualStacking && JobOverrides.DocumentHandling != ADFHandling.Normal)
			{
				Items itemsDualStacking = null;
				// Reading one past the last entry throws, and the empty catch turns that into
				// null, which means no row follows.
				try
				{
					itemsDualStacking = m_groups.Entries[m_itemscroll.HighlightedIndex+1] as Items;
				}
				catch{}
				// 6 is the value of ButtonID.DualStacking, so a following row with that setting is
				// taken as the dual stacking row and is not added a second time.
				if((itemsDualStacking == null)||(itemsDualStacking.ScanSetting != 6))
				{
					Items items = new Items( m_groups);
					items.Description = ResourceString.LoadStr("DUAL_STACKING");
					if(JobOverrides.DualStacking)
					{
						items.Actual = ResourceString.LoadStr("ON");
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
					}
					items.ScanSetting = 6;
					items.Enabled = true;
					items.Selected = JobOverrides.DualStacking;
					m_groups.Entries.Insert(m_itemscroll.HighlightedIndex+1, items);
				}
			}
			// The scroll list is rebuilt rather than refreshed so that its scrollbar flag follows
			// the new entry count. The handler is unhooked first so the disposed list no longer
			// calls OnClickItem.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
				m_itemscroll.Dispose();
				m_itemscroll = null;
			}
			m_itemscroll = new ItemScroll(m_controlParent, CountArea.CountAreaHeight(), 
				43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, false, (m_groups.Entries.Count > 3));
			m_itemscroll.Click += new System.EventHandler(this.OnClickItem);
			m_itemscroll.SetItems( m_groups);
			// The SCB controller receives the chosen mode as its integer enum value, after the
			// list has been rebuilt.
			MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StackerOptionOverride,OCPClient.SCB, (int)JobOverrides.DocumentHandling));
		}

		//=================================================================
		// Function: OnClickItem
		// This routine is called when an item is clicked.
		//
		// Parameters:
		//		a_objectSender	-	sender
		//		a_eventargs		-	event data
		//=================================================================
		private void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// Read before the pop-ups are closed, so the row that was tapped is the one acted on.
			Items items = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			// Any pop-up left open by an earlier tap is hidden and released, so tapping another
			// row never leaves two pop-ups open.
			if (m_documenthandling != null)
			{
				m_documenthandling.Hide();
				m_documenthandling.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnNewADFHandling);

				m_documenthandling.Dispose();
				m_documenthandling = null;
			}

			if (m_printoffset != null)
			{
				m_printoffset.Hide();
				m_printoffset.Dispose();
				m_printoffset = null;
			}
			
			if (m_multifeedsensors != null)
			{
				m_multifeedsensors.Hide();
				m_multifeedsensors.Dispose();
				m_multifeedsensors = null;
			}

			// ScanSetting holds the ButtonID value cast to long, so each case matches the row type
			// set up in CreateButtons.
			switch(items.ScanSetting)
			{
                case (long)ButtonID.DisablePrint:
					// The checkbox state becomes the override directly: a checked row means
					// printing stays on.
					JobOverrides.PrintingEnabled = items.Selected;
					if(JobOverrides.PrintingEnabled)
					{
						items.Actual = ResourceString.LoadStr("ON");

						Items printer = new Items(m_groups);
						printer.Description = ResourceString.LoadStr("PRINT_OFFSET");
						printer.ScanSetting = (long)ButtonID.PrinterOffset;
						printer.PopUp = true;
						printer.IsSelectedEnabled = false;

						// The print offset link is placed directly below the toggle (two below
						// ran past the end when the sensors link had moved up or was absent).
						m_groups.Entries.Insert(m_itemscroll.HighlightedIndex + 1, printer);
						// Suspend the M-Msg for Printing
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 0));
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
						// Removes the print offset link, wherever it now sits.
						foreach (Items itemsPrinter in m_groups.Entries)
							if (itemsPrinter.ScanSetting == (long)ButtonID.PrinterOffset) { m_groups.Entries.Remove(itemsPrinter); break; }
						// Resume the M-Msg for Printing
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 2));
					}
					// Rebuilt for the same reason as in OnNewADFHandling: the row count has just
					// changed.
					if (m_itemscroll != null)
					{
						m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
						m_itemscroll.Dispose();
						m_itemscroll = null;
					}
					m_itemscroll = new ItemScroll(m_controlParent, CountArea.CountAreaHeight(), 
						43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, false, (m_groups.Entries.Count > 3));
					m_itemscroll.Click += new System.EventHandler(this.OnClickItem);
					m_itemscroll.SetItems( m_groups);
					break;

                case (long)ButtonID.DisableMultifeed:
					JobOverrides.MultifeedEnabled = items.Selected;
					if(JobOverrides.MultifeedEnabled)
					{
						items.Actual = ResourceString.LoadStr("ON");
						// The sensors link is added or removed only when UDDS sensitivity is not
						// Off, which is one of the conditions CreateButtons uses for that link.
						if(JobSetup.UDDSSensorSensitivity != eUDDSSensitivity.None)
						{
							Items itemsMultifeed = new Items(m_groups);
							itemsMultifeed.Description = ResourceString.LoadStr("MUTLIFEED_SENSORS");
							itemsMultifeed.ScanSetting = (long)ButtonID.ChangeMultifeedSensors;
							itemsMultifeed.PopUp = true;
							itemsMultifeed.IsSelectedEnabled = false;

							m_groups.Entries.Insert(m_itemscroll.HighlightedIndex + 1, itemsMultifeed);
						}
						// Suspend the M-Msg for multifeed detection
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 0));
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
						if(JobSetup.UDDSSensorSensitivity != eUDDSSensitivity.None)
						{
							// Removes the sensors link, wherever it now sits (CreateButtons puts
							// it below the printing toggle).
							foreach (Items itemsMultifeed in m_groups.Entries)
								if (itemsMultifeed.ScanSetting == (long)ButtonID.ChangeMultifeedSensors) { m_groups.Entries.Remove(itemsMultifeed); break; }
						}
						// Resume the M-Msg for multifeed detection
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 2));
					}
					if (m_itemscroll != null)
					{
						m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
						m_itemscroll.Dispose();
						m_itemscroll = null;
					}
					m_itemscroll = new ItemScroll(m_controlParent, CountArea.CountAreaHeight(), 
						43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, false, (m_groups.Entries.Count > 3));
					m_itemscroll.Click += new System.EventHandler(this.OnClickItem);
					m_itemscroll.SetItems( m_groups);
					break;

                case (long)ButtonID.ChangeMultifeedSensors:
					// The field was cleared at the top of this method, so a new pop-up is built on
					// every tap.
					if(m_multifeedsensors == null )  
						m_multifeedsensors = new PopUpMultifeedSensors();
					m_multifeedsensors.Show();
					m_multifeedsensors.DisableButtons(false);
					
					break;

                // Inverted: a checked row means the length check stays on, so AllowLongDocument is
                // set to the opposite of Selected, the same inversion used in CreateButtons.
                case (long)ButtonID.AllowLongDocument:
					JobOverrides.AllowLongDocument = !items.Selected;
					if(items.Selected)
					{
						items.Actual = ResourceString.LoadStr("ON");
						// Both the IPB and SCB controllers get the override, with 0 when the row
						// is checked and 2 when it is not.
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 0));
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 0));
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 2));
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 2));
					}
					break;
                case (long)ButtonID.OutputStacking:
					// Built fresh on each tap, with OnNewADFHandling hooked so the pop-up's choice
					// updates the highlighted row.
					if(m_documenthandling == null)  
					{
						m_documenthandling = new PopUpDocumentHandling();
						m_documenthandling.ClickEvent +=new ButtonEventArgs.ButtonEventHandler(this.OnNewADFHandling);
					}
					m_documenthandling.Show();
					break;
                case (long)ButtonID.PrinterOffset:
					// Like the other pop-ups, this one is recreated on every tap because the field
					// was cleared above.
					if(m_printoffset == null )  
						m_printoffset = new PopUpPrintOffset();
					m_printoffset.Show();
					break;

                case (long)ButtonID.DualStacking:
					// No rows depend on this toggle, so the list and scroll list are left as they
					// are.
					JobOverrides.DualStacking = items.Selected;
					if(items.Selected)
					{
						items.Actual = ResourceString.LoadStr("ON");
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.DualStackingOverride,OCPClient.SCB,0));
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.DualStackingOverride,OCPClient.SCB,
							2));
					}
					break;
			}
		}
		
        #endregion
    
   
        #region Buttons

        //=================================================================
        // Button IDs
        //=================================================================
        private enum ButtonID
        {
            /// <summary>
            /// Values run from 0 in declaration order and are stored in Items.ScanSetting as long;
            /// DualStacking is 6, the literal tested in OnNewADFHandling.
            /// </summary>
            DisableMultifeed,
            ChangeMultifeedSensors,
            DisablePrint,
            PrinterOffset,
            AllowLongDocument,
            OutputStacking,
            DualStacking,
            MaxButtons
        }



        //=================================================================
        // function CreateButtons
        /// <summary>
        /// This routine creates the list of override items shown in this menu.
        /// </summary>
        //=================================================================
        private void CreateButtons()
        {
            // Any earlier group is released first, so a repeat call rebuilds the list from
            // scratch.
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.None;
            m_groups.Title = ResourceString.LoadStr("OVERRIDES");
            m_groups.Entries = new System.Collections.ArrayList();

            Items items;
            // Rows are added in a fixed order, and the click handlers insert and remove rows at
            // offsets from that order. The document handling link appears only when dual stacking
            // is off in the job setup and HostOverrides.AdfHandling equals 0xffffffff.
            if(!JobSetup.DualStacking &&
				HostOverrides.AdfHandling == 0xffffffff)
			{
				items = new Items( Items.ItemStyle.Link, (long)ButtonID.OutputStacking, m_groups);
				items.Description = ResourceString.LoadStr("DOCUMENT_HANDLING");
				switch(JobOverrides.DocumentHandling)
                {
                    case ADFHandling.Normal:
					    items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_NORMAL");
					    break;
				    case ADFHandling.StackingImproved:
                        items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_IMPROVED");
					    break;
				    case ADFHandling.StackingBest:
					    items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_BEST");
					    break;
                    case ADFHandling.Fragile:
					    items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_FRAGILE");
					    break;
                    case ADFHandling.Thick:
					    items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THICK");
					    break;
                    case ADFHandling.Thin:
                        items.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THIN");
					    break;
				}
				m_groups.Entries.Add(items);
			}
			if(JobSetup.DualStacking)
			{
				// Dual stacking is offered when the document handling override is not Normal or
				// when the host AdfHandling value is nonzero.
				if( JobOverrides.DocumentHandling != ADFHandling.Normal ||
					HostOverrides.AdfHandling != 0)
				{
					items = new Items( Items.ItemStyle.CheckBox, (long)ButtonID.DualStacking, m_groups);
					items.Description = ResourceString.LoadStr("DUAL_STACKING");
					if (JobOverrides.DualStacking)
					{
						items.Actual = ResourceString.LoadStr("ON");
					}
					else
					{
						items.Actual = ResourceString.LoadStr("OFF");
					}
					items.Selected = JobOverrides.DualStacking;
					m_groups.Entries.Add(items);
				}
			}
			// The multifeed toggle appears on platforms other than Halo, or on Halo with the
			// Preview omit style. Even then it needs nonzero host misfeed detection and a job that
			// uses multifeed or IDP sensitivity.
			if (Settings.GetBlazePlatform() != BlazePlatform.Blaze || Settings.OmitStyle == Settings.OMITStyle.Toggle)
			{
				if( HostOverrides.MisfeedDetection != 0)
				{
					if( JobSetup.MultifeedEnabled || IDPSensitivity.None != JobSetup.IDPSensitivity)
					{
						items = new Items( Items.ItemStyle.CheckBox, (long)ButtonID.DisableMultifeed,	m_groups);
						items.Description = ResourceString.LoadStr("DISABLE_MULTIFEED");
						if (JobOverrides.MultifeedEnabled)
						{
							items.Actual = ResourceString.LoadStr("ON");
						}
						else
						{
							items.Actual = ResourceString.LoadStr("OFF");
						}
						items.Selected = JobOverrides.MultifeedEnabled;
						m_groups.Entries.Add(items);
					}
				}
			}
			// Both printing rows need printing in the job setup and a host value other than
			// PRINTING_DISABLED.
			if (JobSetup.PrintingEnabled && HostOverrides.PrintingDisabled != HostOverrides.PRINTING_DISABLED )
			{
				items = new Items( Items.ItemStyle.CheckBox, (long)ButtonID.DisablePrint,	m_groups);
				items.Description = ResourceString.LoadStr("DISABLE_PRINTING");
				if (JobOverrides.PrintingEnabled)
				{
					items.Actual = ResourceString.LoadStr("ON");
				}
				else
				{
					items.Actual = ResourceString.LoadStr("OFF");
				}
				items.Selected = JobOverrides.PrintingEnabled;
				m_groups.Entries.Add(items);
			}
			// The sensors link comes after the printing toggle and appears only while the
			// multifeed override is on and UDDS sensitivity is not Off.
			if(JobSetup.MultifeedEnabled && HostOverrides.MisfeedDetection != 0 &&
				JobOverrides.MultifeedEnabled && JobSetup.UDDSSensorSensitivity != eUDDSSensitivity.None)
			{
				items = new Items(Items.ItemStyle.Link, (long)ButtonID.ChangeMultifeedSensors, m_groups);
				items.Description = ResourceString.LoadStr("MUTLIFEED_SENSORS");
				m_groups.Entries.Add(items);
			}
			// The print offset link repeats the printing conditions and also needs the printing
			// override to be on.
			if (JobSetup.PrintingEnabled && HostOverrides.PrintingDisabled != HostOverrides.PRINTING_DISABLED &&
				JobOverrides.PrintingEnabled)
			{
				items = new Items( Items.ItemStyle.Link, (long)ButtonID.PrinterOffset,	m_groups);
				items.Description = ResourceString.LoadStr("PRINT_OFFSET");
				m_groups.Entries.Add(items);
			}
			// The long document row appears only when PerfectPageScanner returns true and the host
			// AllowMaxDocumentLength equals 0xffffffff.
			if(Settings.PerfectPageScanner() &&
				HostOverrides.AllowMaxDocumentLength == 0xffffffff)
			{
				items = new Items( Items.ItemStyle.CheckBox, (long)ButtonID.AllowLongDocument, m_groups);
				items.Description = ResourceString.LoadStr("DISABLE_LENGTH_CHECK_BATCH");
				// Text and checkbox are the inverse of AllowLongDocument, so allowing long
				// documents shows the row as OFF and unchecked.
				if(!JobOverrides.AllowLongDocument)
				{
					items.Actual = ResourceString.LoadStr("ON");
				}
				else
				{
					items.Actual = ResourceString.LoadStr("OFF");
				}
				items.Selected = !JobOverrides.AllowLongDocument;
				m_groups.Entries.Add(items);
			}
        }
        #endregion
    }
}
