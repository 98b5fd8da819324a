/*
 * Tracks which item of a list is highlighted and which index comes first in a window that shows a
 * fixed number of items, for derived classes to draw from. Subclasses set NumberItems and call
 * Scroll, which wraps the highlight around both ends of the list and shifts the window to keep it
 * within range. The protected properties then report the positions. A value of -1 in the view-size
 * and highlight fields means not yet specified or nothing highlighted, and Clear restores that
 * state.
 */
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// ScrollManager manages Blaze user interface scroll operations.  It keeps track
    /// of the location of scroll items in the context of a scrolling list that has a
    /// fixed number of items visible at a time.  ScrollManager tells the calling user
    /// interface module which part of the list to display based the currently highlighted
    /// location and a specification for how many items are visible in a view at once.
    /// The view can change based a set of <see cref="IntegerDoubleLinkedList"/> operations.
    /// </summary>
    public class ScrollManager
    {
        /// <summary>
        /// The requested view size; -1 until Scroll is given a non-negative size, and again after
        /// Clear.
        /// </summary>
        private int m_iMaxItemsInView = -1;
        /// <summary>
        /// The actual view size: the requested size clamped to 0..NumberItems, and -1 until first
        /// set.
        /// </summary>
        private int m_iNumberItemsInView = -1;
        private int m_iNumberItems;
        /// <summary>
        /// Scroll reads a negative value here as the negated offset of the highlight within the
        /// view.
        /// </summary>
        private int m_iIndexFirstItemInView;
        /// <summary>
        /// -1 means nothing is highlighted; the next Scroll then highlights item 0.
        /// </summary>
        private int m_iIndexHighlightedItem = -1;

        // protected methods

        /// <summary>
        /// Clear scroll information: no items, and no specification for the number of items visible.
        /// </summary>
        protected void Clear()
        {
            m_iNumberItems = 0;
            m_iMaxItemsInView = -1;
            m_iNumberItemsInView = -1;
            m_iIndexFirstItemInView = 0;
            m_iIndexHighlightedItem = -1;
        }

        /// <summary>
        /// Scroll through a list a certain number of positions.
        /// </summary>
        /// <param name="a_iPositions">The number of positions to change, either negative or positive.</param>
        /// <param name="a_iMaxItemsInView">The new maximum number of items visible in a view.</param>
        /// <returns>True indicates that <see cref="IndexFirstItemInView"/> has changed and controls may need redrawing; false otherwise.</returns>
        protected bool Scroll(int a_iPositions, int a_iMaxItemsInView)
        {
            int iHighlightedItem;
            int iNumberItemsInViewPrevious;
            bool blNewView = false;

            // change the number of items in view if the caller has a different spec
            if (a_iMaxItemsInView >= 0)
            {
                // Only a non-negative size replaces the stored one; a negative size just moves the
                // highlight.
                m_iMaxItemsInView = a_iMaxItemsInView;
                iNumberItemsInViewPrevious = m_iNumberItemsInView;
                NumberItemsInView = m_iMaxItemsInView;
                // A negative first index -k puts the view at k, unless the highlight lies before k
                // (the view then starts at the highlight) or at or past k plus the view size
                // (first = highlight - k + 1).
                if (m_iIndexFirstItemInView < 0)
                {
                    if (m_iIndexHighlightedItem < -m_iIndexFirstItemInView)
                    {
                        m_iIndexFirstItemInView = m_iIndexHighlightedItem;
                    }
                    else if (m_iIndexHighlightedItem >= -m_iIndexFirstItemInView + m_iNumberItemsInView)
                    {
                        m_iIndexFirstItemInView = (m_iIndexHighlightedItem - -m_iIndexFirstItemInView) + 1;
                    }
                    else
                    {
                        m_iIndexFirstItemInView = -m_iIndexFirstItemInView;
                    }
                }
                // When the view size has changed, the window is moved down to show the highlight
                // and then back so it ends at the last item; 20 items, view 5, highlight 12 and
                // first 0 give first 8.
                if (m_iNumberItemsInView > 0 && iNumberItemsInViewPrevious != m_iNumberItemsInView)
                {
                    if (m_iIndexHighlightedItem >= 0 && m_iIndexHighlightedItem >= m_iIndexFirstItemInView + m_iNumberItemsInView)
                    {
                        m_iIndexFirstItemInView = m_iIndexHighlightedItem - m_iNumberItemsInView + 1;
                    }
                    if (m_iNumberItems < m_iIndexFirstItemInView + m_iNumberItemsInView)
                    {
                        m_iIndexFirstItemInView = m_iNumberItems - m_iNumberItemsInView;
                    }
                    blNewView = true;
                }
            }

            // determine the next highlighted item
            if (m_iNumberItems <= 0)
            {
                iHighlightedItem = 0;
            }
            else
            {
                // Wraps around both ends; with 10 items, 8 + 3 gives 1 and 1 - 3 gives 8.
                iHighlightedItem = 0;
                if (m_iIndexHighlightedItem >= 0)
                {   // if no item is highlighted, return item zero
                    iHighlightedItem = m_iIndexHighlightedItem + a_iPositions;
                    while (iHighlightedItem < 0)
                    {
                        iHighlightedItem += m_iNumberItems;
                    }
                    while (iHighlightedItem >= m_iNumberItems)
                    {
                        iHighlightedItem -= m_iNumberItems;
                    }
                }
            }

            // return now if the item highlighted has not changed
            if (iHighlightedItem == m_iIndexHighlightedItem)
            {
                // With one item, or a move by a multiple of the count, the highlight does not
                // change and only a size change is reported.
                return blNewView;
            }

            // highlight the next item and scroll the view if necessary
            m_iIndexHighlightedItem = iHighlightedItem;
            // Moving up shifts the window by the same count, stopping at 0.
            if (a_iPositions < 0)
            {   // scroll up
                m_iIndexFirstItemInView += a_iPositions;

                // check for scrolling above the first item, and set to only display
                // the highlighted item (standard windowing scrolling)
                if (m_iIndexFirstItemInView < 0)
                {
                    m_iIndexFirstItemInView = 0;
                }
                return true;
            }

            // scroll down:  check for scrolling below the list range
            if (m_iNumberItemsInView >= 0 && iHighlightedItem + m_iNumberItemsInView > m_iNumberItems)
            {
                // Only the local copy is pulled back to the last start at which a full view fits;
                // the stored highlight keeps the wrapped index, and the local value serves below
                // as the fallback first index.
                iHighlightedItem = m_iNumberItems - m_iNumberItemsInView;
            }

            // scroll the view if the new view is focused on the highlighted item
            if (a_iMaxItemsInView < 0)
            {
                // Without a new size, the window moves by the same count; past the end it is set
                // to end at the last item, and below 0 it takes the adjusted highlight.
                m_iIndexFirstItemInView += a_iPositions;

                // check that the first item in view has not moved off the list, otherwise
                // put the highlighted item at the 'top' of the view (standard windowing)
                if (m_iIndexFirstItemInView >= m_iNumberItems || m_iIndexFirstItemInView + m_iNumberItemsInView > m_iNumberItems)
                {
                    m_iIndexFirstItemInView = m_iNumberItems - m_iNumberItemsInView;
                }
                else if (m_iIndexFirstItemInView < 0)
                {
                    m_iIndexFirstItemInView = iHighlightedItem;
                }
                return true;
            }
            // When a new size was given, the window stays where the size handling above put it.
            return blNewView;
        }
        /// <summary>
        /// The number of items that are visible in a view.
        /// </summary>
        protected int NumberItemsInView
        {
            get
            {
                return m_iNumberItemsInView;
            }
            private set
            {
                // Clamped to 0..NumberItems, so the view never exceeds the list.
                if (value < 0)
                {
                    value = 0;
                }
                m_iNumberItemsInView = value;
                if (m_iNumberItems < m_iNumberItemsInView)
                {
                    m_iNumberItemsInView = m_iNumberItems;
                }
            }
        }
        /// <summary>
        /// The number of items in the scroll list.
        /// </summary>
        protected int NumberItems
        {
            get
            {
                return m_iNumberItems;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                m_iNumberItems = value;
                // Re-derives the view size from the stored maximum, so a -1 maximum gives a view
                // of 0 until Scroll sets one.
                NumberItemsInView = m_iMaxItemsInView;
            }
        }
        /// <summary>
        /// The maximum number of items possible in a view.
        /// </summary>
        protected int MaxItemsInView
        {
            get
            {
                return m_iMaxItemsInView;
            }
        }
        /// <summary>
        /// The index of the scroll item that appears first (the highest on the screen) in the view.
        /// </summary>
        protected int IndexFirstItemInView
        {
            get
            {
                return m_iIndexFirstItemInView;
            }
            set
            {
                // Negative values are clamped to 0, so the negative encoding that Scroll reads
                // cannot be set through this property.
                if (value < 0)
                {
                    value = 0;
                }
                m_iIndexFirstItemInView = value;
            }
        }
        /// <summary>
        /// The index of the scroll item that is highlighted.
        /// </summary>
        protected int IndexHighlightedItem
        {
            get
            {
                return m_iIndexHighlightedItem;
            }
            set
            {
                // Clamped to 0, so the nothing-highlighted value -1 is only reachable through
                // Clear or the initial value.
                if (value < 0)
                {
                    value = 0;
                }
                m_iIndexHighlightedItem = value;
            }
        }
        /// <summary>
        /// The index of the scrolled item that is highlighted relative to the first item in view.
        /// </summary>
        protected int IndexViewedHighlight
        {
            get
            {
                // Highlight 12 with first 8, for example, gives 4.
                return m_iIndexHighlightedItem - m_iIndexFirstItemInView;
            }
            set
            {
                // The set applies only to a position within the view; otherwise it is ignored.
                if (value < m_iNumberItemsInView)
                {
                    m_iIndexHighlightedItem = m_iIndexFirstItemInView + value;
                }
            }
        }

        public ScrollManager()
        {
        }
    }
}
