/*
 * Offers a two-entry pop-up for choosing the upscaling preference, highest quality or highest
 * speed, and stores it in HostOverrides.Upsample on Go. Load builds the scroll list through
 * CreateButtons, which marks the entry matching the stored value. No pending field is kept,
 * because the choice is read from the list's highlighted index only when Go is pressed. Go also
 * notifies ClickEvent subscribers, and every button hides the pop-up.
 */
namespace EvteTo
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	/// <summary>
	/// This class is used for the user interface control PopUpOverrideUpSample.  
	/// This class is what is used to create the container for this control.
	/// It is responsible for loading the control when the container is created.  
	/// It also handles the functionality of whatever events are implemented on the control.
	/// </summary>
	public class PopUpOverrideUpSample : GardeRia
	{
		#region Members
		private System.ComponentModel.IContainer components;
		private ButtonEventArgs.ButtonEventHandler m_evClickButton = null;
		#endregion

		#region IDisposable override
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Win Desginer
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
			this.Name = "PopUpOverrideUpsample";
			this.Text = "PopUpOverrideUpsample";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverrideUpSample_Closing);
			this.Load += new System.EventHandler(this.PopUpOverrideUpSample_Load);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Each value plays three roles at once: the entry's position in the list, the id given to
		/// its Items object, and the number stored in HostOverrides.Upsample. Reordering the
		/// entries in CreateButtons without changing these values would save the wrong preference.
		/// </summary>
		private enum ButtonID : long
		{
			HighestQuality = 0,
			HighestSpeed = 1
		}
		#region Event Handling
		/// <summary>
		/// <para>Defines the event signature for the ClickButton event.</para>
		/// <para>Any method that is to handle the event must conform to this signature.</para>
		/// </summary>
		/// <param name="a_objectSender">Object that is sending the event.</param>
		/// <param name="a_buttoneventargs">Is an object that contains data concerning the ClickButton event.</param>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			// Synchronized locks on this instance while the handler list is changed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_evClickButton += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_evClickButton -= value;
			}
		}
		#endregion

		#region Construction

		/// <summary>
		/// Interface 1.
		/// </summary>
		/// <param name="a_controlParent">Parent's control handle.</param>
		/// <param name="a_iOffset">Offset for event id's.</param>
		public PopUpOverrideUpSample(System.Windows.Forms.Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("UPSCALE"));
		}
		#endregion

		#region List Functions
		private void InitializeList()
		{
			// Disposes any list from a previous showing and removes its click handler first, so
			// reloading leaves neither a stale list nor a doubled handler.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
				m_itemscroll = null;
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
			m_itemscroll.Click += new EventHandler(OnClickItem);
			
			CreateButtons();
			// Must follow CreateButtons, which replaces m_groups.
			m_itemscroll.SetItems(m_groups);
		}
		#endregion

		#region Event Handlers
		private void PopUpOverrideUpSample_Load(object sender, EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			InitializeList();
		}

		private void PopUpOverrideUpSample_Closing(object sender, CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}
		#endregion
		#region Finalize
		/// <summary>
		/// Finalize.
		/// </summary>
		~PopUpOverrideUpSample()
		{
			// Runs only if Dispose was not called; passing false skips components and defers to
			// the base class.
			Dispose(false);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// <para>Handles the button event.</para>
		/// </summary>
		/// <param name="a_objectSender"></param>
		/// <param name="a_buttoneventargs"></param>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			switch(a_buttoneventargs.Button)
			{
				case Utils.Button.Go:
					// Only index 0 counts as highest quality; any other highlighted index stores
					// HighestSpeed.
					if (m_itemscroll.HighlightedIndex == (long)ButtonID.HighestQuality)
					{
						HostOverrides.Upsample = (uint)ButtonID.HighestQuality;
					}
					else
					{
						HostOverrides.Upsample = (uint)ButtonID.HighestSpeed;
					}
					// Subscribers hear only about Go, and they receive Button.None rather than the
					// button pressed.
					if (m_evClickButton != null)
					{
						m_evClickButton(this, new ButtonEventArgs(Utils.Button.None));
					}
					break;
			}
			// Sits outside the switch, so every button closes the pop-up, and buttons other than
			// Go close it without saving.
			GardeRia_Hide();
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			int iIndex = m_itemscroll.HighlightedIndex;
		}
		#endregion

		#region Methods
		private void CreateButtons()
		{
			if (m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}
			// A new Groups replaces the old one on each Load, after the old one is disposed.
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("UPSCALE");
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
			m_groups.Entries = new ArrayList();
			
			Items item = new Items(
				Items.ItemStyle.RadioButton,
				(long)ButtonID.HighestQuality,
				m_groups);
			item.Description = ResourceString.LoadStr("HIGHEST_QUALITY");
			// If the stored value is neither 0 nor 1, no entry is selected or highlighted here.
			if (HostOverrides.Upsample == (uint)ButtonID.HighestQuality)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.HighestQuality;
			}
			m_groups.Entries.Add(item);

			item = new Items(
				Items.ItemStyle.RadioButton,
				(long)ButtonID.HighestSpeed,
				m_groups);
			item.Description = ResourceString.LoadStr("HIGHEST_SPEED");
			if (HostOverrides.Upsample == (uint)ButtonID.HighestSpeed)
			{
				item.Selected = true;
				m_groups.Highlight = (int)ButtonID.HighestSpeed;
			}
			m_groups.Entries.Add(item);
		}
		#endregion
	}
}
