/*
 * Shows a two-choice OFF/ON pop-up for rear-exit patch sorting and commits the operator's choice
 * to Settings. On Load it builds a scroll list whose items mark the saved value as selected.
 * Tapping an item changes only a pending field. The Go button writes that field to Settings when
 * it differs, traces the change and raises ClickEvent. Any other button throws the pending choice
 * away, and either way the pop-up is hidden.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace EvteTo
{
	public class PopUpRearExitPatchSorting : GardeRia
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Pending choice. It is copied from Settings.RearExitPatchSorting on each Load and reaches
		/// Settings only through the Go button.
		/// </summary>
		private RearExitSorting m_bRearPatchSortingEnabled;

		#region Dispose and Initialize

		/// <summary>
		/// Dispose of the resources used by this instance of PopUpRearExitPatchSorting.
		/// </summary>
		/// <param name="disposing">To what extent the resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialize this part of the user interface.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpRearExitPatchSorting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpRearExitPatchSorting";
			this.Text = "PopUpRearExitPatchSorting";
			this.Load += new System.EventHandler(this.PopUpRearExitPatchSorting_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpRearExitPatchSorting_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		/// <summary>
		/// Raised with ChangeRearExitPatchSorting only when Go actually changes the saved value,
		/// not on every confirm.
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;		// Public event handler.

        #endregion

		/// <summary>                                
		/// Create the PopUpRearExitPatchSorting dialog.
		/// </summary>
		/// <param name="a_controlParent">Parent of the dialog.</param>
		/// <param name="a_iOffset">Offset from the top of the dialog to where the local user control should be draw.</param>
		public PopUpRearExitPatchSorting(Control a_controlParent, int a_iOffset)
			: base()
		{
			SetTitle(ResourceString.LoadStr("REAR_PATCH_SORTING")); 
		}
		#region Private helper methods
		/// <summary>
		/// These values are stored in each item's ScanSetting so OnClickItem can tell which row was
		/// tapped; the OFF row carries Disabled (1) and the ON row carries Enabled (0).
		/// </summary>
		private enum ButtonID
		{
			Enabled = 0,
			Disabled = 1,
		}
				

		/// <summary>
		/// Initializes the group list to use
		/// </summary>
		private void InitializeList()
		{
			// Each Load builds a new list, so the old one is unhooked and disposed first;
			// otherwise one tap would reach OnClickItem twice.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
			m_itemscroll.Click += new EventHandler(OnClickItem);
			// Resetting here means a choice left unconfirmed the last time the pop-up was shown
			// does not carry over.
			m_bRearPatchSortingEnabled = Settings.RearExitPatchSorting;
			CreateButtons();
			m_itemscroll.SetItems(m_groups);
		}

		private void PopUpRearExitPatchSorting_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			InitializeList();
		}

		private void PopUpRearExitPatchSorting_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		#endregion


		#region Overrides
		
		/// <summary>
		/// Called when one of the buttons is pressed.
		/// </summary>
		/// <param name="a_buttoneventargs">Argument to the event being fired.</param>
		/// <param name="a_objectSender">Object calling the delegate.</param>
		protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (a_buttoneventargs.Button == Utils.Button.Go)
			{
				// When the saved value is unchanged, nothing is written, traced or raised.
				if (m_bRearPatchSortingEnabled != Settings.RearExitPatchSorting)
				{
					Settings.RearExitPatchSorting = m_bRearPatchSortingEnabled;
					SystemManager.Trace("Setting Rear Exit Patch Sorting to " + Settings.RearExitPatchSorting);
					if (ClickEvent != null)
					{
						ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeRearExitPatchSorting));
					}
				}
			}
			else
			{
				// Every button other than Go acts as cancel.
				m_bRearPatchSortingEnabled = Settings.RearExitPatchSorting;
			}
			GardeRia_Hide();
		}

		/// <summary>
		/// Called when one of the items is clicked.
		/// </summary>
		/// <param name="a_eventargs">Argument to the event being fired.</param>
		/// <param name="a_objectSender">Object calling the delegate.</param>
		protected override void OnClickItem(Object a_objectSender, System.EventArgs a_eventargs)
		{
			Items items = a_objectSender as Items;
			// Only ScanSetting 0 means ON; any other value, including the OFF row's 1, selects
			// Disabled.
			if ((long)ButtonID.Enabled == items.ScanSetting)
			{
				m_bRearPatchSortingEnabled = RearExitSorting.Enabled;
			}
			else
			{
				m_bRearPatchSortingEnabled = RearExitSorting.Disabled;
			}
		}

		~PopUpRearExitPatchSorting()
		{

		}

		#endregion 
		#region GroupList

		/// <summary>
		/// Rebuilds the group each time with OFF at index 0 and ON at index 1, and Highlight
		/// matches that position. For example, a saved value of Enabled selects the ON item and
		/// sets Highlight to 1.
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
			Items i = new Items(m_groups);
			i.Description = ResourceString.LoadStr("OFF");;
			i.Actual = "";
			i.ScanSetting = (long)ButtonID.Disabled;
			i.Enabled = true;
			if (RearExitSorting.Disabled == Settings.RearExitPatchSorting)
			{
				i.Selected = true;
				m_groups.Highlight = 0;
			}
			m_groups.Entries.Add(i);
			i = new Items(m_groups);
			i.Description = ResourceString.LoadStr("ON");
			i.Actual = "";
			i.ScanSetting = (long)ButtonID.Enabled;
			i.Enabled = true;
			if (RearExitSorting.Enabled == Settings.RearExitPatchSorting)
			{
				i.Selected = true;
				m_groups.Highlight = 1;
			}
			m_groups.Entries.Add(i);
			
		}

		#endregion
	}
}
