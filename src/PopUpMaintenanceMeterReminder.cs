/*
 * Lets the operator set the reminder interval for five maintenance meters. Load builds a list
 * showing each meter's current threshold. Clicking a row opens a PopUpNumericSpin bounded for that
 * meter, and its OK or Cancel comes back through OnClickButton, which it shares with the form's
 * own buttons. OK stores the new threshold, refreshes the row and the count area indicator, and
 * marks the form changed. Any other button hides the form and, if a threshold changed, raises
 * ClickEvent with MeterThresholdChange.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;


namespace EvteTo
{
	/// <summary>
	/// Summary description for PopUpMaintenanceMeterReminder.
	/// </summary>
    public class PopUpMaintenanceMeterReminder : GardeRia
    {
        private ButtonEventArgs.ButtonEventHandler m_buttonHandler;
        private Control                            m_controlParent = null;
        /// <summary>
        /// At most one spin pop-up exists at a time; it is unhooked and closed before another opens
        /// and when this form closes.
        /// </summary>
        private PopUpNumericSpin m_popupNumericSpin = null;
        /// <summary>
        /// Becomes true on the first accepted value and stays true for the life of the form.
        /// </summary>
        bool     m_blThresholdChanged = false;
        private System.ComponentModel.IContainer components;

        public event ButtonEventArgs.ButtonEventHandler ClickEvent
        {
            add
            {
                m_buttonHandler += value;
            }
            remove
            {
                m_buttonHandler -= value;
            }
        }


        #region Constructor and Device needed events

        // Constructor/Destructor
        public PopUpMaintenanceMeterReminder(Control a_controlParent, int a_iOffset)
        {
            this.SetTitle(ResourceString.LoadStr("MAINTENANCE_INTERVALS"));

            m_controlParent = a_controlParent;
        }
       
        private void PopUpMaintenanceMeterReminder_Load(object sender, System.EventArgs e)
        {
            // The form's own buttons use the Diagnostics button-area style.
            base.GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);

            m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Reset, false);
            m_itemscroll.Click += new EventHandler(this.OnClickItem);
            CreateButtons();

            // Set after CreateButtons, because CreateButtons replaces m_groups with a new
            // instance.
            m_groups.ItemStyle = ItemScroll.ItemStyle.Reset;

            m_itemscroll.SetItems(m_groups);
        }

        private void PopUpMaintenanceMeterReminder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An open spin pop-up is unhooked and closed, so its buttons can no longer reach
            // OnClickButton once this form closes.
            if (null != m_popupNumericSpin)
            {
                m_popupNumericSpin.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
                m_popupNumericSpin.Close();
                m_popupNumericSpin = null;
            }

            base.GardeRia_Closing(sender, e);
        }


        ~PopUpMaintenanceMeterReminder()
        {
            Dispose(false);
        }
        #endregion

        #region Methods

        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // The value goes to the highlighted row, which is the row that opened the spin pop-up.
            Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;

            if (a_buttoneventargs.Button == Utils.Button.NumericSpinOK)
            {
                // For example, OK with 20000 on the feed tires row sets that meter's threshold to
                // 20000 and shows "20000" in the row. The list and the count area indicator are
                // refreshed at once, before the form closes.
                MaintenanceMeterData.SetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting, m_popupNumericSpin.Value);
                item.Actual = m_popupNumericSpin.Value.ToString();
                m_itemscroll.SetItems(m_groups);

                CountArea.SetMaintenanceIntervalExceeded( MaintenanceMeterData.MeterThresholdExceeded() );
                m_blThresholdChanged = true;

                return;
            }
            else if (a_buttoneventargs.Button == Utils.Button.NumericSpinCancel)
            {
                // Cancel leaves the threshold and the form as they were.
                return;
            }
            else
            {
		        // The owner is told only if at least one value was accepted; closing without
		        // changes raises nothing.
		        if ( m_blThresholdChanged )            
		        {
			        if (m_buttonHandler != null)
			        {
				        m_buttonHandler( this, new ButtonEventArgs(Utils.Button.MeterThresholdChange));
			        }
                }
            }
            // Reached only for the form's own buttons, since both spin results return above.
            GardeRia_Hide();
        }

        protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
        {
            TopMostForm = false;
            Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;

            // A spin pop-up left from an earlier row is unhooked and closed before a new one is
            // made.
            if (null != m_popupNumericSpin)
            {
                m_popupNumericSpin.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
                m_popupNumericSpin.Close();
                m_popupNumericSpin = null;
            }

            // Each meter has its own bounds: feed tires 5000 to 1000000, feed and separator
            // modules 10000 to 4000000, separator pad and tires 5000 to 500000. The third
            // constructor argument equals the lower bound in every case.
            switch ((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting)
            {
                case MaintenanceMeterData.MaintenanceMeter.FeedTires:
                {
                    m_popupNumericSpin = new PopUpNumericSpin(item.Description, MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting), 5000);
                    m_popupNumericSpin.SetRange(5000, 1000000);
                    break;
                }
                case MaintenanceMeterData.MaintenanceMeter.FeedModule:
                {
                    m_popupNumericSpin = new PopUpNumericSpin(item.Description, MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting), 10000);
                    m_popupNumericSpin.SetRange(10000, 4000000);
                    break;
                }
                case MaintenanceMeterData.MaintenanceMeter.SeparatorPad:
                {
                    m_popupNumericSpin = new PopUpNumericSpin(item.Description, MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting), 5000);
                    m_popupNumericSpin.SetRange(5000, 500000);
                    break;
                }
                case MaintenanceMeterData.MaintenanceMeter.SeparatorTires:
                {
                    m_popupNumericSpin = new PopUpNumericSpin(item.Description, MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting), 5000);
                    m_popupNumericSpin.SetRange(5000, 500000);
                    break;
                }
                case MaintenanceMeterData.MaintenanceMeter.SeparatorModule:
                {
                    m_popupNumericSpin = new PopUpNumericSpin(item.Description, MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)item.ScanSetting), 10000);
                    m_popupNumericSpin.SetRange(10000, 4000000);
                    break;
                }
                default:
                    break;
            }
            m_popupNumericSpin.ClickEvent += new ButtonEventArgs.ButtonEventHandler(this.OnClickButton);
            m_popupNumericSpin.Show();
        }

        /// <summary>
        /// Each row's ScanSetting holds its MaintenanceMeter value, which OnClickItem and
        /// OnClickButton cast back; Actual shows the current threshold as text.
        /// </summary>
        private void CreateButtons()
        {
            if (m_groups != null)
            {
                m_groups.Dispose();
                m_groups = null;
            }

            m_groups = new Groups();
            m_groups.Type = Groups.GroupType.PopUpBwThres;
            m_groups.Title = ResourceString.LoadStr("MAINTENANCE_INTERVALS");
            m_groups.Entries = new System.Collections.ArrayList();

            Items item;
            item = new Items(Items.ItemStyle.ModifyAlteration, (long)MaintenanceMeterData.MaintenanceMeter.FeedTires, m_groups);
            item.Description = ResourceString.LoadStr("METER_FEED_TIRES");
            item.Actual = Convert.ToString(MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires));
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.ModifyAlteration, (long)MaintenanceMeterData.MaintenanceMeter.FeedModule, m_groups);
            item.Description = ResourceString.LoadStr("METER_FEED_MODULE");
            item.Actual = Convert.ToString(MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedModule));
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.ModifyAlteration, (long)MaintenanceMeterData.MaintenanceMeter.SeparatorPad, m_groups);
            item.Description = ResourceString.LoadStr("METER_SPERATOR_PAD");
            item.Actual = Convert.ToString(MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorPad));
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.ModifyAlteration, (long)MaintenanceMeterData.MaintenanceMeter.SeparatorTires, m_groups);
            item.Description = ResourceString.LoadStr("METER_SPERATOR_TIRES");
            item.Actual = Convert.ToString(MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorTires));
            m_groups.Entries.Add(item);

            item = new Items(Items.ItemStyle.ModifyAlteration, (long)MaintenanceMeterData.MaintenanceMeter.SeparatorModule, m_groups);
            item.Description = ResourceString.LoadStr("METER_SPERATOR_MODULE");
            item.Actual = Convert.ToString(MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorModule));
            m_groups.Entries.Add(item);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ((System.ComponentModel.IContainer)null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // PopUpMeterManagement
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpMeterManagement";
            this.Text = "PopUpMeterManagement";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpMaintenanceMeterReminder_Closing);
            this.Load += new System.EventHandler(this.PopUpMaintenanceMeterReminder_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
