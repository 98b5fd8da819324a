/*
 * Shows a two-entry pop-up for choosing English or metric printer units, and saves the choice when
 * the operator confirms. Load copies the current unit setting into a pending field, then
 * InitializeList rebuilds the scroll list through CreateButtons with the saved unit highlighted.
 * Tapping an entry only changes the pending field. Go writes the pending field to Settings and
 * zeroes the print offset for that unit. Any button then notifies ClickEvent subscribers and hides
 * the pop-up.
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
	/// This class is used for the user interface control PopUpPrintSetup.  
	/// This class is what is used to create the container for this control.
	/// It is responsible for loading the control when the container is created.  
	/// It also handles the functionality of whatever events are implemented on the control.
	/// </summary>
	public class PopUpPrintSetup : GardeRia
	{
		/// <summary>
		/// Subscribers to ClickEvent; it stays null until something subscribes, so it is checked
		/// before being invoked.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler m_evClickButton = null;
		/// <summary>
		/// Pending unit choice, loaded from Settings on Load and written back only when Go is
		/// pressed.
		/// </summary>
		private Settings.PrinterUnitsType m_PrinterUnitsType;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// <para>Defines the event signature for the ClickButton event.</para>
		/// <para>Any method that is to handle the event must conform to this signature.</para>
		/// </summary>
		/// <param name="a_objectSender">Object that is sending the event.</param>
		/// <param name="a_buttoneventargs">Is an object that contains data concerning the ClickButton event.</param>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			// Synchronized locks on this instance, so handlers added and removed from different
			// threads cannot lose a subscription.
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

		/// <summary>
		/// Interface 1.
		/// </summary>
		/// <param name="a_controlParent">Parent's control handle.</param>
		/// <param name="a_iOffset">Offset for event id's.</param>
		public PopUpPrintSetup(System.Windows.Forms.Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("PRINTER_UNITS"));
		}

		private void InitializeList()
		{
			// Rebuilding on each Load first unhooks and disposes any list left from an earlier
			// showing, so OnClickItem is never attached twice.
			if (m_itemscroll != null)
			{
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
				m_itemscroll = null;
			}
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
			m_itemscroll.Click += new EventHandler(OnClickItem);
			
			// CreateButtons must run before SetItems, since it replaces m_groups with freshly
			// built entries.
			CreateButtons();
			m_itemscroll.SetItems(m_groups);
		}

		private void PopUpPrintSetup_Load(object sender, EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			m_PrinterUnitsType = Settings.PrinterUnits;			
			InitializeList();
		}

		private void PopUpPrintSetup_Closing(object sender, CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		/// <summary>
		/// Finalize.
		/// </summary>
		~PopUpPrintSetup()
		{
			// Runs only if Dispose was not called; passing false skips disposing components and
			// defers to the base class.
			Dispose(false);
		}

		#region Overrides
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if(a_buttoneventargs.Button == Utils.Button.Go)
			{
				// Only the offset in the chosen unit is reset: choosing Metric sets PrintOffsetMM
				// to 0 and leaves PrintOffsetInches as it was.
				Settings.PrinterUnits = m_PrinterUnitsType;
				if(m_PrinterUnitsType == Settings.PrinterUnitsType.English)
				{
					Settings.PrintOffsetInches = 0M;
				}
				else
				{
					Settings.PrintOffsetMM = 0M;
				}
				
			}

			// Generate event messages to the main screen

			if(m_evClickButton != null)
			{
				// Raised for every button, not only Go, and always carries Button.None rather than
				// the button pressed.
				m_evClickButton(this, new ButtonEventArgs(Utils.Button.None));
			}
			GardeRia_Hide();
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			int iIndex = m_itemscroll.HighlightedIndex;

			// The entry order from CreateButtons decides the mapping: index 0 is English, and any
			// other index is Metric.
			if(iIndex == 0)
			{
				m_PrinterUnitsType = Settings.PrinterUnitsType.English;
			}
			else
			{
				m_PrinterUnitsType = Settings.PrinterUnitsType.Metric;
			}
		}
		#endregion

		private void CreateButtons()
		{
			if (m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("PRINTER_UNITS");
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
			m_groups.Entries = new ArrayList();

			Items item = new Items(m_groups);
			item.Description = ResourceString.LoadStr("PRINTER_UNITS_ENGLISH");
			item.Actual = "";
			item.ScanSetting = 0L;
			item.Enabled = true;
			// Highlight is set only on the entry matching the stored unit, so the list opens on
			// the current setting.
			if(Settings.PrinterUnitsType.English == Settings.PrinterUnits)
			{
				item.Selected = true;
				m_groups.Highlight = 0;
			}
			m_groups.Entries.Add(item);

			item = new Items(m_groups);
			item.Description = ResourceString.LoadStr("PRINTER_UNITS_METRIC");
			item.Actual = "";
			item.ScanSetting = 1L;
			item.Enabled = true;
			if(Settings.PrinterUnitsType.Metric == Settings.PrinterUnits)
			{
				item.Selected = true;
				m_groups.Highlight = 1;
			}
			m_groups.Entries.Add(item);
		}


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
			// PopUpPrintSetup
			// 
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpPrintSetup";
			this.Text = "PopUpPrintSetup";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpPrintSetup_Closing);
			this.Load += new System.EventHandler(this.PopUpPrintSetup_Load);
			this.ResumeLayout(false);

		}
	}
}
