/*
 * Draws a patch test results table into a bitmap shown by a supplied picture box, and keeps it
 * current from device messages. The constructor builds the optional tabs and calls DrawGrid.
 * DrawGrid lays out the lines and labels, records label positions in m_patchHeadY, m_patchTypeX
 * and m_patchTotalsX, then draws every value through DrawPatchData. UpdatePatchData unpacks a
 * message into m_updatedPatchData and has DrawPatchData repaint only the cells that differ from
 * m_patchData, the values last drawn. OnClickTab switches m_PatchTestPage between the two column
 * ranges and redraws the whole grid, so DrawGrid must run before any update.
 */
namespace EvteTo
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
	#region PatchTestTabbedTable Class
    /// <summary>
    /// PatchTest table UI Control.
    /// For displaying and updating the measured results.
    /// </summary>
    public class PatchTestTabbedTable : System.Windows.Forms.Control
    {
		#region Data Members

		#region Private Data Members

        /// <summary>
        /// Parent that the tab buttons are placed on, beside the picture box.
        /// </summary>
        private System.Windows.Forms.Control m_controlParent;
        private ScannerMode m_TestMode;    
        /// <summary>
        /// Supplied by the caller, yet Dispose disposes it, so this control owns it after
        /// construction.
        /// </summary>
        private System.Windows.Forms.PictureBox m_picturebox;
		/// <summary>
		/// Off-screen bitmap that all drawing goes to, sized from the picture box on the first
		/// DrawGrid call.
		/// </summary>
		private Bitmap m_bitmapPatchTable;
		/// <summary>
		/// X of each column label on the current page, indexed 0 to 5; sixteen slots are allocated
		/// but six are used.
		/// </summary>
		private float[] m_patchTypeX;
		/// <summary>
		/// Y of each measurement row's text; DrawPatchData uses it for both the cells and the
		/// totals.
		/// </summary>
		private float[] m_patchHeadY;
		/// <summary>
		/// X around which the total column values are centred.
		/// </summary>
		private float m_patchTotalsX;
		private System.Drawing.Font m_patchFont;
		private Brush m_fillBrush;
		private Brush m_patchLabelBrush;
		private Brush m_patchDataBrush;
		/// <summary>
		/// Values currently drawn, 16 per row: index row*16 holds the row total and row*16+col+1
		/// the count for column col, so row 2, column 9 is index 42. Four rows use indices 0 to 63.
		/// </summary>
		private int[] m_patchData;
		/// <summary>
		/// Buffer reused by UpdatePatchData and compared against m_patchData cell by cell.
		/// </summary>
		private int[] m_updatedPatchData;
		/// <summary>
		/// 1 shows columns 0 to 5 and 2 shows columns 9 to 14; only OnClickTab changes it.
		/// </summary>
		int m_PatchTestPage = 1;
        // PatchTest Tabs
        PictureButton m_TabButton1;
        /// <summary>
        /// Created only on BlazeII and null elsewhere, which is why Dispose checks both.
        /// </summary>
        PictureButton m_TabButton2;
        private System.ComponentModel.IContainer components;
	
	#endregion
		#endregion
		#region Method

		#region Public Methods

        /// <summary>
        /// Create the grid.
        /// </summary>
        /// <param name="a_controlParent">
        /// The parent control.
        /// </param>
        /// <param name="a_pictureBox">
        /// Picture box to draw the grid on.
        /// </param>
        /// <param name="a_scannerMode">
        /// Test mode.
        /// </param>
        public PatchTestTabbedTable(System.Windows.Forms.Control a_controlParent , 
                          PictureBox a_pictureBox ,
                          ScannerMode a_scannerMode)
        {
            InitializeComponent();
            m_controlParent = a_controlParent;
            m_picturebox = a_pictureBox;
            m_TestMode = a_scannerMode;
            // Used for every label, value and tab caption, measured on each draw and disposed in
            // Dispose.
            m_patchFont = new System.Drawing.Font(Settings.GetCurrentFont(), 10, System.Drawing.FontStyle.Bold);

			// Tabs exist only on BlazeII; DrawGrid makes the same check to reserve 30 pixels at
			// the top for them.
			if( Settings.GetBlazePlatform() == BlazePlatform.BlazeII )
			{
                m_TabButton1 = new PictureButton();
                m_TabButton1.Parent = m_controlParent;
				m_TabButton1.Font = m_patchFont; 
				// This graphic is loaded only to size the tabs. Tab 1 starts at Left+2 and tab 2
				// at Left+width+3, so they sit side by side one pixel apart.
				using (Bitmap bitmapTab = Utils.GetGraphic("General.TabUnSelectedx3.png"))
				{
					m_TabButton1.Bounds = new Rectangle( m_picturebox.Left + 2, 
						m_picturebox.Top + 8,
						bitmapTab.Width,bitmapTab.Height);
					m_TabButton1.ToggledImage = Utils.GetGraphic("General.TabSelectedx3.png"); 
					m_TabButton1.UnToggledImage= Utils.GetGraphic("General.TabUnSelectedx3.png"); 
					// Toggled at the start to match the initial m_PatchTestPage of 1.
					m_TabButton1.Toggle();
					m_TabButton1.Text = "1 - 6";
					// Both tabs share OnClickTab, which tells them apart by sender.
					m_TabButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnClickTab);
					m_TabButton1.BringToFront();

                    m_TabButton2 = new PictureButton();
                    m_TabButton2.Parent = m_controlParent;
					m_TabButton2.Font = m_patchFont;
					m_TabButton2.Bounds = new Rectangle( m_picturebox.Left + bitmapTab.Width+3, 
						m_picturebox.Top + 8,
						bitmapTab.Width,bitmapTab.Height);
				}
				m_TabButton2.ToggledImage = Utils.GetGraphic("General.TabSelectedx3.png"); 
				m_TabButton2.UnToggledImage= Utils.GetGraphic("General.TabUnSelectedx3.png"); 
				m_TabButton2.Text = "10 - 15";
				m_TabButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(OnClickTab);
				m_TabButton2.BringToFront();
			}
			// Creates the bitmap, brushes, data arrays and position tables that UpdatePatchData
			// relies on.
			DrawGrid();
        }

        /// <summary>
        /// Update display data on the grid
        /// </summary>
        /// <param name="data">
        /// XNot_PatchTest_Update_Value data.
        /// </param>
        public void UpdatePatchData(byte[] data)
        {
            // Values start at byte offset 8 and lie 4 bytes apart; 64 values fill four rows of 16.
            // Value 17, for example, is read at offset 8+17*4=76 and is row 1, column 0. Indices
            // 64 to 67 are not written.
            int index = 8;
            for (int i = 0; i < 64; i++)
            {
                m_updatedPatchData[i] = ExternalComm.GetMsgData(data,index);
    			index+=4;
            }
            // False means only cells whose value changed are redrawn; the totals are redrawn on
            // every call.
            DrawPatchData(m_updatedPatchData, false);
        }
        #endregion

		#region Protected Methods

        /// <summary>
        /// Overriden method to dispose bitmaps, fonts.
        /// </summary>
        /// <param name="disposing">
        /// Disposing or freeing of resource is initiated.
        /// </param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
				if(m_patchFont != null)
				{
					m_patchFont.Dispose();
					m_patchFont = null;
				}
				if(m_patchLabelBrush != null)
				{
					m_patchLabelBrush.Dispose();
					m_patchLabelBrush = null;
				}
				if(m_patchDataBrush != null)
				{
					m_patchDataBrush.Dispose();
					m_patchDataBrush = null;
				}
				if(m_fillBrush != null)
				{
					m_fillBrush.Dispose();
					m_fillBrush = null;
				}
				if( m_bitmapPatchTable != null)
				{
					m_bitmapPatchTable.Dispose();
					m_bitmapPatchTable = null;
				}
				// The supplied picture box is disposed here along with the bitmap it displays.
				if( m_picturebox != null)
				{
					m_picturebox.Dispose();
					m_picturebox = null;
				}
				if (m_TabButton1 != null)
				{
					// A new delegate to the same method and target compares equal, so this removes
					// the handler that was added.
					m_TabButton1.MouseDown -= new System.Windows.Forms.MouseEventHandler(OnClickTab);
					m_TabButton1.Dispose();
					m_TabButton1 = null;
				}
				if (m_TabButton2 != null)
				{
					m_TabButton2.MouseDown -= new System.Windows.Forms.MouseEventHandler(OnClickTab);
					m_TabButton2.Dispose();
					m_TabButton2 = null;
				}
				if(m_patchTypeX != null)
				{
					m_patchTypeX = null;
				}
				if(m_patchHeadY != null)
				{
					m_patchHeadY = null;
				}
				if(m_patchData != null)
				{
					m_patchData = null;
				}
				if(m_updatedPatchData != null)
				{
					m_updatedPatchData = null;
				}
            }
            base.Dispose( disposing );
        }
        #endregion

		#region Private Methods

		/// <summary>
		/// Tab Button Handler
		/// </summary>
		/// <param name="a_objectSender">
		/// the button.
		/// </param>
		/// <param name='a_eventargs'>
		/// it is expected that this parameter is for MouseEventArgs 
		/// as we are dealing with MouseDown event.
		/// </param>
		private void OnClickTab(object a_objectSender, System.EventArgs a_eventargs )
		{
			// Compared by reference; a sender that is not a PictureButton matches neither branch,
			// but the grid is still redrawn.
			if( (a_objectSender as PictureButton) == m_TabButton1 )
			{
				// Switching from page 2 toggles tab 2 and changes the page; tab 1 is not toggled
				// here.
				if( m_PatchTestPage == 2 )
				{
					m_TabButton2.Toggle();
					m_PatchTestPage = 1;
				}
				else
				{
					// Clicking the tab of the page already shown toggles that same tab and
					// repaints it, leaving the page unchanged.
					m_TabButton1.Toggle();
					m_TabButton1.Invalidate();
				}
			}
			else if( (a_objectSender as PictureButton) == m_TabButton2 )
			{
				if( m_PatchTestPage == 1 )
				{
					m_TabButton1.Toggle();
					m_PatchTestPage = 2;
				}
				else
				{
					m_TabButton2.Toggle();
					m_TabButton2.Invalidate(); 
				}
			}
			// A full redraw is needed because the labels and column positions depend on the page.
			// It uses m_patchData, which holds both ranges, so the newly shown columns get their
			// last received values at once.
			DrawGrid();
		}
        /// <summary>
        /// Draw the grid.
        /// </summary>
        private void DrawGrid()
        {
			#region DrawGrid Local Variables
			{
				Bitmap bitmapVP = null;
				Bitmap bitmapHP = null;
				// Only the first call creates the brushes and bitmap, so the bitmap keeps the
				// picture box size it had then.
				if( m_patchLabelBrush == null )
				{
					m_patchLabelBrush = new SolidBrush(Utils.colorMenu_TEXT_SEL);
					m_patchDataBrush = new SolidBrush(Utils.colorMenu_TEXT);
					m_bitmapPatchTable = new Bitmap(m_picturebox.Width,m_picturebox.Height);
				}
			#endregion
				using (Pen penLine = new Pen(Color.Black, 2))
				using ( Graphics g = Graphics.FromImage(m_bitmapPatchTable))
				{
					#region Draw lines
					string totalHeader = ResourceString.LoadStr("TOTAL");
					SizeF sizeTotal = g.MeasureString(totalHeader,m_patchFont);
					int updateY = 0;
					if( Settings.GetBlazePlatform() == BlazePlatform.BlazeII )
					{
						updateY = 30;
					}
					// Five equal rows, a header plus four measurement rows; a height of 230 on
					// BlazeII gives (230-30)/5 = 40.
					int dataHeight = (m_bitmapPatchTable.Height-updateY)/5;
					// Eight equal widths fit beside the TOTAL text. With a width of 400 and TOTAL
					// 50 pixels wide, spacing is 43, lines fall at 0, 43 ... 301 and at 399, and
					// the total column gets the remaining 98.
					int spacing = (m_bitmapPatchTable.Width - Convert.ToInt32(sizeTotal.Width))/8;
					
					Point topLeft		= new Point(0,updateY+0);
					Point heading		= new Point(0,dataHeight+updateY);
					Point bottomLeft	= new Point(0,m_bitmapPatchTable.Height);
							
					// Each boundary lies one spacing right of the previous one; tolRT, the
					// seventh, closes the sixth patch column.
					Point measureLT = new Point(topLeft.X + spacing, updateY);
					Point measureRT = new Point(measureLT.X + spacing, updateY);
					Point averageLT = new Point(measureRT.X + spacing, updateY);
					Point averageRT = new Point(averageLT.X + spacing, updateY);
					Point medianLT  = new Point(averageRT.X + spacing, updateY);
					Point medianRT  = new Point(medianLT.X + spacing, updateY);
					Point tolRT	    = new Point(medianRT.X + spacing, updateY);
					Point totalRT	= new Point(m_bitmapPatchTable.Width-1, updateY);
							
					// Clears the whole bitmap, erasing the previous page's labels and values
					// before redrawing.
					using (SolidBrush brushBackground = new SolidBrush(Utils.color_GCG_LT_GRAY))
					{
						g.FillRectangle(brushBackground, 0,0,m_bitmapPatchTable.Width,m_bitmapPatchTable.Height);
					}
							
					g.DrawLine(penLine,topLeft.X,topLeft.Y,topLeft.X+m_bitmapPatchTable.Width-1,topLeft.Y);
					g.DrawLine(penLine,heading.X,heading.Y,heading.X+m_bitmapPatchTable.Width-1,heading.Y);
					g.DrawLine(penLine,bottomLeft.X,bottomLeft.Y,bottomLeft.X+m_bitmapPatchTable.Width-1,bottomLeft.Y);
					
					int checkHeight = (m_bitmapPatchTable.Height-updateY);
					g.DrawLine(penLine,topLeft.X,topLeft.Y,topLeft.X,topLeft.Y+checkHeight);
					g.DrawLine(penLine,measureLT.X,measureLT.Y,measureLT.X,measureLT.Y+checkHeight);
					g.DrawLine(penLine,measureRT.X,measureRT.Y,measureRT.X,measureRT.Y+checkHeight);
					g.DrawLine(penLine,averageLT.X,averageLT.Y,averageLT.X,averageLT.Y+checkHeight);
					g.DrawLine(penLine,averageRT.X,averageRT.Y,averageRT.X,averageRT.Y+checkHeight);
					g.DrawLine(penLine,medianLT.X,medianLT.Y,medianLT.X,medianLT.Y+checkHeight);
					g.DrawLine(penLine,medianRT.X,medianRT.Y,medianRT.X,medianRT.Y+checkHeight);
					g.DrawLine(penLine,tolRT.X,tolRT.Y,tolRT.X,tolRT.Y+checkHeight);
					g.DrawLine(penLine,totalRT.X,totalRT.Y,totalRT.X,totalRT.Y+checkHeight);
					#endregion

					#region Draw headings
					// Row headings; in PatchTest mode "F R " is used, so rows alternate a letter
					// and a blank, each followed by an image.
					string PatchHeadingsV = "1234";
					string PatchHeadingsH = "F R ";	  
					if( ScannerMode.PatchTest == m_TestMode )
					{
						PatchHeadingsV = PatchHeadingsH;
						bitmapVP = Utils.GetGraphic( "General.HorizontalPatch.png");
						bitmapHP = Utils.GetGraphic( "General.VerticalPatch.png");
					}
					SizeF patchSize = g.MeasureString("3", m_patchFont);
					Point patchOrigin = new Point();
					patchOrigin.X = Convert.ToInt32((heading.X+measureLT.X)/2 - patchSize.Width/2);
					if( ScannerMode.PatchTest == m_TestMode )
					{
 						// Centres the label and its image together in the first column.
 						patchOrigin.X = Convert.ToInt32((heading.X+measureLT.X)/2 - (patchSize.Width + bitmapVP.Width + 2)/2);
					}
					// Centres the first label in the first data row. With heading at 70 and bottom
					// at 230, integer division gives (230-70)/4/2 = 20, so Y is 90 minus half the
					// text height.
					patchOrigin.Y = Convert.ToInt32(heading.Y+(bottomLeft.Y - heading.Y)/PatchHeadingsV.Length/2 - patchSize.Height/2);

					if( m_patchHeadY == null )
					{
						// Allocated once, sized by the heading count, which is four in both modes.
						m_patchHeadY = new float[PatchHeadingsV.Length];
					}

					for(int i=0; i<PatchHeadingsV.Length; i++)
					{
						g.DrawString(PatchHeadingsV.Substring(i,1), m_patchFont, m_patchLabelBrush, patchOrigin.X,patchOrigin.Y);
						if( ScannerMode.PatchTest == m_TestMode )
						{
							if(0 == (i%2))
							{
                                // Even rows draw the bitmapVP image and odd rows the bitmapHP
                                // image, one image width right of the label's X.
                                g.DrawImage(bitmapVP, patchOrigin.X + bitmapVP.Width, patchOrigin.Y + 2);
							}
							else
							{
                                g.DrawImage(bitmapHP, patchOrigin.X + bitmapHP.Width, patchOrigin.Y + 2);
                            }
						}
						// Recorded so DrawPatchData places the values of row i at the same height.
						m_patchHeadY[i] = patchOrigin.Y;
						patchOrigin.Y += dataHeight;
					}
					#endregion

					#region Draw Patch Types
					// Page 1 draws one character of this string per column; page 2 draws the
					// numbers 10 to 15 instead.
					string patchTypes = "1234T6";	
					SizeF typeSize = g.MeasureString("3", m_patchFont);
					// Page 2 measures a two-digit label so its labels centre on their wider width.
					if( 2 == m_PatchTestPage )
					{
						typeSize = g.MeasureString("10", m_patchFont);
					}
					Point typeOrigin = new Point();
					typeOrigin.X = Convert.ToInt32((measureLT.X+measureRT.X)/2 - typeSize.Width/2);
					typeOrigin.Y = Convert.ToInt32((topLeft.Y+heading.Y)/2 - typeSize.Height/2);
					if( m_patchTypeX == null )
					{
						m_patchTypeX = new float[16];
					}
					for(int i=0; i<patchTypes.Length; i++)
					{
						if( 1 == m_PatchTestPage )
						{
							g.DrawString(patchTypes.Substring(i,1), m_patchFont, m_patchLabelBrush, typeOrigin.X,typeOrigin.Y);
							m_patchTypeX[i] = typeOrigin.X;
						}
						else
						{
							g.DrawString((i+10).ToString(), m_patchFont, m_patchLabelBrush, typeOrigin.X,typeOrigin.Y);
							// Page 2 anchors values a quarter label width to the right, in line
							// with the wider labels.
							m_patchTypeX[i] = typeOrigin.X + typeSize.Width/4;
						}
						typeOrigin.X += spacing;
					}
					// The loop leaves X one spacing past the last label, inside the total column;
					// half the TOTAL width is added there.
					m_patchTotalsX = typeOrigin.X + sizeTotal.Width/2;
					if( 2 == m_PatchTestPage )
					{
						m_patchTotalsX = typeOrigin.X + sizeTotal.Width/2 + typeSize.Width/4;
					}
					// Centres the header between tolRT and totalRT.
					g.DrawString(totalHeader,m_patchFont,m_patchLabelBrush,(tolRT.X+totalRT.X-sizeTotal.Width)/2,typeOrigin.Y);
					#endregion

					// Initialize calculated values to 0.
					if( null == m_fillBrush )
					{
						m_fillBrush = new SolidBrush(Utils.color_GCG_LT_GRAY);
					}
					// Created once and starting at zero, so the first grid shows zeros.
					if( null == m_patchData )
					{
						m_patchData = new int[68];
						m_updatedPatchData = new int[68];
						m_patchData.Initialize();
						m_updatedPatchData.Initialize();
					}
					// The patch images are needed only while the headings are drawn.
					if( bitmapVP != null )
					{
						bitmapVP.Dispose();
						bitmapVP = null;
					}
					if( bitmapHP != null )
					{
						bitmapHP.Dispose();
						bitmapHP = null;
					}
					// Forced, because clearing the bitmap erased every value.
					DrawPatchData(m_patchData, true);
				}
			}
			m_picturebox.Image = m_bitmapPatchTable;
			m_picturebox.Show();
        }
        /// <summary>
        /// Helper function to draw/update the measured data
        /// </summary>
        /// <param name="a_patchData">
        /// New data.
        /// </param>
        /// <param name="isWriteAlways">
        /// Forced update.
        /// </param>
        private void DrawPatchData(int[] a_patchData, bool isWriteAlways)
        {
			int indexM=0;
			int indexP=0;

			#region Draw Local Variables
			int dataCount = 0;			
			Rectangle measureValueRect = new Rectangle();
			// Height stays 20; the width is reset for each value.
			measureValueRect.Width = 20;
			measureValueRect.Height = 20;

			int numberOfMeasurements = 4;
			int numberOfPatches = 15;
			int minimumColumn = 0;
			int maximumColumn = 6; 
			// Page 2 maps columns 9 to 14 onto label slots 0 to 5 through indexM - minimumColumn.
			if( 2 == m_PatchTestPage )
			{ 
				minimumColumn = 9;
				maximumColumn = 15; 
			}
			#endregion

			if( m_bitmapPatchTable != null )
			{ 
				using (Graphics g = Graphics.FromImage(m_bitmapPatchTable))
				{
					for(indexM = minimumColumn; indexM < maximumColumn; indexM++)
					{
						for(indexP=0; indexP < numberOfMeasurements; indexP++)
						{
							// On page 2, row 3, column 14 is index 3*16+14+1 = 63, the last of the
							// 64 received values.
							if((a_patchData[(indexP*(numberOfPatches+1))+indexM+1] !=  m_patchData[(indexP*(numberOfPatches+1))+indexM+1]) || isWriteAlways )
							{
								SizeF dataSize = g.MeasureString(a_patchData[(indexP*(numberOfPatches+1))+indexM+1].ToString(),m_patchFont);
								// Value text is centred about the column's label X plus 4.
								measureValueRect.X = Convert.ToInt32(m_patchTypeX[indexM-minimumColumn] + 4 - dataSize.Width/2);
								measureValueRect.Y = (int)m_patchHeadY[indexP];
								measureValueRect.Width = Convert.ToInt32(dataSize.Width);
								// Paints the background over the cell before writing, using the
								// new text's width.
								g.FillRectangle (m_fillBrush,measureValueRect);
								g.DrawString(a_patchData[(indexP*(numberOfPatches+1))+indexM+1].ToString(),m_patchFont,m_patchDataBrush,m_patchTypeX[indexM-minimumColumn] + 4 - dataSize.Width/2,m_patchHeadY[indexP]);
							}
							dataCount++;
						}
					}
					// Totals sit at indices 0, 16, 32 and 48 and are redrawn each call with no
					// change check.
					indexM=0;
					for(indexP=0; indexP < m_patchHeadY.Length; indexP++)
					{
						SizeF dataSize = g.MeasureString(a_patchData[indexM].ToString(),m_patchFont);
						measureValueRect.X = Convert.ToInt32(m_patchTotalsX + 4 - dataSize.Width/2);
						measureValueRect.Y = (int)m_patchHeadY[indexP];
						measureValueRect.Width = Convert.ToInt32(dataSize.Width);
						g.FillRectangle (m_fillBrush,measureValueRect);
						g.DrawString(a_patchData[indexM].ToString(),m_patchFont,m_patchDataBrush,m_patchTotalsX + 4 - dataSize.Width/2,m_patchHeadY[indexP]);
						indexM += (numberOfPatches+1);
					}
				}
				// Keeps what is now shown, so the next call compares against it.
				a_patchData.CopyTo(m_patchData,0);
				m_picturebox.Image = m_bitmapPatchTable;
				// Update makes the picture box repaint at once instead of waiting for the message
				// loop.
				m_picturebox.Update(); 
			}
        }
        #endregion
     
		#region Auto-Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
		#endregion
    }
	#endregion
}
