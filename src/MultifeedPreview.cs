/*
 * Shows the front and rear images of a multifed item on the parent control and sends the
 * operator's accept or rescan choice on as an internal scanner message. The constructor lays out a
 * grey background box between the count area and the button area and puts a "please wait" label
 * over it. LoadImage stores each arriving image stream in a front or rear PreviewImage slot. Once
 * the expected set has arrived, it calls DisplayImages, which decodes the streams, sizes each
 * image with ComputeHeightAndWidth, places it in a new PictureBox and releases the streams. Button
 * clicks go through OnClickButton to MessageMgr.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EvteTo
{
   internal class MultifeedPreview : IDisposable
   {
      #region Private data members
	  /// <summary>
	  /// Supplies AreaHeight, which every layout calculation subtracts, and raises the click events
	  /// handled by OnClickButton.
	  /// </summary>
	  private ButtonArea m_buttonarea = null;
      private Label m_labelText = null;
      private PictureBox m_picturebox = null;
      /// <summary>
      /// Background box that fills the band between the count area and the button area; its Height
      /// is the vertical span that images are centred in.
      /// </summary>
      private PictureBox m_pictureboxBack = null;
      /// <summary>
      /// Front and rear boxes are created anew by each DisplayImages call and sit on top of the
      /// background box.
      /// </summary>
      private PictureBox m_pictureboxFront = null;
      private PictureBox m_pictureboxRear = null;
      /// <summary>
      /// Holding slots for an incoming stream until DisplayImages turns it into a bitmap and clears
      /// the slot again.
      /// </summary>
      private PreviewImage m_frontImage = null;
      private PreviewImage m_rearImage = null;
      private Control m_controlParent;

      private enum ButtonID
      {
         MaxButtons
      }
      #endregion

      #region Destructor
      public void Dispose() {
	     Dispose(true);
	     GC.SuppressFinalize( this );
      }

      /// <summary>
      /// All cleanup runs only when called from Dispose(); the finalizer path passes false and so
      /// touches nothing managed.
      /// </summary>
      protected virtual void Dispose(bool a_blDisposing)
      {
	     if (a_blDisposing)
         {
		    if (m_buttonarea != null) {
				// The handler is detached before the button area is disposed, so no click can
				// reach this object once it is torn down.
				m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
				m_buttonarea.Dispose();
			    m_buttonarea = null;
		    }
		    if (m_picturebox != null) {
			   m_picturebox.Dispose();
			   m_picturebox = null;
		    }
            if (m_labelText != null) {
                m_labelText.Text = "";
                m_labelText.Dispose();
                m_labelText = null;
		    }
            if (m_pictureboxBack != null) {
             // A PictureBox does not own its Image, so each displayed bitmap is disposed here
             // before the box itself.
             if (m_pictureboxBack.Image != null) {
              m_pictureboxBack.Image.Dispose();
                 m_pictureboxBack.Image = null;
             }
                m_pictureboxBack.Dispose();
                m_pictureboxBack = null;
		    }
            if (m_pictureboxFront != null) {
             if (m_pictureboxFront.Image != null) {
              m_pictureboxFront.Image.Dispose();
                 m_pictureboxFront.Image = null;
             }
                m_pictureboxFront.Dispose();
			    m_pictureboxFront = null;
		    }
            if (m_pictureboxRear != null) {
             if (m_pictureboxRear.Image != null) {
              m_pictureboxRear.Image.Dispose();
                 m_pictureboxRear.Image = null;
             }
                m_pictureboxRear.Dispose();
                m_pictureboxRear = null;
		    }
            // The slots are only dropped here; the PreviewImage finalizer releases any bitmap or
            // stream still held in them.
            if (m_frontImage != null) {
                m_frontImage = null;
            }
            if (m_rearImage != null) {
                m_rearImage = null;
            }
		 }
      }

      ~MultifeedPreview() {
         Dispose(false);
      }

      #endregion Destructor

      #region Object state methods
      /// <summary>
      /// Builds the waiting screen; the image boxes are created later, when DisplayImages runs.
      /// </summary>
      public MultifeedPreview(Control a_controlParent, int a_iOffset, ScannerState a_scannerState) {
	     m_controlParent = a_controlParent;

	    // Initialise the button area
		 if (m_buttonarea == null) {
		     m_buttonarea = new ButtonArea(a_controlParent,  ButtonArea.ButtonAreaStyle.MultifeedAcceptReject, a_iOffset);
		     m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
         }

        // Create and populate the pictureboxes
        if (m_pictureboxBack == null) {
           m_pictureboxBack = new PictureBox();
           m_pictureboxBack.Location = new Point(0, CountArea.CountAreaHeight());
           m_pictureboxBack.Width = a_controlParent.ClientRectangle.Width;
           // Height left after the count area at the top and the button area at the bottom, e.g.
           // 240 - 40 - 20 = 180.
           m_pictureboxBack.Height = a_controlParent.ClientRectangle.Height - m_buttonarea.AreaHeight - CountArea.CountAreaHeight();
           m_pictureboxBack.BackColor = Utils.color_GCG_LT_GRAY;
           Utils.UseParent(ref m_pictureboxBack, a_controlParent);
        }

        // Create the preview image class
        m_frontImage = new PreviewImage();
        m_rearImage = new PreviewImage();

        // Create the text view
        m_labelText = Utils.CreateLabel(a_controlParent);
        m_labelText.Font = Utils.CreateFont(12);
        m_labelText.ForeColor = Color.Black;
        m_labelText.BackColor = Utils.color_GCG_LT_GRAY;
        m_labelText.TextAlign = ContentAlignment.TopCenter;
        // Measuring box for the wait text: inset 5 pixels per side, half the background height
        // tall.
        Rectangle rect = new Rectangle(5, m_pictureboxBack.Height/4, a_controlParent.ClientRectangle.Width - 10, m_pictureboxBack.Height / 2);
        int height = Utils.GetTextHeight(ResourceString.LoadStr("PLEASE_WAIT_FOR_IMAGES"), rect, m_labelText.Font);
        // Centres the label on the background area: with a background height of 180, a text height
        // of 30 and a count area of 20, the top is 90 - 15 + 20 = 95.
        m_labelText.Bounds = new System.Drawing.Rectangle(5, m_pictureboxBack.Height/2 - (height / 2) + CountArea.CountAreaHeight(),
                                a_controlParent.ClientRectangle.Width - 10, 
                                height);
        m_labelText.Text = ResourceString.LoadStr("PLEASE_WAIT_FOR_IMAGES");
        m_labelText.BringToFront();

        // Clear the event code to make sure Hour Glass display isn't viewed
        Settings.ClearEventCode();
      }
      #endregion

      /// <summary>
      /// Displays one or both of the preview images.
      /// </summary>
      public void DisplayImages(bool a_blIsHourGlass) {
         // These starting values are always replaced by ComputeHeightAndWidth before they are
         // used.
         double imageheight = 1d, imagewidth = 1d;
         bool blduplex;

         // Serialises whole display passes so two calls cannot decode or release the same slot at
         // once.
         lock (this) {
            try {
               // Hide the "please wait" text...     
               m_labelText.Visible = false;
               SystemManager.Trace("DisplayImages");
               // Load the bitmaps from the stream
               if (m_frontImage.bitmap == null && m_frontImage.memoryStream != null)
                  m_frontImage.bitmap = new Bitmap(m_frontImage.memoryStream);
               if (m_rearImage.memoryStream != null)
                  m_rearImage.bitmap = new Bitmap(m_rearImage.memoryStream);

               blduplex = true;
               // The screen is split into two halves only when the job has both front and rear
               // images and no hourglass display was requested.
               if (JobSetup.NumFrontImages == 0 || JobSetup.NumRearImages == 0 || a_blIsHourGlass)
                  blduplex = false;

               if (JobSetup.NumFrontImages != 0 || blduplex == false) {
                  if (m_pictureboxFront != null && m_pictureboxFront.Image != null) {
                     m_pictureboxFront.Image.Dispose();
                     m_pictureboxFront.Image = null;
                     m_pictureboxFront.Invalidate();

                  }
                  if (m_pictureboxFront != null) {
                     m_pictureboxFront.Dispose();
                     m_pictureboxFront = null;
                  }
                  // Returning here also skips the rear image, so nothing is shown until a front
                  // bitmap exists.
                  if (m_frontImage.bitmap == null) {
                     return;
                  }

                  ComputeHeightAndWidth(m_frontImage.bitmap, blduplex, ref imageheight, ref imagewidth);

                  // Create a new picturebox to hold the image.
                  int left = 0, top = 0;
                  // Centres vertically in the background area: with count height 20, background
                  // height 180 and image height 90, top = 20 + 45 = 65.
                  top = Convert.ToInt32((double)CountArea.CountAreaHeight() + ((m_pictureboxBack.Height - imageheight) / 2));
                  if (blduplex == true) {
                     // In duplex the image is centred in the left half: width 320 and image 90
                     // give (160 - 90) / 2 = 35; otherwise the full width is used, e.g. (320 - 90)
                     // / 2 = 115.
                     left = (m_controlParent.ClientRectangle.Width / 2 - Convert.ToInt32(imagewidth)) / 2;
                  }
                  else {
                     left = (m_controlParent.ClientRectangle.Width - Convert.ToInt32(imagewidth)) / 2;
                  }
                  m_pictureboxFront = new PictureBox();
                  m_pictureboxFront.Location = new Point(left, top);
                  m_pictureboxFront.Width = Convert.ToInt32(imagewidth);
                  m_pictureboxFront.Height = Convert.ToInt32(imageheight);
                  m_pictureboxFront.BackColor = Utils.color_GCG_LT_GRAY;               
                  // This blank bitmap is replaced by the clone a few lines below.
                  m_pictureboxFront.Image = new Bitmap(m_pictureboxFront.Width, m_pictureboxFront.Height);
                  Utils.UseParent(ref m_pictureboxFront, m_controlParent);
                  m_pictureboxFront.SizeMode = PictureBoxSizeMode.StretchImage;
                  // Load the bitmap into the picturebox image property

                  m_pictureboxFront.Image.Dispose();
                  m_pictureboxFront.Image = (Bitmap)m_frontImage.bitmap.Clone();
                  // Clean up
                  if (m_frontImage.memoryStream != null) 
                  {
                     // The clone was made first because a Bitmap built from a stream needs that
                     // stream for its whole life. With the copy in the box, the source bitmap and
                     // stream can be released, which leaves the slot empty for the next LoadImage.
                     m_frontImage.memoryStream.Dispose();
                     m_frontImage.memoryStream = null;
                  }
                  m_frontImage.bitmap.Dispose();
                  m_frontImage.bitmap = null;
               }
               if (blduplex == true) {
    
                  // Returns without drawing the rear side when its stream produced no bitmap.
                  if (m_rearImage.bitmap == null) {
                     return;
                  }

                  ComputeHeightAndWidth(m_rearImage.bitmap, blduplex, ref imageheight, ref imagewidth);

                  // Create PictureBox to display the image in.
                  int left = 0, top = 0;
                  // Centres the rear image in the right half: width 320 and image 90 give 160 +
                  // (160 - 90) / 2 = 195.
                  left = m_controlParent.ClientRectangle.Width /2 + (m_controlParent.ClientRectangle.Width/2 -  Convert.ToInt32(imagewidth))/2;
                  top = Convert.ToInt32((double)CountArea.CountAreaHeight() + ((m_pictureboxBack.Height - imageheight) / 2));
                  if (m_pictureboxRear != null) {
                     if (m_pictureboxRear.Image != null) {
                        m_pictureboxRear.Image.Dispose();
                        m_pictureboxRear.Image = null;
                     }
                     m_pictureboxRear.Dispose();
                     m_pictureboxRear = null;
                  }
                  m_pictureboxRear = new PictureBox();
                  m_pictureboxRear.Location = new Point(left, top);
                  m_pictureboxRear.Width = Convert.ToInt32(imagewidth);
                  m_pictureboxRear.Height = Convert.ToInt32(imageheight);
                  m_pictureboxRear.BackColor = Utils.color_GCG_LT_GRAY;
                  m_pictureboxRear.Image = new Bitmap(m_pictureboxRear.Width, m_pictureboxRear.Height);
                  Utils.UseParent(ref m_pictureboxRear, m_controlParent);
                  m_pictureboxRear.SizeMode = PictureBoxSizeMode.StretchImage;
                  // Load the bitmap into the picturebox image property
                  m_pictureboxRear.Image.Dispose();
                  m_pictureboxRear.Image = (Bitmap)m_rearImage.bitmap.Clone();

                  // Clean up
                  if (m_rearImage.memoryStream != null) 
                  {
                     m_rearImage.memoryStream.Dispose();
                     m_rearImage.memoryStream = null;
                  }
                  m_rearImage.bitmap.Dispose();
                  m_rearImage.bitmap = null;
               }
            }
            catch (Exception e) {
               // Any failure is only traced and swallowed, so the screen can be left with the
               // label hidden and only some of the images shown.
               SystemManager.Trace(e.Message);
            }
         }
      }

		#region Public utility properties and methods

      /// <summary>
      /// Sets the title for multifeed preview info form
      /// </summary>
          public string Title
          {
             set
             {
                // Draws the title straight onto the background box's image, centred across 320
                // pixels at y = 1; a string 100 wide starts at x = 110.
                if (m_pictureboxBack.Image == null)
                {
                   m_pictureboxBack.Image = new Bitmap(m_pictureboxBack.Width, m_pictureboxBack.Height);
                   using (Graphics gfxClear = Graphics.FromImage(m_pictureboxBack.Image))
                      gfxClear.Clear(m_pictureboxBack.BackColor);
                }
                m_pictureboxBack.Invalidate();
                float stringWidth;
                using ( Font titleFont = Utils.CreateFont(11))
                using ( SolidBrush titleBrush = new SolidBrush( Utils.colorTitleArea ) )
                using ( Graphics gfx = Graphics.FromImage(m_pictureboxBack.Image)) 
                {
                   stringWidth = gfx.MeasureString(value, titleFont).Width;
                   gfx.DrawString(value, titleFont, titleBrush, ((320f - stringWidth) / 2f), 1f); 
                }
             }
          }

      #endregion Public utility methods

      #region Private event handlers

      /// <summary>
      /// Handler for Button Area - invoked when any  button is clicked
      /// </summary>
      /// <param name="a_objectSender">The object on which the event was thrown</param>
      /// <param name="a_buttoneventargs">Custom Arge containing information about the event</param>
      void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
      {
         // Determine which button has been clicked
         switch (a_buttoneventargs.Button)
         {
            // Cancel sends a Rescan message to IPB with a trailing argument of 0, and Go sends the
            // same message with 1; that value is what separates the two choices.
            case Utils.Button.Cancel:
               {
                  SystemManager.Trace("User action - Accept Image");
                  InternalMsg msg = new InternalMsg(ScannerMessage.Rescan, OCPClient.IPB, 0);
                  MessageMgr.SendMessage(msg);
               }
               break;
            case Utils.Button.Go:
               {
                  SystemManager.Trace("User action - Rescan Image");
                  MessageMgr.SendMessage(new InternalMsg(ScannerMessage.Rescan, OCPClient.IPB, 1));  //re-scan
               }
               break;
         }
      }

      #endregion Event handlers

      #region Public utility methods

      /// <summary>
      /// Prepare the bitmaps for the multifeed form
      /// Displayed after all images are transferred
      /// </summary>
      /// <param name="a_stream">MemoryStream of image data.</param>
      /// <param name="a_ImageSide">front=0/rear=1 of image</param>
      /// <param name="a_ImageFormat">Image format</param>
      public void LoadImage(MemoryStream a_stream, int  a_ImageSide, ImageFormat a_ImageFormat) {
            // The same duplex test as DisplayImages, minus the hourglass flag.
            bool blduplex = true;
            if (JobSetup.NumFrontImages == 0 || JobSetup.NumRearImages == 0)
                blduplex = false;

            // Decide the side and whether is rear or front
            if (a_ImageSide == 0 || blduplex == false)
            {
                // Without duplex, every image goes into the front slot whatever side it reports,
                // so a rear-only job is still shown.
                m_frontImage.memoryStream = a_stream;
                m_frontImage.imageFormat = a_ImageFormat;
            }
            else
            {
                m_rearImage.memoryStream = a_stream;
                m_rearImage.imageFormat = a_ImageFormat;
            }

            // Only load the final output to the bitmap
            if (blduplex == false || (m_frontImage.memoryStream != null && m_rearImage.memoryStream != null))
            {
               // Without duplex, display is immediate; in duplex it waits for the second stream,
               // e.g. front arrives and is stored, then rear arrives and both slots are filled, so
               // the images are displayed.
               DisplayImages(false);
            }
      }

      #endregion Public utility methods

      #region Private utility methods

      /// <summary>
      /// Fits the bitmap inside the available box while keeping its aspect ratio, and returns the
      /// size through the ref parameters. The box is the client width less 2 (halved in duplex) by
      /// the height between the count area and the button area.
      /// </summary>
      private void ComputeHeightAndWidth(Bitmap a_bitmap, bool a_blduplex, ref double a_imageheight, ref double a_imagewidth) {
	    	double imagewidth;
			double imageheight;

            // Calculate the maximum width for the new image
				Rectangle clientrect = m_controlParent.ClientRectangle;
				imagewidth = clientrect.Width - 2;
				if (a_blduplex == true)
				{
					imagewidth = imagewidth /2;
				}
			
				// Calculate the maximum height for the display box
				imageheight = m_controlParent.ClientRectangle.Height - m_buttonarea.AreaHeight - CountArea.CountAreaHeight();

				// Portrait bitmaps are fitted to height first: a 1000x2000 bitmap in a 159x180 box
				// gets height 180 and width 90, which fits, so it stays that size.
				if (a_bitmap.Height > a_bitmap.Width) {
					 a_imageheight = imageheight;
					 a_imagewidth = a_imageheight * a_bitmap.Width / a_bitmap.Height;
					 if (a_imagewidth > imagewidth) {
						a_imageheight *= imagewidth / a_imagewidth;
						a_imagewidth = imagewidth;
					 }
				}
				else {
					// Landscape or square bitmaps are fitted to width first: 2000x1000 in 318x180
					// gives 318x159. If the height were too large, both sides shrink by the same
					// factor.
					a_imagewidth = imagewidth;
					a_imageheight = a_imagewidth * a_bitmap.Height / a_bitmap.Width;
					if (a_imageheight > imageheight) {
					   a_imagewidth *= imageheight / a_imageheight;
					   a_imageheight = imageheight;
					}
				}
      }
      #endregion Private utility methods

      #region Private object for holding an image
      /// <summary>
      /// Holds one side's raw stream, its decoded bitmap and its format between LoadImage and
      /// DisplayImages.
      /// </summary>
      private class PreviewImage
      {
         private Bitmap     m_bitmap = null;
         private MemoryStream m_memoryStream = null;
         private ImageFormat  m_imageFormat ;

         public PreviewImage() {
         } 

		 /// <summary>
		 /// Releases whatever the slot still holds when it is collected, such as a stream that
		 /// arrived but was never displayed.
		 /// </summary>
		 ~PreviewImage() {
			 if (m_bitmap != null) {
				 m_bitmap.Dispose();
				 m_bitmap = null;
			 }
			 if (m_memoryStream != null) {
				 m_memoryStream.Dispose();
				 m_memoryStream = null;
			 }
		 }


		public Bitmap bitmap {
            get {
                return m_bitmap; 
            }
            set {
                m_bitmap = (Bitmap) value;
            }
        }

        public MemoryStream memoryStream {
            get {
                return m_memoryStream;
            }
            set {
                m_memoryStream = (MemoryStream) value;
            }
        }

        public ImageFormat imageFormat {
            get {
                return m_imageFormat;
            }
            set {
                m_imageFormat = (ImageFormat) value;
            }
        }
      }
      #endregion
   }
}
