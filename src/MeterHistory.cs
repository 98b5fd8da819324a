/*
 * Reads eight dated scan-count entries out of a meter message and draws them as a two-column Date
 * and Documents table into the bitmap behind a picture box. SetMeterData fills m_arrayList and
 * must run before the form loads, because the Load handler calls DrawHistory, which reads that
 * list. The picture box is built on first load and redrawn on every load, and right-to-left mode
 * mirrors both columns against the right edge. Any button tap, including item taps turned into
 * Select, raises ClickEvent with EnergyStar and hides the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace EvteTo
{
	public class MeterHistory : GardeRia
	{
		private System.ComponentModel.IContainer components= null;

		public event ButtonEventArgs.ButtonEventHandler ClickEvent;

		private PictureBox m_pictureboxList;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Label m_messageLabel;
		private float m_listIndentLeft;
		private float m_textHeight;
		private int m_startTextIndex;
		private int m_maxDisplayLines;

		private System.Collections.ArrayList m_arrayList;

		public struct HISTORYENTRY
		{
			public System.DateTime datetime;
			public uint scans;
		}

		public MeterHistory(Control a_controlParent,int a_iOffset) : base()
		{
			SetTitle(ResourceString.LoadStr("DOCUMENT_HISTORY"));
		}

		public void SetMeterData(byte [] a_meterdata)
		{
			if (m_arrayList!=null)
			{
				m_arrayList=null;
			}
			m_arrayList = new ArrayList();

			// Entries start 28 bytes in, and each takes four 4-byte fields: scans, year, month,
			// day. Entry k therefore starts at 28+16k, so the eighth starts at 140 and its day is
			// read at 152.
			int index = 28;

			// HISTORYENTRY is a struct, so one variable can be reused across the loop: each Add
			// boxes a copy.
			HISTORYENTRY historyentry = new HISTORYENTRY();

			for (int i=0;i<8;i++)
			{
				historyentry.scans=(uint)ExternalComm.GetMsgData(a_meterdata,index);
				// Arguments evaluate left to right, so index steps to +4, +8 and +12 for year,
				// month and day; a value outside a valid date makes the DateTime constructor
				// throw.
				historyentry.datetime=new System.DateTime(
					ExternalComm.GetMsgData(a_meterdata,index+=4),
					ExternalComm.GetMsgData(a_meterdata,index+=4),
					ExternalComm.GetMsgData(a_meterdata,index+=4));
				m_arrayList.Add(historyentry);
				index+=4;
			}
		}

		private void DrawHistory()
		{
			float leftpos=10;

			float toppos=0; // Where to start printing

			string space="  "; // space character string and tab

			SizeF stringsize;
			SizeF temp;

			using (Graphics pictureboxGraphics= Graphics.FromImage(m_pictureboxList.Image))
			using (Font font = Utils.CreateFont(11))
			using (SolidBrush blackBrush = new SolidBrush(Utils.staticTextColor))
			using (SolidBrush grayBrush = new SolidBrush(Utils.variableTextColor))
			using (SolidBrush invertible = new SolidBrush(Utils.color_GCG_LT_GRAY))
			// GDI+ leaves trailing spaces out of a measurement unless asked; the measurements
			// below of text followed by the spacer count it.
			using (StringFormat withSpaces = new StringFormat(StringFormatFlags.MeasureTrailingSpaces))
			{
				// Paint background to clear last frame
				pictureboxGraphics.FillRectangle (invertible, 0,0,m_pictureboxList.Width,m_pictureboxList.Height);

				// Measuring a date with two-digit month and day, plus the spacer, gives the date
				// column a fixed width that does not depend on the loaded entries.
				stringsize = pictureboxGraphics.MeasureString(new System.DateTime(2222,12,22).ToShortDateString()+space,font,PointF.Empty,withSpaces);
				if (Settings.RightToLeftTextMode)
				{
					temp=pictureboxGraphics.MeasureString(ResourceString.LoadStr("DATE"),font);
					// In right-to-left mode the Date header is right-aligned 10 pixels in from the
					// right edge.
					leftpos=m_pictureboxList.Width-temp.Width-leftpos;
				}
				else
				{
					leftpos=10;
					temp=pictureboxGraphics.MeasureString(ResourceString.LoadStr("DATE")+space,font,PointF.Empty,withSpaces);
				}
				pictureboxGraphics.DrawString(ResourceString.LoadStr("DATE"),font,blackBrush,leftpos,toppos);
				m_textHeight=stringsize.Height-0.25F;

				if (Settings.RightToLeftTextMode)
				{
					SizeF spaceString=pictureboxGraphics.MeasureString(space,font);
					// The count column's edge is the wider of the sample date and the Date header,
					// each with its spacer, measured in from the right margin, plus the spacer
					// measured alone (its spaces are trailing, so this adds next to nothing and
					// leaves the spacer's gap before the date).
					if (stringsize.Width>temp.Width)
					{
						leftpos=m_pictureboxList.Width-stringsize.Width-10+spaceString.Width;
					}
					else
					{
						// otherwise use size of label
						leftpos=m_pictureboxList.Width-temp.Width-10+spaceString.Width;
					}
				}
				else
					if (stringsize.Width>temp.Width)
				{
					// Left-to-right: the count column starts after the wider of the sample date
					// and the Date header.
					leftpos+=stringsize.Width;
				}
					else
				{
					// use size of label
					leftpos+=temp.Width;
				}
				// m_listIndentLeft is the count column's left edge in left-to-right mode, and its
				// right edge in right-to-left mode, where counts are drawn ending there.
				m_listIndentLeft=leftpos;

				if (Settings.RightToLeftTextMode)
				{
					stringsize=pictureboxGraphics.MeasureString(ResourceString.LoadStr("DOCUMENTS"),font);
					// Right-aligns the Documents header so it ends at the count column's edge.
					leftpos=leftpos-stringsize.Width;
				}
				else
				{
					stringsize=pictureboxGraphics.MeasureString(ResourceString.LoadStr("DOCUMENTS")+space,font,PointF.Empty,withSpaces);
				}

				temp=pictureboxGraphics.MeasureString(new System.DateTime(2222,12,22).ToShortDateString()+space,font,PointF.Empty,withSpaces);
				pictureboxGraphics.DrawString(ResourceString.LoadStr("DOCUMENTS"),font,blackBrush,leftpos,toppos);

				if (Settings.RightToLeftTextMode)
				{
					if (stringsize.Width>temp.Width)
					{
						leftpos=leftpos-stringsize.Width;
					}
					else
					{
						leftpos=leftpos-temp.Width;
					}
				}
				else
					if (stringsize.Width>temp.Width)
				{
					leftpos+=stringsize.Width;
				}
					else
				{
					leftpos+=temp.Width;
				}


				toppos+=m_textHeight;

				stringsize = pictureboxGraphics.MeasureString(1234+space,font,PointF.Empty,withSpaces);
				// Integer division; for example, a 150-pixel box with 18-pixel text gives 8 lines.
				m_maxDisplayLines=m_pictureboxList.Height/(int)stringsize.Height;

				int index=m_startTextIndex;
				// Draws from m_startTextIndex while a whole row still fits above the box bottom
				// and entries remain. For example, with 18-pixel rows and a bottom of 150, the row
				// at 126 is drawn and the one at 144 is not.
				for (;m_pictureboxList.Bottom>toppos+m_textHeight-1 && index<m_arrayList.Count;toppos+=m_textHeight)
				{
					HISTORYENTRY historyentry = (HISTORYENTRY)m_arrayList[index];
					if (!Settings.RightToLeftTextMode)
					{
						pictureboxGraphics.DrawString(historyentry.datetime.ToShortDateString(),font,grayBrush,10,toppos);
						pictureboxGraphics.DrawString(historyentry.scans.ToString(),font,grayBrush,m_listIndentLeft,toppos);
					}
					else
					{
						SizeF ssize;
						ssize=pictureboxGraphics.MeasureString(historyentry.datetime.ToShortDateString(),font);
 						pictureboxGraphics.DrawString(historyentry.datetime.ToShortDateString(),font,grayBrush,m_pictureboxList.Width-ssize.Width-10,toppos);
						ssize=pictureboxGraphics.MeasureString(historyentry.scans.ToString(),font);

						pictureboxGraphics.DrawString(historyentry.scans.ToString(),font,grayBrush,m_listIndentLeft-ssize.Width,toppos);
					}
					index++;
				}
			}
			// Drawing went into the Image bitmap, so the box must be invalidated to show it.
			m_pictureboxList.Invalidate();
			m_pictureboxList.BringToFront();
		}

		private void MeterHistory_Load(object a_objectSender, System.EventArgs a_eventargs)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);

			if (m_pictureboxList==null)
			{
				m_pictureboxList= new PictureBox();
				m_pictureboxList.Location=new Point(0,0);
				m_pictureboxList.Width=320;
				// The box fills the 320-wide panel, minus the count area and the button area.
				m_pictureboxList.Height=240-CountArea.CountAreaHeight()-43; // height of button area
				m_pictureboxList.BackColor=Utils.color_GCG_LT_GRAY;
				m_pictureboxList.Image=new Bitmap(m_pictureboxList.Width,m_pictureboxList.Height);
				Utils.UseParent(ref m_pictureboxList,this);
				m_pictureboxList.Visible=true;
			}

			DrawHistory();
		}

		private void MeterHistory_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_label!=null)
			{
				m_label.Dispose();
				m_label=null;
			}
			if (m_messageLabel!=null)
			{
				m_messageLabel.Dispose();
				m_messageLabel=null;
			}
			GardeRia_Closing(sender,e);
		}

		/// <summary>
		/// Every button, whichever it is, reports EnergyStar to listeners and then hides the form.
		/// </summary>
		protected override void OnClickButton(object a_objectSender,ButtonEventArgs a_buttoneventargs)
		{
			// Bubble the event out one level
			if (ClickEvent!=null)
				ClickEvent(this,new ButtonEventArgs(Utils.Button.EnergyStar));
			GardeRia_Hide();
		}

		// Called when the scroll buttons are hit
		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// Turn it into a select key, so we can use the button action handler
			OnClickButton(a_objectSender,new ButtonEventArgs(Utils.Button.Select));
		}

		// Called when a key is pressed in the main picture
		private void OnClick(object a_objectSender,System.EventArgs a_eventargs)
		{
		}

		/// <summary>
		/// Left empty so the form's default background erase never runs.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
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
			// MeterHistory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "MeterHistory";
			this.Text = "MeterHistory";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MeterHistory_Close);
			this.Load += new System.EventHandler(this.MeterHistory_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
