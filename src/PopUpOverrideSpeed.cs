/*
 * Lists the feed-speed adjustment override, plus the upscaling override on a PerfectPageScanner,
 * each showing its current HostOverrides value, and opens the matching editor when a row is
 * tapped. Every editor's ClickEvent is routed to OnNewSpeedOverrideSetting, which rewrites the row
 * values and refreshes the count area's override indicator. Cleanup unhooks and disposes both
 * editors; it runs before each editor is opened, on closing and on disposing, so every tap builds
 * a fresh editor. Rows carry their ButtonID in ScanSetting, which is how taps and refreshes find
 * them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace EvteTo
{
	public class PopUpOverrideSpeed : GardeRia
	{
		/// <summary>
		/// Values are stored in each row's ScanSetting and cast back to pick the editor.
		/// </summary>
		private enum ButtonID : long
		{
			GapAdjust=0,
			Upscale=1,
		};

		private PopUpOverrideUpSample m_popupOverrideUpSample=null;
		private PopUpOverrideFeedSpeed m_popupOverrideFeedSpeed=null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components=null;

        /// <summary>
        /// Rebuilds row values from HostOverrides after an editor reports; its mappings repeat
        /// those in CreateButtons, and the two must change together.
        /// </summary>
        private void OnNewSpeedOverrideSetting(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Re-display the settings with the new values in them.
            foreach (Items item in m_groups.Entries)
            {
                if ((long)ButtonID.Upscale == item.ScanSetting)
                {
                    switch (HostOverrides.Upsample)
                    {
                        // Upsample 1 shows Highest speed; any other value shows Highest quality.
                        case 1:
                            item.Actual = ResourceString.LoadStr("HIGHEST_SPEED");
                            break;
                        default:
                            item.Actual = ResourceString.LoadStr("HIGHEST_QUALITY");
                            break;
                    }
                }
                else if ((long)ButtonID.GapAdjust == item.ScanSetting)
                {
                    // FeedAdjustment 1 to 9 shows minus one to minus nine, 4096 shows plus one,
                    // and any other value, such as 0, shows the application setting.
                    switch (HostOverrides.FeedAdjustment)
                    {
                        case 1: item.Actual = ResourceString.LoadStr("MINUS_ONE"); break;
                        case 2: item.Actual = ResourceString.LoadStr("MINUS_TWO"); break;
                        case 3: item.Actual = ResourceString.LoadStr("MINUS_THREE"); break;
                        case 4: item.Actual = ResourceString.LoadStr("MINUS_FOUR"); break;
                        case 5: item.Actual = ResourceString.LoadStr("MINUS_FIVE"); break;
                        case 6: item.Actual = ResourceString.LoadStr("MINUS_SIX"); break;
                        case 7: item.Actual = ResourceString.LoadStr("MINUS_SEVEN"); break;
                        case 8: item.Actual = ResourceString.LoadStr("MINUS_EIGHT"); break;
                        case 9: item.Actual = ResourceString.LoadStr("MINUS_NINE"); break;
                        case 4096: item.Actual = ResourceString.LoadStr("PLUS_ONE"); break;
                        default: item.Actual = ResourceString.LoadStr("APPLICATION_SETTING"); break;
                    }
                }
            }
            // Handing the groups back makes the scroller show the changed values.
            m_itemscroll.SetItems(m_groups);

            CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());

        }

		public PopUpOverrideSpeed(Control a_controlParent,int a_iOffset) : base()
		{
			SetTitle(ResourceString.LoadStr("SPEED"));
		}

		private void Cleanup()
		{
			// Removing a newly built delegate works because delegates to the same method and
			// target compare equal.
			if (null!=m_popupOverrideUpSample)
			{
				m_popupOverrideUpSample.ClickEvent-=new ButtonEventArgs.ButtonEventHandler(OnNewSpeedOverrideSetting);
				m_popupOverrideUpSample.Dispose();
				m_popupOverrideUpSample=null;
			}		
			if (null!=m_popupOverrideFeedSpeed)
			{
				m_popupOverrideFeedSpeed.ClickEvent-=new ButtonEventArgs.ButtonEventHandler(OnNewSpeedOverrideSetting);
				m_popupOverrideFeedSpeed.Dispose();
				m_popupOverrideFeedSpeed=null;
			}		
		}

		private void InitializeList()
		{
			if (m_itemscroll!=null)
			{
				m_itemscroll.Click-=new System.EventHandler(this.OnClickItem);
				m_itemscroll.Dispose();
			}

			// Scrolling is off, so the scroller does not depend on the row count and can be built
			// before CreateButtons.
			m_itemscroll=new ItemScroll(this,0,43,Utils.MaxItemButtons,ItemScroll.ItemStyle.Settings,false,false);

			// Called when the scroll buttons are hit
			m_itemscroll.Click+=new System.EventHandler(this.OnClickItem);

			CreateButtons();

			m_groups.ItemStyle=ItemScroll.ItemStyle.SettingsPopUp;
			m_itemscroll.SetItems(m_groups);

		}

		private void PopUpOverrideSpeed_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);
			InitializeList();
			
		}

		private void PopUpOverrideSpeed_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender,e);
			Cleanup();
		}

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// Editors are only touched when disposing is true; on the finalizer path, other
			// managed objects may already be finalized.
			if (disposing)
				Cleanup();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialize form
		/// </summary>

		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpOverrideSpeed
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpOverrideSpeed";
			this.Text = "PopUpOverrideSpeed";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideSpeed_Closing);
			this.Load += new System.EventHandler(this.PopUpOverrideSpeed_Load);
			this.ResumeLayout(false);
		}
		#endregion

		~PopUpOverrideSpeed()
		{
			Dispose(false);
		}

		#region On Buttons Tapped
		/// <summary>
		/// Every button just hides the form; no override is changed here.
		/// </summary>
		protected override void OnClickButton(object a_objectSender,ButtonEventArgs a_buttoneventargs)
		{
			GardeRia_Hide();
		}
        #endregion

		// Called when the scroll buttons are hit
		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// Cleanup any previous ones
			Cleanup();

			// Cleanup has just disposed both editors, so the null checks below always hold and
			// each tap builds a new editor.
			TopMostForm=false;
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			// An ID outside the enum matches no case and opens nothing.
			switch ((ButtonID)item.ScanSetting)
			{
				case ButtonID.GapAdjust:
					if (null==m_popupOverrideFeedSpeed)
					{
						m_popupOverrideFeedSpeed=new PopUpOverrideFeedSpeed(this,0);
						m_popupOverrideFeedSpeed.ClickEvent+=new ButtonEventArgs.ButtonEventHandler(OnNewSpeedOverrideSetting);
					}
					m_popupOverrideFeedSpeed.Show();	
					break;
				case ButtonID.Upscale:
					if (null==m_popupOverrideUpSample)
					{
						m_popupOverrideUpSample=new PopUpOverrideUpSample(this,0);
						m_popupOverrideUpSample.ClickEvent+=new ButtonEventArgs.ButtonEventHandler(OnNewSpeedOverrideSetting);
					}
					m_popupOverrideUpSample.Show();	
					break;
			}
		}

		private void CreateButtons()
		{
			// Create display data for item scroller
			if (m_groups!=null)
			{
				m_groups.Dispose();
				m_groups=null;
			}
			m_groups=new Groups();
			m_groups.Type=Groups.GroupType.None;
			m_groups.Entries = new ArrayList();

			// Add links to m_groups.Entries;
			Items item = new Items(Items.ItemStyle.Link,(long)ButtonID.GapAdjust,m_groups);
			item.Description=ResourceString.LoadStr("FEED_SPEED_ADJUSTMENT");
			// Same mapping as in OnNewSpeedOverrideSetting.
			switch (HostOverrides.FeedAdjustment)
			{
				case 1: item.Actual=ResourceString.LoadStr("MINUS_ONE"); break;
				case 2: item.Actual=ResourceString.LoadStr("MINUS_TWO"); break;
				case 3: item.Actual=ResourceString.LoadStr("MINUS_THREE"); break;
				case 4: item.Actual=ResourceString.LoadStr("MINUS_FOUR"); break;
				case 5: item.Actual=ResourceString.LoadStr("MINUS_FIVE"); break;
				case 6: item.Actual=ResourceString.LoadStr("MINUS_SIX"); break;
				case 7: item.Actual=ResourceString.LoadStr("MINUS_SEVEN"); break;
				case 8: item.Actual=ResourceString.LoadStr("MINUS_EIGHT"); break;
				case 9: item.Actual=ResourceString.LoadStr("MINUS_NINE"); break;
				case 4096: item.Actual=ResourceString.LoadStr("PLUS_ONE"); break;
				default: item.Actual=ResourceString.LoadStr("APPLICATION_SETTING"); break;
			}
			m_groups.Entries.Add(item);

			// The Upscale row exists only on a PerfectPageScanner, so refreshes and taps may find
			// just the feed row.
			if (Settings.PerfectPageScanner())
			{
				item = new Items(Items.ItemStyle.Link,(long)ButtonID.Upscale,m_groups);
				item.Description=ResourceString.LoadStr("UPSCALE");
				switch (HostOverrides.Upsample)
				{
					case 1: item.Actual=ResourceString.LoadStr("HIGHEST_SPEED"); break;
					default: item.Actual=ResourceString.LoadStr("HIGHEST_QUALITY"); break;
				}
				m_groups.Entries.Add(item);
			}
		}

	}
}
