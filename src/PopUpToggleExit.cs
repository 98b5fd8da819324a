/*
 * Shows a pop-up list of exit-tray toggle patch choices and marks the one stored in
 * Settings.ExitTogglePatch. On Go it saves the tapped choice and sends it to the SCB client as
 * DualStackingTogglePatchCmd. Load builds the list through InitializeList, which rebuilds the
 * ItemScroll and calls CreateButtons to fill m_groups. OnClickItem records the tapped entry's
 * ScanSetting in m_selectedPatch, and OnClickButton acts on it. Any button press also raises
 * ClickEvent with ActiveElevatorState and hides the pop-up, and BlazeII hardware gets six extra
 * choices.
 */
namespace EvteTo
{
	using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
	public class PopUpToggleExit : GardeRia
	{
		/// <summary>
		/// Values are list positions, not patch values: they index m_groups.Entries in the order
		/// CreateButtons adds them, so ExitToggleOnPatchType1 (1) is the entry whose patch value is
		/// 5.
		/// </summary>
		enum ButtonID 
		{
			ExitToggleOff,
			ExitToggleOnPatchType1,
			ExitToggleOnPatchType2,
			ExitToggleOnPatchType3,
			ExitToggleOnPatchType4,
			ExitToggleOnPatchType5,
			ExitToggleOnPatchType6,
			ExitToggleOnPatchType7,
			ExitToggleOnPatchType8,
			ExitToggleOnPatchType9,
			ExitToggleOnPatchType10,
			ExitToggleOnPatchType11,
			ExitToggleOnPatchType12,
			ExitToggleOnPatchType13,
			ExitToggleOnPatchType14,
			ExitToggleOnPatchType15
		};



		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
            // PopUpToggleExit
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpToggleExit";
			this.Text = "PopUpToggleExit";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpToggleExit_Closing);
			this.Load += new System.EventHandler(this.PopUpToggleExit_Load);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Backing delegate for ClickEvent; add and remove lock on the form so that two subscribers
		/// combining at once cannot overwrite each other's handler.
		/// </summary>
		private event ButtonEventArgs.ButtonEventHandler ae=null;	//CurrentActiveElevatorState
        public event ButtonEventArgs.ButtonEventHandler ClickEvent
        {
            add
            {
                lock (this)
                {
                    ae += value;
                }
            }
            remove
            {
                lock (this)
                {
                    ae -= value;
                }
            }
        }

		/// <summary>
		/// Patch value of the last tapped entry, which is saved and sent on Go; Load starts it at
		/// the stored Settings.ExitTogglePatch.
		/// </summary>
		private int		m_selectedPatch;
		
		public PopUpToggleExit(Control a_controlParent, int a_iOffset):base()
		{
			SetTitle((string)ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH"));
		}
		
		/// <summary>
		/// Rebuilds the list from the saved setting. The old ItemScroll is unhooked and disposed
		/// first, so repeated calls leave only one control and one Click handler. CreateButtons
		/// must fill m_groups before SetItems receives it.
		/// </summary>
		private void InitializeList()
		{
			if ( m_itemscroll != null )
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true);
			m_itemscroll.Click += new EventHandler(OnClickItem);
			CreateButtons();
			m_itemscroll.SetItems(m_groups);
		}
		private void PopUpToggleExit_Load(object sender, System.EventArgs e)
		{
			// The base form is set up with the settings pop-up button area before the list is
			// added to it.
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			m_selectedPatch = Settings.ExitTogglePatch;
			InitializeList();
		}

		private void PopUpToggleExit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		~PopUpToggleExit()
		{	
			Dispose(false);
		}

		/// <summary>
		/// Go commits m_selectedPatch to Settings and to the controller. Any other button rebuilds
		/// the list from Settings.ExitTogglePatch, so the list highlights the saved value again. In
		/// both cases ClickEvent listeners are told, and then the pop-up hides.
		/// </summary>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (a_buttoneventargs.Button == Utils.Button.Go)
			{                    
                Settings.ExitTogglePatch = m_selectedPatch;
				MessageMgr.SendMessage(new InternalMsg(ScannerMessage.DualStackingTogglePatchCmd, OCPClient.SCB, m_selectedPatch));
				SystemManager.Trace("Sending " + "DualStackingTogglePatchCmd" + " {" + m_selectedPatch + "}");
			}
			else
			{
				InitializeList();
			}

			// Listeners receive ActiveElevatorState, not the button that was pressed.
			if (ae != null)
			{
				ae(this, new ButtonEventArgs(Utils.Button.ActiveElevatorState));
			}

			GardeRia_Hide();
		}
		
		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			// HighlightedIndex is a position in Entries, so tapping the second entry reads
			// ScanSetting 5 and m_selectedPatch becomes 5; the long is narrowed to int.
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			
			m_selectedPatch = (int) item.ScanSetting;
		}
		
		private void CreateButtons()
		{
			// The previous Groups is disposed, so each rebuild starts from an empty entry list.
			if(m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			m_groups = new Groups();
			m_groups.Type  = Groups.GroupType.PopUpBwThres;  // tray toggle patch
			m_groups.Title = (string)ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH");
			m_groups.Entries = new System.Collections.ArrayList();

			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;

			// Entries are added in the order 0, 5, 1, 2, 3, 4, 6, then 10 to 15 on BlazeII. Each
			// entry's ScanSetting is the same number passed to GetExitTogglePatchString. Only the
			// entry equal to Settings.ExitTogglePatch is marked Selected and highlighted.
			Items item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(0);
			item.Actual      = "";
			item.ScanSetting = 0L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 0)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOff;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(5);
			item.Actual      = "";
			item.ScanSetting = 5L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 5)
			{
				item.Selected = true;
				// Highlight takes the entry's list position: this entry is second, so Highlight
				// becomes 1.
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType1;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(1);
			item.Actual      = "";
			item.ScanSetting = 1L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 1)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType2;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(2);
			item.Actual      = "";
			item.ScanSetting = 2L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 2)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType3;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(3);
			item.Actual      = "";
			item.ScanSetting = 3L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 3)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType4;
			}
			m_groups.Entries.Add(item);
			
			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(4);
			item.Actual      = "";
			item.ScanSetting = 4L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 4)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType5;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = Settings.GetExitTogglePatchString(6);
			item.Actual      = "";
			item.ScanSetting = 6L;
			item.Enabled     = true;
			if (Settings.ExitTogglePatch == 6)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType6;
			}
			m_groups.Entries.Add(item);
			
			// These entries use the radio-button constructor, which takes the patch value
			// directly. On other platforms a saved value from 10 to 15 matches no entry, so
			// nothing is selected and Highlight is not set here.
			if (Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
			{
				item = new Items(Items.ItemStyle.RadioButton, 10L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(10);
				if (Settings.ExitTogglePatch == 10)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType7;
				}
				m_groups.Entries.Add(item);
			
				item = new Items(Items.ItemStyle.RadioButton, 11L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(11);
				if (Settings.ExitTogglePatch == 11)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType8;
				}
				m_groups.Entries.Add(item);
			
				item = new Items(Items.ItemStyle.RadioButton, 12L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(12);
				if (Settings.ExitTogglePatch == 12)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType9;
				}
				m_groups.Entries.Add(item);
			
				item = new Items(Items.ItemStyle.RadioButton, 13L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(13);
				if (Settings.ExitTogglePatch == 13)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType10;
				}
				m_groups.Entries.Add(item);
			
				item = new Items(Items.ItemStyle.RadioButton, 14L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(14);
				if (Settings.ExitTogglePatch == 14)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType11;
				}
				m_groups.Entries.Add(item);
			
				item = new Items(Items.ItemStyle.RadioButton, 15L, m_groups);
				item.Description = Settings.GetExitTogglePatchString(15);
				if (Settings.ExitTogglePatch == 15)
				{
					item.Selected = true;
					m_groups.Highlight = (int)ButtonID.ExitToggleOnPatchType12;
				}
				m_groups.Entries.Add(item);
			}
		}
	}
}
