/*
 * A settings pop-up that lets the user choose Settings.OmitStyle from two radio entries, Toggle
 * and Single. On load it builds the entry group and the scroll list, and seeds a pending choice
 * from the current setting. Tapping an entry changes only that pending choice. Go writes it to
 * Settings and raises ClickEvent. Every button hides the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
    public class PopUpOMITStyle : GardeRia
    {
        /// <summary>
        /// Pending choice, committed to Settings.OmitStyle only when Go is pressed.
        /// </summary>
        private Settings.OMITStyle m_omitstyle;
        
        /// <summary>
        /// Raised only after Go, with Button.None as the argument.
        /// </summary>
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpOMITStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpOMITStyle";
            this.Text = "PopUpOMITStyle";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOMITStyle_Closing);
            this.Load += new System.EventHandler(this.PopUpOMITStyle_Load);
            this.ResumeLayout(false);

        }
        #endregion

        //**********************************************************************
        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="a_controlParent"></param>
        /// <param name="a_iOffset"></param>
        //**********************************************************************
        public PopUpOMITStyle(Control a_controlParent,
                              int a_iOffset)
        {
            SetTitle(ResourceString.LoadStr("OMIT_TYPE"));
            
        }   // end of PopUpOMITStyle > Constructor

        //**********************************************************************
        /// <summary>
        /// Class Destructor
        /// </summary>
        //**********************************************************************
        ~PopUpOMITStyle()
        {
        }   // end of PopUpOMITStyle > Destructor 

        protected override void OnClickButton(object a_objectSender,
                                              ButtonEventArgs
                                                   a_buttoneventargs)
        {
            // Any button other than Go drops the pending choice; Settings.OmitStyle stays
            // unchanged.
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {
                Settings.OmitStyle = m_omitstyle;
                if (ClickEvent != null)
                    this.ClickEvent(this,
                        new ButtonEventArgs(Utils.Button.None));

            }
            // The form is hidden rather than closed, so it can be shown again and reloaded.
            GardeRia_Hide();

        }   // end of PopUpOMITStyle > OnClickButton 


        protected override void OnClickItem(object a_objectSender,
                                            EventArgs a_eventargs)
        {

            // The highlighted index maps straight into m_groups.Entries, which holds because
            // SetItems was given this same group in the same order.
            Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // ScanSetting is cast through int to the enum.
            m_omitstyle = (Settings.OMITStyle) ((int)item.ScanSetting);
        }

        private void InitializeList()
        {
            if (null != m_itemscroll)
            {
                // The handler is removed before disposal so that rebuilding the list on a later
                // load does not leave the old scroll wired to OnClickItem.
                m_itemscroll.Click -= new EventHandler(OnClickItem);
                m_itemscroll.Dispose();
            }

            m_itemscroll = new ItemScroll(this, 0, 43,
                Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
            m_itemscroll.Click += new EventHandler(OnClickItem);

            // Set variables to the values of the settings
            m_omitstyle = Settings.OmitStyle;

            // Must run before SetItems, because it builds the m_groups that SetItems receives.
            CreateButtons();
            m_itemscroll.SetItems(m_groups);

        }

        private void PopUpOMITStyle_Load(object sender,
                                         System.EventArgs e)
        {
            this.GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            this.InitializeList();
        }

        private void PopUpOMITStyle_Closing(object sender,
                                            System.ComponentModel.CancelEventArgs e)
        {
            this.GardeRia_Closing(sender, e);
        }

        private void CreateButtons()
        {
            // Any earlier group is disposed before being rebuilt, so repeated loads do not
            // accumulate groups.
            if (null != m_groups)
            {
                m_groups.Dispose();
                m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
            m_groups.Entries = new ArrayList();

            Items item = new Items(Items.ItemStyle.RadioButton, (long) Settings.OMITStyle.Toggle, m_groups);
            item.Description = ResourceString.LoadStr("OMIT_TOGGLE");
            if (Settings.OMITStyle.Toggle == Settings.OmitStyle)
            {
                item.Selected = true;
                // The Highlight index has to equal the entry's position in Entries: Toggle is
                // added first (0) and Single second (1).
                m_groups.Highlight = 0;
            }
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.RadioButton, (long) Settings.OMITStyle.Single, m_groups);
            item.Description = ResourceString.LoadStr("OMIT_SINGLE");
            if (Settings.OmitStyle == Settings.OMITStyle.Single)
            {
                item.Selected = true;
                m_groups.Highlight = 1;
            }
            m_groups.Entries.Add(item);

        }


    }   // end of PopUpOMITStyle Class Definition
}
