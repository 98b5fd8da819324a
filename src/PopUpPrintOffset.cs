/*
 * Lets the operator adjust a print offset on a touch pop-up and send it to the scanner. The Load
 * handler builds the controls once. The working values m_printOffsetInches and m_printOffsetMM
 * start from Settings and change only in memory as the increment and decrement buttons are tapped
 * or held; a 500 ms timer gives coarse steps while a button is held. Settings.PrinterUnits decides
 * which of the two values is edited, shown and sent. Go writes the working value to Settings,
 * sends it through MessageMgr to the SCB client and raises ClickEvent, while Cancel reloads the
 * stored value, and both then hide the form.
 */
namespace EvteTo
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public class PopUpPrintOffset : GardeRia
	{
		/// <summary>
		/// Backing delegate for ClickEvent; it is raised only on Go, and always with Button.OK.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler m_clickEvent;
		private PictureBox m_pictureboxBack = null;
		private PictureBox m_pictureboxLabelBack = null;
		private System.Windows.Forms.Label m_printOffsetLabel = null;
		private PictureButton m_buttonIncrement = null;
		private PictureButton m_buttonDecrement = null;
		
		/// <summary>
		/// Working copies read from Settings when the form is constructed. Edits change only these
		/// until Go stores them, and Cancel reloads them from Settings.
		/// </summary>
		private decimal m_printOffsetInches = Settings.PrintOffsetInches;
		private decimal m_printOffsetMM = Settings.PrintOffsetMM;

		/// <summary>
		/// Drives press-and-hold stepping: the MouseDown handlers enable it, the MouseUp handlers
		/// disable it, and it ticks every 500 ms while enabled.
		/// </summary>
		private Timer m_timer = null;
		/// <summary>
		/// Set by each timer tick so that the Click following a hold does not add a fine step on
		/// top of the coarse ones.
		/// </summary>
		private bool m_courseadjustment = false;
		/// <summary>
		/// Set by whichever of OnClick or a MouseUp handler runs first after a press, so one tap
		/// applies exactly one fine step; it is reset on MouseDown.
		/// </summary>
		private bool m_clickeventhandled = false;
		/// <summary>
		/// Direction for timer ticks: true adds and false subtracts. It is chosen on MouseDown, and
		/// only when the timer was stopped.
		/// </summary>
		private bool m_timerIncrement = true;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Decimal.ToString keeps the value's scale, so 1.0 plus 0.125 shows as 1.125 and 0 plus
		/// 1.0 shows as 1.0; a space and the localized unit abbreviation follow.
		/// </summary>
		private void PopUpPrintOffsetInchesTextLoad(decimal printOffsetInches)
		{
			m_printOffsetLabel.Text = printOffsetInches.ToString();
			m_printOffsetLabel.Text += " ";
			m_printOffsetLabel.Text += ResourceString.LoadStr("PRINTER_UNITS_ENGLISH_ABBREV");
		}

		/// <summary>
		/// The N0 format rounds to a whole number with group separators for the current culture, so
		/// a working value of 28.0 displays as 28 followed by the metric abbreviation.
		/// </summary>
		private void PopUpPrintOffsetMMTextLoad(decimal printOffsetMM)
		{
			m_printOffsetLabel.Text = printOffsetMM.ToString("N0");
			m_printOffsetLabel.Text += " ";
			m_printOffsetLabel.Text += ResourceString.LoadStr("PRINTER_UNITS_METRIC_ABBREV");
		}
		
		//---------------------------------------------------------------------
		// Constructor
		//
		/// <summary>
		/// Constructs a print offset pop-up form.
		/// </summary>
		public PopUpPrintOffset()
			: base()
		{
			SetTitle(ResourceString.LoadStr("PRINT_OFFSET"));
		}

		/// <summary>
		/// Initialize and Clean up any used resources.
		/// </summary>
		private void PopUpPrintOffset_Load(object a_objectSender, EventArgs a_eventargs)
		{
			// Let base class do stuff.
			GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);

			// Load the background light gray picture box.
			//
			if (null == m_pictureboxBack)
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Location = new Point(0, 0);
				m_pictureboxBack.Width = ClientRectangle.Width;
				// The background panel spans the full client width, and its height is 197 pixels
				// less the count area's height.
				m_pictureboxBack.Height = 197 - CountArea.CountAreaHeight();
				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;

				Utils.UseParent(ref m_pictureboxBack, this);
				m_pictureboxBack.BringToFront();
			}
			
			// Load the label object.
			//
			if (null == m_pictureboxLabelBack)
			{
				// The increment image is loaded only to size the edit box. The box is two button
				// heights plus 4 pixels tall, centered vertically on the background panel and
				// inset 10 pixels from each side; the bitmap is disposed when the block ends.
				using (Bitmap buttonup = (Bitmap)Utils.GetGraphic("Selection.IncrementUp.png", Utils.color_SelectedItem))
				{
					m_pictureboxLabelBack = new PictureBox();
					m_pictureboxLabelBack.Bounds = new Rectangle(10, m_pictureboxBack.Top + (m_pictureboxBack.Height / 2) - buttonup.Height, m_pictureboxBack.Width - 20, (buttonup.Height*2)+4);
					// The box's look is painted once into its own bitmap: first a filled
					// background, then a one-pixel outline over it, so the outline must be drawn
					// second to stay visible.
					m_pictureboxLabelBack.Image = new Bitmap(m_pictureboxLabelBack.Width, m_pictureboxLabelBack.Height);

					using (Graphics g = Graphics.FromImage(m_pictureboxLabelBack.Image))
					{
						// Create a rectangle for the picture box.
						Rectangle rect = new Rectangle(0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height - 1);
						using (SolidBrush brush = new SolidBrush(Utils.editControlbackground))
						{
							g.FillRectangle(brush, rect);
						}
					}
				
					using (Graphics g = Graphics.FromImage(m_pictureboxLabelBack.Image))
					{
						// Create a rectangle for the picture box.
						Rectangle rect = new Rectangle(0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height - 1);
						// Color the rectangle outline.
						using (Pen pen = new Pen(Utils.editControlOutline))
						{
							g.DrawRectangle(pen, rect);
						}
					}
				
					m_pictureboxLabelBack.BackColor = Utils.color_SelectedItem;
				}

				m_pictureboxLabelBack.Parent = this;
				m_pictureboxLabelBack.BringToFront();
			}

			if (null == m_buttonIncrement)
			{
				m_buttonIncrement = new PictureButton();
				m_buttonIncrement.Parent = this;
				m_buttonIncrement.ForeColor = Utils.colorLABEL_TEXT;
				m_buttonIncrement.BackColor = Utils.color_GCG_LT_GRAY;
				m_buttonIncrement.BackgroundImage = Utils.GetGraphic("Selection.IncrementUp.png");
				m_buttonIncrement.PressedImage = Utils.GetGraphic("Selection.IncrementDown.png");
				m_buttonIncrement.IsTextCentered = true;
				// Placed inside the right edge of the edit box, 2 pixels in from its right and top
				// edges, and sized to its image.
				m_buttonIncrement.Bounds = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_pictureboxLabelBack.Top + 2, m_buttonIncrement.BackgroundImage.Width, m_buttonIncrement.BackgroundImage.Height);
				// Click, MouseDown and MouseUp together tell a tap from a hold; see OnClick and
				// the mouse handlers.
				m_buttonIncrement.Click += new EventHandler(OnClick);
				m_buttonIncrement.MouseDown += new MouseEventHandler(m_buttonIncrement_MouseDown);
				m_buttonIncrement.MouseUp += new MouseEventHandler(m_buttonIncrement_MouseUp);
				m_buttonIncrement.BringToFront();
			}
			
			if (null == m_buttonDecrement)
			{
				m_buttonDecrement = new PictureButton();
				m_buttonDecrement.Parent = this;
				m_buttonDecrement.ForeColor = Utils.colorLABEL_TEXT;
				m_buttonDecrement.BackColor = Utils.color_GCG_LT_GRAY;
				m_buttonDecrement.BackgroundImage = Utils.GetGraphic("Selection.DecrementUp.png");
				m_buttonDecrement.PressedImage = Utils.GetGraphic("Selection.DecrementDown.png");
				m_buttonDecrement.IsTextCentered = true;
				// Sits directly beneath the increment button in the same column; its left edge is
				// computed from the increment image's width.
				m_buttonDecrement.Bounds = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_buttonIncrement.Bottom, m_buttonDecrement.BackgroundImage.Width, m_buttonDecrement.BackgroundImage.Height);
				m_buttonDecrement.Click += new EventHandler(OnClick);
				m_buttonDecrement.MouseDown += new MouseEventHandler(m_buttonDecrement_MouseDown);
				m_buttonDecrement.MouseUp += new MouseEventHandler(m_buttonDecrement_MouseUp);
				m_buttonDecrement.BringToFront();
			}
			// Raised again on every Load so that the buttons stay above the edit box and the
			// label.
			m_buttonDecrement.BringToFront();
			m_buttonIncrement.BringToFront();
					
			if (null == m_printOffsetLabel)
			{
				// The shared font field is created only if it is still null.
				if (null == m_Font)
				{
					m_Font = Utils.CreateFont(20);
				}

				m_printOffsetLabel = Utils.CreateLabel(this);
				m_printOffsetLabel.Font = m_Font;
				// The label shows the stored setting for the active unit system, which matches the
				// working value when the form first loads.
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					// show inches
					PopUpPrintOffsetInchesTextLoad(Settings.PrintOffsetInches);
				}
				else
				{
					// show mm
					PopUpPrintOffsetMMTextLoad(Settings.PrintOffsetMM);
				}				
				m_printOffsetLabel.TextAlign = ContentAlignment.TopCenter;
				Size szPrintOffset = Utils.GetTextSize(m_printOffsetLabel);
				// Vertically centered in the edit box. It runs from x = 11 to the decrement
				// button's left edge, so the centered text ends before the buttons.
				m_printOffsetLabel.Bounds = new Rectangle(11, m_pictureboxLabelBack.Top + (m_pictureboxLabelBack.Bottom - m_pictureboxLabelBack.Top) / 2 - (szPrintOffset.Height / 2), m_buttonDecrement.Left - 11, szPrintOffset.Height);
				m_printOffsetLabel.ForeColor = Color.White;
				m_printOffsetLabel.BackColor = Utils.color_GCG_DK_GRAY;
				m_printOffsetLabel.BringToFront();
			}

			if (null == m_timer)
			{
				// Created stopped; only the MouseDown handlers enable it.
				m_timer = new Timer();
				m_timer.Tick += new EventHandler(TimerEventProcessor);
				m_timer.Interval = 500;
			}
			}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void PopUpPrintOffset_Close(object sender, System.ComponentModel.CancelEventArgs e)
		{			
			GardeRia_Closing(sender, e);
		}
		
		//---------------------------------------------------------------------
		// Event handlers
		//
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// ZERO holds 100, and the second constant holds 0.03937 (3937 with a scale of 5); both
			// are used to build the integer sent to the scanner.
			decimal ZERO = new decimal(100);
			decimal POINTZEROZEROONEINCH = new decimal(3937, 0, 0, false, (byte)5);
			switch(a_buttoneventargs.Button)
			{
				case Utils.Button.Go:
					
					// Only the value for the active unit system is stored and sent. For example,
					// 1.125 inches times 100 is 112.5, which the int cast truncates to 112; 25 mm
					// times 0.03937 times 100 is 98.425, which is sent as 98.
					if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
					{
						Settings.PrintOffsetInches = m_printOffsetInches;
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.PrintOffset, OCPClient.SCB, (int)(Settings.PrintOffsetInches * ZERO)));
					}
					else
					{
						Settings.PrintOffsetMM = m_printOffsetMM;
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.PrintOffset, OCPClient.SCB, (int)(Settings.PrintOffsetMM * POINTZEROZEROONEINCH * ZERO)));
					}
					// Listeners receive Button.OK rather than Go.
					if(m_clickEvent != null)
					{
						m_clickEvent(this, new ButtonEventArgs(Utils.Button.OK));
					}
					break;

				// Cancel discards edits by reloading the working value from Settings and redrawing
				// the label, then leaves the switch to hide the form.
				case Utils.Button.Cancel:
					if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
					{
						m_printOffsetInches = Settings.PrintOffsetInches;
						PopUpPrintOffsetInchesTextLoad(m_printOffsetInches);
					} 
					else
					{
						m_printOffsetMM = Settings.PrintOffsetMM;
						PopUpPrintOffsetMMTextLoad(m_printOffsetMM);
					}
					break;

				default:
					// Any other button, including the Yes that OnClickItem simulates, returns here
					// without hiding the form.
					return;
			}
			GardeRia_Hide();
		}
		
		/// <summary>
		/// Resets both flags for a new press. The timer's first tick comes 500 ms later, so a tap
		/// released sooner gets no coarse step.
		/// </summary>
		private void m_buttonIncrement_MouseDown(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment = false;
			m_clickeventhandled = false;
			if (false == m_timer.Enabled) 
			{ 
				m_timer.Enabled = true; 
				m_timerIncrement = true; 
			}
		}

		/// <summary>
		/// Stopping the timer first ends coarse stepping. The fine step of 0.125 inch or 3 mm is
		/// applied here only if OnClick has not already handled this press.
		/// </summary>
		private void m_buttonIncrement_MouseUp(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_timer.Enabled = false;
			if(false == m_clickeventhandled)
			{
				m_clickeventhandled = true;
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					AddButtonClickInches(new decimal(125, 0, 0, false, (byte)3)); // 0.125
				}
				else
				{
					AddButtonClickMM(new decimal(30, 0, 0, false, (byte)1)); // 3.0
				}
			}
		}

		/// <summary>
		/// Same as the increment press, except that ticks will subtract.
		/// </summary>
		private void m_buttonDecrement_MouseDown(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment = false;
			m_clickeventhandled = false;
			if (false == m_timer.Enabled) 
			{ 
				m_timer.Enabled = true; 
				m_timerIncrement = false; 
			}
		}

		private void m_buttonDecrement_MouseUp(object a_objectSender, MouseEventArgs a_mouseeventargs)
		{
			m_timer.Enabled = false;
			if(false == m_clickeventhandled)
			{
				m_clickeventhandled = true;
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					SubtractButtonClickInches(new decimal(125, 0, 0, false, (byte)3)); // 0.125
				}
				else
				{
					SubtractButtonClickMM(new decimal(30, 0, 0, false, (byte)1)); // 3.0
				}
			}
		}

		/// <summary>
		/// Each tick applies a coarse step of 1.0 inch or 25 mm in the chosen direction. For
		/// example, holding increment for about 1.5 seconds gives three ticks, taking 2.000 inches
		/// to 5.000.
		/// </summary>
		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs) 
		{ 
			// Marks the press as a hold so that OnClick skips its fine step.
			m_courseadjustment = true;
			if (true == m_timerIncrement )
			{
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					AddButtonClickInches(new decimal(10, 0, 0, false, (byte)1)); // 1.0
				}
				else
				{
					AddButtonClickMM(new decimal(250, 0, 0, false, (byte)1)); // 25.0
				}
			}
			else
			{
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					SubtractButtonClickInches(new decimal(10, 0, 0, false, (byte)1)); // 1.0
				}
				else
				{
					SubtractButtonClickMM(new decimal(250, 0, 0, false, (byte)1)); // 25.0
				}
			}
		}

		/// <summary>
		/// OnClickButton takes its default branch for Yes and returns, so the form stays open and
		/// no value changes.
		/// </summary>
		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			// We need to simulate a button event :-(
			// A/o we only have one combo button.
			OnClickButton(a_objectSender, new ButtonEventArgs(Utils.Button.Yes));
		}

		/// <summary>
		/// Shared Click handler for both buttons; the sender decides the direction.
		/// </summary>
		private void OnClick(object a_objectSender, EventArgs a_eventargs)
		{
			if(null == a_objectSender)
			{
				return;
			}
			// Marking the press handled before anything else keeps the MouseUp handlers from
			// adding a second fine step.
			if(m_clickeventhandled)
			{
				return;
			}
			m_clickeventhandled = true;
			// We are premptively incrementing or decrementing via the up/down timer.
			if(m_courseadjustment)
			{
				// After a hold the coarse ticks take the place of the fine step, and clearing the
				// flag lets the next tap count.
				m_courseadjustment = false;
				return;
			}
			
			// Increment.
			if(m_buttonIncrement == a_objectSender)
			{
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					AddButtonClickInches(new decimal(125, 0, 0, false, (byte)3)); // 0.125
				}
				else
				{
					AddButtonClickMM(new decimal(30, 0, 0, false, (byte)1)); // 3.0
				}
			}
			else if(m_buttonDecrement == a_objectSender)
			{
				if (Settings.PrinterUnitsType.English == Settings.PrinterUnits)
				{
					SubtractButtonClickInches(new decimal(125, 0, 0, false, (byte)3)); // 0.125
				}
				else
				{
					SubtractButtonClickMM(new decimal(30, 0, 0, false, (byte)1)); // 3.0
				}
			}
		}

		/// <summary>
		/// The four step helpers change only the working value and redraw the label; nothing is
		/// stored or sent until Go.
		/// </summary>
		private void AddButtonClickInches(decimal clickValueInches)
		{
			m_printOffsetInches += clickValueInches;
			PopUpPrintOffsetInchesTextLoad(m_printOffsetInches);
		}

		private void SubtractButtonClickInches(decimal clickValueInches)
		{
			m_printOffsetInches -= clickValueInches;
			PopUpPrintOffsetInchesTextLoad(m_printOffsetInches);
		}


		private void AddButtonClickMM(decimal clickValueMM)
		{
			m_printOffsetMM += clickValueMM;
			PopUpPrintOffsetMMTextLoad(m_printOffsetMM);
		}

		private void SubtractButtonClickMM(decimal clickValueMM)
		{
			m_printOffsetMM -= clickValueMM;
			PopUpPrintOffsetMMTextLoad(m_printOffsetMM);
		}

		private void RefreshText()
		{
		}

		/// <summary>
		/// Centers the label on the given point using the measured text size, and makes it 10
		/// pixels wider than the text.
		/// </summary>
		private void CenterText(ref System.Windows.Forms.Label a_label, int a_centerX, int a_centerY)
		{
			Size sizeText = Utils.GetTextSize(a_label);
			a_label.Left = a_centerX - sizeText.Width / 2;
			a_label.Top = a_centerY - sizeText.Height / 2;
			a_label.Width = sizeText.Width + 10;
			a_label.Height = sizeText.Height;
		}
		
		/// <summary>
		/// The empty body means the base class does not paint the form's background.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) 
		{
		}

		//---------------------------------------------------------------------
		// IDisposable Implementation
		//
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(null != components)
				{
					components.Dispose();
				}
			}
			
			// Each button is detached from its handlers before disposal, and each field is set to
			// null so a second Dispose call skips it.
			if(disposing)
			{
				// Get rid of resources for the background pictureboxes.
				if(null != m_pictureboxBack)
				{
					m_pictureboxBack.Dispose();
					m_pictureboxBack = null;
				}

				if(null != m_pictureboxLabelBack)
				{
					Image imageLabelBack = m_pictureboxLabelBack.Image;
					m_pictureboxLabelBack.Image = null;
					m_pictureboxLabelBack.Dispose();
					m_pictureboxLabelBack = null;
					if(null != imageLabelBack)
					{
						imageLabelBack.Dispose();
					}
				}

				// Get rid of the resources for the text label.
				if(null != m_printOffsetLabel)
                {
                    m_printOffsetLabel.Dispose();
                    m_printOffsetLabel = null;
                }				
				if(null != m_buttonIncrement)
				{
					m_buttonIncrement.Click -= new EventHandler(OnClick);
					m_buttonIncrement.MouseDown -= new MouseEventHandler(m_buttonIncrement_MouseDown);
					m_buttonIncrement.MouseUp -= new MouseEventHandler(m_buttonIncrement_MouseUp);
					m_buttonIncrement.Dispose();
					m_buttonIncrement = null;
				}
				if(null != m_buttonDecrement)
				{
					m_buttonDecrement.Click -= new EventHandler(OnClick);
					m_buttonDecrement.MouseDown -= new MouseEventHandler(m_buttonDecrement_MouseDown);
					m_buttonDecrement.MouseUp -= new MouseEventHandler(m_buttonDecrement_MouseUp);
					m_buttonDecrement.Dispose();
					m_buttonDecrement = null;
				}
			}

			base.Dispose( disposing );
			// Traced on every Dispose call, whether or not disposing is true.
			SystemManager.Trace("PrintOffset dispose");
		}

		protected override void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // PopUpPrintOffset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Name = "PopUpPrintOffset";
            this.Text = "PopUpPrintOffset";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpPrintOffset_Close);
            this.Load += new System.EventHandler(this.PopUpPrintOffset_Load);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// The Synchronized accessors lock the form instance while the delegate is combined or
		/// removed.
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_clickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_clickEvent -= value;
			}
		}
	}
}
