/*
 * Settings list screen. On load it builds one row per option from the current Settings values,
 * shows the rows in an ItemScroll, and opens a dedicated sub-dialog when a row is tapped. Each
 * sub-dialog reports back through OnNewSettings, which refreshes every row's text and records in
 * the m_change flags which kinds of change happened. Pressing the button area saves the settings
 * and raises ClickEvent once per recorded change so the owner can react; it then hides the screen
 * and closes any open sub-dialog. Only one sub-dialog is kept at a time, because Cleanup closes
 * and drops all of them before a new one is created. A reset row, confirmed through a yes/no
 * dialog, restores factory defaults and pushes the affected values to the scanner.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{

    public class PopUpSettings : GardeRia
    {
        // Lable Rows for Groups and ItemStateScroll
        private enum ButtonID
        {
            /// <summary>
            /// Each row stores its member's integer value in ScanSetting, and OnClickItem and
            /// OnNewSettings identify rows by comparing against these values, so members must keep
            /// distinct values. The order here is not the on-screen order, which CreateButtons
            /// decides.
            /// </summary>
            Volume,
            Tones,
            Language,
            PrinterUnits,
            UserCounter,
            Elevator,
            StapleDetect,
            ImageAddress,
            ExitTrayTogglePatch,
            OmitType,
            ApplicationOverrides,
            ResetAllSettings,
            PatchRearSorting,
            MaxButtons
        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Change flags set by OnNewSettings, and for the counter also by OnResetAllSettings.
        /// OnClickButton reads them to decide which ClickEvent notifications to raise after saving.
        /// </summary>
        private bool m_changeLanguage;
        private bool m_changeCounterState;
        private bool m_changeElevatorState;
        private bool m_changeExitDualStackExitPatchState;

        /// <summary>
        /// Besides the designer container, disposal closes every open sub-dialog through Cleanup. A
        /// finalizer call passes false and so does neither.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                Cleanup();
            }

            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopUpSettings";
            this.Text = "SettingsPopUp";
            this.Load += new System.EventHandler(this.SettingsPopUp_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsPopUp_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        public PopUpSettings()
        {
            // The title is only stored here; GardeRia_Activate shows it in the count area when the
            // form gains focus.
            SetTitle(ResourceString.LoadStr("SETTINGS"));
        }

        /// <summary>
        /// Lets the owner close every open sub-dialog and hide this screen without saving; errors
        /// are ignored.
        /// </summary>
        public void CloseChildDialogs()
        {
            try
            {
                Cleanup();
                Hide();
            }
            catch
            {
            }
        }

        private void SettingsPopUp_Load(object sender, System.EventArgs e)
        {
            // Builds the button area and wires it to OnClickButton before the item list exists.
            GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);

            //We intentionally set pgm task to 7, this is to not to display any fastkey
            m_itemscroll = new ItemScroll(this, 0, 43, 7, ItemScroll.ItemStyle.Settings, false);
            // Item taps go to OnClickItem, which looks up the highlighted row in m_groups.
            m_itemscroll.Click += new System.EventHandler(this.OnClickItem);

            Settings.InitStrings();

            // CreateButtons replaces m_groups, so the item style can only be set afterwards, and
            // the list must be re-bound with SetItems.
            CreateButtons();
            m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
            m_itemscroll.SetItems(m_groups);
        }

        /// <summary>
        /// Each sub-dialog is unsubscribed before it is closed so it cannot raise OnNewSettings
        /// afterwards. Its field is set to null so that OnClickItem builds a fresh instance next
        /// time.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                if (m_popUpVolume != null)
                {
                    m_popUpVolume.ClickEvent -= OnNewSettings;
                    m_popUpVolume.Close();
                    m_popUpVolume = null;
                }

                if (m_popUpElevator != null)
                {
                    m_popUpElevator.ClickEvent -= OnNewSettings;
                    m_popUpElevator.Close();
                    m_popUpElevator = null;
                }

                if (m_popUpStapleDetect != null)
                {
                    m_popUpStapleDetect.ClickEvent -= OnNewSettings;
                    m_popUpStapleDetect.Close();
                    m_popUpStapleDetect = null;
                }

                if (m_popUpToneSelect != null)
                {
                    m_popUpToneSelect.ClickEvent -= OnNewSettings;
                    m_popUpToneSelect.Close();
                    m_popUpToneSelect = null;
                }

                if (m_popUpLanguage != null)
                {
                    m_popUpLanguage.ClickEvent -= OnNewSettings;
                    m_popUpLanguage.Close();
                    m_popUpLanguage = null;
                }

                if (m_popUpPrintSetup != null)
                {
                    m_popUpPrintSetup.ClickEvent -= OnNewSettings;
                    m_popUpPrintSetup.Close();
                    m_popUpPrintSetup = null;
                }

                if (m_popUpUserCounter != null)
                {
                    m_popUpUserCounter.ClickEvent -= OnNewSettings;
                    m_popUpUserCounter.Close();
                    m_popUpUserCounter = null;
                }

                if (m_popUpToggleExit != null)
                {
                    m_popUpToggleExit.ClickEvent -= OnNewSettings;
                    m_popUpToggleExit.Close();
                    m_popUpToggleExit = null;
                }
                if (m_popUpRearExitPatchSorting != null)
                {
                    m_popUpRearExitPatchSorting.ClickEvent -= OnNewSettings;
                    m_popUpRearExitPatchSorting.Close();
                    m_popUpRearExitPatchSorting = null;
                }

                if (m_popUpApplicationOverrides != null)
                {
                    m_popUpApplicationOverrides.ClickEvent -= OnNewSettings;
                    m_popUpApplicationOverrides.Close();
                    m_popUpApplicationOverrides = null;
                }
                if (m_popUpOMITStyle != null)
                {
                    m_popUpOMITStyle.ClickEvent -= OnNewSettings;
                    m_popUpOMITStyle.Close();
                    m_popUpOMITStyle = null;
                }


            }
            catch
            {
                SystemManager.Trace("Exception cleaning up Settings dialogs");
            }
        }

        /// <summary>
        /// Child dialogs are closed first; GardeRia_Closing then lets the form lose focus without
        /// being pulled back to the front.
        /// </summary>
        private void SettingsPopUp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cleanup();
            GardeRia_Closing(sender, e);
        }

        ~PopUpSettings()
        {
            // Dispose(false) skips Cleanup and the designer container, since other managed objects
            // may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Every button in the button area ends up here, so leaving the screen always saves.
        /// Settings are written before any notification, and one event is raised per recorded
        /// change, in the order language, user counter, elevator, exit patch. The second try block
        /// runs even if saving or notifying throws, so the screen is still hidden and reset.
        /// </summary>
        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Settings saved from the Settings page

            try
            {
                Settings.WriteSettings();
                if (m_changeLanguage)
                {
                    if (ClickEvent!=null)
                    {
                        ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
                    }
                }
                if (m_changeCounterState)
                {
                    if (ClickEvent!=null)
                    {
                        ClickEvent(this, new ButtonEventArgs(Utils.Button.UserCounterState));
                    }
                }

                if (m_changeElevatorState)
                {
                    if (ClickEvent != null)
                    {
                        ClickEvent(this, new ButtonEventArgs(Utils.Button.ActiveElevatorState));
                    }
                }

                if (m_changeExitDualStackExitPatchState)
                {
                    if (ClickEvent != null)
                    {
                        ClickEvent(this, new ButtonEventArgs(Utils.Button.ExitDualStackExit));
                    }
                }

            }
            catch
            {
            }

            try
            {
                // The list is reset after hiding, so the next time the screen is shown it opens at
                // the first row, with that row highlighted.
                GardeRia_Hide();

                // Cleared so that a later save does not repeat these notifications.
                m_changeLanguage = false;
                m_changeCounterState = false;
                m_changeElevatorState = false;
                m_changeExitDualStackExitPatchState = false;

                m_groups.FirstInView = 0;
                m_groups.Highlight = 0;

                m_itemscroll.SetItems(m_groups);

                // Any sub-dialog still open is closed together with this screen.
                Cleanup();
            }
            catch
            {
            }


        }

        /// <summary>
        /// Runs only when the confirmation dialog returns Yes; any other answer leaves all settings
        /// untouched.
        /// </summary>
        private void OnResetAllSettings(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            if (a_buttoneventargs.Button == Utils.Button.Yes)
            {
                // Read before the defaults are restored, because afterwards UserCounterEnabled
                // reports the default rather than the operator's value.
                if(Settings.UserCounterEnabled)
                    m_changeCounterState = true;

                // Defaults are written and then read back, so the in-memory Settings match what
                // was stored before the corrections below are applied.
                Settings.RestoreFactoryDefaults();
                Settings.WriteSettings();
                Settings.ReadSettings();

                // If the defaults leave the automatic elevator off, the scanner is told to enable
                // it and the setting is forced on, so a reset always ends with the elevator
                // enabled. Staple detection gets the same treatment, but only where the hardware
                // has it.
                if (Settings.ActiveElevatorEnabled == false)
                {
                    MessageMgr.SendMessage(new EvteTo.InternalMsg(ScannerMessage.EnableActiveElevator, OCPClient.SCB, 1));
                    Settings.ActiveElevatorEnabled = true;
                }
                
                if (Settings.StapleDetectionPresent && !Settings.StapleDetectionEnabled)
                {
                    MessageMgr.SendMessage(new EvteTo.InternalMsg(ScannerMessage.SetStapleDetection, OCPClient.SCB, 1));
                    Settings.StapleDetectionEnabled = true;
                }
                
                // With dual stacking, the exit toggle patch is cleared both locally and on the
                // scanner, using the value 0 in both places.
                if (Settings.DualStacking == DualStacking.Enabled)
                {
                    Settings.ExitTogglePatch = 0;
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.DualStackingTogglePatchCmd, OCPClient.SCB, 0));
                }

                // uint.MaxValue marks that the host has no language override. When one is set, the
                // host's language and its font are reapplied.
                if (HostOverrides.Language != uint.MaxValue)
                {
                    Settings.SetLanguage(Settings.HostLanguage);
                    Settings.SetCurrentFont();
                }

                // Overrides are cleared before the count area is asked whether any remain in use,
                // so its override status reflects the reset.
                HostOverrides.ResetAll();
                CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());
                if (m_changeCounterState)
                    CountArea.SetCounterType(Settings.Counter);
                // Refreshing as a language change reloads every row's text, rebuilds the button
                // area and sets m_changeLanguage, so the owner is notified when the screen is
                // saved.
                OnNewSettings(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
            }
        } 

        /// <summary>
        /// Closes and disposes the cached sub-dialogs listed here, so any of them opened later is
        /// rebuilt with text in the current language. OnNewSettings calls it only for a language
        /// change.
        /// </summary>
        private void UpdateText()
        {
            if (m_popUpVolume != null)
            {
                m_popUpVolume.ClickEvent -= OnNewSettings;
                m_popUpVolume.Close();
                m_popUpVolume.Dispose();
                m_popUpVolume = null;
            }

            if (m_popUpToneSelect != null)
            {
                m_popUpToneSelect.ClickEvent -= OnNewSettings;
                m_popUpToneSelect.Close();
                m_popUpToneSelect.Dispose();
                m_popUpToneSelect = null;
            }

            if (m_popUpLanguage != null)
            {
                m_popUpLanguage.ClickEvent -= OnNewSettings;
                m_popUpLanguage.Close();
                m_popUpLanguage.Dispose();
                m_popUpLanguage = null;
            }

            if (m_popUpPrintSetup != null)
            {
                m_popUpPrintSetup.ClickEvent -= OnNewSettings;
                m_popUpPrintSetup.Close();
                m_popUpPrintSetup.Dispose();
                m_popUpPrintSetup = null;
            }

            if (m_popUpUserCounter != null)
            {
                m_popUpUserCounter.ClickEvent -= OnNewSettings;
                m_popUpUserCounter.Close();
                m_popUpUserCounter.Dispose();
                m_popUpUserCounter = null;
            }

            if (m_popUpElevator != null)
            {
                m_popUpElevator.ClickEvent -= OnNewSettings;
                m_popUpElevator.Close();
                m_popUpElevator.Dispose();
                m_popUpElevator = null;
            }

            if (m_popUpToggleExit != null)
            {
                m_popUpToggleExit.ClickEvent -= OnNewSettings;
                m_popUpToggleExit.Close();
                m_popUpToggleExit.Dispose();
                m_popUpToggleExit = null;
            }

            if (m_popUpApplicationOverrides != null)
            {
                m_popUpApplicationOverrides.ClickEvent -= OnNewSettings;
                m_popUpApplicationOverrides.Close();
                m_popUpApplicationOverrides.Dispose();
                m_popUpApplicationOverrides = null;
            }

        }

        /// <summary>
        /// At most one of these is open at a time. OnClickItem creates them on demand, and Cleanup
        /// or UpdateText closes them and sets them back to null.
        /// </summary>
        private PopUpVolume m_popUpVolume;
        private PopUpToneSelect m_popUpToneSelect;
        private PopUpLanguage m_popUpLanguage;
        private PopUpPrintSetup m_popUpPrintSetup;
        private PopUpUserCounter m_popUpUserCounter;
        private PopUpElevator m_popUpElevator;
        private PopUpStapleDetect m_popUpStapleDetect;
        private PopUpToggleExit m_popUpToggleExit;
        private PopUpApplicationOverrides m_popUpApplicationOverrides;
        private PopUpOMITStyle m_popUpOMITStyle;
        private PopUpRearExitPatchSorting m_popUpRearExitPatchSorting;
        private PopUpYesNo m_popupyesno;

        /// <summary>
        /// The row is taken from m_groups by the scroll's highlighted index, so m_groups and the
        /// displayed list must stay in the same order. Cleanup runs first, so every branch below
        /// finds its field null and builds a new dialog with this form as parent.
        /// </summary>
        protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
        {
            Items l_items = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;

            Cleanup();
            // Cleared so that when the sub-dialog takes focus, GardeRia_Deactivate does not bring
            // this form back over it.
            TopMostForm = false;
            if (l_items.ScanSetting==((int)ButtonID.Volume))
            {
                if (m_popUpVolume == null)
                {
                    m_popUpVolume = new PopUpVolume(this, 0);
                    m_popUpVolume.ClickEvent += OnNewSettings;
                }
                m_popUpVolume.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.Tones))
            {
                if (m_popUpToneSelect == null)
                {
                    m_popUpToneSelect = new PopUpToneSelect(this, 0);
                    m_popUpToneSelect.ClickEvent += OnNewSettings;
                }
                m_popUpToneSelect.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.Language))
            {
                if (m_popUpLanguage == null)
                {
                    m_popUpLanguage = new PopUpLanguage(this, 0);
                    m_popUpLanguage.ClickEvent += OnNewSettings;
                }
                m_popUpLanguage.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.PrinterUnits))
            {
                if (m_popUpPrintSetup == null)
                {
                    m_popUpPrintSetup = new PopUpPrintSetup(this, 0);
                    m_popUpPrintSetup.ClickEvent += OnNewSettings;
                }
                m_popUpPrintSetup.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.UserCounter))
            {
                if (m_popUpUserCounter == null)
                {
                    m_popUpUserCounter = new PopUpUserCounter(this, 0);
                    m_popUpUserCounter.ClickEvent += OnNewSettings;
                }
                m_popUpUserCounter.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.Elevator))
            {
                if(m_popUpElevator == null)
                {
                    m_popUpElevator = new PopUpElevator(this,0);
                    m_popUpElevator.ClickEvent += OnNewSettings;
                }
                m_popUpElevator.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.StapleDetect))
            {
                if(m_popUpStapleDetect == null)
                {
                    m_popUpStapleDetect = new PopUpStapleDetect(this, 0);
                    m_popUpStapleDetect.ClickEvent += OnNewSettings;
                }
                m_popUpStapleDetect.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.ExitTrayTogglePatch))
            {
                if (m_popUpToggleExit == null)
                {
                    m_popUpToggleExit = new PopUpToggleExit(this, 0);
                    m_popUpToggleExit.ClickEvent += OnNewSettings;
                }
                m_popUpToggleExit.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.PatchRearSorting))
            {
                if (m_popUpRearExitPatchSorting == null)
                {
                    m_popUpRearExitPatchSorting = new PopUpRearExitPatchSorting(this, 0);
                    m_popUpRearExitPatchSorting.ClickEvent += OnNewSettings;
                }
                m_popUpRearExitPatchSorting.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.OmitType))
            {
                if (m_popUpOMITStyle == null)
                {
                    m_popUpOMITStyle = new PopUpOMITStyle(this, 0);
                    m_popUpOMITStyle.ClickEvent += OnNewSettings;
                }
                m_popUpOMITStyle.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.ApplicationOverrides ))
            {
                if (m_popUpApplicationOverrides == null)
                {
                    m_popUpApplicationOverrides = new PopUpApplicationOverrides(this, 0);
                    m_popUpApplicationOverrides.ClickEvent += OnNewSettings;
                }
                m_popUpApplicationOverrides.Show();
            }
            else if (l_items.ScanSetting == ((int)ButtonID.ResetAllSettings ))
            {
                // A new confirmation dialog is created on each tap, and its answer goes to
                // OnResetAllSettings.
                m_popupyesno = new PopUpYesNo("RESET_SETTINGS_CONFIRMATION_TITLE", ResourceString.LoadStr("RESET_SETTINGS_CONFIRMATION"));

                m_popupyesno.ClickEvent += OnResetAllSettings;
                m_popupyesno.Show();
            }

        }

        private void OnCalibration(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {

        }

        /// <summary>
        /// Called by every sub-dialog when it reports a change, and by OnResetAllSettings. The
        /// previous font is disposed before a new one is made with Utils.CreateFont(11). All rows
        /// then share that single m_Font instance, which the base Dispose releases.
        /// </summary>
        private void OnNewSettings(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            if (m_Font != null)
            {
                m_Font.Dispose();
                m_Font = null;
            }

            m_Font = Utils.CreateFont(11);

            // Each row's label and value text are reloaded from the resources and the current
            // Settings. The Tones, application overrides and reset rows only get their label.
            foreach (Items l_items in m_groups.Entries)
            {
                l_items.Font = m_Font;

                if (l_items.ScanSetting == ((int)ButtonID.Volume))
                {
                    l_items.Description = ResourceString.LoadStr("VOLUME");
                    l_items.Actual = Settings.GetCurrentVolumeString();
                }
                else if (l_items.ScanSetting == ((int)ButtonID.Tones))
                {
                    l_items.Description = ResourceString.LoadStr("TONES");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.Language))
                {
                    l_items.Description = ResourceString.LoadStr("LANGUAGE");
                    l_items.Actual = Settings.GetLanguageString();
                }
                else if (l_items.ScanSetting == ((int)ButtonID.PrinterUnits))
                {
                    l_items.Description = ResourceString.LoadStr("PRINTER_UNITS");

                    if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
                        l_items.Actual = ResourceString.LoadStr("PRINTER_UNITS_ENGLISH");
                    else
                        l_items.Actual = ResourceString.LoadStr("PRINTER_UNITS_METRIC");  
                }
                else if (l_items.ScanSetting == ((int)ButtonID.UserCounter))
                {
                    l_items.Description = ResourceString.LoadStr("USER_COUNTER");
                    if (Settings.UserCounterEnabled)
                        l_items.Actual = ResourceString.LoadStr("ON");
                    else
                        l_items.Actual = ResourceString.LoadStr("OFF");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.Elevator))
                {
                    l_items.Description = ResourceString.LoadStr("AUTOMATIC_ELEVATOR");
                    if (Settings.ActiveElevatorEnabled)
                        l_items.Actual = ResourceString.LoadStr("ON");
                    else
                        l_items.Actual = ResourceString.LoadStr("OFF");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.StapleDetect))
                {
                    l_items.Description = ResourceString.LoadStr("STAPLE_DETECTION");
                    if (Settings.StapleDetectionEnabled)
                        l_items.Actual = ResourceString.LoadStr("ON");
                    else
                        l_items.Actual = ResourceString.LoadStr("OFF");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.ExitTrayTogglePatch))
                {
                    // Both the label and the value are refreshed for this row.
                    l_items.Description = ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH");
                    l_items.Actual = Settings.GetExitTogglePatchString(Settings.ExitTogglePatch);
                }
                else if (l_items.ScanSetting == ((int)ButtonID.ApplicationOverrides ))
                {
                    l_items.Description = ResourceString.LoadStr("APPLICATION_OVERRIDES");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.ResetAllSettings ))
                {
                    l_items.Description = ResourceString.LoadStr("RESET_ALL_SETTINGS");
                }
                else if (l_items.ScanSetting == ((int)ButtonID.OmitType ))
                {
                    l_items.Description = ResourceString.LoadStr("OMIT_TYPE");
                    if( Settings.OmitStyle == Settings.OMITStyle.Single)
                        l_items.Actual = ResourceString.LoadStr("OMIT_SINGLE");
                    else
                        l_items.Actual = ResourceString.LoadStr("OMIT_TOGGLE");
                }

                else if (l_items.ScanSetting == ((int)ButtonID.PatchRearSorting))
                {
                    l_items.Description = ResourceString.LoadStr("REAR_PATCH_SORTING");
                    if (Settings.RearExitPatchSorting == RearExitSorting.Enabled)
                        l_items.Actual = ResourceString.LoadStr("ON");
                    else
                        l_items.Actual = ResourceString.LoadStr("OFF");
                }


            }

            // Re-binding pushes the new texts into the visible list.
            m_itemscroll.SetItems(m_groups);

            // A language change also retitles the screen and count area, and rebuilds the button
            // area so its captions use the new language. It then discards cached sub-dialogs
            // through UpdateText.
            if (Utils.Button.ChangeLanguage == a_buttoneventargs.Button)
            {
                SetTitle(ResourceString.LoadStr("SETTINGS"));
                EvteTo.CountArea.SetTitle(m_strTitleResource);
                m_changeLanguage = true;

                if (m_buttonarea != null)
                {
                    m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                    m_buttonarea.Dispose();
                    m_buttonarea = null;
                }

                m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.Diagnostics, 0);
                m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);

                UpdateText();
            }

            else if (Utils.Button.UserCounterState == a_buttoneventargs.Button)
            {
                // A user counter change resets the count and tells the count area which counter to
                // show. It also says whether any counter is active, with batch counting included
                // in that check.
                m_changeCounterState = true;
                Settings.ResetUserCounter();
                EvteTo.CountArea.SetCounterType(Settings.Counter, (Settings.UserCounterEnabled || JobSetup.BatchCountEnabled));
            }

            else if (Utils.Button.ActiveElevatorState == a_buttoneventargs.Button)
            {
                m_changeElevatorState = true;
            }

            else if (Utils.Button.ImageAddressState == a_buttoneventargs.Button)
            {
                // An image-address report is recorded as an exit patch change, so the next save
                // raises ExitDualStackExit.
                m_changeExitDualStackExitPatchState = true;

            }
        }

        /// <summary>
        /// Rebuilds the row list from scratch in display order, adding each optional row only when
        /// its condition holds. For example, on an Envoy platform that is not BlazeII, with dual
        /// stacking enabled and no staple detection, the rows are user counter, exit toggle patch,
        /// elevator, language, volume, tones and printer units. There is no reset row, because the
        /// last rows are added only on BlazeII.
        /// </summary>
        private void CreateButtons()
        {
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }
            m_groups = new Groups();

            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.Title = ResourceString.LoadStr("SETTINGS");
            m_groups.Entries = new ArrayList();
            Items l_items;

            
            l_items = new Items(m_groups);
            l_items.Description = ResourceString.LoadStr("USER_COUNTER");
            if (Settings.UserCounterEnabled)
                l_items.Actual = ResourceString.LoadStr("ON");
            else
                l_items.Actual = ResourceString.LoadStr("OFF");
            // Rows built with the plain constructor need ScanSetting, Enabled, PopUp and
            // IsSelectedEnabled set by hand, while the Link and Action constructors below take the
            // ID directly.
            l_items.ScanSetting = (int)ButtonID.UserCounter;
            l_items.Enabled = true;
            l_items.PopUp = true;
            l_items.IsSelectedEnabled = false;
            m_groups.Entries.Add(l_items);

            if (Settings.DualStacking == DualStacking.Enabled)
            {
                l_items = new Items(m_groups);
                l_items.Description = ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH");
                l_items.Actual = Settings.GetExitTogglePatchString(Settings.ExitTogglePatch);
                l_items.ScanSetting = (int)ButtonID.ExitTrayTogglePatch;
                l_items.Enabled = true;
                l_items.PopUp = true;
                l_items.IsSelectedEnabled = false;
                m_groups.Entries.Add(l_items);

            }

             l_items = new Items(Items.ItemStyle.Link, (int)ButtonID.Elevator,m_groups);
            l_items.Description = ResourceString.LoadStr("AUTOMATIC_ELEVATOR");
            if (Settings.ActiveElevatorEnabled)
                l_items.Actual = ResourceString.LoadStr("ON");
            else
                l_items.Actual = ResourceString.LoadStr("OFF");
            m_groups.Entries.Add(l_items);

            if (Settings.StapleDetectionPresent)
            {
                l_items = new Items(Items.ItemStyle.Link, (int)ButtonID.StapleDetect, m_groups);
                l_items.Description = ResourceString.LoadStr("STAPLE_DETECTION");
                if (Settings.StapleDetectionEnabled)
                    l_items.Actual = ResourceString.LoadStr("ON");
                else
                    l_items.Actual = ResourceString.LoadStr("OFF");
                m_groups.Entries.Add(l_items);
            }

            if (BlazePlatform.Blaze == Settings.GetBlazePlatform())
            {
                l_items = new Items(m_groups);
                l_items.Description = ResourceString.LoadStr("LANGUAGE");
                l_items.Actual = Settings.GetLanguageString();
                l_items.ScanSetting = (int)ButtonID.Language;
                l_items.Enabled = true;
                l_items.PopUp = true;
                l_items.IsSelectedEnabled = false;
                m_groups.Entries.Add(l_items);
            }
            
            {
                // Volume is always in range (PopUp will handle the limits)
                l_items = new Items(m_groups);
                l_items.Description = ResourceString.LoadStr("VOLUME");
                l_items.Actual = Settings.GetCurrentVolumeString();
                l_items.ScanSetting = (int)ButtonID.Volume;
                l_items.Enabled = true;
                l_items.PopUp = true;
                l_items.IsSelectedEnabled = false;
                m_groups.Entries.Add(l_items);
            }
            {
                l_items = new Items(m_groups);
                l_items.Description = ResourceString.LoadStr("TONES");
                // Actual is left empty, so the Tones row shows only its label.
                l_items.Actual = "";
                l_items.ScanSetting = (int)ButtonID.Tones;
                l_items.Enabled = true;
                l_items.PopUp = true;
                l_items.IsSelectedEnabled = false;
                m_groups.Entries.Add(l_items);
            }
            
            {
                l_items = new Items(m_groups);
                l_items.Description = ResourceString.LoadStr("PRINTER_UNITS");

                if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
                    l_items.Actual = ResourceString.LoadStr("PRINTER_UNITS_ENGLISH");
                else
                    l_items.Actual = ResourceString.LoadStr("PRINTER_UNITS_METRIC");  

                l_items.ScanSetting = (int)ButtonID.PrinterUnits;
                l_items.Enabled = true;
                l_items.PopUp = true;
                l_items.IsSelectedEnabled = false;
                m_groups.Entries.Add(l_items);
            }
            // Omit type, application overrides and reset are offered only on the BlazeII platform.
            // The first two also require their host or settings flag to be nonzero.
            if (Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
            {
                if (HostOverrides.MisfeedDetection!=0)
                {
                    l_items = new Items(Items.ItemStyle.Link, (int)ButtonID.OmitType, m_groups);
                    l_items.Description = ResourceString.LoadStr("OMIT_TYPE");
                    if (Settings.OmitStyle == Settings.OMITStyle.Single)
                        l_items.Actual = ResourceString.LoadStr("OMIT_SINGLE");
                    else
                        l_items.Actual = ResourceString.LoadStr("OMIT_TOGGLE");
                    m_groups.Entries.Add(l_items);
                }

                if (Settings.ApplicationOverridesVisible != 0)
                {
                    l_items = new Items(Items.ItemStyle.Link, (int)ButtonID.ApplicationOverrides, m_groups);
                    l_items.Description = ResourceString.LoadStr("APPLICATION_OVERRIDES");
                    m_groups.Entries.Add(l_items);
                }

                l_items = new Items(Items.ItemStyle.Action, (int)ButtonID.ResetAllSettings, m_groups);
                l_items.Description = ResourceString.LoadStr("RESET_ALL_SETTINGS");
                m_groups.Entries.Add(l_items);

            }
        }

        /// <summary>
        /// Raised only from OnClickButton, once per recorded change, with a button value that names
        /// the kind of change.
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;

    } // Class PopUpSettings
} // Namespace EvteTo
