/*
 * Offers a list of document handling modes and records the chosen one as a job override. On each
 * Load the list is rebuilt from the current job settings. Tapping an entry only stores its mode in
 * m_adfHandling; Go copies that to JobOverrides.DocumentHandling and raises ClickEvent. Which
 * entries appear depends on JobSetup: either the stacking modes or the fragile, thick and thin
 * modes.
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
	/// Summary description for PopUpDocumentHandling.
	/// </summary>
	public class PopUpDocumentHandling : GardeRia
	{		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// These values are stored in each entry's ScanSetting and mapped back to ADFHandling in
		/// OnClickItem. The value 4 is unused because Thick is fixed at 5, which makes Thin 6 and
		/// MaxButtons 7.
		/// </summary>
		private enum ButtonID
		{
			DocumentHandlingNormal,
			DocumentHandlingImprovedStacking,
			DocumentHandlingBestStacking,
			DocumentHandlingFragile,
			DocumentHandlingThick = 5,
			DocumentHandlingThin,
			MaxButtons
		}
		private ButtonEventArgs.ButtonEventHandler m_clickEvent;

		/// <summary>
		/// Pending choice: set from JobOverrides on each Load, changed by item taps, and committed
		/// only on Go.
		/// </summary>
		private ADFHandling m_adfHandling;


		//---------------------------------------------------------------------
		// IDisposable Implementation
		//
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpDocumentHandling
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpDocumentHandling";
			this.Text = "PopUpDocumentHandling";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpDocumentHandling_Closing);
			this.Load += new System.EventHandler(this.PopUpDocumentHandling_Load);
            this.ResumeLayout(false);
        }
		#endregion
	
		
		//---------------------------------------------------------------------
		// Event definition
		//
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_clickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_clickEvent -= value;
			}
		}

		//---------------------------------------------------------------------
		// Constructor
		//
		/// <summary>
		/// Constructs a document handling pop-up form.
		/// </summary>
		public PopUpDocumentHandling()
			: base()
		{
			SetTitle(ResourceString.LoadStr("DOCUMENT_HANDLING"));
		}
	
		/// <summary>
		/// Load the form.
		/// </summary>
		private void PopUpDocumentHandling_Load(object sender, EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			InitializeList();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void PopUpDocumentHandling_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		#region Destructor
		/// <summary>
		/// The finalizer passes false, so components are left alone and only the base class cleanup
		/// runs.
		/// </summary>
		~PopUpDocumentHandling()
		{
			Dispose(false);
		}

		#endregion Destructor


		//---------------------------------------------------------------------
		// Event handlers
		//
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// Any button hides the form, but only Go commits the pending choice and forwards the
			// same event arguments to listeners. On any other button, m_adfHandling is reset from
			// JobOverrides on the next Load.
			if ( a_buttoneventargs.Button == Utils.Button.Go)
			{
				JobOverrides.DocumentHandling = m_adfHandling;
				if(m_clickEvent != null)
				{
					m_clickEvent(this, a_buttoneventargs);
				}
			}
			GardeRia_Hide();
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			// The highlighted row index selects the entry, whose ScanSetting holds a ButtonID. For
			// example, the Thick entry holds 5, which maps to ADFHandling.Thick.
			Items i = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			long lSetting = i.ScanSetting;

			// Values outside 0 to 6 are ignored, and 4 falls to the default case, so the pending
			// choice stays unchanged.
			if(lSetting >= 0 && lSetting <= (long)ButtonID.DocumentHandlingThin)
			{
				switch(lSetting)
				{
					case (long)ButtonID.DocumentHandlingNormal: m_adfHandling = ADFHandling.Normal; break;
					case (long)ButtonID.DocumentHandlingImprovedStacking: m_adfHandling = ADFHandling.StackingImproved; break;
					case (long)ButtonID.DocumentHandlingBestStacking: m_adfHandling = ADFHandling.StackingBest; break;
					case (long)ButtonID.DocumentHandlingFragile: m_adfHandling = ADFHandling.Fragile; break;
					case (long)ButtonID.DocumentHandlingThick: m_adfHandling = ADFHandling.Thick; break;
					case (long)ButtonID.DocumentHandlingThin: m_adfHandling = ADFHandling.Thin; break;
					default:break; 
				}
			}
		}

		private void InitializeList()
		{
			// On reload, the old list's handler is detached and the control disposed before a new
			// one is built, so taps are not handled twice.
			if(null != m_itemscroll)
			{   
				m_itemscroll.Click -= new EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}

			m_adfHandling = JobOverrides.DocumentHandling;
			CreateButtons();
			// The list is placed 43 pixels down; its last argument is true only when there are
			// more than three entries.
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, (m_groups.Entries.Count>3));
			m_itemscroll.Click += new EventHandler(OnClickItem);
			m_itemscroll.SetItems(m_groups);
		}
		private void CreateButtons()
		{
			// Any previous entries are disposed so that each Load starts from a fresh group.
			if(null != m_groups)
			{
				m_groups.Dispose();
				m_groups = null;
			}
			m_groups = new Groups();			
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("DOCUMENT_HANDLING");
			m_groups.Entries = new System.Collections.ArrayList();
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
			m_Font = Utils.CreateFont(11);
			Items i;
			// The comparison uses ADFHandling's underlying order. Job settings up to StackingBest
			// get the stacking modes, and all others get fragile, thick and thin.
			if (JobSetup.DocumentHandling <= ADFHandling.StackingBest)
			{
				// Normal is left out when dual stacking is on in both the job setup and the
				// overrides.
				if (!(JobSetup.DualStacking && JobOverrides.DualStacking))
				{
					i = new Items(m_groups);
					i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_NORMAL");
					i.Actual = "";
					i.ScanSetting = (long) ButtonID.DocumentHandlingNormal;
					i.Enabled = true;
					i.Font = m_Font;
					// The entry that matches the current override is marked selected and
					// highlighted.
					if(JobOverrides.DocumentHandling == ADFHandling.Normal)
					{
						i.Selected = true;
						m_groups.Highlight = (int) ButtonID.DocumentHandlingNormal;					
					}
					m_groups.Entries.Add(i);
				}

				i = new Items(m_groups);
				i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_IMPROVED");
				i.Actual = "";
				i.ScanSetting = (long) ButtonID.DocumentHandlingImprovedStacking;
				i.Enabled = true;
				i.Font = m_Font;
				if(JobOverrides.DocumentHandling == ADFHandling.StackingImproved)
				{
					i.Selected = true;
					m_groups.Highlight = m_groups.Entries.Count;
				}
				m_groups.Entries.Add(i);

				i = new Items(m_groups);
				i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_BEST");
				i.Actual = "";
				i.ScanSetting = (long) ButtonID.DocumentHandlingBestStacking;
				i.Enabled = true;
				i.Font = m_Font;
				if(JobOverrides.DocumentHandling == ADFHandling.StackingBest)
				{
					i.Selected = true;
					m_groups.Highlight = m_groups.Entries.Count;
				}
				m_groups.Entries.Add(i);
			}
			else
			{
				i = new Items(m_groups);
				i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_FRAGILE");
				i.Actual = "";
				i.ScanSetting = (long) ButtonID.DocumentHandlingFragile;
				i.Enabled = true;
				i.Font = m_Font;
				if(JobOverrides.DocumentHandling == ADFHandling.Fragile)
				{
					i.Selected = true;
					// Highlight is a row position here. Fragile, Thick and Thin are listed first,
					// second and third, so they use the ButtonID values 0, 1 and 2 instead of
					// their own.
					m_groups.Highlight = (int) ButtonID.DocumentHandlingNormal;
				}
				m_groups.Entries.Add(i);

				i = new Items(m_groups);
				i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_THICK");
				i.Actual = "";
				i.ScanSetting = (long) ButtonID.DocumentHandlingThick;
				i.Enabled = true;
				i.Font = m_Font;
				if(JobOverrides.DocumentHandling == ADFHandling.Thick)
				{
					i.Selected = true;
					m_groups.Highlight = (int) ButtonID.DocumentHandlingImprovedStacking;					
				}
				m_groups.Entries.Add(i);

				i = new Items(m_groups);
				i.Description = ResourceString.LoadStr("DOCUMENT_HANDLING_THIN");
				i.Actual = "";
				i.ScanSetting = (long) ButtonID.DocumentHandlingThin;
				i.Enabled = true;
				i.Font = m_Font;
				if(JobOverrides.DocumentHandling == ADFHandling.Thin)
				{
					i.Selected = true;
					m_groups.Highlight = (int) ButtonID.DocumentHandlingBestStacking;
				}
				m_groups.Entries.Add(i);

			}

		}
	}
}
