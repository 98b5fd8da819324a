/*
 * Turns taps on a grid of picture keys into edits of a text box that the caller passes in. Every
 * key, and the panel itself, sends MouseUp to one shared handler. That handler reads the box's
 * caret and selection, then switches between the letter and digit layouts, deletes for backspace,
 * or inserts the key's caption. The current layout is kept only in the key captions, which the
 * toggle rewrites and the handler then types. Appending at the end also measures the text and can
 * shrink the box's font by one point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	/// <summary>
	/// Summary description for AlphaEntry.
	/// </summary>
	public class AlphaEntry : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Linked text box passed in by the caller; every key press edits its Text, SelectionStart
		/// and SelectionLength and then gives it focus.
		/// </summary>
		private System.Windows.Forms.TextBox m_editBox;
        private System.ComponentModel.IContainer components; 
        /// <summary>
        /// Backspace key; LoadButtonImages clears its caption so only its picture shows.
        /// </summary>
        private EvteTo.PictureButton backspace;
        /// <summary>
        /// button21 to button27 form the bottom row, M back to Z from right to left; like button12
        /// to button20, they are disabled in the digit layout.
        /// </summary>
        private EvteTo.PictureButton button21;
        private EvteTo.PictureButton button22;
        private EvteTo.PictureButton button23;
        private EvteTo.PictureButton button24;
        private EvteTo.PictureButton button25;
        private EvteTo.PictureButton button26;
        private EvteTo.PictureButton button27;
        /// <summary>
        /// button12 to button20 form the middle row, L back to A from right to left.
        /// </summary>
        private EvteTo.PictureButton button12;
        private EvteTo.PictureButton button13;
        private EvteTo.PictureButton button14;
        private EvteTo.PictureButton button15;
        private EvteTo.PictureButton button16;
        private EvteTo.PictureButton button17;
        private EvteTo.PictureButton button18;
        private EvteTo.PictureButton button19;
        private EvteTo.PictureButton button20;
        /// <summary>
        /// button10 to button1 form the top row; their captions switch between QWERTYUIOP and 1 to
        /// 0, and the handler reads button1's caption to tell which layout is showing.
        /// </summary>
        private EvteTo.PictureButton button10;
        private EvteTo.PictureButton button9;
        private EvteTo.PictureButton button8;
        private EvteTo.PictureButton button7;
        private EvteTo.PictureButton button6;
        private EvteTo.PictureButton button5;
        private EvteTo.PictureButton button4;
        private EvteTo.PictureButton button3;
        private EvteTo.PictureButton button2;
        private EvteTo.PictureButton button1;
        /// <summary>
        /// Underscore key; it stays enabled in both layouts.
        /// </summary>
        private EvteTo.PictureButton button11;
        /// <summary>
        /// Layout toggle key; its caption reads # in the letter layout and AB in the digit layout,
        /// and it never types a character.
        /// </summary>
        private EvteTo.PictureButton numericEntry;

		public AlphaEntry(TextBox a_textbox)
		{
			// InitializeComponent must run first because it creates the buttons that
			// LoadButtonImages then fills in.
			InitializeComponent();
			this.LoadButtonImages();
			BackColor = Utils.color_GCG_LT_GRAY;
			m_editBox = a_textbox;
			// Puts the caret at the end so that the first key press appends.
			m_editBox.SelectionStart = m_editBox.Text.Length;
		}

        /// <summary>
        /// Hides Component.Dispose rather than overriding it, so it runs only when called through
        /// an AlphaEntry reference; before the base disposal it unhooks the shared handler and
        /// disposes each PictureButton and its font.
        /// </summary>
        public new void Dispose()
		{
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				PictureButton pb = Controls[i] as PictureButton;
				if (pb != null)
				{
					pb.Font.Dispose();
					pb.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
					pb.Dispose();
					pb = null;
				}
			}
			base.Dispose();
		}

		/// <summary>
		/// Replaces the text box contents and moves the caret to the end, so the next key press
		/// takes the append path.
		/// </summary>
		public void SetText(string a_text)
		{
			m_editBox.Text = a_text;
			m_editBox.SelectionStart = a_text.Length;
		}

		public string GetText()
		{
			return m_editBox.Text;
		}

		/// <summary>
		/// Changes the caption and calls Invalidate so the key repaints with its new text.
		/// </summary>
		private void ShowNewText(PictureButton a_pb, string a_text)
        {
			a_pb.Text = a_text;
			a_pb.Invalidate();
		}

		/// <summary>
		/// Disabled keys are drawn in mid gray (128,128,128), enabled keys in black.
		/// </summary>
		private void ShowEnabled(PictureButton a_pb, bool a_blenabled)
		{
			a_pb.Enabled = a_blenabled;
			if (a_blenabled == false)
			{
				a_pb.ForeColor = Color.FromArgb(128, 128, 128);
			}
			else
			{
				a_pb.ForeColor = System.Drawing.Color.Black;
			}
			a_pb.Invalidate();
		}

		/// <summary>
		/// Shared MouseUp handler for every key and for the panel itself. The caret, selection and
		/// length are read once at the start, so every branch works from the state before the
		/// press. When the panel itself is clicked, sender is not a PictureButton, so only the
		/// refocus at the end runs.
		/// </summary>
		private void AlphaEntry_Click(object sender, System.EventArgs e)
		{
			int selectionStart = m_editBox.SelectionStart;
			int selectionLength = m_editBox.SelectionLength;
			int iEnd = m_editBox.Text.Length;

			try
			{ 
                // The user pressed a key on the keyboard
				PictureButton pb = sender as PictureButton;

                if (pb != null)
				{
					// #-> AB,  AB->#
					if (pb == numericEntry)
					{
						// The layout is stored in the captions: button1 reading Q means letters
						// are showing, so this press switches to digits.
						if (button1.Text == "Q")
						{
							ShowNewText(button1, "1");
							ShowNewText(button2, "2");
							ShowNewText(button3, "3");
							ShowNewText(button4, "4");
							ShowNewText(button5, "5");
							ShowNewText(button6, "6");
							ShowNewText(button7, "7");
							ShowNewText(button8, "8");
							ShowNewText(button9, "9");
							ShowNewText(button10,"0");
							ShowNewText(numericEntry, "AB");
							ShowEnabled(button12, false);
							ShowEnabled(button13, false);
							ShowEnabled(button14, false);
							ShowEnabled(button15, false);
							ShowEnabled(button16, false);
							ShowEnabled(button17, false);
							ShowEnabled(button18, false);
							ShowEnabled(button19, false);
							ShowEnabled(button20, false);
							ShowEnabled(button21, false);
							ShowEnabled(button22, false);
							ShowEnabled(button23, false);
							ShowEnabled(button24, false);
							ShowEnabled(button25, false);
							ShowEnabled(button26, false);
							ShowEnabled(button27, false);
						}
						else
						{
							ShowNewText(button1, "Q");
							ShowNewText(button2, "W");
							ShowNewText(button3, "E");
							ShowNewText(button4, "R");
							ShowNewText(button5, "T");
							ShowNewText(button6, "Y");
							ShowNewText(button7, "U");
							ShowNewText(button8, "I");
							ShowNewText(button9, "O");
							ShowNewText(button10, "P");
							ShowNewText(numericEntry, "#");
							ShowEnabled(button12, true);
							ShowEnabled(button13, true);
							ShowEnabled(button14, true);
							ShowEnabled(button15, true);
							ShowEnabled(button16, true);
							ShowEnabled(button17, true);
							ShowEnabled(button18, true);
							ShowEnabled(button19, true);
							ShowEnabled(button20, true);
							ShowEnabled(button21, true);
							ShowEnabled(button22, true);
							ShowEnabled(button23, true);
							ShowEnabled(button24, true);
							ShowEnabled(button25, true);
							ShowEnabled(button26, true);
							ShowEnabled(button27, true);
						}
					}

					// BACKSPACE
					if (pb == backspace)
					{
						// Caret at the end: drop the last character. On empty text Substring gets
						// length -1 and throws; the empty catch swallows it, so nothing changes.
						if (selectionStart == iEnd)
						{	// cursor at end of string
							m_editBox.Text = m_editBox.Text.Substring(0, m_editBox.Text.Length - 1);
							m_editBox.SelectionStart = m_editBox.Text.Length;
							m_editBox.SelectionLength = 0;
						}
						else if (selectionStart >= 0  &&  selectionStart < iEnd  &&  selectionLength == 0)
						{	// a cursor in the string without selected chars
							// Example: "ABCD" with the caret at 2 becomes "ACD" with the caret at
							// 1. With the caret at 0, Remove gets index -1 and throws, and the
							// press is swallowed the same way.
							m_editBox.Text = m_editBox.Text.Remove(selectionStart - 1, 1);
							m_editBox.SelectionStart = selectionStart - 1;
							m_editBox.SelectionLength = 0;
						}
						else
						{	// selected chars within the string
							// Example: "ABCD" with start 1 and length 2 becomes "AD" with the
							// caret at 1.
							m_editBox.Text = m_editBox.Text.Remove(selectionStart, selectionLength);
							m_editBox.SelectionStart = selectionStart;
							m_editBox.SelectionLength = 0;
						}
					}
					// CHARACTER button pressed 
					else if (pb != numericEntry)
					{	
						// Appending: a selection cannot start at the end, so no text is replaced
						// on this path.
						if (selectionStart == iEnd)
						{	
							// cursor at end of string
							using (Control ctrl = new Control())
							{
								using (Graphics g = ctrl.CreateGraphics())
								{
									// Measures the would-be text in the current font against the
									// box width less 10 pixels; if it overflows, the font shrinks
									// by one point, e.g. 12 to 11. Only one step happens per press
									// and only on this append path, so insertions mid-string never
									// shrink the font.
									if (g.MeasureString(m_editBox.Text + pb.Text, m_editBox.Font).Width > m_editBox.Width - 10)
									{
										double dblFontSize = m_editBox.Font.Size - 1;
										// Disposes the old font before assigning the one from
										// Utils.CreateFont; Convert.ToInt32 rounds the size to a
										// whole number.
										m_editBox.Font.Dispose();
										m_editBox.Font = Utils.CreateFont(Convert.ToInt32(dblFontSize));
									}
								}
							}

							m_editBox.Text += pb.Text;
							m_editBox.SelectionStart = m_editBox.Text.Length;
							m_editBox.SelectionLength = 0;
						}
						else if (selectionStart < iEnd  && selectionLength == 0)
						{	// a cursor in the string without selected chars
							// Inserts at the caret and moves the caret past the new character,
							// e.g. "AD" with the caret at 1 and key X gives "AXD" with the caret
							// at 2.
							m_editBox.Text = m_editBox.Text.Insert(selectionStart, pb.Text);
							m_editBox.SelectionStart = selectionStart + 1;
							m_editBox.SelectionLength = 0;
						}
                        else
						{	// selected chars within the string
							// Selection replace: removes the selected run first, then puts the
							// key's caption in at the selection start. Example: "ABCD", start 1,
							// length 2, key X gives "AXD" with the caret at 2.
							string strHelp = m_editBox.Text.Remove(selectionStart, selectionLength);
							if (strHelp.Length > 0)
							{
								m_editBox.Text = strHelp.Insert(selectionStart, pb.Text);
								m_editBox.SelectionStart = selectionStart + 1;
							}
							else
							{
								// If the selection covered all the text, the result is just the
								// one character, with the caret after it.
								strHelp += pb.Text;
								m_editBox.Text = strHelp;
								m_editBox.SelectionStart = 1;
							}
							m_editBox.SelectionLength = 0;
						}
					}
				}
			}
			catch
			{
			}

			// Focus returns to the text box after every press, including presses whose exception
			// was swallowed.
			m_editBox.Focus();
		}//AlphaEntry_Click()

		/// <summary>
		/// Replaces the designer images with key pictures from Utils.GetGraphic; all character keys
		/// share the same up and down pictures, and backspace gets its own.
		/// </summary>
		private void LoadButtonImages()
		{ 
			
			// Layout is suspended while all 29 keys change images; ResumeLayout(false) resumes
			// without forcing an immediate layout pass.
			this.SuspendLayout();

			numericEntry.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			numericEntry.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button11.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button11.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			backspace.BackgroundImage = Utils.GetGraphic("Keyboard.KeyBackspaceUp.png");
			backspace.PressedImage = Utils.GetGraphic("Keyboard.KeyBackspaceDown.png");
			backspace.Text = "";

			button21.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button21.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button22.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button22.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button23.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button23.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button24.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button24.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button25.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button25.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button26.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button26.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button27.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button27.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button12.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button12.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button13.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button13.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button14.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button14.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button15.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button15.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button16.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button16.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button17.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button17.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button18.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button18.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button19.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button19.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button20.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button20.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button10.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button10.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button9.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button9.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button8.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button8.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button7.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button7.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button6.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button6.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button5.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button5.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button4.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button4.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button3.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button3.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button2.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button2.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			button1.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
			button1.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");

			this.ResumeLayout(false);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when disposing is true, so the finalizer path
            // never touches managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Designer Generated Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlphaEntry));
            this.numericEntry = new EvteTo.PictureButton();
            this.button11 = new EvteTo.PictureButton();
            this.backspace = new EvteTo.PictureButton();
            this.button21 = new EvteTo.PictureButton();
            this.button22 = new EvteTo.PictureButton();
            this.button23 = new EvteTo.PictureButton();
            this.button24 = new EvteTo.PictureButton();
            this.button25 = new EvteTo.PictureButton();
            this.button26 = new EvteTo.PictureButton();
            this.button27 = new EvteTo.PictureButton();
            this.button12 = new EvteTo.PictureButton();
            this.button13 = new EvteTo.PictureButton();
            this.button14 = new EvteTo.PictureButton();
            this.button15 = new EvteTo.PictureButton();
            this.button16 = new EvteTo.PictureButton();
            this.button17 = new EvteTo.PictureButton();
            this.button18 = new EvteTo.PictureButton();
            this.button19 = new EvteTo.PictureButton();
            this.button20 = new EvteTo.PictureButton();
            this.button10 = new EvteTo.PictureButton();
            this.button9 = new EvteTo.PictureButton();
            this.button8 = new EvteTo.PictureButton();
            this.button7 = new EvteTo.PictureButton();
            this.button6 = new EvteTo.PictureButton();
            this.button5 = new EvteTo.PictureButton();
            this.button4 = new EvteTo.PictureButton();
            this.button3 = new EvteTo.PictureButton();
            this.button2 = new EvteTo.PictureButton();
            this.button1 = new EvteTo.PictureButton();
            this.SuspendLayout();
            // 
            // numericEntry
            // 
            this.numericEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("numericEntry.BackgroundImage")));
            this.numericEntry.ButtonBackColor = System.Drawing.Color.Gray;
            this.numericEntry.ButtonDropColor = System.Drawing.Color.Transparent;
            this.numericEntry.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.numericEntry.IsTextCentered = true;
            this.numericEntry.Location = new System.Drawing.Point(289, 72);
            this.numericEntry.Name = "numericEntry";
            this.numericEntry.PressedImage = ((System.Drawing.Image)(resources.GetObject("numericEntry.PressedImage")));
            this.numericEntry.Size = new System.Drawing.Size(29, 31);
            this.numericEntry.TabIndex = 57;
            this.numericEntry.Text = "#";
            this.numericEntry.TogBackColor = System.Drawing.Color.Transparent;
            this.numericEntry.TogDropColor = System.Drawing.Color.Transparent;
            this.numericEntry.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button11
            // 
            this.button11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button11.BackgroundImage")));
            this.button11.ButtonBackColor = System.Drawing.Color.Gray;
            this.button11.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button11.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button11.IsTextCentered = true;
            this.button11.Location = new System.Drawing.Point(1, 72);
            this.button11.Name = "button11";
            this.button11.PressedImage = ((System.Drawing.Image)(resources.GetObject("button11.PressedImage")));
            this.button11.Size = new System.Drawing.Size(29, 31);
            this.button11.TabIndex = 56;
            this.button11.Text = "_";
            this.button11.TogBackColor = System.Drawing.Color.Transparent;
            this.button11.TogDropColor = System.Drawing.Color.Transparent;
            this.button11.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // backspace
            // 
            this.backspace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("backspace.BackgroundImage")));
            this.backspace.ButtonBackColor = System.Drawing.Color.Gray;
            this.backspace.ButtonDropColor = System.Drawing.Color.Transparent;
            this.backspace.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.backspace.IsTextCentered = true;
            this.backspace.Location = new System.Drawing.Point(257, 72);
            this.backspace.Name = "backspace";
            this.backspace.PressedImage = ((System.Drawing.Image)(resources.GetObject("backspace.PressedImage")));
            this.backspace.Size = new System.Drawing.Size(29, 31);
            this.backspace.TabIndex = 54;
            this.backspace.Text = "<-";
            this.backspace.TogBackColor = System.Drawing.Color.Transparent;
            this.backspace.TogDropColor = System.Drawing.Color.Transparent;
            this.backspace.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button21
            // 
            this.button21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button21.BackgroundImage")));
            this.button21.ButtonBackColor = System.Drawing.Color.Gray;
            this.button21.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button21.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button21.IsTextCentered = true;
            this.button21.Location = new System.Drawing.Point(225, 72);
            this.button21.Name = "button21";
            this.button21.PressedImage = ((System.Drawing.Image)(resources.GetObject("button21.PressedImage")));
            this.button21.Size = new System.Drawing.Size(29, 31);
            this.button21.TabIndex = 53;
            this.button21.Text = "M";
            this.button21.TogBackColor = System.Drawing.Color.Transparent;
            this.button21.TogDropColor = System.Drawing.Color.Transparent;
            this.button21.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button22
            // 
            this.button22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button22.BackgroundImage")));
            this.button22.ButtonBackColor = System.Drawing.Color.Gray;
            this.button22.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button22.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button22.IsTextCentered = true;
            this.button22.Location = new System.Drawing.Point(193, 72);
            this.button22.Name = "name";
            this.button22.Name = "button22";
            this.button22.PressedImage = ((System.Drawing.Image)(resources.GetObject("button22.PressedImage")));
            this.button22.Size = new System.Drawing.Size(29, 31);
            this.button22.TabIndex = 52;
            this.button22.Text = "N";
            this.button22.TogBackColor = System.Drawing.Color.Transparent;
            this.button22.TogDropColor = System.Drawing.Color.Transparent;
            this.button22.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button23
            // 
            this.button23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button23.BackgroundImage")));
            this.button23.ButtonBackColor = System.Drawing.Color.Gray;
            this.button23.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button23.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button23.IsTextCentered = true;
            this.button23.Location = new System.Drawing.Point(161, 72);
            this.button23.Name = "name";
            this.button23.Name = "button23";
            this.button23.PressedImage = ((System.Drawing.Image)(resources.GetObject("button23.PressedImage")));
            this.button23.Size = new System.Drawing.Size(29, 31);
            this.button23.TabIndex = 51;
            this.button23.Text = "B";
            this.button23.TogBackColor = System.Drawing.Color.Transparent;
            this.button23.TogDropColor = System.Drawing.Color.Transparent;
            this.button23.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button24
            // 
            this.button24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button24.BackgroundImage")));
            this.button24.ButtonBackColor = System.Drawing.Color.Gray;
            this.button24.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button24.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button24.IsTextCentered = true;
            this.button24.Location = new System.Drawing.Point(129, 72);
            this.button24.Name = "name";
            this.button24.Name = "button24";
            this.button24.PressedImage = ((System.Drawing.Image)(resources.GetObject("button24.PressedImage")));
            this.button24.Size = new System.Drawing.Size(29, 31);
            this.button24.TabIndex = 50;
            this.button24.Text = "V";
            this.button24.TogBackColor = System.Drawing.Color.Transparent;
            this.button24.TogDropColor = System.Drawing.Color.Transparent;
            this.button24.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button25
            // 
            this.button25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button25.BackgroundImage")));
            this.button25.ButtonBackColor = System.Drawing.Color.Gray;
            this.button25.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button25.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button25.IsTextCentered = true;
            this.button25.Location = new System.Drawing.Point(97, 72);
            this.button25.Name = "name";
            this.button25.Name = "button25";
            this.button25.PressedImage = ((System.Drawing.Image)(resources.GetObject("button25.PressedImage")));
            this.button25.Size = new System.Drawing.Size(29, 31);
            this.button25.TabIndex = 49;
            this.button25.Text = "C";
            this.button25.TogBackColor = System.Drawing.Color.Transparent;
            this.button25.TogDropColor = System.Drawing.Color.Transparent;
            this.button25.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button26
            // 
            this.button26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button26.BackgroundImage")));
            this.button26.ButtonBackColor = System.Drawing.Color.Gray;
            this.button26.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button26.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button26.IsTextCentered = true;
            this.button26.Location = new System.Drawing.Point(65, 72);
            this.button26.Name = "name";
            this.button26.Name = "button26";
            this.button26.PressedImage = ((System.Drawing.Image)(resources.GetObject("button26.PressedImage")));
            this.button26.Size = new System.Drawing.Size(29, 31);
            this.button26.TabIndex = 48;
            this.button26.Text = "X";
            this.button26.TogBackColor = System.Drawing.Color.Transparent;
            this.button26.TogDropColor = System.Drawing.Color.Transparent;
            this.button26.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button27
            // 
            this.button27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button27.BackgroundImage")));
            this.button27.ButtonBackColor = System.Drawing.Color.Gray;
            this.button27.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button27.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button27.IsTextCentered = true;
            this.button27.Location = new System.Drawing.Point(33, 72);
            this.button27.Name = "name";
            this.button27.Name = "button27";
            this.button27.PressedImage = ((System.Drawing.Image)(resources.GetObject("button27.PressedImage")));
            this.button27.Size = new System.Drawing.Size(29, 31);
            this.button27.TabIndex = 47;
            this.button27.Text = "Z";
            this.button27.TogBackColor = System.Drawing.Color.Transparent;
            this.button27.TogDropColor = System.Drawing.Color.Transparent;
            this.button27.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button12
            // 
            this.button12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button12.BackgroundImage")));
            this.button12.ButtonBackColor = System.Drawing.Color.Gray;
            this.button12.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button12.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button12.IsTextCentered = true;
            this.button12.Location = new System.Drawing.Point(272, 38);
            this.button12.Name = "name";
            this.button12.Name = "button12";
            this.button12.PressedImage = ((System.Drawing.Image)(resources.GetObject("button12.PressedImage")));
            this.button12.Size = new System.Drawing.Size(29, 31);
            this.button12.TabIndex = 46;
            this.button12.Text = "L";
            this.button12.TogBackColor = System.Drawing.Color.Transparent;
            this.button12.TogDropColor = System.Drawing.Color.Transparent;
            this.button12.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button13
            // 
            this.button13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button13.BackgroundImage")));
            this.button13.ButtonBackColor = System.Drawing.Color.Gray;
            this.button13.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button13.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button13.IsTextCentered = true;
            this.button13.Location = new System.Drawing.Point(240, 38);
            this.button13.Name = "name";
            this.button13.Name = "button13";
            this.button13.PressedImage = ((System.Drawing.Image)(resources.GetObject("button13.PressedImage")));
            this.button13.Size = new System.Drawing.Size(29, 31);
            this.button13.TabIndex = 45;
            this.button13.Text = "K";
            this.button13.TogBackColor = System.Drawing.Color.Transparent;
            this.button13.TogDropColor = System.Drawing.Color.Transparent;
            this.button13.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button14
            // 
            this.button14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button14.BackgroundImage")));
            this.button14.ButtonBackColor = System.Drawing.Color.Gray;
            this.button14.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button14.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button14.IsTextCentered = true;
            this.button14.Location = new System.Drawing.Point(208, 38);
            this.button14.Name = "name";
            this.button14.Name = "button14";
            this.button14.PressedImage = ((System.Drawing.Image)(resources.GetObject("button14.PressedImage")));
            this.button14.Size = new System.Drawing.Size(29, 31);
            this.button14.TabIndex = 44;
            this.button14.Text = "J";
            this.button14.TogBackColor = System.Drawing.Color.Transparent;
            this.button14.TogDropColor = System.Drawing.Color.Transparent;
            this.button14.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button15
            // 
            this.button15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button15.BackgroundImage")));
            this.button15.ButtonBackColor = System.Drawing.Color.Gray;
            this.button15.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button15.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button15.IsTextCentered = true;
            this.button15.Location = new System.Drawing.Point(176, 38);
            this.button15.Name = "name";
            this.button15.Name = "button15";
            this.button15.PressedImage = ((System.Drawing.Image)(resources.GetObject("button15.PressedImage")));
            this.button15.Size = new System.Drawing.Size(29, 31);
            this.button15.TabIndex = 43;
            this.button15.Text = "H";
            this.button15.TogBackColor = System.Drawing.Color.Transparent;
            this.button15.TogDropColor = System.Drawing.Color.Transparent;
            this.button15.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button16
            // 
            this.button16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button16.BackgroundImage")));
            this.button16.ButtonBackColor = System.Drawing.Color.Gray;
            this.button16.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button16.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button16.IsTextCentered = true;
            this.button16.Location = new System.Drawing.Point(144, 38);
            this.button16.Name = "name";
            this.button16.Name = "button16";
            this.button16.PressedImage = ((System.Drawing.Image)(resources.GetObject("button16.PressedImage")));
            this.button16.Size = new System.Drawing.Size(29, 31);
            this.button16.TabIndex = 42;
            this.button16.Text = "G";
            this.button16.TogBackColor = System.Drawing.Color.Transparent;
            this.button16.TogDropColor = System.Drawing.Color.Transparent;
            this.button16.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button17
            // 
            this.button17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button17.BackgroundImage")));
            this.button17.ButtonBackColor = System.Drawing.Color.Gray;
            this.button17.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button17.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button17.IsTextCentered = true;
            this.button17.Location = new System.Drawing.Point(112, 38);
            this.button17.Name = "name";
            this.button17.Name = "button17";
            this.button17.PressedImage = ((System.Drawing.Image)(resources.GetObject("button17.PressedImage")));
            this.button17.Size = new System.Drawing.Size(29, 31);
            this.button17.TabIndex = 41;
            this.button17.Text = "F";
            this.button17.TogBackColor = System.Drawing.Color.Transparent;
            this.button17.TogDropColor = System.Drawing.Color.Transparent;
            this.button17.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button18
            // 
            this.button18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button18.BackgroundImage")));
            this.button18.ButtonBackColor = System.Drawing.Color.Gray;
            this.button18.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button18.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button18.IsTextCentered = true;
            this.button18.Location = new System.Drawing.Point(80, 38);
            this.button18.Name = "name";
            this.button18.Name = "button18";
            this.button18.PressedImage = ((System.Drawing.Image)(resources.GetObject("button18.PressedImage")));
            this.button18.Size = new System.Drawing.Size(29, 31);
            this.button18.TabIndex = 40;
            this.button18.Text = "D";
            this.button18.TogBackColor = System.Drawing.Color.Transparent;
            this.button18.TogDropColor = System.Drawing.Color.Transparent;
            this.button18.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button19
            // 
            this.button19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button19.BackgroundImage")));
            this.button19.ButtonBackColor = System.Drawing.Color.Gray;
            this.button19.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button19.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button19.IsTextCentered = true;
            this.button19.Location = new System.Drawing.Point(48, 38);
            this.button19.Name = "name";
            this.button19.Name = "button19";
            this.button19.PressedImage = ((System.Drawing.Image)(resources.GetObject("button19.PressedImage")));
            this.button19.Size = new System.Drawing.Size(29, 31);
            this.button19.TabIndex = 39;
            this.button19.Text = "S";
            this.button19.TogBackColor = System.Drawing.Color.Transparent;
            this.button19.TogDropColor = System.Drawing.Color.Transparent;
            this.button19.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button20
            // 
            this.button20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button20.BackgroundImage")));
            this.button20.ButtonBackColor = System.Drawing.Color.Gray;
            this.button20.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button20.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button20.IsTextCentered = true;
            this.button20.Location = new System.Drawing.Point(16, 38);
            this.button20.Name = "name";
            this.button20.Name = "button20";
            this.button20.PressedImage = ((System.Drawing.Image)(resources.GetObject("button20.PressedImage")));
            this.button20.Size = new System.Drawing.Size(29, 31);
            this.button20.TabIndex = 38;
            this.button20.Text = "A";
            this.button20.TogBackColor = System.Drawing.Color.Transparent;
            this.button20.TogDropColor = System.Drawing.Color.Transparent;
            this.button20.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button10
            // 
            this.button10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button10.BackgroundImage")));
            this.button10.ButtonBackColor = System.Drawing.Color.Gray;
            this.button10.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button10.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button10.IsTextCentered = true;
            this.button10.Location = new System.Drawing.Point(289, 4);
            this.button10.Name = "name";
            this.button10.Name = "button10";
            this.button10.PressedImage = ((System.Drawing.Image)(resources.GetObject("button10.PressedImage")));
            this.button10.Size = new System.Drawing.Size(29, 31);
            this.button10.TabIndex = 37;
            this.button10.Text = "P";
            this.button10.TogBackColor = System.Drawing.Color.Transparent;
            this.button10.TogDropColor = System.Drawing.Color.Transparent;
            this.button10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button9
            // 
            this.button9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button9.BackgroundImage")));
            this.button9.ButtonBackColor = System.Drawing.Color.Gray;
            this.button9.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button9.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button9.IsTextCentered = true;
            this.button9.Location = new System.Drawing.Point(257, 4);
            this.button9.Name = "name";
            this.button9.Name = "button9";
            this.button9.PressedImage = ((System.Drawing.Image)(resources.GetObject("button9.PressedImage")));
            this.button9.Size = new System.Drawing.Size(29, 31);
            this.button9.TabIndex = 36;
            this.button9.Text = "O";
            this.button9.TogBackColor = System.Drawing.Color.Transparent;
            this.button9.TogDropColor = System.Drawing.Color.Transparent;
            this.button9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button8
            // 
            this.button8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button8.BackgroundImage")));
            this.button8.ButtonBackColor = System.Drawing.Color.Gray;
            this.button8.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button8.IsTextCentered = true;
            this.button8.Location = new System.Drawing.Point(225, 4);
            this.button8.Name = "name";
            this.button8.Name = "button8";
            this.button8.PressedImage = ((System.Drawing.Image)(resources.GetObject("button8.PressedImage")));
            this.button8.Size = new System.Drawing.Size(29, 31);
            this.button8.TabIndex = 35;
            this.button8.Text = "I";
            this.button8.TogBackColor = System.Drawing.Color.Transparent;
            this.button8.TogDropColor = System.Drawing.Color.Transparent;
            this.button8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button7
            // 
            this.button7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button7.BackgroundImage")));
            this.button7.ButtonBackColor = System.Drawing.Color.Gray;
            this.button7.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button7.IsTextCentered = true;
            this.button7.Location = new System.Drawing.Point(193, 4);
            this.button7.Name = "name";
            this.button7.Name = "button7";
            this.button7.PressedImage = ((System.Drawing.Image)(resources.GetObject("button7.PressedImage")));
            this.button7.Size = new System.Drawing.Size(29, 31);
            this.button7.TabIndex = 34;
            this.button7.Text = "U";
            this.button7.TogBackColor = System.Drawing.Color.Transparent;
            this.button7.TogDropColor = System.Drawing.Color.Transparent;
            this.button7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button6
            // 
            this.button6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button6.BackgroundImage")));
            this.button6.ButtonBackColor = System.Drawing.Color.Gray;
            this.button6.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button6.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button6.IsTextCentered = true;
            this.button6.Location = new System.Drawing.Point(161, 4);
            this.button6.Name = "name";
            this.button6.Name = "button6";
            this.button6.PressedImage = ((System.Drawing.Image)(resources.GetObject("button6.PressedImage")));
            this.button6.Size = new System.Drawing.Size(29, 31);
            this.button6.TabIndex = 33;
            this.button6.Text = "Y";
            this.button6.TogBackColor = System.Drawing.Color.Transparent;
            this.button6.TogDropColor = System.Drawing.Color.Transparent;
            this.button6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button5
            // 
            this.button5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button5.BackgroundImage")));
            this.button5.ButtonBackColor = System.Drawing.Color.Gray;
            this.button5.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button5.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button5.IsTextCentered = true;
            this.button5.Location = new System.Drawing.Point(129, 4);
            this.button5.Name = "name";
            this.button5.Name = "button5";
            this.button5.PressedImage = ((System.Drawing.Image)(resources.GetObject("button5.PressedImage")));
            this.button5.Size = new System.Drawing.Size(29, 31);
            this.button5.TabIndex = 32;
            this.button5.Text = "T";
            this.button5.TogBackColor = System.Drawing.Color.Transparent;
            this.button5.TogDropColor = System.Drawing.Color.Transparent;
            this.button5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button4
            // 
            this.button4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button4.BackgroundImage")));
            this.button4.ButtonBackColor = System.Drawing.Color.Gray;
            this.button4.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button4.IsTextCentered = true;
            this.button4.Location = new System.Drawing.Point(97, 4);
            this.button4.Name = "name";
            this.button4.Name = "button4";
            this.button4.PressedImage = ((System.Drawing.Image)(resources.GetObject("button4.PressedImage")));
            this.button4.Size = new System.Drawing.Size(29, 31);
            this.button4.TabIndex = 31;
            this.button4.Text = "R";
            this.button4.TogBackColor = System.Drawing.Color.Transparent;
            this.button4.TogDropColor = System.Drawing.Color.Transparent;
            this.button4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button3
            // 
            this.button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button3.BackgroundImage")));
            this.button3.ButtonBackColor = System.Drawing.Color.Gray;
            this.button3.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button3.IsTextCentered = true;
            this.button3.Location = new System.Drawing.Point(65, 4);
            this.button3.Name = "name";
            this.button3.Name = "button3";
            this.button3.PressedImage = ((System.Drawing.Image)(resources.GetObject("button3.PressedImage")));
            this.button3.Size = new System.Drawing.Size(29, 31);
            this.button3.TabIndex = 30;
            this.button3.Text = "E";
            this.button3.TogBackColor = System.Drawing.Color.Transparent;
            this.button3.TogDropColor = System.Drawing.Color.Transparent;
            this.button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button2
            // 
            this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
            this.button2.ButtonBackColor = System.Drawing.Color.Gray;
            this.button2.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button2.IsTextCentered = true;
            this.button2.Location = new System.Drawing.Point(33, 4);
            this.button2.Name = "name";
            this.button2.Name = "button2";
            this.button2.PressedImage = ((System.Drawing.Image)(resources.GetObject("button2.PressedImage")));
            this.button2.Size = new System.Drawing.Size(29, 31);
            this.button2.TabIndex = 29;
            this.button2.Text = "W";
            this.button2.TogBackColor = System.Drawing.Color.Transparent;
            this.button2.TogDropColor = System.Drawing.Color.Transparent;
            this.button2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // button1
            // 
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.ButtonBackColor = System.Drawing.Color.Gray;
            this.button1.ButtonDropColor = System.Drawing.Color.Transparent;
            this.button1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.button1.IsTextCentered = true;
            this.button1.Location = new System.Drawing.Point(1, 4);
            this.button1.Name = "button1";
            this.button1.PressedImage = ((System.Drawing.Image)(resources.GetObject("button1.PressedImage")));
            this.button1.Size = new System.Drawing.Size(29, 31);
            this.button1.TabIndex = 28;
            this.button1.Text = "Q";
            this.button1.TogBackColor = System.Drawing.Color.Transparent;
            this.button1.TogDropColor = System.Drawing.Color.Transparent;
            this.button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            // 
            // AlphaEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.numericEntry);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.backspace);
            this.Controls.Add(this.button21);
            this.Controls.Add(this.button22);
            this.Controls.Add(this.button23);
            this.Controls.Add(this.button24);
            this.Controls.Add(this.button25);
            this.Controls.Add(this.button26);
            this.Controls.Add(this.button27);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.button14);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.button17);
            this.Controls.Add(this.button18);
            this.Controls.Add(this.button19);
            this.Controls.Add(this.button20);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "AlphaEntry";
            this.Size = new System.Drawing.Size(318, 108);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AlphaEntry_Click);
            this.ResumeLayout(false);

        }
		#endregion

	}
}
