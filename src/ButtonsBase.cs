/*
 * Turns embedded image resources into a clickable Windows Forms button made of a PictureBox, an
 * optional Label for a touch area and an optional Label for text. Create loads the up, down and
 * highlight bitmaps and keeps each original next to a "Show" copy, which later drawing paints on.
 * SetLabelGraphic and SetText/DrawText draw icons, overlays and one to three lines of text onto
 * those copies. Mouse and bound-key events all pass through OnMouseDown/OnMouseUp, which swap the
 * displayed bitmap, nudge the text label by one pixel and raise Click. Create must succeed before
 * the drawing, text and input methods are used, because they read the picture box and bitmaps it
 * sets up.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace EvteTo
{
	/// <summary>
	/// Owns every bitmap and control it creates; Dispose(true) releases them, and the class holds
	/// no other unmanaged state.
	/// </summary>
	public class ButtonsBase : IDisposable
	{
		/// <summary>
		/// Sentinel offset: when SetLabelGraphic gets this for X or Y, it centres the graphic on
		/// that axis instead of using a pixel position.
		/// </summary>
		public const int iCENTER = -99999;

		public void Dispose()
		{
			Dispose(true);
			// The finalizer would only call Dispose(false), which does nothing, so skipping it
			// after an explicit Dispose loses nothing.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Declared inside the class, this delegate hides System.EventHandler for the Click event
		/// below; subscribers need a matching (object, EventArgs) signature.
		/// </summary>
		public delegate void EventHandler(object sender, EventArgs e);
		private EventHandler m_eventhandlerClick;

		/// <summary>
		/// Any value other than None makes GetGraphic key out the colour at pixel (0,0); the corner
		/// names are not told apart in the shown code.
		/// </summary>
		public enum TransparentPixel
		{
			None = 0,
			UpperLeft = 1,
			UpperRight = 2,
			LowerLeft = 3,
			LowerRight = 4
		}

		/// <summary>
		/// Lets outside code pass mouse actions to OnMouse when events arrive on some other control
		/// rather than on the button's own picture box.
		/// </summary>
		public enum MouseType
		{
			Up = 0,
			Down = 1,
			Click = 2,
		}


		// Constructor
		//
		public ButtonsBase(Assembly a_assembly, Control a_controlParent)
		{
			// The assembly is the source of every graphic through GetManifestResourceStream; the
			// parent supplies the back colour and is handed to Utils.UseParent for the created
			// controls.
			m_assembly = a_assembly;
			m_controlParent = a_controlParent;
		}

		public void SetFont(Font a_Font)
		{
			m_Font = a_Font;
			m_ActualFont = a_Font;
		}

		/// <summary>
		/// m_Font draws the first text line and m_ActualFont the second line. SetFont uses one font
		/// for both.
		/// </summary>
		public void SetFonts(Font a_Font, Font a_SecondaryFont)
		{
			m_Font = a_Font;
			m_ActualFont = a_SecondaryFont;
		}

		/// <summary>
		/// When true, the two-argument DrawText hands off to the three-line layout of the
		/// three-argument overload.
		/// </summary>
		public void SetMultiLineDescription(bool a_bMultiLineDescription)
		{
			m_MultiLineDescription = a_bMultiLineDescription;
		}

		public void SetText(String a_string, int a_strindex, bool a_bCenterText, int a_nxgraphicoffset)
		{
			// The index picks primary (0) or secondary (1) text; m_sButtonStrings has two slots,
			// so any other index throws IndexOutOfRangeException.
			m_sButtonStrings[a_strindex] = a_string;
			m_bCenterText = a_bCenterText;
			m_nOffsetX = a_nxgraphicoffset;

			// Draw text onto button
			//
			DrawText(Utils.colorMenu_TEXT, true);
		}

		public void SetText(String a_string, int a_strindex, bool a_bCenterText, int a_nxgraphicoffset, bool a_multiline)
		{
			// The multiline flag is passed straight to the three-argument DrawText, which always
			// uses its three-line layout and never reads the flag.
			m_sButtonStrings[a_strindex] = a_string;
			m_bCenterText = a_bCenterText;
			m_nOffsetX = a_nxgraphicoffset;

			// Draw text onto button
			//
			DrawText(Utils.colorMenu_TEXT, true, a_multiline);
		}

		// Members
		//
		private Control m_controlParent;
		/// <summary>
		/// Exists only after Create has loaded at least one of the up or down graphics.
		/// </summary>
		private PictureBox m_pictureboxButton;
		/// <summary>
		/// Touch area: an extra Label on the parent, sized separately from the button graphic and
		/// moved along with it by the Location setter.
		/// </summary>
		private Label m_pictureboxTouch;

		private bool m_blVisible = true;
		private bool m_blHighlighted;
		private bool m_blDisabled;

		/// <summary>
		/// Each state has an Original, the bitmap as loaded, and a Show bitmap that is either the
		/// same object or a clone with graphics drawn on it; Dispose and SetLabelGraphic compare
		/// the two references to know whether the clone is separately owned.
		/// </summary>
		private Bitmap m_bitmapUpOriginal;
		private Bitmap m_bitmapUpShow;
		/// <summary>
		/// Resource name kept so DrawText can reload a clean copy of the background before it
		/// paints text.
		/// </summary>
		private string m_strSrcUp;

		private Bitmap m_bitmapDownOriginal;
		private Bitmap m_bitmapDownShow;
		private string m_strSrcDown;

		private Bitmap m_bitmapHlUpOriginal;
		private Bitmap m_bitmapHlUpShow;
		private Bitmap m_bitmapHlDownOriginal;
		private Bitmap m_bitmapHlDownShow;

		private Label m_labelText;
		private int m_iLabelPointSize = 16;
		private Color m_color = Color.FromArgb(0, 0, 0);
		private ContentAlignment m_contentalignment = ContentAlignment.TopLeft;

		/// <summary>
		/// Records that the text label has been shifted one pixel down-right, so repeated presses
		/// do not keep moving it.
		/// </summary>
		private bool m_blTextDown;

		private Control m_controlKeyParent;
		/// <summary>
		/// True raises Click on release (in OnMouseClick); false raises it on press (in
		/// OnMouseDown). SetKeyEvent sets it and puts it back to true when it unhooks.
		/// </summary>
		private bool m_blMouseClick = true;
		private Keys m_keys;
		/// <summary>
		/// If the bound key equals this key, the key handlers respond only while the button is
		/// highlighted.
		/// </summary>
		private Keys m_keysHighlight;

		/// <summary>
		/// Prepended to every resource name in GetGraphic; never null, because the GraphicPrefix
		/// setter maps null to "".
		/// </summary>
		private string m_strResources = "";
		private Assembly m_assembly;

		/// <summary>
		/// Border sizes go through ScaleNumber as N/D; both start at 1, so borders are unscaled by
		/// default.
		/// </summary>
		private int m_iScaleN = 1;
		private int m_iScaleD = 1;

		bool m_bCenterText;
		/// <summary>
		/// Horizontal shift for centred text in the three-argument DrawText, set by SetText; it is
		/// separate from m_iOffsetX, which belongs to the label graphic.
		/// </summary>
		int m_nOffsetX;

		Font m_Font;
		Font m_ActualFont;

		/// <summary>
		/// Last arguments of SetLabelGraphic, kept so DrawLabelGraphicDown can repaint the same
		/// graphic on the pressed bitmaps.
		/// </summary>
		private string m_strGraphic;
		private string m_strOverlay;
		private int m_iOffsetX;
		private int m_iOffsetY;
		private string m_strText;
		private bool m_MultiLineDescription;

		/// <summary>
		/// Slot 0 is the primary text, slot 1 the secondary text drawn in
		/// Utils.color_SelectedActual.
		/// </summary>
		string[] m_sButtonStrings = new string[2];

		/// <summary>
		/// Unscaled margin in pixels between the button edge and a label graphic or text label.
		/// </summary>
		private int m_iBorderButtonGraphic = 8;

		// Destructor
		//
		~ButtonsBase()
		{
			// Only managed objects are held, and they are not touched from the finalizer thread,
			// so the false path releases nothing.
			Dispose(false);
		}

		protected virtual void Dispose(bool a_blDisposing)
		{
			// A Show bitmap is disposed on its own only when it is a separate clone; when it
			// aliases the Original, disposing the Original covers it and nothing is disposed
			// twice.
			if (a_blDisposing)
			{
				if (m_bitmapUpOriginal != null)
				{
					if (m_bitmapUpShow != m_bitmapUpOriginal)
					{
						m_bitmapUpShow.Dispose();
						m_bitmapUpShow = null;
					}
					m_bitmapUpOriginal.Dispose();
					m_bitmapUpOriginal = null;
				}

				if (m_bitmapDownOriginal != null)
				{
					if (m_bitmapDownShow != m_bitmapDownOriginal)
					{
						m_bitmapDownShow.Dispose();
						m_bitmapDownShow = null;
					}
					m_bitmapDownOriginal.Dispose();
					m_bitmapDownOriginal = null;
				}

				if (m_bitmapHlUpOriginal != null)
				{
					if (m_bitmapHlUpShow != m_bitmapHlUpOriginal)
					{
						m_bitmapHlUpShow.Dispose();
						m_bitmapHlUpShow = null;
					}
					m_bitmapHlUpOriginal.Dispose();
					m_bitmapHlUpOriginal = null;
				}

				if (m_bitmapHlDownOriginal != null)
				{
					if (m_bitmapHlDownShow != m_bitmapHlDownOriginal)
					{
						m_bitmapHlDownShow.Dispose();
						m_bitmapHlDownShow = null;
					}
					m_bitmapHlDownOriginal.Dispose();
					m_bitmapHlDownOriginal = null;
				}

				if (m_labelText != null)
				{
					m_labelText.Dispose();
					m_labelText = null;
				}

				if (m_pictureboxButton != null)
				{
					m_pictureboxButton.Dispose();
					m_pictureboxButton = null;
				}

				if (m_pictureboxTouch != null)
				{
					m_pictureboxTouch.Dispose();
					m_pictureboxTouch = null;
				}

				if (m_controlKeyParent != null)
				{
					m_controlKeyParent.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
					m_controlKeyParent.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
					m_controlKeyParent = null;
				}
			}
		}

		/// <summary>
		/// Up and down only, no highlight images; the same as the six-argument overload with null
		/// highlight names.
		/// </summary>
		public void Create(String a_strGraphicUp, String a_strGraphicDown, int a_iOffsetX, int a_iOffsetY)
		{
			Create(a_strGraphicUp, a_strGraphicDown, null, null, a_iOffsetX, a_iOffsetY);
		}

		public void Create(String a_strGraphicUp, String a_strGraphicDown, String a_strGraphicHighlightUp, String a_strGraphicHighlightDown, int a_iOffsetX, int a_iOffsetY)
		{
			// GetGraphic returns null for an empty name or a missing resource, so each bitmap here
			// may be null.
			m_bitmapUpOriginal = GetGraphic(a_strGraphicUp);
			m_strSrcUp = a_strGraphicUp;

			if (a_strGraphicDown != null)
			{
				m_bitmapDownOriginal = GetGraphic(a_strGraphicDown);
				m_strSrcDown = a_strGraphicDown;
			}

			if (a_strGraphicHighlightUp != null)
			{
				m_bitmapHlUpOriginal = GetGraphic(a_strGraphicHighlightUp);
			}

			if (a_strGraphicHighlightDown != null)
			{
				m_bitmapHlDownOriginal = GetGraphic(a_strGraphicHighlightDown);
			}

			// With neither up nor down loaded, no picture box is created, and later members that
			// use it must not be called.
			if (m_bitmapUpOriginal == null && m_bitmapDownOriginal == null)
			{
				return;
			}

			// A button with only a down image uses it for the up state as well.
			if (m_bitmapUpOriginal == null)
			{
				m_bitmapUpOriginal = m_bitmapDownOriginal;
			}

			// Likewise the highlight-up state falls back to the highlight-down image.
			if (m_bitmapHlUpOriginal == null)
			{
				m_bitmapHlUpOriginal = m_bitmapHlDownOriginal;
			}

			// Clone up/down buttons
			//
			m_bitmapUpShow = new Bitmap(m_bitmapUpOriginal);
			// Only the up state gets its own copy here; the other Show bitmaps alias their
			// originals until SetLabelGraphic clones them before drawing.
			m_bitmapDownShow = m_bitmapDownOriginal;
			m_bitmapHlUpShow = m_bitmapHlUpOriginal;
			m_bitmapHlDownShow = m_bitmapHlDownOriginal;

			// The picture box takes the up bitmap's pixel size; display scaling affects only
			// border margins, never the image size.
			m_pictureboxButton = new PictureBox();
			m_pictureboxButton.Location = new System.Drawing.Point(a_iOffsetX, a_iOffsetY);
			m_pictureboxButton.Size = m_bitmapUpOriginal.Size;
			m_pictureboxButton.BackColor = m_controlParent.BackColor;
			m_pictureboxButton.Image = m_bitmapUpShow;

			// Ensure the button uses the same parent as the controlParent
			Utils.UseParent(ref m_pictureboxButton, m_controlParent);

			// Add mouse events
			//
			m_pictureboxButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			// MouseUp restores the image and then goes through OnMouseClick, so with the default
			// settings Click fires on release.
			m_pictureboxButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
		}

		/// <summary>
		/// Sets up the touch area of the button
		/// </summary>
		public void SetTouchArea(int a_iOffsetX, int a_iOffsetY, int a_iWidth, int a_iHeight)
		{
			// Created once; later calls only move and resize the existing label.
			if (m_pictureboxTouch == null)
			{
				m_pictureboxTouch = new Label();

				// Ensure the touch area uses the same parent as the controlParent
				Utils.UseParent(ref m_pictureboxTouch, m_controlParent);

				m_pictureboxTouch.BackColor = m_controlParent.BackColor;

				// Keeps the touch area behind the button and the other sibling controls of its
				// parent.
				m_pictureboxTouch.SendToBack();
			}

			m_pictureboxTouch.Location = new Point(a_iOffsetX, a_iOffsetY);
			m_pictureboxTouch.Size = new Size(a_iWidth, a_iHeight);
		}

		/// <summary>
		/// Overlay standard images. If the Image is larger than the Button it
		/// will be trimmed horizontally, but during vertically to fit.  This
		/// allows sets of buttons of a consistent size. When animations are being added to the button
		/// various properties can be passed as NULL. These are maintained and repainted when SetLabelGraphic 
		/// is called next. This means each animation frame only has to change one property.
		/// </summary>
		/// <param name="a_strGraphic">Grahpic filename to overlay onto button</param>
		public void SetLabelGraphic(String a_strGraphic)
		{
			// Graphic only, centred on both axes, no overlay and no text.
			SetLabelGraphic(a_strGraphic, null, iCENTER, iCENTER, null);
		}

		/// <summary>
		/// changes the text label of a button.
		/// </summary>
		/// <param name="a_strText">The label's new text</param>
		public void SetLabelText(String a_strText)
		{
			// Once the text label exists, only its text changes; its position and size stay as set
			// when it was first built.
			if (m_labelText != null)
			{
				m_labelText.Text = a_strText;
			}
			else
			{
				// No label yet: the stored graphic, overlay and offsets are replaced by
				// null/centred values so the label can be built.
				SetLabelGraphic(null, null, iCENTER, iCENTER, a_strText);
			}
		}

		public void SetLabelGraphic(String a_strGraphic, String a_strOverlay)
		{
			SetLabelGraphic(a_strGraphic, a_strOverlay, iCENTER, iCENTER, null);
		}

		public void SetLabelGraphic(String a_strGraphic, int a_iOffsetX, int a_iOffsetY)
		{
			SetLabelGraphic(a_strGraphic, null, a_iOffsetX, a_iOffsetY, null);
		}


		/// <summary>
		/// Overlay standard images. If the Image is larger than the Button it
		/// will be trimmed horizontally, but during vertically to fit.  This
		/// allows sets of buttons of a consistent size. When animations are being added to the button
		/// various properties can be passed as NULL. These are maintained and repainted when SetLabelGraphic 
		/// is called next. This means each animation frame only has to change one property.
		/// </summary>
		/// <param name="a_strGraphic">Grahpic filename to overlay onto button</param>
		/// <param name="a_strOverlay">Transparent graphic to overlay, if any</param>
		/// <param name="a_iOffsetX">Number of pixels to draw graphic to the left</param>
		/// <param name="a_iOffsetY">Number of pixels to draw graphic from the top</param>
		/// <param name="a_strText">Text to show on button if any</param>
		public void SetLabelGraphic(String a_strGraphic, String a_strOverlay, int a_iOffsetX, int a_iOffsetY, String a_strText)
		{
			m_strGraphic = a_strGraphic;	// Reset the graphic based on the strings passed
			m_strOverlay = a_strOverlay;	// Reset the overlay based on the strings passed
			m_iOffsetX = a_iOffsetX;		// Reset the X based on the ints passed
			m_iOffsetY = a_iOffsetY;		// Reset the Y based on the ints passed
			m_strText = a_strText;			// Reset the text based on the strings passed

			// Drawing must never touch an Original, because each redraw starts from it; any Show
			// bitmap that still aliases its Original is cloned first.
			if (m_bitmapUpShow == m_bitmapUpOriginal)
			{
				if (m_bitmapUpOriginal == null)
				{
					return;
				}
				m_bitmapUpShow = m_bitmapUpOriginal.Clone() as Bitmap;
				// Clone returns object; if the result is not a Bitmap, the up state goes back to
				// its alias and nothing is drawn.
				if (m_bitmapUpShow == null)
				{
					m_bitmapUpShow = m_bitmapUpOriginal;
					return;
				}
			}
			// If a later clone fails, the clones made so far are disposed and every Show goes back
			// to its Original, so the aliasing rule still holds for Dispose.
			if (m_bitmapDownShow == m_bitmapDownOriginal && m_bitmapDownOriginal != null)
			{
				m_bitmapDownShow = m_bitmapDownOriginal.Clone() as Bitmap;
				if (m_bitmapDownShow == null)
				{
					m_bitmapUpShow.Dispose();
					m_bitmapUpShow = m_bitmapUpOriginal;
					m_bitmapDownShow = m_bitmapDownOriginal;
					return;
				}
			}
			if (m_bitmapHlUpShow == m_bitmapHlUpOriginal && m_bitmapHlUpOriginal != null)
			{
				m_bitmapHlUpShow = m_bitmapHlUpOriginal.Clone() as Bitmap;
				if (m_bitmapHlUpShow == null)
				{
					if (m_bitmapDownShow != m_bitmapDownOriginal && m_bitmapDownShow != null)
					{
						m_bitmapDownShow.Dispose();
						m_bitmapDownShow = null;
					}
					m_bitmapDownShow = m_bitmapDownOriginal;
					m_bitmapUpShow.Dispose();
					m_bitmapUpShow = null;
					m_bitmapUpShow = m_bitmapUpOriginal;
					m_bitmapHlUpShow = m_bitmapHlUpOriginal;
					return;
				}
			}
			// The same rollback for the highlight-down clone, which also undoes the highlight-up
			// clone.
			if (m_bitmapHlDownShow == m_bitmapHlDownOriginal && m_bitmapHlDownOriginal != null)
			{
				m_bitmapHlDownShow = m_bitmapHlDownOriginal.Clone() as Bitmap;
				if (m_bitmapHlDownShow == null)
				{
					if (m_bitmapDownShow != m_bitmapDownOriginal && m_bitmapDownShow != null)
					{
						m_bitmapDownShow.Dispose();
						m_bitmapDownShow = null;
					}
					m_bitmapDownShow = m_bitmapDownOriginal;
					m_bitmapUpShow.Dispose();
					m_bitmapUpShow = null;
					m_bitmapUpShow = m_bitmapUpOriginal;
					m_bitmapHlUpShow.Dispose();
					m_bitmapHlUpShow = null;
					m_bitmapHlUpShow = m_bitmapHlUpOriginal;
					m_bitmapHlDownShow = m_bitmapHlDownOriginal;
					return;
				}
			}

			// Scale factors for fitting the graphic inside the button less one border; wide/high
			// are its drawn size, and x/y/height later place the text label.
			float xscale, yscale;
			xscale = yscale = 1.0f;
			int wide, high; wide = high = 0;
			int x, y, height;
			x = 0; y = 0; height = 0;

			using (Bitmap bitmapGraphic = GetGraphic(a_strGraphic, TransparentPixel.UpperLeft))
			{
				if (bitmapGraphic != null)
				{
					// Example: button 100x60, border 8, graphic 120x40. 120 > 92, so xscale =
					// 92/120 ≈ 0.767; 40 <= 52 keeps yscale at 1.
					if (bitmapGraphic.Width > m_bitmapUpShow.Width - ScaleNumber(m_iBorderButtonGraphic))
					{
						xscale = m_bitmapUpShow.Width - ScaleNumber(m_iBorderButtonGraphic);
						xscale /= bitmapGraphic.Width;
					}
					if (bitmapGraphic.Height > m_bitmapUpShow.Height - ScaleNumber(m_iBorderButtonGraphic))
					{
						yscale = m_bitmapUpShow.Height - ScaleNumber(m_iBorderButtonGraphic);
						yscale /= bitmapGraphic.Height;
					}
					// The smaller factor is used on both axes to keep the aspect ratio; in the
					// example both become 0.767, giving wide = 92 and high = (int)30.67 = 30.
					if (xscale < yscale)
					{
						yscale = xscale;
					}
					else if (yscale < xscale)
					{
						xscale = yscale;
					}
					wide = (int)(bitmapGraphic.Width * xscale);
					high = (int)(bitmapGraphic.Height * yscale);
					// x marks the right edge of the graphic; any text label starts there, to the
					// right of the icon.
					x = a_iOffsetX + wide;
					y = a_iOffsetY;
					height = high;
				}
				// Centring in the example: X = (100 - 92) / 2 = 4, so x = 96; Y = (60 - 30) / 2 =
				// 15. With no graphic both offsets become 0.
				if (a_iOffsetX == iCENTER)
				{
					a_iOffsetX = 0;		// Center button
					x = 0;
					if (bitmapGraphic != null)
					{
						a_iOffsetX = (m_bitmapUpShow.Width - wide) / 2;
						x = a_iOffsetX + wide;
					}
				}
				if (a_iOffsetY == iCENTER)
				{
					a_iOffsetY = 0;		// Center button
					if (bitmapGraphic != null)
					{
						a_iOffsetY = (m_bitmapUpShow.Height - high) / 2;
					}
					y = a_iOffsetY;
				}

				if (a_strOverlay != null)
				{
					using (Bitmap bitmapOverlay = GetGraphic(a_strOverlay))
					{
						if (bitmapOverlay != null)
						{
							using (Graphics overlayGraphics = Graphics.FromImage(bitmapGraphic))
							{
								if (overlayGraphics != null)
								{
									// Set color as transparent
									//
									ImageAttributes ia = new ImageAttributes();
									ia.SetColorKey(Color.White, Color.White);

									Rectangle rectOverlayGraphics = new Rectangle();
									rectOverlayGraphics.X = 0;
									rectOverlayGraphics.Y = 0;
									rectOverlayGraphics.Width = bitmapGraphic.Width;
									rectOverlayGraphics.Height = bitmapGraphic.Height;

									overlayGraphics.DrawImage(bitmapOverlay,
                                           rectOverlayGraphics,
											0, 0,    // upper-left corner of source point
											bitmapOverlay.Width,   // width of source point
											bitmapOverlay.Height, // height of source point
											GraphicsUnit.Pixel,
											ia);
									ia.Dispose();
								}
							}
						}
					}
				}

				// Draw graphic onto button
				//
				using (Graphics g = Graphics.FromImage(m_bitmapUpShow))
				{
					if (g != null)
					{
						// Each state is first repainted from its Original, so repeated calls
						// replace the previous graphic instead of stacking on it.
						g.DrawImage(m_bitmapUpOriginal,
								  0, 0);

						if (bitmapGraphic != null)
						{
							Rectangle rectGraphic;
							rectGraphic = new Rectangle();

							// Set color as transparent
							//
							ImageAttributes ia = new ImageAttributes();
							// GetGraphic already filled keyed pixels with the background colour,
							// so keying pixel (0,0) again makes that background show through onto
							// the button.
							ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
											bitmapGraphic.GetPixel(0, 0));

							rectGraphic.X = a_iOffsetX;
							rectGraphic.Y = a_iOffsetY;
							rectGraphic.Width = wide;
							rectGraphic.Height = high;

							g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,    // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
							ia.Dispose();
						}
					}
				}

				// When down aliases up (no separate clone), drawing here would draw the graphic
				// twice on the same bitmap, so it is skipped.
				if (m_bitmapDownShow != null && m_bitmapDownShow != m_bitmapUpShow)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapDownShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapDownOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								// The pressed images get the graphic one pixel down and right,
								// matching the shift DrawDown applies to the text label.
								rectGraphic.X = a_iOffsetX + 1;
								rectGraphic.Y = a_iOffsetY + 1;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,    // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
					}
				}

				// Highlight-up is drawn with no duplicate check; it may alias highlight-down,
				// which the next block then skips.
				if (m_bitmapHlUpShow != null)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapHlUpShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapHlUpOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								rectGraphic.X = a_iOffsetX;
								rectGraphic.Y = a_iOffsetY;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,    // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
					}
				}

				if (m_bitmapHlDownShow != null && m_bitmapHlDownShow != m_bitmapHlUpShow)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapHlDownShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapHlDownOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								rectGraphic.X = a_iOffsetX + 1;
								rectGraphic.Y = a_iOffsetY + 1;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,    // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
					}
				}
			}

			// The displayed image follows the current highlight flag, so redrawing does not drop
			// the highlight look.
			if (m_blHighlighted && m_bitmapHlUpShow != null)
			{
				m_pictureboxButton.Image = m_bitmapHlUpShow;
			}
			else
			{
				m_pictureboxButton.Image = m_bitmapUpShow;
			}

			// Add text, if any
			//
			if (a_strText != null && m_pictureboxButton != null)
			{
				// The label is built only on the first call that has text; its bounds come from
				// the graphic layout of that call.
				if (m_labelText == null)
				{
					//  size the text to expand to the right edge of the button
					wide = m_pictureboxButton.Width - x;

					// draw in the lower half of custom images 
					if (height == 0)
					{
						// No graphic: the label covers the button inside the border. Example:
						// 100x60, border 8, centred offsets → height 44, x = y = 8, width 84.
						// TopCenter alignment keeps the full height.
						height = m_pictureboxButton.Height;
						if (m_contentalignment != ContentAlignment.TopCenter)
						{
							height -= ScaleNumber(m_iBorderButtonGraphic);
							height -= ScaleNumber(m_iBorderButtonGraphic);
							if (y < ScaleNumber(m_iBorderButtonGraphic))
							{
								y = ScaleNumber(m_iBorderButtonGraphic);
							}
							if (x < ScaleNumber(m_iBorderButtonGraphic))
							{
								x = ScaleNumber(m_iBorderButtonGraphic);
							}
							wide = m_pictureboxButton.Width - x - ScaleNumber(m_iBorderButtonGraphic);
						}
					}
					// The label font follows TextPointSize, not the fonts given to
					// SetFont/SetFonts, which are used by DrawText.
					Font font;
					font = Utils.CreateFont(m_iLabelPointSize);

					m_labelText = new Label();
					m_labelText.Left = x;
					m_labelText.Top = y;
					m_labelText.Width = wide;
					// Height - 1 leaves one pixel for the one-pixel downward shift DrawDown
					// applies.
					m_labelText.Height = height - 1;

					m_labelText.TextAlign = m_contentalignment;
					m_labelText.Font = font;
					m_labelText.ForeColor = m_color;
					m_labelText.BackColor = Color.Transparent;

					// Ensure the label uses the same parent as the button
					Utils.UseParent(ref m_labelText, m_pictureboxButton);
				}
				m_labelText.Text = a_strText;
			}

			// Draw the actual graphic
			m_pictureboxButton.Update();
		}

		/// <summary>
		/// Repaints the stored label graphic on the down and highlight-down bitmaps and shows the
		/// down bitmap. DrawDown calls it only when a down image exists, because it draws on
		/// m_bitmapDownShow without checking it.
		/// </summary>
		public void DrawLabelGraphicDown()
		{
			float xscale, yscale;
			xscale = yscale = 1.0f;
			int wide, high; wide = high = 0;
			// Loaded without colour keying, so white is the colour keyed out when the overlay is
			// drawn.
			using (Bitmap bitmapGraphic = GetGraphic(m_strGraphic))
			{
				if (bitmapGraphic != null)
				{
					if (bitmapGraphic.Width > m_bitmapUpShow.Width - ScaleNumber(m_iBorderButtonGraphic))
					{
						xscale = m_bitmapUpShow.Width - ScaleNumber(m_iBorderButtonGraphic);
						xscale /= bitmapGraphic.Width;
					}
					if (bitmapGraphic.Height > m_bitmapUpShow.Height - ScaleNumber(m_iBorderButtonGraphic))
					{
						yscale = m_bitmapUpShow.Height - ScaleNumber(m_iBorderButtonGraphic);
						yscale /= bitmapGraphic.Height;
					}
					if (xscale < yscale)
					{
						yscale = xscale;
					}
					else if (yscale < xscale)
					{
						xscale = yscale;
					}
					wide = (int)(bitmapGraphic.Width * xscale);
					high = (int)(bitmapGraphic.Height * yscale);
				}
				// Centring is resolved into the stored offsets, so after the first press they hold
				// pixel values instead of iCENTER.
				if (m_iOffsetX == iCENTER)
				{
					m_iOffsetX = 0;		// Center button
					if (bitmapGraphic != null)
					{
						m_iOffsetX = (m_bitmapUpShow.Width - wide) / 2;
					}
				}
				if (m_iOffsetY == iCENTER)
				{
					m_iOffsetY = 0;		// Center button
					if (bitmapGraphic != null)
					{
						m_iOffsetY = (m_bitmapUpShow.Height - high) / 2;
					}
				}
				if (m_strOverlay != null)
				{
					using (Bitmap bitmapOverlay = GetGraphic(m_strOverlay))
					{
						if (bitmapOverlay != null)
						{
							using (Graphics overlayGraphics = Graphics.FromImage(bitmapGraphic))
							{
								if (overlayGraphics != null)
								{
									// Set color as transparent
									//
									ImageAttributes ia = new ImageAttributes();
									ia.SetColorKey(Color.White, Color.White);

									Rectangle rectOverlayGraphics = new Rectangle();
									rectOverlayGraphics.X = 0;
									rectOverlayGraphics.Y = 0;
									rectOverlayGraphics.Width = bitmapGraphic.Width;
									rectOverlayGraphics.Height = bitmapGraphic.Height;

									overlayGraphics.DrawImage(bitmapOverlay,
											rectOverlayGraphics,
											0, 0,    // upper-left corner of source point
											bitmapOverlay.Width,   // width of source point
											bitmapOverlay.Height, // height of source point
											GraphicsUnit.Pixel,
											ia);
									ia.Dispose();
								}
							}
						}
					}
				}
				// Draw graphic pressed onto down button
				//
				using (Graphics g = Graphics.FromImage(m_bitmapDownShow))
				{
					if (g != null)
					{
						g.DrawImage(m_bitmapDownOriginal,
								  0, 0);

						if (bitmapGraphic != null)
						{
							Rectangle rectGraphic;
							rectGraphic = new Rectangle();

							// Set color as transparent
							//
							ImageAttributes ia = new ImageAttributes();
							ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
											bitmapGraphic.GetPixel(0, 0));

							rectGraphic.X = m_iOffsetX;
							rectGraphic.Y = m_iOffsetY;
							rectGraphic.Width = wide;
							rectGraphic.Height = high;

							g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,  // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
							ia.Dispose();
						}
					}
				}
				// Shown right after the repaint at the stored offset; the blocks below then
				// repaint the pressed bitmaps with the one-pixel pressed shift.
				m_pictureboxButton.Image = (m_blHighlighted && m_bitmapHlDownShow != null) ? m_bitmapHlDownShow : m_bitmapDownShow;

				if (m_bitmapDownShow != null && m_bitmapDownShow != m_bitmapUpShow)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapDownShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapDownOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								rectGraphic.X = m_iOffsetX + 1;
								rectGraphic.Y = m_iOffsetY + 1;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,  // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
					}
				}

				// Highlight-down is repainted the same way: once at the offset, then again shifted
				// when it is a separate bitmap from highlight-up.
				if (m_bitmapHlDownShow != null)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapHlDownShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapHlDownOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								rectGraphic.X = m_iOffsetX;
								rectGraphic.Y = m_iOffsetY;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,  // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
					}
				}

				if (m_bitmapHlDownShow != null && m_bitmapHlDownShow != m_bitmapHlUpShow)
				{
					using (Graphics g = Graphics.FromImage(m_bitmapHlDownShow))
					{
						if (g != null)
						{
							g.DrawImage(m_bitmapHlDownOriginal,
									  0, 0);

							if (bitmapGraphic != null)
							{
								Rectangle rectGraphic;
								rectGraphic = new Rectangle();

								// Set color as transparent
								//
								ImageAttributes ia = new ImageAttributes();
								ia.SetColorKey(bitmapGraphic.GetPixel(0, 0),
												bitmapGraphic.GetPixel(0, 0));

								rectGraphic.X = m_iOffsetX + 1;
								rectGraphic.Y = m_iOffsetY + 1;
								rectGraphic.Width = wide;
								rectGraphic.Height = high;

								g.DrawImage(bitmapGraphic,
									  rectGraphic,
									  0, 0,  // upper-left corner of source point
									  bitmapGraphic.Width,   // width of source point
									  bitmapGraphic.Height, // height of source point
									  GraphicsUnit.Pixel,
									  ia);
								ia.Dispose();
							}
						}
                        g.Dispose();
					}
				}
			}
		}


		/// <summary>
		/// Pressed look: shifts the text label, swaps in the down or highlight-down image and
		/// redraws text and graphic. Buttons without a down image only get the text shift.
		/// </summary>
		public void DrawDown()
		{
			if (m_labelText != null)
			{
				if (!m_blTextDown)
				{
					m_blTextDown = true;
					m_labelText.Left += 1;
					m_labelText.Top += 1;
				}
			}

			if (m_bitmapDownOriginal != null)
			{
				// Order matters: text first, then the label graphic drawn over it, then the text
				// again so it stays on top of the graphic.
				if (m_blHighlighted && m_bitmapHlDownShow != null)
				{
					m_pictureboxButton.Image = m_bitmapHlDownShow;
				}
				else
				{
					m_pictureboxButton.Image = m_bitmapDownShow;
				}

				//Draw Text onto button
				DrawText(Utils.colorMenu_TEXT_SEL, false);

				// Option for graphic change when pressed
				DrawLabelGraphicDown();

				// Repaint text over graphic too
				DrawText(Utils.colorMenu_TEXT_SEL, false);

				m_pictureboxButton.Update();
			}
		}

		/// <summary>
		/// Call when processing Mouse Down/Up
		/// </summary>
		/// <param name="a_mousttype">Type of mouse action (Down, Up)</param>
		/// <param name="a_mouseeventargs">Parameters identifying the mouse action</param>
		public void OnMouse(MouseType a_mousttype, MouseEventArgs a_mouseeventargs)
		{
			// The sender is always this button, not the control the event arrived on.
			switch (a_mousttype)
			{
				case MouseType.Up:
					OnMouseUp(this, a_mouseeventargs);
					break;

				case MouseType.Down:
					OnMouseDown(this, a_mouseeventargs);
					break;

				case MouseType.Click:
					OnMouseClick(this, a_mouseeventargs);
					break;
			}
		}

		/// <summary>
		/// Backed by a private delegate field, so handlers are called directly by OnMouseDown or
		/// OnMouseClick, depending on m_blMouseClick.
		/// </summary>
		public event EventHandler Click
		{
			add
			{
				m_eventhandlerClick += value;
			}
			remove
			{
				m_eventhandlerClick -= value;
			}
		}

		/// <summary>
		/// Passes a null parent, which unhooks the key handlers, unless no key (0) is bound, in
		/// which case the early return in SetKeyEvent does nothing.
		/// </summary>
		public void ClearKeyEvent()
		{
			SetKeyEvent(null, 0);
		}

		public void SetKeyEvent(Control a_controlParent, Keys a_keys)
		{
			SetKeyEvent(a_controlParent, a_keys, true);
		}

		public void SetKeyEvent(Control a_controlParent, Keys a_keys, bool a_blKeyUp)
		{
			// Check if already keyed
			//
			if (a_keys == m_keys)
			{
				// A key equal to the one already bound returns at once, with no change of parent
				// or timing mode.
				return;
			}

			// Remove registered key event
			//
			if (m_controlKeyParent != null)
			{
				// Removing a new delegate instance works because delegate equality compares the
				// target and method, not the reference.
				m_controlKeyParent.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
				m_controlKeyParent.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
				m_controlKeyParent = null;
				m_keys = Keys.None;
				m_blMouseClick = true;
			}

			// Register key events
			//
			if (a_controlParent != null)
			{
				// a_blKeyUp becomes m_blMouseClick, so false raises Click on key or mouse press
				// instead of release.
				m_controlKeyParent = a_controlParent;
				m_keys = a_keys;
				m_blMouseClick = a_blKeyUp;
				m_controlKeyParent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
				m_controlKeyParent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			}
		}

		/// <summary>
		/// Only left-button input on an enabled button raises Click here, and only in release mode.
		/// </summary>
		private void OnMouseClick(Object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			if (a_mouseeventargs.Button != MouseButtons.Left)
			{
				return;
			}
			else if (Disabled)
			{
				return;
			}
			if (m_blMouseClick && m_eventhandlerClick != null)
			{
				m_eventhandlerClick.Invoke(this, a_mouseeventargs);
			}
		}

		private void OnMouseDown(Object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			if (a_mouseeventargs.Button != MouseButtons.Left)
			{
				return;
			}
			else if (Disabled)
			{
				return;
			}

			DrawDown();

			// Press mode: Click is raised right after the pressed image is drawn.
			if (!m_blMouseClick && m_eventhandlerClick != null)
			{
				m_eventhandlerClick.Invoke(this, a_mouseeventargs);
			}
		}

		private void OnMouseUp(Object a_objectSender, System.Windows.Forms.MouseEventArgs a_mouseeventargs)
		{
			if (a_mouseeventargs.Button != MouseButtons.Left)
			{
				return;
			}
			else if (Disabled)
			{
				return;
			}

			// Undoes the one-pixel text shift from DrawDown, guarded so a release without a press
			// does not move the label.
			if (m_labelText != null)
			{
				if (m_blTextDown)
				{
					m_blTextDown = false;
					m_labelText.Left -= 1;
					m_labelText.Top -= 1;
				}
			}

			// Picks the highlight-up image when highlighted, so releasing keeps the highlight
			// look.
			if (m_bitmapDownOriginal != null)
			{
				if (m_blHighlighted && m_bitmapHlUpShow != null)
				{
					m_pictureboxButton.Image = m_bitmapHlUpShow;
				}
				else
				{
					m_pictureboxButton.Image = m_bitmapUpShow;
				}
				m_pictureboxButton.Update();
			}

			// Every accepted release goes through OnMouseClick, which raises Click only in release
			// mode.
			OnMouseClick(a_objectSender, a_mouseeventargs);
		}

		/// <summary>
		/// Key presses are ignored while the button, or the control given to the constructor, is
		/// hidden, or while the button is disabled.
		/// </summary>
		private void OnKeyDown(Object a_objectSender, System.Windows.Forms.KeyEventArgs a_keyeventargs)
		{
			if (!Visible || Disabled || (m_controlParent != null && !m_controlParent.Visible))
			{
				return;
			}

			if (a_keyeventargs.KeyCode != m_keys)
			{
				return;
			}

			// A key shared with HighlightKey acts only on the highlighted button, so one key can
			// serve a group of buttons.
			if (m_keys == m_keysHighlight && !m_blHighlighted)
			{
				return;
			}

			// The same KeyEventArgs goes to every handler on the event; marking it handled makes
			// later buttons bound to the same key skip it.
			if (!a_keyeventargs.Handled)
			{
				a_keyeventargs.Handled = true;
				// A synthetic left-button event gets past the button checks in the mouse handlers.
				OnMouseDown(this, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
			}
		}

		/// <summary>
		/// Same filters as OnKeyDown; the release then runs the up path and the click path with
		/// synthetic left-button events.
		/// </summary>
		private void OnKeyUp(Object a_objectSender, System.Windows.Forms.KeyEventArgs a_keyeventargs)
		{
			if (!Visible || Disabled || (m_controlParent != null && !m_controlParent.Visible))
			{
				return;
			}

			if (a_keyeventargs.KeyCode != m_keys)
			{
				return;
			}

			if (m_keys == m_keysHighlight && !m_blHighlighted)
			{
				return;
			}

			if (!a_keyeventargs.Handled)
			{
				a_keyeventargs.Handled = true;
				OnMouseUp(this, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
			}
		}

		/// <summary>
		/// No colour keying: the image is copied as is onto the background fill.
		/// </summary>
		private Bitmap GetGraphic(String a_strGraphic)
		{
			return GetGraphic(a_strGraphic, TransparentPixel.None);
		}

		/// <summary>
		/// Returns a new bitmap the caller owns and must dispose, or null.
		/// </summary>
		private Bitmap GetGraphic(string a_strGraphic, TransparentPixel a_transparentpixel)
		{
			Bitmap originalGraphic = null;
			Stream stream;

			// Null or empty names and a missing assembly give null instead of throwing, so callers
			// can pass optional names.
			if (string.IsNullOrEmpty(a_strGraphic) || m_assembly == null)
			{
				return null;
			}
			stream = m_assembly.GetManifestResourceStream(m_strResources + a_strGraphic);
			if (stream == null)
			{
				return null;
			}

			// A Bitmap built from a stream needs that stream open for its whole lifetime; copying
			// into a new bitmap lets the stream be closed below.
			using (Bitmap bitmapStream = new Bitmap(stream))
			{
				originalGraphic = new Bitmap(bitmapStream.Width, bitmapStream.Height);
				using (Graphics g = Graphics.FromImage(originalGraphic))
				{
					// The fill gives the copy the shared background colour wherever the source is
					// transparent or keyed out.
					using (System.Drawing.SolidBrush brushBackground = new System.Drawing.SolidBrush(Utils.colorMID_BACKGROUND))
					{
						g.FillRectangle(brushBackground,
									  0, 0,
									  originalGraphic.Width, originalGraphic.Height);
					}

					// Get graphic which does not have transparent pixel
					//
					ImageAttributes ia = new ImageAttributes();
					// With keying, every pixel matching the top-left corner colour is skipped, so
					// the background fill shows there.
					if (a_transparentpixel != TransparentPixel.None)
					{
						// Set color as transparent
						//
						ia.SetColorKey(bitmapStream.GetPixel(0, 0),
									  bitmapStream.GetPixel(0, 0));

						// Draw to interprete transparent color
						//
						Rectangle rect = new Rectangle(0, 0, originalGraphic.Width, originalGraphic.Height);
						g.DrawImage(bitmapStream,
								  rect,
								  0, 0, bitmapStream.Width, bitmapStream.Height,
								  GraphicsUnit.Pixel,
								  ia);
					}
					else
					{
						Rectangle rect = new Rectangle(0, 0, originalGraphic.Width, originalGraphic.Height);
						g.DrawImage(bitmapStream,
								  rect,
								  rect,
								  GraphicsUnit.Pixel);
					}
					ia.Dispose();
				}
			}
			stream.Close();
			return originalGraphic;
		}

		/// <summary>
		/// Scale the given number based on the current scale settings.
		/// </summary>
		/// <param name="a_iNumber">The number to scale.</param>
		/// <returns>The scaled number.</returns>
		private int ScaleNumber(int a_iNumber)
		{
			// Integer arithmetic, multiply first: with N = 3 and D = 2, 8 becomes 12; with N = 1
			// and D = 3, 8 becomes 2 because the division truncates.
			return a_iNumber * m_iScaleN / m_iScaleD;
		}

		/// <summary>
		/// Three-line layout: the primary text gets two line heights and the secondary text one
		/// line below it; centred mode draws a single line instead.
		/// </summary>
		public void DrawText(System.Drawing.Color a_textColor, bool a_buttonUp, bool a_multiline)
		{
			// Up text is painted into m_bitmapUpOriginal, so later SetLabelGraphic redraws that
			// start from the original keep it; down text goes on whatever image is shown.
			Graphics g = a_buttonUp ? Graphics.FromImage(m_bitmapUpOriginal) : Graphics.FromImage(m_pictureboxButton.Image);
			try
			{

				// Reloading the clean resource and painting it first wipes earlier text; this
				// needs the resource for the chosen state to load.
				using (Bitmap bm = GetGraphic(a_buttonUp ? m_strSrcUp : m_strSrcDown))
				{
					int width;
					// Width is the stored graphic X offset when it is non-zero and not centred,
					// otherwise the full resource width; it limits both the repaint and the text
					// rectangles.
					if (m_iOffsetX == 0 || m_iOffsetX == iCENTER)
					{
						width = bm.Width;
					}
					else
					{
						width = m_iOffsetX;
					}
					Rectangle destRect = new Rectangle(0, 0, width, bm.Height);
					Rectangle srcRect = new Rectangle(0, 0, width, bm.Height);
					g.DrawImage(bm, destRect, srcRect, GraphicsUnit.Pixel);

					if (m_bCenterText)
					{
						if (m_sButtonStrings[0] != null && m_sButtonStrings[0].Length > 0)
						{
							// Calculate the space needed to draw the string.
							SizeF size = g.MeasureString(m_sButtonStrings[0], m_Font);

							System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(a_textColor);

							// Vertical centring uses the picture box height. Example: height 60
							// and text height 20 give y = 20; x is 5 plus the SetText offset.
							g.DrawString(m_sButtonStrings[0], m_Font, b, 5 + m_nOffsetX, (this.Height - size.Height) / 2);
							b.Dispose();
						}
					}
					else
					{
						// Check if second text is valid (i.e. source)
						//
                        if (m_sButtonStrings[0] != null && m_sButtonStrings[0].Length > 0 && m_bitmapUpOriginal != null) // Add m_bitmapUpOriginal != null since m_sButtonStrings[0] is set even with no image.
						{
							string buttonPrimary = m_sButtonStrings[0];
							System.Drawing.SizeF sizePrimary = g.MeasureString(buttonPrimary, m_Font);
							// Example: height 60 and line height 15 give rectTop = (60 - 45 - 1) /
							// 3 ≈ 4.67, so the primary text fills 4.67 to 34.67.
							float rectTop = (this.Height - sizePrimary.Height * 3.0f - 1.0f) / 3.0f;

							RectangleF rectPrimary = new RectangleF(5, rectTop, width, sizePrimary.Height * 2.0f);
							// The secondary line starts one pixel below the two-line primary
							// block, at about 35.67 in the example.
							RectangleF rectSecondary = new RectangleF(5, rectTop + 1 + sizePrimary.Height * 2.0f, width, sizePrimary.Height);

							System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(a_textColor);
							g.DrawString(buttonPrimary, m_Font, b, rectPrimary);
							b.Dispose();
							b = new System.Drawing.SolidBrush(Utils.color_SelectedActual);
							g.DrawString(m_sButtonStrings[1], m_ActualFont, b, rectSecondary);
							b.Dispose();
						}

					}
					bm.Dispose();
					g.Dispose();
				}
			}
			finally
			{
				if (g != null)
				{
					((IDisposable)g).Dispose();
				}
			}
			m_pictureboxButton.Update();
		}


		/// <summary>
		/// Two-line layout with optional right-to-left alignment; hands off to the three-argument
		/// overload when multi-line descriptions are enabled.
		/// </summary>
		public void DrawText(System.Drawing.Color a_textColor, bool a_buttonUp)
		{
			if (m_MultiLineDescription == true)
			{
				DrawText(a_textColor, a_buttonUp, true);
				return;
			}
			Graphics g = a_buttonUp ? Graphics.FromImage(m_bitmapUpOriginal) : Graphics.FromImage(m_pictureboxButton.Image);
			try
			{

				using (Bitmap bm = GetGraphic(a_buttonUp ? m_strSrcUp : m_strSrcDown))
				{
					int width;

					// Always the full resource width here; m_iOffsetX is not read by this
					// overload.
					width = bm.Width;
					Rectangle destRect, srcRect;
					if (!Settings.RightToLeftTextMode)
					{
						destRect = new Rectangle(0, 0, width, bm.Height);
						srcRect = new Rectangle(0, 0, width, bm.Height);
					}
					else
					{
						destRect = new Rectangle(0, 0, width, bm.Height);
						srcRect = new Rectangle(0, 0, width, bm.Height);
					}
					g.DrawImage(bm, destRect, srcRect, GraphicsUnit.Pixel);
					if (m_bCenterText)
					{
						if (m_sButtonStrings[0] != null && m_sButtonStrings[0].Length > 0)
						{
							// Calculate the space needed to draw the string.
							SizeF size = g.MeasureString(m_sButtonStrings[0], m_Font);
							using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(a_textColor))
							{
								if (!Settings.RightToLeftTextMode)
								{
									g.DrawString(m_sButtonStrings[0], m_Font, b, 5, (this.Height - size.Height) / 2);
								}
								else
								{
									// Right-to-left text is aligned right with a 5-pixel margin: x
									// = button width - text width - 5.
									g.DrawString(m_sButtonStrings[0], m_Font, b, this.Width - size.Width - 5, (this.Height - size.Height) / 2);
								}
							}
						}
					}
					else
					{
						// Check if second text is valid (i.e. source)
						//
                        if (m_sButtonStrings[0] != null && m_sButtonStrings[0].Length > 0 && m_bitmapUpOriginal != null) // Add m_bitmapUpOriginal != null since m_sButtonStrings[0] is set even with no image.
						{
							string buttonPrimary = m_sButtonStrings[0];
							System.Drawing.SizeF sizePrimary = g.MeasureString(buttonPrimary, m_Font);
							// Two stacked lines centred: with height 60 and line height 15,
							// rectTop = (60 - 30 - 1) / 2 = 14.5.
							float rectTop = (this.Height - sizePrimary.Height * 2.0f - 1.0f) / 2.0f;
							RectangleF rectPrimary;
							RectangleF rectSecondary;
							if (Settings.RightToLeftTextMode)
							{
								rectPrimary = new RectangleF(this.Width - sizePrimary.Width - 5, rectTop, width, sizePrimary.Height);

								// sizePrimary is reused to hold the secondary text's size, so the
								// second rectangle's offset, height and right-to-left position
								// come from the secondary font.
								sizePrimary = g.MeasureString(m_sButtonStrings[1], m_ActualFont);

								rectSecondary = new RectangleF(this.Width - sizePrimary.Width - 5, rectTop + 1 + sizePrimary.Height, width, sizePrimary.Height);
							}
							else
							{
								rectPrimary = new RectangleF(5, rectTop, width, sizePrimary.Height);

								sizePrimary = g.MeasureString(m_sButtonStrings[1], m_ActualFont);

								rectSecondary = new RectangleF(5, rectTop + 1 + sizePrimary.Height, width, sizePrimary.Height);
							}
							using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(a_textColor))
							{
								g.DrawString(m_sButtonStrings[0], m_Font, b, rectPrimary);
							}
							using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(Utils.color_SelectedActual))
							{
								g.DrawString(m_sButtonStrings[1], m_ActualFont, b, rectSecondary);
							}
						}
					}
				}
			}
			finally
			{
				if (g != null)
				{
					((IDisposable)g).Dispose();
				}
			}
			m_pictureboxButton.Update();
		}

		/// <summary>
		/// Given in unscaled pixels; ScaleNumber applies the scale when it is used.
		/// </summary>
		public int BorderButtonGraphic
		{
			set
			{
				m_iBorderButtonGraphic = value;
			}
		}

		public System.Drawing.Color TextColor
		{
			set
			{
				m_color = value;
			}
		}

		/// <summary>
		/// Read only when the text label is first created in SetLabelGraphic; changing it later
		/// leaves an existing label as it is.
		/// </summary>
		public int TextPointSize
		{
			get
			{
				return m_iLabelPointSize;
			}
			set
			{
				m_iLabelPointSize = value;
			}
		}

		public System.Drawing.ContentAlignment TextAlign
		{
			set
			{
				m_contentalignment = value;
			}
		}

		/// <summary>
		/// Set this to the same value as the bound key to make that key work only while
		/// highlighted.
		/// </summary>
		public System.Windows.Forms.Keys HighlightKey
		{
			set
			{
				m_keysHighlight = value;
			}
		}

		/// <summary>
		/// Numerator for ScaleNumber; applies to border calculations made after it is set.
		/// </summary>
		public int ScaleNumerator
		{
			set
			{
				m_iScaleN = value;
			}
		}

        public int ScaleDenominator
        {
            set 
            {
                // Zero is ignored, so ScaleNumber never divides by zero; the previous denominator
                // stays.
                if (value != 0)
                {
                    m_iScaleD = value;
                }
            }
        }

		/// <summary>
		/// Null becomes "", so GetGraphic can always concatenate it.
		/// </summary>
		public string GraphicPrefix
		{
			set
			{
				m_strResources = value;
				if (value == null)
				{
					m_strResources = "";
				}
			}
		}

		public System.Drawing.Point Location
		{
			get
			{
				if (m_pictureboxButton != null)
				{
					return m_pictureboxButton.Location;
				}
				return new Point(0, 0);
			}

			set
			{
				// The touch area moves by the same delta as the button, keeping their relative
				// layout; with no picture box the delta stays 0 and the touch area stays put.
				int distanceX = 0;
				int distanceY = 0;

				if (m_pictureboxButton != null)
				{
					distanceX = value.X - m_pictureboxButton.Location.X;
					distanceY = value.Y - m_pictureboxButton.Location.Y;

					m_pictureboxButton.Location = value;
				}

				if (m_pictureboxTouch != null)
				{
					m_pictureboxTouch.Left += distanceX;
					m_pictureboxTouch.Top += distanceY;
				}
			}
		}

		public bool Highlighted
		{
			get
			{
				return m_blHighlighted;
			}
			// The image is swapped only when the flag changes and a highlight image exists; the
			// flag is stored either way, so later press and release pick the right bitmaps.
			set
			{
				if (m_blHighlighted != value)
				{
					if (m_pictureboxButton != null && m_bitmapHlUpShow != null)
					{
						if (value == true)
						{
							m_pictureboxButton.Image = m_bitmapHlUpShow;
						}
						else
						{
							m_pictureboxButton.Image = m_bitmapUpShow;
						}
						m_pictureboxButton.Update();
					}
				}
				m_blHighlighted = value;
			}
		}


		/// <summary>
		/// Zero before Create or when Create loaded no image, as is Height.
		/// </summary>
		public int Width
		{
			get
			{
				if (m_pictureboxButton != null)
				{
					return m_pictureboxButton.Width;
				}
				return 0;
			}
		}

		public bool Disabled
		{
			get
			{
				return m_blDisabled;
			}
			set
			{
				m_blDisabled = value;
			}
		}

		/// <summary>
		/// The stored flag is what the key handlers check; the setter also shows or hides the
		/// picture box and the touch area.
		/// </summary>
		public bool Visible
		{
			get
			{
				return m_blVisible;
			}
			set
			{
				m_blVisible = value;
				if (m_pictureboxButton != null)
				{
					m_pictureboxButton.Visible = value;
				}
				if (m_pictureboxTouch != null)
				{
					m_pictureboxTouch.Visible = value;
				}
			}
		}




		public int Height
		{
			get
			{
				if (m_pictureboxButton != null)
				{
					return m_pictureboxButton.Height;
				}
				return 0;
			}
		}
	}
}
