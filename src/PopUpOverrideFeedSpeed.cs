/*
 * Lets the operator pick a host override for feed speed from a radio list, or fall back to the
 * application setting. Load copies HostOverrides.FeedAdjustment into m_FeedSpeed and builds the
 * list, with each row carrying its override value in ScanSetting. Clicking a row only changes
 * m_FeedSpeed. The choice is written back to HostOverrides only when Go is pressed, after which
 * owners get a ClickEvent with Button.None. Any other button hides the form and the pending pick
 * is dropped.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
namespace EvteTo {
    public class PopUpOverrideFeedSpeed : GardeRia
    {
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The pending selection: UInt32.MaxValue for the application-setting row, otherwise the
        /// value of the chosen row.
        /// </summary>
        private uint  m_FeedSpeed;
        public PopUpOverrideFeedSpeed(Control a_controlParent, int a_iOffset)
        {
            SetTitle(ResourceString.LoadStr("FEED_SPEED_ADJUSTMENT"));
        }
        /// <summary>
        /// Unhooks and disposes any earlier scroll list before making a new one, so repeated calls
        /// don't leave a second list raising OnClickItem.
        /// </summary>
        private void InitializeList()
        {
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
        private void PopUpOverrideFeedSpeed_Load(object sender, EventArgs e)
        {
            GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            // Seeded from the current override, so pressing Go without clicking any row writes the
            // same value back.
            m_FeedSpeed = (uint)HostOverrides.FeedAdjustment;
            InitializeList();
        }
        private void PopUpOverrideFeedSpeed_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }
        ~PopUpOverrideFeedSpeed()
        {
            Dispose(false);
        }
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The form hides on every button; only Go writes the pending value to HostOverrides.
            GardeRia_Hide();
            Items  item                = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {             
                HostOverrides.FeedAdjustment = m_FeedSpeed;
                if (this.ClickEvent != null) {
                    this.ClickEvent(this, new ButtonEventArgs(Utils.Button.None));
                }
            }
        }
        protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            Items  item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // Rows store their values as long, and all of them, including UInt32.MaxValue, fit in
            // uint, so this cast keeps them unchanged.
            m_FeedSpeed = (uint)(item.ScanSetting);
        }
        private void CreateButtons()
        {
            if (m_groups != null) {
                m_groups.Dispose();
                m_groups = null;
            }
            // Holds the index the next row will get, so Highlight stays right whether or not the
            // optional 4096 row is present. MINUS_ONE lands at index 1 without that row and at
            // index 2 with it.
            int   count  = 0;
            Items item;
            m_groups             = new Groups();
            m_groups.Type        = Groups.GroupType.PopUpBwThres;
            m_groups.Title       = ResourceString.LoadStr("FEED_SPEED_ADJUSTMENT");
            m_groups.ItemStyle   = ItemScroll.ItemStyle.Settings;
            m_groups.Entries     = new ArrayList();

            // This row carries UInt32.MaxValue and is selected when FeedAdjustment holds that same
            // value.
            item               = new Items(Items.ItemStyle.RadioButton, (long)UInt32.MaxValue, m_groups);
            item.Description   = ResourceString.LoadStr("APPLICATION_SETTING");
            if (HostOverrides.FeedAdjustment == UInt32.MaxValue) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            // The 4096 row appears only for models whose enum value is 5650 or higher, and never
            // for i5650S.
            if ((int)Settings.ScannerModel >= 5650 && Settings.ScannerModel != BlazeModel.i5650S) {
                item               = new Items(Items.ItemStyle.RadioButton, 4096, m_groups);
                item.Description   = ResourceString.LoadStr("PLUS_ONE");
                if (HostOverrides.FeedAdjustment == 4096) {
                    item.Selected      = true;
                    m_groups.Highlight = count;
                }
                m_groups.Entries.Add(item);
                count++;
            }
            
            item               = new Items(Items.ItemStyle.RadioButton, 1, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_ONE");
            if (HostOverrides.FeedAdjustment == 1) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;
            
            item               = new Items(Items.ItemStyle.RadioButton, 2, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_TWO");
            if (HostOverrides.FeedAdjustment == 2) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 3, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_THREE");
            if (HostOverrides.FeedAdjustment == 3) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 4, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_FOUR");
            if (HostOverrides.FeedAdjustment == 4) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 5, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_FIVE");
            if (HostOverrides.FeedAdjustment == 5) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 6, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_SIX");
            if (HostOverrides.FeedAdjustment == 6) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 7, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_SEVEN");
            if (HostOverrides.FeedAdjustment == 7) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            item               = new Items(Items.ItemStyle.RadioButton, 8, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_EIGHT");
            if (HostOverrides.FeedAdjustment == 8) {
                item.Selected      = true;
                m_groups.Highlight = count;
            }
            m_groups.Entries.Add(item);
            count++;

            // This is the last row, so count is not advanced. If FeedAdjustment matches none of
            // the row values, every row stays unselected.
            item               = new Items(Items.ItemStyle.RadioButton, 9, m_groups);
            item.Description   = ResourceString.LoadStr("MINUS_NINE");
            if (HostOverrides.FeedAdjustment == 9) {
                item.Selected      = true;
                m_groups.Highlight = count;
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
            // PopUpOverrideFeedSpeed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpOverrideFeedSpeed";
            this.Text = "PopUpOverrideFeedSpeed";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideFeedSpeed_Closing);
            this.Load += new System.EventHandler(this.PopUpOverrideFeedSpeed_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
