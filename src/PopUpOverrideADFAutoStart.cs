/*
 * Lets the operator override the feeder's automatic start through three radio entries whose
 * ScanSetting holds the value itself: uint.MaxValue for the application setting, 0 for off and 1
 * for on. On load, HostOverrides.AdfAutoStart is copied into m_AdfAutoStart and the list is built
 * with the matching entry selected. Picking an entry only changes that pending copy. Every button
 * hides the form, and only Go writes the copy back and raises ClickEvent with Button None.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace EvteTo
{
	/// <summary>
	/// Summary description for PopUpOverrideAdfAutoStart.
	/// </summary>
	public class PopUpOverrideAdfAutoStart : GardeRia
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        private ButtonEventArgs.ButtonEventHandler m_buttonHandler;

        /// <summary>
        /// The pending choice, committed only on Go; uint.MaxValue is the value of the "application
        /// setting" entry.
        /// </summary>
        uint m_AdfAutoStart = uint.MaxValue;

        public event ButtonEventArgs.ButtonEventHandler ClickEvent
        {
            add
            {
                m_buttonHandler += value;
            }
            remove
            {
                m_buttonHandler -= value;
            }
        }

		#region Constructor and Device needed events

        public PopUpOverrideAdfAutoStart(Control a_controlParent, int a_iOffset)
		{
            this.SetTitle(ResourceString.LoadStr("AUTO_START"));
        }

        /// <summary>
        /// Any list left from an earlier load is unhooked and disposed first, so a repeated Load
        /// does not leave two lists or two click handlers.
        /// </summary>
        private void InitializeList()
        {

            if (m_itemscroll != null)
            {
                m_itemscroll.Click -= new EventHandler(this.OnClickItem);
                m_itemscroll.Dispose();
                m_itemscroll = null;
            }

            m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
            m_itemscroll.Click += new EventHandler(this.OnClickItem);

            CreateButtons();
            m_itemscroll.SetItems(m_groups);
        }

        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // PopUpOverrideAdfAutoStart
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpOverrideAdfAutoStart";
            this.Text = "PopUpOverrideAdfAutoStart";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideAdfAutoStart_Closing);
            this.Load += new System.EventHandler(this.PopUpOverrideAdfAutoStart_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events

        /// <summary>
        /// Called when the form has loaded and is about to be displayed
        /// </summary>
        private void PopUpOverrideAdfAutoStart_Load(object sender, System.EventArgs e)
        {
            base.GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            // Copied before the list is built, so closing without Go leaves the stored override as
            // it was.
            m_AdfAutoStart = HostOverrides.AdfAutoStart;
            InitializeList();
        }

        /// <summary>
        /// Called when the form is closing
        /// </summary>
        private void PopUpOverrideAdfAutoStart_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.GardeRia_Closing(sender, e);
        }

        ~PopUpOverrideAdfAutoStart()
        {
            Dispose(false);
        }
        #endregion

        #region Methods
        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The form is hidden for every button; anything but Go discards the pending value.
            GardeRia_Hide();
            if (a_buttoneventargs.Button == Utils.Button.Go)
            {
                HostOverrides.AdfAutoStart = m_AdfAutoStart;
                if (m_buttonHandler != null)
                {
                    m_buttonHandler(this, new ButtonEventArgs(Utils.Button.None));
                }
            }
        }

        /// <summary>
        /// Button is pressed
        /// </summary>
        protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
        {
            Items p_items = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // ScanSetting holds the override value itself, so the cast gives 4294967295, 0 or 1.
            m_AdfAutoStart = (uint)p_items.ScanSetting;
        }

        private void CreateButtons()
        {
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.Title = ResourceString.LoadStr("AUTO_START");
            m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
            m_groups.Entries = new System.Collections.ArrayList();

            // When the stored value matches, Highlight is set to the entry's position (0, 1 or 2);
            // a stored value other than these three selects no entry.
            Items item = new Items(Items.ItemStyle.RadioButton, (long)uint.MaxValue, m_groups);
            item.Description = ResourceString.LoadStr("APPLICATION_SETTING");
            if (HostOverrides.AdfAutoStart == uint.MaxValue)
            {
                item.Selected = true;
                m_groups.Highlight = 0;
            }
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.RadioButton, 0, m_groups);
            item.Description = ResourceString.LoadStr("OFF");
            if (HostOverrides.AdfAutoStart == 0)
            {
                item.Selected = true;
                m_groups.Highlight = 1;
            }
            m_groups.Entries.Add(item);
            
            item = new Items(Items.ItemStyle.RadioButton, 1, m_groups);
            item.Description = ResourceString.LoadStr("ON");
            if (HostOverrides.AdfAutoStart == 1)
            {
                item.Selected = true;
                m_groups.Highlight = 2;
            }
            m_groups.Entries.Add(item);
        }
        #endregion
    }
}
