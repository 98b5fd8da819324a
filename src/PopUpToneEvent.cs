/*
 * Lets the user pick which alert sound plays for one tone event. On Load the stored tone for the
 * event is read from Settings into m_toneType, and a scrolling list is built with one entry per
 * tone type, with the current tone marked and highlighted. Tapping an entry plays that tone at
 * once and makes it the pending choice. Only the Go button writes the choice back with
 * Settings.SetToneFromEvent and raises ClickTone. Every button then hides the form, so any other
 * button closes it without saving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EvteTo
{
	public class PopUpToneEvent : GardeRia
	{
		#region Members

		byte[] m_toneSettings = new byte[16];
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The event whose tone is edited; it is fixed at construction and used for the title, the
		/// list title, the lookups and the save.
		/// </summary>
		private Settings.ToneEvent m_toneEvent;
		/// <summary>
		/// The pending choice. It starts as the stored tone on Load, changes on each item tap and
		/// is saved only when Go is pressed.
		/// </summary>
		private Settings.ToneType m_toneType;

		#endregion

		#region Constructors

        /// <summary>
        /// Raised only after a Go press has saved the tone, just before the form hides.
        /// </summary>
        public event EventHandler ClickTone;

		/// <summary>
		/// The title comes from the display string that Settings gives for the event.
		/// </summary>
		public PopUpToneEvent(Control a_controlParent, int a_iOffset, Settings.ToneEvent a_toneEvent)            
		{
			m_toneEvent = a_toneEvent;
			SetTitle(Settings.GetEventString(m_toneEvent));
		}

        #endregion

        #region Methods
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose( bool disposing )
        {
            // Component cleanup happens only on an explicit Dispose; the finalizer path skips it.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Closing and Load to this form's handlers, so the list is built when the form loads
        /// rather than in the constructor.
        /// </summary>
        protected override void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PopUpToneEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Menu = null;
            this.Name = "PopUpToneEvent";
            this.Text = "PopUpToneEvent";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpToneEvent_Closing);
            this.Load += new System.EventHandler(this.PopUpToneEvent_Load);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// The scroll control is created once and subscribed to Click once, so later calls only
		/// rebuild the groups and hand them to the existing control.
		/// </summary>
		private void InitializeList()
		{
			// Item Scroll
			if(m_itemscroll == null)
			{
				// The list starts at y = 43, below the title, and shows up to Utils.MaxItemButtons
				// rows.
				m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, EvteTo.ItemScroll.ItemStyle.Settings, true);
				m_itemscroll.Click  += new System.EventHandler(OnClickItem);
			}

			// Load Items
			CreateButtons();

			// Populate List
			m_itemscroll.SetItems(m_groups);
		}

		/// <summary>
		/// Base setup runs first. The stored tone is then read before the list is built, because
		/// both the pending choice and the highlighted entry come from it.
		/// </summary>
		private void PopUpToneEvent_Load(object sender, System.EventArgs e)
		{                        
			// Init Base
			GardeRia_Load(EvteTo.ButtonArea.ButtonAreaStyle.SettingsPopUp);

			// Seeds the pending choice with the stored tone, so pressing Go without tapping
			// anything saves the same value back.
			m_toneType = Settings.GetToneFromEvent(m_toneEvent);

			// Initialize
			InitializeList();
        }

        private void PopUpToneEvent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hands closing to the base form unchanged.
            GardeRia_Closing(sender, e);
        }

        ~PopUpToneEvent()
        {
            // Calls Dispose(false), so the components are not released from the finalizer; only
            // the base cleanup runs.
            Dispose(false);
        }

        /// <summary>
        /// Saves only on Go. Every button, Go included, ends by hiding the form.
        /// </summary>
        protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
        {
	        // Save Status
	        if(a_buttoneventargs.Button == Utils.Button.Go)
	        {
				// Writes the pending tone for this event; the raise below follows the save, so
				// listeners already see the new value.
				Settings.SetToneFromEvent(m_toneEvent, m_toneType);

                // Raised only when something has subscribed.
                if (ClickTone != null)
                    ClickTone(this, new EventArgs());
            }

	        // Bye
	        GardeRia_Hide();  
        }

        /// <summary>
        /// Reads the highlighted entry rather than the sender, so it depends on the scroll control
        /// moving its highlight before it raises Click.
        /// </summary>
        protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
        {
			Items item = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
			// ScanSetting stores the tone as a long. The (int) cast and then the enum cast recover
			// the ToneType set in CreateButtons, and the tone plays at once as a preview.
			Settings.PlayTone((Settings.ToneType)(int)item.ScanSetting);
			// Only the pending choice changes here; Settings keeps the old tone until Go.
			m_toneType = (Settings.ToneType)(int)item.ScanSetting;
		}


		/// <summary>
		/// Rebuilds the list from scratch. Any previous group is disposed first, so a repeated load
		/// does not keep old entries.
		/// </summary>
		private void CreateButtons()
		{	
			if(m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			// Create Group
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.PopUpBwThres;
			m_groups.Title = Settings.GetEventString(m_toneEvent);
			// Entries keep the order in which they are added, and that order is both the display
			// order and the index that OnClickItem reads back.
			m_groups.Entries = new ArrayList();
			m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;

			// No Tone
			Items tn = new Items(m_groups);
			// Each entry has a localized label, an empty Actual value, the tone as a long in
			// ScanSetting and Enabled set so it can be tapped.
			tn.Description = ResourceString.LoadStr("TONE_NONE");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.NoTone;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.NoTone)
			{					
				// Selected marks the entry that matches the stored tone; at most one entry matches
				// because each tone type appears once.
				tn.Selected = true;
				m_groups.Highlight = 0;
			}

			// Add
			m_groups.Entries.Add(tn);

			// Block Tone
			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("BLOCK");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Block;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Block)
			{					
				tn.Selected = true;
				m_groups.Highlight = 1;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			// The following entries repeat the same pattern; the loop at the end decides the final
			// highlight.
			tn.Description = ResourceString.LoadStr("BUTTON_CLICK");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ButtonClick;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ButtonClick) 
			{
				tn.Selected = true;
				m_groups.Highlight = 1;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("BUTTON_PRESS");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ButtonPress;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ButtonPress)
			{					
				tn.Selected = true;
				m_groups.Highlight = 2;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHIMES");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Chimes;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Chimes)
			{					
				tn.Selected = true;
				m_groups.Highlight = 3;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_DOWN");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordDown;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordDown)
			{					
				tn.Selected = true;
				m_groups.Highlight = 4;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_LOW");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordLow;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordLow)
			{					
				tn.Selected = true;
				m_groups.Highlight = 5;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_SHARP");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordSharp;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordSharp)
			{					
				tn.Selected = true;
				m_groups.Highlight = 6;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_SYNTH");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordSynth;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordSynth)
			{					
				tn.Selected = true;
				m_groups.Highlight = 7;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_SYNTH_LOW");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordSynthLow;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordSynthLow)
			{					
				tn.Selected = true;
				m_groups.Highlight = 8;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CHORD_SYNTH_UP");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.ChordUp;
			tn.Enabled = true;

			// -- Selected?
            if (Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.ChordUp)
			{					
				tn.Selected = true;
				m_groups.Highlight = 9;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("CLICKS");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Clicks;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Clicks)
			{					
				tn.Selected = true;
				m_groups.Highlight = 10;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("DING");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Ding;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Ding)
			{					
				tn.Selected = true;
				m_groups.Highlight = 11;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("DING_FLAT");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.DingFlat;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.DingFlat)
			{					
				tn.Selected = true;
				m_groups.Highlight = 12;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("DING_THREE");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.DingThree;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.DingThree)
			{					
				tn.Selected = true;
				m_groups.Highlight = 13;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("ERROR");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Error;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Error)
			{					
				tn.Selected = true;
				m_groups.Highlight = 14;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("EXCLAMATION");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Exclamation;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Exclamation)
			{					
				tn.Selected = true;
				m_groups.Highlight = 15;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("NOTIFY");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.Notify;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.Notify)
			{					
				tn.Selected = true;
				m_groups.Highlight = 16;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("POP_LOW");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.PopLow;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.PopLow)
			{					
				tn.Selected = true;
				m_groups.Highlight = 17;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("POP_HIGH");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.PopHigh;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.PopHigh)
			{					
				tn.Selected = true;
				m_groups.Highlight = 18;
			}

			// Add
			m_groups.Entries.Add(tn);

			tn = new Items(m_groups);
			tn.Description = ResourceString.LoadStr("POP_UP");
			tn.Actual = "";
			tn.ScanSetting = (long) Settings.ToneType.PopUp;
			tn.Enabled = true;

			// -- Selected?
			if(Settings.GetToneFromEvent(m_toneEvent) == Settings.ToneType.PopUp)
			{					
				tn.Selected = true;
				m_groups.Highlight = 19;
			}

			// Add
			m_groups.Entries.Add(tn);

			// Recomputes Highlight from the real position of the entry whose ScanSetting equals
			// the stored tone, overriding the values set in the blocks above. For example, a
			// stored ButtonClick is the third entry added, so Highlight ends as 2. If no entry
			// matches, the loop leaves Highlight unchanged.
			int iIndex = 0;
			Settings.ToneType tt = Settings.GetToneFromEvent(m_toneEvent);

			foreach(Items item in m_groups.Entries)
			{				
				// The int tone is widened to long for the comparison with ScanSetting.
				if((int) tt == item.ScanSetting)
					m_groups.Highlight = iIndex;

				iIndex++;
			}
		}

        #endregion
	}
}
