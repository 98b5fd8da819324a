using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// Summary description for PopUpLanguage.
    /// </summary>
    public class PopUpLanguage : GardeRia
    {
        #region Events
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        #endregion

        private String m_origLanguage;
        /// <summary>
        /// Pending override value; it starts as the stored HostOverrides.Language at load, is
        /// replaced by each item click and is written back to HostOverrides only when Go is pressed
        /// on Blaze II.
        /// </summary>
        private uint   m_LanguageOverride;

        /// <summary>
        /// PopUp for selecting the language
        /// </summary>
        /// <param name="a_controlParent">control parent</param>
        /// <param name="a_iOffset">offset</param>
        public PopUpLanguage(Control a_controlParent, int a_iOffset)
        {
            // Only the title is set here; the list itself is built later by the Load handler, once
            // the current language has been recorded.
            SetTitle(ResourceString.LoadStr("LANGUAGE"));
        }

        /// <summary>
        /// Initialize the highlight index and selected item.
        /// </summary>
        private void InitializeList()
        {
            // The scroll control is rebuilt on every call, and the Blaze I Go path calls this
            // method again, so the old control's Click handler is detached before disposal to keep
            // it from firing OnClickItem a second time.
            if (m_itemscroll != null)
            {
                m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
                m_itemscroll.Dispose();
            }
            m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, 
                                          ItemScroll.ItemStyle.Settings, true);
            m_itemscroll.Click += new System.EventHandler(this.OnClickItem);

            // The platform decides which list is built and also how items are preselected: by
            // Settings.Language on Blaze I, by HostOverrides.Language on Blaze II.
            if (Settings.GetBlazePlatform() == BlazePlatform.Blaze)
            {
                CreateButtons();
            }
            else
            {
                CreateButtonsBlazeII();
            }
            // Runs after the Create method because both of them dispose and replace m_groups, so
            // the scroll control must receive the new instance.
            m_itemscroll.SetItems(m_groups);
        } 

        /// <summary>
        /// Called when the window is loaded.
        /// It will set the language to be highlighted and initialize the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopUpLanguage_Load(object sender, System.EventArgs e)
        {
            // Both snapshots are taken before InitializeList, because item clicks overwrite
            // Settings.Language straight away and the values recorded here are the only record of
            // the state before the popup opened.
            m_origLanguage = Settings.Language;
            m_LanguageOverride = HostOverrides.Language;
            // Base form setup with the settings pop-up button layout runs before the list is
            // created on top of it.
            GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            InitializeList();
        }

        /// <summary>
        /// Called when closing form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PopUpLanguage_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing needs no language-specific work; the decision to keep or revert has already
            // been made in OnClickButton.
            GardeRia_Closing(sender, e);
        }

        /// <summary>
        /// Destructor for form.
        /// </summary>
        ~PopUpLanguage()
        {
            // Finalizer path only: Dispose(false) skips both disposing blocks, so the fonts held
            // in fields are released here only by the base class call, if at all.
            Dispose(false);
        }

        /// <summary>
        /// OnClickButton 
        /// </summary>
        /// <param name="a_objectSender">object</param>
        /// <param name="a_buttoneventargs">arguments for button click</param>
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            if (Settings.GetBlazePlatform() == BlazePlatform.Blaze)
            {
                if (a_buttoneventargs.Button == Utils.Button.Go)
                {
                    // Item clicks write Settings.Language immediately, so a difference here means
                    // a new language was picked since load or since the last commit.
                    if (m_origLanguage != Settings.Language)
                    {
                        // Moving the baseline forward makes a second Go without new clicks take
                        // the no-change branch instead of raising ChangeLanguage again.
                        m_origLanguage = Settings.Language;
                        if (ClickEvent != null)
                        {
                            ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
                        }
                        // On Blaze I, we ask only machine type here because of change language.
                        // After changing langauge, the month string on the left top on Utility area is changed.
                        // So, the control refreshes this string.
                        // And then, the loal date and time are initialized here.
                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MachineTypeResponse, OCPClient.IPB));
                    }
                    else
                    {
                        // No change since the last commit; listeners get None and the list is
                        // rebuilt so the highlight returns to the language that is actually
                        // current.
                        m_origLanguage = Settings.Language;
                        if (ClickEvent != null)
                        {
                            ClickEvent(this, new ButtonEventArgs(Utils.Button.None));
                        }

                        InitializeList();
                    }
                }
                else
                {
                    if (m_origLanguage != Settings.Language)
                    {
                        m_origLanguage = Settings.Language;
                        if (ClickEvent != null)
                        {
                            ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
                        }
                    }
                    else
                    {
                        m_origLanguage = Settings.Language;
                    }
                
                }
            }
            else
            {
                // Blaze II treats Go as commit and any other button as cancel.
                if (a_buttoneventargs.Button == Utils.Button.Go)
                {
                    // Only a differing override is written and persisted; for example, with an
                    // override of English stored and English clicked again, nothing is saved or
                    // refreshed.
                    if (m_LanguageOverride != HostOverrides.Language)
                    {
                        // Override the host
                        HostOverrides.Language = m_LanguageOverride;

                        // Write out the overrides
                        HostOverrides.UpdateOverrideFiles();

                        // Camera or Def will not update this
                        if (HostOverrides.Language == UInt32.MaxValue)
                        {
                            // UInt32.MaxValue is the value that selects the Application Setting
                            // entry when the list is built, and here it makes the host language
                            // the active one.
                            Settings.SetLanguage(Settings.HostLanguage);
                        }
                        else
                        {
                            // The override number is cast directly to Settings.LanguageType, so
                            // the same numeric value is read as a member of that enum.
                            Settings.SetLanguage((Settings.LanguageType)HostOverrides.Language);
                        }

                        //To prevent left over notranslation strings
                        Settings.SetCurrentFont();

                        // Called after the font change so the count area is laid out again with
                        // the new font.
                        CountArea.UpdateLayout();

                        // The raw override is stored as Settings.OverrideLanguage, including the
                        // UInt32.MaxValue case, before the settings are saved.
                        Settings.OverrideLanguage= (Settings.LanguageType)HostOverrides.Language;
                        // Saves the settings file after the override files have been written, so
                        // both stores hold the new choice.
                        Settings.WriteSettings();
                    }

                    // On Blaze II ChangeLanguage is raised on every Go, even when the override did
                    // not change.
                    if (ClickEvent != null)
                    {
                        ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
                    }
                }
                else
                {
                    // Cancel: the previewed language is put back and the popup's own title and
                    // buttons are redrawn; m_LanguageOverride is not reset, but Load reads it
                    // again the next time the form is shown.
                    if (Settings.Language != m_origLanguage)
                    {
                        Settings.Language = m_origLanguage;
                        UpdateText();
                    }
                }
            }

            // Every path hides the form, so a button press always ends the popup's interaction.
            GardeRia_Hide();
        }

        /// <summary>
        /// Select language on clicking item
        /// </summary>
        /// <param name="a_objectSender">object</param>
        /// <param name="a_eventargs">arguments for Item Click</param>
        protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            // Fired when any setting is clicked
            Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // The entry under the scroll highlight is mapped from its ScanSetting to a culture
            // string and applied at once as a preview; a value with no matching case leaves
            // Settings.Language unchanged.
            switch (item.ScanSetting)
            {
                case (long)Settings.LanguageType.English:
                    Settings.Language = "en-US";
                    break;
                case (long)Settings.LanguageType.French:
                    Settings.Language = "fr-FR";
                    break;
                case (long)Settings.LanguageType.German:
                    Settings.Language = "de-DE";
                    break;
                case (long)Settings.LanguageType.Italian:
                    Settings.Language = "it-IT";
                    break;
                case (long)Settings.LanguageType.Dutch:
                    Settings.Language = "nl-NL";
                    break;
                case (long)Settings.LanguageType.Portuguese:
                    Settings.Language = "pt-BR";
                    break;
                case (long)Settings.LanguageType.Spanish:
                    Settings.Language = "es-ES";
                    break;
                case (long)Settings.LanguageType.Japanese:
                    Settings.Language = "ja-JP";
                    break;
                case (long)Settings.LanguageType.ChineseTrad:
                    Settings.Language = "zh-CHT";
                    break;
                case (long)Settings.LanguageType.ChineseSimp:
                    Settings.Language = "zh-CHS";
                    break;
                case (long)Settings.LanguageType.Korean:
                    Settings.Language = "ko-KR";
                    break;
                case (long)Settings.LanguageType.Russian:
                    Settings.Language = "ru-RU";
                    break;
                case (long)Settings.LanguageType.Czech:
                    Settings.Language = "cs-CZ";
                    break;
                case (long)Settings.LanguageType.Turkish:
                    Settings.Language = "tr-TR";
                    break;
                case (long)Settings.LanguageType.Arabic:
                    Settings.Language = "ar-AR";
                    break;
                case (long)Settings.LanguageType.Greek:
                    Settings.Language = "el-GR";
                    break;
                case (long)Settings.LanguageType.Hungarian:
                    Settings.Language = "hu-HU";
                    break;
                case (long)Settings.LanguageType.Polish:
                    Settings.Language = "pl-PL";
                    break;
                case (long)Settings.LanguageType.Romanian:
                    Settings.Language = "ro-RO";
                    break;
                // CameraDefault does not map to a culture; it restores the language that was
                // active when the form loaded.
                case (long)Settings.LanguageType.UnKnown:
                    Settings.Language = m_origLanguage;
                    break;
            }
            // Recorded for every click, whether or not a case matched, and narrowed from long to
            // uint; OnClickButton on Blaze II commits this value.
            m_LanguageOverride = (uint)item.ScanSetting;

            // The font is switched before UpdateText rebuilds the title and buttons, so they are
            // drawn in a font suited to the previewed language.
            Settings.SetCurrentFont();
            UpdateText();
        }

        /// <summary>
        /// Redraws the popup's header and button area in the current Settings.Language and then
        /// reloads the shared strings; it is used both after an item click and on cancel.
        /// </summary>
        private void UpdateText()
        {
            // update header
            SetTitle(ResourceString.LoadStr("LANGUAGE"));
            // SetTitle runs first so the count area picks up a title that has been reloaded in the
            // new language.
            CountArea.UpdateLayout(m_strTitleResource, true);
            CountArea.SetTitle(m_strTitleResource);

            // update button oreting
            if (m_buttonarea != null)
            {
                // The handler is detached before the old button area is disposed so that
                // OnClickButton stays attached only once, to the new area.
                m_buttonarea.ClickEvent -= this.OnClickButton;
                m_buttonarea.Dispose();
                m_buttonarea = null;
            }
            // A fresh button area is created rather than relabelled, so its captions are loaded in
            // the current language.
            m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.SettingsPopUp, 0);
            m_buttonarea.ClickEvent += this.OnClickButton;

            // Refresh string for current language.
            Settings.InitStrings();
        }

        /// <summary>
        /// Fonts created by the Create methods and owned by this form; Dispose(true) releases each
        /// non-null one.
        /// </summary>
        private Font m_TraditionalChineseFont = null;
        private Font m_SimplifiedChineseFont = null;
        private Font m_KoreanFont = null;
        private Font m_JapaneseFont = null;
        private Font m_GreekFont = null;
        private Font m_CurrentFont = null;
        private Font m_DefaultFont = null;

        /// <summary>
        /// Releases the form's fonts and clears their fields.
        /// </summary>
        private void DisposeFonts()
        {
            Font[] fonts = { m_TraditionalChineseFont, m_SimplifiedChineseFont, m_KoreanFont,
                             m_JapaneseFont, m_GreekFont, m_CurrentFont, m_DefaultFont };
            foreach (Font font in fonts)
            {
                if (font != null)
                {
                    font.Dispose();
                }
            }
            m_TraditionalChineseFont = null;
            m_SimplifiedChineseFont = null;
            m_KoreanFont = null;
            m_JapaneseFont = null;
            m_GreekFont = null;
            m_CurrentFont = null;
            m_DefaultFont = null;
        }

        /// <summary>
        /// Create buttons for the items
        /// </summary>
        private void CreateButtons()
        {
            // InitializeList can run more than once, so any previous group list is disposed before
            // a new one is built.
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }
            DisposeFonts();
            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;   // USE ONLY THIS METHOD OF BUTTON PAINTING! 
            m_groups.Title = ResourceString.LoadStr("LANGUAGE");
            m_groups.Entries = new System.Collections.ArrayList();
            m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;

            // Shared by every entry whose script Tahoma can draw; only the Japanese, Chinese and
            // Korean entries get their own font.
            m_DefaultFont = new Font("Tahoma", 11, FontStyle.Bold);

            //English
            Items item = new Items(m_groups);

            // The second argument is the entry's own culture, so every language name is loaded in
            // its own language whatever the current UI language is.
            item.Description = ResourceString.LoadStr("ENGLISH", "en-US");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.English;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            // Preselection compares culture strings, and the Highlight index is written by hand to
            // match the entry's position, with English at 0 and French at 1; reordering entries
            // means renumbering these values.
            if (Settings.Language == "en-US")
            {
                item.Selected = true;
                m_groups.Highlight = 0;
            }

            m_groups.Entries.Add(item);

            // French
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("FRENCH", "fr-FR");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.French;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "fr-FR")
            {
                item.Selected = true;
                // If Settings.Language matches none of the entries in this list, no entry is
                // selected and Highlight keeps whatever value Groups starts with.
                m_groups.Highlight = 1;
            }

            m_groups.Entries.Add(item);

            // German
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("GERMAN", "de-DE");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.German;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "de-DE")
            {
                item.Selected = true;
                m_groups.Highlight = 2;
            }

            m_groups.Entries.Add(item);

            // Italian
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("ITALIAN", "it-IT");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Italian;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "it-IT")
            {
                item.Selected = true;
                m_groups.Highlight = 3;
            }

            m_groups.Entries.Add(item);

            // Dutch
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("DUTCH", "nl-NL");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Dutch;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "nl-NL")
            {
                item.Selected = true;
                m_groups.Highlight = 4;
            }

            m_groups.Entries.Add(item);

            // Brazil Portuguese
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("BRAZIL_PORTUGUESE", "pt-BR");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Portuguese;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "pt-BR")
            {
                item.Selected = true;
                m_groups.Highlight = 5;
            }

            m_groups.Entries.Add(item);

            // Spanish
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("SPANISH", "es-ES");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Spanish;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "es-ES")
            {
                item.Selected = true;
                m_groups.Highlight = 6;
            }

            m_groups.Entries.Add(item);

            // Japanese
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("JAPANESE", "ja-JP");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Japanese;
            item.Enabled = true;
            // Japanese is drawn in its own font, and each CJK entry below gets a dedicated font as
            // well.
            m_JapaneseFont = new Font("MS UI Gothic", 11, FontStyle.Bold);
            item.Font = m_JapaneseFont;

            if (Settings.Language == "ja-JP")
            {
                item.Selected = true;
                m_groups.Highlight = 7;
            }

            m_groups.Entries.Add(item);

            // Traditional Chinese
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("TRADITIONAL_CHINESE", "zh-CHT");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.ChineseTrad;
            item.Enabled = true;
            m_TraditionalChineseFont = new Font("MingLiu", 11, FontStyle.Bold);
            item.Font = m_TraditionalChineseFont;

            if (Settings.Language == "zh-CHT")
            {
                item.Selected = true;
                m_groups.Highlight = 8;
            }

            m_groups.Entries.Add(item);

            // Simplified Chinese
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("SIMPLIFIED_CHINESE", "zh-CHS");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.ChineseSimp;
            item.Enabled = true;
            m_SimplifiedChineseFont = new Font("SimSun", 11, FontStyle.Bold);
            item.Font = m_SimplifiedChineseFont;

            if (Settings.Language == "zh-CHS")
            {
                item.Selected = true;
                m_groups.Highlight = 9;
            }

            m_groups.Entries.Add(item);

            // Korean
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("KOREAN", "ko-KR");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Korean;
            item.Enabled = true;
            m_KoreanFont = new Font("Gulim", 11, FontStyle.Bold);
            item.Font = m_KoreanFont;

            if (Settings.Language == "ko-KR")
            {
                item.Selected = true;
                m_groups.Highlight = 10;
            }

            m_groups.Entries.Add(item);

            // Russian
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("RUSSIAN", "ru-RU");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Russian;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "ru-RU")
            {
                item.Selected = true;
                // Highlight values continue in list order; Russian is entry 11 and Turkish, the
                // last entry, is 13, giving 14 entries on Blaze I.
                m_groups.Highlight = 11;
            }

            m_groups.Entries.Add(item);

            // Czech
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("CZECH", "cs-CZ");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Czech;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "cs-CZ")
            {
                item.Selected = true;
                m_groups.Highlight = 12;
            }

            m_groups.Entries.Add(item);

            // Turkish
            item = new Items(m_groups);
            item.Description = ResourceString.LoadStr("TURKISH", "tr-TR");
            item.Actual = "";
            item.ScanSetting = (long)Settings.LanguageType.Turkish;
            item.Enabled = true;
            item.Font = m_DefaultFont;

            if (Settings.Language == "tr-TR")
            {
                item.Selected = true;
                // Turkish is the final entry, so its index of 13 is the highest value Highlight
                // can take in this list.
                m_groups.Highlight = 13;
            }

            m_groups.Entries.Add(item);
        }

        /// <summary>
        /// Create buttons for the items
        /// </summary>
        private void CreateButtonsBlazeII()
        {
            // tag always holds the index of the entry being added, so Highlight stays correct even
            // when the Arabic entry is left out.
            int tag = 0;
            Items item = null;

            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }
            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;   // USE ONLY THIS METHOD OF BUTTON PAINTING! 
            m_groups.Title = ResourceString.LoadStr("LANGUAGE");
            m_groups.Entries = new System.Collections.ArrayList();
            m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;

            // Load Arimo font for proper display of Greek language
            // This font needs to be loaded so that all the languages options below are displayed properly
            Settings.LoadArimoFont();

            // m_CurrentFont draws the Actual text, which is loaded without a culture and so in the
            // current language; DescriptionFont draws the entry's own-language name.
            m_CurrentFont = Utils.CreateFont(11);
            m_DefaultFont = new Font("Tahoma", 11, FontStyle.Bold);

            // Settings per application
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.UnKnown, m_groups);
            item.Description = ResourceString.LoadStr("APPLICATION_SETTING");
            item.Actual = "";
            item.Font = m_CurrentFont;
            if (HostOverrides.Language == UInt32.MaxValue)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);
            ++tag;

            // English
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.English, m_groups);
            item.Description = ResourceString.LoadStr("ENGLISH", "en-US");
            // Each entry shows two texts: the name in its own language as Description and the name
            // in the current UI language as Actual.
            item.Actual = ResourceString.LoadStr("ENGLISH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.English)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Arabic is listed only when the BSP version is 2.0 or above, or exactly 0.5; for
            // example, with version 1.0 it is skipped and Simplified Chinese takes index 2 instead
            // of 3.
            if ((Settings.WindowsCEBspVersion >= 2.0) || (Settings.WindowsCEBspVersion == 0.5))
            {
                // Arabic
                ++tag;
                item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Arabic, m_groups);
                item.Description = ResourceString.LoadStr("ARABIC", "ar-AR");
                item.Actual = ResourceString.LoadStr("ARABIC");     
                item.DescriptionFont = m_DefaultFont;
                item.ActualFont = m_CurrentFont;
                if (HostOverrides.Language == (UInt32)Settings.LanguageType.Arabic)
                {
                    item.Selected = true;
                    m_groups.Highlight = tag;
                }
                m_groups.Entries.Add(item);
            }

            // Simplified Chinese
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.ChineseSimp, m_groups);
            item.Description = ResourceString.LoadStr("SIMPLIFIED_CHINESE", "zh-CHS");
            item.Actual = ResourceString.LoadStr("SIMPLIFIED_CHINESE");     
            // Chinese, Japanese and Korean names get dedicated fonts for their Description; their
            // Actual text still uses m_CurrentFont.
            m_SimplifiedChineseFont = new Font("SimSun", 11, FontStyle.Bold);
            item.DescriptionFont = m_SimplifiedChineseFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.ChineseSimp)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Traditional Chinese
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.ChineseTrad, m_groups);
            item.Description = ResourceString.LoadStr("TRADITIONAL_CHINESE", "zh-CHT");
            item.Actual = ResourceString.LoadStr("TRADITIONAL_CHINESE");     
            m_TraditionalChineseFont = new Font("MingLiu", 11, FontStyle.Bold);
            item.DescriptionFont = m_TraditionalChineseFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.ChineseTrad)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Czech
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Czech, m_groups);
            item.Description = ResourceString.LoadStr("CZECH", "cs-CZ");
            item.Actual = ResourceString.LoadStr("CZECH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Czech)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Dutch
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Dutch, m_groups);
            item.Description = ResourceString.LoadStr("DUTCH", "nl-NL");
            item.Actual = ResourceString.LoadStr("DUTCH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Dutch)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // French
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.French, m_groups);
            item.Description = ResourceString.LoadStr("FRENCH", "fr-FR");
            item.Actual = ResourceString.LoadStr("FRENCH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.French)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // German
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.German, m_groups);
            item.Description = ResourceString.LoadStr("GERMAN", "de-DE");
            item.Actual = ResourceString.LoadStr("GERMAN");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.German)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Greek
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Greek, m_groups);
            item.Description = ResourceString.LoadStr("GREEK", "el-GR");
            item.Actual = ResourceString.LoadStr("GREEK");     
            // Greek relies on the Arimo font loaded near the top of this method, so that load has
            // to happen before this entry is built.
            m_GreekFont = new Font("Arimo", 11, FontStyle.Bold);
            item.DescriptionFont = m_GreekFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Greek)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Hungarian
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Hungarian, m_groups);
            item.Description = ResourceString.LoadStr("HUNGARIAN", "hu-HU");
            item.Actual = ResourceString.LoadStr("HUNGARIAN");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Hungarian)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Italian
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Italian, m_groups);
            item.Description = ResourceString.LoadStr("ITALIAN", "it-IT");
            item.Actual = ResourceString.LoadStr("ITALIAN");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Italian)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Japanese
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Japanese, m_groups);
            item.Description = ResourceString.LoadStr("JAPANESE", "ja-JP");
            item.Actual = ResourceString.LoadStr("JAPANESE");     
            m_JapaneseFont = new Font("MS UI Gothic", 11, FontStyle.Bold);
            item.DescriptionFont = m_JapaneseFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Japanese)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Korean
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Korean, m_groups);
            item.Description = ResourceString.LoadStr("KOREAN", "ko-KR");
            item.Actual = ResourceString.LoadStr("KOREAN");     
            m_KoreanFont = new Font("Gulim", 11, FontStyle.Bold);
            item.DescriptionFont = m_KoreanFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Korean)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Polish
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Polish, m_groups);
            item.Description = ResourceString.LoadStr("POLISH", "pl-PL");
            item.Actual = ResourceString.LoadStr("POLISH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Polish)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Brazilian Portuguese
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Portuguese, m_groups);
            item.Description = ResourceString.LoadStr("BRAZIL_PORTUGUESE", "pt-BR");
            item.Actual = ResourceString.LoadStr("BRAZIL_PORTUGUESE");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Portuguese)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Romanian
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Romanian, m_groups);
            item.Description = ResourceString.LoadStr("ROMANIAN", "ro-RO");
            item.Actual = ResourceString.LoadStr("ROMANIAN");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Romanian)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Russian
            ++tag;
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Russian, m_groups);
            item.Description = ResourceString.LoadStr("RUSSIAN", "ru-RU");
            item.Actual = ResourceString.LoadStr("RUSSIAN");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Russian)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Spanish
            ++tag;
            // Spanish is index 18 when Arabic is present and 17 when it is not.
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Spanish, m_groups);
            item.Description = ResourceString.LoadStr("SPANISH", "es-ES");
            item.Actual = ResourceString.LoadStr("SPANISH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Spanish)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);

            // Turkish
            ++tag;
            // Turkish is the last entry, giving 20 entries with Arabic or 19 without, counting the
            // Application Setting entry at index 0.
            item = new Items(Items.ItemStyle.RadioButton, (long)Settings.LanguageType.Turkish, m_groups);
            item.Description = ResourceString.LoadStr("TURKISH", "tr-TR");
            item.Actual = ResourceString.LoadStr("TURKISH");     
            item.DescriptionFont = m_DefaultFont;
            item.ActualFont = m_CurrentFont;
            if (HostOverrides.Language == (UInt32)Settings.LanguageType.Turkish)
            {
                item.Selected = true;
                m_groups.Highlight = tag;
            }
            m_groups.Entries.Add(item);
        }

        /// <summary>
        /// Attaching the Load and Closing handlers here is what makes PopUpLanguage_Load build the
        /// list when the form is shown.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpLanguage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpLanguage";
            this.Text = "PopUpLanguage";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpLanguage_Closing);
            this.Load += new System.EventHandler(this.PopUpLanguage_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The form's own fonts are released only on an explicit Dispose, and only after the base
        /// has disposed the controls that may still be drawing with them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is never assigned in the code here, so this check only guards against
                // a null container.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // Base disposal runs before the font block, so child controls are torn down while
            // their fonts are still valid.
            base.Dispose(disposing);
            if (disposing)
            {
                // Each field is set to null after disposal, so a repeated Dispose(true) call skips
                // fonts that are already released.
                if (m_TraditionalChineseFont != null) 
                {
                   m_TraditionalChineseFont.Dispose();
                   m_TraditionalChineseFont = null;
                }

                if (m_SimplifiedChineseFont != null) 
                {
                   m_SimplifiedChineseFont.Dispose();
                   m_SimplifiedChineseFont = null;
                }

                if (m_KoreanFont != null) 
                {
                   m_KoreanFont.Dispose();
                   m_KoreanFont = null;
                }

                if (m_JapaneseFont != null) 
                {
                   m_JapaneseFont.Dispose();
                   m_JapaneseFont = null;
                }

                if (m_GreekFont != null) 
                {
                   m_GreekFont.Dispose();
                   m_GreekFont = null;
                }

                if (m_CurrentFont != null) 
                {
                   m_CurrentFont.Dispose();
                   m_CurrentFont = null;
                }

                if (m_DefaultFont != null) 
                {
                   m_DefaultFont.Dispose();
                   m_DefaultFont = null;
                }
            }
        }

        /// <summary>
        /// Container for designer-managed components; it stays null unless the designer adds
        /// components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
