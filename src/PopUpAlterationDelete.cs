/*
 * Shows each saved alteration in a ParameterFile as a tickable row and deletes the ticked ones
 * when Go is tapped. Init stores the file and builds the rows and the scroller, so it must run
 * before the form is used; the Load handler only adds the button area. Rows follow the file's
 * order, which is what lets deletion map rows to file positions. Go with nothing ticked leaves the
 * form open; any other outcome notifies ClickEvent listeners and hides it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace EvteTo
{
	/// <summary>
	/// Summary description for PopUpAlterationDelete.
	/// </summary>
	public class PopUpAlterationDelete : GardeRia
	{
		private enum ButtonID
		{
			Undefined=0
		};

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components=null;

		private ButtonEventArgs.ButtonEventHandler m_eventhandlerClickDone=null;

		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			add
			{
				m_eventhandlerClickDone+=value;
			}
			remove
			{
				m_eventhandlerClickDone-=value;
			}
		}

		ParameterFile m_alterations;

		public PopUpAlterationDelete() : base()
		{
			SetTitle(ResourceString.LoadStr("DELETE_ALTERATIONS"));
		}

		public void Init(ParameterFile a_alterations)
		{
			this.m_alterations=a_alterations;
			InitializeList();
		}

		private void PopUpAlterationDelete_Load(object sender, System.EventArgs e)
		{
			m_buttonarea=new ButtonArea(this,ButtonArea.ButtonAreaStyle.AlterationDelete,43);
			m_buttonarea.ClickEvent+=new ButtonEventArgs.ButtonEventHandler(OnClickButton);
		}

		private void PopUpAlterationDelete_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender,e);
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
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Initialize form
		/// </summary>

		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpAlterationDelete
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpAlterationList";
			this.Text = "PopUpAlterationList";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpAlterationDelete_Closing);
			this.Load += new System.EventHandler(this.PopUpAlterationDelete_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Passes false, so only the base cleanup runs and the designer container is left alone.
		/// </summary>
		~PopUpAlterationDelete()
		{
			Dispose(false);
		}

		#region On Buttons Tapped
		// Called when any of the buttons in the button area is tapped.
		protected override void OnClickButton(object a_objectSender,ButtonEventArgs a_buttoneventargs)
		{
			bool removed_alerations=false;
			if (a_buttoneventargs.Button==Utils.Button.Go)
			{
				// Remove alterations from list.
				int count=0;
				// count tracks the file position of the current row. After a removal the later
				// alterations shift down one, so count is stepped back to stay on the same
				// position. With rows A, B and C, and A and B ticked, A is removed at 0, then B,
				// now at 0, is removed at 0, leaving C.
				foreach (Items item in m_groups.Entries)
				{
					if (item.Selected) 
					{
						m_alterations.RemoveAt(count);
						count--;
						removed_alerations=true;
					}
					count++;
				}
				// Go with nothing ticked returns early, so the form stays up and no event is
				// raised.
				if (!removed_alerations)
				{
					return;
				}
			}

			// Bubble the event out one level.
			if (m_eventhandlerClickDone!=null)
				m_eventhandlerClickDone(this,a_buttoneventargs);
			GardeRia_Hide();
		}
        #endregion

		// Called when the scroll buttons are hit
		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// Tapping a row only flips its tick; nothing is removed until Go.
			Items scan = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			scan.Selected=!scan.Selected;
		}

		// Builds the list of alterations and hands it to the item scroller.
		private void InitializeList()
		{
			if (m_itemscroll!=null)
			{
				m_itemscroll.Click-=new System.EventHandler(this.OnClickItem);
				m_itemscroll.Dispose();
			}

			// The rows must exist first, because the scroller's last argument turns scrolling on
			// when there are more than three.
			CreateButtons();

			m_itemscroll=new ItemScroll(this,0,43,3,ItemScroll.ItemStyle.Settings,false,(m_groups.Entries.Count>3));
			// Called when the scroll buttons are hit
			m_itemscroll.Click+=new System.EventHandler(this.OnClickItem);

			m_groups.ItemStyle=ItemScroll.ItemStyle.DeleteList;
			m_itemscroll.SetItems(m_groups);
		}

		// This function creates a list of items from the alterations.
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
			m_groups.Title=ResourceString.LoadStr("DELETE_ALTERATIONS");
			m_groups.Entries = new ArrayList();

			// Add links to m_groups.Entries;
			Items item;

			int font_size = 10;
			// Names get a narrower width when there are more than three, the same case in which
			// scrolling is enabled.
			int menuItemSpace = m_alterations.Count > 3 ? 235 : 280;

			using (Control measureControl = new Control())
			using (System.Drawing.Graphics graphic = measureControl.CreateGraphics())
			{
				var font_measure = Utils.CreateFont(font_size);
				// font_size carries over between names and only shrinks, so it ends at the size
				// the widest name needed, and every row then uses that one font.
				for (int param = 0; param < m_alterations.Count; param++)
				{
					SizeF size = graphic.MeasureString(m_alterations[param].Name, font_measure);
					while (size.Width > menuItemSpace && font_size > 7)
					{
						font_size--;
						font_measure.Dispose();
						font_measure = Utils.CreateFont(font_size);
						size = graphic.MeasureString(m_alterations[param].Name, font_measure);
						if (font_size == 7) // Absolute minimum size, just truncate it.
							break;
					}
				}
				font_measure.Dispose();
			}
			m_Font = Utils.CreateFont(font_size);

			int selection=0;
			for (int names=0;names<m_alterations.Count;names++)
			{
				// Item numbers count up from 0 in file order.
				item=new Items(Items.ItemStyle.CheckBox,selection++,m_groups);
				item.Description = m_alterations[names].FormattedName(m_Font, menuItemSpace);
				
				// Hidden alterations show their value through GetHiddenParameterValue instead of
				// the raw value.
				if (m_alterations[names].Visible) 
					item.Actual = m_alterations[names].Value;
				else
					item.Actual = Parameter.GetHiddenParameterValue(m_alterations[names].Value);
				item.Font = m_Font;
				m_groups.Entries.Add(item);
			}
		}
	}
}
