/*
 * Static helpers shared by the touch-panel screens. GetGraphic loads embedded PNG resources,
 * optionally keyed against a corner color, and the tiling and frame builders assemble their back
 * buffers from those pieces. The label, link label and text box factories apply the shared bold
 * font and colors. The UseParent overloads then move labels and buttons onto the top-level
 * ancestor and shift their coordinates to match. Text is measured with throwaway controls and GDI
 * DrawText, and StringToStringArray uses that to split the localized touch-calibration prompts
 * that WriteTouchCalStringFile writes out as UTF-16. Static fields hold the shared state (resource
 * prefix, scale ratio, select and settings keys, dialog-frame flag); properties set them and the
 * helpers read them on every call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace EvteTo
{
    /// <summary>
    /// Utils class provides common methods and constants.
    /// </summary>
    public class Utils
    {
        #region Enums, Events, Structs, Delegates
        /// <summary>
		/// Button enumeration indicates button pressed.
		/// </summary>
		public enum Button : int { None,			/// <summary>no button pressed</summary>
								   /// <summary>
								   /// Implicit numbering starts at None = 0, so Go is 1 and the
								   /// values run on by one up to ChangeLanguage at 13.
								   /// </summary>
								   Go,				/// <summary>Green Go button pressed</summary>
								   Cancel,			/// <summary>Cancel button pressed</summary>
								   Settings,		/// <summary>Settings button pressed</summary>
								   Left,			/// <summary>Scroll left or Cancel button pressed</summary>
								   Right,			/// <summary>Scroll right or Go button pressed</summary>
								   Up,				/// <summary>Scroll up button pressed</summary>
								   Down,			/// <summary>Scroll down button pressed</summary>
								   Select,			/// <summary>No Scan Item Select button</summary>
								   Yes,				/// <summary>Confirm reset to factory button pressed</summary>
								   No,				/// <summary>Decline reset to factory button pressed</summary>
								   ChangeVolume,  	/// <summary>Volume change</summary>
								   ChangeTone,		/// <summary>Tone change</summary>
							       ChangeLanguage,	/// <summary>Language change</summary>

                                   /// <summary>
                                   /// The explicit 15 leaves 14 unused. Every later member without
                                   /// an initializer counts on from here, so inserting a member
                                   /// anywhere below shifts all values that follow it.
                                   /// </summary>
                                   OpenLog = 15,        /// <summary>Open Log button pressed</summary>
                                   TouchCalFailed,      /// <summary>OK of Touch Cal Failed button pressed</summary>
                                   TouchCalSucceeded,   /// <summary>OK of Touch Cal Succeeded button pressed</summary>
                                   Enable,			/// <summary>Enable button pressed</summary>
                                   EnergyStar,		/// <summary>Energy star mode press to continue</summary>
                                   Pause,			/// <summary>Pause key pressed</summary>
                                   Resume,			/// <summary>Resume key pressed</summary>
                                   CloseInfo,		/// <summary>Close Info button pressed</summary>
                                   CloseDownloadProgress, /// <summary>Close Download Progress button pressed</summary>
                                   CloseSelftestProgress, /// <summary>Close Selftest Progress button pressed</summary>
                                   CancelLampWarmup,	/// <summary>Lamp warmup cancel</summary>
                                   TimeoutLampWarmup,	/// <summary>Lamp warmup timeout</summary>
                                   ClearMsgText,		/// <summary>on touch screen clear messages</summary>

                                   /// <summary>
                                   /// Implicit counting from OpenLog = 15 already reaches 28 here,
                                   /// so this initializer does not open a gap. It pins Printer to
                                   /// 28 even if members above are added.
                                   /// </summary>
                                   Printer = 28,		/// <summary>Printer Icon</summary>
                                   OK,				/// <summary>Screen OK Button</summary>
                                   ChangePrintSetup,  /// <summary> Contrast/Brightness button</summary>
                                   ChangePrintOffset, /// <summary> Print Offsets button </summary>
                                   /// <summary>
                                   /// From here on the values keep counting from Printer: OK is 29,
                                   /// ChangeOverRides 32, ExitDiagnostics 33, and so on.
                                   /// </summary>
                                   ChangeOverRides,     // Change the Overrides

                                   ExitDiagnostics,     // Quit Diagnostics button

                                   TouchCalibrateOK,    // Touch calibration new values accepted.
                                   TouchCalibrateCancel,// Keep the old calibration settings
                                  
                                   UserCounterState,    // Enter Counter Screen

                                   EnterDiagnostics,    // Select Diagnostics from Maintenance Menu
                                   
                                    
                                    /// <summary>
                                    /// ExitScannerOverrides lands on 38; values keep rising by one
                                    /// through LanguageOverride at 54.
                                    /// </summary>
                                    ExitScannerOverrides, //Exit Scanner Overrides
                                    EndCountOnlyMode,
                                    EnterOverrides,
                                    ExitOverrides,

                                    ActiveElevatorState,
                                    ImageAddressState,
                                    ExitDualStackExit,
                                    MeterThresholdChange,
                                    MeterThresholdIndicator,
                                    OverrideIndicator,
                                    StapleDetection,
                                    ToggleCounter,
                                    NumericSpinOK,
                                    NumericSpinCancel,
                                    ChangeRearExitPatchSorting,
                                    RearExitDiverterPosition,
                                    LanguageOverride,
                                    };

        /// <summary>
        /// Specifies font target.
        /// </summary>
		public enum FontTarget : int { MenuLabel,	 /// <summary>Menu label text</summary>
									   ButtonArea,	 /// <summary>Button area text</summary>
		                               Counter,		 /// <summary>Counter text</summary>
		                               MessageText,	 /// <summary>Message Text</summary>
		                               EventText,	 /// <summary>Event Text</summary>
								       /// <summary>
								       /// As the last member this equals the count of real targets
								       /// (5), so it can size an array indexed by FontTarget.
								       /// </summary>
								       NumberOfTargets /// <summary>Number of font targets</summary>
								      };

        /// <summary>
		/// Specifies where the transparent pixel is located.
		/// </summary>
		public enum TransparentPixel : int { None,		/// <summary>Do not create transparency</summary>
											 /// <summary>
											 /// The corner names are used by GetGraphic to choose
											 /// which pixel's color fills the background of the
											 /// copied bitmap.
											 /// </summary>
											 UpperLeft,	/// <summary>Top left pixel is transparent</summary>
											 UpperRight,/// <summary>Top right pixel is transparent</summary>
											 LowerLeft, /// <summary>Bottom left pixel is transparent</summary>
											 LowerRight /// <summary>Bottom right pixel is transparent</summary>
										   };

        /// <summary>
        /// Scanning enumeration type.
        /// </summary>
        public enum Scanning : int { None,		/// <summary>No scanning.</summary>
	                                 /// <summary>
	                                 /// None is the default held by the ScanningType property until
	                                 /// something sets it.
	                                 /// </summary>
	                                 Required,	/// <summary>Scanning is required to leave screen.</summary>
	                                 Optional	/// <summary>Scanning is optional to leave screen.</summary>
                                   };
	    #endregion

        /// <summary>
        /// The RECT structure defines the coordinates of the upper-left and
        /// lower-right corners of a rectangle.
        /// </summary>
        public struct RECT
        {
            /// <summary>Specifies the x-coordinate of the upper-left corner of the rectangle.</summary>
            public int Left;
            /// <summary>Specifies the y-coordinate of the upper-left corner of the rectangle.</summary>
            public int Top;
            /// <summary>Specifies the x-coordinate of the lower-right corner of the rectangle.</summary>
            public int Right;
            /// <summary>Specifies the y-coordinate of the lower-right corner of the rectangle.</summary>
            public int Bottom;

            /// <summary>
            /// Constructor for RECT.
            /// </summary>
            /// <param name="left">X-coordinate of upper left corner pt.</param>
            /// <param name="top">Y-coordinate of upper left corner pt.</param>
            /// <param name="right">X-coordinate of lower right corner pt.</param>
            /// <param name="bottom">Y-coordinate of lower right corner pt.</param>
            public RECT(int left, int top, int right, int bottom)
            {
                // RECT keeps the four coordinates in the order of the native RECT, because
                // DrawText receives it by ref and writes back into it. GetTextHeight starts with
                // Left and Top at 0, so Right doubles as the available width.
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

        }

        #region Member Variables
		/// <summary>
		/// Constants are public so screens elsewhere can share the same sizes; they are compiled
		/// into callers as literal values.
		/// </summary>
		public const int iBUFFER_SIZE				= 2048;	// Number of bytes to read/write into/from file
        public const uint iMAX_FILENAME_LENGTH_CHAR = 64;   // Max path / filename length (64)
        public const string iHARD_DRIVE             = "\\.\\Hard Disk\\";  // define for hard drive
        /// <summary>
        /// Sentinel width. CreateLabel and CreateTextBox replace it with the parent's width minus
        /// the left offset, so a label at Left 10 in a 320-wide parent gets width 310.
        /// </summary>
        public const int iLABEL_FILL				= -99999;// Value used to fill width

        /// <summary>
        /// Point sizes are passed to CreateFont, which always builds a bold font of the current
        /// face at that size.
        /// </summary>
        public const int iTEXT_POINT_SIZE_MENU_LABEL    = 11;       // Menu label point size
        public const int iTEXT_POINT_SIZE_BUTTON_AREA   = 11;       // Button area point size
        public const int iTEXT_POINT_SIZE_TITLE_BAR     = 11;       // Title bar point size
        public const int iTEXT_POINT_SIZE_COUNTER       = 12;       // Counter point size
        public const int iTEXT_POINT_SIZE_MESSAGE_TEXT  = 12;       // Message Text point size
        public const int iTEXT_POINT_SIZE_EVENT_TEXT    = 10;       // Event Text point size
        public const int iTEXT_POINT_SIZE_PATCH_TEST_TITLE = 14;    // Patch test title point size
        public const int iTEXT_POINT_SIZE_PATCH_TEST_VALUE = 26;    // Patch test value point size
        public const int iTEXT_POINT_SIZE_PRINT_OFFSET  = 20;       // Print Offset point size
        public const int iTEXT_POINT_SIZE_SCAN_HISTORY  = 11;       // Scan History point size
        public const int iTEXT_POINT_SIZE_SCANNER_INFO  = 10;       // Scanner Info point size
        public const int iTEXT_POINT_SIZE_OPERATOR_LOG  = 10;       // Operator Log point size
        public const int iTEXT_POINT_SIZE_POWER_SAVER   = 48;       // Power Saver point size
        public const int iTEXT_POINT_SIZE_MESSAGE_BOX_TEXT = 11;	// MessageBox text point size
        public const int iLABEL_POINT_SIZE          = 14;       // Label Point Size 
		// popup screen size
		public const int iPOPUP_WIDTH				= 320;
		public const int iPOPUP_HEIGHT				= 240;
		// display size
        public const int iSCREEN_WIDTH				= 320;
        public const int iSCREEN_HEIGHT				= 240;
        public const int iPHYS_SCREEN_WIDTH         = 320;
        public const int iPHYS_SCREEN_HEIGHT        = 240;
        /// <summary>
        /// The three vertical bands add up to the full screen: status 54 + middle 143 + button area
        /// 43 = 240.
        /// </summary>
        public const int iSTATUS_AREA_HEIGHT        = 54;
        public const int iBUTTON_AREA_HEIGHT        = 43;
        public const int iMIDDLE_AREA_HEIGHT        = 143;
        public const int iTEXT_AREA_HEIGHT      = 30;
        public const int iMAX_EVENT_MESSAGES	= 300;	// maximum number of event messages
		/// <summary>
		/// Both multipliers are 1, so BorderLeft and BorderRight only change when scaling uses a
		/// ratio of 2 or more (1 * 150 / 100 truncates back to 1).
		/// </summary>
		public const int iLEFT_BOARDER_MULIPLIER		= 1;
		public const int iRIGHT_BOARDER_MULIPLIER		= 1;
		public const int iLARGE_BUTTON_HEIGHT	= 100;	// height of large button

        
        //needed for creating stx file
        public const int TOUCH_CAL_FONT_HEIGHT = 12;
        /// <summary>
        /// These follow the standard GDI weight scale from 0 to 900 in steps of 100.
        /// </summary>
        public const int FW_DONTCARE = 0;
        public const int FW_THIN = 100;
        public const int FW_EXTRALIGHT = 200;
        public const int FW_LIGHT = 300;
        public const int FW_NORMAL = 400;
        public const int FW_MEDIUM = 500;
        public const int FW_SEMIBOLD = 600;
        public const int FW_BOLD = 700;
        public const int FW_EXTRABOLD = 800;
        public const int FW_HEAVY = 900;

        // DrawText format flags
        private const int DT_TOP = 0;
        private const int DT_LEFT = 0;
        private const int DT_CENTER = 1;
        public const int DT_RIGHT = 2;
        private const int DT_VCENTER = 4;
        private const int DT_BOTTOM = 8;
        public const int DT_WORDBREAK = 16;
        private const int DT_SINGLELINE = 32;
        private const int DT_EXPANDTABS = 64;
        private const int DT_TABSTOP = 128;
        private const int DT_NOCLIP = 256;
        private const int DT_EXTERNALLEADING = 512;
        private const int DT_CALCRECT = 1024;
        private const int DT_NOPREFIX = 2048;
        private const int DT_INTERNAL = 4096;

		/// <summary>
		/// The colors are mutable static fields, so any screen can repaint the theme by assigning
		/// them.
		/// </summary>
		public static Color color_GCG_YELLOW		= Color.FromArgb(255,245,170);
        public static Color color_GCG_BLUE          = Color.FromArgb(193,206,215); // 0xC1CED7
        public static Color color_IA_BLUE           = Color.FromArgb(121,145,162);    // (0x79, 0x91, 0xA2)
        public static Color color_GCG_LT_GRAY       = Color.FromArgb(184,184,184);
        public static Color color_GCG_DK_GRAY       = Color.FromArgb(51,51,51);
        public static Color colorGOLD_TEXT          = Color.FromArgb(245, 215, 103);
        /// <summary>
        /// Color is a struct, so the aliases copy the value once during type initialization.
        /// Reassigning color_GCG_BLUE later does not change color_SelectedItem.
        /// </summary>
        public static Color color_SelectedItem      = color_GCG_BLUE;
        public static Color colorOUTLINE            = Color.FromArgb(38,55,83);

        /// <summary>
        /// The middle area uses the light gray, while the darker gray is kept for backgrounds
        /// behind white text.
        /// </summary>
        public static Color colorMID_BACKGROUND     = color_GCG_LT_GRAY;
        public static Color colorMID_BACKGROUND_DARK= color_GCG_DK_GRAY;
        /// <summary>
        /// CreateLabel and CreateLinkLabel compare the requested color to this value to decide
        /// whether to give the label a dark background.
        /// </summary>
        public static Color colorMID_TEXT           = Color.White;
        public static Color colorMID_TEXT_SEL       = Color.Black;
        public static Color colorTOP_TEXT			= colorMID_TEXT;
        public static Color colorLABEL_TEXT         = color_GCG_DK_GRAY;
        public static Color colorSplash_TEXT        = Color.FromArgb(57,57,57);
        public static Color colorMenu_TEXT          = Color.Black;
        public static Color colorMenu_TEXT_SEL      = Color.Black;
        public static Color colorLABEL_DISABLED     = Color.FromArgb(155,155,155);
        public static Color colorButton_TEXT        = Color.Black;
        public static Color colorButton_TEXT_SEL    = Color.Gray;
        public static Color colorScrollIndicator     = Color.FromArgb(60,141,189);
        public static Color colorTitleArea          = Color.Black;
        public static Color editControlOutline      = color_GCG_DK_GRAY;
        public static Color editControlbackground   = color_GCG_DK_GRAY;
        public static Color staticTextColor         = Color.Black;
        public static Color variableTextColor       = Color.FromArgb(77,77,77);
        public static Color color_SelectedDescription = Color.FromArgb(51,51,51);
        public static Color color_SelectedActual    = Color.FromArgb(77,77,77);
        /// <summary>
        /// The message area and both edit-control colors all alias the dark gray as captured at
        /// startup.
        /// </summary>
        public static Color colorMESSAGE_AREA_BACKGROUND = color_GCG_DK_GRAY;
        
        #endregion

        #region DLL Exports
        /// <summary>
        /// Call this import to get the handle to the device context of a specified window.
        /// </summary>
        /// <param name="hwnd">Pointer to window whose device context is to be retrieved.</param>
        /// <returns>Pointer to device context, otherwise NULL</returns>
        [DllImport("coredll.dll")]
        public static extern IntPtr GetDC(IntPtr hwnd);

        /// <summary>
        /// call this import to release the device context, allowing other applications hDC to be used.
        /// </summary>
        /// <param name="hwnd">Pointer to window whose device context is to be released.</param>
        /// <param name="hdc">Pointer to device context, otherwise NULL</param>
        [DllImport("coredll.dll")]
        public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        /// <summary>
        /// call this import to select an an object into the specified device context (DC).
        /// The new object replaces the previous object of the same type. 
        /// </summary>
        /// <param name="hdc">Pointer to device context.</param>
        /// <param name="gdiObject">Pointer to gdi object being selected.</param>
        /// <returns>Object that was previously selected into hdc, NULL on error.</returns>
        [DllImport("coredll.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr gdiObject);

        /// <summary>
        /// call this import to draw formatted text in the specified rectangle.
        /// It formats the text according to the specified method (expanding tabs,
        /// justifying characters, breaking lines, and so forth).
        /// </summary>
        /// <param name="hdc">Pointer to device context (DC).</param>
        /// <param name="lpString">The text to be drawn.</param>
        /// <param name="nCount">The number of characters to draw.  -1 indicates length of lpString is terminated by null character.</param>
        /// <param name="lpRect">RECT structure that contains the logical coordinates of the rectangle in which the text is to be formatted.</param>
        /// <param name="uFormat">Formatting option flags.</param>
        /// <returns>Height of text draw, 0 on Error.</returns>
        [DllImport("coredll.dll")]
        public static extern int DrawText(IntPtr hdc, string lpString, int nCount, ref RECT lpRect, uint uFormat);

        [DllImport("coredll.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        #endregion

        #region Utility

        /// <summary>
        /// Returns a Bitmap class with the specified resource png file.  No transparent color
        /// is set.
        /// </summary>
        /// <param name="a_strGraphic">Graphics file name to load.</param>
        /// <returns>Bitmap class with png image.</returns>
        public static Bitmap GetGraphic(string a_strGraphic)
        {
            // Forwards with TransparentPixel.None, which skips the keying step and returns a plain
            // copy of the resource.
            return GetGraphic(a_strGraphic, TransparentPixel.None);
        }

        /// <summary>
		/// Returns a Bitmap class with the specified resource png file.  The transparent color
		/// is set to the pixel specified in the argument.
        /// </summary>
		/// <param name="a_strGraphic">Graphics file name to load.</param>
		/// <param name="a_transparentpixel">Transparent pixel to use.</param>
		/// <returns>Bitmap class with png image.</returns>
        public static Bitmap GetGraphic(string a_strGraphic, TransparentPixel a_transparentpixel)
        {
			// The stream is closed explicitly after the bitmap work, which happens inside the
			// using block.
			Stream stream;

            // Stays null unless one of the two branches below builds a bitmap.
            Bitmap tempBitmap = null;

			// An empty name returns null at once, without looking up any resource.
			if (a_strGraphic == "")
				return null;	// no resource specified
			// Determine what resources string to use
			if (ms_strResources == null)
                ms_strResources = "EvteTo.Resources.";
            // Get the graphic ( assume application dll )
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ms_strResources + a_strGraphic);
			// A missing resource returns null, so every caller has to check before using the
			// result.
			if (stream == null)
				return null;	// Return if resource cannot be found
			// Load stream into bitmap ( no conversion since already Format32bppRgb )
			using (Bitmap bitmap = new Bitmap(stream))
			{
				// Set image attribute color key to transparency if necessary
				if (a_transparentpixel != TransparentPixel.None && bitmap.Width > 0 && bitmap.Height > 0)
				{
					Color colorTransparent;

					// Determine transparency pixel
					switch (a_transparentpixel)
					{
						case TransparentPixel.UpperLeft:
							// The chosen corner's color becomes the fill color of the new bitmap.
							colorTransparent = bitmap.GetPixel(0,0);
							break;
						case TransparentPixel.UpperRight:
							colorTransparent = bitmap.GetPixel(bitmap.Width-1,0);
							break;
						case TransparentPixel.LowerLeft:
							colorTransparent = bitmap.GetPixel(0,bitmap.Height-1);
							break;
						case TransparentPixel.LowerRight:
							colorTransparent = bitmap.GetPixel(bitmap.Width-1,bitmap.Height-1);
							break;
						default:
							// An out-of-range enum value is treated the same as UpperLeft.
							colorTransparent = bitmap.GetPixel(0,0);
							break;
					}

					// Copy bitmap to backup bitmap
					tempBitmap = new Bitmap(bitmap.Width, bitmap.Height);
					using (Graphics graphics = Graphics.FromImage(tempBitmap))
					{
						// Initialize background to transparent color
						graphics.FillRectangle(new SolidBrush(colorTransparent), 0, 0, tempBitmap.Width, tempBitmap.Height);
						// Set transparent color
						ImageAttributes imageAttributes = new ImageAttributes();
						// With equal low and high bounds the key matches exactly one color;
						// DrawImage leaves pixels of that color undrawn.
						imageAttributes.SetColorKey(colorTransparent, colorTransparent);
						// Draw graphic to background buffer with transparency
						Rectangle rectDest = new Rectangle(0,0,tempBitmap.Width,tempBitmap.Height);
						// The full source rectangle is drawn into a same-size destination, so no
						// scaling happens and pixels map one to one.
						graphics.DrawImage(bitmap, rectDest, 0,0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imageAttributes);
					}
				}
                else
                    tempBitmap = new Bitmap(bitmap); // Use Bitmap copy constructor


                bitmap.Dispose(); // Dispose memorystream object bitmap
            }
			// Need to close stream read.net bug (PA00000983)
			stream.Close();

            // The caller owns the returned bitmap and must dispose it; callers in this class do so
            // with using blocks.
            return tempBitmap;

        }


        /// <summary>
		/// Returns a Bitmap class with the specified resource file.  The transparent color
		/// corresponds to the specified back color.
        /// </summary>
		/// <param name="a_strGraphic">Graphics file name to load.</param>
		/// <param name="a_backColor">Desired backColor that will be transparent.</param>
		/// <returns>Bitmap class with image.</returns>
        public static Bitmap GetGraphic(string a_strGraphic, Color a_backColor)
        {
			// Same load path as the TransparentPixel overload. The difference is that the caller's
			// color fills the background instead of a sampled corner.
			Stream stream;

            Bitmap tempBitmap = null;

			// An empty name returns null before any resource lookup.
			if (a_strGraphic == "")
				return null;	// no resource specified
			// Determine what resources string to use
			if (ms_strResources == null)
                ms_strResources = "EvteTo.Resources.";
            // Get the graphic ( assume application dll )
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ms_strResources + a_strGraphic);
			// A resource that cannot be found yields null.
			if (stream == null)
				return null;	// Return if resource cannot be found
			// Load stream into bitmap ( no conversion since already Format32bppRgb )
			using (Bitmap bitmap = new Bitmap(stream))
			{
				// Set image attribute color key to transparency if necessary
				if (a_backColor != Color.White && bitmap.Width > 0 && bitmap.Height > 0)
				{
					Color colorTransparent;

					// Grab transparency from upper-left
                    colorTransparent = bitmap.GetPixel(0, 0);

					// Copy bitmap to backup bitmap
					tempBitmap = new Bitmap(bitmap.Width, bitmap.Height);
					using (Graphics graphics = Graphics.FromImage(tempBitmap))
					{
						// Initialize background to transparent color
						graphics.FillRectangle(new SolidBrush(a_backColor), 0, 0, tempBitmap.Width, tempBitmap.Height);
						// Set transparent color
						ImageAttributes imageAttributes = new ImageAttributes();
						// Exact one-color key, so only pixels identical to the upper-left pixel
						// are skipped.
						imageAttributes.SetColorKey(bitmap.GetPixel(0,0), bitmap.GetPixel(0,0));
						// Draw graphic to background buffer with transparency
						Rectangle rectDest = new Rectangle(0,0,tempBitmap.Width,tempBitmap.Height);
						// Drawn at original size; the result is opaque, with keyed areas showing
						// a_backColor.
						graphics.DrawImage(bitmap, rectDest, 0,0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imageAttributes);
					}
				}
                else
                    tempBitmap = new Bitmap(bitmap); // Use Bitmap copy constructor
            }
			// Need to close stream read.net bug (PA00000983)
			stream.Close();

            // The caller owns and must dispose the returned bitmap.
            return tempBitmap;

        }


        /// <summary>
		/// Creates a font with the specified point size.
        /// </summary>
		/// <param name="a_fontSize">Point size of font.</param>
		/// <returns>Font with specified specification.</returns>
        public static Font CreateFont(int a_fontSize) 
        {
            // The size is in points, and the face name comes from Settings for the active
            // language. Callers own the font.
            return new Font(Settings.GetCurrentFont(), (float)a_fontSize, FontStyle.Bold);
        }
        

        /// <summary>
        /// Creates a label with the specified width.
        /// </summary>
        /// <param name="a_controlParent">Parent of new label.</param>
		/// <returns>Label with specified specification.</returns>
        public static Label CreateLabel(Control a_controlParent)
        {
            // Places a full-width, zero-height label at the parent's origin in the default label
            // color; the caller is expected to size it afterwards.
            return CreateLabel(a_controlParent, 0, 0, iLABEL_FILL, 0, colorLABEL_TEXT, iLABEL_POINT_SIZE);
        }

        /// <summary>
        /// Creates a label with the specified left offset and width.
        /// </summary>
        /// <param name="a_controlParent">Parent of new label.</param>
		/// <param name="a_iLeft">Left position of new label.</param>
		/// <param name="a_iTop">Top position of new label.</param>
		/// <param name="a_iWidth">Width of new label.</param>
		/// <param name="a_iHeight">Height of new label.</param>
		/// <returns>Label with specified specification.</returns>
        public static Label CreateLabel(Control a_controlParent, int a_iLeft, int a_iTop, int a_iWidth, int a_iHeight)
        {
			// Uses the default label color and point size.
			return CreateLabel(a_controlParent, a_iLeft, a_iTop, a_iWidth, a_iHeight, colorLABEL_TEXT, iLABEL_POINT_SIZE);
        }            

        /// <summary>
        /// Creates a label with the specified left offset, width and color.
        /// </summary>
        /// <param name="a_controlParent">Parent of new label.</param>
		/// <param name="a_iLeft">Left position of new label.</param>
		/// <param name="a_iTop">Top position of new label.</param>
		/// <param name="a_iWidth">Width of new label.</param>
		/// <param name="a_iHeight">Height of new label.</param>
		/// <param name="a_color">Specified color for new label.</param>
		/// <returns>Label with specified specification.</returns>
        public static Label CreateLabel(Control a_controlParent, int a_iLeft, int a_iTop, int a_iWidth, int a_iHeight, Color a_color)
        {
			// Keeps the given color but takes the default label point size.
			return CreateLabel(a_controlParent, a_iLeft, a_iTop, a_iWidth, a_iHeight, a_color, iLABEL_POINT_SIZE);
        }            

        /// <summary>
        /// Creates a label with the specified left offset, width and color.
        /// </summary>
        /// <param name="a_controlParent">Parent of new label.</param>
		/// <param name="a_iLeft">Left position of new label.</param>
		/// <param name="a_iTop">Top position of new label.</param>
		/// <param name="a_iWidth">Width of new label.</param>
		/// <param name="a_iHeight">Height of new label.</param>
		/// <param name="a_color">Specified color for new label.</param>
		/// <param name="a_iPointSize">Specified point size for new label.</param>
		/// <returns>Label with specified specification.</returns>
		public static Label CreateLabel(Control a_controlParent, int a_iLeft, int a_iTop, int a_iWidth, int a_iHeight, Color a_color, int a_iPointSize)
        {
		    Label labelNew;
            // The label font is built at the given point size.
            Font fontLabel = CreateFont(a_iPointSize);
            labelNew = new Label();
			// Set label properties
			labelNew.Left = a_iLeft;
			labelNew.Top = a_iTop;
			labelNew.Width = a_iWidth;
			// The fill sentinel uses the parent's width before reparenting, so the width matches
			// the control passed in even though the label ends up on the top-level ancestor.
			if (a_iWidth == iLABEL_FILL)
				labelNew.Width = a_controlParent.Width - a_iLeft;
			labelNew.Height = a_iHeight;
            labelNew.TextAlign = ContentAlignment.TopLeft;
            labelNew.Font = fontLabel;
            labelNew.ForeColor = a_color;
			// A transparent background lets the picture-box frame behind the label show through.
			labelNew.BackColor = Color.Transparent;
			// Color equality compares more than the ARGB value: a color built with
			// Color.FromArgb(255,255,255) is not equal to Color.White, so only the named white
			// triggers the dark background.
			if (a_color == colorMID_TEXT)
                labelNew.BackColor = colorMID_BACKGROUND_DARK;

			// Set specified parent
			UseParent(ref labelNew, a_controlParent);

			fontLabel = null;

			return labelNew;
		}

		/// <summary>
		/// Creates a linklabel with the specified left offset, width and color.
		/// </summary>
		/// <param name="a_controlParent">Parent of new label.</param>
		/// <param name="a_iLeft">Left position of new label.</param>
		/// <param name="a_iTop">Top position of new label.</param>
		/// <param name="a_iWidth">Width of new label.</param>
		/// <param name="a_iHeight">Height of new label.</param>
		/// <param name="a_color">Specified color for new label.</param>
		/// <returns>Label with specified specification.</returns>
        public static LinkLabel CreateLinkLabel(Control a_controlParent, int a_iLeft, int a_iTop, int a_iWidth, int a_iHeight, Color a_color)
        {
			// Uses the default label point size.
			return CreateLinkLabel(a_controlParent, a_iLeft, a_iTop, a_iWidth, a_iHeight, a_color, iLABEL_POINT_SIZE);
        }

		/// <summary>
		/// Creates a linklabel with the specified left offset, width and color.
		/// </summary>
		/// <param name="a_controlParent">Parent of new label.</param>
		/// <param name="a_iLeft">Left position of new label.</param>
		/// <param name="a_iTop">Top position of new label.</param>
		/// <param name="a_iWidth">Width of new label.</param>
		/// <param name="a_iHeight">Height of new label.</param>
		/// <param name="a_color">Specified color for new label.</param>
		/// <param name="a_iPointSize">Specified point size for new label.</param>
		/// <returns>Label with specified specification.</returns>
        public static LinkLabel CreateLinkLabel(Control a_controlParent, int a_iLeft, int a_iTop, int a_iWidth, int a_iHeight, Color a_color, int a_iPointSize)
        {
		    LinkLabel labelNew;
            // The font is built at the menu-label size.
            Font fontLabel = CreateFont(iTEXT_POINT_SIZE_MENU_LABEL);
            labelNew = new LinkLabel();
			// Set label properties
			labelNew.Left = a_iLeft;
			labelNew.Top = a_iTop;
			labelNew.Width = a_iWidth;
			if (a_iWidth == iLABEL_FILL)
				labelNew.Width = a_controlParent.Width - a_iLeft;
			labelNew.Height = a_iHeight;
			labelNew.TextAlign = ContentAlignment.TopLeft;
			labelNew.Font = fontLabel;
			labelNew.ForeColor = a_color;
			labelNew.BackColor = Color.Transparent;
			// Taking the link label out of the tab order keeps keyboard focus off it, so arrow and
			// enter keys still go to the screen.
			labelNew.TabStop = false;
			// Same named-white check as CreateLabel; only Color.White itself switches the
			// background to the dark gray.
			if (a_color == colorMID_TEXT)
				labelNew.BackColor = colorMID_BACKGROUND_DARK;

			// Set specified parent
			UseParent(ref labelNew, a_controlParent);

			fontLabel = null;

			return labelNew;

		}

        /// <summary>
        /// Refreshes the two cached memory figures, which are first read when the class is
        /// initialized.
        /// </summary>
        public static void UpdateAvailableMemory()
        {
            // Save the available physical memory if it has changed
            if (m_dwAvailPhys != SystemManager.GetAvailPhysicalMemory())
                m_dwAvailPhys   = SystemManager.GetAvailPhysicalMemory();
            // Save the available virtual memory anytime
            m_dwAvailVirtual    = SystemManager.GetAvailVirtualMemory();
                
        }

        /// <summary>
        /// Convert a string to byte array in UCS-2 binary format (Unicode character set) 
        /// </summary>
        /// <returns>Byte array representing the string s.</returns>
        /// <param name="s">Input string.</param>
        public static byte[] UnicodeStrToByteArray(string s)
        {
            // UnicodeEncoding defaults to little-endian UTF-16 and GetBytes adds no byte-order
            // mark, so "Hi" becomes the four bytes 48 00 69 00.
            UnicodeEncoding Unicode = new UnicodeEncoding();
            return Unicode.GetBytes(s); 
        }

        /// <summary>
        /// Convert a string to byte array in ASCII format 
        /// </summary>
        /// <returns>Byte array representing the string s.</returns>
        /// <param name="s">Input string.</param>
        public static byte[] ASCIIStrToByteArray(string s)
        {
            // Characters above 127 are replaced by '?' under the default replacement fallback, so
            // the output always has one byte per character.
            ASCIIEncoding ASCII = new ASCIIEncoding();
            return ASCII.GetBytes(s); 
        }

        /// <summary>
        /// Convert a resource string to one or more display strings depending on the
        /// length of the string.
        /// </summary>
        /// <param name="ResourceString">Resource string to convert to display string.</param>
        /// <param name="lengthCheckedStringArray">Output display string array.</param>
        private static void StringToStringArray(string ResourceString, ref string[] lengthCheckedStringArray)
        {
            // count indexes the next output slot; insertString holds text not yet placed on a
            // line.
            int count = 0;
            string insertString = ResourceString;
            string tempStr1 = "";
            string tempStr2 = "";
            SizeF stringSize;
            int spaceIndex = 0;

            // The throwaway control exists only to supply a Graphics for MeasureString, and all
            // three objects are disposed when measuring ends.
            using (Control control = new Control())
            using (Graphics graphics = control.CreateGraphics())
            using (Font font = CreateFont(iTEXT_POINT_SIZE_MESSAGE_TEXT))
            {
                // Get the full length of the string
                stringSize = graphics.MeasureString(ResourceString, font);
                // Determine if the string is too wide for one line:
                if (stringSize.Width > iSCREEN_WIDTH)
                {
                    // Iterate through lines
                    for (; count < lengthCheckedStringArray.Length; count++)
                    {
                        // Start at the end and work forward
                        spaceIndex = insertString.Length;
                        // The whole remainder is stored provisionally, so if it fits, the break
                        // below leaves it in place as the last line.
                        lengthCheckedStringArray[count] = insertString;
                        // Get size of string
                        stringSize = graphics.MeasureString(lengthCheckedStringArray[count], font);
                        // Stop once the remaining text fits in the width
                        if (stringSize.Width < iSCREEN_WIDTH)
                            break;

                        // Trim off words until it fits
                        while (stringSize.Width > iSCREEN_WIDTH)
                        {
                            // Find the last space in the string
                            spaceIndex = insertString.LastIndexOf(' ', spaceIndex - 1);
                            if (spaceIndex < 0)
                            {
                                tempStr1 = insertString;
                                tempStr2 = "";
                                break;
                            }
                            // tempStr2 is always everything after the current break space, so it
                            // holds all the words peeled off so far, not only the last one.
                            tempStr2 = insertString.Substring(spaceIndex + 1, insertString.Length - spaceIndex - 1);

                            // Measure the width
                            tempStr1 = insertString.Substring(0, spaceIndex);
                            // Only the prefix is remeasured; the peeled tail is measured on the
                            // next pass of the outer loop.
                            stringSize = graphics.MeasureString(tempStr1, font);
                        }
                        // Found a line that fits!  use it
                        lengthCheckedStringArray[count] = tempStr1;

                        // Set insertString to the remaining section of the string
                        // that did not get used
                        insertString = tempStr2;
                    }
                }
                else
                {
                    // Just pass in the string to the first of the lengthCheckedStringArray
                    lengthCheckedStringArray[0] = ResourceString;
                    for (int i = 1; i < lengthCheckedStringArray.Length; i++)
                    {
                        lengthCheckedStringArray[i] = "";
                    }
                }
            }
        }

        /// <summary>
        /// Writes the localized touch-calibration prompt and success message, plus font details, to
        /// a text file on the hard disk.
        /// </summary>
        public static void WriteTouchCalStringFile()
        {
            FileStream stxFilePtr;
            string strTextStart = "";
            // The slot counts fix the layout: three lines for the calibration prompt and two for
            // the completion message.
            string[] STLines    = new string[3];    //3 lines for touch cal prompt
            string[] CompLines  = new string[2];    //2 lines for cal complete
            
            //create the stx file for custom language support
            if (File.Exists("\\Hard Disk\\TouchCalStrings.txt") == false)
            {
                stxFilePtr = File.Create("\\Hard Disk\\TouchCalStrings.txt");
            }
            else
            {
                // OpenWrite does not truncate, so deleting first stops a shorter text for a new
                // language from leaving stale bytes from the previous one at the end.
                File.Delete("\\Hard Disk\\TouchCalStrings.txt"); //delete incase user switches languages
                stxFilePtr = File.OpenWrite("\\Hard Disk\\TouchCalStrings.txt");
            }

            try
            {
            // Both texts come from resources for the current Settings.Language, so the file must
            // be rewritten whenever the language changes.
            string resourceString = ResourceString.LoadStr("TOUCH_MSG", Settings.Language);
            string completeDisplayStrings = ResourceString.LoadStr("CAL_SUCCEEDED", Settings.Language);
            // The prompts are wrapped to the panel width before writing, and slots the wrapper
            // leaves null are written as empty lines because string concatenation treats null as
            // empty.
            StringToStringArray(resourceString, ref STLines);
            StringToStringArray(completeDisplayStrings, ref CompLines);
            //We now have the strings for the touch cal prompt and touch cal completed screens
            //build the text to put in the stxFilePtr

            strTextStart = strTextStart + 
                             STLines[0] + "\r\n" + 
                             STLines[1] + "\r\n" + 
                             STLines[2] + "\r\n" +
                             CompLines[0] + "\r\n" + 
                             CompLines[1] + "\r\n" + 
                             Settings.GetCurrentFont() + "\r\n" + 
                             Settings.GetCharacterSet(Settings.Language) + "\r\n" + 
                             TOUCH_CAL_FONT_HEIGHT + "\r\n" +
                             Settings.GetFontWeight(Settings.Language);


            // The text is stored as UTF-16 little-endian without a byte-order mark.
            byte[] output = UnicodeStrToByteArray(strTextStart);
            stxFilePtr.Write(output,0, output.Length);
            }
            finally
            {
                // Closing flushes the bytes to disk.
                stxFilePtr.Close();
            }
        }

        /// <summary>
        /// Helper to create a text box with the specified parameters.
        /// </summary>
        /// <param name="a_controlParent">Parent of the new text box.</param>
        /// <param name="a_iLeft">Left position in pixels of the new textbox.</param>
        /// <param name="a_iTop">Top position in pixels of the new textbox.</param>
        /// <param name="a_iWidth">Width of new textbox.</param>
        /// <param name="a_iHeight">Height of new textbox.</param>
        /// <param name="a_color">Color of textbox.</param>
        /// <param name="a_blMultiline">Boolean indicating multiline support.</param>
        /// <returns>Reference to new textbox if created.</returns>
        public static TextBox CreateTextBox(Control a_controlParent, int a_iLeft, int a_iTop,
                                            int a_iWidth, int a_iHeight, Color a_color, bool a_blMultiline)
        {
            TextBox     textboxNew;
            // The font is built at menu-label size and stays with the text box.
            Font fontLabel = CreateFont(iTEXT_POINT_SIZE_MENU_LABEL);
            {
                // Create a new textbox and set parameters
                textboxNew				= new TextBox();
                textboxNew.Left			= a_iLeft;
                textboxNew.Top			= a_iTop;
                textboxNew.Width		= a_iWidth; 
                // The fill sentinel stretches the box from a_iLeft to the parent's right edge.
                if (a_iWidth == iLABEL_FILL)
                    textboxNew.Width	= a_controlParent.Width - a_iLeft;
                textboxNew.Height		= a_iHeight; 
                textboxNew.TextAlign	= HorizontalAlignment.Left; 
                textboxNew.Font			= fontLabel; 
                textboxNew.ForeColor	= a_color; 
                // With no border and the parent's background color, the box blends into its parent
                // until text is typed.
                textboxNew.BackColor	= a_controlParent.BackColor; 
                textboxNew.BorderStyle	= BorderStyle.None;
                // Unlike the label factories, the text box is parented directly, so its
                // coordinates stay relative to a_controlParent.
                textboxNew.Parent		= a_controlParent;
                // Multiline is set after Height, so for a single-line box Height may have been
                // fitted to the font by this point.
                textboxNew.Multiline	= a_blMultiline;
                if (!a_blMultiline)
                {
                    // A single-line box shorter than requested is centered in the requested
                    // height: asking for 30 and getting 20 moves Top down by 5.
                    if (textboxNew.Height < a_iHeight)
                        textboxNew.Top += (a_iHeight - textboxNew.Height)/2;
                }

            }
            // Return reference to new textbox
            return textboxNew;
        }

        /// <summary>
        /// Creates a horizontal repeating image.
        /// </summary>
        /// <param name="a_strLeft">Left image end resource.</param>
        /// <param name="a_strMiddle">Repeating image resource.</param>
        /// <param name="a_strRight">Right image end resource.</param>
        /// <param name="a_iWidth">Width of new image to create.</param>
        /// <param name="a_bitmap">Saved backBuffer to determine if recreate is necessary.  Set this
        /// object to null to force a create.</param>
        /// <returns>True if created.</returns>
        public static bool CreateImageHorizontal(string a_strLeft, string a_strMiddle, string a_strRight,
                                                 int a_iWidth, ref Bitmap a_bitmap)
        {
            // buffer is built fresh on every successful call and handed to the caller through
            // a_bitmap.
            Bitmap  buffer;
            
            int     iRemainingWidth;
            int     iXIterate;
            int     i;
            bool    blResult        = false;
        
            // Check to see if image is already created
            if (a_bitmap != null && a_bitmap.Width == a_iWidth)
                return false;

            // Get the individual graphics
            using (Bitmap bitmapLeft = Utils.GetGraphic(a_strLeft))
            using (Bitmap bitmapMiddle = Utils.GetGraphic(a_strMiddle))
            using (Bitmap bitmapRight = Utils.GetGraphic(a_strRight))
            {
                // Any missing piece returns false and leaves a_bitmap unchanged.
                if (bitmapLeft == null || bitmapRight == null || bitmapMiddle == null)
                    return false;

                // Create backbuffer
                buffer = new Bitmap(a_iWidth, bitmapLeft.Height);
                if (buffer == null)
                    return false;

                using (Graphics graphics = Graphics.FromImage(buffer))
                {

                    // Determine if repeating graphics have enough room to fit
                    iRemainingWidth = a_iWidth - bitmapLeft.Width - bitmapRight.Width;
                    // If there is not enough room, just draw the first and last graphic
                    if (iRemainingWidth >= 0)
                    {
                        // Calculate number and positions of repeating graphics
                        iXIterate = bitmapLeft.Width;
                        // Tile count uses integer division, and the loop below draws one extra
                        // tile to cover the remainder. Example: width 100, ends 10 each, middle 16
                        // gives 80 / 16 = 5, so six tiles are drawn at x = 10, 26, …, 90.
                        iRemainingWidth = iRemainingWidth / bitmapMiddle.Width;
                        for (i = 0; i <= iRemainingWidth; i++)
                        {
                            graphics.DrawImage(bitmapMiddle,iXIterate,0);
                            // increment position
                            iXIterate += bitmapMiddle.Width;
                        }
                        // Draw end
                        iXIterate = buffer.Width - bitmapRight.Width;
                    }
                    else // Use bitmapLeft width as starting position
                        iXIterate = bitmapLeft.Width;

                    // Draw left end
                    graphics.DrawImage(bitmapLeft,0,0);
                    // Draw right end
                    graphics.DrawImage(bitmapRight,iXIterate,0);



                    // Copy backbuffer to parameter
                    if (a_bitmap != null)
                    {
                        // The previous bitmap is disposed before being replaced, so the caller
                        // must not keep another reference to it.
                        a_bitmap.Dispose();
                        a_bitmap = null;
                    }
                        
                    // Ownership of buffer passes to the caller through the ref parameter.
                    a_bitmap = buffer;

                    // Indicate success 
                    blResult = true;

                }

                // Cleanup if necessary
                if (blResult == false)
                {
                   buffer.Dispose();
                   buffer = null;
                }
            }

            return blResult;
        }

        /// <summary>
        /// Creates a vertical repeating image.
        /// </summary>
        /// <param name="a_strTop">Top image end resource.</param>
        /// <param name="a_strMiddle">Repeating image resource.</param>
        /// <param name="a_strBottom">Bottom image end resource.</param>
        /// <param name="a_iHeight">Height of new image to create.</param>
        /// <param name="a_bitmap">Saved backBuffer to determine if recreate is necessary.  Set this
        /// object to null to force a create.</param>
        /// <returns>True if created.</returns>
        public static bool CreateImageVertical(string a_strTop, string a_strMiddle, string a_strBottom,
                                               int a_iHeight, ref Bitmap a_bitmap)
        {
            // Mirror of CreateImageHorizontal along the vertical axis, using heights in place of
            // widths.
            Bitmap  buffer;
            
            int     iRemainingHeight;
            int     iYIterate;
            int     i;
            bool    blResult        = false;
        
            // Check to see if image is already created
            if (a_bitmap != null && a_bitmap.Height == a_iHeight)
                return false;

            // Get the individual graphics
            using (Bitmap bitmapTop = Utils.GetGraphic(a_strTop))
            using (Bitmap bitmapMiddle = Utils.GetGraphic(a_strMiddle))
            using (Bitmap bitmapBottom = Utils.GetGraphic(a_strBottom))
            {
                // All three pieces are required; otherwise the method returns false and a_bitmap
                // is left as is.
                if (bitmapTop == null || bitmapMiddle == null || bitmapBottom == null)
                    return false;

                // Create backbuffer
                buffer = new Bitmap(bitmapTop.Width, a_iHeight);
                if (buffer == null)
                    return false;
                
                using (Graphics graphics = Graphics.FromImage(buffer))
                {
                    // Determine if repeating graphics have enough room to fit
                    iRemainingHeight = a_iHeight - bitmapTop.Height - bitmapBottom.Height;
                    // If there is not enough room, just draw the first and last graphic
                    if (iRemainingHeight >= 0)
                    {
                        // Calculate number and positions of repeating graphics
                        iYIterate = bitmapTop.Height;
                        // Example: height 100, ends 10 each, middle 16 gives 80 / 16 = 5, so six
                        // tiles are drawn at y = 10 through 90, and the bottom end at y = 90
                        // covers the overhang.
                        iRemainingHeight = iRemainingHeight / bitmapMiddle.Height;
                        for (i = 0; i <= iRemainingHeight; i++)
                        {
                            graphics.DrawImage(bitmapMiddle, 0, iYIterate);
                            // increment position
                            iYIterate += bitmapMiddle.Height;
                        }
                        // Draw end
                        iYIterate = buffer.Height - bitmapBottom.Height;
                    }
                    else // Use bitmapTop height as starting position
                        iYIterate = bitmapTop.Height;

                    // Draw top end
                    graphics.DrawImage(bitmapTop,0,0);
                    // Draw bottom end
                    graphics.DrawImage(bitmapBottom,0, iYIterate);

                    // Copy backbuffer to parameter
                    if (a_bitmap != null)
                    {
                        // The old bitmap is disposed before the new one takes its place.
                        a_bitmap.Dispose();
                        a_bitmap = null;
                    }
                        
                    a_bitmap = buffer;

                    // Indicate success 
                    blResult = true;

                }

                // Cleanup if necessary
                if (blResult == false)
                {
                   buffer.Dispose();
                   buffer = null;
                }
            }

            return blResult;
        }

        /// <summary>
        /// Determine the button type from given key presses.
        /// </summary>
        /// <param name="a_keyeventargs">Key event argument.</param>
        /// <returns>Button type.</returns>
        public static Button GetButtonType(KeyEventArgs a_keyeventargs)
        {
            // Determine the type of key
            if (a_keyeventargs.KeyCode == ms_keysSettings)
                return Button.Settings;
            else
                if (a_keyeventargs.KeyCode == ms_keysSelect)
                    return Button.Select;
                else
                    switch (a_keyeventargs.KeyCode)
                    {
                        // Fixed mapping: arrows map to scrolling, Enter to Go and Escape to
                        // Cancel. Every other key returns Button.None.
                        case Keys.Left:
                            return Button.Left;
                        case Keys.Right:
                            return Button.Right;
                        case Keys.Up:
                            return Button.Up;
                        case Keys.Down:
                            return Button.Down;
                        case Keys.Enter:
                            return Button.Go;
                        case Keys.Escape:
                            return Button.Cancel;
                        default:
                            return Button.None;
                    }
        }

        /// <summary>
        /// Get the key type based on button type.
        /// </summary>
        /// <param name="a_button">Button type.</param>
        /// <returns>KeyCode of button type.</returns>
        public static Keys GetKeyType(Button a_button)
        {
            // Inverse of GetButtonType; buttons with no key of their own return Keys.None.
            switch (a_button)
            {
                case Button.Left:
                    return Keys.Left;
                case Button.Right:
                    return Keys.Right;
                case Button.Up:
                    return Keys.Up;
                case Button.Down:
                    return Keys.Down;
                case Button.Settings:
                    // Returns the key currently set through KeysSettings, so the mapping follows
                    // any reassignment.
                    return ms_keysSettings;
                case Button.Select:
                    return ms_keysSelect;
                case Button.Go:
                    return Keys.Enter;
                case Button.Cancel:
                    return Keys.Escape;
                default:
                    return Keys.None;
            }
        }

        /// <summary>
        /// Obtains the width of the font of the text in the given label.
        /// </summary>
        /// <param name="a_label">Label with text and font to be measured.</param>
        /// <returns>Width of font text in pixels.</returns>
        public static int GetTextWidth(Label a_label)
        {
            // Reading a_label.Handle forces the label's window handle to be created if it does not
            // exist yet, so this check has that side effect.
            if (a_label == null || a_label.Text == null || a_label.Handle == null || a_label.Font == null)
                return 0;
            // Create a temp control with same size
            using (Control tempControl = new Control())
            {
                // The temporary control gives a Graphics that uses the same display settings as
                // the label.
                tempControl.Size = a_label.Size;
                using (Graphics graphics = tempControl.CreateGraphics())
                {
                    if (graphics == null)
                        return 0;
                    // The width is cut down to whole pixels with no padding, unlike GetTextSize,
                    // which adds 5.
                    return (int)graphics.MeasureString(a_label.Text, a_label.Font).Width;
                }
            }
        }


        /// <summary>
        /// Obtains the size of the text in the given label.
        /// </summary>
        /// <param name="a_label">Label with text and font to be measured.</param>
        /// <returns>Text size in pixels.</returns>
        public static Size GetTextSize(Label a_label)
        {
            // Missing label, text or font gives an empty size instead of an exception.
            if (a_label == null || a_label.Text == null || a_label.Handle == null || a_label.Font == null)
                return new Size(0,0);
            // Create a temp control with same size
            using (Control tempControl = new Control())
            {
                tempControl.Size = a_label.Size;
                using (Graphics graphics = tempControl.CreateGraphics())
                {
                    if (graphics == null)
                        return new Size(0,0);
                    // Obtain width and height

                    SizeF result = graphics.MeasureString(a_label.Text, a_label.Font);
                    // Example: text measuring 100.6 by 18.4 returns 105 by 18 after the 5-pixel
                    // pad and truncation.
                    result.Width += 5;  // Pad width with small amount to fit correctly on right
                    return new Size((int)result.Width, (int)(result.Height));
                }
            }
        }

        /// <summary>
        /// Obtains the size of the specified text.
        /// </summary>
        /// <param name="a_str">Text to be measured.</param>
        /// <param name="a_bounds">Bounding rectangle of text to be measured.</param>
        /// <param name="a_font">Font object use to measure string.</param>
        /// <returns>Text size in pixels</returns>
        public static int GetTextHeight(string a_str, Rectangle a_bounds, Font a_font)
        {
            RECT    rect;

            using (Label tempLabel = new Label())
            {
                // Create a temporary label with the given string and width
                tempLabel.Text      = a_str;
                tempLabel.Location  = new Point(0, 0);
                // Only the width of a_bounds is used; its position and height play no part in the
                // result.
                tempLabel.Width     = a_bounds.Width;
                tempLabel.Font      = a_font;
                using (Control control = new Control())
                using (Graphics graphics = control.CreateGraphics())
                {
                    // The single-line height from MeasureString is the line height that the
                    // corrections below add on.
                    SizeF szResult = graphics.MeasureString(a_str, a_font);

                    // Get the string height:
                    IntPtr hdc      = Utils.GetDC(IntPtr.Zero);
                    IntPtr hFont    = tempLabel.Font.ToHfont();
                    IntPtr hOldFont = Utils.SelectObject(hdc, hFont);

                    // Left, Top and Bottom start at 0 with Right at the label width. With
                    // DT_CALCRECT, DrawText writes the needed rectangle back without drawing, and
                    // Bottom becomes the wrapped height.
                    rect = new RECT(0, 0, tempLabel.Width, 0);
                    Utils.DrawText(hdc, a_str, a_str.Length, ref rect, 
                        Utils.DT_CALCRECT | Utils.DT_WORDBREAK);

                    // The device context is released right after measuring, before the width
                    // checks below.
                    Utils.SelectObject(hdc, hOldFont);
                    Utils.ReleaseDC(IntPtr.Zero, hdc);
                    DeleteObject(hFont);

                    // A string with no spaces cannot word-wrap, so DrawText reports one too-wide
                    // line. Here the lines are counted by hand: line height 16, measured width 250
                    // and label width 100 give 250 / 100 + 1 = 3 lines, a height of 48.
                    if ((a_str.IndexOf(' ') == -1) && (rect.Right - rect.Left > tempLabel.Width))
                    {
                        // Text is not supporting word wrap, so manually handle the bottom
                        rect.Bottom = (int)szResult.Height * ((rect.Right - rect.Left) / tempLabel.Width + 1);
                    }
                    else if (rect.Right - rect.Left >= tempLabel.Width)
                    {
                        // The text is not being calculated for generation of an extra line.  Add the offset on only
                        // if the text is the exact width or larger
                        rect.Bottom = rect.Bottom + (int)szResult.Height;
                    }
                }
            }

            // Bottom is the height in pixels, since the rectangle started at Top 0.
            return rect.Bottom;
        }            

        /// <summary>
        /// Center label horizontally and vertically.
        /// </summary>
        /// <param name="a_label">Label to center.</param>
        /// <param name="a_centerX">New center of top.</param>
        /// <param name="a_centerY">New center of left.</param>
        public static void CenterText(ref Label a_label, int a_centerX, int a_centerY)
        {
            // Obtain text size
            Size szText = GetTextSize(a_label);

            // The label is centered on the measured size including its 5-pixel pad. Example: size
            // 105 by 18 at center (160, 120) gives Left 108 and Top 111.
            a_label.Left = a_centerX - szText.Width/2;
            a_label.Top  = a_centerY - szText.Height/2;
            // Another 5 pixels are added on top of the pad, so the label ends 10 wider than the
            // raw text.
            a_label.Width = szText.Width + 5;
            a_label.Height = szText.Height;
        }


        /// <summary>
        /// Scale a number based on scale parameters.
        /// </summary>
        /// <param name="a_iNumber">Number to scale.</param>
        /// <returns>Result of scaling.</returns>
        public static int ScaleNumber(int a_iNumber)
        {
            // When scaling is off, the input comes back unchanged.
            if (ms_blScale == false)
                return a_iNumber;
            else
                return a_iNumber * ScaleNumerator / ScaleDenominator;

        }

        /// <summary>
        /// Sets the specified form's dimensions and color theme to create the frame effect depending on
        /// IsDialog setting.
        /// </summary>
        /// <param name="a_form">Form to set depending on IsDialog setting.</param>
        /// <param name="a_iWidth">New form width.</param>
        /// <param name="a_iHeight">New form height.</param>
        /// <param name="a_iOffset">Obsolete offset No longer used.</param>
        /// <returns>True if dialog frame {with title bar and close button} is established.</returns>
        public static bool SetFrame(Form a_form, int a_iWidth, int a_iHeight, int a_iOffset)
        {
            // Every form starts borderless, sized and colored with the outline color; only dialog
            // mode changes the border afterwards.
            a_form.FormBorderStyle	= FormBorderStyle.None;  
            a_form.Width			= a_iWidth;
            a_form.Height			= a_iHeight;
            a_form.BackColor		= colorOUTLINE;	    
            // The form's caption comes from the shared Title property.
            a_form.Text				= Title;
            // Determine if the dialog frame has been requested
            if (Utils.ms_blDialogFrame) 
            {
                a_form.MaximizeBox      = false;
                a_form.MinimizeBox      = false;
                a_form.ControlBox       = false;
                // Dialog mode gives the form a sizable border with no control box, minimize or
                // maximize buttons.
                a_form.FormBorderStyle  = FormBorderStyle.Sizable;
                // Centering adds to the current position: a 280-wide form gets Left += (320 - 280)
                // / 2 = 20. Calling SetFrame twice on one form therefore shifts it twice.
                a_form.Left             += (Utils.iPHYS_SCREEN_WIDTH - a_iWidth)/2;
                a_form.Top              += (Utils.iPHYS_SCREEN_HEIGHT - a_iHeight)/2;
            }
            // The return value is the dialog-frame flag, so callers can lay out for dialog or
            // full-screen mode.
            return Utils.ms_blDialogFrame;
        }


        /// <summary>
        /// Draw the frame for the various connectivity dialogs - based on setting to dialog or NPD mode.
        /// </summary>
        /// <param name="a_picturebox">The picturebox to perform the drawing regardless of form frame setting.</param>
        /// <param name="a_strResource">The resource string path that is needed to get to the individual frame graphics</param>
        /// <param name="a_rectArea">External outside rectangle specifying the interior writeable frame area</param>
        public static void DrawFrame(ref PictureBox a_picturebox, string a_strResource, ref Rectangle a_rectArea)
        {
            Label labelTemp = null;
            // Forwards with the title turned off; the throwaway label reference stays null.
            DrawFrame(ref a_picturebox, a_strResource, false, ref labelTemp, ref a_rectArea);
        }

        /// <summary>
        /// Generic draw the frame for the various connectivity dialogs - based on setting to dialog or NPD mode.
        /// </summary>
        /// <param name="a_picturebox">The picturebox to perform the drawing regardless of form frame setting.</param>
        /// <param name="a_strResource">The resource string path that is needed to get to the individual frame graphics</param>
        /// <param name="a_rectArea">External outside rectangle specifying the interior writeable frame area</param>
        public static void DrawFrame(ref PictureBox a_picturebox, string a_strResource, bool a_blTitle, ref Label a_labelTitle, ref Rectangle a_rectArea)
        {
            Bitmap  bitmapFrame;

            // If the picture box already shows an image of its current size, the method returns
            // without work; resizing the box makes the next call rebuild.
            if (a_picturebox.Image != null && a_picturebox.Image.Width == a_picturebox.Width &&
                a_picturebox.Image.Height == a_picturebox.Height)
                return;

            // Check to see if the dialog frame should be created
            if (a_picturebox.Height <= 0)
                return;

            //get all the frame bitmaps from the resource path
            using (Bitmap bitmapULFrame       = GetGraphic(a_strResource + "FrameUL.png", TransparentPixel.None))
            using (Bitmap bitmapURFrame       = GetGraphic(a_strResource + "FrameUR.png", TransparentPixel.None))
            using (Bitmap bitmapLLFrame       = GetGraphic(a_strResource + "FrameLL.png", TransparentPixel.None))
            using (Bitmap bitmapLRFrame       = GetGraphic(a_strResource + "FrameLR.png", TransparentPixel.None))
            using (Bitmap bitmapTopFrame      = GetGraphic(a_strResource + "FrameTop.png", TransparentPixel.None))
            using (Bitmap bitmapBottomFrame   = GetGraphic(a_strResource + "FrameBottom.png", TransparentPixel.None))
            using (Bitmap bitmapLeftFrame     = GetGraphic(a_strResource + "FrameLeft.png", TransparentPixel.None))
            using (Bitmap bitmapRightFrame    = GetGraphic(a_strResource + "FrameRight.png", TransparentPixel.None))
            {
                //make sure the frame pieces were all found
                if (bitmapULFrame == null || bitmapURFrame == null || bitmapLLFrame == null || bitmapLRFrame == null ||
                    bitmapTopFrame == null || bitmapBottomFrame == null || bitmapLeftFrame == null || bitmapRightFrame == null)
                    return;

                //setup the bitmap areas for the entire frame
                bitmapFrame = new Bitmap(a_picturebox.Width, a_picturebox.Height);
                if (bitmapFrame == null)
                    return;

                // A title label is created only when a title is requested and the caller has none
                // yet, so repeat calls reuse the existing label.
                if (a_blTitle && a_labelTitle == null)
                {
                    using (Control control = new Control())
                    using (Graphics graphics = control.CreateGraphics())
                        using (Font font = Utils.CreateFont(iTEXT_POINT_SIZE_TITLE_BAR))
                            a_labelTitle = Utils.CreateLabel(a_picturebox, bitmapLeftFrame.Width, bitmapTopFrame.Height / 2 -
                                (int)graphics.MeasureString("A", font).Height / 2, a_picturebox.Width - bitmapLeftFrame.Width - 
                                bitmapRightFrame.Width, (int)graphics.MeasureString("A", font).Height);

                    // The label's background is taken from the middle pixel of the top piece so it
                    // blends with the title bar.
                    a_labelTitle.BackColor = bitmapTopFrame.GetPixel(bitmapTopFrame.Width / 2, bitmapTopFrame.Height /2);
                }
                

                using (Graphics g = Graphics.FromImage(bitmapFrame))
                {
                    // The new frame bitmap is cleared to the picture box's background before the
                    // box is given it.
                    g.Clear(a_picturebox.BackColor);
                    int iW = bitmapFrame.Width;
                    int iH = bitmapFrame.Height;
                    g.DrawImage(bitmapTopFrame, new Rectangle(bitmapULFrame.Width, 0, iW - bitmapULFrame.Width - bitmapURFrame.Width, bitmapTopFrame.Height),
                        new Rectangle(0, 0, bitmapTopFrame.Width, bitmapTopFrame.Height), GraphicsUnit.Pixel);
                    g.DrawImage(bitmapBottomFrame, new Rectangle(bitmapLLFrame.Width, iH - bitmapBottomFrame.Height, iW - bitmapLLFrame.Width - bitmapLRFrame.Width, bitmapBottomFrame.Height),
                        new Rectangle(0, 0, bitmapBottomFrame.Width, bitmapBottomFrame.Height), GraphicsUnit.Pixel);
                    g.DrawImage(bitmapLeftFrame, new Rectangle(0, bitmapULFrame.Height, bitmapLeftFrame.Width, iH - bitmapULFrame.Height - bitmapLLFrame.Height),
                        new Rectangle(0, 0, bitmapLeftFrame.Width, bitmapLeftFrame.Height), GraphicsUnit.Pixel);
                    g.DrawImage(bitmapRightFrame, new Rectangle(iW - bitmapRightFrame.Width, bitmapURFrame.Height, bitmapRightFrame.Width, iH - bitmapURFrame.Height - bitmapLRFrame.Height),
                        new Rectangle(0, 0, bitmapRightFrame.Width, bitmapRightFrame.Height), GraphicsUnit.Pixel);
                    g.DrawImage(bitmapULFrame, 0, 0);
                    g.DrawImage(bitmapURFrame, iW - bitmapURFrame.Width, 0);
                    g.DrawImage(bitmapLLFrame, 0, iH - bitmapLLFrame.Height);
                    g.DrawImage(bitmapLRFrame, iW - bitmapLRFrame.Width, iH - bitmapLRFrame.Height);
                    // The picture box now holds the bitmap, so the image-size check above skips
                    // the next call until the box is resized.
                    a_picturebox.Image = bitmapFrame;

                    if (a_blTitle && a_labelTitle != null)
                    {
                        // Ensure that the title label is visible as this may get called after the form has been shown.
                        a_labelTitle.Visible = true;
                    }

                    //the width and height can derive from the picture box dimensions;  minus the right frame width and bottom Title bar
                    //The scroll bar and its area is factored out here.
                    a_rectArea.Width    = a_picturebox.Width - bitmapRightFrame.Width - a_rectArea.Left;
                    a_rectArea.Height   = a_picturebox.Height - bitmapBottomFrame.Height - a_rectArea.Top;
                }
            }
        }

		/// <summary>
		/// Reparents the specified picture box to the specified parent.
		/// </summary>
		/// <param name="a_picturebox">Picturebox to reparent.</param>
		/// <param name="a_controlParent">Parent of the picturebox.</param>
		public static void UseParent(ref PictureBox a_picturebox, Control a_controlParent)
		{
			// The loop below walks up from the given parent, moving this variable toward the
			// top-level ancestor.
			Control parent = a_controlParent;

			// If no parent specified then set NULL to remove parent
			if (a_controlParent == null)
				a_picturebox.Parent = null;
			else
			{
				// Iterate through all controls to specified control adjusting left and top positions
				// to adjust for form displacement {such as caption/title bar)
				while (parent.Parent != null)
				{
					// Each ancestor that has its own parent adds its offset; the top-level
					// ancestor's own position is not added. Example: a parent at (10, 20) on a
					// form puts a box placed at (5, 5) at (15, 25) on the form.
					a_picturebox.Left += parent.Left;
					a_picturebox.Top  += parent.Top;
					parent = parent.Parent;
				}
				// Set new parent
				a_picturebox.Parent = parent;
                a_picturebox.BringToFront();//Needed here as this label might get added later to the same parent(MVDLG) as a
                                            //console control and they could overlap resulting in a label text to get clipped
			}
			
			// Destroy controlParent reference
			parent = null;
		}

		/// <summary>
		/// Reparents the specified label to the specified parent.
		/// </summary>
		/// <param name="a_label">Label to reparent.</param>
		/// <param name="a_controlParent">Parent of the label.</param>
		public static void UseParent(ref Label a_label, Control a_controlParent)
		{
			// Same walk as the PictureBox overload, applied to a Label.
			Control parent = a_controlParent;

			// If no parent specified then set NULL to remove parent
			if (a_controlParent == null)
				a_label.Parent = null;
			else
			{
				// Iterate through all controls to specified control adjusting left and top positions
				// to adjust for form displacement {such as caption/title bar)
				while (parent.Parent != null)
				{
					// Offsets from every ancestor below the top level build up, turning the
					// label's position into top-level coordinates.
					a_label.Left += parent.Left;
					a_label.Top  += parent.Top;
					parent = parent.Parent;
				}
				// Set new parent
				a_label.Parent = parent;
                a_label.BringToFront();//Needed here as this label might get added later to the same parent(MVDLG) as a
                                       //console control and they could overlap resulting in a label text to get clipped
            }
			
			// Destroy controlParent reference
			parent = null;
		}

		/// <summary>
		/// Reparents the specified hyperlink label to the specified parent.
		/// </summary>
		/// <param name="a_label">Label to reparent.</param>
		/// <param name="a_controlParent">Parent of the label.</param>
		public static void UseParent(ref LinkLabel a_label, Control a_controlParent)
		{
			// Same walk as the other overloads, applied to a LinkLabel.
			Control parent = a_controlParent;

			// If no parent specified then set NULL to remove parent
			if (a_controlParent == null)
				a_label.Parent = null;
			else
			{
				// Iterate through all controls to specified control adjusting left and top positions
				// to adjust for form displacement {such as caption/title bar)
				while (parent.Parent != null)
				{
					// The link label's position is moved into the top-level ancestor's coordinates
					// one ancestor at a time.
					a_label.Left += parent.Left;
					a_label.Top  += parent.Top;
					parent = parent.Parent;
				}
				// Set new parent
				a_label.Parent = parent;
                a_label.BringToFront();//Needed here as this label might get added later to the same parent(MVDLG) as a
                                       //console control and they could overlap resulting in a label text to get clipped
            }
			
			// Destroy controlParent reference
			parent = null;
		}

		/// <summary>
		/// Reparents the specified button to the specified parent.
		/// </summary>
		/// <param name="a_picButton">Button to reparent.</param>
		/// <param name="a_controlParent">Parent of the label.</param>
		public static void UseParent(ref PictureButton a_picButton, Control a_controlParent)
		{
			// Same walk, applied to a PictureButton so it lines up with labels placed through the
			// other overloads.
			Control parent = a_controlParent;

			// If no parent specified then set NULL to remove parent
			if (a_controlParent == null)
				a_picButton.Parent = null;
			else
			{
				// Iterate through all controls to specified control adjusting left and top positions
				// to adjust for form displacement {such as caption/title bar)
				while (parent.Parent != null)
				{
					// Adds each intermediate parent's offset to the button's Left and Top.
					a_picButton.Left += parent.Left;
					a_picButton.Top  += parent.Top;
					parent = parent.Parent;
				}
				// Set new parent
				a_picButton.Parent = parent;
                a_picButton.BringToFront();//Needed here as this label might get added later to the same parent(MVDLG) as a
                                           //console control and they could overlap resulting in a label text to get clipped
            }
			
			// Destroy controlParent reference
			parent = null;
		}

        /// <summary>
        /// Obtains a typical string from a byte array.  An offset describes where to begin copying from
        /// and a size restricts how many bytes to copy.  Instead of starting at ascii values starting
        /// at zero, unicode requires this search to begin at the real start of the string value.
        /// </summary>
        /// <param name="data">Byte array to contain source string</param>
        /// <param name="u32Offset">Zero based offset from start of byte array to where the string begins</param>
        /// <param name="u32Size">Size of the string to copy</param>
        /// <returns> string derived from the byte array </returns>
        public static string GetStringFromByteArray(byte[] data, Int32 u32Offset, Int32 u32Size)
        {
            // Returns an empty string whenever copying or decoding fails.
            String s = "";

            try
            {
                // Second byte should be zero for Unicode and full byte size to convert should be one greater than ascii string
                // size
                byte[] stringbytes = new byte[u32Size + 2]; 

                // Assign zero values to the initialization of the new byte array
                stringbytes[u32Size] = 0x00;
                stringbytes[u32Size + 1] = 0x00;

                // Copy the offset string bytes only into the returned byte array
                Array.Copy(data, u32Offset, stringbytes, 0, u32Size);      
                // The bytes are decoded as big-endian UTF-16 and the two zero bytes are decoded
                // with them. Example: 00 41 00 42 with size 4 gives "AB" followed by one null
                // character.
                s = Encoding.BigEndianUnicode.GetString(stringbytes, 0, stringbytes.Length);
            }

            catch (Exception e) 
            {
                // Failures are traced through SystemManager and not rethrown.
                SystemManager.Trace("Caught exception : " + e.ToString());
            }
            return s;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Imagin Area template format enumeration.
        /// </summary>
        public static IATemplateFormat GetIATemplateFormat()
        {
            try
            {
                // Determine what template type is currently set
                string[] s = Settings.NextImageAddress.Split(System.Char.Parse("."));

                // Order matters: the three-level test runs first because its pattern also
                // satisfies the looser tests below it. Example: templates "F", "3", "2", "1"
                // return Level3, while "F", "2", "1" with no fourth match return Level2.
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                    (JobSetup.IATemplateB.IndexOf('3') != -1) &&
                    (JobSetup.IATemplateC.IndexOf('2') != -1) &&
                    (JobSetup.IATemplateD.IndexOf('1') != -1))
                    return IATemplateFormat.Level3;
                else    
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                     (JobSetup.IATemplateB.IndexOf('2') != -1) &&
                     (JobSetup.IATemplateC.IndexOf('1') != -1))
                    return IATemplateFormat.Level2;
                else    
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                    (JobSetup.IATemplateB.IndexOf('1') != -1))
                    return IATemplateFormat.Level1;
                else    
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                    (JobSetup.IATemplateB.IndexOf('3') != -1) &&
                    (JobSetup.IATemplateC.IndexOf('2') != -1) &&
                    (JobSetup.IATemplateD.IndexOf('1') == -1))
                    return IATemplateFormat.Level3Offset;
                else    
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                    (JobSetup.IATemplateB.IndexOf('2') != -1) &&
                    (JobSetup.IATemplateC.Length == 0) &&
                    (JobSetup.IATemplateD.Length == 0))
                    return IATemplateFormat.Level2Offset;
                else    
                if ((JobSetup.IATemplateA.IndexOf('F') != -1) &&
                    (JobSetup.IATemplateB.Length == 0) &&
                    (JobSetup.IATemplateC.Length == 0) &&
                    (JobSetup.IATemplateD.Length == 0))
                    return IATemplateFormat.Fixed;
            }
            catch (Exception ex)
            {
                // A null template part throws on IndexOf or Length, which is logged here.
                SystemManager.Trace("IATemplateFormat exception : " + ex.Message);
            }
            // When nothing matches or an exception occurs, the result is Level3.
            return IATemplateFormat.Level3;
        }

        /// <summary>
        /// Obtains the scale value for the border left value.
        /// </summary>
        public static int BorderLeft
        {
            get
            {
                // Scaled at read time, so changing the scale ratio takes effect on the next read
                // without any reset.
                return (ScaleNumber(iLEFT_BOARDER_MULIPLIER));
            }
        }

        /// <summary>
        /// Obtains the scale value for the border top value.
        /// </summary>
        public static int BorderTop
        {
            get
            {
                // With the default ratio of 100 / 100 every border value equals its input.
                return(ScaleNumber(1));
            }
        }
        
        /// <summary>
        /// Obtains the scale value for the border right value.
        /// </summary>
        public static int BorderRight
        {
            get
            {
                return(ScaleNumber(iRIGHT_BOARDER_MULIPLIER));
            }
        }
        
        /// <summary>
        /// Obtains the scale value for the border bottom value.
        /// </summary>
        public static int BorderBottom
        {
            get
            {
                return(ScaleNumber(1));
            }
        }
           
        /// <summary>
        /// Obtains the scale value for the border button graphic value.
        /// </summary>
        public static int BorderButtonGraphic
        {
            get
            {
                // The button graphic border is 8 before scaling, so a 150 / 100 ratio gives 12.
                return(ScaleNumber(8));
            }
        }
        
        /// <summary>
        /// Property for the Scale setting.  Setting this to true will enable
        /// calculations to scale the current resolution.
        /// </summary>
        public static bool Scale
        {
            get {return(ms_blScale);}
            // Turning this off makes ScaleNumber return its input, whatever the ratio.
            set {ms_blScale = value;}
        }

        /// <summary>
        /// Gets or sets the max scroll buttons per screen.
        /// </summary>
        public static int MaxScrollButtons
        {
            get {return ms_iMaxScrollButtons;}
            set 
            {
                // Negative values are ignored silently, and the previous maximum stays in place.
                if (value >= 0)
                    ms_iMaxScrollButtons = value;
            }
        }

        /// <summary>
        /// Gets or sets the max item buttons per screen.
        /// </summary>
        public static int MaxItemButtons	// Maximum number of item buttons to allow on a single screen
        {
            get {return ms_iMaxItemButtons;}
            set 
            {
                // Negative values are ignored, so the setting never drops below zero.
                if (value >= 0)
                    ms_iMaxItemButtons = value;
            }
        }

        /// <summary>
        /// Determine how this settings setting is scanning required or optional.
        /// </summary>
        public static Scanning ScanningType
        {
            get {return ms_scanning;}
            set {ms_scanning = value;}
        }

        /// <summary>
        /// Property for the title header setting
        /// </summary>
        public static string Title
        {
            get {return(ms_strTitle);}
            // Read by SetFrame as the caption of every framed form.
            set {ms_strTitle = value;}
        }

        /// <summary>
        /// Property for the Resource path.
        /// </summary>
        public static string ResourcePath
        {
            // Write-only. The value is prepended to every resource name in GetGraphic, so it must
            // end with the separator the names expect.
            set {ms_strResources = value;}
        }

        /// <summary>
        /// Return the current select key.
        /// </summary>
        public static Keys KeysSelect
        {
            get {return(ms_keysSelect);}
            // Changing the select key affects both GetButtonType and GetKeyType at once.
            set {ms_keysSelect = value;}
        }

        /// <summary>
        /// Return the current settings key.
        /// </summary>
        public static Keys KeysSettings
        {
            get {return(ms_keysSettings);}
            // The settings key is shared the same way by both key-mapping methods.
            set {ms_keysSettings = value;}
        }

        /// <summary>
        /// Return the setting of the dialog frame (used when false status is scannable width
        /// requested because the connectivity app resides there.
        /// </summary>
        public static bool DialogFrame
        {
            get {return ms_blDialogFrame;}
            // SetFrame reads this on every call, so it must be set before forms are framed.
            set {ms_blDialogFrame = value;}
        }

        /// <summary>
        /// Property to get and set status area size.
        /// </summary>
        public static int StatusAreaSize
        {
            get { return m_dwStatusAreaSize; }
            set { m_dwStatusAreaSize = value; }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Scaling multiplies by the numerator and then divides by the denominator; equal values
        /// leave numbers unchanged.
        /// </summary>
        public static int ScaleNumerator                        = 100;  // Scale numerator
        public static int ScaleDenominator                      = 100;  // Scale denominator

        /// <summary>
        /// Null until the first graphic load or a ResourcePath assignment; GetGraphic replaces null
        /// with the default prefix.
        /// </summary>
        private static string ms_strResources                 = null; // Points to the default resource assemble
        private static bool   ms_blScale                      = true; // scale property setting
       
        private static int    ms_iMaxScrollButtons            = 0;    // Maximum Number of Scroll buttons to allow
        private static int    ms_iMaxItemButtons              = 0;    // Max item buttons per screen
        private static Scanning ms_scanning                   = Scanning.None; // Turn on required scanning

        private static string ms_strTitle                     = " ";          // Window title
        /// <summary>
        /// F9 and F12 are the defaults until KeysSelect or KeysSettings changes them.
        /// </summary>
        private static Keys   ms_keysSelect                   = Keys.F9;      // Define the key to use for item select.
        private static Keys   ms_keysSettings                 = Keys.F12;     // Define the key to use for settings.
        /// <summary>
        /// False by default, which leaves forms borderless and at their current position in
        /// SetFrame.
        /// </summary>
        private static bool   ms_blDialogFrame                = false;        // Using this Util class for the Connectivity app, indicates everything in dialog mode

        /// <summary>
        /// These initializers query SystemManager when Utils is first used; an exception here would
        /// surface as a TypeInitializationException on that first use.
        /// </summary>
        private static uint m_dwAvailPhys   = SystemManager.GetAvailPhysicalMemory();
        private static uint m_dwAvailVirtual= SystemManager.GetAvailVirtualMemory();

        private static int  m_dwStatusAreaSize       = 0;
        #endregion
    }
}
