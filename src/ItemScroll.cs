/*
 * Builds and runs a paged list of item buttons inside one background picture box. The constructor
 * picks image prefixes from the ItemStyle, then creates optional up/down arrow buttons, one area
 * PictureBox and one Buttons per visible row, and a scroll bar box. SetItems loads a Groups'
 * entries into the inherited scroll state and calls UpdateView, which sizes the background, draws
 * the frame and reaches DoScroll through UpdateRange and UpdateGeneral. Every arrow or row click
 * goes through OnClick to DoScroll, which moves the highlight, applies the style's selection rule,
 * raises Click, and redraws rows through DoScrollItem and the bar through SetMenuIndicator.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	/// <summary>
	/// Owns every control it creates except the parent, and Dispose detaches OnClick before tearing
	/// them down. An instance built with a style that has no case in InitItemScroll creates nothing
	/// and leaves m_pictureboxBack null, so UpdateView returns at once.
	/// </summary>
	public class ItemScroll : ScrollManager, IDisposable
	{
		/// <summary>
		/// Assigned as the menu width in DoScrollItem. The marker's width is added to the text
		/// start only when this value is below half the row button's width, which needs a row wider
		/// than 606 pixels.
		/// </summary>
		private const int MENU_GRAPHIC_OFFSET = 303;
		/// <summary>
		/// Width in pixels of the scroll indicator box, which sits just past the item column.
		/// </summary>
		private const int iSCROLL_BAR_WIDTH = 8;
		private const int iBUTTON_OFFSET = 0;
		private const int iTEXT_OFFSET = 0;
		private const int iSCAN_TEXT_MIN_HEIGHT = 30;
		private const int iSCAN_IMAGE_MIN_WIDTH = 80;

		#region private data members

		/// <summary>
		/// Backing delegate for the Click event; DoScroll invokes it with the chosen Items object
		/// as sender.
		/// </summary>
		private EventHandler be;
		/// <summary>
		/// Backing delegate for ScrollChange; it is invoked with this list as sender at the end of
		/// SetItems and of OnClick.
		/// </summary>
		private EventHandler bf;

		/// <summary>
		/// Parent whose layout is suspended for the length of each DoScroll; the arrow buttons' key
		/// events are also bound to it.
		/// </summary>
		private Control m_controlParent;
        /// <summary>
        /// The current Groups' Entries list, held as the same instance rather than a copy, or null
        /// when nothing is loaded. Indexes into it are absolute item indexes, while m_arraylistArea
        /// and m_arraylistButtons are indexed by visible row.
        /// </summary>
        private ArrayList m_arraylistItems = null;

		private int m_iMinArrowOffset;

		/// <summary>
		/// Pixels kept free below the background box; UpdateView subtracts this from the parent's
		/// client height.
		/// </summary>
		private int m_iOffsetBottom = 0;

		/// <summary>
		/// Container for all rows, the arrows and the scroll bar. Its Location.Y is the top offset
		/// passed to the constructor.
		/// </summary>
		private PictureBox m_pictureboxBack = null;

        private bool m_blVisible = true;

		/// <summary>
		/// Page arrows, null when scroll buttons were not requested or the style is SpecialMode.
		/// Their clicks scroll by MaxItemsInView rows.
		/// </summary>
		private Buttons m_buttonsUp = null;
		private Buttons m_buttonsDown = null;

        private Label m_labelFrame = null;
        /// <summary>
        /// Starts from the constructor and is replaced by each non-empty Groups in SetItems. Marker
        /// and selection rules therefore follow the loaded group, while the resource prefixes keep
        /// the values chosen at construction.
        /// </summary>
        private ItemStyle m_itemstyle;

        /// <summary>
        /// Every style that builds controls resets both borders to 0, so in practice the background
        /// spans the parent's full client width.
        /// </summary>
        private int m_iBorderLeft = Utils.BorderLeft;
        private int m_iBorderRight = Utils.BorderRight;

		/// <summary>
		/// One PictureBox per visible row, in row order. m_arraylistButtons holds the Buttons drawn
		/// on each box at the same index, and both lists always have the same length.
		/// </summary>
		private ArrayList m_arraylistArea = null;
        private ArrayList m_arraylistButtons = null;

        /// <summary>
        /// Only Height is set: the row height read from the item image. Rows are stacked at
        /// multiples of it, and UpdateGeneral divides the select area height by it.
        /// </summary>
        private Size m_sizeButton = new Size(0, 0);
        /// <summary>
        /// Size of the UpUp image with 4 added to its width, or 0x0 when there are no arrows or the
        /// image is missing. It places the arrows against the right edge and narrows the rows.
        /// </summary>
        private Size m_sizeArrow = new Size(0, 0);

        private PictureBox m_scrollIndicator = null;

        /// <summary>
        /// Rectangle the rows are laid out in. X and Y start at 0, Y is pushed down by the address
        /// area's height, and Utils.DrawFrame receives it by ref on every UpdateView.
        /// </summary>
        private Rectangle m_rectSelectArea = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Prefix for the frame resource; m_strButtons is the prefix for arrow and row images. The
        /// two differ only for SettingsPopUpSel and IAEnabled.
        /// </summary>
        private string m_strResource = "";
        private string m_strButtons = "";

        private bool m_blScrollBarVisible = true;

        private int m_lastItemInList;

        private PictureBox m_pictureboxImage = null;

        private Bitmap m_bitmapScrollBack = null;

        /// <summary>
        /// Fallback font for items without fonts. It is created at size 11 on first need, and in
        /// right-to-left mode it also measures text for items with no Font.
        /// </summary>
        private Font m_Font = null;
		#endregion

		/// <summary>
		/// Optional area above the rows. When non-null, the scroll bar starts one row height lower.
		/// This list disposes it.
		/// </summary>
		public ImageAddressArea m_rImageAddressArea;

		#region constructor

        /// <summary>
        /// Stores the caller's address area before initialising, so a non-null area lowers the
        /// scroll bar even for styles that never create one. This overload always builds the scroll
        /// buttons.
        /// </summary>
        public ItemScroll(Control a_controlParent, int a_iOffsetHeight, int a_iOffsetBottom, int a_iMaxItems, ItemStyle a_itemstyle, bool a_isTextCentered, ref ImageAddressArea a_rImageAddressArea)
		{
			m_rImageAddressArea = a_rImageAddressArea;

            this.InitItemScroll(a_controlParent, a_iOffsetHeight, a_iOffsetBottom, a_iMaxItems, a_itemstyle, a_isTextCentered, true);
		}

        /// <summary>
        /// Same as the previous overload but without an address area; the scroll buttons are always
        /// built.
        /// </summary>
        public ItemScroll(Control a_controlParent, int a_iOffsetHeight, int a_iOffsetBottom, int a_iMaxItems, ItemStyle a_itemstyle, bool a_isTextCentered)
		{
            this.InitItemScroll(a_controlParent, a_iOffsetHeight, a_iOffsetBottom, a_iMaxItems, a_itemstyle, a_isTextCentered, true);
		}

        /// <summary>
        /// Lets the caller leave out the arrow buttons and the scroll bar, in which case the rows
        /// use the full-width item images.
        /// </summary>
        public ItemScroll(Control a_controlParent, int a_iOffsetHeight, int a_iOffsetBottom, int a_iMaxItems, ItemStyle a_itemstyle, bool a_isTextCentered, bool a_blHasScrollBtns)
        {
            this.InitItemScroll(a_controlParent, a_iOffsetHeight, a_iOffsetBottom, a_iMaxItems, a_itemstyle, a_isTextCentered, a_blHasScrollBtns);
        }

        /// <summary>
        /// Each call creates a new background box and new row controls and overwrites the fields
        /// that held earlier ones. The steps must run in order: the style sets the prefixes every
        /// image name needs, and the address area shifts the select area before the up arrow and
        /// the rows are placed from its top.
        /// </summary>
        public void InitItemScroll(Control a_controlParent, int a_iOffsetHeight, int a_iOffsetBottom, int a_iMaxItems, ItemStyle a_itemstyle, bool a_isTextCentered, bool a_blHasScrollBtns)
		{
			PictureBox pictureboxButton = null;
			Buttons button = null;

			m_controlParent = a_controlParent;
            m_itemstyle = a_itemstyle;
			m_iOffsetBottom = a_iOffsetBottom;
            m_blScrollBarVisible = a_blHasScrollBtns;

            // A style without a case returns here before any control exists, so the list stays
            // inert and UpdateView is never reached.
            switch (a_itemstyle)
            {
                case ItemStyle.DeleteList:
                case ItemStyle.EditList:
                    {
                        m_strResource = "FrameSettings.";
                        m_strButtons = "FrameSettings.";
                        m_iBorderLeft = m_iBorderRight = 0;
                    }
                    break;
                case ItemStyle.Idle:
                    {
                        m_strResource = "FrameIdle.";
                        m_strButtons = "FrameIdle.";
                        m_iBorderLeft = m_iBorderRight = 0;
                    }
                    break;
                case ItemStyle.IdleWithIA:
                    {
                        m_strResource = "FrameIdleIA.";
                        m_strButtons = "FrameIdleIA.";
                        m_iBorderLeft = m_iBorderRight = 0;
                    }
                    break;
                case ItemStyle.Settings:
                case ItemStyle.SettingsPopUp:
                case ItemStyle.Reset:
                    {
                        m_strResource = "FrameSettings.";
                        m_strButtons = "FrameSettings.";
                        m_iBorderLeft = m_iBorderRight = 0;
                    }
                    break;
                case ItemStyle.SettingsPopUpSel:
                    {
                        m_strResource = "FramePopUp.";
                        m_strButtons = "FrameSettings.";
                        m_iBorderLeft = m_iBorderRight = 0;
                    }
                    break;
                case ItemStyle.Scanning:
                    m_strButtons = m_strResource = "FrameScanning.";
                    m_iBorderLeft = m_iBorderRight = 0;
                    break;
                case ItemScroll.ItemStyle.ScanningWithIA:
                    m_strButtons = m_strResource = "FrameScanningIA.";
                    m_iBorderLeft = m_iBorderRight = 0;
                    break;
                case ItemStyle.IAEnabled:
                    m_strButtons = "FrameIA.";
                    m_strResource = "FrameScanning.";
                    m_iBorderLeft = m_iBorderRight = 0;
                    break;
                case ItemStyle.SpecialMode:
                    m_strButtons = m_strResource = "FrameLog.";
                    m_iBorderLeft = m_iBorderRight = 0;
                    break;
                default:
                    return;
            }

			// The width is the parent's full client width for now; UpdateView later trims it by
			// the borders and sets the height.
			m_pictureboxBack = new PictureBox();
            m_pictureboxBack.Location = new Point(m_iBorderLeft, a_iOffsetHeight);
            m_pictureboxBack.Width = a_controlParent.ClientRectangle.Width;
			m_pictureboxBack.BackColor = Utils.colorMID_BACKGROUND_DARK;
			Utils.UseParent(ref m_pictureboxBack, a_controlParent);

            // The rows and the up arrow are positioned inside the background box, so the select
            // area starts at that box's origin.
            m_rectSelectArea.X = 0;
            m_rectSelectArea.Y = 0;
			
			if (a_itemstyle == ItemScroll.ItemStyle.IdleWithIA || a_itemstyle == ItemScroll.ItemStyle.ScanningWithIA)
			{
				// The address area is created only for the two IA styles and only when a patch
				// detection source is set. Its height pushes every row down, e.g. a 50-pixel area
				// puts row 0 at Y 50.
				if (Settings.PatchDetectionSource != PatchDetectionSource.NoPatchDetection)
				{
					m_rImageAddressArea = new ImageAddressArea(m_pictureboxBack.Parent, a_iOffsetHeight, m_strButtons);
					m_rectSelectArea.Y += m_rImageAddressArea.AreaHeight;
				}
			}


            // SpecialMode gets no arrows, rows or scroll bar; UpdateView only draws its frame.
            if (m_itemstyle != ItemStyle.SpecialMode)
            {
                // up/down arrows
                if (a_blHasScrollBtns)
                {
                    // retrieve offset from left of area to the left side of button
                    using (Bitmap bitmapX = Utils.GetGraphic(m_strButtons + "UpUp.png"))
                    {
                        // The 4 extra pixels leave a gap before the arrow. With a 20-pixel image
                        // and a 320-pixel box, the arrow's X is 320 - 24 + 3 = 299, so its right
                        // edge lands at 319.
                        if (bitmapX != null)
                        {
                            m_sizeArrow = bitmapX.Size;
                            m_sizeArrow.Width += 4;
                        }
                    }

                    // up
                    if (Settings.RightToLeftTextMode == false)
                    {
                        // Left-to-right places the up arrow at the box's right edge, level with
                        // the top of the select area. Right-to-left puts it at X 0 instead.
                        m_buttonsUp = new Buttons(
                            m_pictureboxBack,
                            m_strButtons + "UpUp.png",
                            m_strButtons + "UpDown.png",
                            m_pictureboxBack.Width - m_sizeArrow.Width + 3,
                            m_rectSelectArea.Top);
                    }
                    else
                    {
                        m_buttonsUp = new Buttons(
                            m_pictureboxBack,
                            m_strButtons + "UpUp.png",
                            m_strButtons + "UpDown.png",
                            0,
                            m_rectSelectArea.Top);
                    }
                    // Both arrows share OnClick, which tells them apart by comparing references.
                    m_buttonsUp.Click += new EvteTo.ButtonsBase.EventHandler(OnClick);
                    m_buttonsUp.SetKeyEvent(a_controlParent, Utils.Button.Up, false);

                    // down
                    if (Settings.RightToLeftTextMode == false)
                    {
                        // This starting Y is replaced by UpdateGeneral, which stacks the down
                        // arrow directly under the up arrow.
                        m_buttonsDown = new Buttons(
                            m_pictureboxBack,
                            m_strButtons + "DownUp.png",
                            m_strButtons + "DownDown.png",
                            m_pictureboxBack.Width - m_sizeArrow.Width + 3,
                            m_pictureboxBack.Height - m_sizeArrow.Height + 1);
                    }
                    else
                    {
                        m_buttonsDown = new Buttons(
                            m_pictureboxBack,
                            m_strButtons + "DownUp.png",
                            m_strButtons + "DownDown.png",
                            0,
                            m_pictureboxBack.Height - m_sizeArrow.Height + 1);
                    }
                    m_buttonsDown.Click += new EvteTo.ButtonsBase.EventHandler(OnClick);
                    m_buttonsDown.SetKeyEvent(a_controlParent, Utils.Button.Down, false);
                }

                // menu range and area controls
                m_arraylistArea = new ArrayList();
                m_arraylistButtons = new ArrayList();

                // get up/down images
                string strUpImageFile = a_blHasScrollBtns ? "ItemUp.png" : "ItemUp_FullWidth.png";
                string strDownImageFile = a_blHasScrollBtns ? "ItemDown.png" : "ItemDown_FullWidth.png";

                // Row width and height come from this image. Its size is read without a null
                // check, so the image must exist.
                using (Bitmap bitmapTempImage = Utils.GetGraphic(m_strButtons + strUpImageFile))
                {
                    m_sizeButton.Height = bitmapTempImage.Height;

                    // Builds a_iMaxItems rows. Row i's top is the select top plus i row heights,
                    // e.g. with 40-pixel rows under a 50-pixel address area, row 2 sits at 50 + 80
                    // = 130.
                    for (int i = 0; i < a_iMaxItems; i++)
                    {
                        // Create item area for this button.
                        pictureboxButton = new PictureBox();

                        if (!Settings.RightToLeftTextMode || !a_blHasScrollBtns)
                        {
                            pictureboxButton.Left = m_rectSelectArea.Left;
                        }
                        else
                        {
                            // Right-to-left with arrows shifts the rows right, past the arrow
                            // column and the 8-pixel bar.
                            pictureboxButton.Left = m_buttonsUp.Width + 8;
                        }
                        pictureboxButton.Top = m_rectSelectArea.Top + (m_sizeButton.Height * i);
                        pictureboxButton.Image = null;
                        pictureboxButton.Width = bitmapTempImage.Width;
                        pictureboxButton.Height = m_sizeButton.Height;
                        pictureboxButton.BackColor = m_pictureboxBack.BackColor;
                        Utils.UseParent(ref pictureboxButton, m_pictureboxBack);

                        m_arraylistArea.Add(pictureboxButton);

                        // Create associated item button.
                        button = new Buttons(pictureboxButton, m_strButtons + strUpImageFile, m_strButtons + strDownImageFile, null, null, 0, 0);

                        // Edit and delete lists let the description wrap onto several lines.
                        if (m_itemstyle == ItemStyle.EditList || m_itemstyle == ItemStyle.DeleteList)
                        {
                            button.SetMultiLineDescription(true);
                        }

                        m_arraylistButtons.Add(button);
                        // All rows share OnClick, which identifies a row by its index in
                        // m_arraylistButtons.
                        button.Click += new EvteTo.ButtonsBase.EventHandler(OnClick);
                    }

                    if (a_blHasScrollBtns)
                    {
                        // scroll indicator
                        m_scrollIndicator = new PictureBox();
                        m_scrollIndicator.BackColor = Utils.colorScrollIndicator;

                        int x;
                        if (!Settings.RightToLeftTextMode)
                        {
                            // The bar sits just right of the item column in left-to-right mode, or
                            // just right of the arrows in right-to-left mode.
                            x = m_rectSelectArea.Left + bitmapTempImage.Width;
                        }
                        else
                        {
                            x = m_buttonsUp.Width;
                        }
                        // button is the last row created, so with an address area the bar starts
                        // one row height down. The bar is two arrow heights plus 1 tall, e.g. 61
                        // pixels for 30-pixel arrows.
                        int y = (m_rImageAddressArea == null) ? 0 : button.Height;
                        m_scrollIndicator.Bounds = new Rectangle(x, y, iSCROLL_BAR_WIDTH, (m_sizeArrow.Height * 2) + 1);
                        Utils.UseParent(ref m_scrollIndicator, m_pictureboxBack);
                    }
                }
            }

			// Performs the first layout and draw once all controls exist.
			this.UpdateView();
		}
		#endregion


		#region public methods

        /// <summary>
        /// Replaces the shown entries with those of a_groups and restores its saved first-in-view
        /// and highlight. Null groups, or groups with no entries, clear the list. Either way
        /// ScrollChange fires at the end.
        /// </summary>
        public void SetItems(Groups a_groups)
		{
			int iNumItems = 0;
			int iFirstInView = 0;
			int iHighlight = 0;

			// The old count is kept so that a change in size can trigger the immediate parent
			// repaint below.
			int iOldNumItems = this.NumberItems;

			if (a_groups != null)
			{
				if (a_groups.Entries == null || a_groups.Entries.Count < 1)
				{
					a_groups = null;
				}
			}

			if (a_groups != null)
			{
				iFirstInView = a_groups.FirstInView;
				iHighlight = a_groups.Highlight;

				// A negative saved FirstInView is replaced by the negated current first index.
				// After the view updates, the group's FirstInView is written back from the
				// resulting position.
				if (iFirstInView < 0)
				{
					iFirstInView = -IndexFirstItemInView;
				}

				iNumItems = 0;

				// Each entry is cast to Items, so an entry of another type throws
				// InvalidCastException here, before any state has changed.
				foreach (Object item in a_groups.Entries)
				{
					Items itemsTemp = (Items)item;
					iNumItems++;
				}

				if (iNumItems != a_groups.Entries.Count)
				{
					return;
				}
			}

			// load up menu array
			if (a_groups != null)
			{
				// The group's style replaces the constructor's style for marker and selection
				// rules; the image prefixes stay as they were built.
				m_arraylistItems = a_groups.Entries;
				m_itemstyle = a_groups.ItemStyle;
			}
			else
			{
				m_arraylistItems = null;
			}

			PictureBox temp = null;

			// The old highlighted row's image is cleared now, because Clear resets the indexes and
			// the old row would be lost afterwards.
			if (IndexViewedHighlight >= 0 && m_arraylistArea != null && m_arraylistArea.Count > 0)
			{
				temp = m_arraylistArea[IndexViewedHighlight] as PictureBox;
				if (temp != null)
				{
					if (temp.Image != null)
					{
						temp.Image = null;
						temp.Update();
					}
				}
			}

			// The inherited scroll state is cleared and then rebuilt in order: count first, then
			// the view start, then the highlight. UpdateView then redraws using the new values.
			this.Clear();

			this.NumberItems = iNumItems;
            this.IndexFirstItemInView = iFirstInView;
			this.IndexHighlightedItem = iHighlight;

			this.UpdateView();

			if (a_groups != null)
			{
				if (a_groups.FirstInView < 0)
				{
					a_groups.FirstInView = this.IndexFirstItemInView;
				}
			}

			// When the count changed and the page is not full, the parent is made to paint at once
			// instead of waiting for its next paint.
			if (iOldNumItems != this.NumberItems)
			{
                if (this.NumberItemsInView < this.MaxItemsInView)
                {
                    if (m_pictureboxBack != null)
                    {
                        if (m_pictureboxBack.Parent != null)
                        {
                            m_pictureboxBack.Parent.Update();
                        }
                    }
                }
			}

			if (bf != null)
			{
				bf(this, new EventArgs());
			}
		}

		/// <summary>
		/// Returns false with no change when the highlight is already on the last item. Otherwise
		/// it selects visible row 1, so the highlight becomes IndexFirstItemInView + 1, e.g. item 5
		/// when item 4 is first in view. The selection rules and the Click event then apply as if
		/// that row had been clicked.
		/// </summary>
		public bool Next()
		{
			if (this.IndexHighlightedItem + 1 == this.NumberItems)
			{
				return false;
			}

			DoScroll(1, true);

			return true;
		}
		#endregion

		#region events

		/// <summary>
		/// Raised with the affected Items object as sender, not this list. Synchronized accessors
		/// lock this instance while handlers are added or removed.
		/// </summary>
		public event EventHandler Click
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				be += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				be -= value;
			}
		}

		/// <summary>
		/// Raised with this list as sender after SetItems and after each button click.
		/// </summary>
		public event EventHandler ScrollChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				bf += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				bf -= value;
			}
		}

		/// <summary>
		/// One handler for arrows and rows. Arrows page by MaxItemsInView rows without selecting
		/// anything. A row click passes its visible index i to DoScroll with select, which
		/// highlights item IndexFirstItemInView + i. Any Buttons sender then raises ScrollChange,
		/// even when it matched neither an arrow nor a row.
		/// </summary>
		private void OnClick(object a_objectSender, EventArgs a_eventargs)
		{
			// This runs before the null check, so every click counts as activity.
			MessageMgr.SendActivityNotification();	// interacted with the system, this should reset activity level timer

            if (a_objectSender == null)
            {
                return;
            }

			Buttons button = a_objectSender as Buttons;
			if (button != null)
			{
				if (a_objectSender == m_buttonsUp)
				{
					Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
					DoScroll(MaxItemsInView * -1);
				}
				else if (a_objectSender == m_buttonsDown)
				{
					Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
					DoScroll(MaxItemsInView);
				}
				else
				{
					// The loop is bounded by the area list while it indexes the button list; both
					// were filled together and have equal length.
					for (int i = 0; i < m_arraylistArea.Count; i++)
					{
						Buttons itemButton = m_arraylistButtons[i] as Buttons;
						if (a_objectSender == itemButton)
						{
							Settings.PlayEvent(Settings.ToneEvent.ButtonPress);
                            DoScroll(i, true);
							break;
						}
					}
				}

				if (bf != null)
				{
					bf(this, new EventArgs());
				}
			}
		}

		private void OnSizeChanged(object a_objectSender, EventArgs a_eventargs)
		{
			this.UpdateView();
		}

		/// <summary>
		/// These overloads fill in defaults: a page size of -1 is passed on to Scroll, and select
		/// defaults to false, meaning scroll rather than pick.
		/// </summary>
		private void DoScroll(int a_iPositions)
		{
			DoScroll(a_iPositions, -1, false);
		}

		private void DoScroll(int a_iPositions, int a_iMaxItemsInView)
		{
			DoScroll(a_iPositions, a_iMaxItemsInView, false);
		}

        private void DoScroll(int a_iPositions, bool a_blSelect)
        {
            DoScroll(a_iPositions, -1, a_blSelect);
        }

		/// <summary>
		/// Central state change. Without select, it scrolls by a_iPositions through the inherited
		/// Scroll and puts the highlight on the new first row. With select, a_iPositions is a
		/// visible row offset from IndexFirstItemInView. It then syncs the groups' FirstInView and
		/// Highlight, clears the old row, applies the style's selection rule and raises Click.
		/// Finally it redraws the visible rows when bTrigger is set and updates the bar, with the
		/// parent's layout suspended throughout.
		/// </summary>
		private void DoScroll(int a_iPositions, int a_iMaxItemsInView, bool a_blSelect)
		{
			// The old row, item and first index are captured before anything changes, so the
			// previous state can be reset afterwards.
			int iOldViewedIndex = IndexViewedHighlight;
            int iOldHighlightedIndex = IndexHighlightedItem;
            int iOldFirstInView = IndexFirstItemInView;
			int iContents = 0;

			m_controlParent.SuspendLayout();

            bool bTrigger = false;
			bool bSendClickEvent = false;
			
			//*******************************************************************
			// Scroll if navigating with mouse or arrows buttons
			//*******************************************************************
			if (!a_blSelect)
			{
				// Scroll's result decides whether the rows are redrawn, and the highlight then
				// takes whatever first index Scroll left.
				bTrigger = Scroll(a_iPositions, a_iMaxItemsInView);

				IndexHighlightedItem = IndexFirstItemInView;
			}
			else
			{
				IndexHighlightedItem = a_iPositions + IndexFirstItemInView;
			}

			//*******************************************************************
			// let item know its first item now
			//*******************************************************************
			if (iOldFirstInView != IndexFirstItemInView)
			{
				// The new first index is stored in the group of the item now at the top, so a
				// later SetItems with that group reopens at the same position.
				if (m_arraylistItems != null && m_arraylistItems.Count > IndexFirstItemInView)
				{
					Items itemsNewFirst = m_arraylistItems[IndexFirstItemInView] as Items;

					if (itemsNewFirst != null)
					{
						if (itemsNewFirst.Group != null)
						{
							itemsNewFirst.Group.FirstInView = IndexFirstItemInView;
						}
					}
				}
			}

			bool bDoUpdate = true;

			//*******************************************************************
			// Reset old highlight to normal
			//*******************************************************************
			if ((a_iPositions != 0 || a_blSelect) && iOldViewedIndex >= 0 && iOldViewedIndex != IndexViewedHighlight && m_arraylistArea != null)
			{
				if (bDoUpdate == true)
				{
					PictureBox pictureboxOld = m_arraylistArea[iOldViewedIndex] as PictureBox;

					if (pictureboxOld != null)
					{
						if (pictureboxOld.Image != null)
						{
							pictureboxOld.Image = null;
							pictureboxOld.Update();
						}
					}

					Buttons buttonsFormerlyVisible = m_arraylistButtons[iOldViewedIndex] as Buttons;
					if (buttonsFormerlyVisible != null)
					{
						buttonsFormerlyVisible.Highlighted = false;
					}
				}
			}

			//*******************************************************************
			// let previously highlighted item know its no longer highlighted
			//*******************************************************************
			if (iOldHighlightedIndex >= 0)
			{
				if (m_arraylistItems != null && m_arraylistItems.Count > iOldHighlightedIndex)
				{
					Items itemsOldHighlighted = m_arraylistItems[iOldHighlightedIndex] as Items;

					if (itemsOldHighlighted != null)
					{
						if (itemsOldHighlighted.Group != null)
						{
							itemsOldHighlighted.Group.Highlight = -1;
						}
					}
				}
			}

			//*******************************************************************
			// if new highlighted item set, let item know it is highlighted
			//*******************************************************************
			if (IndexViewedHighlight >= 0 && m_arraylistArea != null && m_arraylistArea.Count > 0)
			{
				PictureBox pictureBoxNew;
				Buttons buttonsVisible;

				if (bDoUpdate == true)
				{
					pictureBoxNew = m_arraylistArea[IndexViewedHighlight] as PictureBox;
					buttonsVisible = (m_arraylistButtons[IndexViewedHighlight] as Buttons);
				}

				// Selection rules apply only to clicks, and only when items are loaded.
				// bSendClickEvent is set nowhere else, so the Count read before raising Click
				// always has a list.
				if (a_blSelect && m_arraylistItems != null)
				{
					Items itemsSelected = m_arraylistItems[IndexHighlightedItem] as Items;

					if (itemsSelected != null)
					{
						switch (m_itemstyle)
						{
							// Multi-select: a click toggles the item. Items with CustomEmail
							// status keep their state but still raise Click and a redraw.
							case ItemStyle.SettingsPopUpSel:
								{
									if (itemsSelected.ProcessingStatus != Items.Status.CustomEmail)
									{
										itemsSelected.Selected = !itemsSelected.Selected;
									}

									bTrigger = true;
									bSendClickEvent = true;
								}
								break;
							// Radio behaviour: the first click on an item clears every other item
							// and selects it, then redraws and raises Click. A repeat click raises
							// Click only for pop-up items or in SettingsPopUp; in plain Settings
							// it changes nothing.
							case ItemStyle.Settings:
							case ItemStyle.SettingsPopUp:
								{
									if (itemsSelected.Selected == false)
									{
										foreach (Items items in m_arraylistItems)
										{
											if (items != null)
											{
												items.Selected = false;
											}
										}

										itemsSelected.Selected = true;
										bTrigger = true;
										bSendClickEvent = true;
									}
									else if (itemsSelected.PopUp || m_itemstyle != ItemStyle.Settings)
									{
										bSendClickEvent = true;
									}
								}
								break;
							// Every other style redraws and raises Click on each row click.
							default:
								{
									bTrigger = true;
									bSendClickEvent = true;
								}
								break;
						}
					}
				}
			}

			//*******************************************************************
			// let item know it's highlighted
			//*******************************************************************
			if (IndexHighlightedItem >= 0)
			{
				if (m_arraylistItems != null && m_arraylistItems.Count > IndexHighlightedItem)
				{
					Items itemsNewHighlighted = m_arraylistItems[IndexHighlightedItem] as Items;

					if (itemsNewHighlighted != null)
					{
						if (itemsNewHighlighted.Group != null)
						{
							itemsNewHighlighted.Group.Highlight = IndexHighlightedItem;
						}
					}
				}
			}

			//*******************************************************************
			// Send click event
			//*******************************************************************
			if (be != null)
			{
				if (bSendClickEvent && IndexHighlightedItem >= 0 && m_arraylistItems.Count > 0)
				{
					Items itemsOldHighlighted = m_arraylistItems[IndexHighlightedItem] as Items;
					be(itemsOldHighlighted, new EventArgs());
					// Opening a pop-up item also forces the rows to be redrawn, even when the
					// selection rule did not ask for it.
					if (itemsOldHighlighted.PopUp == true)
					{
						bTrigger = true;
					}
				}
			}

			//*******************************************************************
			// Process item move
			//*******************************************************************
			if (bTrigger == true && m_arraylistItems != null)
			{
				// Visible row i shows item IndexFirstItemInView + i, and only the row at
				// IndexViewedHighlight is drawn highlighted. iContents finishes one past the last
				// drawn item, e.g. 9 when item 5 is first and 4 rows are in view.
				if (bDoUpdate == true && m_arraylistButtons.Count >= this.NumberItemsInView)
				{
					iContents = IndexFirstItemInView;
					for (int i = 0; i < this.NumberItemsInView; i++)
					{
						Items itemsScroll = m_arraylistItems[iContents] as Items;
						Buttons buttonsScroll = m_arraylistButtons[i] as Buttons;

						PictureBox pictureboxArea = null;
						bool bIsSelected = (i == IndexViewedHighlight);

						DoScrollItem(itemsScroll, buttonsScroll, null, null, bIsSelected, pictureboxArea);

						iContents++;
					}
				}
			}

			// The bar is updated only when the list fills at least a full page, using the index
			// one past the last drawn item.
			if (NumberItems >= MaxItemsInView)
			{
                SetMenuIndicator(IndexFirstItemInView + this.NumberItemsInView);
			}

			m_controlParent.ResumeLayout();
		}

        /// <summary>
        /// Draws one row and does nothing when the item or the button is null. It picks a marker
        /// name from the list style and the item's flags, chooses fonts, places the description and
        /// actual text, and puts the marker at the row's far side.
        /// </summary>
        private void DoScrollItem(Items a_items, Buttons a_buttons, Label a_label1, Label a_label2, bool a_blVisible, PictureBox a_picturebox)
		{
			int iMenuWidth = -99999;
			int iLeftMargin = -99999;
			
			if (a_items != null && a_buttons != null)
			{
				// Marker names are "Selection." followed by a file name. When a style has no
				// marker for an item, e.g. an Idle item that is neither a pop-up nor
				// IsSelectedEnabled, the name stays as the bare prefix.
				string graphicFilename = "Selection.";
                string _bgcolor = null;

				Color colorNormalFont = Utils.colorMID_TEXT;
				Color colorSelectedFont = Utils.color_SelectedActual;

				if (a_blVisible && !a_buttons.Disabled)
				{
					Color colorDescriptionFont = Utils.color_SelectedDescription;
                    Color colorActualFont = Utils.color_SelectedActual;
				}
				else if (a_blVisible && a_buttons.Disabled)
				{
					Color colorDescriptionFont = Utils.colorLABEL_DISABLED;
                    Color colorActualFont = Utils.colorLABEL_DISABLED;
				}

				switch (m_itemstyle)
				{
                    case ItemStyle.EditList:
                        {
                            if (a_items.PopUp)
                            {
                                if (Settings.RightToLeftTextMode == false)
                                {
                                    graphicFilename += "PopUp.png";
                                }
                                else
                                {
                                    graphicFilename += "PopUpRtoL.png";
                                }
                            }
                            else
                            {
                                graphicFilename += "ItemEdit.png";
                            }
                            iMenuWidth = MENU_GRAPHIC_OFFSET;
                            iLeftMargin = -99999;
                        }
                        break;

                    // In reset lists the marker follows the item's own style: a link shows a
                    // pop-up marker, an alteration shows the edit marker, an error shows its own
                    // marker, and anything else shows the reset marker.
                    case ItemStyle.Reset:
                        {
                            switch (a_items.Style)
                            {
                                case Items.ItemStyle.Link:
                                    if (Settings.RightToLeftTextMode == false)
                                    {
                                        graphicFilename += "PopUp.png";
                                    }
                                    else
                                    {
                                        graphicFilename += "PopUpRtoL.png";
                                    }
                                    break;
                                case Items.ItemStyle.ModifyAlteration:
                                    graphicFilename += "ItemEdit.png";
                                    break;
                                case Items.ItemStyle.ResetError:
                                    graphicFilename += "ResetError.png";
                                    break;
                                default:
                                    graphicFilename += "reset.png";
                                    break;
                            }
                            iMenuWidth = MENU_GRAPHIC_OFFSET;
                            iLeftMargin = -99999;
                        }
                        break;
					
                    // A pop-up takes priority over the check/box markers, and those markers appear
                    // only when IsSelectedEnabled is true.
                    case ItemStyle.Idle:
                    case ItemStyle.SettingsPopUpSel:
                    case ItemStyle.IAEnabled:
                    case ItemStyle.Scanning:
                    case ItemStyle.DeleteList:
						{
							if (a_items.PopUp)
							{
								if (Settings.RightToLeftTextMode == false)
								{
                                    graphicFilename += "PopUp.png";
								}
								else
								{
									graphicFilename += "PopUpRtoL.png";
								}
							}
							else if (a_items.Selected == true && a_items.IsSelectedEnabled == true)
							{
                                graphicFilename += "ItemCheck.png";
							}
							else if (a_items.IsSelectedEnabled == true)
							{
                                graphicFilename += "ItemSquare.png";
							}
							iMenuWidth = MENU_GRAPHIC_OFFSET;
							iLeftMargin = -99999;
						}
						break;

					case ItemStyle.Settings:
                    case ItemStyle.SettingsPopUp:
						{
							if (a_items.PopUp)
							{
								if (Settings.RightToLeftTextMode == false)
								{
									graphicFilename += "PopUp.png";
								}
								else
								{
									graphicFilename += "PopUpRtoL.png";
								}
							}
							else if (a_items.Selected == true)
							{
                                graphicFilename += "ItemSelect.png";
								colorNormalFont = Utils.colorMID_TEXT_SEL;
								colorSelectedFont = Utils.colorMID_TEXT_SEL;
							}
							else
							{
								graphicFilename += "ItemCircle.png";
							}
							iMenuWidth = MENU_GRAPHIC_OFFSET;
							iLeftMargin = -99999;
						}
						break;
				}

				// Text starts 3 pixels in, plus the marker width when the menu width is under half
				// the row width. A 700-pixel row gives 303 < 350, so the width is added; a
				// 600-pixel row gives 303 < 300, which is false, so it is not. Styles that leave
				// the width at -99999 always pass this test.
				int iX = 3;

				if (iMenuWidth < a_buttons.Width / 2)
				{
					if (graphicFilename != null && graphicFilename != "")
					{
						using (Bitmap graphicOffsetSetter = Utils.GetGraphic(graphicFilename, Utils.TransparentPixel.None))
						{
							if (graphicOffsetSetter != null)
							{
								iX += graphicOffsetSetter.Width;
							}
                        }
                    }
				}

				// Font priority: the item's description and actual fonts as a pair, then the
				// item's single Font, then this list's Font, created at size 11 the first time it
				// is needed.
				if (a_items.DescriptionFont != null && a_items.ActualFont != null)
				{
					a_buttons.SetFonts(a_items.DescriptionFont, a_items.ActualFont);
				}
				else if (a_items.Font != null)
				{
					a_buttons.SetFont(a_items.Font);
				}
				else
				{
					if (Font == null)
					{
                        Font = Utils.CreateFont(11);
					}
					a_buttons.SetFont(Font);
				}

				bool bNoActual;

				// Without an actual value, the description is laid out as the row's only line.
				if (a_items.Actual == null || a_items.Actual == "")
				{
					bNoActual = true;
				}
				else
				{
					bNoActual = false;
				}


				// Right-to-left text is right-aligned, e.g. a 120-pixel description in a 300-pixel
				// row starts at 300 - 120 - 5 = 175. A throwaway Control supplies the Graphics
				// used for measuring.
				if (Settings.RightToLeftTextMode)
				{
                    using (Control control = new Control())
                    {
                        using (Graphics graphics = control.CreateGraphics())
                        {
                            SizeF size = graphics.MeasureString(a_items.Description, (a_items.DescriptionFont != null && a_items.ActualFont != null) ? a_items.DescriptionFont : (a_items.Font == null ? m_Font : a_items.Font));

                            iX = a_buttons.Width - (int)size.Width - 5;
                        }
                    }
				}

				a_buttons.SetText(a_items.Description, 0 /* top */, bNoActual, iX);

				if (bNoActual == false)
				{
					a_buttons.SetText(a_items.Actual, 1 /* bottom */, bNoActual, iX);
				}

				using (Bitmap temp1 = Utils.GetGraphic(graphicFilename))
				{
					// Left-to-right puts the marker 5 pixels from the right edge, e.g. a 24-pixel
					// marker in a 300-pixel row sits at 271. Right-to-left pins it at X 5.
					int iGraphicOffset = a_buttons.Width - 5;
					if (temp1 != null)
					{
						iGraphicOffset -= temp1.Width;
					}

					if (Settings.RightToLeftTextMode == false)
					{
						a_buttons.SetLabelGraphic(graphicFilename, _bgcolor, iGraphicOffset, iLeftMargin, null);
					}
					else
					{
						a_buttons.SetLabelGraphic(graphicFilename, _bgcolor, 5, iLeftMargin, null);
					}
				}
			}

		}

		/// <summary>
		/// Fits the background to the parent, redraws the frame, then reruns the row layout. It
		/// returns at once when construction stopped early. For example, a 480-pixel parent with
		/// top 60 and bottom 40 gives a 380-pixel box.
		/// </summary>
		public void UpdateView()
		{
			if (m_pictureboxBack == null)
			{
				return;
			}

			m_pictureboxBack.Width = m_pictureboxBack.Parent.ClientRectangle.Width - m_iBorderLeft - m_iBorderRight;
			m_pictureboxBack.Height = m_pictureboxBack.Parent.ClientRectangle.Height - m_pictureboxBack.Location.Y - m_iOffsetBottom;
			// The frame receives the select area by ref, and the range and general layout that
			// follow read it, so the frame must be drawn first.
			Utils.DrawFrame(ref m_pictureboxBack, m_strResource, false, ref m_labelFrame, ref m_rectSelectArea);

			if (m_itemstyle != ItemStyle.SpecialMode)
			{
				UpdateRange(false);
				UpdateGeneral(true);
			}
		}

		/// <summary>
		/// Lays out for the current select area: works out how many rows fit, shows the arrows only
		/// when items exist, refreshes with that page size, widens the rows, hides unused rows and
		/// stacks the down arrow under the up arrow. With a_blShow false it only hides everything.
		/// </summary>
		private void UpdateGeneral(bool a_blShow)
		{
			int iMenuImageWidth = 0;
			int menu1_top = 0;

			int iCurrentItem = 0;

			if (a_blShow == false)
			{
				if (m_buttonsUp != null && m_buttonsDown != null)
				{
					m_buttonsUp.Visible = false;
					m_buttonsDown.Visible = false;

					foreach (PictureBox item in m_arraylistArea)
					{
						if (item != null)
						{
							item.Visible = false;
						}
					}
				}

				foreach (Buttons object1 in m_arraylistButtons)
				{
					if (object1 != null)
					{
						object1.Visible = false;
					}
				}

				return;
			}

			if (m_sizeButton.Height != 0)
			{
				// The row count uses integer division, e.g. 250 / 40 gives 6 rows. IAEnabled is
				// always fixed at 2.
				iCurrentItem = m_rectSelectArea.Height / m_sizeButton.Height;

				if (m_itemstyle == ItemStyle.IAEnabled)
				{
					iCurrentItem = 2;
				}

				// No more rows than were built: a page larger than the rows draws none of them.
				iCurrentItem = Math.Min(iCurrentItem, m_arraylistArea.Count);
			}

			bool bItemsExist = false;

			if (m_arraylistItems != null && m_arraylistItems.Count > 0)
			{
				bItemsExist = true;
			}

			if (m_buttonsUp != null && m_buttonsDown != null)
			{
				// The up arrow needs at least one fitting row and the down arrow at least two, and
				// both need loaded items.
				m_buttonsUp.Visible = (iCurrentItem <= 0 || bItemsExist == false) ? false : true;
				m_buttonsDown.Visible = (iCurrentItem <= 1 || bItemsExist == false) ? false : true;
			}

			// Refreshes the view with the fitted row count as page size, without moving the
			// highlight or selecting anything.
			DoScroll(0, iCurrentItem);

			if (m_sizeArrow.Width > 0)
			{
				// When arrows exist, the rows are narrowed by the arrow column, gap included.
				iMenuImageWidth = m_rectSelectArea.Width - m_sizeArrow.Width;
			}
			else
			{
				iMenuImageWidth = m_rectSelectArea.Width;
			}

			PictureBox pictureboxOld = m_arraylistArea[0] as PictureBox;

			if (pictureboxOld != null)
			{
				int iCurrentItemHeight = pictureboxOld.Height;
			}

			// iCurrentItem now counts down, so only the first NumberItemsInView areas and their
			// buttons stay visible. With 6 areas and 4 in view, rows 4 and 5 are hidden.
			iCurrentItem = this.NumberItemsInView;

			foreach (PictureBox pictureButton in m_arraylistArea)
			{
				pictureButton.Width = iMenuImageWidth;

				if (pictureButton.Image != null)
				{
					pictureButton.Image.Dispose();
				}

				bool bVisible = (iCurrentItem > 0);

				pictureButton.Visible = bVisible;
				int buttonIndex = m_arraylistArea.IndexOf(pictureButton);
				Buttons button = m_arraylistButtons[buttonIndex] as Buttons;
				if (button != null)
				{
					button.Visible = bVisible;
				}
				iCurrentItem--;
			}

			// A row beyond the visible count also loses its highlight and image, so a hidden row
			// cannot reappear highlighted later.
			for (int i = 0; i < m_arraylistButtons.Count; i++)
			{
				Buttons buttonTempCmd = m_arraylistButtons[i] as Buttons;

				if (buttonTempCmd != null)
				{
					if (i >= this.NumberItemsInView)
					{
						if (buttonTempCmd.Highlighted && m_arraylistArea != null && m_arraylistArea.Count > i)
						{
							// undo highlight if location is off screen
							buttonTempCmd.Highlighted = false;
							pictureboxOld = m_arraylistArea[i] as PictureBox;
							if (pictureboxOld.Image != null)
							{
								pictureboxOld.Image = null;
							}
						}
					}
				}
			}

			menu1_top = m_rectSelectArea.Width + m_rectSelectArea.Left - m_sizeArrow.Width + Utils.ScaleNumber(4);

			if (menu1_top < m_iMinArrowOffset)
			{
				m_buttonsUp.Visible = false;
				m_buttonsDown.Visible = false;

				return;
			}

			if (m_arraylistArea != null && m_arraylistArea.Count > 0 && m_buttonsUp != null && m_buttonsDown != null)
			{
				menu1_top = m_rectSelectArea.Top;

				pictureboxOld = m_arraylistArea[0] as PictureBox;
				if (pictureboxOld != null)
				{
					menu1_top = pictureboxOld.Top;
				}

				// The threshold is the bottom of the last row on a full page minus the arrow
				// height. At or above the up arrow's Y the down arrow sits directly under it;
				// otherwise it sits 2 pixels lower. Both keep the up arrow's X.
				menu1_top = m_rectSelectArea.Height + m_rectSelectArea.Top - m_sizeArrow.Height;
				if (MaxItemsInView > 0 && MaxItemsInView <= m_arraylistArea.Count)
				{
					pictureboxOld = m_arraylistArea[MaxItemsInView - 1] as PictureBox;
					if (pictureboxOld != null)
					{
						menu1_top = pictureboxOld.Bottom - m_sizeArrow.Height;
					}
				}

				if (menu1_top <= m_buttonsUp.Location.Y)
				{
					m_buttonsDown.Location = new Point(m_buttonsUp.Location.X, m_buttonsUp.Location.Y + m_buttonsUp.Height);
				}
				else
				{
					m_buttonsDown.Location = new Point(m_buttonsUp.Location.X, m_buttonsUp.Location.Y + m_buttonsUp.Height + 2);
				}
			}
		}

		/// <summary>
		/// Refreshes with a page size of 1; UpdateGeneral, which runs next, then applies the real
		/// fitted size.
		/// </summary>
		private void UpdateRange(bool a_blShow)
		{
			// get current setting
			if (a_blShow == false)
			{
				return;
			}
			
			DoScroll(0,1);
		}

		/// <summary>
		/// Write-only. It disables or enables the arrows and every row together; the bar is left
		/// unchanged.
		/// </summary>
		public bool Disabled
		{
			set
			{
				if (m_buttonsUp != null)
				{
					m_buttonsUp.Disabled = value;
				}

				if (m_buttonsDown != null)
				{
					m_buttonsDown.Disabled = value;
				}

				if (m_arraylistButtons != null)
				{
					foreach (Buttons buttonTempCmd in m_arraylistButtons)
					{
						if (buttonTempCmd != null)
						{
							buttonTempCmd.Disabled = value;
						}
					}
				}
			}
		}

		/// <summary>
		/// Redraws the bar into an image made once at the bar's size. A thumb is drawn only when
		/// the list is longer than a page. The thumb's height is its share of the items, and it
		/// moves in integer steps. For a 61-pixel bar with 20 items and 5 in view: thumb 15, step
		/// (61 - 15) / 15 = 3, and a last item of 10 puts the top at 15.
		/// </summary>
		private void SetMenuIndicator(int a_lastItemInList)
		{
			if (m_scrollIndicator != null)
			{
				if (m_scrollIndicator.Image == null)
				{
					m_scrollIndicator.Image = new Bitmap(m_scrollIndicator.Width, m_scrollIndicator.Height);
				}

				using (Graphics graphics = Graphics.FromImage(m_scrollIndicator.Image))
				{
					using (Bitmap backgroundImage = Utils.GetGraphic("Frame.Scrollbackground.png", Utils.TransparentPixel.None))
					{
						using (Bitmap foregroundImage = Utils.GetGraphic("Frame.Scrollforeground.png", Utils.TransparentPixel.None))
						{
							if (a_lastItemInList >= this.NumberItemsInView && this.NumberItems > this.MaxItemsInView)
							{
								this.m_lastItemInList = a_lastItemInList;
								int iBarSize = (int)(m_scrollIndicator.Height * ((float)NumberItemsInView / (float)this.NumberItems));
								int iStepSize = (m_scrollIndicator.Height - iBarSize) / (NumberItems - NumberItemsInView);
								Rectangle rectangleForeground = new Rectangle(0, iStepSize * (a_lastItemInList - this.NumberItemsInView), m_scrollIndicator.Width, iBarSize);
								// At the end of the list the thumb is stretched to the bottom to
								// absorb rounding. In the example, the top is 45 and the height
								// becomes 16, or 15 for the FrameIdle. prefix.
								if (a_lastItemInList == NumberItems && m_strButtons == "FrameIdle.")
								{
									rectangleForeground.Height = m_scrollIndicator.Height - rectangleForeground.Top - 1;
								}
								else if (a_lastItemInList == NumberItems)
								{
									rectangleForeground.Height = m_scrollIndicator.Height - rectangleForeground.Top;
								}
								Rectangle rectangleBackgroundDest = new Rectangle(0, 0, m_scrollIndicator.Width, m_scrollIndicator.Height);
								Rectangle rectangleBackgroundSrc = new Rectangle(0, 0, foregroundImage.Width, foregroundImage.Height);

								graphics.DrawImage(backgroundImage, rectangleBackgroundDest, rectangleBackgroundSrc, GraphicsUnit.Pixel);
								graphics.DrawImage(foregroundImage, rectangleForeground, rectangleBackgroundSrc, GraphicsUnit.Pixel);
								m_scrollIndicator.Invalidate();
							}
							else
							{
								Rectangle rectangleBackgroundDest = new Rectangle(0, 0, m_scrollIndicator.Width, m_scrollIndicator.Height);
								Rectangle rectangleBackgroundSrc = new Rectangle(0, 0, foregroundImage.Width, foregroundImage.Height);

								graphics.DrawImage(backgroundImage, rectangleBackgroundDest, rectangleBackgroundSrc, GraphicsUnit.Pixel);
								m_scrollIndicator.Invalidate();
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Hides or shows only the background box, which holds the rows, arrows and bar.
		/// </summary>
		public bool Visible
		{
			get { return m_blVisible; }
			set
			{
				m_blVisible = value;

				if (m_pictureboxBack != null)
				{
					m_pictureboxBack.Visible = value;
				}
			}
		}

		/// <summary>
		/// An absolute index into the loaded entries, not a visible row.
		/// </summary>
		public int HighlightedIndex
		{
			get { return this.IndexHighlightedItem; }
		}

		/// <summary>
		/// A font assigned here is later disposed by this list's Dispose.
		/// </summary>
		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		/// <summary>
		/// Destination has no case in InitItemScroll, so a list built with it creates no controls.
		/// </summary>
		public enum ItemStyle
		{
			Destination = 0,
			Settings = 1,
			Idle = 2,
			IdleWithIA = 3,
			SettingsPopUp = 6,
			SettingsPopUpSel = 8,
			IAEnabled = 10,
			Scanning = 11,
			ScanningWithIA = 12,
			SpecialMode = 14,
			Reset = 15,
            DeleteList = 16,
            EditList = 17,
		}

		enum MenuPosition
		{
			MenuTop,
			MenuMiddle,
			MenuBottom,
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Detaches key events and OnClick from each button before disposing it. Images are
		/// disposed before the boxes that show them, and rows before their area boxes. The entries
		/// list is only dropped, because it is the groups' own list.
		/// </summary>
		protected virtual void Dispose(bool a_blDisposing)
		{
			if (a_blDisposing)
			{
				if (m_arraylistItems != null)
				{
					m_arraylistItems = null;
				}

				if (m_labelFrame != null)
				{
					m_labelFrame.Dispose();
					m_labelFrame = null;
				}

				if (m_buttonsUp != null)
				{
					m_buttonsUp.ClearKeyEvent();
					m_buttonsUp.Click -= new EvteTo.ButtonsBase.EventHandler(OnClick);
					m_buttonsUp.Dispose();
					m_buttonsUp = null;
				}

				if (m_buttonsDown != null)
				{
					m_buttonsDown.ClearKeyEvent();
					m_buttonsDown.Click -= new EvteTo.ButtonsBase.EventHandler(OnClick);
					m_buttonsDown.Dispose();
					m_buttonsDown = null;
				}

                if (m_bitmapScrollBack != null)
                {
                    m_bitmapScrollBack.Dispose();
                    m_bitmapScrollBack = null;
                }

				if (m_arraylistButtons != null)
				{
					foreach (Buttons button in m_arraylistButtons)
					{
						if (button != null)
						{
							button.ClearKeyEvent();
							button.Click -= new EvteTo.ButtonsBase.EventHandler(OnClick);
							button.Dispose();
						}
					}
					m_arraylistButtons.Clear();
					m_arraylistButtons = null;
				}

				if (m_arraylistArea != null)
				{
					foreach (PictureBox area in m_arraylistArea)
					{
						if (area != null)
						{
							area.Dispose();
						}
					}
					m_arraylistArea.Clear();
					m_arraylistArea = null;
				}

				if (m_pictureboxImage != null)
				{
					m_pictureboxImage.Dispose();
					m_pictureboxImage = null;
				}

				if (m_scrollIndicator != null)
				{
					if (m_scrollIndicator.Image != null)
					{
						m_scrollIndicator.Image.Dispose();
						m_scrollIndicator.Image = null;
					}
					m_scrollIndicator.Dispose();
					m_scrollIndicator = null;
				}

				if (m_pictureboxBack != null)
				{
					if (m_pictureboxBack.Image != null)
					{
						m_pictureboxBack.Image.Dispose();
						m_pictureboxBack.Image = null;
					}
					m_pictureboxBack.Dispose();
					m_pictureboxBack = null;
				}

                if (m_Font != null)
                {
                    m_Font.Dispose();
                    m_Font = null;
                }

				if (m_rImageAddressArea != null)
				{
					m_rImageAddressArea.Dispose();
					m_rImageAddressArea = null;
				}
			}
		}
	}
}
