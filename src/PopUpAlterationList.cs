/*
 * Lists a job's alterations under fixed link rows and opens a child popup to add, delete or edit
 * them. InitializeList rebuilds the list from m_alterations whenever something changes. Entry 0 is
 * a New link, entry 1 is a Delete link when any alterations exist, and one row per alteration
 * follows, so alteration i sits at entry i + 2. Each child popup reports through its ClickEvent to
 * a handler here, which changes m_alterations, sets the modified flag and refreshes the list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
    public class PopUpAlterationList : GardeRia
    {
        /// <summary>
        /// The item switch reads 0 as New and 1 as Delete; every other ScanSetting is treated as an
        /// alteration row.
        /// </summary>
        private enum ButtonID : int
		{
			NewAlteration,
			DeleteAlteration,
		};
	
		/// <summary>
		/// The new and delete popups are created on first use and reused, while the edit popup is
		/// rebuilt for every edit. All three are unhooked and released when this form closes.
		/// </summary>
		private PopUpAlterationEdit m_popupalterationedit = null;
		private PopUpAlterationNew m_popupalterationnew = null;
		private PopUpAlterationDelete m_popupalterationdelete = null;

		private ParameterFile m_alterations;
		private System.ComponentModel.IContainer components;
        private bool m_blAlterationsModified = false;

		public PopUpAlterationList(ParameterFile a_alterations)
		{
			SetTitle(ResourceString.LoadStr("ALTERATIONS"));

			try
			{
				m_alterations = a_alterations;
			}
			catch
			{
				m_alterations = new ParameterFile();
			}
		}

		/// <summary>
		/// Swaps in another set of alterations and rebuilds the rows at once.
		/// </summary>
		public void SetAlterations(ParameterFile a_alterations)
		{
			m_alterations = a_alterations;
			InitializeList();
		}

		private void PopUpAlterationList_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);
			InitializeList();
		}

		/// <summary>
		/// Each child is unhooked before it is closed and disposed, so no handler here runs during
		/// its teardown; GardeRia_Closing runs last.
		/// </summary>
		private void PopUpAlterationList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			if(m_popupalterationedit != null)
			{
				m_popupalterationedit.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnEditAlteration);
				m_popupalterationedit.Close();
				m_popupalterationedit.Dispose();
				m_popupalterationedit = null;
			}
			if(m_popupalterationnew != null)
			{
				m_popupalterationnew.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewAlteration);
				m_popupalterationnew.Close();
				m_popupalterationnew.Dispose();
				m_popupalterationnew = null;
			}
			if(m_popupalterationdelete != null)
			{
				m_popupalterationdelete.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnDeleteAlterations);
				m_popupalterationdelete.Close();
				m_popupalterationdelete.Dispose();
				m_popupalterationdelete = null;
			}

			GardeRia_Closing(sender, e);
		}
	
		~PopUpAlterationList()
		{
			Dispose(false);
		}

        /// <summary>
        /// Set to true by a committed new alteration, by Go on the delete popup, and by an edit
        /// that changes a value or visibility. Nothing in this class sets it back to false.
        /// </summary>
        public bool AlterationsModified
        {
            get
            {
                return m_blAlterationsModified;
            }
        }

		protected override void OnClickButton(System.Object a_objectSender, ButtonEventArgs
			a_buttoneventargs)
		{
			Utils.Button a_button = (Utils.Button) a_buttoneventargs.Button;
		
			// Go opens the new-alteration popup; whichever button was pressed, this list is
			// then hidden.
			if(a_button == Utils.Button.Go)
			{
				TopMostForm = false;

				if(m_popupalterationnew == null)
				{
					m_popupalterationnew = new PopUpAlterationNew();
					m_popupalterationnew.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewAlteration);
				}

				m_popupalterationnew.Init();
				m_popupalterationnew.Show();
			}

			GardeRia_Hide();
		}

		/// <summary>
		/// The highlighted row picks the action. For an alteration row, the index is shifted past
		/// the two link rows, so highlighted entry 4 edits m_alterations[2].
		/// </summary>
		protected override void OnClickItem(System.Object a_objectSender, 
			System.EventArgs a_eventargs)
		{
			Items itemselected = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
		
			TopMostForm = false;
			switch((ButtonID)itemselected.ScanSetting)
			{
				case ButtonID.NewAlteration:
					if(m_popupalterationnew == null)
					{
						m_popupalterationnew = new PopUpAlterationNew();
						m_popupalterationnew.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewAlteration);
					}

					// Init is called before every Show, not only when the popup is created.
					m_popupalterationnew.Init();
					m_popupalterationnew.Show();
				break;

				case ButtonID.DeleteAlteration:
					if(m_popupalterationdelete == null)
					{
						m_popupalterationdelete = new PopUpAlterationDelete();
						m_popupalterationdelete.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnDeleteAlterations);
					}

					m_popupalterationdelete.Init(m_alterations);
					m_popupalterationdelete.Show();
				break;

				default:
					// Any previous edit popup is unhooked and disposed, so each edit gets a new
					// one initialised from the current row.
					if(m_popupalterationedit != null)
					{
						m_popupalterationedit.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnEditAlteration);
						m_popupalterationedit.Dispose();
						m_popupalterationedit = null;
					}
					
					if(m_popupalterationedit == null)
					{
						m_popupalterationedit = new PopUpAlterationEdit();
						m_popupalterationedit.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnEditAlteration);
					}

					m_popupalterationedit.Init(new Parameter(m_alterations[m_itemscroll.HighlightedIndex-2]));
					m_popupalterationedit.Show();
				break;
			}
		}

		/// <summary>
		/// Discards the old scroller and rebuilds the rows through CreateButtons. CreateButtons
		/// must run first because the new ItemScroll needs the row count: it shows three rows
		/// starting at Y 43 and scrolls only when there are more than three entries.
		/// </summary>
		private void InitializeList()
		{
			if(m_itemscroll != null)
			{
				m_itemscroll.Click-=new System.EventHandler(OnClickItem);
				m_itemscroll.Dispose();
			}

			CreateButtons();

			m_itemscroll = new ItemScroll(this, 0, 43, 3, ItemScroll.ItemStyle.Settings, false, (m_groups.Entries.Count > 3));
			m_itemscroll.Click+=new System.EventHandler(OnClickItem);
			m_groups.ItemStyle = ItemScroll.ItemStyle.EditList;
			m_itemscroll.SetItems(m_groups);
		}

		private void CreateButtons()
		{
			if(m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.None;
			m_groups.Title = ResourceString.LoadStr("ALTERATIONS");
			m_groups.Entries = new ArrayList();

			int aDefaultFontSize = 10;
			// Names get 235 px when there is more than one alteration and 280 px otherwise.
			int aTextWidth = (m_alterations.Count > 1) ? 235 : 280;
			Items itemselected;	
			
			//
			// Pre calculate the max size of the fonts
			//
            using (Control aControl = new Control())
            {
                using (Graphics g = aControl.CreateGraphics())
                {
                    Font aTestFont = Utils.CreateFont(aDefaultFontSize);

                    // Picks one font size for every row. Starting at 10 points, each name wider
                    // than the limit shrinks the size one point at a time until it fits or reaches
                    // 7, and the size never grows back. For example, if one name needs 8 points
                    // and the others fit at 10, every row uses 8. Once 7 is reached, no further
                    // names are measured.
                    for (int i = 0; i < m_alterations.Count && aDefaultFontSize > 7; i++)
                    {
                        SizeF sz = g.MeasureString(m_alterations[i].Name, aTestFont);
                        while (sz.Width > aTextWidth)
                        {
                            aDefaultFontSize--;
                            aTestFont.Dispose();
                            aTestFont = Utils.CreateFont(aDefaultFontSize);
                            sz = g.MeasureString(m_alterations[i].Name, aTestFont);
                            
                            if (aDefaultFontSize == 7)
                                break;
                        }
                    }

                    aTestFont.Dispose();
                }
            }

			m_Font = Utils.CreateFont(aDefaultFontSize);


			// The 2 below are standard links
			int index = 0;
			itemselected = new Items(Items.ItemStyle.Link, index++, m_groups);
			itemselected.Description = ResourceString.LoadStr("NEW_ALTERATION");
			itemselected.Font = m_Font;
			m_groups.Entries.Add(itemselected);
			if(m_alterations.Count > 0)
			{
				itemselected = new Items(Items.ItemStyle.Link, index++, m_groups);
				itemselected.Description = ResourceString.LoadStr("DELETE_ALTERATIONS");
				itemselected.Font = m_Font;
				m_groups.Entries.Add(itemselected);
			}			


			for(int i = 0; i < m_alterations.Count; i++)
			{
				itemselected = new Items(Items.ItemStyle.ModifyAlteration, index++, m_groups);
				itemselected.Description = m_alterations[i].FormattedName(m_Font, aTextWidth);
                // Hidden alterations show the value passed through GetHiddenParameterValue instead
                // of the raw value.
                if (m_alterations[i].Visible)
                    itemselected.Actual = m_alterations[i].Value;
                else
                    itemselected.Actual = Parameter.GetHiddenParameterValue(m_alterations[i].Value);
				itemselected.Font = m_Font;
				m_groups.Entries.Add(itemselected);
			}
		}

		private void OnNewAlteration(System.Object a_objectSender, ButtonEventArgs
			a_buttoneventargs)
		{
			Utils.Button aButton = (Utils.Button)a_buttoneventargs.Button;	
			Items itemselected;
	
			if(aButton == Utils.Button.OK)
			{
				Parameter newAlteration = m_popupalterationnew.GetNewAlteration();

				if(m_alterations.Count == 0)
				{
					//
					// First Alteration, need to add the delete link
					//					
					itemselected = new Items(m_groups);
					itemselected.Description = ResourceString.LoadStr("DELETE_ALTERATIONS");
					itemselected.Actual = "";
					itemselected.ScanSetting = 1;
					itemselected.Enabled = true;
					itemselected.PopUp = true;
					itemselected.IsSelectedEnabled = true;
					itemselected.Font = m_Font;
					m_groups.Entries.Add(itemselected);	
				}

				itemselected = new Items(m_groups);
				itemselected.Description = newAlteration.Name;
                if (newAlteration.Visible)
                    itemselected.Actual = newAlteration.Value;
                else
                    itemselected.Actual = Parameter.GetHiddenParameterValue(newAlteration.Value);
				itemselected.ScanSetting = m_groups.Entries.Count;
				itemselected.Enabled = true;
				itemselected.PopUp = false;
				itemselected.Font = m_Font;
				m_groups.Entries.Add(itemselected);	

				// The alteration is appended after the rows are built here, and InitializeList
				// then rebuilds every row from m_alterations.
				m_alterations.Add(newAlteration);
                m_blAlterationsModified = true;

				InitializeList();
			}			
		}

		private void OnDeleteAlterations(System.Object a_objectSender, ButtonEventArgs
			a_buttoneventargs)
		{
			Utils.Button aButton = (Utils.Button)a_buttoneventargs.Button;	
			Items itemselected;

			// On Go, rows from entry 2 onward are overwritten with the names and values still in
			// m_alterations. Surplus rows are cut, and the Delete link is dropped once no
			// alterations remain, before the whole list is rebuilt. For example, with 7 entries
			// and 3 alterations left, RemoveRange(5, 2) removes the last two rows. The modified
			// flag is set on any Go, even if nothing was removed.
			if(aButton == Utils.Button.Go)
			{
                m_blAlterationsModified = true;

                int index = 2;
				for(int i = 0; i < m_alterations.Count; i++)
				{
					itemselected = m_groups.Entries[index] as Items;
					if(m_alterations[i].Name != itemselected.Description)
					{
						itemselected.Description = m_alterations[i].Name;
                        if (m_alterations[i].Visible)
                            itemselected.Actual = m_alterations[i].Value;
                        else
                            itemselected.Actual = Parameter.GetHiddenParameterValue(m_alterations[i].Value);
					}
					index++;
				}

				//
				// Remove the Remaining Entries
				//
				if(m_alterations.Count < (m_groups.Entries.Count-2))
				{
					m_groups.Entries.RemoveRange(m_alterations.Count+2, (m_groups.Entries.Count-2)-m_alterations.Count);
				}

				//
				// Remove the "Delete Alterations" Link
				//
				if(m_alterations.Count == 0)
				{
					m_groups.Entries.RemoveRange(1, 1);
				}

				InitializeList();
            }
		}


		private void OnEditAlteration(System.Object a_objectSender, ButtonEventArgs
			a_buttoneventargs)
		{
			Utils.Button aButton = (Utils.Button)a_buttoneventargs.Button;	

			if(aButton == Utils.Button.OK)
			{
				// Relies on the highlighted row still being the one that opened the edit popup;
				// the same index minus the two link rows finds the alteration.
				Items itemselected = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;	
				// Nothing is written unless the value differs from the row's shown value or the
				// visibility differs from the stored one.
				if( itemselected.Actual != m_popupalterationedit.Value ||
                            m_alterations[m_itemscroll.HighlightedIndex - 2].Visible != m_popupalterationedit.AlterationIsVisible)
				{
                    m_blAlterationsModified = true;
                    if (m_popupalterationedit.AlterationIsVisible)
                        itemselected.Actual = m_popupalterationedit.Value;
                    else
                        itemselected.Actual = Parameter.GetHiddenParameterValue(m_popupalterationedit.Value);
					m_alterations[m_itemscroll.HighlightedIndex - 2].Value = m_popupalterationedit.Value;
                    m_alterations[m_itemscroll.HighlightedIndex - 2].Visible = m_popupalterationedit.AlterationIsVisible;
					// Only the scroller's items are refreshed here; the rows are not rebuilt from
					// m_alterations.
					m_itemscroll.SetItems(m_groups);
				}
			}	
		}

		/// <summary>
		/// Releases only components; the child popups are released by the Closing handler.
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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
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
			this.Name = "PopUpAlterationList";
			this.Text = "PopUpAlterationList";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpAlterationList_Closing);
			this.Load += new System.EventHandler(this.PopUpAlterationList_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
