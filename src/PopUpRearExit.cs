/*
 * Runs a popup where the operator picks the rear exit diverter position from two radio items:
 * "Closed" means the upper tray and "Open" means the lower tray. The Load handler builds the radio
 * list from Settings.RearExitDiverterPosition. Clicking an item only records the choice in
 * m_rearExitDiverter. Pressing Go commits it: if the choice differs from the stored setting, the
 * code sends a SetDiverterPosition message to the SCB, saves the setting and raises ClickEvent.
 * Every button then hides the form, so any other button drops the pending choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
    /// <summary>
    /// This class is the pop up page for selecting setting the Rear Exit Diverter position.
    /// </summary>
    public class PopUpRearExit : GardeRia
    {
        /// <summary>
        /// These values are also the ScanSetting of each radio item. Closed (0) stands for the
        /// upper tray and Open (1) for the lower tray, and both CreateButtons and OnClickItem
        /// depend on that pairing.
        /// </summary>
        private enum ButtonID
        {
            Closed,
            Open
        };

        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the form layout and hooks up the load and closing events.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpRearExit";
            this.Text = "PopUpRearExit";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpRearExit_Closing);
            this.Load += new System.EventHandler(this.PopUpRearExit_Load);
            this.ResumeLayout(false);
        }

        // notifies the listener that the diverter position has changed
        public event ButtonEventArgs.ButtonEventHandler ClickEvent;

        /// <summary>
        /// Holds the pending choice, not the applied one. InitializeList reloads it from Settings
        /// each time the form loads, and only a Go press with a different value writes it back.
        /// </summary>
        private DiverterPosition m_rearExitDiverter = DiverterPosition.DivertToUpperTray;

        /// <summary>
        /// The constructor for PopUpRearExit.
        /// </summary>
        /// <param name="a_controlParent">The parent panel to write to</param>
        /// <param name="a_iOffset">The offset of the next panel</param>
        public PopUpRearExit(Control a_controlParent, int a_iOffset)
        {
            // Sets only the localized title; layout and list building wait for the Load event.
            SetTitle(ResourceString.LoadStr("REAR_EXIT_DIVERTER"));
        }

        /// <summary>
        /// The destructor for PopUpRearExit.
        /// </summary>
        ~PopUpRearExit()
        {
        }

        /// <summary>
        /// This function handles all the main button events.
        /// </summary>
        /// <param name="a_objectSender">The UI that sent the event</param>
        /// <param name="a_buttoneventargs">The button event argument</param>
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The check against Settings avoids sending a message when the operator confirms the
            // position that is already set. Go with no change, or any other button, falls through
            // and just hides the form.
            if (((a_buttoneventargs.Button == Utils.Button.Go) && (m_rearExitDiverter != Settings.RearExitDiverterPosition)))
            {
                // Sends the pending position, cast to its integer value, to the SCB client.
                InternalMsg l_msg = new InternalMsg(ScannerMessage.SetDiverterPosition, OCPClient.SCB, 1, (int)m_rearExitDiverter);
                MessageMgr.SendMessage(l_msg);
                SystemManager.Trace("Setting Rear Exit Diverter Position to " + m_rearExitDiverter);
                // Settings is updated right after the message is sent. The next popup then
                // preselects this position, and the next Go press compares against it.
                Settings.RearExitDiverterPosition = m_rearExitDiverter;

                if (ClickEvent != null)
                {
                    // Listeners get only the RearExitDiverterPosition button id, not the position
                    // itself. To learn the new value they read Settings, which has already been
                    // updated above.
                    ClickEvent(this, new ButtonEventArgs(Utils.Button.RearExitDiverterPosition));
                }
            }
            
            // Runs for every button press, whether or not a message was sent.
            GardeRia_Hide();
        }

        /// <summary>
        /// This function handles all the item click events.
        /// </summary>
        /// <param name="a_objectSender">The UI that sent the event</param>
        /// <param name="a_eventargs">The event argument</param>
        protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            // Maps the highlighted row straight to an entry in m_groups. This works because
            // SetItems was given this same m_groups, so row index and entry index match.
            Items l_item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            // 1L is ButtonID.Open, so Open picks the lower tray and any other item picks the upper
            // tray.
            if (1L == l_item.ScanSetting)
            {
                m_rearExitDiverter = DiverterPosition.DivertToLowerTray;
            }
            else
            {
                m_rearExitDiverter = DiverterPosition.DivertToUpperTray;
            }
        }

        /// <summary>
        /// This function sets the event handler for the list and initializes the
        /// list.
        /// </summary>
        private void InitializeList()
        {
            if (m_itemscroll != null)
            {
                // Unhooks the click handler before disposing the old scroll, so a repeated load
                // does not leave the handler attached to the old control.
                m_itemscroll.Click -= new EventHandler(OnClickItem);
                m_itemscroll.Dispose();
            }
            // The scroll is placed 43 pixels below the top of the form and shows up to
            // Utils.MaxItemButtons rows.
            m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
            m_itemscroll.Click += new EventHandler(OnClickItem);

            // Drops any selection from an earlier visit that was never confirmed with Go.
            m_rearExitDiverter = Settings.RearExitDiverterPosition;

            // The groups must exist before SetItems, which reads them to draw the rows.
            CreateButtons();
            m_itemscroll.SetItems(m_groups);
        }

        /// <summary>
        /// This function handles the load event for the PopUpRearExit page setting
        /// up needed callbacks.
        /// </summary>
        /// <param name="sender">The sender of the load event</param>
        /// <param name="e">The Event argument</param>
        private void PopUpRearExit_Load(object sender, EventArgs e)
        {
            // The base form load with the settings-popup button area runs first; the list is built
            // after it.
            GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
            InitializeList();
        }

        /// <summary>
        /// This function handles the Closing event, setting the closing variable to true
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">A CancelEventArgs that contains the event data.</param>
        private void PopUpRearExit_Closing(object sender, CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }

        /// <summary>
        /// Create the item list.
        /// </summary>
        private void CreateButtons()
        {
            // make sure the group is not already allocated
            if (m_groups != null)
            {
                // The list is rebuilt from scratch each load, so the old groups object is released
                // first.
                m_groups.Dispose();
                m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
            m_groups.Entries = new System.Collections.ArrayList();
            
            Items l_item = new Items(Items.ItemStyle.RadioButton, (long)ButtonID.Closed, m_groups);
            l_item.Description = ResourceString.LoadStr("CLOSED");
            // At most one radio item starts selected and highlighted, matching the stored
            // position. If the setting is neither tray value, no item is preselected and Highlight
            // keeps its default.
            if (Settings.RearExitDiverterPosition == DiverterPosition.DivertToUpperTray)
            {
                l_item.Selected = true;
                m_groups.Highlight = (int)ButtonID.Closed;
            }
            m_groups.Entries.Add(l_item);

            l_item = new Items(Items.ItemStyle.RadioButton, (long)ButtonID.Open, m_groups);
            l_item.Description = ResourceString.LoadStr("OPEN");
            if (Settings.RearExitDiverterPosition == DiverterPosition.DivertToLowerTray)
            {
                l_item.Selected = true;
                m_groups.Highlight = (int)ButtonID.Open;
            }
            m_groups.Entries.Add(l_item);
            
        }
    }
} 
