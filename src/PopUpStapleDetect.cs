/*
 * Lets the user turn staple detection off or on, and sends a changed choice to the scanner. Load
 * builds a two-entry list whose highlight matches the stored setting. Tapping an entry records a
 * pending choice. Go sends that choice and updates Settings only when it differs from the stored
 * value, and the popup hides after any button.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpStapleDetect : GardeRia
	{
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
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

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpStapleDetect";
			this.Text = "PopUpStapleDetect";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpStapleDetect_Closing);
			this.Load += new System.EventHandler(this.PopUpStapleDetect_Load);
			this.ResumeLayout(false);

		}
		#endregion
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;
		private bool m_bStapleDetectionEnabled;
		public PopUpStapleDetect(Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("STAPLE_DETECTION"));
		}

		~PopUpStapleDetect()
		{
		}
		
		enum ButtonID
		{
			Enabled = 0,
			Disabled = 1,
		}
		/// <summary>
		/// Pressing Go with an unchanged choice sends nothing and raises no event. The value sent
		/// is 1 for on and 0 for off.
		/// </summary>
		protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (a_buttoneventargs.Button == Utils.Button.Go)
			{
				if (m_bStapleDetectionEnabled != Settings.StapleDetectionEnabled)
				{
					MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SetStapleDetection, OCPClient.SCB, Convert.ToInt32(m_bStapleDetectionEnabled)));
					Settings.StapleDetectionEnabled = m_bStapleDetectionEnabled;
					if (null != this.ClickEvent)
					{
						ClickEvent(this, new ButtonEventArgs(Utils.Button.StapleDetection));
					}
				}
			}
			GardeRia_Hide();		// remove popup regardless
		}

		protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
		{	
			// Maps the highlighted entry back to a choice: ScanSetting 0 means on, and any other
			// value means off.
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			if (0 == item.ScanSetting)
				m_bStapleDetectionEnabled = true;
			else
				m_bStapleDetectionEnabled = false;						
		}

		/// <summary>
		/// Rebuilds the scroll list, disposing any earlier one. It also resets the pending choice
		/// to the stored setting, so each load starts from the current state.
		/// </summary>
		private void InitializeList()
		{
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
			m_itemscroll.Click += new EventHandler(OnClickItem);

				
			m_bStapleDetectionEnabled = Settings.StapleDetectionEnabled;
				
			CreateButtons();
			m_itemscroll.SetItems(m_groups);
		}
		
		/// <summary>
		/// Passes the settings-popup button style to the shared load step, then builds the list.
		/// </summary>
		private void PopUpStapleDetect_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			InitializeList();
		}

		private void PopUpStapleDetect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		/// <summary>
		/// Entry order fixes the indexes: 0 is Off and 1 is On. Highlight is set to whichever entry
		/// matches the stored setting.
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
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
				
			m_groups.Entries = new ArrayList();
			Items item;
			
			// 0 means on, 1 means off 
			item = new Items(m_groups);
			item.Description = ResourceString.LoadStr("OFF");
			item.Actual = "";
			item.ScanSetting = 1;
			item.Enabled = true;
			if (!Settings.StapleDetectionEnabled)
			{
				item.Selected = true;
				m_groups.Highlight = 0;
			}
			m_groups.Entries.Add(item);
			item = new Items(m_groups);
			item.Description = ResourceString.LoadStr("ON");
			item.Actual = "";
			item.ScanSetting = 0;
			item.Enabled = true;
			if (Settings.StapleDetectionEnabled) 
			{
				item.Selected = true;
				m_groups.Highlight = 1;
			}
			m_groups.Entries.Add(item);
		}
	}
}
