/*
 * Shows a two-choice radio list, Off or On, for the automatic elevator and applies the choice only
 * when Go is pressed. Load copies the stored setting into m_activeElevatorEnabled and builds the
 * list. Tapping an item changes only that pending flag. Go writes the flag back to Settings, sends
 * it to the scanner controller and raises ClickEvent. Any button press then hides the form, so
 * leaving by another button discards the pending choice.
 */
namespace EvteTo
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for PopUpElevator.
	/// </summary>
	public class PopUpElevator : GardeRia
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="a_bDisposing"></param>
		protected override void Dispose( bool a_bDisposing )
		{
			if (a_bDisposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( a_bDisposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpActiveElevator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size( 638, 455 );
			this.Menu = null;
			this.Name = "PopUpActiveElevator";
			this.Text = "PopUpActiveElevator";
			this.Closing += new System.ComponentModel.CancelEventHandler( this.PopUpActiveElevator_Closing );
			this.Load += new System.EventHandler( this.PopUpActiveElevator_Load );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Backing delegate for ClickEvent; it is invoked only from the Go branch of OnClickButton.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler ClickedEvent;

		/// <summary>
		/// Called when the on screen button is clicked
		/// </summary>
		public new event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			add
			{
				// Adding and removing both lock on the form, so concurrent subscribers cannot lose
				// each other's changes to the delegate field.
				lock(this)
				{
					ClickedEvent += value;
				}
			}
			remove
			{
				lock(this)
				{
					ClickedEvent -= value;
				}
			}
		}    

		/// <summary>
		/// Requested elevator state when the window closes
		/// </summary>
		private bool m_activeElevatorEnabled;

		/// <summary>
		/// Button IDS for buttons on the elevator screen
		/// </summary>
		private enum ButtonID
		{
			/// <summary>
			/// Turn automatic elevator off
			/// </summary>
			AutomaticElevatorOff             = 0,
			/// <summary>
			/// Turn automatic elevator on
			/// </summary>
			AutomaticElevatorOn
		};

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a_controlParent"></param>
		/// <param name="a_iOffset"></param>
		public PopUpElevator(Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("AUTOMATIC_ELEVATOR"));
		}

		/// <summary>
		/// Set up the form
		/// </summary>
		private void InitializeList()
		{
			// Disposes the previous list and detaches its handler first, so a second Load replaces
			// the list instead of stacking a second OnClickItem subscription.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, false, false);
			m_itemscroll.Click += new EventHandler(OnClickItem);
			// CreateButtons builds m_groups, which SetItems then hands to the new scroll list, so
			// this order must hold.
			CreateButtons();
			m_itemscroll.SetItems(m_groups);
		}

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PopUpActiveElevator_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			// Reopening the form resets the pending choice to the stored setting and drops any
			// unsaved tap.
			m_activeElevatorEnabled = Settings.ActiveElevatorEnabled;
			InitializeList();
		}

		private void PopUpActiveElevator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~PopUpElevator()
		{
			Dispose(false);
		}

		/// <summary>
		/// Event handler for the buttons.
		/// </summary>
		/// <param name="a_objectSender"></param>
		/// <param name="a_buttoneventargs"></param>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			switch(a_buttoneventargs.Button)
			{
				case Utils.Button.Go:
					// Settings is written first because the message reads its value back;
					// Convert.ToInt32 turns false into 0 and true into 1.
					Settings.ActiveElevatorEnabled = m_activeElevatorEnabled;
					MessageMgr.SendMessage(new InternalMsg(ScannerMessage.EnableActiveElevator, OCPClient.SCB, Convert.ToInt32(Settings.ActiveElevatorEnabled)));
					if (ClickedEvent != null)
					{
						ClickedEvent(this, new ButtonEventArgs(Utils.Button.ActiveElevatorState));
					}
					break;
			}
			// Runs for every button, not just Go, so any other button closes the form without
			// saving.
			GardeRia_Hide();
		}
		
		/// <summary>
		/// Event handler for when a list item is selected
		/// </summary>
		/// <param name="a_objectSender"></param>
		/// <param name="a_eventargs"></param>
		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			Items activeElevatorItem;
			activeElevatorItem = (Items) m_groups.Entries[m_itemscroll.HighlightedIndex];

			// Determine which state is to be enabled after this event 
			if (activeElevatorItem.ScanSetting == 0)
			{
				m_activeElevatorEnabled = false;
			}
			else
			{
				m_activeElevatorEnabled = true;
			}
		}

		/// <summary>
		/// create buttons
		/// </summary>
		private void CreateButtons()
		{
			Items tempItem;
			if(m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("ELEVATOR");
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
			m_groups.Entries = new ArrayList();

			// Entries are added in ButtonID order, so each entry's list index equals its ButtonID
			// value, which the preselection below relies on.
			tempItem = new Items(Items.ItemStyle.RadioButton, (long)(int) ButtonID.AutomaticElevatorOff, m_groups);
			tempItem.Description = ResourceString.LoadStr("OFF");
			m_groups.Entries.Add(tempItem);

			tempItem = new Items(Items.ItemStyle.RadioButton, (long)(int) ButtonID.AutomaticElevatorOn, m_groups);
			tempItem.Description = ResourceString.LoadStr("ON");
			m_groups.Entries.Add(tempItem);

			// Preselection follows the stored setting, not m_activeElevatorEnabled.
			if (Settings.ActiveElevatorEnabled)
			{
				((Items)m_groups.Entries[(int) ButtonID.AutomaticElevatorOn]).Selected = true;
			}
			else
			{
				((Items)m_groups.Entries[(int) ButtonID.AutomaticElevatorOff]).Selected = true;
			}
		}
	}
}
