/*
 * A two-step pop-up for editing one alteration Parameter. Init shows the parameter's name and,
 * unless it is hidden, its value in a text box fed by a NumericEntry keypad. The first Go with
 * non-empty text swaps the entry controls for a single check-box setting that toggles the
 * parameter's Visible flag. A second Go raises ClickEvent with OK, any other button raises it with
 * Cancel, and the pop-up then hides. Subscribers read the result through Value and
 * AlterationIsVisible.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using EvteTo;

namespace EvteTo
{
    public class PopUpAlterationEdit : GardeRia
    {
        private enum ButtonID
        {
            Undefined,
        }

        /// <summary>
        /// Handlers are kept in bb. The Synchronized attribute serialises add and remove on this
        /// instance, so concurrent subscriptions do not overwrite each other.
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler ClickEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { bb += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { bb -= value; }
        }
        private ButtonEventArgs.ButtonEventHandler bb;

        private PictureBox m_pictureboxBack;

        private TextBox m_textbox;
        private NumericEntry m_numericentry;

        private enum ScreenMode
        {
            ValueEntry,
            VisibilityConfirmation
        }
        /// <summary>
        /// Starts as ValueEntry, the enum's default value; only ShowVisibilityControls moves it to
        /// VisibilityConfirmation.
        /// </summary>
        private ScreenMode m_screenMode;
        private Parameter m_alterationParameter;

        private System.ComponentModel.IContainer components;

        public PopUpAlterationEdit()
        {
            if (null == m_pictureboxBack)
            {
                m_pictureboxBack = new PictureBox();
                // The background fills the form except a one-pixel top line and 43 pixels at the
                // bottom.
                m_pictureboxBack.Bounds = new Rectangle(0, 1, this.Width, this.Height - 43 - 1);
                m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
                Utils.UseParent(ref m_pictureboxBack, this);
            }


            m_textbox = new TextBox();
            // The keypad is bound to the text box when created, and its width then sizes and
            // centres the text box.
            m_numericentry = new NumericEntry(m_textbox);
            m_textbox.Bounds = new Rectangle((this.Width - m_numericentry.Width) / 2, 1, m_numericentry.Width, 20);
            m_textbox.Parent = this;
            m_textbox.Font = Utils.CreateFont(11);
            m_textbox.BringToFront();
            m_textbox.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
            m_textbox.ForeColor = Color.White;
            m_textbox.Focus();

            m_numericentry.Bounds = new Rectangle((this.Width - m_textbox.Width) / 2, m_textbox.Bottom + 1, m_numericentry.Width, m_numericentry.Height);
            m_numericentry.Parent = this;
            m_numericentry.BringToFront();

        }

        public void Init(Parameter a_alterationParameter)
        {
            m_alterationParameter = a_alterationParameter;

            SetTitle(m_alterationParameter.Name);
            CountArea.SetTitle(m_alterationParameter.Name);

            //Setting TextBox data
            if (!m_alterationParameter.Visible)
            {
                // A hidden parameter's value is never shown: the box starts empty, and Go is
                // ignored until something is typed.
                m_textbox.Text = "";
                m_textbox.SelectionStart = 0;
            }
            else
            {
                // Caret is placed after the existing value so that typing appends to it.
                m_textbox.Text = m_alterationParameter.Value;
                m_textbox.SelectionStart = m_textbox.Text.Length + 1;
            }
            m_textbox.Show();
            m_numericentry.Show();
        }
        public string Value
        {
            get { return m_textbox.Text; }
        }

        /// <summary>
        /// Reflects the toggles made in OnClickItem on the Parameter passed to Init.
        /// </summary>
        public bool AlterationIsVisible
        {
            get { return m_alterationParameter.Visible; }
        }

        private void PopUpAlterationEdit_Load(object sender, EventArgs e)
        {
            GardeRia_Load(ButtonArea.ButtonAreaStyle.AlterationNew);
        }

        /// <summary>
        /// Runs the shared closing logic first, then disposes the entry controls and drops the
        /// parameter. After this, Value and AlterationIsVisible have nothing to read.
        /// </summary>
        private void PopUpAlterationEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
            if (null != m_numericentry)
            {
                m_numericentry.Dispose();
                m_numericentry = null;
            }
            if (null != m_textbox)
            {
                m_textbox.Dispose();
                m_textbox = null;
            }
            m_alterationParameter = null;
        }

        ~PopUpAlterationEdit()
        {
            Dispose(false);
        }

        /// <summary>
        /// Each click flips Visible on the parameter and relabels the highlighted row. The row
        /// means hide alteration value, so it shows ON when the parameter is not visible.
        /// </summary>
        protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
        {
            Items selectedItem = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;

            m_alterationParameter.Visible = !m_alterationParameter.Visible;

            //Update Label
            if (!m_alterationParameter.Visible)
            {
                selectedItem.Actual = ResourceString.LoadStr("ON");

            }
            else
            {
                selectedItem.Actual = ResourceString.LoadStr("OFF");
            }
        }

        /// <summary>
        /// Builds the second step. Any previous item scroll and button area are unhooked and
        /// disposed before new ones are made, so a repeated call leaves a single subscription on
        /// each.
        /// </summary>
        private void ShowVisibilityControls()
        {
            this.SuspendLayout();
            //Create Scroll bar for settings based on number of settings
            if (null != m_itemscroll)
            {
                m_itemscroll.Click -= new EventHandler(this.OnClickItem);
                m_itemscroll.Dispose();
            }
            m_itemscroll = new ItemScroll(this, 0, 43, 3, ItemScroll.ItemStyle.Settings, false, false);
            m_itemscroll.Click += new EventHandler(this.OnClickItem);

            //Create Groups control 
            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.Title = m_alterationParameter.Name;
            m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;

            //Create a list for the entries
            m_groups.Entries = new ArrayList();


            //Hide alteration value
            Items item;
            item = new Items(Items.ItemStyle.CheckBox, 0, m_groups);
            item.Description = ResourceString.LoadStr("HIDE_ALTERATION_VALUE");

            // The check box starts checked when the parameter is already hidden, matching the
            // ON/OFF text that OnClickItem writes.
            if (!m_alterationParameter.Visible)
            {
                item.Actual = ResourceString.LoadStr("ON");
                item.Selected = true;
            }
            else
            {
                item.Actual = ResourceString.LoadStr("OFF");
                item.Selected = false;
            }
            m_groups.Entries.Add(item);


            //Store display order of settings and populate itemscroll with the menumode
            m_itemscroll.SetItems(m_groups);
            m_textbox.Hide();
            m_numericentry.Hide();
            m_screenMode = ScreenMode.VisibilityConfirmation;

            if (null != m_buttonarea)
            {
                m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
                m_buttonarea.Dispose();
                m_buttonarea = null;
            }
            m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.SettingsPopUp, 43);
            m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);

            this.ResumeLayout();
        }

        /// <summary>
        /// Go with an empty text box does nothing in either mode. In ValueEntry, Go only advances
        /// to the visibility step and returns without hiding. In VisibilityConfirmation, Go clears
        /// TopMostForm, raises OK and hides. Every other button raises Cancel and hides. No event
        /// is raised when nobody has subscribed.
        /// </summary>
        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {
                if (m_textbox.Text.Length == 0)
                {
                    return;
                }
                if (m_screenMode == ScreenMode.ValueEntry)
                {
                    ShowVisibilityControls();
                    return;
                }
                TopMostForm = false;
                if (m_screenMode == ScreenMode.VisibilityConfirmation)
                {
                    if (null != bb)
                    {
                        bb(this, new ButtonEventArgs(Utils.Button.OK));
                    }                   
                }
            }
            else
            {
                if (null != bb)
                {
                    bb(this, new ButtonEventArgs(Utils.Button.Cancel));
                }                
            }
            GardeRia_Hide();
        }

        public string Title
        {
            // Draws the title onto the background image, which must already be set. Font size
            // starts at 11 and drops one point at a time until the measured width is under 320,
            // then the text is centred in that span. For example, if the title is 340 wide at 11
            // points and 310 at 10 points, it is drawn at 10 points from x = (320-310)/2 = 5.
            set
            {
                int fontSize = 11;
                Font f = Utils.CreateFont(fontSize);
                using (SolidBrush b = new SolidBrush(Utils.colorTitleArea))
                {
                    using (Graphics graphicsobject = Graphics.FromImage(m_pictureboxBack.Image))
                    {
                        graphicsobject.DrawImage(m_pictureboxBack.Image, m_pictureboxBack.Bounds, new Rectangle(0, 0, m_pictureboxBack.Image.Width, m_pictureboxBack.Image.Height), GraphicsUnit.Pixel);

                        //get the size of the string, storing it in an object
                        SizeF TheSize;
                        TheSize = graphicsobject.MeasureString(value, f);
                        while (TheSize.Width >= 320f)
                        {
                            f.Dispose();
                            fontSize--;
                            f = Utils.CreateFont(fontSize);
                            TheSize = graphicsobject.MeasureString(value, f);
                        }
                        graphicsobject.DrawString(value, f, b, (320f - TheSize.Width) / 2, 1f);
                        f.Dispose();
                        f = null;
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose; the finalizer passes false and
            // leaves managed objects alone.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            // PopUpAlterationList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpAlterationList";
            this.Text = "PopUpAlterationList";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpAlterationEdit_Closing);
            this.Load += new System.EventHandler(this.PopUpAlterationEdit_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
