/*
 * Uses the same pattern for misfeed detection. Load seeds m_MisfeedDetection from
 * HostOverrides.MisfeedDetection and builds a radio list whose rows carry the override values in
 * ScanSetting: the application setting (UInt32.MaxValue), then low, medium and high (1 to 3, the
 * values PopUpApplicationOverrides labels). Row clicks update only the pending value. Go writes it
 * back to HostOverrides and raises ClickEvent with Button.None, while any other button just hides
 * the form.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
namespace EvteTo {
    public class PopUpOverrideMisfeedDetection : GardeRia
    {
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts at UInt32.MaxValue, the application-setting value, until Load replaces it with
        /// the current override.
        /// </summary>
        private uint  m_MisfeedDetection = UInt32.MaxValue;
        public PopUpOverrideMisfeedDetection(Control a_controlParent, int a_iOffset)
        {
            SetTitle(ResourceString.LoadStr("MISFEED_DETECTION"));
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
        private void PopUpOverrideMisfeedDetection_Load(object sender, EventArgs e)
        {
            GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            // Seeded from the current override, so Go with no row clicked writes the same value
            // back.
            m_MisfeedDetection = (uint)HostOverrides.MisfeedDetection;
            InitializeList();
        }
        private void PopUpOverrideMisfeedDetection_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }
        ~PopUpOverrideMisfeedDetection()
        {
            Dispose(false);
        }
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The form hides on every button; only Go commits the pending value.
            GardeRia_Hide();
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {
                HostOverrides.MisfeedDetection = m_MisfeedDetection;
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
            m_MisfeedDetection = (uint)item.ScanSetting;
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
            m_groups.Title       = ResourceString.LoadStr("MISFEED_DETECTION");
            m_groups.ItemStyle   = ItemScroll.ItemStyle.Settings;
            m_groups.Entries     = new ArrayList();

            // The application setting is at index 0 and values 1 to 3 at indices 1 to 3, so each
            // Highlight below is the row's own index. Any other override value selects no row.
            Items item         = new Items(Items.ItemStyle.RadioButton, (long)UInt32.MaxValue, m_groups);
            item.Description   = ResourceString.LoadStr("APPLICATION_SETTING");
            if (HostOverrides.MisfeedDetection == UInt32.MaxValue) {
                item.Selected      = true;
                m_groups.Highlight = 0;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.RadioButton, 1, m_groups);
            item.Description   = ResourceString.LoadStr("LOW");
            if (HostOverrides.MisfeedDetection == 1) {
                item.Selected      = true;
                m_groups.Highlight = 1;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.RadioButton, 2, m_groups);
            item.Description   = ResourceString.LoadStr("MEDIUM");
            if (HostOverrides.MisfeedDetection == 2) {
                item.Selected      = true;
                m_groups.Highlight = 2;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.RadioButton, 3, m_groups);
            item.Description   = ResourceString.LoadStr("HIGH");
            if (HostOverrides.MisfeedDetection == 3) {
                item.Selected      = true;
                m_groups.Highlight = 3;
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
            // PopUpOverrideMisfeedDetection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpOverrideMisfeedDetection";
            this.Text = "PopUpOverrideMisfeedDetection";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideMisfeedDetection_Closing);
            this.Load += new System.EventHandler(this.PopUpOverrideMisfeedDetection_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
