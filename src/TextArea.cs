/*
 * A text banner drawn as a label over a background PictureBox placed on a parent control. One
 * constructor makes a strip of given height holding a single centred line; the other fills the
 * parent and gives the label two lines of room. Setting Text inserts break points into over-long
 * words and estimates how many lines are needed. If that exceeds what the label can show, the
 * label is replaced by a taller one centred in the background. Dispose releases both controls,
 * after which the size getters return 0 and the position setters do nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvteTo
{
    class TextArea : IDisposable
    {
        /// <summary>
        /// CF 2.0 Dispose pattern from http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources used.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// CF 2.0 Dispose pattern from http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx
        /// </summary>
        protected virtual void Dispose(bool a_blDisposing)
        {
            // Only an explicit Dispose releases the child controls; the finalizer passes false and
            // touches nothing.
            if (a_blDisposing)
            {
                // Instances created in the constructor
                if (null != m_labelText)
                {
                    m_labelText.Dispose();
                    m_labelText = null;
                }
                if (null != m_pictureboxBack)
                {
                    m_pictureboxBack.Dispose();
                    m_pictureboxBack = null;
                }
            }
        }

        private PictureBox m_pictureboxBack;
        private Label m_labelText;
		private Font m_Font;
        private   int    m_top;
        private   int    m_height;

        /// <summary>
        /// Line height comes from measuring Ag at 12 points on a throw-away control, so ascenders
        /// and descenders are included. The label is that tall and vertically centred: a 40-pixel
        /// strip with a 15-pixel line puts it at y = 20 - 7 = 13.
        /// </summary>
        public TextArea(Control a_controlParent, int top, int height)
        {
            m_top = top;
            m_height = height;
            //create a graphics object from whatever parent you choose
            Control ControlReference = new Control();
            Graphics graphicsobject;
            string TestString = "Ag";
            Font testfont = Utils.CreateFont(12);
            graphicsobject = ControlReference.CreateGraphics();

            //get the size of the string, storing it in an object
            SizeF TextSize;
            TextSize = graphicsobject.MeasureString(TestString, testfont);
            graphicsobject.Dispose();
            ControlReference.Dispose();

			textAreaFont = testfont;
            m_pictureboxBack = new PictureBox();
            m_pictureboxBack.Location = new Point(0, 0);
            m_pictureboxBack.Width    = a_controlParent.ClientRectangle.Width;
            m_pictureboxBack.Height   = m_height;
            m_pictureboxBack.BackColor = Utils.colorMID_BACKGROUND;
            Utils.UseParent(ref m_pictureboxBack, a_controlParent);
            m_pictureboxBack.BringToFront();

            // The label is created with size 14, but textAreaFont keeps the 12-point font, which
            // the Text setter later applies to the label.
            m_labelText = Utils.CreateLabel(m_pictureboxBack, Utils.BorderLeft+2, (m_pictureboxBack.Height / 2 - (int)TextSize.Height / 2), m_pictureboxBack.Width - 3, (int)TextSize.Height, Utils.colorTOP_TEXT, 14);
            m_labelText.BackColor = m_pictureboxBack.BackColor;
			m_labelText.TextAlign = ContentAlignment.TopCenter;
        }
		/// <summary>
		/// Fills the parent's client area with a label two A heights tall, vertically centred. For
		/// example, a parent 100 high with a 15-pixel line gives a 30-pixel label at y = (100-30)/2
		/// = 35.
		/// </summary>
		public TextArea(Control a_controlParent)
		{
			m_pictureboxBack = new PictureBox();
			m_pictureboxBack.Location = new Point(0, 0);
			m_pictureboxBack.Width    = a_controlParent.ClientRectangle.Width;
			m_pictureboxBack.Height   = a_controlParent.ClientRectangle.Height;
			m_pictureboxBack.BackColor = Utils.colorMID_BACKGROUND_DARK;
			Utils.UseParent(ref m_pictureboxBack, a_controlParent);
			m_pictureboxBack.BringToFront();

			//create a graphics object from whatever parent you choose
			Control ControlReference = new Control();
			Graphics graphicsobject;
			string TestString = "A";
			Font testfont = Utils.CreateFont(12);
			graphicsobject = ControlReference.CreateGraphics();

			//get the size of the string, storing it in an object
			SizeF TextSize;
			TextSize = graphicsobject.MeasureString(TestString, testfont);
			graphicsobject.Dispose();
			ControlReference.Dispose();
			textAreaFont = testfont;
			m_labelText = Utils.CreateLabel(m_pictureboxBack, Utils.BorderLeft + 4, (m_pictureboxBack.Height - (int)TextSize.Height * 2 )/ 2, m_pictureboxBack.Width - 5, (int)TextSize.Height * 2, Utils.colorTOP_TEXT);
			m_labelText.TextAlign = ContentAlignment.TopRight;
		}

		~TextArea()
		{
			Dispose(false);
		}

		public int Bottom
		{
	   	get
	   	{
	      	return m_pictureboxBack != null ? m_pictureboxBack.Top + m_pictureboxBack.Height : 0;
	   	}
		}

        public int Left
        {
            set
            {
                if (null != m_pictureboxBack)
                {
                    m_pictureboxBack.Left = value;
                }
            }
        }

        public int Top
        {
            set
            {
                if (null != m_pictureboxBack)
                {
                    m_pictureboxBack.Top = value;
                }
            }
        }

	    public int Width
	    {
		   get
		   {
		      return m_pictureboxBack != null ? m_pictureboxBack.Width : 0;
		   }
		}

		public int Height
		{
			get
			{
				return m_pictureboxBack != null ? m_pictureboxBack.Height : 0;
			}
			set
			{
				m_pictureboxBack.Height = value;
			}
		}

	    /// <summary>
	    /// A null value throws before anything changes. For each line that has no space and is
	    /// wider than the label, characters are dropped one at a time until the prefix fits. A
	    /// space is then inserted after the first place that prefix occurs in the whole text,
	    /// giving the label a point to wrap.
	    /// </summary>
	    public string Text
	    {
		   get
		   {
		      return m_labelText != null ? m_labelText.Text : null;
		   }
		   set
		   {
			   string textStr = value;
			   string[] textarray = textStr.Split('\n');
		      if (null != m_labelText)
		      {
					//Set font to something known.
					if (null == m_labelText.Font)
						m_labelText.Font = EvteTo.Utils.CreateFont(12);
				    else
					 	m_labelText.Font = textAreaFont;
				    Control messageControl = new Control();
				    using (Graphics graphicsobject = messageControl.CreateGraphics())
				    {
					    //Insert spacing 
					    int dummy = 0;
					    foreach (string str in textarray)
					    {
						    if (str.Contains(" ") == false)
							    if (graphicsobject.MeasureString(str, m_labelText.Font).Width > m_labelText.Width)
							    {
								    string findStr = str;
								    while (graphicsobject.MeasureString(findStr, m_labelText.Font).Width > m_labelText.Width)
									    findStr = findStr.Substring(0, findStr.Length - 1);
								    int newSpaceLoc = textStr.IndexOf(findStr, 0);
								    textStr = textStr.Insert(newSpaceLoc + findStr.Length, " ");
							    }
						    dummy += (str.Length + 1);
					    }

					    //get the size of the string, storing it in an object
					    SizeF textSize = graphicsobject.MeasureString(textStr, m_labelText.Font); ;
					    SizeF lineSize = graphicsobject.MeasureString("A", m_labelText.Font);
					    int maxLines = (int)(m_labelText.Height / lineSize.Height);
					    if (m_labelText.Height % lineSize.Height != 0)
						    maxLines++;
					    int numberOfLines = (int)(textSize.Width / m_labelText.Width);
					    if (textSize.Width % m_labelText.Width != 0)
						    numberOfLines++;
					    //check if more lines are needed
					    if (textSize.Height > lineSize.Height)
						    numberOfLines += (int)Math.Ceiling((textSize.Height / lineSize.Height));
					    // The label is replaced by one numberOfLines + 1 lines tall, centred in
					    // the background, keeping the old alignment and colour. For example, 4
					    // lines of 15 pixels in a 100-pixel background give height 75 at y =
					    // (100-75)/2 = 12.
					    if (numberOfLines > maxLines)
					    {
						    ContentAlignment oldAlign = m_labelText.TextAlign;
						    Color oldBackColor = m_labelText.BackColor;
						    if (null != m_labelText)
						    {
							    m_labelText.Dispose();
							    m_labelText = null;
						    }

						    m_labelText = Utils.CreateLabel(m_pictureboxBack, Utils.BorderLeft + 4, (m_pictureboxBack.Height - (int)lineSize.Height * (numberOfLines + 1)) / 2, m_pictureboxBack.Width - 5, (int)lineSize.Height * (numberOfLines + 1), Utils.colorTOP_TEXT);
						    m_labelText.TextAlign = oldAlign;
						    m_labelText.BackColor = oldBackColor;
						    if (null == m_labelText.Font)
							    m_labelText.Font = EvteTo.Utils.CreateFont(12);
						    else
							    m_labelText.Font = textAreaFont;
					    }
				    }
				    messageControl.Dispose();
					 // The text shown includes any inserted spaces, and Update repaints the label
					 // at once.
					 m_labelText.Text = textStr;
					 m_labelText.Update();
		      }
		   }
	    }

		 public bool Visible
		 {
			 get
			 {
				  return m_blVisible;
			 }
			 // The flag is kept even after disposal, so the getter still reports the last value
			 // set.
			 set
			 {
				  m_blVisible = value;
				  if (m_pictureboxBack != null) m_pictureboxBack.Visible = value;
			 }
		 }
	    private bool m_blVisible = true;

		 /// <summary>
		 /// Both constructors set this to the 12-point font they measured with.
		 /// </summary>
		 public Font textAreaFont
		 {
			 get { return m_Font; }
			 set { m_Font = value; }
		 }
    }
}
