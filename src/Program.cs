/*
 * Starts the application by running Form1 as the main window and shows the message of any
 * exception that escapes the message loop.
 */
using System;
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// Main entry point for the application
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Main application.
        /// </summary>
        [MTAThreadAttribute]
        static void Main()
        {
            try
            {
                // Application.Run blocks until Form1 closes; returning from it ends Main and the
                // process.
                Application.Run(new Form1());
            }
            catch (Exception e)
            {
                // Only the exception text is shown; after the box is dismissed Main returns and
                // the application exits.
                MessageBox.Show(e.Message);
            }
        }
    }
}
