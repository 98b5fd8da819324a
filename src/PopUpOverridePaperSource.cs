/*
 * Lets the operator override the paper source with one of five trays or fall back to the
 * application setting, then saves the override and moves the feeder elevator to match. Load copies
 * HostOverrides.PaperSource into a pending field and builds a six-entry list through
 * CreateButtons, with each entry carrying its source code in ScanSetting. Tapping an entry copies
 * that code into the pending field. Go hides the pop-up, saves the override, writes the override
 * files, queues a MoveElevator message to the scanner and notifies ClickEvent subscribers.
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
	/// This class is used for the user interface control PopUpOverridePaperSource.  
	/// This class is what is used to create the container for this control.
	/// It is responsible for loading the control when the container is created.  
	/// It also handles the functionality of whatever events are implemented on the control.
	/// </summary>
	public class PopUpOverridePaperSource : GardeRia
	{
		#region Events
		/// <summary>
		/// Subscribers to ClickEvent; it is null until one is added, so it is checked before being
		/// invoked.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler m_evClickButton = null;
		#endregion

		#region Members
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Pending source code: 0xFFFFFFFF belongs to the application-setting entry and 0 to 4
		/// belong to the trays. It is reloaded on Load, so pressing Go without tapping an entry
		/// saves the current value again.
		/// </summary>
		private uint m_PaperSource = 0xFFFFFFFF;
		#endregion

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
		public PopUpOverridePaperSource(System.Windows.Forms.Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("PAPER_SOURCE"));
		}
		#endregion

		#region List Functions
		private void InitializeList()
		{
			// Any list from an earlier showing is unhooked and disposed before the rebuild.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
				m_itemscroll = null;
			}
			CreateButtons();
			// CreateButtons runs before the list is built because the last argument depends on the
			// entry count; with six entries it is true.
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, (m_groups.Entries.Count>4));
			m_itemscroll.Click += new EventHandler(OnClickItem);
			
			m_itemscroll.SetItems(m_groups);
		}
		#endregion

		#region Events Handlers
		private void PopUpOverridePaperSource_Load(object sender, EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			// Taken before InitializeList so that the pending value and the highlighted entry
			// start out equal.
			m_PaperSource = HostOverrides.PaperSource;
			InitializeList();
		}

		private void PopUpOverridePaperSource_Closing(object sender, CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}
		#endregion

		#region Finalize
		/// <summary>
		/// Finalize.
		/// </summary>
		~PopUpOverridePaperSource()
		{
			// Runs only if Dispose was not called; passing false skips components and defers to
			// the base class.
			Dispose(false);
		}
		#endregion

		#region Overrides
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// Hiding comes first and happens for every button; only Go saves anything.
			this.GardeRia_Hide();
			if(a_buttoneventargs.Button == Utils.Button.Go)
			{
                HostOverrides.PaperSource = m_PaperSource;
				// Called after the assignment, so the files receive the new value.
				HostOverrides.UpdateOverrideFiles();

				// Move to required paper source
				if(HostOverrides.PaperSource != 0xFFFFFFFF)
				{
					// A tray choice passes its code unchanged; for example, picking the third
					// entry sends 1 as the message argument.
					MessageMgr.QueMessage(new InternalMsg(ScannerMessage.MoveElevator, 
						OCPClient.SCB, (int)HostOverrides.PaperSource));
				}
				else // Move to use the settings in the sceen
				{
					// 0xFFFFFFFF itself is never sent to the scanner; this branch always sends 4.
					MessageMgr.QueMessage(new InternalMsg(ScannerMessage.MoveElevator, 
					OCPClient.SCB, 4));
				}
				// Generate event messages to the main screen
				if(m_evClickButton != null)
				{
					// Raised only for Go, after the elevator message is queued, and always with
					// Button.None.
					m_evClickButton(this, new ButtonEventArgs(Utils.Button.None));
				}
				
			}
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			// For trays, the list position is the code plus one (position 2 holds code 1), and
			// position 0 holds 0xFFFFFFFF.
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			// Casting back to uint restores 0xFFFFFFFF exactly, since the stored long fits in 32
			// bits.
			m_PaperSource = (uint)item.ScanSetting;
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
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("PAPER_SOURCE");
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
			m_groups.Entries = new ArrayList();
			
			// Cast to long, the value stays the positive 4294967295 in ScanSetting rather than
			// becoming -1.
			Items item = new Items(Items.ItemStyle.RadioButton, 
				(long)0xFFFFFFFF, 
				m_groups);
			item.Description = ResourceString.LoadStr("APPLICATION_SETTING");
			// Each entry checks the saved override rather than m_PaperSource; the two are equal
			// here because Load sets one from the other just before calling this.
			if (HostOverrides.PaperSource == 0xFFFFFFFF)
			{
				item.Selected = true;
				m_groups.Highlight = 0;
			}
			m_groups.Entries.Add(item);

			item = new Items(Items.ItemStyle.RadioButton,
				0L,
				m_groups);
			item.Description = ResourceString.LoadStr("DOCUMENT_FEEDER");
			if (HostOverrides.PaperSource == 0u)
			{
				item.Selected = true;
				// Highlight is the list position, one more than the code: code 0 highlights
				// position 1.
				m_groups.Highlight = 1;
			}

			m_groups.Entries.Add(item);

			item = new Items(Items.ItemStyle.RadioButton, 
				1L, 
				m_groups);
			item.Description = ResourceString.LoadStr("ADF_100");
			if (HostOverrides.PaperSource == 1u)
			{
				item.Selected = true;
				m_groups.Highlight = 2;
			}

			m_groups.Entries.Add(item);

			item = new Items(Items.ItemStyle.RadioButton, 
				2L, 
				m_groups);
			item.Description = ResourceString.LoadStr("ADF_250");
			if (HostOverrides.PaperSource == 2u)
			{
				item.Selected = true;
				m_groups.Highlight = 3;
			}
			m_groups.Entries.Add(item);

			item = new Items(Items.ItemStyle.RadioButton, 
				3L, 
				m_groups);
			item.Description = ResourceString.LoadStr("ADF_500");
			if (HostOverrides.PaperSource == 3u)
			{
				item.Selected = true;
				m_groups.Highlight = 4;
			}
			m_groups.Entries.Add(item);

			item = new Items(Items.ItemStyle.RadioButton, 
				4L, 
				m_groups);
			// Last entry: code 4 sits at position 5, so the list holds six entries in all.
			item.Description = ResourceString.LoadStr("ADF_750");
			if (HostOverrides.PaperSource == 4u)
			{
				item.Selected = true;
				m_groups.Highlight = 5;
			}
			m_groups.Entries.Add(item);
		}
		#endregion

		#region Component Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			// 
			// PopUpOverridePaperSource
			// 
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpOverridePaperSource";
			this.Text = "PopUpOverridePaperSource";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpOverridePaperSource_Closing);
			this.Load += new System.EventHandler(this.PopUpOverridePaperSource_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
