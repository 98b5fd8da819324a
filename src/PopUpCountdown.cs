/*
 * Shows a power-saver popup with a seconds countdown, and closes it when any button is pressed.
 * The constructor builds the count label, but only for message type 0. Load adds the gray backing
 * and starts a one-second timer. Each tick lowers the count and re-centres the label. A button
 * press raises ClickEvent with EnergyStar before the form hides and closes, and the Closing
 * handler stops the timer and disposes the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace EvteTo
{
	public class PopUpCountdown : GardeRia
	{
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;
		private System.Windows.Forms.Timer m_timer =  new System.Windows.Forms.Timer();
		/// <summary>
		/// Seconds shown on the label. It starts at 59, and SetTimout only accepts values below 60.
		/// </summary>
		private int m_alarmCounter = 59;
		private System.Windows.Forms.Control m_controlParent;
		private int m_yOffsetInPixels;	
		uint m_messageType;

		private PictureBox m_pictureboxBack;
        private PictureBox m_Background;
		private System.Windows.Forms.Label m_countLabel;
		/// <summary>
		/// Half the height of the FrameTop graphic. The label is raised by this much above the
		/// form's centre.
		/// </summary>
		private int m_countYOffset;
		private System.ComponentModel.IContainer components;

		public PopUpCountdown( Control a_controlParent, int a_iOffset, uint a_messageType)
		{
			this.SetTitle(ResourceString.LoadStr("POWER_SAVER"));
			m_controlParent = a_controlParent;
			m_yOffsetInPixels = a_iOffset;	
			m_messageType = a_messageType;
			
			// Only message type 0 creates the count label. SetTimout, the timer ticks and Load
			// skip it when it is missing.
			if (m_messageType == 0u)
			{
				m_Font = Utils.CreateFont(48);
				m_countLabel = Utils.CreateLabel(this);
				if (null != m_countLabel.Font)
				{
					m_countLabel.Font.Dispose();
					m_countLabel.Font = null;
				}
				m_countLabel.Font = m_Font;
				m_countLabel.Text = ":" + m_alarmCounter.ToString();
				
				Size s = Utils.GetTextSize(m_countLabel);
				using (Bitmap bitmap = Utils.GetGraphic("FrameLog.FrameTop.png"))
				{
					m_countYOffset = bitmap.Height/2;
				}
				// Centres the label horizontally. For example, a form width of 638 and a text
				// width of 100 give X = 319 - 50 = 269.
				m_countLabel.Bounds = new Rectangle(Width/2-s.Width/2, Height/2-s.Height/2-m_countYOffset, s.Width, s.Height);
				m_countLabel.ForeColor = Color.Black;
				m_countLabel.BackColor = Utils.color_GCG_LT_GRAY;
			}
		}

		public void SetTimout (Int16 timeout)
		{
			// Values of 60 or more are ignored and the current count stays. The label is still
			// redrawn and re-centred, because a shorter count such as ':9' is narrower than ':59'.
			if (60 > timeout)
				m_alarmCounter = timeout;
			if (null == m_countLabel)
				return;
			m_countLabel.Text = ":" + m_alarmCounter.ToString();

			Size s = Utils.GetTextSize(m_countLabel);
			m_countLabel.Bounds = new Rectangle(Width/2-s.Width/2, Height/2-s.Height/2-m_countYOffset, s.Width, s.Height);
		}

		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			// Counts down to zero and stops there. The timer keeps ticking, but ':0' stays shown.
			if ( m_alarmCounter != 0 && null != m_countLabel )
			{
				m_alarmCounter--;
				m_countLabel.Text = ":" + m_alarmCounter.ToString();
				Size s = Utils.GetTextSize(m_countLabel);
				m_countLabel.Bounds = new Rectangle(Width/2-s.Width/2, Height/2-s.Height/2-m_countYOffset, s.Width, s.Height);
			}
		}

		private void PopUpCountdown_Load(Object a_objectSender, EventArgs a_eventargs)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.CountDownPopUp);

            if (m_pictureboxBack == null)
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Location = new Point(0, 0);
				m_pictureboxBack.Width = this.ClientRectangle.Width;
				// Leaves the bottom 43 pixels of the client area uncovered.
				m_pictureboxBack.Height = this.ClientRectangle.Height-43;
				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
				Utils.UseParent(ref m_pictureboxBack, this);
				m_pictureboxBack.BringToFront();
            }

            if (null != m_countLabel)
                m_countLabel.BringToFront();
			// The timer ticks once per second, so each decrement is one second.
			m_timer.Tick += new EventHandler(TimerEventProcessor);
			m_timer.Interval = 1000;
			m_timer.Enabled = true;			
		}
		
		private void PopUpCountdown_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The base closing step runs first, then the timer and the local controls are
			// released. Setting each field to null lets the checks skip anything already disposed.
			GardeRia_Closing(sender, e);

			if (m_timer != null)
			{
				m_timer.Enabled = false;
				m_timer.Dispose();
				m_timer = null;			
			}
			
			if (m_Background != null)
			{
				m_Background.Dispose();
				m_Background = null;
            }

            if (m_pictureboxBack != null)
			{
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;			
			}
			
			if (m_countLabel != null)
			{
				m_countLabel.Dispose();
				m_countLabel = null;			
			}
		}

		/// <summary>
		/// Any button reports EnergyStar, whichever one was pressed. It then records user activity,
		/// hides the popup and closes the form.
		/// </summary>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (null != this.ClickEvent)
			{
				ClickEvent(this, new ButtonEventArgs(Utils.Button.EnergyStar));
			}
			Messages.ActivityNotification();
			this.GardeRia_Hide();
			base.Close();
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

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

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpCountdown";
			this.Text = "PopUpCountdown";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpCountdown_Close);
			this.Load += new System.EventHandler(this.PopUpCountdown_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
