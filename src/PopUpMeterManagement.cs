/*
 * Shows the scanner's five wear meters as a list of reset rows, plus a link to the
 * reminder-interval settings, and resets a meter only after the operator confirms. CreateButtons
 * builds m_groups from MaintenanceMeterData, and Load or SetMeterData hands it to a fresh
 * ItemScroll. OnClickItem opens either the reminder pop-up or a yes/no prompt, and keeps the
 * chosen meter in m_resetMeter. Both pop-ups send their button events to OnClickButton. On Yes it
 * tells the scanner to reset, zeroes the local meter, redraws the rows and refreshes the count
 * area's exceeded flag. A MeterThresholdChange event makes it re-read every meter and recolour the
 * rows that are over their limit.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Microsoft.Win32;
namespace EvteTo {
    public class PopUpMeterManagement : GardeRia
    {
        /// <summary>
        /// These values are stored in each row's ScanSetting. When rows are refreshed, the meter
        /// values are cast straight to MaintenanceMeterData.MaintenanceMeter, so their order must
        /// line up with that enum.
        /// </summary>
        private enum ButtonID {
            FeedTiresId,
            FeedModuleId,
            SeparatorPadId,
            SeparatorTiresId,
            SeparatorModuleId,
            MaintenanceRemindersId,
            NumberOfMeters
        }

        /// <summary>
        /// The same meters numbered from 1, because CreateButtons puts the reminder link at index 0
        /// of m_groups.Entries. Each value is both the row index of its meter (FeedTires is row 1,
        /// SeparatorModule row 5) and the number sent in the ResetPerformanceMeter message.
        /// </summary>
        private enum ResetId {
            FeedTiresId = 1,
            FeedModuleId,
            SeparatorPadId,
            SeparatorTiresId,
            SeparatorModuleId,
            MaintenanceRemindersId
        }

        public event ButtonEventArgs.ButtonEventHandler ClickEvent;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The current reset prompt, replaced each time a meter row is clicked.
        /// </summary>
        private PopUpYesNo m_popupyesno;
        /// <summary>
        /// The current reminder-interval pop-up, replaced each time the link row is clicked.
        /// </summary>
        private PopUpMaintenanceMeterReminder  m_popupmaintenanceintervals;
        /// <summary>
        /// ButtonID of the meter awaiting confirmation. OnClickItem writes it before the prompt
        /// opens, and OnClickButton reads it when Yes arrives.
        /// </summary>
        private int m_resetMeter;
        public PopUpMeterManagement(Control a_controlParent, int a_iOffset)
        {
            SetTitle(ResourceString.LoadStr("METER_MANAGEMENT"));
        }
        /// <summary>
        /// Rebuilds the list from the current meter values with the same steps as Load, but does
        /// nothing while m_groups is null. The old ItemScroll is unhooked from OnClickItem and
        /// disposed first, so a click is not handled twice.
        /// </summary>
        public void SetMeterData(byte[] a_meterdata)
        {
            if (m_groups != null) {
                if (m_itemscroll != null) {
                    m_itemscroll.Click -= OnClickItem;
                    m_itemscroll.Dispose();
                    m_itemscroll = null;
                }
                m_itemscroll = new ItemScroll(this, 0, 43, 3, ItemScroll.ItemStyle.Reset, false);
                m_itemscroll.Click += OnClickItem;
                CreateButtons();
                m_groups.ItemStyle = ItemScroll.ItemStyle.Reset;
                m_itemscroll.SetItems(m_groups);
            }
        }
        private void PopUpMeterManagement_Load(object sender, EventArgs e)
        {
            // Sets up the base form with the diagnostics button area first, then creates the
            // scroll list and fills it from CreateButtons.
            GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);
            m_itemscroll = new ItemScroll(this, 0, 43, 3, ItemScroll.ItemStyle.Reset, false);
            m_itemscroll.Click += OnClickItem;
            CreateButtons();
            m_groups.ItemStyle = ItemScroll.ItemStyle.Reset;
            m_itemscroll.SetItems(m_groups);
        }
        private void PopUpMeterManagement_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GardeRia_Closing(sender, e);
        }
        private void Cleanup()
        {
            // Closes whichever pop-ups are still referenced. Dispose calls this only on its
            // disposing path, never from the finalizer.
            if (m_popupmaintenanceintervals != null) {
                m_popupmaintenanceintervals.ClickEvent -= OnClickButton;
                m_popupmaintenanceintervals.Close();
                m_popupmaintenanceintervals = null;
            }
            if (m_popupyesno != null) {
                m_popupyesno.ClickEvent -= OnClickButton;
                m_popupyesno.Close();
                m_popupyesno = null;
            }
        }
        ~PopUpMeterManagement()
        {
            Dispose(false);
        }
        protected override void OnClickButton(Object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
            // Yes, No and MeterThresholdChange keep this form open. Any other button is passed on
            // to ClickEvent subscribers, and then the form hides.
            bool   fDismissParentForm = true;
            Items  item               = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            if (a_buttoneventargs.Button == Utils.Button.Yes)  { // confirm reset message
                fDismissParentForm = false;
                // m_resetMeter holds a ButtonID, while the rows and messages use the ResetId
                // number, which is one higher. For example, SeparatorPadId is 2 in ButtonID, so
                // the message carries 3 and Entries[3] is updated.
                switch ((int)m_resetMeter) {
                case (int)ButtonID.FeedTiresId: 
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.FeedTiresId));
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.FeedTires);
                    item       = m_groups.Entries[(int)ResetId.FeedTiresId] as Items;
                    item.Actual= MeterActual(MaintenanceMeterData.MaintenanceMeter.FeedTires);
                    // The row goes back to the plain Reset style without comparing the new value
                    // against the threshold.
                    item.Style = Items.ItemStyle.Reset;
                    break;
                    // Choosing the feed module resets two meters, the feed tires first and then
                    // the module, which matches the two part names listed in the confirmation
                    // prompt. The UI thread pauses 100 ms between the two reset messages.
                    case (int)ButtonID.FeedModuleId:
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.FeedTiresId));
                    Thread.Sleep(100);
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.FeedTires);
                    item        = m_groups.Entries[(int)ResetId.FeedTiresId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.FeedTires);
                    item.Style  = Items.ItemStyle.Reset;
                    
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.FeedModuleId));
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.FeedModule);
                    item        = m_groups.Entries[(int)ResetId.FeedModuleId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.FeedModule);
                    item.Style  = Items.ItemStyle.Reset;
                    break;
                
                case (int)ButtonID.SeparatorPadId:
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.SeparatorPadId));
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.SeparatorPad);
                    item      = m_groups.Entries[(int)ResetId.SeparatorPadId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorPad);
                    item.Style  = Items.ItemStyle.Reset;
                    break;
                
                case (int)ButtonID.SeparatorTiresId:
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.SeparatorTiresId));
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.SeparatorTires);
                    item      = m_groups.Entries[(int)ResetId.SeparatorTiresId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorTires);
                    item.Style  = Items.ItemStyle.Reset;
                    break;

                // Like the feed module case, this resets the separator tires and then the
                // separator module, with a 100 ms pause between the two messages.
                case (int)ButtonID.SeparatorModuleId:
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.SeparatorTiresId));
                    Thread.Sleep(100);
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.SeparatorTires);
                    item      = m_groups.Entries[(int)ResetId.SeparatorTiresId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorTires);
                    item.Style  = Items.ItemStyle.Reset;
                    
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.ResetPerformanceMeter, OCPClient.IPB, (int)ResetId.SeparatorModuleId));
                    ResetMeter(MaintenanceMeterData.MaintenanceMeter.SeparatorModule);
                    item      = m_groups.Entries[(int)ResetId.SeparatorModuleId] as Items;
                    item.Actual = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorModule);
                    item.Style  = Items.ItemStyle.Reset;
                    break;
                }
                // Reloads the scroll list so the new values and styles show. It then recomputes
                // whether any meter is still over its limit and passes that to the count area
                // indicator.
                m_itemscroll.SetItems(m_groups);
                CountArea.SetMaintenanceIntervalExceeded(MaintenanceMeterData.MeterThresholdExceeded());
            }
            else if (a_buttoneventargs.Button == Utils.Button.No) { // dismiss confirm reset message
                fDismissParentForm = false;
            }
            else if (a_buttoneventargs.Button == Utils.Button.MeterThresholdChange) { // refresh meter values
                fDismissParentForm = false;
                // Recomputes every meter row and skips the reminder link. A value strictly above
                // its threshold is drawn as ResetError: 1001 against a limit of 1000 is flagged,
                // while 1000 against 1000 stays Reset.
                foreach (Items menuItem in m_groups.Entries) {
                    if (menuItem.ScanSetting != (int)ButtonID.MaintenanceRemindersId) {
                        // ScanSetting holds the row's ButtonID, and here it is cast directly to
                        // MaintenanceMeter.
                        menuItem.Actual = MeterActual((MaintenanceMeterData.MaintenanceMeter)menuItem.ScanSetting);
                        if (MaintenanceMeterData.GetMeterValue((MaintenanceMeterData.MaintenanceMeter)menuItem.ScanSetting) > MaintenanceMeterData.GetMeterThreshold((MaintenanceMeterData.MaintenanceMeter)menuItem.ScanSetting)) {
                            menuItem.Style  = Items.ItemStyle.ResetError;
                        }
                        else {
                            menuItem.Style  = Items.ItemStyle.Reset;
                        }
                    }
                }
                m_itemscroll.SetItems(m_groups);
            }
            else if (this.ClickEvent != null) {
                this.ClickEvent(this, a_buttoneventargs);
            }
            if (fDismissParentForm){
                GardeRia_Hide();
            }
        }
        /// <summary>
        /// Both overloads load every argument as a resource key. Callers pass the template key
        /// first, followed by the keys of the part names to fill in.
        /// </summary>
        private string FormatString (string a_str1, string a_str2) {
            return string.Format(ResourceString.LoadStr(a_str1), ResourceString.LoadStr(a_str2));
        }
        private string FormatString(string a_str1, string a_str2, string a_str3) {
            return string.Format(ResourceString.LoadStr(a_str1), ResourceString.LoadStr(a_str2), ResourceString.LoadStr(a_str3));
        }
        protected override void OnClickItem(Object a_objectSender, EventArgs a_eventargs)
        {
            Items  item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
            TopMostForm = false;
            // Earlier pop-ups are only unhooked from OnClickButton and dereferenced here, not
            // closed, so only the newest one reports back to this form.
            if (m_popupyesno != null) {
                m_popupyesno.ClickEvent -= OnClickButton;
                m_popupyesno = null;
            }
            if (m_popupmaintenanceintervals != null) {
                m_popupmaintenanceintervals.ClickEvent -= OnClickButton;
                m_popupmaintenanceintervals = null;
            }
            // The link row opens the interval settings; every other row is a meter and opens a
            // reset prompt.
            if ((int)ButtonID.MaintenanceRemindersId == item.ScanSetting) {
                m_popupmaintenanceintervals = new PopUpMaintenanceMeterReminder(null, 0);
                m_popupmaintenanceintervals.ClickEvent += OnClickButton;
                m_popupmaintenanceintervals.Show();
            }
            else {
                // Stored so that the Yes answer, which arrives later through OnClickButton, knows
                // which meter to reset.
                m_resetMeter = (int)item.ScanSetting;
                switch ((ButtonID)item.ScanSetting) {
                case ButtonID.FeedTiresId:
                    m_popupyesno = new PopUpYesNo("METER_RESET", FormatString("METER_RESET_CONFIRMATION", "METER_FEED_TIRES"));
                    break;
                case ButtonID.FeedModuleId:
                    // The module rows use the multiple-part template because confirming resets the
                    // module and its tires together.
                    m_popupyesno = new PopUpYesNo("METER_RESET", FormatString("METER_RESET_CONFIRMATION_MULTIPLE", "METER_FEED_TIRES", "METER_FEED_MODULE"));
                    break;
                case ButtonID.SeparatorPadId:
                    m_popupyesno = new PopUpYesNo("METER_RESET", FormatString("METER_RESET_CONFIRMATION", "METER_SPERATOR_PAD"));
                    break;
                case ButtonID.SeparatorTiresId:
                    m_popupyesno = new PopUpYesNo("METER_RESET", FormatString("METER_RESET_CONFIRMATION", "METER_SPERATOR_TIRES"));
                    break;
                case ButtonID.SeparatorModuleId:
                    m_popupyesno = new PopUpYesNo("METER_RESET", FormatString("METER_RESET_CONFIRMATION_MULTIPLE", "METER_SPERATOR_TIRES", "METER_SPERATOR_MODULE"));
                    break;
                }
                // m_popupyesno stays null for any ScanSetting not listed above, and then no prompt
                // is shown.
                if (m_popupyesno != null) {
                    m_popupyesno.ClickEvent += OnClickButton;
                    m_popupyesno.Show();
                }
            }
        }
        /// <summary>
        /// Formats the value over its limit; for example, a value of 1200 and a threshold of 1000
        /// give "1200 / 1000".
        /// </summary>
        private string MeterActual (MaintenanceMeterData.MaintenanceMeter a_meter) {
            return String.Format("{0} / {1}", MaintenanceMeterData.GetMeterValue(a_meter), MaintenanceMeterData.GetMeterThreshold(a_meter));
        }
        /// <summary>
        /// Only zeroes the local value in MaintenanceMeterData. The scanner is told separately by
        /// the ResetPerformanceMeter message sent just before each call.
        /// </summary>
        private void ResetMeter(MaintenanceMeterData.MaintenanceMeter a_meterToReset)
        {
            MaintenanceMeterData.SetMeterValue(a_meterToReset, 0);
        }
        private void CreateButtons()
        {
            // Disposes any earlier list first, so each call rebuilds the rows from the current
            // meter values.
            if (m_groups != null) {
                m_groups.Dispose();
                m_groups = null;
            }
            m_groups             = new Groups();
            m_groups.Type        = Groups.GroupType.PopUpBwThres;
            m_groups.Title       = ResourceString.LoadStr("METER_MANAGEMENT");
            // Order matters here: the link goes in at index 0 and the meters follow at 1 to 5.
            // ResetId relies on this when OnClickButton updates rows by index.
            m_groups.Entries     = new ArrayList();

            // create maintenance reminder intervals link
            Items item        = new Items(Items.ItemStyle.Link, (int)ButtonID.MaintenanceRemindersId, m_groups);
            item.Description  = ResourceString.LoadStr("MAINTENANCE_INTERVALS");
            m_groups.Entries.Add(item);

            // create meter entries
            item              = new Items(Items.ItemStyle.Reset, (int)ButtonID.FeedTiresId, m_groups);
            item.Description  = ResourceString.LoadStr("METER_FEED_TIRES");
            item.Actual       = MeterActual(MaintenanceMeterData.MaintenanceMeter.FeedTires);
            // A row starts as Reset and switches to ResetError only when its value is strictly
            // above its threshold; a value equal to the threshold is not flagged.
            if (MaintenanceMeterData.GetMeterValue(MaintenanceMeterData.MaintenanceMeter.FeedTires) > MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedTires)) {
                item.Style        = Items.ItemStyle.ResetError;
            }
            m_groups.Entries.Add(item);
            item               = new Items(Items.ItemStyle.Reset, (int)ButtonID.FeedModuleId, m_groups);
            item.Description   = ResourceString.LoadStr("METER_FEED_MODULE");
            item.Actual        = MeterActual(MaintenanceMeterData.MaintenanceMeter.FeedModule);
            if (MaintenanceMeterData.GetMeterValue(MaintenanceMeterData.MaintenanceMeter.FeedModule) > MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.FeedModule)) {
                item.Style    = Items.ItemStyle.ResetError;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.Reset, (int)ButtonID.SeparatorPadId, m_groups);
            item.Description   = ResourceString.LoadStr("METER_SPERATOR_PAD");
            item.Actual        = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorPad);
            if (MaintenanceMeterData.GetMeterValue(MaintenanceMeterData.MaintenanceMeter.SeparatorPad) > MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorPad)) {
                item.Style        = Items.ItemStyle.ResetError;
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.Reset, (int)ButtonID.SeparatorTiresId, m_groups);
            item.Description  = ResourceString.LoadStr("METER_SPERATOR_TIRES");
            item.Actual       = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorTires);
            if (MaintenanceMeterData.GetMeterValue(MaintenanceMeterData.MaintenanceMeter.SeparatorTires) > MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorTires)) {
                item.Style    = Items.ItemStyle.ResetError; 
            }
            m_groups.Entries.Add(item);

            item               = new Items(Items.ItemStyle.Reset, (int)ButtonID.SeparatorModuleId, m_groups);
            item.Description   = ResourceString.LoadStr("METER_SPERATOR_MODULE");
            item.Actual        = MeterActual(MaintenanceMeterData.MaintenanceMeter.SeparatorModule);
            if (MaintenanceMeterData.GetMeterValue(MaintenanceMeterData.MaintenanceMeter.SeparatorModule) > MaintenanceMeterData.GetMeterThreshold(MaintenanceMeterData.MaintenanceMeter.SeparatorModule)) {
                item.Style    = Items.ItemStyle.ResetError;
            }
            m_groups.Entries.Add(item);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Cleanup runs only when disposing is true, so the finalizer never touches the child
            // pop-ups.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                Cleanup();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.Name = "PopUpMeterManagement";
            this.Text = "PopUpMeterManagement";
            this.Load += new System.EventHandler(this.PopUpMeterManagement_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpMeterManagement_Closing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
