/*
 * Drives the scanning screen, in one of two modes. In normal scanning, and outside count-only
 * jobs, it builds a list of run-time overrides from job, host and settings flags; clicking an item
 * sends the matching scanner message to the SCB or IPB, or updates counters. In a diagnostic test
 * mode it shows a picture box for test graphics and sets a title in the count area; the patch test
 * modes also attach a PatchTestTabbedTable that receives patch data. The button area's Cancel
 * either ends the job or stops count-only transport. Dispose unhooks handlers before releasing
 * controls and bitmaps.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// This class defines the state machine for handling Scanning.
    /// </summary>
    internal class Scanning : IDisposable
    {
        #region definitions for accessibility
        /// <summary>
        /// Each value is stored as an item's ScanSetting and read back in OnClickItem,
        /// ClearSelectedItems and CounterToggled, so changing a value changes how those methods
        /// treat an item.
        /// </summary>
        private enum ButtonID
        {
            OmitMultifeed,
            OmitPrint,
            OmitLengthCheck,
            ToggleMisfeedDetection,
            TogglePrinting,
            ToggleLengthCheck,
            TogglePatchDetection,
            OmitPatch,
            EndBatch,
            ToggleCounter,
            ResetUserCounter,
            // please add any new buttons above the Max Button list.
            MaxButtons
        }

        #region state member variables
        // a public event to notify the state controller that this state is complete
        public event ButtonEventArgs.ButtonEventHandler Click;

        // the control that this state owns
        private Control         m_controlParent;

        // all ui states have the same offset to the next state
        private int             m_iOffset;

        // the scroll control
        private ItemScroll      m_itemscroll;

        // the list of items to display
        private Groups          m_groups;

        // the button area control
        private ButtonArea      m_buttonarea;

        // the scanning mode we are in
        private ScannerMode     m_scannerMode;

        // the picture box used by the test modes
        private PictureBox      m_picturebox;

        // the patch test table
        private PatchTestTabbedTable m_patchTestTable;

        // the bitmap holding the patch table
        private Bitmap          m_bitmapPatchTable;

        // the font and brush used to draw the patch counts
        private Font            m_patchFont;
        /// <summary>
        /// The font and brush set last by DrawTogglePatchTotal are reused by DrawTogglePatchData to
        /// draw the counts in the same style.
        /// </summary>
        private Brush           m_patchBrush;

        // the size of the total text
        private SizeF           m_totalTextSize;

        // positions of the patch counts
        private int             m_frontCountXCenter;
        /// <summary>
        /// Horizontal centre of the rear count: three quarters of the bitmap width. For a 640-pixel
        /// bitmap this is 480, and the front centre is 160.
        /// </summary>
        private int             m_rearCountXCenter;
        /// <summary>
        /// Top of the count row, shared by the front and rear counts, so redrawing one count erases
        /// and paints at the same height as the other.
        /// </summary>
        private int             m_CountYPos;
        #endregion

        public void Dispose()
        {
            // Suppressing finalization is correct here because the finalizer only calls
            // Dispose(false), which releases nothing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed controls and bitmaps are released only when a_blDisposing is true. Each field is
        /// nulled after disposal, so calling Dispose a second time skips every block.
        /// </summary>
        protected virtual void Dispose(bool a_blDisposing)
        {
            if (a_blDisposing)
            {
                if(m_itemscroll != null)
                {
                    // Handlers are removed before each control is disposed, so no click can reach
                    // this object during or after teardown.
                    m_itemscroll.Click -= new EventHandler(OnClickItem);
                    m_itemscroll.Dispose();
                    m_itemscroll = null;
                }

                if(m_buttonarea != null)
                {
                    m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                    m_buttonarea.Dispose();
                    m_buttonarea = null;
                }

                if(m_groups != null)
                {
                    m_groups.Dispose();
                    m_groups = null;
                }

                if(m_picturebox != null)
                {
                    m_picturebox.Dispose();
                    m_picturebox = null;
                }

                if (m_bitmapPatchTable != null)
                {
                    m_bitmapPatchTable.Dispose();
                    m_bitmapPatchTable = null;
                }

                // The patch test table is disposed after the picture box it was given.
                if(m_patchTestTable != null)
                {
                    m_patchTestTable.Dispose();
                    m_patchTestTable = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// The constructor for Scanning
        /// </summary>
        /// <param name="a_controlParent">The parent panel to write to</param>
        /// <param name="a_iOffset">The offset of the next panel</param>
        /// <param name="a_scannerMode">The scanning mode we are in</param>
        public Scanning(Control a_controlParent, int a_iOffset, ScannerMode a_scannerMode)
        {
            // default our member variables
            m_controlParent = a_controlParent;
            // Stored so CreateButtons can hand the parent to the patch test table later.
            m_iOffset = a_iOffset;
            m_scannerMode = a_scannerMode;

            // Count-only jobs take the diagnostic layout even in normal mode, so no override list
            // is shown during them.
            if ((m_scannerMode == ScannerMode.None) && (!JobSetup.CountOnlyMode))
            {
                CreateButtons(m_scannerMode);
                // The entry count decides whether the scroll shows a scrollbar: more entries than
                // visible rows turns it on.
                int length = m_groups.Entries.Count;
                // With patch detection and indexing both active, the scroll shows only 2 rows and
                // leaves room for the image address area. Its scrollbar appears past 2 entries;
                // otherwise past 3.
                if ((Settings.PatchDetectionSource != PatchDetectionSource.NoPatchDetection) && (JobSetup.IndexingFormat != IndexingFormat.None))
                {
                    m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 43, 2, ItemScroll.ItemStyle.ScanningWithIA, true, (length > 2) ? true : false);
                    // Publishes the scroll's image address area on MainUi and marks it as
                    // scanning, so other parts of the UI can update it through MainUi.
                    MainUi.m_imageAddressArea = m_itemscroll.m_rImageAddressArea;
                    m_itemscroll.m_rImageAddressArea.ScannerState = ScannerState.Scanning;
                }
                else
                {
                    m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Scanning, true, (length > 3) ? true : false);
                }
                m_buttonarea = new ButtonArea(a_controlParent, ButtonArea.ButtonAreaStyle.Scanning, a_iOffset);
                m_itemscroll.Click += new EventHandler(OnClickItem);

                // The style is set after CreateButtons and just before SetItems, so the list is
                // drawn in the popup-selection style.
                m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
                m_itemscroll.SetItems(m_groups);

                CountArea.SetStateText(ResourceString.LoadStr("SCANNING"));
            }
            else
            {
                m_buttonarea = new ButtonArea(a_controlParent, ButtonArea.ButtonAreaStyle.EnabledDiagnostics, a_iOffset);

                // Show the designated graphic
                using (Bitmap image = Utils.GetGraphic("FrameScanning.FrameTop.png"))
                {
                    m_picturebox = new PictureBox();
                    m_picturebox.Top    = CountArea.CountAreaHeight();
                    m_picturebox.Left   = 0;
                    m_picturebox.Width  = a_controlParent.ClientRectangle.Width;
                    // The picture box fills the space between the count area and the button area,
                    // less the frame graphic's height, the offset and 2 more pixels. For example,
                    // a 455-pixel parent with a 60-pixel button area, a 20-pixel frame and offset
                    // 10 gives 455 - 60 - 20 - 10 - 2 = 363. The graphic is loaded only to read
                    // its height and is disposed by the using block.
                    m_picturebox.Height = a_controlParent.ClientRectangle.Height - m_buttonarea.AreaHeight - image.Height - a_iOffset - 2;
                    m_picturebox.BackColor = Utils.color_GCG_DK_GRAY;
                    Utils.UseParent(ref m_picturebox, a_controlParent);
                    m_picturebox.BringToFront();
                }

                // Called after the picture box exists, because the patch test modes pass
                // m_picturebox to the PatchTestTabbedTable.
                CreateButtons(a_scannerMode);
            }

            // hookup the button handlers
            m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
        }

        ~Scanning()
        {
            // Passes false, so the finalizer touches no managed objects.
            Dispose(false);
        }


        /// <summary>
        /// Passes up new patch data form Controller
        /// </summary>
        /// <param name="data">The data sent</param>
        public void UpdatePatchData(byte[] data)
        {
            // Valid only in PatchTest or PatchReaderTest mode. In any other mode m_patchTestTable
            // is never created and stays null.
            m_patchTestTable.UpdatePatchData(data);
        }

        /// <summary>
        /// Clears the checkbox selection on all selected items.
        /// </summary>
        public void ClearSelectedItems()
        {
            bool redraw = false;

            if (m_groups.Entries != null)
            {
                // Only checkbox items other than the toggles are cleared, so one-shot omit choices
                // reset while on/off toggles keep their state.
                foreach (Items i in m_groups.Entries)
                {
                    switch ((ButtonID)i.ScanSetting)
                    {
                        case ButtonID.ToggleMisfeedDetection:
                        case ButtonID.TogglePrinting:
                        case ButtonID.ToggleLengthCheck:
                        case ButtonID.TogglePatchDetection:
                        case ButtonID.ToggleCounter:
                            // Toggle items keep their Selected flag, because it mirrors a lasting
                            // on/off override rather than a single omit request.
                            continue;

                        default:
                            if ((i.Style == Items.ItemStyle.CheckBox) && (i.Selected))
                            {
                                i.Selected = false;
                                redraw = true;
                            }
                            break;
                    }
                }
            }

            if (m_itemscroll != null)
            {
                if (redraw)
                {
                    // The scroll is redrawn only when at least one checkbox actually changed,
                    // which avoids needless redraws.
                    m_itemscroll.SetItems(m_groups);
                }
            }
        }

        /// <summary>
        /// A getter function to get the bitmap contained using the picture box.
        /// </summary>
        /// <returns>The bitmap contained in the UI</returns>
        public Bitmap GetPatchBmp()
        {
            if ((m_picturebox != null) && (m_picturebox.Image != null) && (m_picturebox.Image != null))
            {
                // Returns a new Bitmap copy, so the caller owns it and may dispose it without
                // affecting the displayed image. Returns null when no picture box or image exists.
                return new Bitmap(m_picturebox.Image);
            }

            return null;
        }

        /// <summary>
        /// A setter function to set the Bitmap object to the picture box.
        /// </summary>
        /// <param name="a_patchBmp">The bitmap</param>
        public void SetPatchBmp(Bitmap a_patchBmp)
        {
            if (m_bitmapPatchTable != null)
            {
                m_bitmapPatchTable.Dispose();
                m_bitmapPatchTable = null;
            }
            // Keeps a private copy, so the caller may dispose a_patchBmp once this returns.
            m_bitmapPatchTable = (a_patchBmp != null) ? new Bitmap(a_patchBmp) : null;

            if (m_picturebox != null)
            {
                if (m_picturebox.Image != null)
                {
                    // The old image is disposed before the new one is assigned.
                    m_picturebox.Image.Dispose();
                    m_picturebox.Image = null;
                }

                if (a_patchBmp != null)
                {
                    // The picture box shows the private copy rather than the caller's bitmap.
                    m_picturebox.Image = m_bitmapPatchTable;
                    m_picturebox.Update();
                }
            }
        }

        /// <summary>
        /// This function toggles the counting of user counting.
        /// </summary>
        public void CounterToggled()
        {
            // Runs after CountArea.ToggleCounter, so Settings.Counter already holds the new
            // counter type. Switching to the user counter adds a Reset User Counter action;
            // switching away removes it.
            if (Settings.Counter == Settings.CounterType.UserCounter)
            {
                // Reset User Counter
                string str = ResourceString.LoadStr("RESET_USER_COUNTER");
                Items l_resetItem = new Items(Items.ItemStyle.Action, (long)ButtonID.ResetUserCounter, m_groups);
                l_resetItem.Description = str;

                int id = 0;
                // id counts entries until the ToggleCounter entry is found. The reset item goes
                // two places before it, or at the start if ToggleCounter is at index 0 or 1. For
                // example, with ToggleCounter at index 4 the reset item is inserted at index 2.
                foreach (Items l_entry in m_groups.Entries)
                {
                    if (l_entry.ScanSetting == (long)ButtonID.ToggleCounter)
                    {
                        if (id > 1)
                        {
                            m_groups.Entries.Insert(id - 2, l_resetItem);
                        }
                        else
                        {
                            m_groups.Entries.Insert(0, l_resetItem);
                        }

                        // One row is inserted before the view, so FirstInView and Highlight move
                        // up by one to keep the same rows visible and highlighted.
                        m_groups.FirstInView++;
                        m_groups.Highlight++;

                        m_itemscroll.SetItems(m_groups);
                        // Stops right after the insert, because changing the ArrayList during
                        // foreach would invalidate the enumerator.
                        break;
                    }
                    id++;
                }
            }
            else if (Settings.UserCounterEnabled)
            {
                // Removal happens only if user counting exists at all, and only the first
                // ResetUserCounter entry is removed.
                foreach (Items l_resetItem in m_groups.Entries)
                {
                    if (l_resetItem.ScanSetting == (long)ButtonID.ResetUserCounter)
                    {
                        m_groups.Entries.Remove(l_resetItem);
                        // The view and highlight indices step back by one to match the removed
                        // row.
                        m_groups.FirstInView--;
                        m_groups.Highlight--;

                        m_itemscroll.SetItems(m_groups);
                        // The break after Remove is needed, because continuing the foreach over
                        // the modified list would throw.
                        break;
                    }
                }
            }
        }
        #region event handlers

        /// <summary>
        /// Handler for when a ui button is clicked.
        /// </summary>
        /// <param name="a_objectSender">The UI that sent the event</param>
        /// <param name="a_buttoneventargs">The button event argument</param>
        private void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            try
            {
                // Null arguments are ignored, and any exception below is traced and swallowed, so
                // a failed button press never propagates out of the UI event.
                if (a_buttoneventargs == null)
                {
                    return;
                }

                switch (a_buttoneventargs.Button)
                {
                    case Utils.Button.Cancel:
                        // In SCB count-only mode, Cancel stops the transport and tells the state
                        // controller that count-only mode has ended. Otherwise it asks the IPB to
                        // end the job.
                        if (Settings.SCBCountOnlyMode)
                        {
                            InternalMsg stopMsg = new InternalMsg(ScannerMessage.StopTransport, OCPClient.SCB);
                            MessageMgr.SendMessage(stopMsg);
                            if (Click != null)
                            {
                                Click(this, new ButtonEventArgs(Utils.Button.EndCountOnlyMode));
                            }
                        }
                        else
                        {
                            InternalMsg msg = new InternalMsg(ScannerMessage.EndOfJob, OCPClient.IPB);
                            MessageMgr.SendMessage(msg);
                        }
                        break;
                     
                    default:
                        // Every button except Cancel is only traced.
                        SystemManager.Trace("Unhandled button event : " + a_buttoneventargs.Button);
                        break;
                }
            }
            catch (Exception e)
            {
                SystemManager.Trace("Caught exception handling button press in scanning state:" + e.Message);
            }
        }

        /// <summary>
        /// This function handles all the item click events.
        /// </summary>
        /// <param name="a_objectSender">The UI that sent the event</param>
        /// <param name="a_eventargs">The event argument</param>
        private void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            // Depends on the scroll's row index matching the index in m_groups.Entries, which
            // holds because SetItems was given m_groups.
            Items l_item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            ButtonID l_scanSetting = (ButtonID)l_item.ScanSetting;
            switch (l_scanSetting)
            {
                // Omit Multifeed
                case ButtonID.OmitMultifeed:
                    Settings.ToggleMultifeedState = l_item.Selected;
                    // The checkbox state goes out as 1 when selected and 0 when not.
                    InternalMsg multifeedMsg = new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, Convert.ToInt32(l_item.Selected));
                    MessageMgr.SendMessage(multifeedMsg);
                    break;

                // Omit Print
                case ButtonID.OmitPrint:
                    Settings.TogglePrinterState = l_item.Selected;
                    InternalMsg printingMsg = new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, Convert.ToInt32(l_item.Selected));
                    MessageMgr.SendMessage(printingMsg);
                    break;

                // Omit Length Check
                case ButtonID.OmitLengthCheck:
                    Settings.ToggleMaxDocumentLengthState = l_item.Selected;
                    // The length override goes to both the IPB and the SCB, so both apply the same
                    // document-length rule.
                    InternalMsg lengthMsg = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB,Convert.ToInt32(l_item.Selected));
                    MessageMgr.SendMessage(lengthMsg);
                    InternalMsg lengthMsgSCB = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, Convert.ToInt32(l_item.Selected));
                    MessageMgr.SendMessage(lengthMsgSCB);
                    break;

                // Toggle Misfeed Detection
                case ButtonID.ToggleMisfeedDetection:
                    // The stored flag flips first, then the SCB gets 0 for enabled or 2 for
                    // disabled, and the item's status text shows ON or OFF.
                    JobOverrides.MultifeedEnabled = !JobOverrides.MultifeedEnabled;
                    if (JobOverrides.MultifeedEnabled)
                    {
                        InternalMsg togMultifeedMsg = new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 0);
                        MessageMgr.SendMessage(togMultifeedMsg);
                        l_item.Actual = ResourceString.LoadStr("ON");
                    }
                    else
                    {
                        InternalMsg togMultifeedMsg = new InternalMsg(ScannerMessage.SuspendMultifeeds, OCPClient.SCB, 2);
                        MessageMgr.SendMessage(togMultifeedMsg);
                        l_item.Actual = ResourceString.LoadStr("OFF");
                    }
                    break;

                // Toggle Printing
                case ButtonID.TogglePrinting:
                    // Same flip-then-send pattern as misfeed detection: 0 when printing is
                    // enabled, 2 when it is disabled.
                    JobOverrides.PrintingEnabled = !JobOverrides.PrintingEnabled;
                    if (JobOverrides.PrintingEnabled)
                    {
                        InternalMsg toggleMsg = new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 0);
                        MessageMgr.SendMessage(toggleMsg);
                        l_item.Actual = ResourceString.LoadStr("ON");
                    }
                    else
                    {
                        InternalMsg toggleMsg = new InternalMsg(ScannerMessage.SuspendPrinting, OCPClient.SCB, 2);
                        MessageMgr.SendMessage(toggleMsg);
                        l_item.Actual = ResourceString.LoadStr("OFF");
                    }
                    break;

                // Toggle Max Length Check
                case ButtonID.ToggleLengthCheck:
                    // Unlike the other toggles, this reads the checkbox state instead of flipping
                    // a stored flag. Selected means the length check is on, so long documents are
                    // not allowed. Both the IPB and the SCB get 0 for on and 2 for off.
                    JobOverrides.AllowLongDocument = !l_item.Selected;
                    if (l_item.Selected)
                    {
                        l_item.Actual = ResourceString.LoadStr("ON");
                        InternalMsg turnOnMsg = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 0);
                        MessageMgr.SendMessage(turnOnMsg);
                        InternalMsg turnOnMsgSCB = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 0);
                        MessageMgr.SendMessage(turnOnMsgSCB);
                    }
                    else
                    {
                        l_item.Actual = ResourceString.LoadStr("OFF");
                        InternalMsg turnOffMsg = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.IPB, 2);
                        MessageMgr.SendMessage(turnOffMsg);
                        InternalMsg turnOffMsgSCB = new InternalMsg(ScannerMessage.MaxDocLenghtOverride, OCPClient.SCB, 2);
                        MessageMgr.SendMessage(turnOffMsgSCB);
                    }
                    break;

                // Reset User Counter
                case ButtonID.ResetUserCounter:
                    Settings.ResetUserCounter();
                    // Refreshes the displayed count immediately from the reset value.
                    CountArea.SetCount(Settings.UserCount);
                    break;

                // Toggle Counter
                case ButtonID.ToggleCounter:
                    // Any failure while switching counters is ignored, which leaves the list
                    // unchanged. CounterToggled must run after ToggleCounter so it sees the new
                    // counter type.
                    try
                    {
                        CountArea.ToggleCounter();
                        CounterToggled();
                    }
                    catch
                    {
                    }
                    break;

                // Toggle Patch
                case ButtonID.OmitPatch:
                    // The state is stored in Settings first, so a rebuilt list preselects it; the
                    // message then carries it as 1 or 0.
                    Settings.TogglePatchState = l_item.Selected;
                    InternalMsg togPatchMsg = new InternalMsg(ScannerMessage.OmitPatch, OCPClient.SCB, Convert.ToInt32(Settings.TogglePatchState));
                    MessageMgr.SendMessage(togPatchMsg);
                    break;

                // End Batch
                case ButtonID.EndBatch:
                    InternalMsg endBatchMsg = new InternalMsg(ScannerMessage.EndOfBatch, OCPClient.SCB);
                    MessageMgr.SendMessage(endBatchMsg);
                    break;

                default:
                    SystemManager.Trace("Unsupported item click received");
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Create all the ui buttons.
        /// </summary>
        private void CreateButtons(ScannerMode a_scannerMode)
        {
            // Entry order matters: it sets the order of rows on screen, and CounterToggled
            // positions the reset item relative to the ToggleCounter entry.
            if (a_scannerMode == ScannerMode.None)
            {
                // make sure the group is not already allocated
                if (m_groups != null)
                {
                    m_groups.Dispose();
                    m_groups = null;
                }

                m_groups = new Groups();
                m_groups.Type = Groups.GroupType.None;
                m_groups.Title = ResourceString.LoadStr("SCANNING");
                Items l_item;
                m_groups.Entries = new System.Collections.ArrayList();

                // On the BLAZE platform, or when the user omit style is disabled, a one-shot Omit
                // Multifeed checkbox is offered. Otherwise a persistent misfeed detection toggle
                // with ON/OFF text is offered. Both require HostOverrides.MisfeedDetection to be
                // nonzero.
                if ((Settings.GetBlazePlatform() == BlazePlatform.Blaze) || (Settings.OmitStyle == Settings.OMITStyle.Single))
                {
                    // Omit Multifeed
                    if (JobOverrides.MultifeedEnabled &&
                        (HostOverrides.MisfeedDetection != 0))
                    {
                        l_item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.OmitMultifeed, m_groups);
                        l_item.Description = ResourceString.LoadStr("OMIT_MULTIFEED");
                        l_item.Selected = Settings.ToggleMultifeedState;
                        m_groups.Entries.Add(l_item);
                    }
                }
                else
                {
                    // Multifeed is enabled
                    if (JobSetup.MultifeedEnabled || (IDPSensitivity.None != JobSetup.IDPSensitivity))
                    {
                        if (HostOverrides.MisfeedDetection != 0)
                        {
                            // Toggle Misfeed Detection
                            l_item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.ToggleMisfeedDetection, m_groups);
                            l_item.Description = ResourceString.LoadStr("MISFEED_DETECTION");
                            if (JobOverrides.MultifeedEnabled)
                            {
                                l_item.Actual = ResourceString.LoadStr("ON");
                            }
                            else
                            {
                                l_item.Actual = ResourceString.LoadStr("OFF");
                            }
                            l_item.Selected = JobOverrides.MultifeedEnabled;
                            m_groups.Entries.Add(l_item);
                        }
                    }
                }

                // Omit Print
                if (JobOverrides.PrintingEnabled &&
                    (HostOverrides.PrintingDisabled != HostOverrides.PRINTING_DISABLED))
                {
                    l_item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.OmitPrint, m_groups);
                    l_item.Description = ResourceString.LoadStr("OMIT_PRINT");
                    // Preselected from the stored printer state, so reopening the screen shows the
                    // earlier omit choice.
                    l_item.Selected = Settings.TogglePrinterState;
                    m_groups.Entries.Add(l_item);
                }

                // Suspend Patch Detection
                if (JobSetup.IndexingFormat != IndexingFormat.None)
                {
                    // Toggle Patch Detection
                    l_item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.OmitPatch, m_groups);
                    l_item.Description = ResourceString.LoadStr("OMIT_PATCH");
                    l_item.Selected = Settings.TogglePatchState;
                    m_groups.Entries.Add(l_item);
                }

                // Allow the user to manually end a batch
                if ((JobSetup.IndexingFormat == IndexingFormat.ImageAddress) && (JobSetup.BatchCountEnabled))
                {
                    // This item is built with the plain constructor and IsSelectedEnabled set to
                    // false, so it acts as an action rather than a checkbox. For that reason
                    // ClearSelectedItems never clears it.
                    l_item = new Items(m_groups);
                    l_item.Description = ResourceString.LoadStr("END_BATCH");
                    l_item.Actual = "";
                    l_item.ScanSetting = (long)ButtonID.EndBatch;
                    l_item.Enabled = true;
                    l_item.IsSelectedEnabled = false;
                    m_groups.Entries.Add(l_item);
                }

                // Reset User Counter
                if (Settings.UserCounterEnabled && Settings.Counter == Settings.CounterType.UserCounter)
                {
                    // Added only when the user counter is both enabled and currently active. Later
                    // switches add or remove it through CounterToggled.
                    l_item = new Items(m_groups);
                    l_item.Description = ResourceString.LoadStr("RESET_USER_COUNTER");
                    l_item.Actual = "";
                    l_item.ScanSetting = (long)ButtonID.ResetUserCounter;
                    l_item.Enabled = true;
                    l_item.IsSelectedEnabled = false;
                    m_groups.Entries.Add(l_item);
                }

                // Omit Max Document Length Check
                if (Settings.PerfectPageScanner() && !JobOverrides.AllowLongDocument &&
                    (HostOverrides.AllowMaxDocumentLength == uint.MaxValue))
                {
                    l_item = new Items(Items.ItemStyle.CheckBox, (long)ButtonID.OmitLengthCheck, m_groups);
                    l_item.Description = ResourceString.LoadStr("DISABLE_LENGTH_CHECK");
                    l_item.Selected = Settings.ToggleMaxDocumentLengthState;
                    m_groups.Entries.Add(l_item);
                }

                // Enable UserCounter and BatchCount simultaneously
                if (Settings.UserCounterEnabled || JobSetup.BatchCountEnabled)
                {
                    // Appended last when either a user counter or batch counting exists;
                    // CounterToggled relies on finding it to place the reset item.
                    l_item = new Items(Items.ItemStyle.Action, (long)ButtonID.ToggleCounter, m_groups);
                    l_item.Description = ResourceString.LoadStr("TOGGLE_COUNTER");
                    m_groups.Entries.Add(l_item);
                }
            }
            else
            {
                //Hiding counter related graphics incase of Test options like count only test/ imge calibration / .....
                CountArea.HideCounterGraphics(true);     

                if ((ScannerMode.CountOnlyMode == a_scannerMode) || (ScannerMode.CountOnlyModeWithMultifeed == a_scannerMode))
                {
                    CountArea.SetStateText(ResourceString.LoadStr("COUNT_ONLY_TEST"));
                }
                else
                {
                    if (ScannerMode.CountOnlyModeSimpleSorting == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("SIMPLE_SORTING_TEST"));
                    }
                    else if ((ScannerMode.PatchTest == a_scannerMode) || (ScannerMode.PatchReaderTest == a_scannerMode))
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("PATCH_TEST"));
                        // The patch test table is created at most once per instance and draws into
                        // the picture box created in the constructor.
                        if (m_patchTestTable == null)
                        {
                            m_patchTestTable = new PatchTestTabbedTable(m_controlParent, m_picturebox, a_scannerMode);
                        }
                    }
                    else if (ScannerMode.PrintTest == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("PRINT_TEST"));
                    }
                    else if (ScannerMode.ImageCalibration == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("IMAGE_CALIBRATION_TITLE"));
                    }
                    else if (ScannerMode.UddsCalibration == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("UDDS_CALIBRATION_TITLE"));
                    }
                    else if (ScannerMode.MechCalibration == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("MECH_CALIBRATION"));
                    }
                    else if (ScannerMode.PatchReaderCalibration == a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("PATCH_READER_CALIBRATION"));
                    }
                    else if (ScannerMode.MicrophoneTestCal== a_scannerMode)
                    {
                        CountArea.SetStateText(ResourceString.LoadStr("MICROPHONE_TEST"));
                    }
                }
            }
        }

        /// <summary>
        /// This function draws the total text for toggle patches
        /// </summary>
        private void DrawTogglePatchTotal()
        {
            // Builds the patch total display: the heading centred at the top, FRONT centred at a
            // quarter of the width and REAR at three quarters, and a zero under each label.
            m_patchFont = Utils.CreateFont(14);
            m_patchBrush = new SolidBrush(Utils.staticTextColor);

            // Needs m_picturebox to exist, because the bitmap is sized to it.
            m_bitmapPatchTable = new Bitmap(m_picturebox.Width, m_picturebox.Height);
            string strTotal = ResourceString.LoadStr("TOGGLE_COUNT");
            string strCount = "0";
            using (Graphics g = Graphics.FromImage(m_bitmapPatchTable))
            {
                using (SolidBrush sBrush = new SolidBrush(Utils.colorMID_BACKGROUND))
                {
                    m_totalTextSize = g.MeasureString(strTotal, m_patchFont);
                    g.FillRectangle(sBrush, 0, 0, m_bitmapPatchTable.Width, m_bitmapPatchTable.Height);
                    g.DrawString(strTotal, m_patchFont, m_patchBrush, (m_bitmapPatchTable.Width / 2 - m_totalTextSize.Width / 2), 0);

                    string strFront = ResourceString.LoadStr("FRONT");
                    System.Drawing.SizeF sizeFront = g.MeasureString(strFront, m_patchFont);
                    m_frontCountXCenter = m_bitmapPatchTable.Width / 4;
                    // This first value is overwritten at the count row below; only the second
                    // assignment is kept.
                    m_CountYPos = (int)m_totalTextSize.Height + (int)sizeFront.Height;
                    g.DrawString(strFront, m_patchFont, m_patchBrush, m_frontCountXCenter - (sizeFront.Width / 2), m_totalTextSize.Height + sizeFront.Height);

                    string strRear = ResourceString.LoadStr("REAR");
                    System.Drawing.SizeF sizeRear = g.MeasureString(strRear, m_patchFont);
                    m_rearCountXCenter = 3 * m_bitmapPatchTable.Width / 4;
                    g.DrawString(strRear, m_patchFont, m_patchBrush, m_rearCountXCenter - (sizeRear.Width / 2), m_totalTextSize.Height + sizeFront.Height);

                    // The 14-point label font and brush are released and replaced by a 26-point
                    // font in the variable text colour. These stay in the fields for
                    // DrawTogglePatchData.
                    if (m_patchFont != null)
                    {
                        m_patchFont.Dispose();
                        m_patchFont = null;
                    }
                    if (m_patchBrush != null)
                    {
                        m_patchBrush.Dispose();
                        m_patchBrush = null;
                    }

                    m_patchFont = Utils.CreateFont(26);
                    m_patchBrush = new SolidBrush(Utils.variableTextColor);
                    System.Drawing.SizeF sizeCount = g.MeasureString(strCount, m_patchFont);
                    // The count row sits one label height below the labels: heading height plus
                    // twice the label height. For example, a 20-pixel heading and 15-pixel labels
                    // place the counts at y = 50.
                    m_CountYPos = (int)(m_totalTextSize.Height + ((int)sizeFront.Height * 2));
                    g.DrawString(strCount, m_patchFont, m_patchBrush, (m_frontCountXCenter - (sizeCount.Width / 2)), m_CountYPos);
                    g.DrawString(strCount, m_patchFont, m_patchBrush, (m_rearCountXCenter - (sizeCount.Width / 2)), m_CountYPos);
                }
            }

            if (m_picturebox.Image != null)
            {
                m_picturebox.Image.Dispose();
                m_picturebox.Image = null;
            }
            // The previous picture box image is disposed before this bitmap is assigned.
            m_picturebox.Image = m_bitmapPatchTable; ;
            m_picturebox.Show();
        }

        /// <summary>
        /// This function draws the patch data, only the count itself
        /// </summary>
        private void DrawTogglePatchData(byte[] a_data)
        {
            // Reads two counts from the message at fixed offsets; the trace lines label them front
            // and rear.
            int patchFrontCount = ExternalComm.GetMsgData(a_data, 88);
            int patchRearCount = ExternalComm.GetMsgData(a_data, 216);

            SystemManager.Trace("DrawTogglePatchData>>>");
            SystemManager.Trace(string.Format("Front Vertical Type 4 = {0}", ExternalComm.GetMsgData(a_data, 88)));
            SystemManager.Trace(string.Format("Rear Vertical Type 4 = {0}", ExternalComm.GetMsgData(a_data, 216)));

            // Draws only after DrawTogglePatchTotal has created the bitmap and set the font, brush
            // and count positions; otherwise nothing is drawn.
            if (m_bitmapPatchTable != null)
            {
                using (Graphics g = Graphics.FromImage(m_bitmapPatchTable))
                {
                    using (SolidBrush sBrush = new SolidBrush(Utils.colorMID_BACKGROUND))
                    {
                        SizeF sizeFrontCount = g.MeasureString(patchFrontCount.ToString(), m_patchFont);
                        float x = m_frontCountXCenter - sizeFrontCount.Width / 2;
                        float y = m_CountYPos;
                        // Paints background over a rectangle the size of the new number, then
                        // draws the number centred on the same column, so the count is replaced in
                        // place without redrawing the labels.
                        g.FillRectangle(sBrush, (int)x, (int)y, (int)sizeFrontCount.Width, (int)sizeFrontCount.Height);
                        g.DrawString(patchFrontCount.ToString(), m_patchFont, m_patchBrush, x, y);

                        sizeFrontCount = g.MeasureString(patchRearCount.ToString(), m_patchFont);
                        x = m_rearCountXCenter - sizeFrontCount.Width / 2;
                        g.FillRectangle(sBrush, (int)x, (int)y, (int)sizeFrontCount.Width, (int)sizeFrontCount.Height);
                        g.DrawString(patchRearCount.ToString(), m_patchFont, m_patchBrush, x, y);
                    }
                }

                // Reassigns the bitmap and calls Update, so the picture box repaints right away
                // with the new counts.
                m_picturebox.Image = m_bitmapPatchTable;
                m_picturebox.Update();
            }

            SystemManager.Trace("DrawTogglePatchData<<<");
        }
    }
}
