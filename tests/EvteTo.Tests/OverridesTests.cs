/*
 * Tests the application overrides pop-ups, the override files exchanged with the two boards, and
 * language switching, all on a BlazeII panel at idle. OpenOverrides walks from the idle menu
 * through Settings to Application overrides, and TapRow pages a pop-up's list until the wanted row
 * shows. TakeFile plays the board's side of a file download and returns the file's text, which Has
 * searches for one name-value line; Upload builds the board's message that sends a file to the
 * panel. Each test's finally closes any pop-ups left open, resets the overrides and takes the
 * files that sends, and sets the language back to English, because the panel's state is shared by
 * the whole collection.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvteTo.Tests
{
    /// <summary>Application overrides, their files to and from the boards, the language switch.</summary>
    [Collection("panel")]
    public class OverridesTests
    {
        /// <summary>
        /// The shared panel; overrides and language set here stay on it until the finally blocks
        /// undo them.
        /// </summary>
        readonly Panel p;
        public OverridesTests(Panel panel) { p = panel; }

        const int Model = 5650;   // a BlazeII model: the overrides screen is offered there only

        /// <summary>A BlazeII scanner with imaging, then Idle, the idle menu showing.</summary>
        void BlazeIIIdle()
        {
            // Word 12 at 1 selects imaging and word 40 holds the model; the rest of the 176 bytes
            // stay zero.
            p.Scb.Send(ScannerMessage.MachineType, 176, (12, 1), (40, Model));
            p.WaitUntil(() => Settings.ScannerModel == (BlazeModel)Model);
            p.Ipb.Clear();
            // The IPB queue is emptied first, so that later waits see only messages sent after
            // idle.
            p.Idle();
            p.WaitUntil(() => Panel.Field(p.Ui, "m_scanidle") != null);
        }

        static System.Collections.Generic.List<Items> Rows(ItemScroll s)
        {
            // All of the list's items, not only those in view; TapRow maps an item index to a
            // visible area by subtracting the first index in view.
            return ((System.Collections.ArrayList)Panel.Field(s, "m_arraylistItems")).Cast<Items>().ToList();
        }

        /// <summary>Whether the list of owner (a screen or pop-up) has a row reading text.</summary>
        bool HasRow(object owner, string text)
        {
            // An owner that is not yet shown gives false, so that WaitUntil can poll this.
            return p.OnUi(() => owner != null && Rows((ItemScroll)Panel.Field(owner, "m_itemscroll")).Any(x => x.Description == text));
        }

        void TapCentre(Control c)
        {
            // Left and Top are relative to the parent, so the parent is the control that gets
            // tapped.
            p.Tap(c.Parent, c.Left + c.Width / 2, c.Top + c.Height / 2);
        }

        /// <summary>Taps the row of owner's list reading text, paging the list down (its arrow) until it shows.</summary>
        void TapRow(object owner, string text)
        {
            // A pop-up fills its list as it loads, which may follow its showing.
            p.WaitUntil(() => Panel.Field(owner, "m_itemscroll") is ItemScroll x && Panel.Field(x, "m_arraylistItems") != null);
            ItemScroll s = p.OnUi(() => (ItemScroll)Panel.Field(owner, "m_itemscroll"));
            // Up to eight pages; each pass reads the view again after the arrow moves it.
            for (int i = 0; i < 8; i++)
            {
                Control row = p.OnUi(() =>
                {
                    // For example, with idx 5, first 3 and n 4 the row is in view, and area 2 is
                    // the one tapped.
                    int idx = Rows(s).FindIndex(x => x.Description == text);
                    int first = (int)Panel.Field(s, "m_iIndexFirstItemInView");
                    int n = (int)Panel.Field(s, "m_iNumberItemsInView");
                    // A row missing from the whole list throws at once with its text instead of
                    // paging.
                    if (idx < 0) throw new Exception("no row " + text);
                    return idx >= first && idx < first + n ? (Control)((System.Collections.ArrayList)Panel.Field(s, "m_arraylistArea"))[idx - first] : null;
                });
                if (row != null) { TapCentre(row); return; }
                // Taps the down arrow, and the next pass looks again.
                TapCentre(p.OnUi(() => (Control)Panel.Field(Panel.Field(s, "m_buttonsDown"), "m_pictureboxButton")));
            }
            throw new Exception("row not reached: " + text);
        }

        /// <summary>
        /// Null while the idle menu is not shown.
        /// </summary>
        object IdleScreen() { return p.OnUi(() => Panel.Field(p.Ui, "m_scanidle")); }

        T Shown<T>() where T : Form
        {
            T f = null;
            // Polls for the most recently opened visible form of that type; f is assigned inside
            // the condition so that it can be returned.
            p.WaitUntil(() => (f = Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible)) != null);
            return f;
        }

        // The button strip's left (OK) and right (Cancel, Close) buttons, at the screen's foot.
        void Ok(Form f) { p.Tap(f, 80, 218 - p.OnUi(() => f.Top)); }
        /// <summary>
        /// Waits until the form is hidden, so the next step acts on the form behind it.
        /// </summary>
        void Close(Form f) { p.Tap(f, 240, 218 - p.OnUi(() => f.Top)); p.WaitUntil(() => !f.Visible); }

        /// <summary>The board's side of one file download: 16, answer 17, the 18 carries the file, answer 60.</summary>
        static string TakeFile(Board b, string name)
        {
            byte[] m = b.WaitFor(ScannerMessage.FileDownload);
            // The name sits at offset 20 in 128 bytes of big-endian UTF-16, padded with nul
            // characters.
            Assert.Equal(name, Encoding.BigEndianUnicode.GetString(m, 20, 128).TrimEnd('\0'));
            // The download is accepted with 1, and the panel then sends the file data.
            b.Send(ScannerMessage.FileDownloadResponse, 12, (8, 1));
            byte[] w = b.WaitFor(ScannerMessage.WriteFile);
            // The size at word 12 of the download must equal the data after the WriteFile
            // message's 8-byte header.
            Assert.Equal(Board.Word(m, 12), w.Length - 8);
            // Acknowledges the whole chunk by echoing its byte count.
            b.Send(ScannerMessage.WriteChunkResponse, 16, (8, 1), (12, w.Length - 8));
            return Encoding.ASCII.GetString(w, 8, w.Length - 8);
        }

        static bool Has(string file, string name, uint value)
        {
            // Each line is split on spaces, with runs of spaces collapsed, and must be exactly the
            // name and the value: "PAPER_SOURCE_OVERRIDE     2" becomes two words and matches a
            // value of 2.
            return file.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Any(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).SequenceEqual(new[] { name, value.ToString() }));
        }

        /// <summary>The Application overrides screen, from the idle menu's Settings.</summary>
        PopUpApplicationOverrides OpenOverrides()
        {
            // Rows are found by their text in the current language.
            TapRow(IdleScreen(), ResourceString.LoadStr("SETTINGS"));
            PopUpSettings settings = Shown<PopUpSettings>();
            TapRow(settings, ResourceString.LoadStr("APPLICATION_OVERRIDES"));
            return Shown<PopUpApplicationOverrides>();
        }

        /// <summary>Closes the overrides screen and Settings where a failed test left them open.</summary>
        void CloseAll()
        {
            // The OrderBy puts the overrides screen (false) before Settings (true), so the screen
            // on top is closed first through its right bottom button.
            foreach (Form f in p.OnUi(() => Application.OpenForms.OfType<Form>().Where(x => x.Visible
                && (x is PopUpApplicationOverrides || x is PopUpSettings)).OrderBy(x => x is PopUpSettings).ToList()))
                p.Tap(f, 240, 218 - f.Top);
        }

        /// <summary>Puts every override back (as Settings' reset does) and takes the files it sends.</summary>
        void ResetOverrides()
        {
            p.Scb.Clear(); p.Ipb.Clear();
            // Resets on the UI thread and turns the count area's override icon off or on to match.
            p.OnUi(() => { HostOverrides.ResetAll(); CountArea.SetOverrideStatus(HostOverrides.OverridesInUse()); });
            // Only the files whose entries changed are sent.
            Thread.Sleep(500);
            // Each download that arrived is answered, so that the panel finishes sending before
            // the queues are emptied.
            if (p.Scb.Received(ScannerMessage.FileDownload).Count > 0) TakeFile(p.Scb, "ScbOverrides.txt");
            if (p.Ipb.Received(ScannerMessage.FileDownload).Count > 0) TakeFile(p.Ipb, "IpbOverrides.txt");
            p.Scb.Clear(); p.Ipb.Clear();
        }

        bool OverrideIconShown()
        {
            // False when the icon's picture box does not exist.
            return p.OnUi(() => ((PictureBox)Panel.Field(typeof(CountArea), "m_pictureboxOverridePresent"))?.Visible ?? false);
        }

        [Fact]
        public void OverridesScreenStoresEachChoiceAndSendsTheChangedFilesToTheBoards()
        {
            BlazeIIIdle();
            p.Scb.Clear(); p.Ipb.Clear();
            try
            {
                PopUpApplicationOverrides overrides = OpenOverrides();
                TapRow(overrides, ResourceString.LoadStr("DISABLE_LENGTH_CHECK_BATCH"));   // toggled in place
                // The row toggles the override in place, with no pop-up.
                Assert.Equal(1u, HostOverrides.AllowMaxDocumentLength);
                Assert.True(OverrideIconShown(), "override icon not lit");

                TapRow(overrides, ResourceString.LoadStr("AUTO_START"));
                Form pop = Shown<PopUpOverrideAdfAutoStart>();
                TapRow(pop, ResourceString.LoadStr("ON"));
                Ok(pop);
                Assert.Equal(1u, HostOverrides.AdfAutoStart);

                TapRow(overrides, ResourceString.LoadStr("MISFEED_DETECTION"));
                pop = Shown<PopUpOverrideMisfeedDetection>();
                TapRow(pop, ResourceString.LoadStr("MEDIUM"));
                Ok(pop);
                Assert.Equal(2u, HostOverrides.MisfeedDetection);

                // The paper source's Go sends the files at once and queues the elevator move
                // until the SCB has written its file.
                TapRow(overrides, ResourceString.LoadStr("PAPER_SOURCE"));
                pop = Shown<PopUpOverridePaperSource>();
                TapRow(pop, ResourceString.LoadStr("ADF_250"));
                Ok(pop);
                string scb = TakeFile(p.Scb, "ScbOverrides.txt");
                // The SCB file must carry the paper source and the two earlier choices that belong
                // to it.
                Assert.True(Has(scb, "PAPER_SOURCE_OVERRIDE", 2) && Has(scb, "MAX_DOC_LENGTH_OVERRIDE", 1)
                    && Has(scb, "MISFEED_DETECTION_OVERRIDE", 2), scb);
                // The elevator move carries 2, the same value the file holds for the paper source.
                Assert.Equal(2, Board.Word(p.Scb.WaitFor(ScannerMessage.MoveElevator), 8));
                string ipb = TakeFile(p.Ipb, "IpbOverrides.txt");
                // The misfeed override is in both boards' files.
                Assert.True(Has(ipb, "ADF_AUTO_START_OVERRIDE", 1) && Has(ipb, "MISFEED_DETECTION_OVERRIDE", 2), ipb);

                // Closing sends only what changed since: here the rotation, in the IPB file.
                p.Scb.Clear(); p.Ipb.Clear();
                TapRow(overrides, ResourceString.LoadStr("POST_SCAN_ROTATION"));
                pop = Shown<PopUpOverrideImageRotation>();
                TapRow(pop, ResourceString.LoadStr("ROTATE_180"));
                Ok(pop);
                Close(overrides);
                ipb = TakeFile(p.Ipb, "IpbOverrides.txt");
                Assert.True(Has(ipb, "IMAGE_ROTATE_ORTHOGONAL_OVERRIDE", 2), ipb);
                // The SCB gets no download on close, because nothing in its file changed.
                Assert.Empty(p.Scb.Received(ScannerMessage.FileDownload));
            }
            finally
            {
                // Closes any pop-ups still open before resetting the overrides.
                CloseAll();
                ResetOverrides();
            }
        }

        static byte[] Upload(int id, string name, string file)
        {
            byte[] data = Encoding.ASCII.GetBytes(file);
            // A 164-byte header followed by the file's bytes.
            byte[] m = new byte[164 + data.Length];
            Board.Put(m, 0, (int)ScannerMessage.FileUploadResponseCmd);
            Board.Put(m, 4, m.Length);
            Board.Put(m, 8, id);
            Board.Put(m, 12, data.Length);
            // The name's length in bytes, two per character: "ScbOverrides.txt" has 16 characters
            // and gives 32.
            Board.Put(m, 16, name.Length * 2);
            Board.PutText(m, 20, name);
            // The MD5 sum of the data, 16 bytes at offset 148.
            Array.Copy(SystemManager.GetMD5Sum(data), 0, m, 148, 16);
            Array.Copy(data, 0, m, 164, data.Length);
            return m;
        }

        [Fact]
        public void OverrideFilesTheBoardsHoldAreLoadedAndLightTheIconAndTheirLanguage()
        {
            BlazeIIIdle();
            try
            {
                // What the boards answer to the panel's two 71s at start.
                p.Scb.SendRaw(Upload(3, "ScbOverrides.txt", "PAPER_SOURCE_OVERRIDE     3\r\nDISABLE_PRINTING_OVERRIDE     1\r\n"));
                p.Ipb.SendRaw(Upload(2, "IpbOverrides.txt", "LANGUAGE_OVERRIDE     2\r\nIMAGE_ROTATE_ORTHOGONAL_OVERRIDE     4\r\n"));
                // Polls until both files have been taken in, because the two boards send them
                // separately.
                p.WaitUntil(() => HostOverrides.Language == 2 && HostOverrides.PaperSource == 3);
                Assert.Equal(3u, HostOverrides.PaperSource);
                // Disabling printing is stored as the PRINTING_DISABLED constant.
                Assert.Equal(HostOverrides.PRINTING_DISABLED, HostOverrides.PrintingDisabled);
                Assert.Equal(4u, HostOverrides.ImageRotation);
                Assert.True(OverrideIconShown(), "override icon not lit");
                // German on the idle menu already shown.
                Assert.Equal("de-DE", Settings.Language);
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "de-DE")));
            }
            finally
            {
                // This is the value uint.MaxValue, which the wait below requires for the language
                // override, along with en-US.
                p.Ipb.SendRaw(Upload(2, "IpbOverrides.txt", "LANGUAGE_OVERRIDE     4294967295\r\n"));
                p.WaitUntil(() => HostOverrides.Language == uint.MaxValue && Settings.Language == "en-US");
                ResetOverrides();
            }
        }

        [Fact]
        public void LanguageOverrideGreekSwitchesEveryTextToGreekInArimoAndGoesToTheIpb()
        {
            BlazeIIIdle();
            p.Scb.Clear(); p.Ipb.Clear();
            try
            {
                PopUpApplicationOverrides overrides = OpenOverrides();
                TapRow(overrides, ResourceString.LoadStr("LANGUAGE"));
                PopUpLanguage language = Shown<PopUpLanguage>();
                // The Greek row reads in Greek, so its text is loaded for el-GR.
                TapRow(language, ResourceString.LoadStr("GREEK", "el-GR"));
                Ok(language);
                Assert.Equal((uint)Settings.LanguageType.Greek, HostOverrides.Language);
                // Choosing a language sends the IPB file straight away.
                Assert.True(Has(TakeFile(p.Ipb, "IpbOverrides.txt"), "LANGUAGE_OVERRIDE", 15));
                Assert.Equal("el-GR", Settings.Language);
                Assert.True(System.IO.File.Exists("\\Windows\\Arimo-Bold.ttf"), "font not installed");
                // The font is created and disposed on the UI thread; only its family name is
                // checked.
                Assert.Equal("Arimo", p.OnUi(() => { using (var f = Utils.CreateFont(11)) return f.FontFamily.Name; }));
                // The overrides list, the settings list behind it and the idle menu are in Greek.
                Assert.True(HasRow(overrides, ResourceString.LoadStr("LANGUAGE", "el-GR")));
                Close(overrides);
                PopUpSettings settings = Shown<PopUpSettings>();
                Assert.True(HasRow(settings, ResourceString.LoadStr("APPLICATION_OVERRIDES", "el-GR")));
                Close(settings);
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "el-GR")));
            }
            finally
            {
                CloseAll();
                // Sets the language back to the host language before the overrides reset, and
                // afterwards clears the override language, reselects the font and redraws every
                // screen.
                p.OnUi(() => Settings.SetLanguage(Settings.HostLanguage));
                ResetOverrides();
                p.OnUi(() => { Settings.OverrideLanguage = Settings.LanguageType.UnKnown; Settings.SetCurrentFont(); p.Ui.LanguageChange(); });
            }
        }

        /// <summary>
        /// The count area's static state label.
        /// </summary>
        string StateText() { return p.OnUi(() => ((Label)Panel.Field(typeof(CountArea), "m_labelMessage")).Text); }

        bool ArrowsLeft()
        {
            // True when the idle menu's down arrow lies in the left half of the 320-wide screen.
            return p.OnUi(() => ((Control)Panel.Field(Panel.Field(Panel.Field(Panel.Field(p.Ui, "m_scanidle"), "m_itemscroll"),
                "m_buttonsDown"), "m_pictureboxButton")).Left < 160);
        }

        [Fact]
        public void BoardSetLanguageArabicTurnsEveryScreenRightToLeftThenEnglishBack()
        {
            BlazeIIIdle();
            try
            {
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.Arabic));
                p.WaitUntil(() => Settings.Language == "ar-AR");
                Assert.True(Settings.RightToLeftTextMode);
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "ar-AR")));
                // The state text follows the language too.
                Assert.Equal(ResourceString.LoadStr("READY", "ar-AR"), StateText());
                // Right to left: the list's arrows stand at the left.
                Assert.True(ArrowsLeft(), "not right to left");
                // The language list, whose rows have no font of their own, draws them too.
                TapRow(OpenOverrides(), ResourceString.LoadStr("LANGUAGE"));
                PopUpLanguage language = Shown<PopUpLanguage>();
                Assert.True(HasRow(language, ResourceString.LoadStr("ENGLISH", "en-US")));
                Close(language);
            }
            finally
            {
                CloseAll();
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.English));
                p.WaitUntil(() => Settings.Language == "en-US");
            }
            // These checks run after finally, so they prove that English undid right-to-left mode
            // and that the menu and state text were redrawn.
            Assert.False(Settings.RightToLeftTextMode);
            p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "en-US")));
            Assert.Equal(ResourceString.LoadStr("READY", "en-US"), StateText());
            Assert.False(ArrowsLeft());
        }

        [Fact]
        public void BoardSetLanguageGreekThenEnglishStillDrawsTheStateText()
        {
            BlazeIIIdle();
            try
            {
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.Greek));
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "el-GR")));
            }
            finally
            {
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.English));
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "en-US")));
            }
            Assert.Equal(ResourceString.LoadStr("READY", "en-US"), StateText());
            // After the switch back from Greek, the state label must still paint its text.
            Assert.True(Draws("m_labelMessage"), "the state text is not drawn");
        }

        [Fact]
        public void BoardSetLanguageChineseDrawsTheStateTextAndTheCounter()
        {
            BlazeIIIdle();
            try
            {
                // The device's font for it is a CJK face (stubs/fonts), with a taller line.
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.ChineseSimp));
                // Both count-area labels must still paint with this language's font.
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", Settings.iSETTINGS_SIMP_CHINESE)));
                Assert.True(Draws("m_labelMessage"), "the state text is not drawn");
                Assert.True(Draws("m_labelCountNumber"), "the counter is not drawn");
            }
            finally
            {
                p.Scb.Send(ScannerMessage.SetLanguageCmd, 12, (8, (int)Settings.LanguageType.English));
                p.WaitUntil(() => HasRow(IdleScreen(), ResourceString.LoadStr("SETTINGS", "en-US")));
            }
        }

        /// <summary>
        /// Whether the count area's label paints its text into a bitmap: a label too low for its
        /// font's line draws nothing.
        /// </summary>
        bool Draws(string label)
        {
            return p.OnUi(() =>
            {
                Label l = (Label)Panel.Field(typeof(CountArea), label);
                // A bitmap the size of the label, cleared to the label's background.
                using (var b = new System.Drawing.Bitmap(l.Width, l.Height))
                using (var g = System.Drawing.Graphics.FromImage(b))
                {
                    g.Clear(l.BackColor);
                    // Calls the protected OnPaint through reflection, so that the label paints
                    // into the bitmap without being shown.
                    typeof(Control).GetMethod("OnPaint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(l, new object[] { new PaintEventArgs(g, l.ClientRectangle) });
                    // Any pixel that differs from the background means that text was drawn; a
                    // label that paints nothing leaves every pixel equal to the background.
                    for (int x = 0; x < b.Width; x++)
                        for (int y = 0; y < b.Height; y++)
                            if (b.GetPixel(x, y).ToArgb() != l.BackColor.ToArgb()) return true;
                    return false;
                }
            });
        }
    }
}
