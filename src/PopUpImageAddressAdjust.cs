/*
 * Lets the operator change the next image address: a dotted text made of a fixed part and up to
 * three numeric fields. InitIAFields splits the stored address into fields. Load builds one tab
 * per field that the indexing and template formats allow. The up and down buttons change m_value
 * within the range the field's template width allows, and write it back into the active field's
 * string. Switching tabs saves the label into the old field first. Go joins the fields back
 * together, saves the address and messages the scanner only if it changed, then hides like Cancel.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace EvteTo
{
	/// <summary>
	/// Only the form's size, scaling and event wiring are set in InitializeComponent; every visible
	/// control is created in the Load handler and released in Cleanup.
	/// </summary>
	public class PopUpImageAddressAdjust : EvteTo.GardeRia
	{


		#region BOILERPLATE -- NO NEED TO TOUCH

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Sets a fixed 638 x 455 client area with DPI scaling. It hooks Load to build the controls
		/// and Closing to hand closing to the base class.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		protected override void InitializeComponent()
		{
			this.SuspendLayout();

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Name = "PopUpImageAddressAdjust";
			this.Text = "PopUpImageAddressAdjust";
			this.Load += new System.EventHandler(this.PopUpImageAddressAdjust_Load);
			this.Closing += new CancelEventHandler(this.PopUpImageAddressAdjust_Close);

			this.ResumeLayout(false);

		}

		/// <summary>
		/// Disposes the designer container first, then Cleanup releases the controls and tab
		/// bitmaps this class made, and only then does the base form dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			if (disposing)
			{
				Cleanup();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region CUSTOM -- YOUR CODE GOES HERE
		System.Windows.Forms.PictureBox m_pictureboxBack = null;
		System.Windows.Forms.PictureBox m_pictureboxLabelBack = null;
		System.Windows.Forms.Label m_label = null;
		PictureButton m_buttonIncrement = null;
		PictureButton m_buttonDecrement = null;
		/// <summary>
		/// Integer value of the active tab's field; every step changes this value first and then
		/// copies it to the label and the field string.
		/// </summary>
		int m_value = 1;
		/// <summary>
		/// Repeat timer: it runs only while an up or down button is held, and steps the value once
		/// per tick.
		/// </summary>
		System.Windows.Forms.Timer m_timer = null;
		/// <summary>
		/// Direction of the repeat, fixed by whichever button started the timer.
		/// </summary>
		bool m_timerIncrement = true;
		/// <summary>
		/// Set by a timer tick so that the Click arriving after a held press is skipped, because
		/// the ticks have already stepped the value.
		/// </summary>
		bool m_courseadjustment = false;
		/// <summary>
		/// Set once a press has been counted by Click or MouseUp, so that MouseUp does not step the
		/// value again after Click did.
		/// </summary>
		bool m_clickeventhandled = false;

		PictureButton m_TabButtonLevel3 = null;
		PictureButton m_TabButtonLevel2 = null;
		PictureButton m_TabButtonLevel1 = null;
		Bitmap m_bmTabSelected = null;
		Bitmap m_bmTabUnSelected = null;

		/// <summary>
		/// Field strings in stored order: fixed part, then levels 3, 2 and 1. The defaults stay
		/// when the stored address has fewer parts.
		/// </summary>
		string m_IAFieldFixed = "A";
		string m_IAFieldLevel3 = "0";
		string m_IAFieldLevel2 = "0";
		string m_IAFieldLevel1 = "0";
		/// <summary>
		/// Tabs are numbered 3, 2, 1 from left to right; tab 3 always exists and starts selected.
		/// </summary>
		int m_currenttab = 3;

		/// <summary>
		/// Replaced in InitIAFields; if reading the template format throws, this Level3 default is
		/// kept.
		/// </summary>
		IATemplateFormat m_IaTemplateFormat = IATemplateFormat.Level3;

		public PopUpImageAddressAdjust()
		{
			SetTitle(ResourceString.LoadStr("ADJUST_IMAGE_ADDRESS"));
		}

		/// <summary>
		/// Call order matters here. InitIAFields must run before LoadTabImages because the tab
		/// bitmap depends on m_IaTemplateFormat. LoadTabImages must run before the label background
		/// is sized, because that uses m_bmTabSelected.Height.
		/// </summary>
		private void PopUpImageAddressAdjust_Load(object a_objectSender, System.EventArgs a_eventargs)
		{
			this.GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
			InitIAFields();
			LoadTabImages();
			if (m_pictureboxBack == null)
			{
				m_pictureboxBack = new System.Windows.Forms.PictureBox();
				m_pictureboxBack.Location = new Point(0, 0);
				m_pictureboxBack.Width = this.ClientRectangle.Width;
				m_pictureboxBack.Height = 197 - CountArea.CountAreaHeight();
				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
				Utils.UseParent(ref m_pictureboxBack, this);
				m_pictureboxBack.BringToFront();
			}
			if (m_pictureboxLabelBack == null)
			{
                Bitmap bmIncrement = Utils.GetGraphic("Selection.IncrementUp.png");
				m_pictureboxLabelBack = new PictureBox();
                // The frame is inset 10 px on each side. It is two button heights plus 4 px tall,
                // so the stacked up and down buttons fit with 2 px margins. Its top sits one
                // button height above the grey area's centre, shifted down by half a tab height.
                // The bitmap is loaded only to measure it and is disposed straight away.
                m_pictureboxLabelBack.Bounds = new Rectangle(10, (m_pictureboxBack.Top + (m_pictureboxBack.Height / 2)) + (m_bmTabSelected.Height/2) - bmIncrement.Height, m_pictureboxBack.Width - 20, (bmIncrement.Height*2) + 4);
                bmIncrement.Dispose();
				// The frame is drawn once into its own bitmap: filled, then outlined. The
				// rectangle is one pixel smaller so the outline's right and bottom edges fall
				// inside the bitmap.
				m_pictureboxLabelBack.Image = new Bitmap(m_pictureboxLabelBack.Width, m_pictureboxLabelBack.Height);
				using (Graphics g = Graphics.FromImage(m_pictureboxLabelBack.Image))
				{
					Rectangle rect = new Rectangle(0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height - 1);
					using (SolidBrush brush = new SolidBrush(Utils.editControlbackground))
						g.FillRectangle(brush, rect);
				}
				using (Graphics g = Graphics.FromImage(m_pictureboxLabelBack.Image))
				{
					Rectangle rect = new Rectangle(0, 0, m_pictureboxLabelBack.Width - 1, m_pictureboxLabelBack.Height - 1);
					using (Pen pen = new Pen(Utils.editControlOutline))
						g.DrawRectangle(pen, rect);
				}
				m_pictureboxLabelBack.BackColor = Utils.color_GCG_LT_GRAY;
				m_pictureboxLabelBack.Parent = this;
				m_pictureboxLabelBack.BringToFront();
			}

			if (m_buttonIncrement == null)
			{
                m_buttonIncrement = new PictureButton();
				m_buttonIncrement.Parent = this;
				m_buttonIncrement.ForeColor = Utils.colorLABEL_TEXT;
				m_buttonIncrement.BackColor = Utils.editControlbackground;
				m_buttonIncrement.BackgroundImage = Utils.GetGraphic("Selection.IncrementUp.png");
                m_buttonIncrement.PressedImage = Utils.GetGraphic("Selection.IncrementDown.png");
				m_buttonIncrement.IsTextCentered = true;
                // The button sits right-aligned 2 px inside the frame and 2 px below its top; the
                // down button is placed directly beneath it using the same left edge.
                m_buttonIncrement.Bounds = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_pictureboxLabelBack.Top + 2, m_buttonIncrement.BackgroundImage.Width, m_buttonIncrement.BackgroundImage.Height);
				// Click and the two mouse handlers all step the value. They coordinate only
				// through m_timer, m_courseadjustment and m_clickeventhandled.
				m_buttonIncrement.Click += new System.EventHandler(this.OnClick);
				m_buttonIncrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonIncrement_MouseDown);
				m_buttonIncrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_buttonIncrement_MouseUp);
				m_buttonIncrement.BringToFront();
			}

			if (m_buttonDecrement == null)
			{
                m_buttonDecrement = new PictureButton();
				m_buttonDecrement.Parent = this;
				m_buttonDecrement.ForeColor = Utils.colorLABEL_TEXT;
				m_buttonDecrement.BackColor = Utils.editControlbackground;
				m_buttonDecrement.BackgroundImage = Utils.GetGraphic("Selection.DecrementUp.png");
                m_buttonDecrement.PressedImage = Utils.GetGraphic("Selection.DecrementDown.png");
				m_buttonDecrement.IsTextCentered = true;
                m_buttonDecrement.Bounds = new Rectangle(m_pictureboxLabelBack.Right - m_buttonIncrement.BackgroundImage.Width - 2, m_buttonIncrement.Bottom, m_buttonDecrement.BackgroundImage.Width, m_buttonDecrement.BackgroundImage.Height);
				m_buttonDecrement.Click += new System.EventHandler(this.OnClick);
				m_buttonDecrement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonDecrement_MouseDown);
				m_buttonDecrement.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_buttonDecrement_MouseUp);
				m_buttonDecrement.BringToFront();
			}
			m_buttonDecrement.BringToFront();
			m_buttonIncrement.BringToFront();
			if (m_label == null)
			{
				if (m_Font == null)
				{
					// only get font the first time
					m_Font = Utils.CreateFont(20);
				}
				// The text is first set from m_value so GetTextSize can measure a line height for
				// centring vertically in the frame. The label then spans from x = 11 to the down
				// button and shows the level 3 field.
				m_label = Utils.CreateLabel(this);
				m_label.Font = m_Font;
				m_label.Text = FormattedIAString(3, m_value);
				m_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
				Size size = Utils.GetTextSize(m_label);
				m_label.Bounds = new Rectangle(11, m_pictureboxLabelBack.Top + (m_pictureboxLabelBack.Bottom - m_pictureboxLabelBack.Top) / 2 - size.Height / 2, m_buttonDecrement.Left - 11, size.Height);
				m_label.ForeColor = Color.White;
				m_label.BackColor = Utils.color_GCG_DK_GRAY;
				// The field strings must hold integer text. Blank-padded text such as "  12" still
				// converts, because Convert.ToInt32 accepts leading and trailing white space.
				m_label.Text = FormattedIAString(3, System.Convert.ToInt32(m_IAFieldLevel3));
				m_label.BringToFront();
			}

			m_TabButtonLevel3 = new PictureButton();
			m_TabButtonLevel3.Parent = this;
			m_TabButtonLevel3.Font = Utils.CreateFont(10);
			m_TabButtonLevel3.Bounds = new Rectangle(m_pictureboxLabelBack.Left, m_pictureboxLabelBack.Top - m_bmTabSelected.Height, m_bmTabSelected.Width, m_bmTabSelected.Height);
			m_TabButtonLevel3.ToggledImage = (Image)m_bmTabSelected.Clone();
			m_TabButtonLevel3.UnToggledImage = (Image)m_bmTabUnSelected.Clone();
			// Tab 3 is toggled on here to match m_currenttab starting at 3.
			m_TabButtonLevel3.Toggle();

			// For image addresses, the first tab names the highest level the template has (level
			// 3, 2 or 1); for other indexing formats it is the document tab.
			if (JobSetup.IndexingFormat == IndexingFormat.ImageAddress)
			{
				switch (m_IaTemplateFormat)
				{
					case IATemplateFormat.Level3:
					case IATemplateFormat.Level3Offset:
						m_TabButtonLevel3.Text = ResourceString.LoadStr("IA_LEVEL_3");
						break;
					case IATemplateFormat.Level2:
					case IATemplateFormat.Level2Offset:
						m_TabButtonLevel3.Text = ResourceString.LoadStr("IA_LEVEL_2");
						break;
					case IATemplateFormat.Level1:
						m_TabButtonLevel3.Text = ResourceString.LoadStr("IA_LEVEL_1");
						break;
					default:
						m_TabButtonLevel3.Text = ResourceString.LoadStr("IA_LEVEL_2");
						break;
				}
			}
			else
				m_TabButtonLevel3.Text = ResourceString.LoadStr("DOCUMENT");		

			// setup for level 3
			m_label.Text = FormattedIAString(3, System.Convert.ToInt32(m_IAFieldLevel3));
			m_value = System.Convert.ToInt32(m_IAFieldLevel3);
		
			m_TabButtonLevel3.MouseDown += new System.Windows.Forms.MouseEventHandler(OnClickTab);
			m_TabButtonLevel3.BringToFront();

			// A second tab exists for multiple-page indexing (sheet) and for image-address
			// templates Level3, Level2 and Level3Offset. This matches the two- and three-tab
			// bitmaps chosen in LoadTabImages.
			if ((JobSetup.IndexingFormat == IndexingFormat.MultiplePage) ||
				((JobSetup.IndexingFormat == IndexingFormat.ImageAddress) &&
					((m_IaTemplateFormat == IATemplateFormat.Level3) ||	(m_IaTemplateFormat == IATemplateFormat.Level2) || (m_IaTemplateFormat == IATemplateFormat.Level3Offset))))
			{
				m_TabButtonLevel2 = new PictureButton();
				m_TabButtonLevel2.Parent = this;
				m_TabButtonLevel2.Font = Utils.CreateFont(10);
				// Each further tab sits 1 px to the right of the previous one, on the same top
				// edge just above the frame.
				m_TabButtonLevel2.Bounds = new Rectangle(m_TabButtonLevel3.Left + m_TabButtonLevel3.Width + 1, m_pictureboxLabelBack.Top - m_bmTabSelected.Height, m_bmTabSelected.Width, m_bmTabSelected.Height);
				m_TabButtonLevel2.ToggledImage = (Image)m_bmTabSelected.Clone();
				m_TabButtonLevel2.UnToggledImage = (Image)m_bmTabUnSelected.Clone();
				m_TabButtonLevel2.MouseDown += new System.Windows.Forms.MouseEventHandler(OnClickTab);
				
				if (JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
					m_TabButtonLevel2.Text = ResourceString.LoadStr("SHEET");
				else
				{
					switch (m_IaTemplateFormat)
					{
						case IATemplateFormat.Level3:
						case IATemplateFormat.Level3Offset:
							m_TabButtonLevel2.Text = ResourceString.LoadStr("IA_LEVEL_2");
							break;
						case IATemplateFormat.Level2:
							m_TabButtonLevel2.Text =ResourceString.LoadStr("IA_LEVEL_1");
							break;
					}
				}
				m_TabButtonLevel2.BringToFront();
			}

			// Only the Level3 image-address template has a third tab. It is placed after
			// m_TabButtonLevel2, which the previous block always creates in this case.
			if ((JobSetup.IndexingFormat == IndexingFormat.ImageAddress) && (m_IaTemplateFormat == IATemplateFormat.Level3))
			{
				m_TabButtonLevel1 = new PictureButton();
				m_TabButtonLevel1.Parent = this;
				m_TabButtonLevel1.Font = Utils.CreateFont(10);
				m_TabButtonLevel1.Bounds = new Rectangle(m_TabButtonLevel2.Left + m_TabButtonLevel2.Width + 1, m_pictureboxLabelBack.Top - m_bmTabSelected.Height, m_bmTabSelected.Width, m_bmTabSelected.Height);
				m_TabButtonLevel1.ToggledImage = (Image)m_bmTabSelected.Clone();
				m_TabButtonLevel1.UnToggledImage = (Image)m_bmTabUnSelected.Clone();
				m_TabButtonLevel1.Text = ResourceString.LoadStr("IA_LEVEL_1");
				m_TabButtonLevel1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnClickTab);
				m_TabButtonLevel1.BringToFront();
			}

			// Created once and left disabled; the MouseDown handlers enable it. The 500 ms
			// interval is both the delay before repeating starts and the gap between repeated
			// steps.
			if (m_timer == null)
			{
				m_timer = new System.Windows.Forms.Timer();
				m_timer.Tick += new EventHandler(this.TimerEventProcessor);
				m_timer.Interval = 500;
			}
		}

		private void PopUpImageAddressAdjust_Close(object sender, CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);
		}

		/// <summary>
		/// Unhooks the up and down button handlers before disposing those buttons. Setting each
		/// field to null makes a repeated call skip what is already released.
		/// </summary>
		private void Cleanup()
		{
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
				m_buttonIncrement.Click -= new System.EventHandler(this.OnClick);
				m_buttonIncrement.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.m_buttonIncrement_MouseDown);
				m_buttonIncrement.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.m_buttonIncrement_MouseUp);
				m_buttonIncrement.Dispose();
				m_buttonIncrement = null;
			}
			if (m_buttonDecrement != null)
			{
				m_buttonDecrement.Click -= new System.EventHandler(this.OnClick);
				m_buttonDecrement.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.m_buttonDecrement_MouseDown);
				m_buttonDecrement.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.m_buttonDecrement_MouseUp);
				m_buttonDecrement.Dispose();
				m_buttonDecrement = null;
			}
			
			if (m_TabButtonLevel3 != null)
			{
				m_TabButtonLevel3.Dispose();
				m_TabButtonLevel3 = null;
			}

			if (m_TabButtonLevel2 != null)
			{
				m_TabButtonLevel2.Dispose();
				m_TabButtonLevel2 = null;
			}

			if (m_TabButtonLevel1 != null)
			{
				m_TabButtonLevel1.Dispose();
				m_TabButtonLevel1 = null;
			}

			if (m_bmTabSelected != null)
			{
				m_bmTabSelected.Dispose();
				m_bmTabSelected = null;
			}

			if (m_bmTabUnSelected != null)
			{
				m_bmTabUnSelected.Dispose();
				m_bmTabUnSelected = null;
			}
		}

		/// <summary>
		/// Splits on '.', for example "A.0012.03.7" gives fixed "A", level 3 "0012", level 2 "03",
		/// level 1 "7". Level 1 is taken when there are four or more parts.
		/// </summary>
		private void InitIAFields()
		{
			// init class variables with the contents of the IA field.
			try
			{
				String s = Settings.NextImageAddress;
				string[] substr = s.Split('.');
				if (substr != null)
				{
					if (substr.Length >= 1)
						m_IAFieldFixed = substr[0];
					if (substr.Length >= 2)
						m_IAFieldLevel3 = substr[1];
					if (substr.Length >= 3)
						m_IAFieldLevel2 = substr[2];
					if (substr.Length >= 4)
						m_IAFieldLevel1 = substr[3];
				}
			}
			catch (Exception exc)
			{
				// A null stored address makes Split throw. The exception is traced and ignored
				// here, and all fields keep their defaults.
				SystemManager.Trace(exc.Message + " in InitIAFields"); // squelch it for now.
			}

			try
			{
				m_IaTemplateFormat = Utils.GetIATemplateFormat();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Picks tab bitmaps sized for one, two or three tabs to match the tabs Load creates.
		/// Single-page and Bates-stamp jobs get the one-tab size, and multiple-page jobs get the
		/// two-tab size.
		/// </summary>
		private void LoadTabImages()
		{	
			if ((JobSetup.IndexingFormat == IndexingFormat.SinglePage) || 
				(JobSetup.IndexingFormat == IndexingFormat.BatesStamp))
			{
				m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx1.png");
				m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx1.png");
			}
			else
				if (JobSetup.IndexingFormat == IndexingFormat.MultiplePage)
				{
					m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx2.png");
					m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx2.png");
				}
				else // imageaddress level
				{
					switch (m_IaTemplateFormat)
					{
						case IATemplateFormat.Level3:
							m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx3.png");
							m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx3.png");
							break;
						case IATemplateFormat.Level2:
						case IATemplateFormat.Level3Offset:
							m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx2.png");
							m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx2.png");
							break;
						case IATemplateFormat.Level1:
						case IATemplateFormat.Level2Offset:
							m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx1.png");
							m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx1.png");
							break;
						default:
							m_bmTabSelected = Utils.GetGraphic("General.TabSelectedx2.png");
							m_bmTabUnSelected = Utils.GetGraphic("General.TabUnSelectedx2.png");
							break;
					}
				}
		}

		/// <summary>
		/// Copies the label text, padding included, into the field of the tab being left. Tab
		/// numbers other than 1 to 3 are ignored.
		/// </summary>
		private void SaveIAAdjustment(int a_tab)
		{
			// store the current setting to the specified tab
			switch (a_tab)
			{
				case 3:
					m_IAFieldLevel3 = m_label.Text;
					break;

				case 2:
					m_IAFieldLevel2 = m_label.Text;
					break;

				case 1:
					m_IAFieldLevel1 = m_label.Text;
					break;
			}
		}

		/// <summary>
		/// Flips the toggled look of the given tab; OnClickTab uses it to deselect the tab being
		/// left.
		/// </summary>
		private void ToggleTab(int a_tab)
		{
			switch (a_tab)
			{
				case 3:
					m_TabButtonLevel3.Toggle();
					break;

				case 2:
					m_TabButtonLevel2.Toggle();
					break;

				case 1:
					m_TabButtonLevel1.Toggle();
					break;
			}
		}

		/// <summary>
		/// When the tab changes, the steps must run in this order: deselect the old tab, save the
		/// label into the old tab's field, load the new field into the label and m_value, and only
		/// then change m_currenttab. Changing m_currenttab earlier would save the text into the
		/// wrong field. Pressing the already-current tab toggles it and repaints it.
		/// </summary>
		private void OnClickTab(object a_objectSender, System.EventArgs a_eventargs)
		{
			if ((a_objectSender as PictureButton) == m_TabButtonLevel3)
			{
				if (m_currenttab != 3)
				{
					ToggleTab(m_currenttab);
					SaveIAAdjustment(m_currenttab);
					m_label.Text = FormattedIAString(3, System.Convert.ToInt32(m_IAFieldLevel3));
					m_value = System.Convert.ToInt32(m_IAFieldLevel3);
					m_currenttab = 3;
				}
				else
				{
					ToggleTab(m_currenttab);
					m_TabButtonLevel3.Invalidate();
				}
			}

			if ((a_objectSender as PictureButton) == m_TabButtonLevel2)
			{
				if (m_currenttab != 2)
				{
					ToggleTab(m_currenttab);
					SaveIAAdjustment(m_currenttab);
					m_label.Text = FormattedIAString(2, System.Convert.ToInt32(m_IAFieldLevel2));
					m_value = System.Convert.ToInt32(m_IAFieldLevel2);
					m_currenttab = 2;
				}
				else
				{
					ToggleTab(m_currenttab);
					m_TabButtonLevel2.Invalidate();
				}
			}

			if ((a_objectSender as PictureButton) == m_TabButtonLevel1)
			{
				if (m_currenttab != 1)
				{
					ToggleTab(m_currenttab);
					SaveIAAdjustment(m_currenttab);
					m_label.Text = FormattedIAString(1, System.Convert.ToInt32(m_IAFieldLevel1));
					m_value = System.Convert.ToInt32(m_IAFieldLevel1);
					m_currenttab = 1;
				}
				else
				{
					ToggleTab(m_currenttab);
					m_TabButtonLevel1.Invalidate();
				}
			}
		}

		// event handler for buttonarea keypad
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// Go joins the trimmed fields as "fixed.L3.L2.L1.", with a dot after every part and an
			// empty part for a null field. For example, "A", "0012", "03" and " 7" give
			// "A.0012.03.7.". The setting is written and the scanner messaged only when the text
			// differs from the stored address.
			switch (a_buttoneventargs.Button)
			{
				case Utils.Button.Go:
					try
					{
						String newIA = "";
						if (m_IAFieldFixed != null)
							newIA = m_IAFieldFixed.Trim() + ".";
						else
							newIA = ".";
						if (m_IAFieldLevel3 != null)
							newIA = newIA + m_IAFieldLevel3.Trim() + ".";
						else
							newIA = newIA + ".";
						if (m_IAFieldLevel2 != null)
							newIA = newIA + m_IAFieldLevel2.Trim() + ".";
						else
							newIA = newIA + ".";
						if (m_IAFieldLevel1 != null)
							newIA = newIA + m_IAFieldLevel1.Trim() + ".";
						else
							newIA = newIA + ".";

						if (newIA.ToString() != Settings.NextImageAddress)
						{
							Settings.NextImageAddress = newIA.ToString();
							SystemManager.Trace("Setting new Next Image Address to : " + newIA.ToString());
							// post a message to ScannerCore to update itself.  
							MessageMgr.SendMessage(new InternalMsg(ScannerMessage.UpdateIAData, OCPClient.SCB));
						}
					}
					catch
					{
						// On an exception, the template format and every field are traced. Go then
						// still falls through and hides the dialog.
						SystemManager.Trace("Exception setting new IA"); // squelch this for now.
						try
						{
							SystemManager.Trace("IATemplateFormat : " + Utils.GetIATemplateFormat().ToString());
							SystemManager.Trace("m_IAFieldFixed   : " + m_IAFieldFixed);
							SystemManager.Trace("m_IAFieldLevel3  : " + m_IAFieldLevel3);
							SystemManager.Trace("m_IAFieldLevel2  : " + m_IAFieldLevel2);
							SystemManager.Trace("m_IAFieldLevel1  : " + m_IAFieldLevel1);
						}
						catch
						{
						}
					}

					// fall thru to Cancel button:
					goto case Utils.Button.Cancel;

				case Utils.Button.Cancel:
					// Unloads/Hides this screen
					GardeRia_Hide();
					break;
			}
		}

		/// <summary>
		/// Each press clears both flags. The timer and its direction are set only if the timer is
		/// not already running, so the first held button decides the repeat direction.
		/// </summary>
		private void m_buttonIncrement_MouseDown(object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment = false;
			m_clickeventhandled = false;
			if (!m_timer.Enabled)
			{
				m_timer.Enabled = true;
				m_timerIncrement = true;
			}
		}

		private void m_buttonIncrement_MouseUp(object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			// The timer stops before any step here, so no tick can land after release. A step
			// happens only if Click has not already counted this press.
			m_timer.Enabled = false;
			if (!m_clickeventhandled)
			{
				m_clickeventhandled = true;
				IncrementValue();
			}
		}
		private void m_buttonDecrement_MouseDown(object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			m_courseadjustment = false;
			// Same as the up button's MouseDown, but repeats downward.
			m_clickeventhandled = false;
			if (!m_timer.Enabled)
			{
				m_timer.Enabled = true;
				m_timerIncrement = false;
			}
		}
		private void m_buttonDecrement_MouseUp(object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			// Same as the up button's MouseUp, but steps downward.
			m_timer.Enabled = false;
			if (!m_clickeventhandled)
			{
				m_clickeventhandled = true;
				DecrementValue();
			}
		}
		private void TimerEventProcessor(System.Object myObject, EventArgs myEventArgs)
		{
			// Each tick marks the press as a held adjustment, so the Click that follows release
			// steps nothing more.
			m_courseadjustment = true;
			if (m_timerIncrement)
				IncrementValue();
			else
				DecrementValue();
		}

		// handler for listboxes.
		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// No list boxes on this page
            OnClickButton(a_objectSender, new ButtonEventArgs(Utils.Button.Yes));
		}

		/// <summary>
		/// Leaves a press that MouseUp already stepped; otherwise marks it as counted for MouseUp.
		/// If timer ticks already stepped the value, it clears the marker and returns. Otherwise
		/// it steps once in the direction of the sending button.
		/// </summary>
		private void OnClick(object a_objectSender, System.EventArgs a_eventargs)
		{
			if (a_objectSender == null)
				return;
			if (m_clickeventhandled)
				return;
			m_clickeventhandled = true;
			if (m_courseadjustment)
			{
				m_courseadjustment = false;
				return;
			}
			if (m_buttonIncrement == a_objectSender)
				IncrementValue();
			else
				if (m_buttonDecrement == a_objectSender)
				DecrementValue();
		}

		/// <summary>
		/// Centres the label's measured text on the given point, adding 10 px of width beyond the
		/// measured text.
		/// </summary>
		private void CenterText(ref System.Windows.Forms.Label a_label, int a_centerX, int a_centerY)
		{
			Size size = Utils.GetTextSize(a_label);
			a_label.Left = a_centerX - size.Width / 2;
			a_label.Top = a_centerY - size.Height / 2;
			a_label.Width = size.Width + 10;
			a_label.Height = size.Height;
		}


		/// <summary>
		/// Left empty, so the form's background is not repainted.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// exclude the labels from being redrawn
		}

		/// <summary>
		/// The range is 0 to 10^n - 1, where n is the template length of the active field. For
		/// example, with a four-character template, 9999 increments back to 9999. The field keeps
		/// the unpadded number.
		/// </summary>
		private void IncrementValue()
		{
			m_value++;
			if (m_value > MaxIAFieldValue(m_currenttab))
				m_value--;

			m_label.Text = FormattedIAString(m_currenttab, m_value);
			m_label.Invalidate();
			switch (m_currenttab)
			{
				case 3:
					m_IAFieldLevel3 = m_value.ToString();
					break;
				case 2:
					m_IAFieldLevel2 = m_value.ToString();
					break;
				case 1:
					m_IAFieldLevel1 = m_value.ToString();
					break;
			}
		}

		private void DecrementValue()
		{
			// Zero is the floor, so decrementing 0 leaves 0. Unlike IncrementValue, the field gets
			// the padded label text; both forms convert back and are trimmed on Go.
			m_value--;
			if (m_value < 0)
				m_value = 0;
			m_label.Text = FormattedIAString(m_currenttab, m_value);
			m_label.Invalidate();
			switch (m_currenttab)
			{
				case 3:
					m_IAFieldLevel3 = m_label.Text;
					break;
				case 2:
					m_IAFieldLevel2 = m_label.Text;
					break;
				case 1:
					m_IAFieldLevel1 = m_label.Text;
					break;
			}
		}

		/// <summary>
		/// Pads to the active field's template length: tab 3 uses IATemplateB, tab 2 IATemplateC,
		/// tab 1 IATemplateD. For example, value 12 with a four-character template gives "0012"
		/// with leading zeros, "  12" with leading blanks, or "12" otherwise. A number longer than
		/// the pad is left as is.
		/// </summary>
		private String FormattedIAString(int a_tab, int value)
		{
			int pad = 0;
			String newValue;

			switch (a_tab)
			{
				case 3:
					pad = JobSetup.IATemplateB.Length;
					break;

				case 2:
					pad = JobSetup.IATemplateC.Length;
					break;

				case 1:
					pad = JobSetup.IATemplateD.Length;
					break;
			}

			if (JobSetup.IAPadding == IAPadding.ShowLeadingZeros)
				newValue = value.ToString().PadLeft(pad, '0');
			else
				if (JobSetup.IAPadding == IAPadding.SuppressLeadingZeros)
				newValue = value.ToString().PadLeft(pad, ' ');
			else
				newValue = value.ToString();
			return (newValue);
		}

		/// <summary>
		/// A tab number outside 1 to 3 uses the level 3 template through the default label.
		/// </summary>
		private int MaxIAFieldValue(int a_tab)
		{
			int maxvalue;

			switch (a_tab)
			{
				case 3:
				default:
					// Gives the largest number that fits the template width, for example a length
					// of 3 gives 10^3 - 1 = 999.
					maxvalue = (int) Math.Pow(10, JobSetup.IATemplateB.Length) - 1;
					break;

				case 2:
					maxvalue = (int) Math.Pow(10, JobSetup.IATemplateC.Length) - 1;
					break;

				case 1:
					maxvalue = (int) Math.Pow(10, JobSetup.IATemplateD.Length) - 1;
					break;
			}
			return (maxvalue);
		}
		#endregion


	}
}
