/*
 * The image button of the keypads, button areas, tabs and image-address fields. It paints its
 * background image, the pressed image while the stylus is down, and, once it has a toggled
 * image, the toggled or untoggled image; without an image it fills with ButtonBackColor, or
 * TogBackColor when toggled; the colour of an image's pixel (0,0) is keyed out. The text goes on top, centred when IsTextCentered and otherwise
 * left-aligned, with a one-pixel drop shadow in the drop colour unless that is transparent.
 * A button with a toggled image flips its toggled state itself when pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	public class PictureButton : Control
	{
		Image m_imagePressed = null;
		Image m_imageToggled = null;
		Image m_imageUnToggled = null;
		bool m_blPressed = false;
		bool m_blToggled = false;
		bool m_blTextCentered = false;
		Color m_colorButtonBack = Color.Gray;
		Color m_colorButtonDrop = Color.Transparent;
		Color m_colorTogBack = Color.Transparent;
		Color m_colorTogDrop = Color.Transparent;

		public PictureButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public Color ButtonBackColor {
			get { return m_colorButtonBack; }
			set { m_colorButtonBack = value; Invalidate(); }
		}

		public Color ButtonDropColor {
			get { return m_colorButtonDrop; }
			set { m_colorButtonDrop = value; Invalidate(); }
		}

		public Color TogBackColor {
			get { return m_colorTogBack; }
			set { m_colorTogBack = value; Invalidate(); }
		}

		public Color TogDropColor {
			get { return m_colorTogDrop; }
			set { m_colorTogDrop = value; Invalidate(); }
		}

		public bool IsTextCentered {
			get { return m_blTextCentered; }
			set { m_blTextCentered = value; Invalidate(); }
		}

		public Image PressedImage {
			get { return m_imagePressed; }
			set { m_imagePressed = value; Invalidate(); }
		}

		public Image ToggledImage {
			get { return m_imageToggled; }
			set { m_imageToggled = value; Invalidate(); }
		}

		public Image UnToggledImage {
			get { return m_imageUnToggled; }
			set { m_imageUnToggled = value; Invalidate(); }
		}

		/// <summary>
		/// The button keeps its own copy: its callers set a font inside a using block.
		/// </summary>
		public override Font Font {
			get { return base.Font; }
			set { base.Font = (value == null) ? null : (Font)value.Clone(); }
		}

		public void Toggle()
		{
			m_blToggled = !m_blToggled;
			Invalidate();
		}

		public void UpdateText(string a_strText)
		{
			if (Text != a_strText)
			{
				Text = a_strText;
				Invalidate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_blPressed = true;
			if (m_imageToggled != null)
				m_blToggled = !m_blToggled;
			Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_blPressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Image image = BackgroundImage;
			if (m_imageToggled != null)
				image = m_blToggled ? m_imageToggled : m_imageUnToggled;
			if (m_blPressed && m_imagePressed != null)
				image = m_imagePressed;

			using (SolidBrush brushBack = new SolidBrush(m_blToggled ? m_colorTogBack : m_colorButtonBack))
			{
				if (image != null || brushBack.Color == Color.Transparent)
					brushBack.Color = BackColor;
				graphics.FillRectangle(brushBack, ClientRectangle);
			}
			// As with the program's other buttons, the colour of the image's pixel (0,0) is keyed out.
			if (image != null)
			{
				using (System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes())
				{
					Bitmap bitmap = image as Bitmap;
					if (bitmap != null)
						ia.SetColorKey(bitmap.GetPixel(0, 0), bitmap.GetPixel(0, 0));
					graphics.DrawImage(image, ClientRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ia);
				}
			}

			if (string.IsNullOrEmpty(Text))
				return;
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = m_blTextCentered ? StringAlignment.Center : StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				Color colorDrop = m_blToggled ? m_colorTogDrop : m_colorButtonDrop;
				if (colorDrop != Color.Transparent)
				{
					using (SolidBrush brushDrop = new SolidBrush(colorDrop))
					{
						Rectangle rectDrop = ClientRectangle;
						rectDrop.Offset(1, 1);
						graphics.DrawString(Text, Font, brushDrop, rectDrop, format);
					}
				}
				using (SolidBrush brushText = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
				{
					graphics.DrawString(Text, Font, brushText, ClientRectangle, format);
				}
			}
		}
	}
}
