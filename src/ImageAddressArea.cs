/*
 * Builds a strip of image-address buttons across the parent at a fixed Y position: one background
 * picture box, then up to four PictureButtons laid out left to right. Which buttons exist depends
 * on JobSetup's indexing format and on the IA template format. The constructor has to size things
 * in a set order: button height from the background graphic, width from the button graphic, then a
 * font shrunk to fit that width, and only then the buttons, which all share that font.
 * UpdateIAFields splits a dotted address, pads each numeric part to its template, writes each part
 * to its button and paints the level being advanced in white. m_fieldDefinition links button
 * positions to field numbers and is shared by that highlight and by OnClick, which sends an
 * IncrementImageAddress message for the pressed button's field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace EvteTo
{
    /// <summary>
    /// ImageAddressArea is a control class for displaying and managing the IA fields and buttons.
    /// </summary>
    public class ImageAddressArea : Control
    {
        // private data members
        private Control m_controlParent;
        private int m_iBorderLeft = Utils.BorderLeft;
        private int m_iBorderRight = Utils.BorderRight;
        private int m_iBorderTop = Utils.BorderTop;
        private int m_iBorderBottom = Utils.BorderBottom;

        /// <summary>
        /// Y coordinate of the strip's top on the parent; the background and every button are
        /// placed relative to it.
        /// </summary>
        private int m_iMinLocationY;
        /// <summary>
        /// Background bar as wide as the parent; its height, read from the ItemUp.png graphic, sets
        /// the strip height and the vertical centring of each button.
        /// </summary>
        private PictureBox m_pictureboxBack;

        //Buttons
        private int[] m_fieldDefinition = new int[4];
        /// <summary>
        /// Leftmost button, created only for the ImageAddress format; it shows part 0 of the
        /// address, which is never padded.
        /// </summary>
        private PictureButton m_fixedFieldButton;

        /// <summary>
        /// Buttons for the second, third and fourth address parts, created in that order left to
        /// right when the template has room for them; any of them may stay null, so every use
        /// checks for null first.
        /// </summary>
        private PictureButton m_levelThreeButton;
        private PictureButton m_levelTwoButton;
        private PictureButton m_levelOneButton;
        /// <summary>
        /// Shared by all buttons; it comes from the position-0, level-4 graphic and is also the
        /// width the font is shrunk to fit.
        /// </summary>
        private int m_iButtonWidth;
        private int m_iButtonHeight;
        /// <summary>
        /// One font shared by every button and owned by this control, which disposes it.
        /// </summary>
        private Font m_IAButtonFont;
        private Label m_labelBatchNumber;
        private IndexingFormat m_indexingFormat;

        /// <summary>
        /// Starts Idle, so clicks only send an increment after the ScannerState property is set to
        /// another state.
        /// </summary>
        private ScannerState m_ScannerState = ScannerState.Idle;
        private IATemplateFormat m_iaTemplateFormat = IATemplateFormat.Level3;

        // public data types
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
            Status,
            Sample
        };

        // public methods

        public ImageAddressArea(Control a_controlParent, int a_iMinLocationY, string a_resourcePath)
        {
            // Any exception while building the buttons is traced and swallowed, leaving whichever
            // buttons were already made; the field definitions and the address update below still
            // run.
            try
            {
                CurrentIndexingFormat = JobSetup.IndexingFormat;
                CurrentIATemplateFormat = Utils.GetIATemplateFormat();
                // store the parent
                m_controlParent = a_controlParent;
                m_iMinLocationY = a_iMinLocationY;

                // create the back graphic if we don't already have one
                if (m_pictureboxBack == null)
                {
                    m_pictureboxBack = new PictureBox();
                    m_pictureboxBack.Visible = false;
                    // Starts hidden at the parent's left edge and full width; MakeVisible at the
                    // end decides whether it shows.
                    m_pictureboxBack.Location = new System.Drawing.Point(0, m_iMinLocationY);
                    m_pictureboxBack.Width = m_controlParent.Width;
                    // The graphic is loaded only to read its height and is disposed right after.
                    using (Bitmap bmGetGraphic = Utils.GetGraphic(a_resourcePath + "ItemUp.png", m_pictureboxBack.BackColor))
                    {
                        m_pictureboxBack.Height = bmGetGraphic.Height;
                    }

                    m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
                    Utils.UseParent(ref m_pictureboxBack, m_controlParent);
                    m_pictureboxBack.BringToFront();                    
                                        
                }

                // The area height equals the background height, and AreaHeight reports this value.
                m_iButtonHeight = m_pictureboxBack.Height;
                // Buttons are placed left to right from x = 3, each one m_iButtonWidth + 2 further
                // on; with 100-pixel graphics, for example, they sit at 3, 105, 207 and 309.
                int horizontalOffset = 3; //Starting Location (X)

                //Determine the IA button width
                using (Bitmap bmIndexingButtonGraphic = GetIndexingButtonGraphic(0, 4))
                {
                    m_iButtonWidth = bmIndexingButtonGraphic.Width;                                       
                }


                //Determine/load button font. 
                DetermineButtonFontSize();

                //Create required IA buttons.
                if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                {
                    // Level 4 marks the fixed field, whose pressed image is the same up graphic;
                    // it gets no Click handler here, so pressing it sends nothing.
                    InitIAControl(ref m_fixedFieldButton, horizontalOffset, 4);                    
                    m_fixedFieldButton.BringToFront();
                    horizontalOffset += m_iButtonWidth + 2;
                }

                // Every layout except ImageAddress with the Fixed template has this button; in
                // other formats it carries the DOCUMENT label and takes no clicks.
                if (!(JobSetup.IndexingFormat == IndexingFormat.ImageAddress && CurrentIATemplateFormat == IATemplateFormat.Fixed))
                {
                    InitIAControl(ref m_levelThreeButton, horizontalOffset, 3);                    

                    if(JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                        m_levelThreeButton.Click += new EventHandler(OnClick);

                    m_levelThreeButton.BringToFront();

                    horizontalOffset += m_iButtonWidth + 2;
                }

                // Level two exists for the Level3, Level2 and Level3Offset templates, and in
                // MultiplePage, where it shows the SHEET label.
                if ((JobSetup.IndexingFormat == IndexingFormat.ImageAddress && (CurrentIATemplateFormat == IATemplateFormat.Level3 || CurrentIATemplateFormat == IATemplateFormat.Level2 || CurrentIATemplateFormat == IATemplateFormat.Level3Offset)) ||
                    JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
                {
                    InitIAControl(ref m_levelTwoButton, horizontalOffset, 2);                   

                    if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                        m_levelTwoButton.Click += new EventHandler(OnClick);

                    m_levelTwoButton.BringToFront();

                    horizontalOffset += m_iButtonWidth + 2;
                }

                // Only the Level3 template gets all four buttons.
                if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress
                    && CurrentIATemplateFormat == IATemplateFormat.Level3)
                {
                    InitIAControl(ref m_levelOneButton, horizontalOffset, 1);

                    m_levelOneButton.Click += new EventHandler(OnClick);
                    m_levelOneButton.BringToFront();
                }
            }
            catch
            {
                SystemManager.Trace("Exception in Image Address c-tor, setting up for default screen");
            }          

            //Set the field defintions - otherwise there is no way to determine that the field is 1st, 2nd, 3rd or 4th based on a IA string such as "A.1.5"
            SetIAFieldDefinitions((int)Settings.FieldLevelA, (int)Settings.FieldLevelB, (int)Settings.FieldLevelC, (int)Settings.FieldLevelD);
            //Update values
            try
            {
                // If reading Settings throws, this falls back to "A.0.0.1" at level 0, so no
                // button is highlighted unless a field definition is 0.
                UpdateIAFields(Settings.NextImageAddress, Settings.IABatchCount, Settings.NextImageAddressLevel, 0, true);
            }
            catch
            {
                UpdateIAFields("A.0.0.1", 0, 0, 0, true);
            }
            // The strip stays hidden until an indexing format other than None has been used.
            MakeVisible( Settings.LastIndexingFormat != IndexingFormat.None);
        }

        /// <summary>
        /// The finalizer passes false, which releases nothing; only an explicit Dispose frees the
        /// buttons, the font and the background.
        /// </summary>
        ~ImageAddressArea()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose of resources specific to this area.
        /// </summary>
        // explicitly dispose of the fonts to prevent GDI+ errors
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (m_fixedFieldButton != null)
                    {
                    // A new delegate for the same method and target removes the existing
                    // subscription, because delegates compare equal by method and target.
                    m_fixedFieldButton.Click -= new EventHandler(OnClick);
                    m_fixedFieldButton.Dispose();
                    m_fixedFieldButton = null;
                    }

                    if (m_levelThreeButton != null)
                    {
                    m_levelThreeButton.Click -= new EventHandler(OnClick);
                    m_levelThreeButton.Dispose();
                    m_levelThreeButton = null;
                    }

                    if (m_levelTwoButton != null)
                    {
                    m_levelTwoButton.Click -= new EventHandler(OnClick);
                    m_levelTwoButton.Dispose();
                    m_levelTwoButton = null;
                    }

                    if (m_levelOneButton != null)
                    {
                    m_levelOneButton.Click -= new EventHandler(OnClick);
                    m_levelOneButton.Dispose();
                    m_levelOneButton = null;
                    }

                    if (m_IAButtonFont != null)
                    {
                    m_IAButtonFont.Dispose();// prevents errors from GDI
                    m_IAButtonFont = null;
                    }

                    if (m_labelBatchNumber != null)
                    {
                        m_labelBatchNumber.Dispose();
                        m_labelBatchNumber = null;
                    }

                    if (m_pictureboxBack != null)
                    {
                        m_pictureboxBack.Dispose();
                        m_pictureboxBack = null;
                    }

                    // Errors in this block are swallowed, so if an earlier Dispose throws,
                    // base.Dispose and SuppressFinalize are skipped.
                    base.Dispose(disposing);	// Call base class's version.
                    GC.SuppressFinalize(this);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Make all controls in this area visible or not.
        /// </summary>
        /// <param name="a_blVisible">True for visible; false for not visible.</param>
        public void MakeVisible(bool a_blVisible)
        {
            // Buttons that were never created for the current layout are null and are skipped.
            m_pictureboxBack.Visible = a_blVisible;

            if (m_fixedFieldButton != null)
                m_fixedFieldButton.Visible = a_blVisible;

            if (m_levelThreeButton != null)
                m_levelThreeButton.Visible = a_blVisible;

            if (m_levelTwoButton != null)
                m_levelTwoButton.Visible = a_blVisible;

            if (m_levelOneButton != null)
                m_levelOneButton.Visible = a_blVisible;
        }

        /// <summary>
        /// Index 0 belongs to the fixed button, 1 to level three, 2 to level two and 3 to level
        /// one; UpdateIAFields compares these numbers with the advancing level, and OnClick sends
        /// the number of the clicked button.
        /// </summary>
        public void SetIAFieldDefinitions(int a_fieldA, int a_fieldB, int a_fieldC, int a_fieldD)
        {
            if (m_fieldDefinition != null)
            {
                m_fieldDefinition[0] = a_fieldA;
                m_fieldDefinition[1] = a_fieldB;
                m_fieldDefinition[2] = a_fieldC;
                m_fieldDefinition[3] = a_fieldD;
            }
        }        

        public void ShowBatchCount(bool isEnabled) 
        {
                if (m_labelBatchNumber != null)
                    m_labelBatchNumber.Visible = isEnabled;
        }
     
        /// <summary>
        /// Splits the dotted address, so that "A.1.5" becomes ["A", "1", "5"]; index 0 goes to the
        /// fixed button and indexes 1 to 3 go to levels three, two and one.
        /// </summary>
        public void UpdateIAFields(string a_imageAddress, uint a_batch, uint a_level, uint a_is_patch_confirmation_tone, bool formattingRequired)
        {
            string[] imageAddress;
            try
            {    
                imageAddress = a_imageAddress.Split(new char[] { '.' });
                // Parts 1 to 3 use templates B, C and D; part 3 also when a trailing dot
                // makes a fifth, empty part.
                if (formattingRequired)
                {
                    if (imageAddress.Length >= 2)
                        imageAddress[1] = FormatIAField(JobSetup.IATemplateB, imageAddress[1]);
                    if (imageAddress.Length >= 3)
                        imageAddress[2] = FormatIAField(JobSetup.IATemplateC, imageAddress[2]);
                    if (imageAddress.Length >= 4)
                        imageAddress[3] = FormatIAField(JobSetup.IATemplateD, imageAddress[3]);
                }
            }
            catch
            {
                // A null address makes Split throw, so the display falls back to a blank fixed
                // field and zeros.
                if (a_imageAddress == null)
                    SystemManager.Trace("UpdateIAFields: a_imageAddress == null");
                else
                    SystemManager.Trace("Exception splitting " + a_imageAddress);
                imageAddress = " .0.0.0".Split(new char[] { '.' });
            }

            try
            {
                // update the fixed field button
                if (m_fixedFieldButton != null && JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                {
                    if (imageAddress.Length >= 1)
                    {
                        // Text is compared first, so an unchanged value skips UpdateText.
                        if (m_fixedFieldButton.Text != imageAddress[0])
                            m_fixedFieldButton.UpdateText(imageAddress[0]);
                    }
                    else m_fixedFieldButton.UpdateText("");
                }

                // update the level three field
                if (m_levelThreeButton != null && imageAddress.Length >= 2)
                {
                    if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                    {
                        //If IA format = Level 3 or level 3 offset then the outer most key item is level3 - see IA doc 3.2.4
                        if (m_levelThreeButton.Text != imageAddress[1])
                            m_levelThreeButton.UpdateText(imageAddress[1]);
                    }
                    else
                    {
                        // Outside ImageAddress, the button shows the DOCUMENT resource string,
                        // then spaces, then the number; the space count is measured in the shared
                        // font so the number sits to the right.
                        using (Graphics g = m_levelThreeButton.CreateGraphics())
                        {
                            string label = ResourceString.LoadStr("DOCUMENT");

                            SizeF labelSize = g.MeasureString(label, m_IAButtonFont);                            
                            SizeF numberSize = g.MeasureString(imageAddress[1], m_IAButtonFont);
                            SizeF spaceSize = g.MeasureString(" ", m_IAButtonFont);

                            int numberOfSpaces;

                            // MultiplePage, or a label plus number plus one space wider than two
                            // thirds of (width - 10), pads to the full width less 10; otherwise
                            // the number ends near two thirds. E.g. width 150, label 70, number
                            // 10, space 4: 84 is not above 93, so spaces = (100 - 70 - 10 - 10) /
                            // 4 = 2.5, truncated to 2.
                            if (JobSetup.IndexingFormat == IndexingFormat.MultiplePage || (labelSize.Width + numberSize.Width + spaceSize.Width > (m_levelThreeButton.Width - 10) * 2 / 3))
                                numberOfSpaces = (int)((m_levelThreeButton.Width - labelSize.Width - numberSize.Width - 10)/ spaceSize.Width);
                            else
                                numberOfSpaces = (int)(((m_levelThreeButton.Width * 2 / 3) - labelSize.Width - numberSize.Width - 10)/ spaceSize.Width);

                            string label2 = label;

                            // A negative count from a narrow button leaves the label unpadded.
                            for (int i = 0; i < numberOfSpaces; i++)
                                label2 += " ";

                            label2 += imageAddress[1];

                            m_levelThreeButton.UpdateText(label2);
                        }
                    }

                }
                else if (m_levelThreeButton != null)
                    m_levelThreeButton.UpdateText("");

                // update the level two button
                if (m_levelTwoButton != null)
                {
                    // we can ignore anything greater than the level two button, since it doesn't exist
                    if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress || JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
                    {
                        // Cleared first, so an address with no third part leaves this button
                        // blank.
                        m_levelTwoButton.UpdateText("");

                        if (imageAddress.Length >= 3)
                        {
                            //If IA format = Level 2 or level 3 offset then the second most key item is level2 - see IA doc 3.2.4
                            if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                            {
                                if (m_levelTwoButton.Text != imageAddress[2])
                                    m_levelTwoButton.UpdateText(imageAddress[2]);
                            }
                            else if (JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
                            {
                                using (Graphics g = m_levelTwoButton.CreateGraphics())
                                {
                                    // Same right alignment as the DOCUMENT label, but always over
                                    // the whole width less 10 and measured in the button's own
                                    // font.
                                    string label = ResourceString.LoadStr("SHEET");

                                    SizeF labelSize = g.MeasureString(label, m_levelTwoButton.Font);
                                    SizeF numberSize = g.MeasureString(imageAddress[2], m_levelTwoButton.Font);
                                    SizeF spaceSize = g.MeasureString(" ", m_levelTwoButton.Font);

                                    int numberOfSpaces = (int)((m_levelTwoButton.Width - labelSize.Width - numberSize.Width  - 10) / spaceSize.Width);

                                    string label2 = label;

                                    for (int i = 0; i < numberOfSpaces; i++)
                                        label2 += " ";

                                    label2 += imageAddress[2];

                                    m_levelTwoButton.UpdateText(label2);
                                }
                            }
                        }
                        else m_levelTwoButton.UpdateText("");
                    }
                }

                // update the level one button
                if (m_levelOneButton != null && JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                {
                    // Unlike the other buttons, the text is written even when it has not changed.
                    if (imageAddress.Length >= 4)
                        m_levelOneButton.UpdateText(imageAddress[3]);
                    else
                        m_levelOneButton.UpdateText("");
                }
            }
            catch (Exception exc)
            {
                SystemManager.Trace(exc.ToString());
            }

            // Every existing button is reset to the normal text colour before the advancing one is
            // picked.
            if (m_levelOneButton != null) 
                m_levelOneButton.ForeColor = Utils.colorButton_TEXT;
		
            if (m_levelTwoButton != null) 
                m_levelTwoButton.ForeColor = Utils.colorButton_TEXT;
		
            if (m_levelThreeButton != null) 
                m_levelThreeButton.ForeColor = Utils.colorButton_TEXT;

            if (m_fixedFieldButton != null)
                m_fixedFieldButton.ForeColor = Utils.colorButton_TEXT;
		
                // Checked from level one down to the fixed field, and only the first button whose
                // field definition equals a_level turns white; with definitions 1, 2, 3, 4 and
                // level 3, for example, the level-two button is whitened.
                if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                {
                    

                    // set the button that is being incremented as the next assigned address color
                    if ((m_fieldDefinition[3] == a_level) && m_levelOneButton != null)
                    {                       
                        m_levelOneButton.ForeColor = Color.White;
                    }
                    else if ((m_fieldDefinition[2] == a_level) && m_levelTwoButton != null)
                    {                       
                        m_levelTwoButton.ForeColor = Color.White;
                    }
                    else if ((m_fieldDefinition[1] == a_level) && m_levelThreeButton != null)
                    {
                        m_levelThreeButton.ForeColor = Color.White;
                    }
                    else if ((m_fieldDefinition[0] == a_level) && m_fixedFieldButton != null)
                    {
                        m_fixedFieldButton.ForeColor = Color.White;
                    }           
                }           
        }

        /// <summary>
        /// Set a new parent control.  This control may need to change between forms.
        /// </summary>
        /// <param name="a_parentControl">The control that will be the new parent.</param>
        public void SetParent(Control a_parentControl)
        {
            // Only the background is moved to the new parent here; the buttons keep the parent set
            // in InitIAControl.
            m_controlParent = a_parentControl;
            m_pictureboxBack.Parent = m_controlParent;
        }

        // private methods

        private void OnClick(object a_objectSender, EventArgs a_eventargs)
        {                       
            //Scanner states sent from Scan Manager           
            if (Enabled == false || m_ScannerState == ScannerState.Idle)
            {
                // A press while the control is disabled or the scanner is idle still counts as
                // activity and plays the tone, but sends no increment.
                MessageMgr.SendActivityNotification();
                Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                return;
            }

            if (a_objectSender == null)
            {
                return;
            }
            
            // Stays 0 for an unknown sender or an undefined field, and 0 sends nothing.
            int field = 0;        

            if (a_objectSender == m_fixedFieldButton)
            {
               field = m_fieldDefinition[0];
            }
            else if (a_objectSender == m_levelThreeButton)
            {               
                field = m_fieldDefinition[1];
            }
            else if (a_objectSender == m_levelTwoButton)
            {                
                field = m_fieldDefinition[2];
            }
            else if (a_objectSender == m_levelOneButton)
            {               
                field = m_fieldDefinition[3];
            }


            if (field != 0)
            {
                SystemManager.Trace("Sending Increment Image Address : " + field);
                // The field number goes to the scanner as the level to advance.
                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.IncrementImageAddress, OCPClient.SCB, field));
                Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
            }
        }               

        /// <summary>
        /// Picks the button image from the template format: position 0 gives the up image and any
        /// other position the down image; the Fixed template, and formats other than ImageAddress
        /// and MultiplePage, always use IAUpx1.png.
        /// </summary>
        private Bitmap GetIndexingButtonGraphic(int a_buttonPosition, int a_level)
        {
            Bitmap bitmapReturn = null;
            try
            {
                if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
                {
                    switch (Utils.GetIATemplateFormat())
                    {
                        case IATemplateFormat.Level3:
                            if (a_buttonPosition != 0)
                                bitmapReturn = Utils.GetGraphic("FrameIA.IADownx4.png");
                            else
                                bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx4.png");
                            break;
                        case IATemplateFormat.Level2:
                        case IATemplateFormat.Level3Offset:
                            if (a_buttonPosition != 0)
                                bitmapReturn = Utils.GetGraphic("FrameIA.IADownx3.png");
                            else
                                bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx3.png");
                            break;
                        case IATemplateFormat.Level2Offset:
                        case IATemplateFormat.Level1:
                            if (a_buttonPosition != 0)
                                bitmapReturn = Utils.GetGraphic("FrameIA.IADownx2.png");
                            else
                                bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx2.png");
                            break;
                        case IATemplateFormat.Fixed:
                        default:
                            bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx1.png");
                            break;
                    }
                }
                else if (JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
                {
                    if (a_buttonPosition != 0)
                        bitmapReturn = Utils.GetGraphic("FrameIA.IADownx2.png");
                    else
                        bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx2.png");
                }
                else
                    bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx1.png");
            }
            catch
            {
                SystemManager.Trace("Caught exception loading IA button");
            }

            // A null result or an exception falls back to IAUpx4.png.
            if (bitmapReturn == null)
                bitmapReturn = Utils.GetGraphic("FrameIA.IAUpx4.png");


            return bitmapReturn;
        }

        /// <summary>
        /// Starts at 11-point bold and drops one point at a time until a sample string measures no
        /// wider than m_iButtonWidth; the chosen font stays in m_IAButtonFont.
        /// </summary>
        private int DetermineButtonFontSize()
        {
            int fontSize = 11;

            try
            {
                m_IAButtonFont = new Font(Settings.GetCurrentFont(), fontSize, FontStyle.Bold);
            
                // A temporary control supplies a Graphics object for measuring, because no button
                // exists yet.
                using (Control ctrl = new Control())
                {
                    using (Graphics g = ctrl.CreateGraphics())
                    {                       
                        int textLength = JobSetup.IATemplateA.Length;

                        if (JobSetup.IATemplateB.Length > textLength)
                            textLength = JobSetup.IATemplateB.Length;

                        if (JobSetup.IATemplateC.Length > textLength)
                            textLength = JobSetup.IATemplateC.Length;

                        if (JobSetup.IATemplateD.Length > textLength)
                            textLength = JobSetup.IATemplateD.Length;

                        // The sample is as many X characters as the longest template; a template
                        // longer than ten makes Substring throw, and the catch keeps the 11-point
                        // font.
                        string iaString = "XXXXXXXXXX".Substring(0, textLength);

                        if (JobSetup.IndexingFormat != IndexingFormat.ImageAddress)
                            iaString = ResourceString.LoadStr("DOCUMENT") + " XXXXXXXXXX";  // the font size can not be determined from the IA field, eg A.2.3 

                        SizeF stringSize = g.MeasureString(iaString, m_IAButtonFont);

                        while (stringSize.Width > m_iButtonWidth)
                        {
                            // Each font that is too wide is disposed before the smaller one
                            // replaces it.
                            m_IAButtonFont.Dispose();
                            m_IAButtonFont = null;

                            // If the size reaches 0, the Font constructor throws; because the
                            // field was already set to null, the catch recreates the 11-point
                            // font.
                            fontSize--;
                            m_IAButtonFont = new Font(Settings.GetCurrentFont(), fontSize, FontStyle.Bold);

                            stringSize = g.MeasureString(iaString, m_IAButtonFont);
                        }
                    }
                }
            }
            catch
            {
                SystemManager.Trace("Exception in DetermineButtonFontSize");
                if (m_IAButtonFont == null)
                    m_IAButtonFont = new Font(Settings.GetCurrentFont(), 11, FontStyle.Bold);
            }

            return fontSize;
        }

        /// <summary>
        /// Creates a hidden button on the parent with the shared font and width, its up graphic as
        /// the background and, except for level 4, the down graphic as the pressed image.
        /// </summary>
        private void InitIAControl(ref PictureButton iaButton, int x_offset, int level)
        {
            iaButton = new PictureButton();            
            iaButton.Visible = false;
            iaButton.Parent = m_controlParent;
            iaButton.ForeColor = Utils.colorButton_TEXT;
            iaButton.Font = m_IAButtonFont;
            iaButton.Width = m_iButtonWidth;
                        
            iaButton.BackgroundImage = GetIndexingButtonGraphic(0, level);           
            iaButton.PressedImage = GetIndexingButtonGraphic((level == 4 ? 0 : 1), level);

            // Centres the button vertically in the background; a background 60 high and an image
            // 50 high give y = m_iMinLocationY + 5.
            var height = m_iMinLocationY + (m_pictureboxBack.Height - iaButton.BackgroundImage.Height) / 2;

            // Bounds take their size from the graphic, overriding the width set above.
            iaButton.Bounds = new Rectangle(x_offset, height, iaButton.BackgroundImage.Width, iaButton.BackgroundImage.Height);            
        }
    

        /// <summary>
        /// Non-numeric parts such as "A" make Convert throw, so they are returned unchanged.
        /// </summary>
        private string FormatIAField(string template, string fieldValue)
        {
            string fieldResult = fieldValue;

            try
            {
                fieldResult = FormattedIAString(template, Convert.ToInt32(fieldValue));
            }
            catch
            {
                fieldResult = fieldValue;
            }

            return fieldResult;
        }

        /// <summary>
        /// Pads to the template's length with zeros or spaces as JobSetup.IAPadding says, so
        /// template "0000" and 42 give "0042" or "  42"; PadLeft never shortens, so 12345 stays
        /// five digits.
        /// </summary>
        private string FormattedIAString(string template, int value)
        {
            int paddingLength = 0;       

            paddingLength = template.Length;           

            string result;

            if (JobSetup.IAPadding == IAPadding.ShowLeadingZeros)
                result = (value.ToString().PadLeft(paddingLength, '0'));
            else if (JobSetup.IAPadding == IAPadding.SuppressLeadingZeros)  // or don't pad with zeros
                result = (value.ToString().PadLeft(paddingLength, ' '));
            else
                result = value.ToString();
            return result;
        }

        public int AreaHeight
        {
            get
            {
                return m_iButtonHeight;
            }
        }

        /// <summary>
        /// Write-only; any state other than Idle lets OnClick send increments.
        /// </summary>
        public ScannerState ScannerState
        {
            set
            {
                m_ScannerState = value;
            }
        }

        public IndexingFormat CurrentIndexingFormat
        {
            get { return m_indexingFormat; }
            set { m_indexingFormat = value; }
        }

        public IATemplateFormat CurrentIATemplateFormat
        {
            get { return m_iaTemplateFormat; }
            set { m_iaTemplateFormat = value; }
        }


    }
}
