// A plain stand-in for a third-party picture progress bar, for running here: a Control that
// draws a background picture, a foreground picture over the done fraction, an overlay and the
// percentage. Marquee, MarqueeWidth and Type are kept but only the progress type is drawn.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvteTo
{
	/// <summary>
	/// OnPaint layers three pictures through DrawPicture: the background over the whole control,
	/// the foreground over the left part, and the overlay over the whole control. The foreground's
	/// width is the client width times (Value − Minimum) / (Maximum − Minimum), clamped to 0–1.
	/// With Minimum 0 and Maximum 100, a Value of 150 fills the full width and shows 100%, and a
	/// zero range draws no foreground.
	/// </summary>
	public class ProgressBarEx : Control
	{
		public enum DrawMethod { Tile, Stretch }
		public enum MarqueeStyle { TileWrap }
		public enum BarType { Progress }

		private int m_value;

		public ProgressBarEx()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
			Maximum = 100;
		}

		public DrawMethod BackgroundDrawMethod { get; set; }
		public int BackgroundLeadingSize { get; set; }
		public Image BackgroundPicture { get; set; }
		public int BackgroundTrailingSize { get; set; }
		public DrawMethod ForegroundDrawMethod { get; set; }
		public int ForegroundLeadingSize { get; set; }
		public Image ForegroundPicture { get; set; }
		public int ForegroundTrailingSize { get; set; }
		public DrawMethod OverlayDrawMethod { get; set; }
		public int OverlayLeadingSize { get; set; }
		public Image OverlayPicture { get; set; }
		public int OverlayTrailingSize { get; set; }
		public MarqueeStyle Marquee { get; set; }
		public int MarqueeWidth { get; set; }
		public int Minimum { get; set; }
		public int Maximum { get; set; }
		public BarType Type { get; set; }
		public bool ShowPercent { get; set; }
		public Font PercentFont { get; set; }

		public int Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle all = ClientRectangle;
			DrawPicture(e.Graphics, BackgroundPicture, BackgroundDrawMethod, BackgroundLeadingSize, BackgroundTrailingSize, all);

			int range = Maximum - Minimum;
			float fraction = range > 0 ? Math.Max(0, Math.Min(1, (float)(m_value - Minimum) / range)) : 0;
			DrawPicture(e.Graphics, ForegroundPicture, ForegroundDrawMethod, ForegroundLeadingSize, ForegroundTrailingSize,
				new Rectangle(all.X, all.Y, (int)(all.Width * fraction), all.Height));

			DrawPicture(e.Graphics, OverlayPicture, OverlayDrawMethod, OverlayLeadingSize, OverlayTrailingSize, all);

			if (ShowPercent)
			{
				string text = (int)Math.Round(fraction * 100) + "%";
				Font font = PercentFont ?? Font;
				SizeF size = e.Graphics.MeasureString(text, font);
				using (SolidBrush brush = new SolidBrush(ForeColor))
					e.Graphics.DrawString(text, font, brush, (all.Width - size.Width) / 2, (all.Height - size.Height) / 2);
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Draws the picture's leading and trailing columns unstretched at the ends of the area
		/// and fills the rest with the picture's middle, tiled or stretched.
		/// </summary>
		private static void DrawPicture(Graphics g, Image picture, DrawMethod method, int leading, int trailing, Rectangle area)
		{
			if (picture == null || area.Width <= 0)
				return;
			int lead = Math.Min(leading, area.Width);
			int trail = Math.Min(trailing, area.Width - lead);
			if (lead > 0)
				g.DrawImage(picture, new Rectangle(area.X, area.Y, lead, area.Height),
					new Rectangle(0, 0, lead, picture.Height), GraphicsUnit.Pixel);
			if (trail > 0)
				g.DrawImage(picture, new Rectangle(area.Right - trail, area.Y, trail, area.Height),
					new Rectangle(picture.Width - trail, 0, trail, picture.Height), GraphicsUnit.Pixel);

			Rectangle middle = Rectangle.FromLTRB(area.X + lead, area.Y, area.Right - trail, area.Bottom);
			Rectangle source = Rectangle.FromLTRB(leading, 0, picture.Width - trailing, picture.Height);
			if (middle.Width <= 0 || source.Width <= 0)
				return;
			if (method == DrawMethod.Stretch)
			{
				g.DrawImage(picture, middle, source, GraphicsUnit.Pixel);
				return;
			}
			using (TextureBrush brush = new TextureBrush(picture, WrapMode.Tile, source))
			{
				brush.TranslateTransform(middle.X, middle.Y);
				g.FillRectangle(brush, middle);
			}
		}
	}
}
