/*
 * Builds and runs the ready-state menu of the scanner panel. CreateButtons fills m_groups with one
 * Items entry per available action, and each entry's ScanSetting holds a ButtonID value. The
 * constructor hands that list to an ItemScroll with three rows when image addressing is active and
 * four otherwise. Taps arrive in OnClickItem, which looks up the highlighted entry and then sends
 * a scanner message, raises Click for the parent, or opens a settings or rear exit popup. Both
 * popups report back through OnNewSettings, which reloads every description and, for counter
 * changes, lets UserCounterChanged insert or remove counter entries while shifting FirstInView and
 * Highlight.
 */
namespace EvteTo
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal class ScanIdle : Control
    {
        private Control m_controlParent;
        private int m_iOffset;
        /// <summary>
        /// Displays m_groups and reports taps. Its HighlightedIndex indexes straight into
        /// m_groups.Entries, so SetItems must be called again after every change to the list.
        /// </summary>
        private ItemScroll m_itemscroll;
        /// <summary>
        /// Menu model. Each entry's ScanSetting carries a ButtonID value that OnClickItem and
        /// OnNewSettings switch on.
        /// </summary>
        private Groups m_groups;
        private ButtonArea m_buttonarea;
        /// <summary>
        /// Created on first use and then kept, so later opens reuse the same instance and the same
        /// OnNewSettings subscription.
        /// </summary>
        private PopUpSettings m_settingsPopUp;
        /// <summary>
        /// Rebuilt on every rear exit diverter tap. OnClickItem and CloseChildDialogs unhook and
        /// dispose the previous instance.
        /// </summary>
        private PopUpRearExit m_rearExitDiverterPopUp;
        /// <summary>
        /// Captured in the constructor before the IA fallback can reset the setting. IndexingFormat
        /// therefore reports the format the screen was opened with.
        /// </summary>
        private IndexingFormat m_IndexingFormat;

        public void Dispose()
        {
            base.Dispose();
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each handler is unhooked before its child is disposed, so no event reaches this control
        /// afterwards. Removing with a new delegate works because delegates compare equal by target
        /// and method. The settings popup is only unhooked and hidden, not disposed, because it was
        /// obtained from Settings.GetSettingsPopUp.
        /// </summary>
        protected void Dispose(bool a_blDisposing)
        {
            base.Dispose(a_blDisposing);
            if (a_blDisposing)
            {
                if (m_itemscroll != null)
                {
                    m_itemscroll.Click -= new EventHandler(OnClickItem);
                    m_itemscroll.Dispose();
                    m_itemscroll = null;
                }
                if (m_buttonarea != null)
                {
                    m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                    m_buttonarea.Dispose();
                    m_buttonarea = null;
                }
                
                if (m_groups != null)
                {
                    m_groups.Dispose();
                    m_groups = null;
                }

                if (m_settingsPopUp != null)
                {
                    m_settingsPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                    m_settingsPopUp.Hide();
                }
            }
        }

        /// <summary>
        /// Message event
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler Click;
        /// <summary>
        /// Button ID
        /// </summary>
        private enum ButtonID
        {            
            /// <summary>
            /// These values are stored as ScanSetting on menu entries. The literals 1 and 2 used in
            /// CounterToggled and UserCounterChanged stand for ToggleCounter and ResetUserCounter,
            /// so reordering these members changes what those methods find.
            /// </summary>
            LowerElevator = 0,
            ToggleCounter,
            ResetUserCounter,
            OperatorLog,
            Information,
            ClearPath,
            Diagnostics,
            Settings,
            RearExitDiverter,
            MaxButtons = 7,
        }

        public ScanIdle(Control a_controlParent, int a_iOffset, bool fromDiagnostics)
        {
            // Layout of the parent is suspended while the item scroll and status text are built,
            // and resumed at the end of the constructor, so the parent lays out once.
            a_controlParent.SuspendLayout();
            m_controlParent = a_controlParent;
            m_iOffset = a_iOffset;
            Utils.StatusAreaSize = m_iOffset;

            CountArea.ResetCounters();
            m_IndexingFormat = Settings.LastIndexingFormat;

            // Must run before the entry count below and before SetItems, because m_groups is
            // created here.
            CreateButtons();
            int nReadyItemCount = m_groups.Entries.Count;
            int nNumberOfRows = 0;

            // Is IA mode enabled
            if (Settings.PatchDetectionSource != PatchDetectionSource.NoPatchDetection && Settings.LastIndexingFormat != IndexingFormat.None)
            {
                // Three rows leave room for the image address area shown in IA mode. Both non-IA
                // layouts use four rows.
                nNumberOfRows = 3;
                
                try
                {
                    // IA is Enabled
                    m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 0, nNumberOfRows, ItemScroll.ItemStyle.IdleWithIA, true, (nReadyItemCount > nNumberOfRows));
                    // The last ItemScroll argument is true when the list has more entries than
                    // visible rows, for example 7 entries over 3 rows. The image address area
                    // created by the item scroll is published to MainUi and set to the idle state.
                    MainUi.m_imageAddressArea = m_itemscroll.m_rImageAddressArea;
                    m_itemscroll.m_rImageAddressArea.ScannerState = ScannerState.Idle;
                }
                catch
                {
                    // Something happened when creating the item scroll (The most likly event is that teh address is not in scope)
                    SystemManager.Trace("Unable to create Ready with IA screen.  Resetting IA fields");

                    //This is to reset the format.
                    JobSetup.IndexingFormat = IndexingFormat.None;
                    JobSetup.BatchCountEnabled = false;

                    // Persisting None makes later ready screens take the non-IA path directly
                    // instead of failing the same way again. NextImageAddress is reset and written
                    // along with it.
                    Settings.LastIndexingFormat = IndexingFormat.None;
                    Settings.NextImageAddress = "A.0.0.1";
                    Settings.WriteSettings();

                    // Create the non IA version
                    SystemManager.Trace("Creating Non-IA Ready screen");

                    // The fallback builds the same four-row layout as the plain non-IA branch and
                    // clears MainUi's image address area.
                    nNumberOfRows = 4;
                    m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 0, nNumberOfRows, ItemScroll.ItemStyle.Idle, true, (nReadyItemCount > nNumberOfRows));
                    MainUi.m_imageAddressArea = null;
                }
            }
            else
            {
                nNumberOfRows = 4;
                m_itemscroll = new ItemScroll(a_controlParent, CountArea.CountAreaHeight(), 0, nNumberOfRows, ItemScroll.ItemStyle.Idle, true, (nReadyItemCount > nNumberOfRows));
                MainUi.m_imageAddressArea = null;
            }
            
            m_itemscroll.Click += new EventHandler(OnClickItem);
            // Returning from diagnostics scrolls to the last page, where Diagnostics sits. With 8
            // entries and 4 rows, FirstInView becomes 4 and entries 4 to 7 are shown.
            if (fromDiagnostics)
            {                
                //from diag, we need switch to Last pagae
                m_groups.FirstInView = m_groups.Entries.Count - nNumberOfRows;
            }

            // The style is set on the model before SetItems, so the scroll draws the entries with
            // it.
            m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
            m_itemscroll.SetItems(m_groups);
            // GotFocus serves as the signal for coming back from diagnostics and clears the count
            // area title.
            this.GotFocus+=new EventHandler(ScanIdle_Activate);
            CountArea.SetStateText(ResourceString.LoadStr("READY"));

            // Every new ready screen turns the printer, multifeed and max document length toggles
            // off.
            Settings.TogglePrinterState = false;
            Settings.ToggleMultifeedState = false;
            Settings.ToggleMaxDocumentLengthState = false;
            // new decimal(0,0,0,false,1) is zero with scale 1, so the offsets format as 0.0 rather
            // than 0.
            Settings.PrintOffsetInches = new decimal(0,0,0,false,1);
            Settings.PrintOffsetMM = new decimal(0, 0, 0, false, 1);
            
            a_controlParent.ResumeLayout();
        }

        /// <summary>
        /// This function deals with toggling the user counter on and off.
        /// Adjust the menu as necessary.
        /// 
        /// Called from here (when idle) and from UserCounterChanged().
        /// </summary>
        public void CounterToggled()
        {
            /// Is it toggleling to the user counter?
            if (Settings.Counter == Settings.CounterType.UserCounter)
            {                
                foreach (Items existing in m_groups.Entries)
                {
                    // A reset entry may already be listed, disabled, when settings enabled the
                    // user counter while the document counter was active.
                    if (existing.ScanSetting == 2)
                    {
                        existing.Enabled = true;
                        m_itemscroll.SetItems(m_groups);
                        return;
                    }
                }

                /// Create the delete counter menu item.
                Items userCountReset = new Items(Items.ItemStyle.Action, 2, m_groups);
                // The second constructor argument becomes ScanSetting, here 2 (ResetUserCounter),
                // the same way CreateButtons passes ButtonID.ToggleCounter.
                userCountReset.Description = ResourceString.LoadStr("RESET_USER_COUNTER");

                /// start the action items right after the toggle counter menu item.
                int position = 0;
                // Inserting at the toggle's own index puts the reset entry directly before the
                // toggle, the order CreateButtons produces. For example, a toggle at index 2 moves
                // to 3 and the reset takes index 2.
                foreach (Items item in m_groups.Entries)
                {
                    if (item.ScanSetting == 1)
                    {
                        m_groups.Entries.Insert(position, userCountReset);
                        break;
                    }
                    position++;
                }
                // Both indices move up by one to follow the entries pushed down by the insert.
                ++m_groups.FirstInView;
                ++m_groups.Highlight;
                m_itemscroll.SetItems(m_groups);
            }

            /// Hitting toggle from the user counter?
            else if (Settings.UserCounterEnabled)
            {                
                /// remove the reset menu item.
                foreach (Items item in m_groups.Entries)
                {
                    // ScanSetting 2 is ResetUserCounter. The loop breaks right after Remove
                    // because enumerating a modified ArrayList further throws
                    // InvalidOperationException.
                    if (item.ScanSetting == 2)
                    {
                        m_groups.Entries.Remove(item);
                        --m_groups.FirstInView;
                        --m_groups.Highlight;
                        m_itemscroll.SetItems(m_groups);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Functioin closes child dialogs
        /// </summary>
        public void CloseChildDialogs()
        {
            // The settings popup is kept and only asked to close its own children. The rear exit
            // popup is unhooked, hidden, disposed and cleared, so the next tap builds a new one.
            if (m_settingsPopUp != null)
            {
                m_settingsPopUp.CloseChildDialogs();
            }

            if (m_rearExitDiverterPopUp != null)
            {
                m_rearExitDiverterPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                m_rearExitDiverterPopUp.Hide();
                m_rearExitDiverterPopUp.Dispose();
                m_rearExitDiverterPopUp = null;
            
            }
        }

        /// <summary>
        /// Method submits a click events to the boss
        /// </summary>
        /// <param name="a_objectSender"></param>
        /// <param name="a_buttoneventargs"></param>
        void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Only the Go button is handled. The parent is told first through Click, then the
            // settings popup is created on first use, hooked to OnNewSettings once, and shown.
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {
                if (Click != null)
                { Click(this, new ButtonEventArgs(a_buttoneventargs.Button)); }
                if (m_settingsPopUp == null)
                {
                    m_settingsPopUp = Settings.GetSettingsPopUp;
                    m_settingsPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                }
            
                m_settingsPopUp.Show();                
            }
        }
        /// <summary>
        /// Scan Idle got activate handle when coming back from diag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanIdle_Activate(object sender, EventArgs e)
        {
            CountArea.ClearTitle();
        }

        private void OnNewSettings(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Shared handler for the settings and rear exit popups. Every entry gets a fresh
            // 11-point font and its text reloaded from resources, so a language change shows
            // without rebuilding the list. The switch covers every ButtonID that CreateButtons
            // adds.
            foreach (Items item in m_groups.Entries)
            {
                item.Font = Utils.CreateFont(11);

                // update all the descriptions
                switch (item.ScanSetting)
                {
                    case (int)ButtonID.ToggleCounter:
                        {
                            item.Description = ResourceString.LoadStr("TOGGLE_COUNTER");
                            break;
                        }
                    case (int)ButtonID.ResetUserCounter:
                        {
                            item.Description = ResourceString.LoadStr("RESET_USER_COUNTER");
                            break;
                        }
                    case (int)ButtonID.OperatorLog:
                        {
                            item.Description = ResourceString.LoadStr("OPERATOR_LOG");
                            break;
                        }
                    case (int)ButtonID.Information:
                        {
                            item.Description = ResourceString.LoadStr("INFORMATION");
                            break;
                        }
                    case (int)ButtonID.Diagnostics:
                        {
                            item.Description = ResourceString.LoadStr("DIAGNOSTICS");
                            break;
                        }
                    case (int)ButtonID.LowerElevator:
                        {
                            item.Description = ResourceString.LoadStr("LOWER_ELEVATOR");
                            break;
                        }
                    case (int)ButtonID.ClearPath:
                        {
                            item.Description = ResourceString.LoadStr("CLEAR_PATH");
                            break;
                        }
                    case (int)ButtonID.Settings:
                        {
                            item.Description = ResourceString.LoadStr("SETTINGS");
                            break;
                        }
                    case (int)ButtonID.RearExitDiverter:
                        {
                            item.Description = ResourceString.LoadStr("REAR_EXIT_DIVERTER");
                            // DivertToLowerTray reads as OPEN and every other position reads as
                            // CLOSED, the same rule CreateButtons uses.
                            if (Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray)
                            {
                                item.Actual = ResourceString.LoadStr("OPEN");
                            }
                            else
                            {
                                item.Actual = ResourceString.LoadStr("CLOSED");
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            // SetItems after the loop pushes the changed texts and fonts to the display.
            CountArea.SetStateText(ResourceString.LoadStr("READY"));
            m_itemscroll.SetItems(m_groups);
            if (m_buttonarea != null)
            {
                m_buttonarea.RefreshText();
            }

            // The counter entries are adjusted only after the texts are refreshed, so any entry
            // UserCounterChanged inserts gets its text in the current language.
            if (a_buttoneventargs.Button == Utils.Button.UserCounterState)
            {
                UserCounterChanged();
            }
            // A language change is passed to the parent as LanguageOverride, and only when
            // something listens to Click.
            if ((a_buttoneventargs.Button == Utils.Button.ChangeLanguage) && (Click != null))
            {
                Click(this, new ButtonEventArgs(Utils.Button.LanguageOverride));
            }

            // The diverter indicator in the count area is refreshed only when the diverter
            // position changed.
            if (a_buttoneventargs.Button == Utils.Button.RearExitDiverterPosition)
            {
                CountArea.SetDiverterStatus(Settings.RearExitDiverterPosition);
            }
        }

        /// <summary>
        /// This method deals with changes to the user counter menu state.
        /// </summary>
        private void UserCounterChanged()
        {            
            /// Just landed here from settings, lets see what the counter is set to.
            if (Settings.UserCounterEnabled)
            {         
                // Index 2 holds the reset entry when the lower elevator entry is present. Finding
                // it there counts as the entries already existing, and returning avoids a
                // duplicate. CreateButtons always adds at least five entries, so index 2 is in
                // range.
                Items reset = m_groups.Entries[2] as Items;
                if (reset.ScanSetting == 2)
                {
                    SystemManager.Trace("UserCounterChanged() Sanity check failed !!! Reset User counter exists");
                    return;
                }

                /// Create the reset button.
                Items userCountReset = new Items(Items.ItemStyle.Action, 2, m_groups);
                userCountReset.Description = ResourceString.LoadStr("RESET_USER_COUNTER");

                /// Set its state depending on whats selected in the settings.
                if (Settings.Counter != Settings.CounterType.UserCounter)
                {
                    // The reset entry appears for any enabled user counter but is usable only
                    // while the user counter is the active counter.
                    userCountReset.Enabled = false;
                }
                else
                {
                    userCountReset.Enabled = true;
                }

                /// Should be item number two (if possible)
                int position;
                // Placement follows CreateButtons. The entry goes after ClearPath and
                // LowerElevator (index 2) when the elevator entry exists, otherwise right after
                // ClearPath (index 1).
                if (Settings.ActiveElevatorEnabled == false || Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
                {
                    position = 2;
                }
                else
                {
                    position = 1;
                }

                m_groups.Entries.Insert(position, userCountReset);
                ++m_groups.FirstInView;
                ++m_groups.Highlight;

                /// Check if the toggle counter exists.
                reset = m_groups.Entries[position + 1] as Items;
                // The entry just after the new reset is the toggle when batch counting already
                // created it; otherwise a toggle is inserted there. Example with the elevator
                // entry: [ClearPath, LowerElevator, OperatorLog, ...] becomes [ClearPath,
                // LowerElevator, Reset, Toggle, OperatorLog, ...], and FirstInView and Highlight
                // advance by two.
                if (reset.ScanSetting != 1)
                {
                    /// Create the toggle menu item.
                    userCountReset = new Items(Items.ItemStyle.Action, 1, m_groups);
                    userCountReset.Description = ResourceString.LoadStr("TOGGLE_COUNTER");

                    /// Exists ?
                    ++m_groups.FirstInView;
                    ++m_groups.Highlight;

                    m_groups.Entries.Insert(position + 1, userCountReset);
                }
                m_itemscroll.SetItems(m_groups);
                return;
            }

            /// User counter is disabled, there is work todo!
            if (Settings.UserCounterEnabled == false)
            {   
                /// remvoe the user count reset button.
                foreach (Items item in m_groups.Entries)
                {
                    // This uses the same break-after-Remove pattern as CounterToggled. When no
                    // reset entry exists, nothing is removed and the indices stay unchanged.
                    if (item.ScanSetting == 2)
                    {
                        m_groups.Entries.Remove(item);
                        --m_groups.FirstInView;
                        --m_groups.Highlight;
                        break;
                    }
                }

                /// If batch count disabled then we can remove the toggle counter.
                if (JobSetup.BatchCountEnabled == false)
                {
                    /// remove the counter toggle and reset user counter buttons.
                    foreach (Items item in m_groups.Entries)
                    {
                        // The toggle is kept while batch counting is enabled. This matches
                        // CreateButtons, which adds the toggle when either the user counter or
                        // batch counting is on.
                        if (item.ScanSetting == 1)
                        {
                            m_groups.Entries.Remove(item);
                            --m_groups.FirstInView;
                            --m_groups.Highlight;
                            break;
                        }
                    }
                }
                m_itemscroll.SetItems(m_groups);
            }
        }

        private void OnClickItem(object a_objectSender, EventArgs a_eventargs)
        {
            // HighlightedIndex indexes m_groups.Entries directly. Every tap first asks the parent
            // to clear the message text before the action runs.
            Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            if (Click != null)
            { Click(this, new ButtonEventArgs(Utils.Button.ClearMsgText)); }

            switch (item.ScanSetting)
            {
                case (int)ButtonID.OperatorLog:
                    {
                        if (Click != null)
                        { Click(this, new ButtonEventArgs(Utils.Button.OpenLog)); }
                        break;
                    }
                case (int)ButtonID.Information:
                    {
                        // Information asks IPB for scanner life data, while the elevator and clear
                        // path commands are sent to SCB.
                        InternalMsg internalmessage = new InternalMsg(ScannerMessage.ScannerLifeData, OCPClient.IPB);
                        MessageMgr.SendMessage(internalmessage); 
                        break;
                    }
                case (int)ButtonID.LowerElevator:
                    {
                        InternalMsg internalmessage = new InternalMsg(ScannerMessage.LowerElevator, OCPClient.SCB);
                        MessageMgr.SendMessage(internalmessage); 
                        break;
                    }
                case (int)ButtonID.ClearPath:
                    {
                        InternalMsg internalmessage = new InternalMsg(ScannerMessage.CycleTransport, OCPClient.SCB);
                        MessageMgr.SendMessage(internalmessage);
                        break;
                    }
                case (int)ButtonID.ResetUserCounter:
                    {
                        // The user count is reset in settings, and the new value is written to the
                        // count area.
                        Settings.ResetUserCounter();
                        CountArea.SetCount(Settings.UserCount);
                        break;
                    }
                case (int)ButtonID.ToggleCounter:
                    {                        
                        // CounterToggled then adds or removes the reset entry depending on
                        // Settings.Counter.
                        CountArea.ToggleCounter();
                        CounterToggled();
                        break;
                    }
                case (int)ButtonID.Diagnostics:
                    {
                        if (Click != null)
                        { Click(this, new ButtonEventArgs(Utils.Button.EnterDiagnostics)); }
                        break;
                    }
                case (int)ButtonID.Settings:
                    {
                        // Uses the same first-use creation as OnClickButton, so both paths share
                        // one popup and one OnNewSettings subscription.
                        if (m_settingsPopUp == null)
                        {
                            m_settingsPopUp = Settings.GetSettingsPopUp;
                            m_settingsPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                        }
                        m_settingsPopUp.Show();
                        break;
                    }
                case (int)ButtonID.RearExitDiverter:
                    {
                        // Any previous diverter popup is unhooked and disposed before a new one is
                        // built, so OnNewSettings runs once per change.
                        if (m_rearExitDiverterPopUp != null)
                        {
                            m_rearExitDiverterPopUp.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                            m_rearExitDiverterPopUp.Dispose();
                            m_rearExitDiverterPopUp = null;
                        }
                        m_rearExitDiverterPopUp = new PopUpRearExit(this, 0);
                        m_rearExitDiverterPopUp.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewSettings);
                        m_rearExitDiverterPopUp.Show();
                        break;

                    }
            }
        }

        private void CreateButtons()
        {
            // Any earlier model is disposed, so each call rebuilds the list from the current
            // settings.
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }
            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.None;
            m_groups.Title = ResourceString.LoadStr("IDLE_STATE");
            m_groups.Entries = new ArrayList();

            // clear path
            Items mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("CLEAR_PATH");
            mi.Actual = "";
            // ScanSetting carries the ButtonID that OnClickItem and OnNewSettings switch on.
            mi.ScanSetting = (long)ButtonID.ClearPath;
            mi.Enabled = true;
            mi.IsSelectedEnabled = false;
            m_groups.Entries.Add(mi);

            // lower lift
            if (Settings.ActiveElevatorEnabled == false || Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
            {
                // Lower elevator is offered when no active elevator is enabled or on the BlazeII
                // platform. UserCounterChanged uses the same rule to place the reset entry.
                mi = new Items(m_groups);
                mi.Description = ResourceString.LoadStr("LOWER_ELEVATOR");
                mi.Actual = "";
                mi.ScanSetting = (long)ButtonID.LowerElevator;
                mi.Enabled = true;
                mi.IsSelectedEnabled = false;
                m_groups.Entries.Add(mi);
            }

            // user counter related
            if (Settings.UserCounterEnabled || JobSetup.BatchCountEnabled)
            {
                // Reset button
                if (Settings.Counter == Settings.CounterType.UserCounter)
                {
                    // Reset is added only while the user counter is the active counter.
                    // CounterToggled and UserCounterChanged add or remove it later.
                    mi = new Items(m_groups);
                    mi.Description = ResourceString.LoadStr("RESET_USER_COUNTER");
                    mi.Actual = "";
                    mi.ScanSetting = (long)ButtonID.ResetUserCounter;

                    if (Settings.Counter == Settings.CounterType.DocumentCounter)
                    {
                        mi.Enabled = false;
                    }
                    else
                    {
                        mi.Enabled = true;
                    }

                    mi.IsSelectedEnabled = false;
                    m_groups.Entries.Add(mi);
                }

                // Toggle button
                mi = new Items(Items.ItemStyle.Action, (long)ButtonID.ToggleCounter, m_groups);
                // The toggle uses the style-and-ScanSetting constructor, the same pattern
                // CounterToggled and UserCounterChanged use for entries they add later.
                mi.Description = ResourceString.LoadStr("TOGGLE_COUNTER");
                m_groups.Entries.Add(mi);
            }

            // Add Diservter button for Blaze pro
            if (Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
            {
                // The diverter entry needs the BlazeII platform and a fitted rear exit diverter,
                // and it shows the current position as OPEN or CLOSED.
                if (Settings.DivertersPresent == DiverterType.RearExitDiverter || Settings.DivertersPresent == DiverterType.RearExitAndTrayDiverters)
                {
                    mi = new Items(Items.ItemStyle.Link, (long)ButtonID.RearExitDiverter, m_groups);
                    mi.Description = ResourceString.LoadStr("REAR_EXIT_DIVERTER");
                    if (Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray)
                    {
                        mi.Actual = ResourceString.LoadStr("OPEN");
                    }
                    else
                    {
                        mi.Actual = ResourceString.LoadStr("CLOSED");
                    }
                    m_groups.Entries.Add(mi);                 
                    
                }

            }
           

            // operator log
            mi = new Items(m_groups);
            // The last four entries are always present and flagged PopUp. With every optional
            // entry present the list holds 9 entries; with none it holds 5.
            mi.Description = ResourceString.LoadStr("OPERATOR_LOG");
            mi.Actual = "";
            mi.ScanSetting = (long)ButtonID.OperatorLog;
            mi.Enabled = true;
            mi.IsSelectedEnabled = false;
            mi.PopUp = true;
            m_groups.Entries.Add(mi);

            // information
            mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("INFORMATION");
            mi.Actual = "";
            mi.ScanSetting = (long)ButtonID.Information;
            mi.Enabled = true;
            mi.IsSelectedEnabled = false;
            mi.PopUp = true;
            m_groups.Entries.Add(mi);

            // diagnostics
            mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("DIAGNOSTICS");
            mi.Actual = "";
            mi.ScanSetting = (long)ButtonID.Diagnostics;
            mi.Enabled = true;
            mi.IsSelectedEnabled = false;
            mi.PopUp = true;
            m_groups.Entries.Add(mi);

            // settings
            mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("SETTINGS");
            mi.Actual = "";
            mi.ScanSetting = (long)ButtonID.Settings;
            mi.Enabled = true;
            mi.IsSelectedEnabled = false;
            mi.PopUp = true;
            m_groups.Entries.Add(mi);
        }


        /// <summary>
        /// Returns indexing format
        /// </summary>
        public IndexingFormat IndexingFormat
        {
            get
            {
                return m_IndexingFormat;
            }
        }
    }
}
