/*
 * Lets the operator switch five double-feed sensors on or off for the current job. Each sensor has
 * a checkbox-style button. Its pending state lives in a field of this form and is seeded from
 * JobOverrides, and clicks change only those fields and the button graphics. OK copies all five
 * states back into JobOverrides and sends UDDSSensorSelect to the scanner. Any other button
 * re-reads JobOverrides, which discards the edits, and both paths then hide the form. Clicks count
 * only after a 200 ms timer, started by DisableButtons(false), has fired once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpMultifeedSensors : GardeRia
	{
		private PictureBox m_pictureboxBack;
		private Buttons m_multifeedsensorleft;
        private Buttons m_multifeedsensorleftcenter;
		private Buttons m_multifeedsensorcenter;
        private Buttons m_multifeedsensorrightcenter;
        private Buttons m_multifeedsensorright;

        /// <summary>
        /// Working copies of the five sensor states, from left to right; JobOverrides is written
        /// from them only when OK is pressed.
        /// </summary>
        UDDSSensorState m_sensorleftstate;
        UDDSSensorState m_sensorleftcenterstate;
        UDDSSensorState m_sensorcenterstate;
        UDDSSensorState m_sensorrightcenterstate;
        UDDSSensorState m_sensorrightstate;

        private System.Windows.Forms.Label m_labelLeft;
        private System.Windows.Forms.Label m_labelRight;
        private Timer m_timer;
        /// <summary>
        /// Stays false until the timer ticks, and OnClick ignores every press while it is false,
        /// including all presses before DisableButtons(false) is first called.
        /// </summary>
        private bool m_bOKtoClick = false;

		public PopUpMultifeedSensors()
		{
			SetTitle(ResourceString.LoadStr("MUTLIFEED_SENSORS"));
		}

		~PopUpMultifeedSensors()
		{
			Dispose(false);
		}

		/// <summary>
		/// Maps a state onto the button: SensorOn and SensorOnIgnoreZone show a check, as OnClick
		/// draws them, and SensorOff an empty square. Any other value sets Disabled and leaves the
		/// graphic unchanged, and nothing here sets Disabled back to false.
		/// </summary>
		private void InitializeSensorButton(ref Buttons a_button, UDDSSensorState a_sensorstate)
		{
			if(a_sensorstate == UDDSSensorState.SensorOn || a_sensorstate == UDDSSensorState.SensorOnIgnoreZone)
				a_button.SetLabelGraphic("Selection.ItemCheck.png");
			else if(a_sensorstate == UDDSSensorState.SensorOff)
				a_button.SetLabelGraphic("Selection.ItemSquare.png");
			else
				a_button.Disabled = true;
		}

		/// <summary>
		/// Lays the five buttons out in one row with six equal gaps, one at each end and one
		/// between each pair, so button n (1 to 5) sits at X = n*gap + (n-1)*width. For example,
		/// with a 638 px wide background and a 100 px image, gap = (638 - 500) / 6 = 23 by integer
		/// division, giving X positions 23, 146, 269, 392 and 515. The buttons are built only once;
		/// later calls just reload the states from JobOverrides and redraw them.
		/// </summary>
		private void InitializeSensorButtons()
		{
			int topmargin = 0;
			int buttonwidth = 0;
			int buttongap = 0;

			using (Image buttonup = Utils.GetGraphic("Selection.CheckboxBaseUp.png"))
			{
				using (Image header = Utils.GetGraphic("FrameLog.FrameTop.png"))
				{
					buttonwidth = buttonup.Width;
					buttongap = (m_pictureboxBack.Width - (buttonup.Width * 5)) / 6;
					// Centres the button in the form's height, then lifts it by half the header
					// image height.
					topmargin = (Height / 2) - (buttonup.Height / 2) - (header.Height / 2);
				}
			}

			if(m_multifeedsensorleft == null)
			{
				m_multifeedsensorleft = new Buttons(this, "Selection.CheckboxBaseUp.png", "Selection.CheckboxBaseDown.png", buttongap, topmargin);
				m_multifeedsensorleft.Click+=new Buttons.EventHandler(OnClick);
			}
            // Reading JobOverrides here on every call is what lets a cancel restore the saved
            // states.
            m_sensorleftstate = JobOverrides.UDDSSensorLeft;
			InitializeSensorButton(ref m_multifeedsensorleft, m_sensorleftstate);

            if (m_multifeedsensorleftcenter == null)
            {
                m_multifeedsensorleftcenter = new Buttons(this, "Selection.CheckboxBaseUp.png", "Selection.CheckboxBaseDown.png", (buttongap * 2) + buttonwidth, topmargin);
                m_multifeedsensorleftcenter.Click += new Buttons.EventHandler(OnClick);
            }
            m_sensorleftcenterstate = JobOverrides.UDDSSensorLeftCenter;
            InitializeSensorButton(ref m_multifeedsensorleftcenter, m_sensorleftcenterstate);

			if(m_multifeedsensorcenter == null)
			{
				m_multifeedsensorcenter = new Buttons(this, "Selection.CheckboxBaseUp.png", "Selection.CheckboxBaseDown.png", (buttongap * 3) + (buttonwidth * 2), topmargin);
				m_multifeedsensorcenter.Click+=new Buttons.EventHandler(OnClick);
			}
            m_sensorcenterstate = JobOverrides.UDDSSensorCenter;
			InitializeSensorButton(ref m_multifeedsensorcenter, m_sensorcenterstate);

            if (m_multifeedsensorrightcenter == null)
            {
                m_multifeedsensorrightcenter = new Buttons(this, "Selection.CheckboxBaseUp.png", "Selection.CheckboxBaseDown.png", (buttongap * 4) + (buttonwidth * 3), topmargin);
                m_multifeedsensorrightcenter.Click += new Buttons.EventHandler(OnClick);
            }
            m_sensorrightcenterstate = JobOverrides.UDDSSensorRightCenter;
            InitializeSensorButton(ref m_multifeedsensorrightcenter, m_sensorrightcenterstate);

			if(m_multifeedsensorright == null)
			{
				m_multifeedsensorright = new Buttons(this, "Selection.CheckboxBaseUp.png", "Selection.CheckboxBaseDown.png",(buttongap * 5) + (buttonwidth * 4), topmargin);
				m_multifeedsensorright.Click+=new Buttons.EventHandler(OnClick);
			}
            m_sensorrightstate = JobOverrides.UDDSSensorRight;
            InitializeSensorButton(ref m_multifeedsensorright, m_sensorrightstate);
		}

		/// <summary>
		/// Load order matters here. The background box must exist before InitializeSensorButtons,
		/// which sizes the gaps from its width. The buttons must exist before the labels, which are
		/// placed relative to them.
		/// </summary>
		private void PopUpMultifeedSensors_Load(System.Object a_objectSender, System.EventArgs a_eventargs)
		{			
			Graphics g;
            string textval;
            SizeF te;
			
			GardeRia_Load(ButtonArea.ButtonAreaStyle.PrintOffsetPopUp);

			if(m_pictureboxBack == null) 
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Location = new Point(0, 0);
				m_pictureboxBack.Width = ClientRectangle.Width; 
				// The bottom 43 px of the client area stay outside the background box.
				m_pictureboxBack.Height = ClientRectangle.Height - 43;
				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
				Utils.UseParent(ref m_pictureboxBack, this);

				m_pictureboxBack.BringToFront();
			}

            m_sensorleftstate = JobOverrides.UDDSSensorLeft;
            m_sensorleftcenterstate = JobOverrides.UDDSSensorLeftCenter;
            m_sensorcenterstate = JobOverrides.UDDSSensorCenter;
            m_sensorrightcenterstate = JobOverrides.UDDSSensorRightCenter;
            m_sensorrightstate = JobOverrides.UDDSSensorRight;

			InitializeSensorButtons();		

			m_Font = Utils.CreateFont(12);
			g = m_pictureboxBack.CreateGraphics();

			try
			{
                // Each label sits 10 px above its button and is 5 px wider than its measured text.
                // LEFT starts 1 px inside the left button's left edge, and RIGHT is right-aligned
                // 1 px inside the right button's right edge.
                textval = ResourceString.LoadStr("LEFT");
                te = g.MeasureString(textval, m_Font);
                m_labelLeft = Utils.CreateLabel(this.m_pictureboxBack,
                    m_multifeedsensorleft.Location.X + 1,
                    m_multifeedsensorleft.Location.Y - (int)te.Height - 10,
                    Convert.ToInt32((te.Width)) + 5,
                    Convert.ToInt32((te.Height)),
                    Utils.staticTextColor);
                m_labelLeft.BackColor = Utils.colorMID_BACKGROUND;
                m_Font = Utils.CreateFont(11);
                m_labelLeft.Font = m_Font;
                m_labelLeft.Text = textval;
                textval = ResourceString.LoadStr("RIGHT");
                te = g.MeasureString(textval, m_Font);
                m_labelRight = Utils.CreateLabel(this.m_pictureboxBack,
                    m_multifeedsensorright.Location.X + m_multifeedsensorright.Width - (int)te.Width - 1,
                    m_multifeedsensorright.Location.Y - (int)te.Height - 10,
                    Convert.ToInt32((te.Width)) + 5,
                    Convert.ToInt32((te.Height)),
                    Utils.staticTextColor);
                m_labelRight.BackColor = Utils.colorMID_BACKGROUND;
                m_labelRight.Font = m_Font;
                m_labelRight.Text = textval;
			}
			finally
			{
				// The finally block releases the Graphics even if building a label throws.
				if (g != null)
				{
					g.Dispose();
				}
			}

            // The timer is created stopped; only DisableButtons(false) starts it.
            m_timer = new Timer();
            m_timer.Tick += new EventHandler(TimerEventProcessor);
            m_timer.Interval = 200;
        }

        /// <summary>
        /// Fires once per start: it allows clicks and then stops itself.
        /// </summary>
        private void TimerEventProcessor(Object myObject,
            EventArgs myEventArgs)
        {
            m_bOKtoClick = true;
            m_timer.Enabled = false;
        }
        /// <summary>
        /// Passing false starts the 200 ms timer and blocks clicks until it fires. Passing true
        /// leaves both the timer and the click gate as they are.
        /// </summary>
        public void DisableButtons(bool a_disableButtons)
        {
            if (!a_disableButtons)
            {
                m_timer.Enabled = true;
                m_bOKtoClick = false;
            }
        }

		/// <summary>
		/// Runs GardeRia_Closing first, then disposes the background, timer, buttons and labels,
		/// setting each field to null. A later Dispose(true) then finds nothing left to release,
		/// and a new Load rebuilds them through its null checks.
		/// </summary>
		private void PopUpMultifeedSensors_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{			
			GardeRia_Closing(sender, e);

			if(m_pictureboxBack != null)
			{
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;
			}
            if (m_timer != null)
            {
                m_timer.Enabled = false;
                m_timer.Dispose();
                m_timer = null;
            }
			if(m_multifeedsensorleft != null)
			{
				// Removing a newly built delegate works because delegates compare equal by target
				// and method.
				m_multifeedsensorleft.Click-=new Buttons.EventHandler(OnClick);
				m_multifeedsensorleft.Dispose();
				m_multifeedsensorleft = null;
			}
            
            if (m_multifeedsensorleftcenter != null)
            {
                m_multifeedsensorleftcenter.Click -= new Buttons.EventHandler(OnClick);
                m_multifeedsensorleftcenter.Dispose();
                m_multifeedsensorleftcenter = null;
            }
            
			if(m_multifeedsensorcenter != null)
			{
				m_multifeedsensorcenter.Click-=new Buttons.EventHandler(OnClick);
				m_multifeedsensorcenter.Dispose();
				m_multifeedsensorcenter = null;
			}
            
            if (m_multifeedsensorrightcenter != null)
            {
                m_multifeedsensorrightcenter.Click -= new Buttons.EventHandler(OnClick);
                m_multifeedsensorrightcenter.Dispose();
                m_multifeedsensorrightcenter = null;
            }

			if(m_multifeedsensorright != null)
			{
				m_multifeedsensorright.Click-=new Buttons.EventHandler(OnClick);
				m_multifeedsensorright.Dispose();
				m_multifeedsensorright = null;
			}

			if(m_labelLeft != null)
			{
				m_labelLeft.Dispose();
				m_labelLeft = null;
			}

			if(m_labelRight != null)
			{
				m_labelRight.Dispose();
				m_labelRight = null;
			}

		}

        /// <summary>
        /// OK commits the five pending states and notifies the scanner. Any other button reloads
        /// the states from JobOverrides, throwing away unsaved toggles. The form is hidden rather
        /// than closed, so its controls remain for the next showing.
        /// </summary>
        protected override void OnClickButton(System.Object a_objectSender, ButtonEventArgs
			a_buttoneventargs)
		{
			if(a_buttoneventargs.Button == Utils.Button.OK)
			{	
                JobOverrides.UDDSSensorLeft = m_sensorleftstate;
                JobOverrides.UDDSSensorLeftCenter = m_sensorleftcenterstate;
                JobOverrides.UDDSSensorCenter = m_sensorcenterstate;
                JobOverrides.UDDSSensorRightCenter = m_sensorrightcenterstate;
                JobOverrides.UDDSSensorRight = m_sensorrightstate;
				MessageMgr.SendMessage(new InternalMsg(ScannerMessage.UDDSSensorSelect, OCPClient.SCB));
			}
			else
			{
				InitializeSensorButtons();	
			}
			
            DisableButtons(true);
			GardeRia_Hide();
		}

		private void OnClick(System.Object a_objectSender, 
			System.EventArgs a_eventargs)
		{

			// Presses from a hidden form, from a null sender, or before the timer has ticked are
			// ignored and play no tone.
			if ((a_objectSender == null) || (!this.Visible))
				return;

            if (!m_bOKtoClick)
                return;
			
			Settings.PlayEvent(Settings.ToneEvent.ButtonPress);

            // Each branch toggles one sensor. Any state other than SensorOff, including
            // SensorOnIgnoreZone, becomes SensorOff. SensorOff becomes SensorOn, unless JobSetup
            // holds SensorOnIgnoreZone for that sensor, in which case that value is restored
            // instead. For example, if JobSetup.UDDSSensorLeft is SensorOnIgnoreZone, turning the
            // left sensor off and on again yields SensorOnIgnoreZone, shown with the same check
            // graphic as SensorOn.
            if (a_objectSender == m_multifeedsensorleft)
			{
				if(m_sensorleftstate != UDDSSensorState.SensorOff)
				{
					m_sensorleftstate = UDDSSensorState.SensorOff;
					m_multifeedsensorleft.SetLabelGraphic("Selection.ItemSquare.png");
				}
				else
				{
                    if (JobSetup.UDDSSensorLeft == UDDSSensorState.SensorOnIgnoreZone)
                        m_sensorleftstate = UDDSSensorState.SensorOnIgnoreZone;
                    else
                        m_sensorleftstate = UDDSSensorState.SensorOn;
					m_multifeedsensorleft.SetLabelGraphic("Selection.ItemCheck.png");
				}							
			}
            else if (a_objectSender == m_multifeedsensorleftcenter)
            {
                if (m_sensorleftcenterstate != UDDSSensorState.SensorOff)
                {
                    m_sensorleftcenterstate = UDDSSensorState.SensorOff;
                    m_multifeedsensorleftcenter.SetLabelGraphic("Selection.ItemSquare.png");
                }
                else
                {
                    if (JobSetup.UDDSSensorLeftCenter == UDDSSensorState.SensorOnIgnoreZone)
                        m_sensorleftcenterstate = UDDSSensorState.SensorOnIgnoreZone;
                    else
                        m_sensorleftcenterstate = UDDSSensorState.SensorOn;
                    m_multifeedsensorleftcenter.SetLabelGraphic("Selection.ItemCheck.png");
                }
            }
			else if(a_objectSender == m_multifeedsensorcenter)
			{
				if(m_sensorcenterstate != UDDSSensorState.SensorOff)
				{
					m_sensorcenterstate = UDDSSensorState.SensorOff;
					m_multifeedsensorcenter.SetLabelGraphic("Selection.ItemSquare.png");
				}
				else
				{
                    if (JobSetup.UDDSSensorCenter == UDDSSensorState.SensorOnIgnoreZone)
                        m_sensorcenterstate = UDDSSensorState.SensorOnIgnoreZone;
                    else
                        m_sensorcenterstate = UDDSSensorState.SensorOn;
					m_multifeedsensorcenter.SetLabelGraphic("Selection.ItemCheck.png");
				}
			}
            else if (a_objectSender == m_multifeedsensorrightcenter)
            {
                if (m_sensorrightcenterstate != UDDSSensorState.SensorOff)
                {
                    m_sensorrightcenterstate = UDDSSensorState.SensorOff;
                    m_multifeedsensorrightcenter.SetLabelGraphic("Selection.ItemSquare.png");
                }
                else
                {
                    if (JobSetup.UDDSSensorRightCenter == UDDSSensorState.SensorOnIgnoreZone)
                        m_sensorrightcenterstate = UDDSSensorState.SensorOnIgnoreZone;
                    else
                        m_sensorrightcenterstate = UDDSSensorState.SensorOn;
                    m_multifeedsensorrightcenter.SetLabelGraphic("Selection.ItemCheck.png");
                }
            }
            else if (a_objectSender == m_multifeedsensorright)
			{
				if(m_sensorrightstate != UDDSSensorState.SensorOff)
				{
					m_sensorrightstate = UDDSSensorState.SensorOff;
					m_multifeedsensorright.SetLabelGraphic("Selection.ItemSquare.png");
				}
				else
				{
                    if (JobSetup.UDDSSensorRight == UDDSSensorState.SensorOnIgnoreZone)
                        m_sensorrightstate = UDDSSensorState.SensorOnIgnoreZone;
                    else
                        m_sensorrightstate = UDDSSensorState.SensorOn;
					m_multifeedsensorright.SetLabelGraphic("Selection.ItemCheck.png");
				}
			}			
        }

		private void RefreshText(){}

		/// <summary>
		/// Centres the label on the given point using its measured text size, then widens it by 10
		/// px to the right. For example, text 80 px wide centred at X 300 gets Left 260 and Width
		/// 90.
		/// </summary>
		private void CenterText(ref Label a_label, int a_centerX, int a_centerY)
		{
			Size textsize;

			textsize = Utils.GetTextSize(a_label);
			a_label.Left = a_centerX - (textsize.Width / 2);
			a_label.Top = a_centerY - (textsize.Height / 2);
			a_label.Width = textsize.Width + 10;
			a_label.Height = textsize.Height;
		}

		/// <summary>
		/// Left empty, so the form paints no background of its own.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e){}
		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs){}

		/// <summary>
		/// With disposing true, this releases the same controls as the Closing handler and unhooks
		/// the buttons first; the null checks let it run after Closing has already cleared them.
		/// From the finalizer, only base.Dispose runs.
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

			if(disposing)
			{
				if(m_pictureboxBack != null)
				{
					m_pictureboxBack.Dispose();
					m_pictureboxBack = null;
				}
                if (m_timer != null)
                {
                    m_timer.Enabled = false;
                    m_timer.Dispose();
                    m_timer = null;
                }
                if (m_multifeedsensorleft != null)
				{
					m_multifeedsensorleft.Click-=new Buttons.EventHandler(OnClick);
					m_multifeedsensorleft.Dispose();
					m_multifeedsensorleft = null;
				}
				if(m_multifeedsensorleftcenter != null)
				{
					m_multifeedsensorleftcenter.Click-=new Buttons.EventHandler(OnClick);
					m_multifeedsensorleftcenter.Dispose();
					m_multifeedsensorleftcenter = null;
				}
                if (m_multifeedsensorcenter != null)
                {
                    m_multifeedsensorcenter.Click -= new Buttons.EventHandler(OnClick);
                    m_multifeedsensorcenter.Dispose();
                    m_multifeedsensorcenter = null;
                }
                if (m_multifeedsensorrightcenter != null)
                {
                    m_multifeedsensorrightcenter.Click -= new Buttons.EventHandler(OnClick);
                    m_multifeedsensorrightcenter.Dispose();
                    m_multifeedsensorrightcenter = null;
                }
				if(m_multifeedsensorright != null)
				{
					m_multifeedsensorright.Click-=new Buttons.EventHandler(OnClick);
					m_multifeedsensorright.Dispose();
					m_multifeedsensorright = null;
				}
				if(m_labelLeft != null)
				{
					m_labelLeft.Dispose();
					m_labelLeft = null;
				}
				if(m_labelRight != null)
				{
					m_labelRight.Dispose();
					m_labelRight = null;
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;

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
			this.Name = "PopUpMultifeedSensors";
			this.Text = "PopUpMultifeedSensors";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpMultifeedSensors_Close);
			this.Load += new System.EventHandler(this.PopUpMultifeedSensors_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
