/*
 * Uses the same pattern for document handling. Load seeds m_AdfHandling from
 * HostOverrides.AdfHandling and builds a radio list whose rows carry handling values in
 * ScanSetting. Row clicks update only the pending value. Go writes it back to HostOverrides and
 * raises ClickEvent with Button.None, while any other button just hides the form.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
namespace EvteTo {
    public class PopUpOverridADFHandling : GardeRia
    {
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts at UInt32.MaxValue, the application-setting value, until Load replaces it with
        /// the current override.
        /// </summary>
        private uint  m_AdfHandling = UInt32.MaxValue;
        public PopUpOverridADFHandling(Control a_controlParent, int a_iOffset)
        {
            SetTitle(ResourceString.LoadStr("DOCUMENT_HANDLING"));
        }
        private void InitializeList()
        {
            // The earlier scroll list is unhooked and disposed before a new one is created, so
            // OnClickItem is never wired to two lists.
            if (m_itemscroll != null){
                m_itemscroll.Click -= OnClickItem;
                m_itemscroll.Dispose();
                m_itemscroll = null;
            }
            m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true);
            m_itemscroll.Click += OnClickItem;
            CreateButtons();
            m_itemscroll.SetItems(m_groups);
        }
        private void PopUpOverridADFHandling_Load(object sender, EventArgs e)
        {
            GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            // Seeded from the current override, so Go with no row clicked writes the same value
            // back.
            m_AdfHandling = (uint)HostOverrides.AdfHandling;
            InitializeList();
        }
        private void PopUpOverridADFHandling_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }
        ~PopUpOverridADFHandling()
        {
            Dispose(false);
        }
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The form hides on every button; only Go commits the pending value.
            GardeRia_Hide();
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {             
                HostOverrides.AdfHandling = (uint)m_AdfHandling;
                if (this.ClickEvent != null) {
                    this.ClickEvent(this, new ButtonEventArgs(Utils.Button.None));
                }
            }
        }
        protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            Items  item   = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // Every row value, including UInt32.MaxValue, fits in uint, so the cast from
            // ScanSetting keeps it unchanged.
            m_AdfHandling = (uint)item.ScanSetting;
        }
        private void CreateButtons()
        {
            // Disposes any earlier list, so the rows always reflect the current override.
            if (m_groups != null) {
                m_groups.Dispose();
                m_groups = null;
            }
            m_groups             = new Groups();
            m_groups.Type        = Groups.GroupType.PopUpBwThres;
            m_groups.Title       = ResourceString.LoadStr("DOCUMENT_HANDLING");
            m_groups.ItemStyle   = ItemScroll.ItemStyle.Settings;
            m_groups.Entries     = new ArrayList();

            // The Highlight indices below are written as constants, so they depend on the rows
            // staying in this order: the application setting at 0, then values 0, 1, 2, 3, 5 and 6
            // at indices 1 to 6.
            Items item         = new Items(Items.ItemStyle.RadioButton, (long)UInt32.MaxValue, m_groups);
            item.Description   = ResourceString.LoadStr("APPLICATION_SETTING");
            // 0xFFFFFFFF is UInt32.MaxValue, the value carried by this row.
            if (HostOverrides.AdfHandling == 0xFFFFFFFF) {
                item.Selected      = true;
                m_groups.Highlight = 0;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.RadioButton, 0, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_NORMAL");
            if (HostOverrides.AdfHandling == 0) {
                item.Selected      = true;
                m_groups.Highlight = 1;
            }
            m_groups.Entries.Add(item);
            
            item               = new Items(Items.ItemStyle.RadioButton, 1, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_IMPROVED");
            if (HostOverrides.AdfHandling == 1) {
                item.Selected      = true;
                m_groups.Highlight = 2;
            }
            m_groups.Entries.Add(item);
            
            item               = new Items(Items.ItemStyle.RadioButton, 2, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_BEST");
            if (HostOverrides.AdfHandling == 2) {
                item.Selected      = true;
                m_groups.Highlight = 3;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.RadioButton, 3, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_FRAGILE");
            if (HostOverrides.AdfHandling == 3) {
                item.Selected      = true;
                m_groups.Highlight = 4;
            }
            m_groups.Entries.Add(item);
            
            // There is no row for value 4, so the row after the fragile row (value 3) carries 5.
            // An AdfHandling of 4, or any other unlisted value, selects no row.
            item               = new Items(Items.ItemStyle.RadioButton, 5, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_THICK");
            if (HostOverrides.AdfHandling == 5) {
                item.Selected      = true;
                m_groups.Highlight = 5;
            }
            m_groups.Entries.Add(item);
            
            item               = new Items(Items.ItemStyle.RadioButton, 6, m_groups);
            item.Description   = ResourceString.LoadStr("DOCUMENT_HANDLING_THIN");
            if (HostOverrides.AdfHandling == 6) {
                item.Selected      = true;
                m_groups.Highlight = 6;
            }
            m_groups.Entries.Add(item);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpOverridADFHandling
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpOverridADFHandling";
            this.Text = "PopUpOverridADFHandling";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverridADFHandling_Closing);
            this.Load += new System.EventHandler(this.PopUpOverridADFHandling_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
