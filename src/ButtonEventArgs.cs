/*
 * Event data carrying which Utils.Button was pressed, passed to ClickEvent handlers of the
 * pop-ups.
 */
using System;

namespace EvteTo
{
    /// <summary>
    /// EventsArgs for custom event
    /// </summary>
    public class ButtonEventArgs : System.EventArgs
    {
		/// <summary>
		/// Handler definition for the event
		/// </summary>
		public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

        /// <summary>
        /// Set once by the constructor and exposed read-only through Button.
        /// </summary>
        private Utils.Button m_button;				// store button to return

        public ButtonEventArgs(Utils.Button a_button)
        {
			m_button = a_button;
        }

		/// <summary>
		/// button we are returning
		/// </summary>
		public Utils.Button Button
		{
			get {
				return m_button;
			}
		}
    }
}
