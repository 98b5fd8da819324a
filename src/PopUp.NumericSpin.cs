/*
 * Numeric entry dialog that holds an integer, changes it by a fixed step within a range, and shows
 * it either as a plain integer or divided by m_divisor with a fixed number of decimals. The
 * constructor and the Set methods must run before the form loads; Load builds the controls and
 * timers once and shows the starting value. Pressing a step button starts a repeat timer at 500 ms
 * and a second timer that halves that interval every second, so holding speeds up; release stops
 * both and restores 500 ms. The flags m_clickeventhandled and m_courseadjustment keep Click and
 * MouseUp from stepping twice for one press. Go or Cancel raises ClickEvent with NumericSpinOK or
 * NumericSpinCancel and hides the form, and the caller then reads Value.
 */
namespace EvteTo
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for PopUpNumericSpin.
	/// </summary>
	public class PopUpNumericSpin : GardeRia
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="a_bDisposing"></param>
		protected override void Dispose(bool a_bDisposing)
		{
			if (a_bDisposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Child controls are released only on an explicit Dispose; the finalizer path skips
			// Cleanup.
			if (a_bDisposing)
			{
				Cleanup();
			}

			base.Dispose(a_bDisposing);		
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpNumericSpin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Name = "PopUpNumericSpin";
			this.Text = "PopUpNumericSpin";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpNumericSpin_Close);
            this.Load += new System.EventHandler(this.PopUpNumericSpin_Load);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Backing delegate for ClickEvent; it is raised only for Go and Cancel.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler ClickEvent_Value;

		/// <summary>
		/// Called when the on screen button is clicked
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			add
			{
				lock(this)
				{
					ClickEvent_Value += value;
				}
			}
			remove
			{
				lock(this)
				{
					ClickEvent_Value -= value;
				}
			}
		}    

		private PictureBox m_pictureboxBack;
		private PictureBox m_pictureboxLabelBack;

		private int m_minValue=0;
		/// <summary>
		/// The default range is 0 to Int32.MaxValue, which the first constructor keeps; the other
		/// two constructors narrow it to 0..10.
		/// </summary>
		private int m_maxValue=Int32.MaxValue;
		
		private int m_value;
		private int m_incrementValue;
		/// <summary>
		/// With the default of 1, SetValueText always shows a plain integer, whatever the decimal
		/// setting.
		/// </summary>
		private int m_divisor=1;
		private int m_decimalPoints;

		private Label m_label;
		private PictureButton m_buttonIncrement;
		private PictureButton m_buttonDecrement;

		private Timer m_timer;
		private Timer m_incrementTimer;

		/// <summary>
		/// Set by every repeat tick, so that OnClick knows the press has already stepped the value
		/// and skips its own step.
		/// </summary>
		private bool m_courseadjustment;
		private bool m_timerIncrement = true;
		/// <summary>
		/// Cleared on MouseDown and set by OnClick or MouseUp; whichever of the two sees it clear
		/// performs the single step for a short press.
		/// </summary>
		private bool m_clickeventhandled;

		/// <summary>
		/// Stays null until SetDecimalPlaces is called; it is read only when m_divisor is not 1 and
		/// decimals are non-zero.
		/// </summary>
		private string m_formatString;

		/// <summary>
		/// Constructor for Dialog
		/// </summary>
		/// <param name="a_title">Title of Dialog</param>
		/// <param name="a_value"></param>
		/// <param name="a_incrementValue"></param>
		public PopUpNumericSpin(string a_title, int a_value, int a_incrementValue)
		{
			SetTitle(a_title);
			// The starting value is not checked against the range; the range is applied only when
			// a step is taken.
			m_value = a_value;
			m_incrementValue = a_incrementValue;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="a_controlParent"></param>
		/// <param name="a_iOffset"></param>
		public PopUpNumericSpin(Control a_controlParent, int a_iOffset)
		{
			m_value = 0;
			SetRange(0,10);
			m_incrementValue = 1;
		}

		public PopUpNumericSpin()
		{
			m_value = 0;
			SetRange(0,10);
			m_incrementValue = 1;
		}


		public void SetRange(int a_minValue, int a_maxValue)
		{
			m_minValue = a_minValue;
			m_maxValue = a_maxValue;
		}

		public void SetIncrement(int a_incrementValue)
		{
			m_incrementValue = a_incrementValue;
		}

		public void SetDivisor( int a_divisorValue )
		{
			m_divisor = a_divisorValue;
		}
		
		/// <summary>
		/// Sets the number of decimal places after the floating point
		/// </summary>
		/// <param name="a_decimalPointsValue">the number of decimal places after the floating point</param>
		public void SetDecimalPlaces(int a_decimalPointsValue)
		{
			m_decimalPoints = a_decimalPointsValue;
			// Builds a custom numeric format: 2 gives "0.00", so 1.5 displays as "1.50".
			m_formatString = "0.";
			for (int i = 1; i <= a_decimalPointsValue; i++ )
			{
				m_formatString += "0";
			}
		}

		protected void PopUpNumericSpin_Load(object a_objectSender, EventArgs a_eventargs)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);

			// Each control is created only while its field is null, so a repeated Load reuses the
			// existing controls.
			if (m_pictureboxBack == null)
			{
				m_pictureboxBack = new PictureBox();

				m_pictureboxBack.Location = new Point(0, 0);

				m_pictureboxBack.Width = ClientRectangle.Width;
				// The grey backdrop spans the full width, and its height is 197 minus the
				// count-area height.
				m_pictureboxBack.Height = 197 - CountArea.CountAreaHeight();

				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
				Utils.UseParent(ref m_pictureboxBack, this);

				m_pictureboxBack.BringToFront();
			}

			if (m_pictureboxLabelBack == null)
			{
				// The bitmap is loaded only to size the value box from its height and is disposed
				// right after.
				using (Bitmap bitmap = Utils.GetGraphic("Selection.IncrementUp.png"))
				{
					m_pictureboxLabelBack = new PictureBox();

					// The box is two button images tall plus 4 px. Its top sits one image height
					// above the backdrop's middle, so the box is centred on it.
					m_pictureboxLabelBack.Bounds = new Rectangle(10, (m_pictureboxBack.Top + (m_pictureboxBack.Height / 2) - bitmap.Height), m_pictureboxBack.Width - 20, (bitmap.Height * 2) + 4);
					m_pictureboxLabelBack.Image = new Bitmap(m_pictureboxLabelBack.Width, m_pictureboxLabelBack.Height);
					
					using (Graphics graphics = Graphics.FromImage(m_pictureboxLabelBack.Image))
					{
						Rectangle bounds = new Rectangle (0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height - 1);
						using (SolidBrush brush = new SolidBrush (Utils.editControlbackground))
						{
							graphics.FillRectangle (brush, bounds);
						}
					}
					
					using (Graphics graphics = Graphics.FromImage(m_pictureboxLabelBack.Image))
					{
						Rectangle bounds = new Rectangle (0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height-1);
						using (Pen pen = new Pen (Utils.editControlOutline))
						{
							graphics.DrawRectangle (pen, bounds);
						}
					}

					m_pictureboxLabelBack.BackColor = Utils.color_GCG_LT_GRAY;
				}
				m_pictureboxLabelBack.Parent = this;
				m_pictureboxLabelBack.BringToFront();
			}

			if (m_buttonIncrement == null)
			{
				m_buttonIncrement               = new PictureButton();
				m_buttonIncrement.Parent        = this;
				m_buttonIncrement.ForeColor     = Utils.colorLABEL_TEXT;
				m_buttonIncrement.BackColor     = Utils.editControlbackground;
				m_buttonIncrement.BackgroundImage  = Utils.GetGraphic("Selection.IncrementUp.png");
				m_buttonIncrement.PressedImage = Utils.GetGraphic("Selection.IncrementDown.png");
				
				m_buttonIncrement.IsTextCentered = true;
				// The increment button sits inside the box's right edge, inset 2 px; the decrement
				// button is placed directly below it.
				m_buttonIncrement.Bounds         = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_pictureboxLabelBack.Top + 2, m_buttonIncrement.BackgroundImage.Width, m_buttonIncrement.BackgroundImage.Height);
				m_buttonIncrement.Click         += new EventHandler(OnClick);
				m_buttonIncrement.MouseDown     += new MouseEventHandler(m_buttonIncrement_MouseDown);
				m_buttonIncrement.MouseUp       += new MouseEventHandler(m_buttonIncrement_MouseUp);
				m_buttonIncrement.BringToFront();
			}

			if (m_buttonDecrement == null)
			{
				m_buttonDecrement               = new PictureButton();
                m_buttonDecrement.Parent        = this;
				m_buttonDecrement.ForeColor     = Utils.colorLABEL_TEXT;
				m_buttonDecrement.BackColor     = Utils.editControlbackground;	
				m_buttonDecrement.BackgroundImage  = Utils.GetGraphic("Selection.DecrementUp.png");
				m_buttonDecrement.PressedImage = Utils.GetGraphic("Selection.DecrementDown.png");

				m_buttonDecrement.IsTextCentered = true;
				// Uses the increment image width for X, so both buttons line up in one column.
				m_buttonDecrement.Bounds         = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_buttonIncrement.Bottom , m_buttonDecrement.BackgroundImage.Width, m_buttonDecrement.BackgroundImage.Height);
				m_buttonDecrement.Click         += new EventHandler(OnClick);
				m_buttonDecrement.MouseDown     += new MouseEventHandler(m_buttonDecrement_MouseDown);
				m_buttonDecrement.MouseUp       += new MouseEventHandler(m_buttonDecrement_MouseUp);
				m_buttonDecrement.BringToFront();
			}

			// Brings both buttons above the value box on every Load, including when no controls
			// were created.
			m_buttonDecrement.BringToFront();
			m_buttonIncrement.BringToFront();

			if (m_label == null)
			{
				if (m_Font == null)
				{
					m_Font = Utils.CreateFont(20);
				}

				m_label             = Utils.CreateLabel(this);
				m_label.Font        = m_Font;

				SetValueText(m_value);
				
				// Center the label
				m_label.TextAlign		= System.Drawing.ContentAlignment.MiddleCenter;
				Size nameSize           = Utils.GetTextSize(m_label);
				
				// Centres the label vertically in the value box. Its right edge is the decrement
				// button's left edge: 11 + (Left - 11).
				m_label.Bounds          = new System.Drawing.Rectangle(
					11,
					m_pictureboxLabelBack.Top + ((m_pictureboxLabelBack.Bottom - m_pictureboxLabelBack.Top) / 2) - (nameSize.Height / 2),
					m_buttonDecrement.Left - 11,
					nameSize.Height);

				m_label.ForeColor       = Color.White;
				m_label.BackColor       = Utils.color_GCG_DK_GRAY;
				
				m_label.BringToFront();
			}

			if (m_timer == null)
			{
				m_timer = new Timer();
				m_timer.Tick += new EventHandler(TimerEventProcessor);
				// Repeat rate at the start of a hold; one step every 500 ms.
				m_timer.Interval = 500;
			}

			if (m_incrementTimer == null)
			{
				m_incrementTimer = new Timer();
				m_incrementTimer.Tick += new EventHandler(IncrementTimerEventProcessor);
				// Fires every second during a hold to halve m_timer's interval.
				m_incrementTimer.Interval = 1000;
			}
		}

		private void PopUpNumericSpin_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{
            GardeRia_Closing(sender, e);
		}
        
		private void Cleanup()
		{
			if (m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;
			}
			if (m_incrementTimer != null)
			{
				m_incrementTimer.Dispose();
				m_incrementTimer = null;
			}
			if (m_pictureboxBack != null)
			{
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;
			}
			if (m_pictureboxLabelBack != null)
			{
				if (m_pictureboxLabelBack.Image != null)
					m_pictureboxLabelBack.Image.Dispose();
				m_pictureboxLabelBack.Dispose();
				m_pictureboxLabelBack = null;
			}
			if (m_label != null)
			{
				m_label.Dispose();
				m_label = null;
			}
			if (m_buttonIncrement != null)
			{
				m_buttonIncrement.Click -= new EventHandler(OnClick);
				m_buttonIncrement.MouseDown -= new MouseEventHandler(m_buttonIncrement_MouseDown);
				m_buttonIncrement.MouseUp   -= new MouseEventHandler(m_buttonIncrement_MouseUp);
				m_buttonIncrement.Dispose();
				m_buttonIncrement = null;
			}
			if (m_buttonDecrement != null)
			{
				m_buttonDecrement.Click     -= new EventHandler(OnClick);
				m_buttonDecrement.MouseDown -= new MouseEventHandler(m_buttonDecrement_MouseDown);
				m_buttonDecrement.MouseUp   -= new MouseEventHandler(m_buttonDecrement_MouseUp);
				m_buttonDecrement.Dispose();
				m_buttonDecrement = null;
			}
		}

		/// <summary>
		/// Go and Cancel hide the form after notifying listeners; any other button returns early
		/// and leaves the form open.
		/// </summary>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			switch (a_buttoneventargs.Button) 
			{
				case Utils.Button.Go:
					if(ClickEvent_Value != null)
					{
						ClickEvent_Value(this, new ButtonEventArgs(Utils.Button.NumericSpinOK));
					}
					break;
				case Utils.Button.Cancel:
					if(ClickEvent_Value != null)
					{
						ClickEvent_Value(this, new ButtonEventArgs(Utils.Button.NumericSpinCancel));
					}
					break;
				default:
					return;
			}
			GardeRia_Hide();
		}


		private void m_buttonIncrement_MouseDown(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment    = false;
			m_clickeventhandled   = false;

			// Starts the timers only if they are not already running, so a second MouseDown cannot
			// restart them or change direction.
			if (!m_timer.Enabled) 
			{
				m_timer.Enabled          = true;
				m_incrementTimer.Enabled = true;

				// Tells TimerEventProcessor which way to step while the button is held.
				m_timerIncrement      = true;
			}
		}

		private void m_buttonIncrement_MouseUp(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_timer.Enabled               = false;
			m_incrementTimer.Enabled      = false;

			// Steps here only if OnClick has not handled this press.
			if (!m_clickeventhandled) 
			{
				m_clickeventhandled               = true;
				IncrementValue();
			}
			// Restores the slow rate, so the next hold starts again at 500 ms.
			m_timer.Interval = 500;
		}


		private void m_buttonDecrement_MouseDown(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment    = false;
			m_clickeventhandled   = false;

			if (!m_timer.Enabled) 
			{
				m_timer.Enabled          = true;
				m_incrementTimer.Enabled = true;
				// False makes repeat ticks call DecrementValue.
				m_timerIncrement         = false;
			}
		}


		private void m_buttonDecrement_MouseUp(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_timer.Enabled           = false;
			m_incrementTimer.Enabled  = false;
			if (!m_clickeventhandled) 
			{
				m_clickeventhandled               = true;
				DecrementValue();
			}
			m_timer.Interval = 500;
		}


		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs) 
		{
			// Marks that this press has already changed the value through repetition.
			m_courseadjustment    = true;

			if (m_timerIncrement) 
			{
				IncrementValue();
			}
			else 
			{
				DecrementValue();
			}
		}


		private void IncrementTimerEventProcessor(Object myObject, EventArgs myEventArgs) 
		{
			// Integer halving: 500 becomes 250 after one second, 125 after two and 62 after three.
			if (m_timer.Interval > 1)
			{
				m_timer.Interval /= 2;
			}
		}


		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// Utils.Button.Yes reaches the default branch of OnClickButton, so a list-item click
			// neither raises ClickEvent nor hides the form.
			OnClickButton(a_objectSender, new ButtonEventArgs(Utils.Button.Yes));
		}


		private void OnClick(Object a_objectSender, EventArgs a_eventargs)
		{
			if (a_objectSender == null)
			{
				return;
			}
			// A press that MouseUp has already stepped is not stepped again; setting the flag
			// stops the MouseUp handler from stepping again for the same press.
			if (m_clickeventhandled)
			{
				return;
			}
			m_clickeventhandled   = true;
			if (m_courseadjustment) 
			{
				// After a hold, the click from the release is used up here without another step.
				m_courseadjustment = false;
				return;
			}

			if (m_buttonIncrement == a_objectSender) 
			{
				IncrementValue();
			}
			else if (m_buttonDecrement == a_objectSender) 
			{
				DecrementValue();
			}
		}

		private void CenterText(ref Label a_label, int a_centerX, int a_centerY)
		{
			Size textSize = Utils.GetTextSize(a_label);

			// Centres the label on the given point, with 10 px extra width beyond the measured
			// text.
			a_label.Left = a_centerX - textSize.Width / 2;
			a_label.Top = a_centerY - textSize.Height / 2;
			a_label.Width = textSize.Width+10;
			a_label.Height = textSize.Height;
		}

		/// <summary>
		/// Empty on purpose, so no background is erased or painted behind the child controls.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			
		}

		private void IncrementValue()
		{
			m_value += m_incrementValue;
			// Clamps rather than wraps: value 9, step 3, maximum 10 gives 12, which becomes 10.
			if (m_value > m_maxValue)
			{
				m_value = m_maxValue;
			}
			SetValueText(m_value);
		}

		private void DecrementValue()
		{
			m_value -= m_incrementValue;
			// Mirror of IncrementValue: value 1, step 3, minimum 0 gives -2, which becomes 0.
			if (m_value < m_minValue)
			{
				m_value = m_minValue;
			}
			SetValueText(m_value);
		}

		private void SetValueText(int value)
		{
			// m_label must already exist, so this runs only after Load has created it.
			if (m_divisor == 1 || m_decimalPoints == 0)
			{
				m_label.Text = Convert.ToString(value);
			}
			else
			{
				// Decimal division keeps the exact value: 125 with divisor 100 and format "0.00"
				// shows 1.25.
				m_label.Text = (Convert.ToDecimal(value) / Convert.ToDecimal(m_divisor)).ToString(m_formatString);
			}
		}

		public int Value
		{
			// Neither the range nor the label is applied here; the new number appears only on the
			// next step, or at Load if the label does not yet exist.
			set { m_value = value; }
			get { return m_value; }
		}
	}
}
