/*
 * Shows one row per scanner event with the tone currently assigned to it, and lets the operator
 * change that tone. The list is built in the Load handler; the constructor only sets the title.
 * Tapping a row opens a PopUpToneEvent for that event, and when it reports a new tone, OnNewTone
 * rereads the tone text from Settings for the highlighted row. Button presses are forwarded
 * through ClickEvent before the popup hides, and closing disposes any open event popup.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	/// <summary>
	/// Summary description for PopUpToneSelect.
	/// </summary>
	public class PopUpToneSelect : GardeRia
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private PopUpToneEvent m_popUpToneEvent;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					((IDisposable)components).Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpToneSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpToneSelect";
			this.Text = "PopUpToneSelect";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpToneSelect_Closing);
			this.Load += new System.EventHandler(this.PopUpToneSelect_Load);
			this.ResumeLayout(false);

		}
		#endregion
		public event ButtonEventArgs.ButtonEventHandler ClickEvent;
		private byte[] m_toneSettings = new byte[16]; // 16 bytes 
		/// <summary>
		/// Constructor initial class.
		/// </summary>
		/// <param name="a_controlParent"></param>
		/// <param name="a_iOffset"></param>
		public PopUpToneSelect(Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("TONES"));
		}
		private void PopUpToneSelect_Load(object sender, System.EventArgs e)
		{
			// GardeRia_Load runs first with the Diagnostics button style, and the item scroll is
			// built on this form afterwards.
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);			
			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, false);			
			m_itemscroll.Click += new EventHandler(OnClickItem);			

			CreateButtons();
			m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
			m_itemscroll.SetItems(m_groups);
		}

		private void PopUpToneSelect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The event popup is released before GardeRia_Closing runs.
			if (m_popUpToneEvent != null)
			{
				m_popUpToneEvent.Click -= new EventHandler(OnClickItem);
				m_popUpToneEvent.Close();
				m_popUpToneEvent.Dispose();
				m_popUpToneEvent = null;
			}		
			GardeRia_Closing(sender, e);
	
		}

        ~PopUpToneSelect()
        {
            Dispose(false);
        }

		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// The pressed button reaches listeners through ClickEvent before the popup hides.
			if (ClickEvent != null)
			{ ClickEvent(this, a_buttoneventargs); }
			GardeRia_Hide();			
		}

		protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
		{
			TopMostForm = false;
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			// ScanSetting holds the ToneEvent value stored by CreateButtons; the cast through int
			// maps it back to the enum.
			Settings.ToneEvent toneEvent = (Settings.ToneEvent)(int)item.ScanSetting;
			// Any previous event popup is unhooked and disposed, so only one exists and OnNewTone
			// fires once per change.
			if (m_popUpToneEvent != null)
			{
				m_popUpToneEvent.ClickTone -= new System.EventHandler(this.OnNewTone);
				m_popUpToneEvent.Dispose();
				m_popUpToneEvent = null;
			}
			m_popUpToneEvent = new PopUpToneEvent(this, 0, toneEvent);
			m_popUpToneEvent.ClickTone += new System.EventHandler(this.OnNewTone);
			m_popUpToneEvent.Show();
		}

		private void OnNewTone(object a_objectSender, EventArgs a_eventargs)
		{
			// The row used is the one highlighted when the tone arrives. That is the row tapped in
			// OnClickItem as long as the highlight has not moved.
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;		
			item.Actual = Settings.GetToneStringFromEvent((Settings.ToneEvent)(int)item.ScanSetting);
			m_itemscroll.SetItems(m_groups);
		}
		private void CreateButtons()
		{			
			if (m_groups!=null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			// The list has seven rows in a fixed order. Each Actual comes from
			// Settings.GetToneStringFromEvent and each ScanSetting holds the event, so OnClickItem
			// and OnNewTone can map a row back to its event.
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = ResourceString.LoadStr("TONES");
			m_groups.Entries = new ArrayList();
			Items mi = new Items(m_groups);
			mi.Description = ResourceString.LoadStr("INITIALIZED");
			mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.Initilized);
			mi.ScanSetting = (long)Settings.ToneEvent.Initilized;
			mi.PopUp = true;
			mi.IsSelectedEnabled = false;
			m_groups.Entries.Add(mi);
			mi = new Items(m_groups);
			mi.Description = ResourceString.LoadStr("WARNING");
			mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.Warning);
			mi.ScanSetting = (long)Settings.ToneEvent.Warning;
			mi.PopUp = true;
			mi.IsSelectedEnabled = false;
			m_groups.Entries.Add(mi);
			mi = new Items(m_groups);
			mi.Description = ResourceString.LoadStr("ERROR");
			mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.Error);
			mi.ScanSetting = (long)Settings.ToneEvent.Error;
			mi.PopUp = true;
			mi.IsSelectedEnabled = false;
			m_groups.Entries.Add(mi);
			mi = new Items(m_groups);
			mi.Description = ResourceString.LoadStr("JAM");
			mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.Jam);
			mi.ScanSetting = (long)Settings.ToneEvent.Jam;
			mi.PopUp = true;
			mi.IsSelectedEnabled = false;
			m_groups.Entries.Add(mi);
			mi = new Items(m_groups);
			mi.Description = ResourceString.LoadStr("MULTIFEED");
			mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.MultiFeed);
			mi.ScanSetting = (long)Settings.ToneEvent.MultiFeed;
			mi.PopUp = true;
			mi.IsSelectedEnabled = false;
			m_groups.Entries.Add(mi);
            mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("PATCH_DETECTED");
            mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.PatchDetected) ;
            mi.ScanSetting = (long)Settings.ToneEvent.PatchDetected;
            mi.PopUp = true;
            mi.IsSelectedEnabled = false;
            m_groups.Entries.Add(mi);
            mi = new Items(m_groups);
            mi.Description = ResourceString.LoadStr("BUTTON_PRESS");
            mi.Actual = Settings.GetToneStringFromEvent(Settings.ToneEvent.ButtonPress);
            mi.ScanSetting = (long)Settings.ToneEvent.ButtonPress;
            mi.PopUp = true;
            mi.IsSelectedEnabled = false;
                m_groups.Entries.Add(mi);
		}
	}
}
