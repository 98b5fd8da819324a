/*
 * On-screen keypad that edits a TextBox owned by the caller. Each key's MouseUp goes to
 * NumericEntry_Click. That handler reads the box's caret and selection, then appends, inserts,
 * replaces or deletes one character and puts the caret after the edit. Focus is given back to the
 * box after every press. InitializeComponent builds the keys, and LoadButtonGraphics then replaces
 * their images with the keyboard graphics.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
   public class NumericEntry : System.Windows.Forms.UserControl
   {
      private System.Windows.Forms.TextBox m_editBox;
      private System.ComponentModel.IContainer components;
      private PictureButton button1;
      private PictureButton button2;
      private PictureButton button3;
      private PictureButton button4;
      private PictureButton button5;
      private PictureButton button6;
      private PictureButton button7;
      private PictureButton button8;
      private PictureButton button9;
      private PictureButton backspace;
      private PictureButton button0;

      /// <summary>
      /// The caret is placed at the end of the existing text, so the first keypress appends.
      /// </summary>
      public NumericEntry(TextBox a_textbox) {
         InitializeComponent();
         LoadButtonGraphics();
         this.BackColor = this.BackColor = Utils.color_GCG_LT_GRAY;
         m_editBox = a_textbox;
         m_editBox.SelectionStart = m_editBox.Text.Length;
      }

      /// <summary>
      /// Unhooks and disposes every PictureButton still in the Controls collection.
      /// </summary>
      public void Dispose(){
		 base.Dispose();
		 for (int i = 0; i < Controls.Count; i++) {
		    PictureButton button = this.Controls[i] as PictureButton;
			if (button != null) {
			   button.MouseUp -= new MouseEventHandler(NumericEntry_Click);
			   button.Dispose();
			   button = null;
			}
		 }
      }

      /// <summary>
      /// The digit inserted is the button's Text, not its field name; for example button4 enters
      /// "6". Presses on the control itself are ignored apart from refocusing, because the sender
      /// is not a PictureButton.
      /// </summary>
      private void NumericEntry_Click(object sender, System.EventArgs e) {
         int selectpos = m_editBox.SelectionStart;
         int numSelected = m_editBox.SelectionLength;
         int editlen = m_editBox.Text.Length;

         try {
            PictureButton button = sender as PictureButton;
            if (button != null) {
               if (button == backspace) {
                  // With the caret at the end, the last character is removed; on empty text
                  // Substring(0, -1) throws, the empty catch absorbs it, and the text is left as
                  // it was.
                  if (selectpos == editlen) {
                     m_editBox.Text = m_editBox.Text.Substring(0, m_editBox.Text.Length - 1);
                     m_editBox.SelectionStart = m_editBox.Text.Length;
                     m_editBox.SelectionLength = 0;
                  }
                  else if (selectpos < editlen && numSelected == 0) {
                     // With the caret inside the text and nothing selected, the character before
                     // the caret is removed: "1234" with the caret at 2 becomes "134", caret 1. At
                     // position 0 the Remove throws and is absorbed.
                     m_editBox.Text = m_editBox.Text.Remove(selectpos-1, 1);
                     m_editBox.SelectionStart = selectpos -1;  
                     m_editBox.SelectionLength = 0;
                  }
                  else {
                     // With a selection, backspace deletes only the selected characters and leaves
                     // the caret where they began.
                     m_editBox.Text = m_editBox.Text.Remove(selectpos, numSelected);
                     m_editBox.SelectionStart = selectpos;  
                     m_editBox.SelectionLength = 0;
                  }
               }
               else if (selectpos == editlen) {
                  m_editBox.Text = m_editBox.Text + button.Text;   
                  m_editBox.SelectionStart = m_editBox.Text.Length;
                  m_editBox.SelectionLength = 0;
               }
               else if (selectpos < editlen && numSelected == 0) {
                  // Inserts at the caret: pressing 9 on "134" with the caret at 1 gives "1934",
                  // caret 2.
                  m_editBox.Text = m_editBox.Text.Insert(selectpos, button.Text);   
                  m_editBox.SelectionStart = selectpos + 1;
                  m_editBox.SelectionLength = 0;
               }
               else {
                  // Replaces the selection with the digit: selecting "34" in "1234" and pressing 5
                  // gives "125".
                  string tmpStr =  m_editBox.Text.Remove(selectpos, numSelected);
                  if (tmpStr.Length > 0) {
                    m_editBox.Text = tmpStr.Insert(selectpos, button.Text); 
                    m_editBox.SelectionStart = selectpos + 1;
                  }
                  else {
                    // If the selection covered all the text, the digit becomes the whole text and
                    // the caret goes after it.
                    tmpStr = tmpStr + button.Text;
                    m_editBox.Text = tmpStr;
                    m_editBox.SelectionStart  = 1;
                  }
                  m_editBox.SelectionLength = 0;
               }
            }
         }
         catch {}
         // Runs even after a swallowed exception, so the text box keeps the caret.
         m_editBox.Focus();
      }

    /// <summary>
    /// Replaces the images from the designer resources with shared keyboard graphics; key 0 uses
    /// the wide variant.
    /// </summary>
    private void LoadButtonGraphics()
      {
          this.SuspendLayout();
          this.button0.BackgroundImage = Utils.GetGraphic("Keyboard.KeyWideUp.png");
          this.button0.PressedImage = Utils.GetGraphic("Keyboard.KeyWideDown.png");
          this.button9.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button9.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button8.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button8.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button7.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button7.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button6.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button6.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button5.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button5.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button4.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button4.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button3.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button3.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button2.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button2.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.button1.BackgroundImage = Utils.GetGraphic("Keyboard.KeyUp.png");
          this.button1.PressedImage = Utils.GetGraphic("Keyboard.KeyDown.png");
          this.backspace.BackgroundImage = Utils.GetGraphic("Keyboard.KeyBackspaceUp.png");
          this.backspace.PressedImage = Utils.GetGraphic("Keyboard.KeyBackspaceDown.png");
          // The label is cleared so only the graphic shows; the click handler picks out this key
          // by reference, not by its text.
          this.backspace.Text = "";
          this.ResumeLayout(false);
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code
      /// <summary>
      /// Designer layout on a 40-pixel grid: 7 8 9 on the top row, then 4 5 6 and 1 2 3, with a
      /// double-width 0 and backspace at the bottom. Field names follow positions, not digits.
      /// </summary>
      private void InitializeComponent()
      {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericEntry));
        this.button1 = new PictureButton();
        this.button2 = new PictureButton();
        this.button3 = new PictureButton();
        this.button4 = new PictureButton();
        this.button5 = new PictureButton();
        this.button6 = new PictureButton();
        this.button7 = new PictureButton();
        this.button8 = new PictureButton();
        this.button9 = new PictureButton();
        this.backspace = new PictureButton();
        this.button0 = new PictureButton();
        this.SuspendLayout();

        this.button1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
        this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
        this.button1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button1.ForeColor = System.Drawing.Color.Black;
        this.button1.Location = new System.Drawing.Point(4, 60);
        this.button1.Name = "button1";
        this.button1.PressedImage = ((System.Drawing.Image)(resources.GetObject("button1.PressedImage")));
        this.button1.Size = new System.Drawing.Size(29, 26);
        this.button1.TabIndex = 0;
        this.button1.Text = "1";
        this.button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button2.BackgroundImage")));
        this.button2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button2.Location = new System.Drawing.Point(44, 60);
        this.button2.Name = "button2";
        this.button2.PressedImage = ((System.Drawing.Image)(resources.GetObject("button2.PressedImage")));
        this.button2.Size = new System.Drawing.Size(29, 26);
        this.button2.TabIndex = 2;
        this.button2.Text = "2";
        this.button2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button3.BackgroundImage")));
        this.button3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button3.Location = new System.Drawing.Point(84, 60);
        this.button3.Name = "button3";
        this.button3.PressedImage = ((System.Drawing.Image)(resources.GetObject("button3.PressedImage")));
        this.button3.Size = new System.Drawing.Size(29, 26);
        this.button3.TabIndex = 2;
        this.button3.Text = "3";
        this.button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button4.BackgroundImage")));
        this.button4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button4.Location = new System.Drawing.Point(84, 32);
        this.button4.Name = "button4";
        this.button4.PressedImage = ((System.Drawing.Image)(resources.GetObject("button4.PressedImage")));
        this.button4.Size = new System.Drawing.Size(29, 26);
        this.button4.TabIndex = 5;
        this.button4.Text = "6";
        this.button4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button5.BackgroundImage")));
        this.button5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button5.Location = new System.Drawing.Point(44, 32);
        this.button5.Name = "button5";
        this.button5.PressedImage = ((System.Drawing.Image)(resources.GetObject("button5.PressedImage")));
        this.button5.Size = new System.Drawing.Size(29, 26);
        this.button5.TabIndex = 4;
        this.button5.Text = "5";
        this.button5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button6.BackgroundImage")));
        this.button6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button6.Location = new System.Drawing.Point(4, 32);
        this.button6.Name = "button6";
        this.button6.PressedImage = ((System.Drawing.Image)(resources.GetObject("button6.PressedImage")));
        this.button6.Size = new System.Drawing.Size(29, 26);
        this.button6.TabIndex = 3;
        this.button6.Text = "4";
        this.button6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button7.BackgroundImage")));
        this.button7.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button7.Location = new System.Drawing.Point(84, 4);
        this.button7.Name = "button7";
        this.button7.PressedImage = ((System.Drawing.Image)(resources.GetObject("button7.PressedImage")));
        this.button7.Size = new System.Drawing.Size(29, 26);
        this.button7.TabIndex = 8;
        this.button7.Text = "9";
        this.button7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button8.BackgroundImage")));
        this.button8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button8.Location = new System.Drawing.Point(44, 4);
        this.button8.Name = "button8";
        this.button8.PressedImage = ((System.Drawing.Image)(resources.GetObject("button8.PressedImage")));
        this.button8.Size = new System.Drawing.Size(29, 26);
        this.button8.TabIndex = 7;
        this.button8.Text = "8";
        this.button8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button9.BackgroundImage")));
        this.button9.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button9.Location = new System.Drawing.Point(4, 4);
        this.button9.Name = "button9";
        this.button9.PressedImage = ((System.Drawing.Image)(resources.GetObject("button9.PressedImage")));
        this.button9.Size = new System.Drawing.Size(29, 26);
        this.button9.TabIndex = 6;
        this.button9.Text = "7";
        this.button9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.backspace.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.backspace.Location = new System.Drawing.Point(84, 88);
        this.backspace.Name = "backspace";
        this.backspace.Size = new System.Drawing.Size(29, 26);
        this.backspace.TabIndex = 10;
        this.backspace.Text = "<-";
        this.backspace.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.button0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button0.BackgroundImage")));
        this.button0.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.button0.Location = new System.Drawing.Point(4, 88);
        this.button0.Name = "button0";
        this.button0.PressedImage = ((System.Drawing.Image)(resources.GetObject("button0.PressedImage")));
        this.button0.Size = new System.Drawing.Size(69, 26);
        this.button0.TabIndex = 12;
        this.button0.Text = "0";
        this.button0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);

        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.button0);
        this.Controls.Add(this.backspace);
        this.Controls.Add(this.button7);
        this.Controls.Add(this.button8);
        this.Controls.Add(this.button9);
        this.Controls.Add(this.button4);
        this.Controls.Add(this.button5);
        this.Controls.Add(this.button6);
        this.Controls.Add(this.button3);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.Name = "NumericEntry";
        this.Size = new System.Drawing.Size(120, 140);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NumericEntry_Click);
        this.ResumeLayout(false);

      }
      #endregion
   }
}
