/*
 * Keeps a list of entries, newest first, and paints the visible page into a bitmap shown by a
 * picture box. Event mode draws a three-column table of time, code and description; info mode
 * draws each entry as a heading line over a value line, split at the first colon. The mode is
 * fixed in the constructor, and entries arrive through AddEvent or AddInfo. After Log_Load builds
 * the picture boxes and arrow buttons, each add or arrow press redraws the page and then repaints
 * the scroll indicator. DrawList, ComputeLinesAndPages, GetListStartIndex and SetScrollIndicator
 * share the paging fields and the per-entry line counts, so the indicator must be painted
 * after a draw. The closing handler disposes every control and bitmap, and the next load rebuilds
 * them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	public class Log : GardeRia
	{
		/// <summary>
		/// One list row; in info mode only description is set. lines holds the wrapped line count
		/// of description from the last ComputeLinesAndPages.
		/// </summary>
		public struct LOGENTRY
		{
			public string time;
			public string code;
			public string description;
			public int lines;
		}
		/// <summary>
		/// Raised only in info mode, with Utils.Button.CloseInfo, when Cancel closes the panel.
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;

		Control m_controlParent;
		PictureBox m_pictureboxBack;
		PictureBox m_pictureboxList;
		PictureBox m_scrollIndicator;
		PictureBox m_Background;
		/// <summary>
		/// Entries as boxed LOGENTRY values, with the newest at index 0.
		/// </summary>
		ArrayList m_arrayList;
		Label m_label;
		Buttons m_buttonUp;
		Buttons m_buttonDown;
		string m_strResource;
		/// <summary>
		/// In left-to-right mode this is the x where description text starts. In right-to-left mode
		/// it is the right edge of a description rectangle that starts at x 0.
		/// </summary>
		float m_listIndentRight;
		/// <summary>
		/// X of the code column in the event table, or of the value line in info mode.
		/// </summary>
		float m_listIndentLeft;
		/// <summary>
		/// Height of one text line in pixels, set by the most recent DrawList or DrawInfo.
		/// </summary>
		float m_textHeight;
		/// <summary>
		/// Index in m_arrayList of the first entry on the visible page.
		/// </summary>
		int m_startTextIndex;
		int m_endTextIndex;
		/// <summary>
		/// Rows per page: text lines below the headings in event mode, or whole entries in info
		/// mode.
		/// </summary>
		int m_maxDisplayLines;
		bool m_isInfo;
		/// <summary>
		/// Totals from ComputeLinesAndPages, used for paging and for sizing the scroll thumb.
		/// </summary>
		int m_numTotalLines;
		int m_nNumPages;
		/// <summary>
		/// Zero-based page shown. In event mode it decides m_startTextIndex through
		/// GetListStartIndex; in info mode SetScrollIndicator derives it from m_startTextIndex.
		/// </summary>
		int m_nCurrentPage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only stores state and sets the title. The controls are built later in Log_Load, so
		/// entries added before loading only fill the list.
		/// </summary>
		public Log(Control a_controlParent, int a_iOffset, bool a_isInfo)
		{
			if (a_isInfo)
			{
				SetTitle(ResourceString.LoadStr("INFORMATION"));			
			}
			else
			{
				SetTitle(ResourceString.LoadStr("OPERATOR_LOG"));			
			}
			m_controlParent = a_controlParent;
			m_isInfo = a_isInfo;
		    m_arrayList = new ArrayList();
		}
		
		public void AddEvent(string a_date, string a_time, int a_eventCode, string a_description)
		{
			// Ignored in info mode. The new event goes in at index 0, and if the display already
			// exists it jumps back to the first page.
			if(!m_isInfo)
			{
				LOGENTRY a = new LOGENTRY();
				a.time = a_time;
				a.code = a_eventCode.ToString();
				a.description = a_description;
				// Trims before inserting. With 301 entries, index 300 is dropped and the new one
				// is added, so the list never holds more than 301.
				if(300<m_arrayList.Count)
				{
					m_arrayList.RemoveAt(300);
				}
				m_arrayList.Insert(0, a);
				// Before Log_Load the list box is null, so only the data changes here; the load
				// handler draws it later.
				if(null != m_pictureboxList)
				{
					m_startTextIndex=0;
					m_nCurrentPage =0;
					DrawList();
					SetScrollIndicator();
				}
			}
		}

		/// <summary>
		/// Rebuilds the button area so its captions follow the new language, rewires the handler
		/// for this mode, and retitles the form and, while visible, the count area. Only the event
		/// list is redrawn; the info bitmap stays as it is until its next draw.
		/// </summary>
		public void LanguageChange()
		{
			if (null != m_buttonarea)
			{
				if (m_isInfo)
				{
					// The handler removed must be the same one that was added for this mode, or
					// the delegate stays attached to the disposed area.
					m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickInfo);
				}
				else
				{
					m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
				}
				m_buttonarea.Dispose();
				m_buttonarea = null;
			}
			// The same 43 is subtracted from the panel height in Log_Load.
			m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.Diagnostics, 43);
			if (m_isInfo)
			{
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickInfo);
				SetTitle(ResourceString.LoadStr("INFORMATION"));
				if (Visible)
				{
					CountArea.SetTitle(ResourceString.LoadStr("INFORMATION"));
				}
			}
			else
			{
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
				SetTitle(ResourceString.LoadStr("OPERATOR_LOG"));
				if (Visible)
				{
					CountArea.SetTitle(ResourceString.LoadStr("OPERATOR_LOG"));
				}
				// m_Background is set only by Log_Load, so this skips drawing before the controls
				// exist.
				if (null != m_Background)
				{
					DrawList();
				}
			}
		}
		public void AddInfo(string a_description)
		{
			// Info-mode counterpart of AddEvent, with the same trimming and newest-first order. It
			// returns to the first entry but leaves the scroll indicator unchanged.
			if(m_isInfo)
			{
				LOGENTRY a = new LOGENTRY();
				a.description = a_description;
				if(300<m_arrayList.Count)
				{
					m_arrayList.RemoveAt(300);
				}
				m_arrayList.Insert(0, a);
				if(null != m_pictureboxList)
				{
					m_startTextIndex=0;
					DrawInfo();
				}
			}
		}

		/// <summary>
		/// Empties the list. In event mode it then adds one entry with code 0, an empty time and
		/// the localized clear message, which AddEvent draws. DrawList then runs in both modes.
		/// </summary>
		public void ClearListView()
		{
			DateTime d=DateTime.Now;
			string date="";
			string format="hh:mm:ss";
			string ptime = "";

			d.ToString(format);
			string description =  ResourceString.LoadStr("MESSAGE_LOG_CLEAR");
			m_arrayList.Clear();
			if (!m_isInfo)
			{
				AddEvent(date, ptime, 0, description);
			}
			// As in AddEvent: before Log_Load the list box is null, so only the data changes.
			if(null != m_pictureboxList)
			{
				DrawList();
			}
		}
		#region Event Handlers
		// Form event handler
		private void Log_Load(System.Object a_objectSender, System.EventArgs a_eventargs)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);

			// Info mode swaps the OnClickButton subscription for OnClickInfo, so Cancel also
			// raises ClickEvent.
			if (m_isInfo)
			{
				m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickInfo);
			}

			// The panel is 320 pixels wide and 240 pixels high, less the count area and 43 pixels
			// for the button area.
			if(null == m_Background)
			{
				m_Background = new PictureBox();
				m_Background.Location = new Point(0,0);
				m_Background.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
				m_Background.Width = 320;
				m_Background.Height = 240 - CountArea.CountAreaHeight()-43;
				m_Background.Image = new Bitmap(m_Background.Width , m_Background.Height);
				using (Graphics g = Graphics.FromImage(m_Background.Image))
				{
					using (SolidBrush b = new SolidBrush(Color.Red))
					{
						g.FillRectangle(b, m_Background.Bounds);
					}
				}
				Utils.UseParent(ref m_Background, (Control)this);
			}


			// Prefix for the image resources loaded below, for example FrameLog.UpUp.png.
			m_strResource = "FrameLog.";
			// Parent of the list, the arrows and the scroll indicator, so their coordinates below
			// are relative to it.
			if (null == m_pictureboxBack)
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Width = this.ClientRectangle.Width;
				m_pictureboxBack.Height = 197 - (CountArea.CountAreaHeight() - 1);
				m_pictureboxBack.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
				m_pictureboxBack.Image = new Bitmap(m_pictureboxBack.Width , m_pictureboxBack.Height);
				using (Graphics g = Graphics.FromImage(m_pictureboxBack.Image))
				{
					g.FillRectangle(new SolidBrush(Utils.colorMESSAGE_AREA_BACKGROUND), m_pictureboxBack.Bounds);
				}
				Utils.UseParent(ref m_pictureboxBack, (Control)this);
			}

			string strUp = m_strResource+"UpUp.png";
			string strUpPressed = m_strResource+"UpDown.png";
			// The bitmap is loaded only to read its size for placing the button. The up arrow sits
			// at the top-right corner, or at the top-left in right-to-left mode.
			using (Bitmap bm = Utils.GetGraphic(strUp))
			{
				if (null == m_buttonUp)
				{
					m_buttonUp = new Buttons(m_pictureboxBack, strUp, strUpPressed,
						Settings.RightToLeftTextMode ? 0 : m_pictureboxBack.Width - bm.Width - 1
						, 0);
					m_buttonUp.Click += new Buttons.EventHandler(OnScrollClick);
					m_buttonUp.SetKeyEvent(m_controlParent, Utils.Button.Up, false);
				}
			}
			{
				string strDown = m_strResource+"DownUp.png";
				string strDownPressed = m_strResource+"DownDown.png";
				using (Bitmap bm = Utils.GetGraphic(strDown))
				{
					if (null == m_buttonDown)
					{
						// The down arrow goes in the same column, aligned to the bottom of the
						// backing panel.
						m_buttonDown = new Buttons(m_pictureboxBack, strDown, strDownPressed,
							Settings.RightToLeftTextMode? 0 :m_pictureboxBack.Width - bm.Width - 1, m_pictureboxBack.Height - bm.Height);
						m_buttonDown.Click += new Buttons.EventHandler(OnScrollClick);
						m_buttonDown.SetKeyEvent(m_controlParent, Utils.Button.Down, false);
					}

				}

				// The list fills the space beside the arrow column, leaving a 5-pixel gap.
				// ComputeLinesAndPages later widens it to the full width when everything fits on
				// one page.
				if (null == m_pictureboxList)
				{
					m_pictureboxList = new PictureBox();
					if (!Settings.RightToLeftTextMode)
					{
						m_pictureboxList.Left = 0;
						m_pictureboxList.Top = 0;
						m_pictureboxList.Height = m_pictureboxBack.Height;
						m_pictureboxList.Width = m_buttonUp.Location.X - 5;
					}
					else
					{
						m_pictureboxList.Left = m_buttonUp.Location.X + m_buttonUp.Width + 5;
						m_pictureboxList.Top = 0;
						m_pictureboxList.Height = m_pictureboxBack.Height;
						m_pictureboxList.Width = m_pictureboxBack.Width - m_buttonUp.Width - 5;
					}
					m_pictureboxList.BackColor = Utils.color_GCG_LT_GRAY;
					Utils.UseParent(ref m_pictureboxList, m_pictureboxBack);
					// All drawing goes into this bitmap; DrawList and DrawInfo paint it and then
					// invalidate the box.
					m_pictureboxList.Image = new Bitmap(m_pictureboxList.Width, m_pictureboxList.Height);
				}

				using (Bitmap bm = Utils.GetGraphic(m_strResource + "FrameTop.png"))
				{
					// A new indicator is made on every load. It is 6 pixels wide and runs from the
					// top of the up arrow to the bottom of the down arrow, right of the list, or
					// right of the arrows in right-to-left mode.
					m_scrollIndicator = new PictureBox();
					m_scrollIndicator.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
					if (!Settings.RightToLeftTextMode)
					{
						m_scrollIndicator.Bounds = new Rectangle(
							m_pictureboxList.Right,
							0,
							6,
							m_buttonDown.Location.Y + m_buttonDown.Height - m_buttonUp.Location.Y);
				}
					else	//RightToLeft
					{
						m_scrollIndicator.Bounds = new Rectangle(
							m_buttonUp.Location.X + m_buttonUp.Width ,
							0,
							6,
							m_buttonDown.Location.Y + m_buttonDown.Height - m_buttonUp.Location.Y);
					}
					Utils.UseParent(ref m_scrollIndicator, m_pictureboxBack);
				}

				// Closing in info mode sets the list to null, so it is recreated here before
				// drawing.
				if (null == m_arrayList)
				{
					m_arrayList = new ArrayList(300);
				}

				if (m_isInfo)
				{
					DrawInfo();
				}
				else
				{
					// The first draw places the columns that the second one's line counts wrap to.
					DrawList();
					DrawList();
				}
				// Must run after the draw, because it reads the page counts and m_maxDisplayLines
				// that the draw computes.
				SetScrollIndicator();
			}
		}
		///<summary>  
		///Closing handler to clean up the background image files to prevent memory leaks.
		///</summary>
		private void Log_Closing(object sender, CancelEventArgs e)
		{
			//We always need this
			GardeRia_Closing(sender,e);

			// Each control is disposed together with its bitmap and its field set to null, so the
			// next Log_Load sees null and builds it again.
			if (null != m_pictureboxBack)
			{
				if (null != m_pictureboxBack.Image)
				{
					m_pictureboxBack.Image.Dispose();
					m_pictureboxBack.Image = null;
				}
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;
			}
			if (null != m_buttonarea)
			{
				if (m_isInfo)
				{
					m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickInfo);
				}
				else
				{
					m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
				}
				m_buttonarea.Dispose();
				m_buttonarea = null;
			}

			if (null != m_label)
			{
				m_label.Dispose();
				m_label = null;
			}
			if (null != m_pictureboxList)
			{
				if (null != m_pictureboxList.Image)
				{
					m_pictureboxList.Image.Dispose();
					m_pictureboxList.Image = null;
				}
				m_pictureboxList.Dispose();
				m_pictureboxList = null;
			}
			if (null != m_buttonUp)
			{
				m_buttonUp.Click -= new Buttons.EventHandler(OnScrollClick);
				m_buttonUp.Dispose();
				m_buttonUp = null;
			}
			if (null != m_buttonDown)
			{
				m_buttonDown.Click -= new Buttons.EventHandler(OnScrollClick);
				m_buttonDown.Dispose();
				m_buttonDown = null;
			}
			if (null != m_scrollIndicator)
			{
				if (null != m_scrollIndicator.Image)
				{
					m_scrollIndicator.Image.Dispose();
					m_scrollIndicator.Image = null;
				}
				m_scrollIndicator.Dispose();
				m_scrollIndicator = null;
			}
			if (null != m_Background)
			{
				if (null != m_Background.Image)
				{
					m_Background.Image.Dispose();
					m_Background.Image = null;
				}
				m_Background.Dispose();
				m_Background = null;
			}
			// Only the info list is dropped on close. The event log keeps its entries for the next
			// time the panel opens.
			if (m_isInfo && null != m_arrayList)
			{
				m_arrayList.Clear();
				m_arrayList = null;
			}
		
		}
		#endregion
		#region override OnPaint()
		// Override Onpaint so no bit blit happens
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Do NOT call base.OnPaintBackground!
		}
		#endregion
		// need to find index that has the start of the page.
		private int GetListStartIndex(System.Drawing.Graphics gx, Font a_font)
		{
			// Walks the entries from the start, adding each entry's wrapped line count: full text
			// height divided by one-line height. A page is counted each time the sum reaches or
			// passes m_maxDisplayLines. Returns the index of the first entry on page
			// m_nCurrentPage, or 0 if that page is never reached.
			LOGENTRY a;
			SizeF size;
			int iLine = 0;
			int iCurrentPage = 0;

			if(0 == m_nCurrentPage)
			{
				return 0;
			}

			for(int i = 0; i<m_arrayList.Count; i++)
			{
				a = (LOGENTRY)(m_arrayList[i]);
				size = gx.MeasureString(a.description, a_font);
				// Wrap width is the list's right edge minus the description indent and 7 pixels.
				// For example, a 40-pixel wrapped height over a 13-pixel line gives 3 lines.
				iLine += Utils.GetTextHeight(a.description,
					new Rectangle(0, 0, (int)(m_pictureboxList.Right - m_listIndentRight-7), 0), 
					a_font)/((int)size.Height); 
				// Exact fit: the page ends after entry i, so the next page starts at i+1.
				if(iLine == m_maxDisplayLines)
				{
					iLine = 0;
					iCurrentPage++;
					if(iCurrentPage == m_nCurrentPage)
					{
						return i+1;
					}
				}
				else if(iLine > m_maxDisplayLines)
				{
					// Overflow: entry i did not fit, so after i-- the value i+1 points back at it
					// as the first entry of the next page. The loop then measures that entry
					// again, counting it on the new page.
					i--;
					iLine = 0;
					iCurrentPage++;
					if(iCurrentPage == m_nCurrentPage)
					{
						return i+1;	
					}
				}
			}
			//default;
			return 0;
		}

		// determines number of lines and pages based on screen size.
		private void ComputeLinesAndPages()
		{
			// Starts at one page and adds a page whenever the next entry would pass
			// m_maxDisplayLines times the page count. For example, with 10 lines per page and
			// entries of 4, 4 and 3 lines, the third entry would reach 11 and starts page 2.
			m_numTotalLines = 0;
			m_nNumPages = 1;
			SizeF size;

			LOGENTRY a;

			// Compute the total number of lines
			using (Control testControl = new Control())
			using (Font testFont = Utils.CreateFont(10))
			using (Graphics g = testControl.CreateGraphics())
			{
				// Measures with a temporary control and a size-10 font, the same size DrawList
				// draws with.
				for(int i = 0; i<m_arrayList.Count; i++)
				{
					a = (LOGENTRY)(m_arrayList[i]);
					// Each entry is measured again on every count, since the wrap width follows the
					// columns and the arrows, which the first draw only then places.
					{			
						size = g.MeasureString(a.description, testFont);
						if (!Settings.RightToLeftTextMode)
						{
							a.lines = Utils.GetTextHeight(a.description,
								new Rectangle(0, 0, (int)(m_pictureboxList.Right - m_listIndentRight - 7), 0), 
								testFont)/((int)size.Height); 
						}
						else
						{
							// Right-to-left text wraps to a width of m_listIndentRight, the same
							// rectangle DrawList uses in that mode.
							a.lines = Utils.GetTextHeight(a.description,
								new Rectangle(0, 0, (int)(m_listIndentRight), 0), 
								testFont)/((int)size.Height); 
						}
						// LOGENTRY is a value type, so the updated copy must be stored back into
						// the list.
						m_arrayList[i]=a;
					}
					if(m_numTotalLines+a.lines>m_maxDisplayLines*m_nNumPages)
					{
						// An entry that does not fit starts the next page, as GetListStartIndex
						// and DrawList page it.
						m_numTotalLines = m_maxDisplayLines*m_nNumPages;
						m_nNumPages++;
					}
					m_numTotalLines += a.lines;
				}
			}
			
			// With one page, the arrows and indicator are hidden and the list takes the whole
			// width. The bitmap is reallocated when its width no longer matches the box.
			if(1==m_nNumPages)
			{
				m_buttonUp.Visible = false;
				m_buttonDown.Visible = false;
				m_scrollIndicator.Visible = false;
				m_pictureboxList.Left = 0;
				m_pictureboxList.Width = this.ClientRectangle.Width;
				// check and re-allocate picturebox image
				if(m_pictureboxList.Image.Width!=m_pictureboxList.Width)
				{
					m_pictureboxList.Image.Dispose();
					m_pictureboxList.Image = new Bitmap(m_pictureboxList.Width , m_pictureboxList.Height);
				}
			}
			else
			{
				// With several pages, the arrows and indicator are shown and the list is narrowed
				// by the arrow width plus 5 pixels. In right-to-left mode it also moves right of
				// the arrows.
				m_buttonUp.Visible = true;
				m_buttonDown.Visible=true;
				m_scrollIndicator.Visible = true;
				if (!Settings.RightToLeftTextMode)
				{
					m_pictureboxList.Left = 0;
				}
				else
				{
					m_pictureboxList.Left = m_buttonUp.Width + 5;
				}
				m_pictureboxList.Width = this.ClientRectangle.Width - m_buttonUp.Width - 5;
				if(m_pictureboxList.Image.Width!=m_pictureboxList.Width)
				{
					m_pictureboxList.Image.Dispose();
					m_pictureboxList.Image = new Bitmap(m_pictureboxList.Width , m_pictureboxList.Height);
				}
			}
		}
				
		// draws the list of alarms. 
		private void DrawList()
		{
			bool rightToLeft = Settings.RightToLeftTextMode;

			float left = (rightToLeft) 
				? m_pictureboxList.Left + m_pictureboxList.Width - 1 : 0;
			float top = 0;
			SizeF offset;
			SizeF titleSize;

			string space = "  ";

			using (Graphics g= Graphics.FromImage(m_pictureboxList.Image))
			using (Font font = Utils.CreateFont(10))
			{
				// The height of one line sets the rows per page, with one row kept for the
				// headings. For example, a 197-pixel box with 13-pixel lines gives 15 - 1 = 14.
				offset = g.MeasureString(("12:00:00"+space), font);
				m_maxDisplayLines = m_pictureboxList.Height / (int)(offset.Height) - 1;
				ComputeLinesAndPages();
			}

			// A new Graphics is opened because ComputeLinesAndPages may have replaced the bitmap.
			using (Graphics g = Graphics.FromImage(m_pictureboxList.Image))
			using (Font font = Utils.CreateFont(10))
			using (SolidBrush staticTextBrush = new SolidBrush(Utils.staticTextColor))
			using (SolidBrush variableTextBrush = new SolidBrush(Utils.variableTextColor))
			// GDI+ leaves trailing spaces out of a measurement unless asked; the column widths
			// below count the two spaces.
			using (StringFormat withSpaces = new StringFormat(StringFormatFlags.MeasureTrailingSpaces))
			{
				// clear the picturebox background
				g.FillRectangle(new SolidBrush(Utils.color_GCG_LT_GRAY),
					0, 0, m_pictureboxList.Width, m_pictureboxList.Height);
				
				// The time column is as wide as the wider of a sample time and the localized TIME
				// heading, each followed by two spaces.
				offset = g.MeasureString(("12:00:00"+space), font, PointF.Empty, withSpaces);
				titleSize = g.MeasureString((ResourceString.LoadStr("TIME")+space), 
					font, PointF.Empty, withSpaces);
				// In right-to-left mode the headings are right aligned and the columns advance
				// leftward.
				if (rightToLeft)
				{
					SizeF s = g.MeasureString(ResourceString.LoadStr("TIME"), font);
					left = m_pictureboxList.Width - (int)(s.Width) - 2;
				}
				g.DrawString(ResourceString.LoadStr("TIME"), 
					font, staticTextBrush, left, top);
				m_textHeight = offset.Height;

				if(offset.Width > titleSize.Width)
				{
					if (!rightToLeft)
					{
						left += offset.Width;
					}
					else
					{
						left -= offset.Width;
					}
				}
				else
				{
					if (!rightToLeft)
					{
						left += titleSize.Width;
					}
					else
					{
						left -= titleSize.Width;
					}
				}
				// Data rows draw their codes at this x.
				m_listIndentLeft = left;
				offset = g.MeasureString((ResourceString.LoadStr("CODE")+space), 
					font, PointF.Empty, withSpaces);
				// The code column is as wide as the wider of the CODE heading and four X
				// characters.
				titleSize = g.MeasureString(("XXXX"+space), font, PointF.Empty, withSpaces);
				
				g.DrawString(ResourceString.LoadStr("CODE"), font, 
					staticTextBrush, left, top);
				if(offset.Width > titleSize.Width)
				{
					if (!rightToLeft)
					{
						left += offset.Width;
					}
				}
				else
				{
					if (!rightToLeft)
					{
						left += titleSize.Width;
					}
				}
				// In left-to-right mode the description column starts after the code column, and
				// m_listIndentRight records that x for the rows below. In right-to-left mode the
				// heading is moved left by its own width.
				if (rightToLeft)
				{
					offset = g.MeasureString(ResourceString.LoadStr(
						"EVENT_DESCRIPTION") + space, font, PointF.Empty, withSpaces);
					left -= offset.Width;
					offset = g.MeasureString(space, font, PointF.Empty, withSpaces);
					m_listIndentRight -= offset.Width;
				}
				else
				{
					m_listIndentRight = left;
				}
				g.DrawString(
					ResourceString.LoadStr("EVENT_DESCRIPTION"), 
					font, staticTextBrush, left, top);
				top += m_textHeight;
				
				// Only the event log pages by line count. Its start index is recomputed from
				// m_nCurrentPage on every draw, so the page number decides what is shown.
				if(!m_isInfo)
				{
					m_startTextIndex=GetListStartIndex(g, font);
				}
				SystemManager.Trace("DrawList : Total Lines "+m_numTotalLines+" Current Page" +m_nCurrentPage+"m_startTextIndex"+m_startTextIndex);
				// have to put another limit here to fit the height of the picturebox. 
				// all entries cannot fit in the picturebox
				int i = m_startTextIndex;
				LOGENTRY a;
				
				SizeF size;
				int iLine = 0;
				// Draws entries until the next line would pass the bottom of the box or the list
				// runs out.
				for (; (m_pictureboxList.Height > top + m_textHeight) 
						&& (i < m_arrayList.Count); i++)
				{
					a = (LOGENTRY)(m_arrayList[i]);
					size = g.MeasureString(a.description, font);
					// The wrapped line count is measured again for each entry rather than read
					// from the lines field.
					if (!rightToLeft)
					{
						iLine = Utils.GetTextHeight(a.description,
							new Rectangle(0, 0, (int)(m_pictureboxList.Right - 
								m_listIndentRight-6), 0), 
							font)/((int)size.Height); 
					}
					else
					{
						iLine = Utils.GetTextHeight(a.description,
							new Rectangle(0, 0, (int)m_listIndentRight, 0), 
							font)/((int)size.Height); 
					}
					// An entry that would run past the bottom is not drawn; i steps back so it
					// names the last entry drawn.
					if((top+iLine*m_textHeight) > m_pictureboxList.Height)
					{
						i--;
						break;
					}
					
					// left justify the data(TIME, CODE, DESCRIPTION)
					if (!rightToLeft)
					{
						g.DrawString(a.time, font, 
							variableTextBrush, 0, top);
					}
					else
					{
						SizeF s = g.MeasureString(a.time, font);
						g.DrawString(a.time, font, 
							variableTextBrush, m_pictureboxList.Width - 
							s.Width - 2, top);
					}
					g.DrawString(a.code, font, variableTextBrush,
						m_listIndentLeft, top);
					
					// A multi-line description with no space, or with a first word wider than the
					// column, cannot be word-wrapped, so it is split by hand below.
					if(iLine > 1)
					{
						int space_pos = a.description.IndexOf(" ");
						SizeF s_width = new SizeF(0,0);
						if(-1 != space_pos)
						{
							s_width = g.MeasureString(
								a.description.Substring(0,space_pos), font);
						}
						if (-1 == space_pos 
							|| s_width.Width>m_pictureboxList.Right
							-m_listIndentRight)
						{
							// calculate the index of string per line
							int temp = (int)(size.Width/a.description.Length);
							int iRange = (int)((m_pictureboxList.Right-m_listIndentRight)/temp);
							string strDesc = a.description;
							int prespace = 0;
							string sliceString = "";
							// Each pass trims its slice until it fits the column less 5 pixels,
							// then inserts a space at the cut so DrawString can wrap there. The
							// next slice starts after that space.
							for(int j = 0; j<iLine; j++)
							{
								try
								{
									if(prespace < strDesc.Length)
									{
										if(iRange+prespace<strDesc.Length)
											sliceString = strDesc.Substring(prespace, iRange-prespace);
										else
											sliceString = strDesc.Substring(prespace, strDesc.Length-prespace);
										SizeF tmpsizeF = g.MeasureString(sliceString, font);
										while((m_pictureboxList.Right-5)<= tmpsizeF.Width+m_listIndentRight)
										{
											sliceString = strDesc.Substring(prespace, (--iRange)-prespace);
											tmpsizeF = g.MeasureString(sliceString, font);
										}
										// Insert or Substring throw when an index passes the end
										// of the string; the message is traced and the loop goes
										// on.
										try
										{
											strDesc = strDesc.Insert(iRange, " ");
										}
										catch (System.Exception e)
										{
											SystemManager.Trace(e.Message);
										}

										prespace = iRange+1;
										iRange = prespace+(int)((m_pictureboxList.Right-m_listIndentRight)/temp);
									}
								}
								catch(System.Exception e)
								{
									SystemManager.Trace(e.Message);
								}
							}
							// The rewritten string is drawn into a rectangle iLine rows high,
							// which wraps at the inserted spaces.
							g.DrawString(strDesc, font, 
								variableTextBrush, new RectangleF(
								m_listIndentRight, top, 
								m_pictureboxList.Right - 
								m_listIndentRight, iLine*m_textHeight));
							top += iLine*m_textHeight;
						}
						else 
						{
							if (!rightToLeft)
							{
								g.DrawString(a.description, font, 
									variableTextBrush, new RectangleF(
									m_listIndentRight, top, 
									m_pictureboxList.Right - 
									m_listIndentRight-6, iLine*m_textHeight));
							}
							else
							{
								// Right-to-left text is drawn with Win32 DrawText on the Graphics'
								// device context, right aligned with word breaks, in a rectangle
								// from x 0 to m_listIndentRight.
								Utils.RECT rc = new Utils.RECT(
									0,
									(int)top,
									(int)m_listIndentRight,
									(int)top + (int)(iLine * m_textHeight)
									);
								// GetHdc locks the Graphics until ReleaseHdc, so no Graphics
								// drawing may happen between the two calls.
								IntPtr dc = g.GetHdc();
								IntPtr hdc = Utils.GetDC(dc);
								IntPtr hFont = font.ToHfont();
								Utils.SelectObject(dc, hFont);

								Utils.DrawText(dc, a.description,
									a.description.Length, 
									ref rc, Utils.DT_RIGHT | Utils.DT_WORDBREAK);

								Utils.ReleaseDC(IntPtr.Zero, hdc);
								g.ReleaseHdc(dc);
								Utils.DeleteObject(hFont);
							}

							top += iLine*m_textHeight;
						}
					}
					else
					{
						// Single-line entries are drawn at the description indent with no
						// rectangle.
						if (!rightToLeft)
						{
							g.DrawString(a.description, font, 
								variableTextBrush, m_listIndentRight, top);
						}
						else
						{
							Utils.RECT rc = new Utils.RECT(
								0,
								(int)top,
								(int)m_listIndentRight,
								(int)top + (int)(m_textHeight)
								);
							IntPtr dc = g.GetHdc();
							IntPtr hdc = Utils.GetDC(dc);
							IntPtr hFont = font.ToHfont();
							Utils.SelectObject(dc, hFont);

							Utils.DrawText(dc, a.description,
								a.description.Length, 
								ref rc, Utils.DT_RIGHT | Utils.DT_WORDBREAK);

							Utils.ReleaseDC(IntPtr.Zero, hdc);
							g.ReleaseHdc(dc);
							Utils.DeleteObject(hFont);
						}
						top += iLine*m_textHeight;
					}
				}
				m_endTextIndex=i;
			}
			// The box shows the bitmap, so it is invalidated to repaint. The list and the button
			// area are then raised above the other controls.
			m_pictureboxList.Invalidate();

			m_pictureboxList.BringToFront();
			m_buttonarea.BringToFront();
		}
		// draws info list.
		private void DrawInfo()
		{
			// Each entry takes a heading line in the static color and a value line in the variable
			// color, plus half a line of gap: 2.5 line heights in all.
			float top = 0;
			SizeF size;

			string str1 = null;
			string str2 = null;

			LOGENTRY a;
			int x = 5;
			int i = 0;


			using (Font font = Utils.CreateFont(11))
			using (Graphics g = Graphics.FromImage(m_pictureboxList.Image))
			using (SolidBrush staticTextBrush = new SolidBrush(Utils.staticTextColor))
			using (SolidBrush variableTextBrush = new SolidBrush(Utils.variableTextColor))
			using (SolidBrush bg_brush = new SolidBrush(Utils.color_GCG_LT_GRAY))
			{
				// empty the buffer before drawing
				g.FillRectangle(bg_brush,
					0, 0, m_pictureboxList.Width, m_pictureboxList.Height);

				size = g.MeasureString("AAAA", font);
				m_textHeight = size.Height;
				m_listIndentLeft = x;
				// Entries per page are the box height less one line, divided by two line heights.
				// For example, 197 pixels with 15-pixel lines gives (197 - 15) / 15 / 2 = 12 / 2 =
				// 6.
				m_maxDisplayLines = (m_pictureboxList.Height - (int)m_textHeight) / (int)size.Height / 2;

				i =	m_startTextIndex; // location to start drawing
				// Stops at whichever comes first: the bottom of the box, the end of the list, or
				// m_maxDisplayLines entries past the start index.
				for (; (m_pictureboxList.Height > top + m_textHeight) 
						&& i < m_arrayList.Count && i < m_maxDisplayLines + m_startTextIndex; top += (float)(3*m_textHeight/2), i++)
				{
					a = (LOGENTRY)(m_arrayList[i]);
					// With no colon, IndexOf returns -1 and pos becomes 0, so the heading is empty
					// and the whole description goes on the value line.
					int pos = a.description.IndexOf(":") + 1;
					int len=a.description.Length;	
					if(-1 != pos)
					{
						str1=a.description.Substring(0, pos);
						str2=a.description.Substring(pos, len - pos);
					}
					
					// In right-to-left mode both lines are right aligned 5 pixels from the edge,
					// and a trailing colon on the heading moves to its front.
					if (Settings.RightToLeftTextMode)
					{
						size = g.MeasureString(str1, font);
						x = m_pictureboxList.Width - (int)size.Width - 5;

						if(str1.Length > 0 && str1.LastIndexOf(':') == str1.Length - 1)
						{
							str1 = str1.Remove(str1.Length - 1, 1);
							str1 = str1.Insert(0, ":");
						}
						size = g.MeasureString(str2, font);
						m_listIndentLeft = m_pictureboxList.Width - (int)size.Width - 5;
					}
					g.DrawString(str1, font, staticTextBrush, x, top);
					top += this.m_textHeight; 

					g.DrawString(str2, font, variableTextBrush, m_listIndentLeft, top);

				}
				m_endTextIndex=i;
			}
			m_pictureboxList.Invalidate();
			m_pictureboxList.BringToFront();
		}
		// sets scroll indicator
		private void SetScrollIndicator()
		{
			// The track is filled with a dark color and the thumb with the indicator color. The
			// thumb is 1.4 times the track height divided by the page count, and its top is the
			// page number times the leftover track divided by the last page index. For example, a
			// 197-pixel track with 4 pages gives a 68-pixel thumb and steps of (197 - 68) / 3 =
			// 43, so page 2 starts at 86.
			Rectangle upper, indicator, lower;
			int numberOfPages=1;
			int heightOfIndicator;
			int heightOnScrollArea;

			if(null==m_scrollIndicator)
			{
				return;
			}

			// Draws first on the control's surface, then builds a bitmap in the same colors and
			// makes it the Image, so the bars survive later repaints.
			Graphics g = m_scrollIndicator.CreateGraphics();
			if(!m_isInfo)
			{
				// An event log that fits on one page gets no bars; ComputeLinesAndPages has
				// already hidden the control.
				if(m_numTotalLines<=m_maxDisplayLines)
				{
					g.Dispose();
					return;
				}
				heightOfIndicator = (int)((float)m_scrollIndicator.Height/(float)m_nNumPages*1.4);
				heightOnScrollArea = (m_scrollIndicator.Height-heightOfIndicator)/(m_nNumPages-1);
				
				indicator  = new Rectangle(0, (heightOnScrollArea*m_nCurrentPage), m_scrollIndicator.Width, heightOfIndicator);
				upper = new Rectangle(0, 0, m_scrollIndicator.Width, indicator.Top-1);
				lower = new Rectangle(0, indicator.Bottom+1, m_scrollIndicator.Width, m_scrollIndicator.Height - indicator.Bottom);
				++numberOfPages;
			}
			else
			{
				// Info mode derives the page count and current page from entry indexes. For
				// example, 14 entries at 6 per page gives 3 pages, and a start index of 6 gives
				// page 1.
				double numberPg = Math.Ceiling((float)m_arrayList.Count/(float)m_maxDisplayLines);
				numberOfPages = Convert.ToInt32(numberPg);
				m_nCurrentPage = Convert.ToInt32(Math.Ceiling((float)m_startTextIndex/(float)m_maxDisplayLines));
				heightOfIndicator = (int)((float)m_scrollIndicator.Height/(float)numberOfPages*1.4);
				// One page has no later page to step to, so the step divides by at least 1.
				heightOnScrollArea = (m_scrollIndicator.Height-heightOfIndicator)/Math.Max(1, numberOfPages-1);
				
				indicator  = new Rectangle(0, (heightOnScrollArea*m_nCurrentPage), m_scrollIndicator.Width, heightOfIndicator);
				upper = new Rectangle(0, 0, m_scrollIndicator.Width, indicator.Top-1);
				lower = new Rectangle(0, indicator.Bottom+1, m_scrollIndicator.Width, m_scrollIndicator.Height - indicator.Bottom);
			}
			// DrawBars
			using (SolidBrush brush = new SolidBrush(Utils.colorMID_BACKGROUND_DARK))
			{
				g.FillRectangle(brush, upper);
				g.FillRectangle(brush, lower);
			}
			using (SolidBrush brush = new SolidBrush(Utils.colorScrollIndicator))
			{
				g.FillRectangle(brush, indicator);
			}
			// The current image is reused as the base when there is one, so only rows of the wrong
			// color are rewritten.
			Bitmap b;
			if(null==m_scrollIndicator.Image)
			{
				b = new Bitmap(m_scrollIndicator.Width, m_scrollIndicator.Height);
			}
			else
			{		
				b = new Bitmap(m_scrollIndicator.Image);
			}
			// Three passes repaint the rows above, inside and below the thumb, checking only the
			// first pixel of each row. A pixel access outside the bitmap throws and ends that
			// pass.
			for(int i = 0; i<heightOnScrollArea*m_nCurrentPage; i++)
			{
				try
				{
					if(b.GetPixel(0,i)!=Utils.colorMID_BACKGROUND_DARK)
					{
						for(int j = 0; j<m_scrollIndicator.Width; j++)
						{
							try{
							b.SetPixel(j,i,Utils.colorMID_BACKGROUND_DARK);
							}catch { i=heightOnScrollArea*m_nCurrentPage; break;}
						}
					}
				}
				catch { break;}
			}

			for(int i = heightOnScrollArea*m_nCurrentPage; i<heightOnScrollArea*m_nCurrentPage+heightOfIndicator; i++)
			{
				try
				{
					if(b.GetPixel(0,i)!=Utils.colorScrollIndicator)
					{
						for(int j = 0; j<m_scrollIndicator.Width; j++)
						{
							try{
								b.SetPixel(j,i,Utils.colorScrollIndicator);
							}catch { i=heightOnScrollArea*m_nCurrentPage+heightOfIndicator; break;}
						}
					}	
				}
				catch { i=heightOnScrollArea*m_nCurrentPage+heightOfIndicator; break;}
			}
			for(int i = heightOnScrollArea*m_nCurrentPage+heightOfIndicator; i<m_scrollIndicator.Height; i++)
			{
				try
				{
					if(b.GetPixel(0,i)!=Utils.colorMID_BACKGROUND_DARK)
					{
						for(int j = 0; j<m_scrollIndicator.Width; j++)
						{
							try 
							{
								b.SetPixel(j,i,Utils.colorMID_BACKGROUND_DARK);
							} catch { i=m_scrollIndicator.Height; break;}
						}
					}
				}
				catch { i=m_scrollIndicator.Height; break;}
			}

			// The old image is disposed before a clone of the new bitmap replaces it; then the
			// working bitmap and the Graphics are released.
			if (null != m_scrollIndicator.Image)
			{
				m_scrollIndicator.Image.Dispose();
				m_scrollIndicator.Image = null;
			}
			m_scrollIndicator.Image =
				(System.Drawing.Image)b.Clone();
			b.Dispose();
			b=null;
			g.Dispose();
		}
		// callback for the scrolling arrows.
		private void OnScrollClick(System.Object a_objectSender, System.EventArgs a_buttoneventargs)
		{
			// Up goes back one page and moves the start index back by m_maxDisplayLines, never
			// below 0.
			if(m_buttonUp == a_objectSender)
			{
				if(m_nCurrentPage>0)
				{
					m_nCurrentPage--;
				}

				if(0<=m_startTextIndex-m_maxDisplayLines)
				{
					m_startTextIndex -= m_maxDisplayLines;
				}
				else
				{
					m_startTextIndex = 0;
				}
			}
			else if(m_buttonDown == a_objectSender)
			{
				// Down stops at the last page. The start index moves a full page if entries remain
				// beyond it, otherwise by one while more than half a page is left. For example,
				// with 14 entries at 6 per page, start 6 becomes 12; from 12 it stays, since 14 >
				// 18 and 14 > 15 both fail.
				if(m_nCurrentPage<m_nNumPages-1)
				{
					m_nCurrentPage++;
				}

				if(m_arrayList.Count>m_startTextIndex+m_maxDisplayLines)
				{
					m_startTextIndex+=m_maxDisplayLines;
				}
				else if(m_arrayList.Count>m_startTextIndex+(m_maxDisplayLines/2))
				{
					m_startTextIndex++;
				}
			}
			// The page is redrawn only while the controls exist; the key tone plays either way.
			if(null!=m_pictureboxList)
			{
				if(m_isInfo)
				{
					DrawInfo();
				}
				else
				{
					DrawList();
				}
				SetScrollIndicator();
			}
			Settings.PlayEvent(Settings.ToneEvent.ButtonPress);		
		}
			
		/// <summary>
		/// Override for the ButtonEventHandler
		/// </summary>
		/// <param name="a_objectSender"></param>
		/// <param name="a_buttoneventargs"></param>
		protected override void OnClickButton (System.Object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// Go and Cancel both hide the panel. Other buttons, including the Select sent by
			// OnClickItem, do nothing.
			switch (a_buttoneventargs.Button)
			{
			case Utils.Button.Go:
				GardeRia_Hide();
				break;
			case Utils.Button.Cancel:
				GardeRia_Hide();
				break;
			default:
				break;
			}
		}
		private void OnClickInfo (System.Object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			switch (a_buttoneventargs.Button)
			{
			// Only Cancel is handled: listeners get CloseInfo before the panel hides.
			case Utils.Button.Cancel:
				if(null!=ClickEvent)
				{
					if(m_isInfo)
					{
						ClickEvent(this, new ButtonEventArgs(Utils.Button.CloseInfo));
					}
				}
				GardeRia_Hide();
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Default Override for virtual function OnClickItem()
		/// </summary>
		/// <param name="a_objectSender"></param>
		/// <param name="a_eventargs"></param>
		protected override void OnClickItem (System.Object a_objectSender, System.EventArgs a_eventargs)
		{
			ButtonEventArgs be;
			be=new ButtonEventArgs(Utils.Button.Select);
			OnClickButton(a_objectSender, be);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases only the designer container; the controls built in Log_Load are released by
			// the closing handler.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrameLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Log_Closing);
			this.Load += new System.EventHandler(this.Log_Load);

			this.ResumeLayout(false);

		}
		#endregion
	}
}
