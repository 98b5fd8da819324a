/*
 * Hosts the whole panel interface in a borderless 320 by 240 window with the mouse cursor hidden.
 * The constructor creates MainUi with the form as its parent, and MainUi is displayed only when
 * Load fires.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private MainUi m_mainui;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					((IDisposable)components).Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(341, 205);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 50);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(484, 359);
			this.Controls.Add(this.pictureBox1);
			this.Name = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);

		}
		#endregion
		public Form1()
		{
            System.Windows.Forms.Cursor.Hide(); 
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // These sizes, set after InitializeComponent, override the designer's 484 by 359
            // client size.
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Width = 320;
            this.Height = 240;
            m_mainui = new MainUi(this, 0);
            // Raises the priority of the thread running the constructor, normally the UI thread.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Highest;
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            m_mainui.ShowGui();

        }
	}
}
