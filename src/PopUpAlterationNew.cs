/*
 * Lets the user type a name for a new alteration on an on-screen keyboard, then opens an edit
 * pop-up for its value and visibility. The text box and keyboard are built lazily on Load and torn
 * down on Closing, so each showing after a close rebuilds them. Go with a non-empty name opens the
 * edit pop-up; its OK copies name, value and visibility into the one Parameter that
 * GetNewAlteration returns. Other buttons, and every result from the edit pop-up, are passed on to
 * ClickEvent subscribers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpAlterationNew : GardeRia
	{
		IContainer components = null;

		private enum ButtonID
		{
			Undefined
		};

		/// <summary>
		/// Backing delegate for ClickEvent, hiding the inherited field of the same name; the
		/// event's accessors combine and remove handlers here.
		/// </summary>
		private new ButtonEventArgs.ButtonEventHandler m_buttonclickHandler;
		private PictureBox m_pictureboxBack;
		private TextBox m_textbox;
		private AlphaEntry m_alphaentry;
		/// <summary>
		/// Always the same instance; only an OK from the edit pop-up overwrites its fields, so
		/// after any other button it keeps the values from an earlier OK.
		/// </summary>
		private Parameter m_newalteration = new Parameter();
		private PopUpAlterationEdit m_popalterationedit;

		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
			add
			{
				m_buttonclickHandler = (ButtonEventArgs.ButtonEventHandler) Delegate.Combine(m_buttonclickHandler, value);
			}
			remove
			{
				m_buttonclickHandler = (ButtonEventArgs.ButtonEventHandler) Delegate.Remove(m_buttonclickHandler, value);
			}
		}

		public PopUpAlterationNew()
		{
			SetTitle(ResourceString.LoadStr("NEW_ALTERATION"));
		}

		/// <summary>
		/// Does nothing when the text box does not exist yet or was disposed by Closing; Load then
		/// creates a fresh, empty one.
		/// </summary>
		public void Init()
		{
			if (m_textbox != null)
			{
				try
				{
					if (m_textbox.Font != null)
					{
						// The old font is disposed only when it is replaced, so a box already at
						// size 11 keeps its font.
						if (m_textbox.Font.Size != 11)
						{
							m_textbox.Font.Dispose();
							m_textbox.Font = Utils.CreateFont(11);
						}
					}
					m_textbox.Text = "";
					m_textbox.SelectionStart = m_textbox.Text.Length + 1;
				}
				catch
				{}
			}
		}

		public Parameter GetNewAlteration()
		{
			return m_newalteration;
		}

		private void PopUpAlterationNew_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.AlterationNew);

			// The background fills the form above the bottom 43 pixels.
			if (m_pictureboxBack == null)
			{
				m_pictureboxBack = new PictureBox();
				m_pictureboxBack.Bounds = new System.Drawing.Rectangle(0,0, Width, Height - 43);
				m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
				Utils.UseParent(ref m_pictureboxBack, this);
			}

			if (m_textbox == null)
			{
				m_textbox = new TextBox();
				m_alphaentry = new AlphaEntry(m_textbox);
				m_textbox.Text = "";
				m_textbox.Bounds = new System.Drawing.Rectangle(5, 5, Width - 10, 20);
				m_textbox.Parent = this;
				m_textbox.Font = Utils.CreateFont(11);
				m_textbox.Multiline = true;
				m_textbox.BackColor = Utils.colorMESSAGE_AREA_BACKGROUND;
				m_textbox.ForeColor = Color.White;
				m_textbox.BringToFront();
				m_textbox.SelectionStart = m_textbox.Text.Length + 1;
				// The keyboard is centred vertically between the text box and the bottom of the
				// background, and it starts at x = (Width − (Width − 10)) / 2 = 5 whatever the
				// width, which also makes its width 5 less than its own default.
				m_alphaentry.Bounds = new System.Drawing.Rectangle((Width - m_textbox.Width) / 2,
					m_textbox.Bottom + (m_pictureboxBack.Bottom - m_textbox.Bottom) / 2 - m_alphaentry.Height / 2,
						m_alphaentry.Width - ((Width - m_textbox.Width) / 2), m_alphaentry.Height);
				m_alphaentry.Parent = this;
				m_alphaentry.BringToFront();
			}

			m_alphaentry.BringToFront();
			m_textbox.BringToFront();
			m_textbox.Focus();
		}

		private void PopUpAlterationNew_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Controls are disposed and set to null so the next Load rebuilds them; the button
			// area's handler is removed before it is disposed.
			if (m_buttonarea != null)
			{
				m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
				m_buttonarea.Dispose();
				m_buttonarea = null;
			}

			if (m_pictureboxBack != null)
			{
				m_pictureboxBack.Dispose();
				m_pictureboxBack = null;
			}

			if (m_popalterationedit != null)
			{
				m_popalterationedit.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnEditAlteration);;
				m_popalterationedit.Dispose();
				m_popalterationedit = null;
			}

			if (m_alphaentry != null)
			{
				m_alphaentry.Dispose();
				m_alphaentry = null;
			}

			if (m_textbox != null)
			{
				m_textbox.Dispose();
				m_textbox = null;
			}
		}

		// destructor overridden to prevent resource leaks
		~PopUpAlterationNew()
		{
			Dispose(false);
		}


		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (a_buttoneventargs.Button == Utils.Button.Go)
			{
				// An empty name returns before GardeRia_Hide, so the form stays open and nothing is
				// forwarded.
				if (m_textbox.Text == "")
					return;

				TopMostForm = false;

				if (m_popalterationedit != null)
				{
					m_popalterationedit.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnEditAlteration);;
					m_popalterationedit.Dispose();
					m_popalterationedit = null;
				}

				// Any earlier edit pop-up is unhooked and disposed first, so OnEditAlteration is
				// registered only once.
				m_popalterationedit = new PopUpAlterationEdit();
				m_popalterationedit.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnEditAlteration);;
				// The edit pop-up starts from the typed name with an empty value.
				m_popalterationedit.Init(new Parameter(m_textbox.Text, ""));
				m_popalterationedit.Show();
			}
			else
			{
				if (m_buttonclickHandler != null)
					m_buttonclickHandler(a_objectSender, a_buttoneventargs);
			}

			// Reached after Go and after forwarded buttons alike, so this form is hidden while the
			// edit pop-up is showing.
			GardeRia_Hide();
		}

		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventArgs)
		{
		}

		private void OnEditAlteration(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// The name is read from the text box again here, so it is whatever the box holds when
			// OK is pressed.
			if (a_buttoneventargs.Button == Utils.Button.OK)
			{
				m_newalteration.Name = m_textbox.Text;
				m_newalteration.Value = m_popalterationedit.Value;
				m_newalteration.Visible = m_popalterationedit.AlterationIsVisible;
			}

			// Subscribers also receive the edit pop-up's non-OK buttons, with m_newalteration left
			// unchanged.
			if (m_buttonclickHandler != null)
				m_buttonclickHandler(a_objectSender, a_buttoneventargs);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpAlterationNew
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpAlterationNew";
			this.Text = "PopUpAlterationNew";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpAlterationNew_Closing);
			this.Load += new System.EventHandler(this.PopUpAlterationNew_Load);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
	}
}
