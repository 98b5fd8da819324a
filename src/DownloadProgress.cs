/*
 * Shows a progress popup on a 320 by 240 backing for downloads, component downloads, self-tests
 * and lamp warm-up, filling the bar over an expected duration. The constructor stores the duration
 * and the bar type. Load builds the background, the text band, the progress bar and, for lamp
 * warm-up, a Cancel button area. StartTimer begins one-second ticks that turn the remaining
 * seconds into a percentage. Callers end a run with OnComplete or OnComponentComplete, which stop
 * the timer, fill the bar and show a result, or they restart it with ResetProgressBar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
	public class DownloadProgress : Form
	{
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;
		private Timer m_timer = new Timer();
		private Font m_font = new Font(Settings.GetCurrentFont(), 14, FontStyle.Regular);
		private System.Windows.Forms.Control m_controlParent;
		private int m_yOffsetInPixels;
		private PictureBox m_pictureboxBack;
		private PictureBox m_textBack;
		private ButtonArea m_buttonarea;
		private Label m_label;
		/// <summary>
		/// Bar types passed to the constructor. The type chooses the title, the result texts,
		/// whether a Cancel button appears and what happens when the countdown runs out.
		/// </summary>
		public const int iSELF_TEST_BAR = 1;
		public const int iDOWNLOAD_BAR = 2;
        public const int iLAMP_WARMUP_BAR = 3;
        public const int iLAMP_WARMUP_BAR_NO_CANCEL = 4;
        public const int iDOWNLOAD_COMPONENT_BAR = 5;
		private int m_progressBarType = iDOWNLOAD_BAR;
		private int m_percentDownload;			// range 0...100
		/// <summary>
		/// Highest percentage shown so far. The bar only moves when a new value is higher, so it
		/// never steps back during a run.
		/// </summary>
		private int m_lastPercentDownload;		// range 0...100
		/// <summary>
		/// Seconds left. The counter runs down from the duration to -1.
		/// </summary>
		private int m_countdownCounter;			// assuming increments of 1
		private int m_durationInSeconds;		// increments of 1
		string m_titleString;
		string m_CompleteString;
		ProgressBarEx m_progressbar;
		TextArea m_textarea;
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // DownloadProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = this.mainMenu1;
            this.Name = "DownloadProgress";
            this.Text = "DownloadProgress";
            this.Load += new System.EventHandler(this.DownloadProgress_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DownloadProgress_Close);
            this.ResumeLayout(false);

		}

		private System.Windows.Forms.MainMenu mainMenu1;

		public DownloadProgress(Control a_controlParent, int a_iOffset, int a_durationInSeconds, int a_progressBarType)
		{
            InitializeComponent();
			Utils.SetFrame(this, 320, 240, 0);
			this.StartPosition = FormStartPosition.Manual;
			this.Top = 0;
			this.Left = 0;
			m_controlParent = a_controlParent;
			m_yOffsetInPixels = a_iOffset;
			m_durationInSeconds = a_durationInSeconds;
			m_countdownCounter = m_durationInSeconds;
			m_progressBarType = a_progressBarType;
		}
		
		/// <summary>
		/// Restarts the countdown for a new duration and shows the downloading text. It needs Load
		/// to have created the bar and the text area. It re-enables the timer without subscribing
		/// the tick handler again.
		/// </summary>
		public void ResetProgressBar(int a_nDuration)
		{
			m_timer.Enabled = false;
			m_durationInSeconds = a_nDuration;
			m_percentDownload = 0;
			m_lastPercentDownload = 0;
			m_countdownCounter = a_nDuration;
			SetPercentage(0);
			m_timer.Enabled = true;
			m_textarea.Text = ResourceString.LoadStr("DOWNLOADING_WAIT");
		}

		/// <summary>
		/// Ends one component: stops the timer and fills the bar. Unlike OnComplete, it does not
		/// check the bar type.
		/// </summary>
		public void OnComponentComplete(bool a_isSuccess)
		{
			m_timer.Enabled = false;
			SetPercentage(100);
			if (a_isSuccess)
			{
				m_textarea.Text = ResourceString.LoadStr("DOWNLOAD_SUCCESS");
			}
			else
			{
				m_textarea.Text = ResourceString.LoadStr("DOWNLOAD_FAILED");
			}
		}

		public void OnComplete(bool a_isSuccess)
		{
			m_timer.Enabled = false;
			SetPercentage(100);
			if (a_isSuccess)
			{
				if (iDOWNLOAD_BAR == m_progressBarType)
				{
					m_textarea.Text = ResourceString.LoadStr("DOWNLOAD_SUCCESS");
				}
				else if (iSELF_TEST_BAR == m_progressBarType)
				{
					m_textarea.Text = ResourceString.LoadStr("SELF_TEST_SUCCEEDED");
				}
				else
					m_textarea.Text = m_CompleteString = ResourceString.LoadStr("LAMP_READY");
				return;
			}
			else
			{
				if (iDOWNLOAD_BAR == m_progressBarType)
				{
					m_textarea.Text = ResourceString.LoadStr("DOWNLOAD_FAILED");
				}
				else
				{
					m_textarea.Text = ResourceString.LoadStr("SELF_TEST_FAILED");
				}

			}
			// Reached only on failure. It shows the title followed by the last percentage, for
			// example "title 42%".
			if (m_label != null)
			{
				m_label.Text = m_titleString + " " + m_lastPercentDownload + "%";
				m_label.Invalidate();
				m_label.BringToFront();
			}
		}

		public void SetPercentage(int a_percentComplete)
		{
			m_progressbar.Value = a_percentComplete;
			m_progressbar.Update();
		}

		public void StartTimer()
		{
			// Each call subscribes the tick handler again.
			m_timer.Tick += new EventHandler(ProgTimerEventProcessor);
			m_timer.Interval = 1000;
			m_timer.Enabled = true;
		}

		public void ProgTimerEventProcessor(Object myObject,EventArgs myEventArgs)
		{
			// A duration of zero or less leaves the bar untouched on every tick.
			if (0 < m_durationInSeconds)
			{
				// Elapsed share of the duration. With 20 seconds and 5 left: 100 - 500/20 = 75.
				m_percentDownload = Math.Min(100, 100 - (100 * m_countdownCounter) / m_durationInSeconds);
				if (m_percentDownload > m_lastPercentDownload)
				{
					m_lastPercentDownload = m_percentDownload;

					SetPercentage(m_percentDownload);
				}
				// The counter goes down to -1, and the branch below runs on the tick after it gets
				// there.
				if (-1 < m_countdownCounter)
				{
					m_countdownCounter--;
				}
				else
				{
					// Only iLAMP_WARMUP_BAR times out here. The counter stays at -1, so the
					// timeout event and the calibration request repeat every second until the
					// timer is stopped.
					if (iLAMP_WARMUP_BAR == m_progressBarType)
					{
						if (this.ClickEvent != null)
						{
							ClickEvent(this, new ButtonEventArgs(Utils.Button.TimeoutLampWarmup));
						}

						Messages.ImageCalibration(true);
					}
					else
					{
						m_countdownCounter = m_durationInSeconds;
						m_lastPercentDownload = 0;
						SetPercentage(0);
					}
				}
			}
		}
		/// <summary>
		/// Draws the bar's value as centred text in the shared 14-point font, directly onto the
		/// bar's surface.
		/// </summary>
		protected void DrawPercent(Object sender, PaintEventArgs e)
		{
			String drawString = m_progressbar.Value + "%";
			if (null != drawString)
			{
				using (Graphics g = m_progressbar.CreateGraphics())
				{
					using (SolidBrush drawBrush = new SolidBrush(Utils.colorLABEL_TEXT))
					{			
						SizeF s = g.MeasureString(drawString, m_font);
						g.DrawString(drawString, m_font, drawBrush, (m_progressbar.Width/2-s.Width/2), ((m_progressbar.Height-s.Height)/2));
					}
				}
			}
		}


		private void DownloadProgress_Load(Object a_objectSender, EventArgs a_eventargs)
		{
			// Only the cancellable lamp warm-up gets a button area. OnClickButton turns its Cancel
			// into CancelLampWarmup.
			if (iLAMP_WARMUP_BAR == m_progressBarType)
			{
				if (m_buttonarea == null)
				{
					m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.CountDownPopUp, m_yOffsetInPixels);
					m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
                    
					int m_ButtonAreaHeight = m_buttonarea.AreaHeight;
				}
			}

			if (m_pictureboxBack == null)
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Location = new Point(0, 0);
				m_pictureboxBack.Width = 320;
				// Leaves the lamp warm-up's button area uncovered.
				m_pictureboxBack.Height = 240 - (m_buttonarea != null ? m_buttonarea.AreaHeight : 0);
				// The backing is a bitmap filled once with the dark background colour.
				m_pictureboxBack.Image = new Bitmap(m_pictureboxBack.Width, m_pictureboxBack.Height);
				using (SolidBrush backbrush = new SolidBrush(Utils.colorMID_BACKGROUND_DARK))
				{
					using (Graphics g = Graphics.FromImage(m_pictureboxBack.Image))
					{
						g.FillRectangle(backbrush, m_pictureboxBack.Bounds);
					}
				}
	
				Utils.UseParent(ref m_pictureboxBack, this);
				m_pictureboxBack.Parent = this;
				m_pictureboxBack.BringToFront();
            }
			if (m_textBack == null)
			{
				m_textBack = new PictureBox();
				m_textBack.Location = new Point(0, 90);
				m_textBack.Width = 320;
				// Measures one character on the backing bitmap to size the band for two lines of
				// text. The cast binds before the multiply, so a height of 22.6 gives 22*2+5 = 49.
				using (var g = Graphics.FromImage(m_pictureboxBack.Image))
				{
					SizeF s = g.MeasureString("A", m_font);		// measure only to retrieve the char height
					m_textBack.Height = (int)s.Height*2 + 5;
				}
				
				m_textBack.Parent = this;

				if (m_textarea == null)
				{
					m_textarea = new TextArea(m_textBack);
				}

			}

			if (m_progressbar == null)
			{
				// The bar sits 20 pixels in from each side of the 320-pixel width and 5 pixels
				// below the text band.
				m_progressbar = new ProgressBarEx
				{
					ShowPercent = true,
					PercentFont = new Font(Settings.GetCurrentFont(), 14, FontStyle.Regular),
					BackgroundDrawMethod = ProgressBarEx.DrawMethod.Tile,
					BackgroundLeadingSize = 0,
					BackgroundPicture = Utils.GetGraphic("Progress.Progressframe.png", Utils.colorMID_BACKGROUND),
					BackgroundTrailingSize = 0,
					ForegroundDrawMethod = ProgressBarEx.DrawMethod.Tile,
					ForegroundLeadingSize = 0,
					ForegroundPicture = Utils.GetGraphic("Progress.ProgressComplete.png", Utils.colorMID_BACKGROUND),
					ForegroundTrailingSize = 0,
					Location = new Point(20, m_textBack.Bottom + 5),
					Marquee = ProgressBarEx.MarqueeStyle.TileWrap,
					MarqueeWidth = 10,
					Maximum = 100,
					Minimum = 0,
					Name = "progressBar5",
					OverlayDrawMethod = ProgressBarEx.DrawMethod.Stretch,
					OverlayLeadingSize = 0,
					OverlayPicture = null,
					OverlayTrailingSize = 0,
					Size = new System.Drawing.Size(280, 40),
					Type = ProgressBarEx.BarType.Progress,
					Value = 0,
					Visible = true,
					Parent = this
				};

				m_progressbar.BringToFront();
			}

			// Lamp types get no title here, so their text area stays empty.
			if (iDOWNLOAD_BAR == m_progressBarType || iDOWNLOAD_COMPONENT_BAR == m_progressBarType)
			{
				m_titleString = ResourceString.LoadStr("DOWNLOADING_WAIT"); 
				m_textarea.Text = m_titleString;
			}
			else if (iSELF_TEST_BAR == m_progressBarType)
			{
				m_titleString = ResourceString.LoadStr("SELF_TEST_WAIT");
				m_textarea.Text = m_titleString;
			}

			SetPercentage(0);
		}

		/// <summary>
		/// Releases the timer first so that no tick fires after the controls are gone, then
		/// disposes the child controls and the shared font.
		/// </summary>
		private void DownloadProgress_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_timer != null)
			{
				m_timer.Enabled = false;
				m_timer.Dispose();
				m_timer = null;			
			}

			if (m_buttonarea != null)
			{
				m_buttonarea.Dispose();
				m_buttonarea = null;
			}

			if (m_pictureboxBack != null)
			{
				if (m_pictureboxBack.Image != null)
					m_pictureboxBack.Image.Dispose();
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;			
			}
			
			if (m_textBack != null)
			{
				m_textBack.Dispose();
				m_textBack = null;			
			}

			if (m_progressbar.PercentFont != null)
			{
				m_progressbar.PercentFont.Dispose();
				m_progressbar.PercentFont = null;
			}

			if (m_progressbar != null)
			{
				m_progressbar.Dispose();
				m_progressbar = null;			
			}

			if (m_font != null)
			{
				m_font.Dispose();
				m_font = null;			
			}
		}

		/// <summary>
		/// Only Cancel is passed on, as CancelLampWarmup. Other buttons are ignored.
		/// </summary>
		private void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			Utils.Button button = a_buttoneventargs.Button;

			switch(button)
			{
				case Utils.Button.Cancel :
					if (this.ClickEvent != null)
					{
						ClickEvent(this, new ButtonEventArgs(Utils.Button.CancelLampWarmup));
					}
						break;
				default :
					break;
			}
		}

		/// <summary>
		/// Painting is left to the child controls. The form draws neither a foreground nor a
		/// background of its own.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
	}
}
