/*
 * Shows a touch-screen list of scanner override settings, lets the operator toggle two of them in
 * place and open a sub-pop-up for the rest, and writes the override files when Cancel is pressed.
 * On load, CreateButtons builds the entry list from the current HostOverrides values and
 * InitializeList hands that list to the item scroll. OnClickItem either flips a value directly or
 * opens a sub-pop-up whose ClickEvent calls OnNewOverrideSetting. That handler re-labels the
 * highlighted entry, or every entry after a language change. The sub-pop-up references are static,
 * so all instances of this form share them, and Cleanup disposes them before another one is
 * opened.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpApplicationOverrides : GardeRia
	{
		/// <summary>
		/// Backing delegate for ClickEvent; it stays null until a subscriber is added, which is why
		/// OnClickButton checks it before raising.
		/// </summary>
		private ButtonEventArgs.ButtonEventHandler ah;
		/// <summary>
		/// Each value is stored in an entry's ScanSetting when CreateButtons builds the list, and
		/// the click handlers match on that value rather than on the entry's position, because
		/// printer and scanner checks leave some entries out. NumberOfButtons is a count, not an
		/// entry.
		/// </summary>
		private enum ButtonID
		{
			Language = 0,
			DisablePrint,
			AllowMaximumLength,
			AdfAutoStart,
			AdfHandling,
			PaperSource,
			ImageRotation,
			MisfeedDetection,
			Speed,
			MagnificationY,
			NumberOfButtons,
		};

		private System.ComponentModel.IContainer components;

		// Class members

		static private PopUpOverridePaperSource m_popupOverridePaperSource;
		/// <summary>
		/// Static, so shared by every instance of this form; OnClickItem creates these on demand,
		/// and Cleanup unsubscribes, disposes and nulls them.
		/// </summary>
		static private PopUpOverrideSpeed m_popupOverrideSpeed;
		static private PopUpOverrideMisfeedDetection m_popupOverrideMisfeedDetection;
		static private PopUpOverrideImageRotation m_popupOverrideImageRotation;
		static private PopUpOverrideAdfAutoStart m_popupOverrideAdfAutoStart;
		static private PopUpOverridADFHandling m_popupOverridADFHandling;
		static private PopUpLanguage m_popUpLanguage;
		static private PopUpOverrideMagnification m_popUpMagnification;
		/// <summary>
		/// Set once the language sub-pop-up reports back; from then on every button press in this
		/// form forwards ChangeLanguage to ClickEvent subscribers. Nothing in this form resets it.
		/// </summary>
		private bool m_blLanguageChanged;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Cleanup runs only on an explicit Dispose, so the finalizer path never touches the
			// shared static pop-ups.
			if (disposing)
			{
				Cleanup();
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
			// PopUpApplicationOverrides
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Menu = null;
			this.Name = "PopUpApplicationOverrides";
			this.Text = "PopUpApplicationOverrides";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpApplicationOverrides_Closing);
			this.Load += new System.EventHandler(this.PopUpApplicationOverrides_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Synchronized accessors lock on this instance, so concurrent add and remove calls cannot
		/// lose a delegate from ah.
		/// </summary>
		public event ButtonEventArgs.ButtonEventHandler ClickEvent
		{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				add
				{
						ah += value;
				}
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
				remove
				{
						ah -= value;
				}
		}

		/// <summary>
		/// Only sets the title; the entry list and the item scroll are built later, when Load
		/// fires.
		/// </summary>
		public PopUpApplicationOverrides(Control a_controlParent, int a_iOffset)
		{
			SetTitle(ResourceString.LoadStr("APPLICATION_OVERRIDES"));
		}

	  /// <summary>
	  /// Rebuilds the entries on every call but creates the item scroll only once and attaches
	  /// OnClickItem to it. The last constructor argument is true only when more than three entries
	  /// exist. For example, with no printer and Settings.PerfectPageScanner() false, the list is
	  /// just Language, Speed and MagnificationY, so it is false.
	  /// </summary>
	  private void InitializeList()
	  {
		CreateButtons();

		if (m_itemscroll == null)
		{
		  m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, false, m_groups.Entries.Count > 3);	// recreate item list
		  m_itemscroll.Click += new EventHandler(OnClickItem);
		}

		// Set on every call because CreateButtons always replaces m_groups with a fresh Groups
		// object.
		m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUpSel;
		m_itemscroll.SetItems(m_groups);
	  }

		private void PopUpApplicationOverrides_Load(object sender, EventArgs e)
		{
			// Base load with the Diagnostics button area runs before the list is built;
			// OnNewOverrideSetting later rebuilds the button area with the same style after a
			// language change.
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);
			InitializeList();
		}

		private void PopUpApplicationOverrides_Closing(object sender, CancelEventArgs e)
		{
			GardeRia_Closing(sender,e);
		}

    /// <summary>
    /// Passes false, so Dispose skips both the component container and Cleanup.
    /// </summary>
    ~PopUpApplicationOverrides()
    {
      Dispose(false);
    }

		/// <summary>
		/// Unsubscribes OnNewOverrideSetting, then disposes and nulls each sub-pop-up that exists.
		/// An exception stops the sequence and is discarded, so the fields after the failing one
		/// keep their references.
		/// </summary>
		private void Cleanup()
		{
			try{
				if (null != m_popupOverridePaperSource){
					m_popupOverridePaperSource.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popupOverridePaperSource.Dispose();
					m_popupOverridePaperSource = null;
				}
				if (null != m_popupOverrideAdfAutoStart){
					m_popupOverrideAdfAutoStart.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popupOverrideAdfAutoStart.Dispose();
					m_popupOverrideAdfAutoStart = null;
				}
				if (null != m_popupOverridADFHandling){
					m_popupOverridADFHandling.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popupOverridADFHandling.Dispose();
					m_popupOverridADFHandling = null;
				}
				if (null != m_popupOverrideMisfeedDetection){
					m_popupOverrideMisfeedDetection.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popupOverrideMisfeedDetection.Dispose();
					m_popupOverrideMisfeedDetection = null;
				}
				if (null != m_popupOverrideImageRotation){
					m_popupOverrideImageRotation.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popupOverrideImageRotation.Dispose();
					m_popupOverrideImageRotation = null;
				}
				// The speed pop-up is never subscribed to OnNewOverrideSetting, so here it is only
				// disposed.
				if (null != m_popupOverrideSpeed){
					m_popupOverrideSpeed.Dispose();
					m_popupOverrideSpeed = null;
				}
				if (null != m_popUpLanguage){
					m_popUpLanguage.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popUpLanguage.Dispose();
					m_popUpLanguage = null;
				}
				if (null != m_popUpMagnification){
					m_popUpMagnification.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
					m_popUpMagnification.Dispose();
					m_popUpMagnification = null;
				}
			} catch{}
		}

		/// <summary>
		/// Button clicked action
		/// </summary>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			// Runs for any button, not just Cancel, so a language change is reported to
			// subscribers before the form hides.
			if (true == m_blLanguageChanged && ah != null){
				ah(this, new ButtonEventArgs(Utils.Button.ChangeLanguage));
			}
			// Cancel is the close action: the overrides are written out through
			// HostOverrides.UpdateOverrideFiles before the form hides.
			if (Utils.Button.Cancel == a_buttoneventargs.Button){
				HostOverrides.UpdateOverrideFiles();
				GardeRia_Hide();
			}
		}

		protected override void OnClickItem(Object a_objectSender, System.EventArgs a_eventargs)
		{
			// The highlighted entry identifies what was tapped; its ScanSetting, a ButtonID value,
			// picks the branch below.
			Items anItem = (Items)m_groups.Entries[m_itemscroll.HighlightedIndex];

			// Top-most status is dropped before a sub-pop-up is shown. Cleanup then disposes any
			// sub-pop-up from an earlier tap, so each branch below normally builds a fresh one.
			this.TopMostForm = false;
			Cleanup();

			if (((int)ButtonID.Language)== anItem.ScanSetting){
				if (null == m_popUpLanguage){
					m_popUpLanguage = new PopUpLanguage(this,0);
					m_popUpLanguage.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popUpLanguage.Show();
			} else if (((int)ButtonID.DisablePrint)== anItem.ScanSetting){
				// Toggled in place, with no sub-pop-up. The label reads ON when printing is not
				// disabled, matching SetDisablePrintStrings. For example, starting from
				// PRINTING_DISABLED, the value becomes PRINTING_NOT_DISABLED and the label becomes
				// ON.
				if (HostOverrides.PRINTING_DISABLED == HostOverrides.PrintingDisabled){
					anItem.Actual = ResourceString.LoadStr("ON");
					HostOverrides.PrintingDisabled = HostOverrides.PRINTING_NOT_DISABLED;
				} else {
					anItem.Actual = ResourceString.LoadStr("OFF");
					HostOverrides.PrintingDisabled = HostOverrides.PRINTING_DISABLED;
				}
				// Refreshes the overrides-in-use indicator straight away, because this path never
				// reaches OnNewOverrideSetting.
				CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());
			}else if (((int)ButtonID.AllowMaximumLength) == anItem.ScanSetting){
				// Only 1 and uint.MaxValue are ever written here. A value of 1 becomes
				// uint.MaxValue with label ON; any other value, uint.MaxValue included, becomes 1
				// with label OFF.
				if (1 == HostOverrides.AllowMaxDocumentLength){
					anItem.Actual = ResourceString.LoadStr("ON");
					HostOverrides.AllowMaxDocumentLength = uint.MaxValue;
				} else {
					anItem.Actual = ResourceString.LoadStr("OFF");
					HostOverrides.AllowMaxDocumentLength = 1;
				}
				CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());
			}else if (((int)ButtonID.AdfAutoStart) == anItem.ScanSetting){
				if (null == m_popupOverrideAdfAutoStart) {
					m_popupOverrideAdfAutoStart = new PopUpOverrideAdfAutoStart(this, 0);
					m_popupOverrideAdfAutoStart.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popupOverrideAdfAutoStart.Show();
			}else if (((int)ButtonID.AdfHandling) == anItem.ScanSetting){
				if (null == m_popupOverridADFHandling) {
					m_popupOverridADFHandling = new PopUpOverridADFHandling(this, 0);
					m_popupOverridADFHandling.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popupOverridADFHandling.Show();
			}else if (((int)ButtonID.PaperSource) == anItem.ScanSetting){
				if (null == m_popupOverridePaperSource){
					m_popupOverridePaperSource = new PopUpOverridePaperSource(this,0);
					m_popupOverridePaperSource.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popupOverridePaperSource.Show();
			}else if (((int)ButtonID.ImageRotation) == anItem.ScanSetting){
				if (null == m_popupOverrideImageRotation){
					m_popupOverrideImageRotation = new PopUpOverrideImageRotation(this,0);
					m_popupOverrideImageRotation.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popupOverrideImageRotation.Show();
			}else if (((int)ButtonID.MisfeedDetection) == anItem.ScanSetting){
				if (null == m_popupOverrideMisfeedDetection){
					m_popupOverrideMisfeedDetection = new PopUpOverrideMisfeedDetection(this,0);
					m_popupOverrideMisfeedDetection.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popupOverrideMisfeedDetection.Show();
			}else if (((int)ButtonID.Speed) == anItem.ScanSetting){
				// The speed pop-up is shown without a ClickEvent handler, so closing it does not
				// re-label this list.
				if (null == m_popupOverrideSpeed){
					m_popupOverrideSpeed = new PopUpOverrideSpeed(this, 0);
				}
				m_popupOverrideSpeed.Show();
			}else if (((int)ButtonID.MagnificationY) == anItem.ScanSetting){
				if (null == m_popUpMagnification){
					m_popUpMagnification = new PopUpOverrideMagnification(this,0);
					m_popUpMagnification.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnNewOverrideSetting);
				}
				m_popUpMagnification.Show();
			}
	  }

		private void CreateButtons()
		{

			// if already been here, undo curvals
			if (null != m_groups){
				// Disposes the previous list so that a reload starts again from the current
				// HostOverrides values.
				m_groups.Dispose();
				m_groups = null;
			}

			// create instances of new entries
			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.None;
			m_groups.Title = ResourceString.LoadStr("APPLICATION_OVERRIDES");
			m_groups.Entries = new ArrayList();
			Items anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.Language,m_groups);
			SetLanguageStrings(anItem);
			m_groups.Entries.Add(anItem);
			// Entries are added conditionally. DisablePrint appears only with a printer, and the
			// six entries from AllowMaximumLength through MisfeedDetection appear only when
			// Settings.PerfectPageScanner() is true. Language, Speed and MagnificationY always
			// appear, so a list position does not equal its ButtonID value.
			if (Settings.PrinterInstalled == true){
				anItem = new Items(Items.ItemStyle.CheckBox,(long)ButtonID.DisablePrint,m_groups);
				SetDisablePrintStrings(anItem);
				// Checked when printing is not disabled, the same condition that makes the label
				// ON.
				anItem.Selected = (HostOverrides.PRINTING_DISABLED==HostOverrides.PrintingDisabled?false:true);
				m_groups.Entries.Add(anItem);
			}
			if (Settings.PerfectPageScanner() == true){
				anItem = new Items(Items.ItemStyle.CheckBox,(long)ButtonID.AllowMaximumLength,m_groups);
				anItem.Description = ResourceString.LoadStr("DISABLE_LENGTH_CHECK_BATCH");
				// Only uint.MaxValue counts as ON; every other value, including 1, shows OFF and
				// leaves the box unchecked.
				if (uint.MaxValue == HostOverrides.AllowMaxDocumentLength) {
					anItem.Actual = ResourceString.LoadStr("ON");
				} else {
					anItem.Actual = ResourceString.LoadStr("OFF");
				}
				anItem.Selected = (uint.MaxValue == HostOverrides.AllowMaxDocumentLength)?true:false;
				m_groups.Entries.Add(anItem);
				anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.AdfAutoStart,m_groups);
				anItem.Description = ResourceString.LoadStr("AUTO_START");
				// 0 and 1 show OFF and ON, and uint.MaxValue shows the application-setting label;
				// any other value leaves Actual unassigned here.
				switch(HostOverrides.AdfAutoStart){
					case 0:
						anItem.Actual = ResourceString.LoadStr("OFF");
						break;
					case 1:
						anItem.Actual = ResourceString.LoadStr("ON");
						break;
					case uint.MaxValue:
					  anItem.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
  				  break;
					default:
						break;
				}
				m_groups.Entries.Add(anItem);
				anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.AdfHandling,m_groups);
				SetAdfHandlingStrings(anItem);
				m_groups.Entries.Add(anItem);
				anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.PaperSource,m_groups);
				SetPaperSourceStrings(anItem);
				m_groups.Entries.Add(anItem);
				anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.ImageRotation,m_groups);
				SetRotationStrings(anItem);
				m_groups.Entries.Add(anItem);
				anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.MisfeedDetection,m_groups);
				SetMisfeedDetectionStrings(anItem);
				m_groups.Entries.Add(anItem);
			}
			// Speed gets a description but no Actual value, both here and when re-labelled.
			anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.Speed,m_groups);
			anItem.Description = ResourceString.LoadStr("SPEED");
			m_groups.Entries.Add(anItem);
			anItem = new Items(Items.ItemStyle.Link,(long)ButtonID.MagnificationY,m_groups);
			anItem.Description = ResourceString.LoadStr("Y_MAG_ADJUST");
      SetMagnificationStrings(anItem);
			m_groups.Entries.Add(anItem);
			return;
		}

		/// <summary>
		/// 1 to 3 map to LOW, MEDIUM and HIGH; every other value, uint.MaxValue included, shows the
		/// application-setting label.
		/// </summary>
		private void SetMisfeedDetectionStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("MISFEED_DETECTION");
			switch(HostOverrides.MisfeedDetection){
				case 1:
					a_item.Actual = ResourceString.LoadStr("LOW");
					break;
				case 2:
					a_item.Actual = ResourceString.LoadStr("MEDIUM");
					break;
				case 3:
					a_item.Actual = ResourceString.LoadStr("HIGH");
					break;
				default:
					a_item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
					break;
			}
		}

		private void SetRotationStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("POST_SCAN_ROTATION");
			// Codes 0 to 7 each have their own label, and any unlisted value, uint.MaxValue
			// included, falls to the application setting.
			switch(HostOverrides.ImageRotation){
				case 0:
					a_item.Actual = ResourceString.LoadStr("NONE");
					break;
				case 4:
					a_item.Actual = ResourceString.LoadStr("ROTATE_AUTOMATIC");
					break;
				case 5:
					a_item.Actual = ResourceString.LoadStr("ROTATE_AUTOMATIC_90");
					break;
				case 6:
					a_item.Actual = ResourceString.LoadStr("ROTATE_AUTOMATIC_180");
					break;
				case 7:
					a_item.Actual = ResourceString.LoadStr("ROTATE_AUTOMATIC_270");
					break;
				case 1:
					a_item.Actual = ResourceString.LoadStr("ROTATE_90");
					break;
				case 2:
					a_item.Actual = ResourceString.LoadStr("ROTATE_180");
					break;
				case 3:
					a_item.Actual = ResourceString.LoadStr("ROTATE_270");
					break;
				default:
					a_item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
					break;
			}
		}

		private void SetAdfHandlingStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("DOCUMENT_HANDLING");
			// There is no default branch, so an unlisted value such as 4 leaves Actual unchanged,
			// and a re-label keeps the previous text.
			switch(HostOverrides.AdfHandling){
				case 0:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_NORMAL");
					break;
				case 1:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_IMPROVED");
					break;
				case 2:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_BEST");
					break;
				case 3:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_FRAGILE");
					break;
				case 6:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THIN");
					break;
				case 5:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_HANDLING_THICK");
					break;
				case uint.MaxValue:
					a_item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
					break;
			}
		}

		private void SetDisablePrintStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("DISABLE_PRINTING");
			// ON whenever printing is not disabled; OFF only when the value equals
			// PRINTING_DISABLED.
			if (HostOverrides.PRINTING_DISABLED != HostOverrides.PrintingDisabled){
				a_item.Actual = ResourceString.LoadStr("ON");
			} else{
			  a_item.Actual = ResourceString.LoadStr("OFF");
			}
		}

		private void SetLanguageStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("LANGUAGE");
			// Codes 0 to 18 each map to one language label and uint.MaxValue maps to the
			// application setting; any other value leaves Actual unchanged.
			switch(HostOverrides.Language){
				case 14:
					a_item.Actual = ResourceString.LoadStr("ARABIC");
					break;
				case 0:
					a_item.Actual = ResourceString.LoadStr("ENGLISH");
					break;
				case 9:
					a_item.Actual = ResourceString.LoadStr("SIMPLIFIED_CHINESE");
					break;
				case 8:
					a_item.Actual = ResourceString.LoadStr("TRADITIONAL_CHINESE");
					break;
				case 13:
					a_item.Actual = ResourceString.LoadStr("CZECH");
					break;
				case 4:
					a_item.Actual = ResourceString.LoadStr("DUTCH");
					break;
				case 1:
					a_item.Actual = ResourceString.LoadStr("FRENCH");
					break;
				case 2:
					a_item.Actual = ResourceString.LoadStr("GERMAN");
					break;
				case 15:
					a_item.Actual = ResourceString.LoadStr("GREEK");
					break;
				case 16:
					a_item.Actual = ResourceString.LoadStr("HUNGARIAN");
					break;
				case 3:
					a_item.Actual = ResourceString.LoadStr("ITALIAN");
					break;
				case 7:
					a_item.Actual = ResourceString.LoadStr("JAPANESE");
					break;
				case 10:
					a_item.Actual = ResourceString.LoadStr("KOREAN");
					break;
				case 17:
					a_item.Actual = ResourceString.LoadStr("POLISH");
					break;
				case 5:
					a_item.Actual = ResourceString.LoadStr("BRAZIL_PORTUGUESE");
					break;
				case 18:
					a_item.Actual = ResourceString.LoadStr("ROMANIAN");
					break;
				case 11:
					a_item.Actual = ResourceString.LoadStr("RUSSIAN");
					break;
				case 6:
					a_item.Actual = ResourceString.LoadStr("SPANISH");
					break;
				case 12:
					a_item.Actual = ResourceString.LoadStr("TURKISH");
					break;
				case uint.MaxValue:
					a_item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
					break;
			}
		}

		private void SetPaperSourceStrings(Items a_item)
		{
			a_item.Description = ResourceString.LoadStr("PAPER_SOURCE");
			// Codes 0 to 4 and uint.MaxValue are labelled; any other value leaves Actual
			// unchanged.
			switch(HostOverrides.PaperSource){
				case 0:
					a_item.Actual = ResourceString.LoadStr("DOCUMENT_FEEDER");
					break;
				case 1:
					a_item.Actual = ResourceString.LoadStr("ADF_100");
					break;
				case 2:
					a_item.Actual = ResourceString.LoadStr("ADF_250");
					break;
				case 3:
					a_item.Actual = ResourceString.LoadStr("ADF_500");
					break;
				case 4:
					a_item.Actual = ResourceString.LoadStr("ADF_750");
					break;
				case uint.MaxValue:
					a_item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
					break;
			}
		}

	private void SetMagnificationStrings(Items a_item)
	{
	  // The value is a factor scaled by 10000. Both uint.MaxValue and 10000, a factor of exactly
	  // one, show OFF. Otherwise the value is divided by 10000 as a decimal and printed to three
	  // places, so 10250 gives 1.025 and 9987 gives 0.999.
	  if ((uint.MaxValue == HostOverrides.MagnificationY) || (10000 == HostOverrides.MagnificationY))
	  {
      a_item.Actual = ResourceString.LoadStr("OFF");
	  } else 
	  {
      a_item.Actual = ((Decimal)HostOverrides.MagnificationY/(Decimal)10000).ToString("0.000");
    }
	}

		/// <summary>
		/// Called through ClickEvent by a sub-pop-up. It finds the entry through the current
		/// highlight, so it relies on the highlight not moving while the sub-pop-up is open.
		/// </summary>
		private void OnNewOverrideSetting(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			Items anItem = (Items)m_groups.Entries[m_itemscroll.HighlightedIndex];

			// A language change re-labels every entry, not just the highlighted one, because every
			// description and value comes from the resource strings.
			if ((int)ButtonID.Language == anItem.ScanSetting){
				m_blLanguageChanged = true;
				m_groups.Title = ResourceString.LoadStr("APPLICATION_OVERRIDES");
				foreach (Items item in m_groups.Entries){
					if (null != m_itemscroll.Font) {
						m_itemscroll.Font.Dispose();
						m_itemscroll.Font = Utils.CreateFont(11);
					}
		
					// Mirrors the labelling in CreateButtons. Only entries that were created are
					// visited, so without a printer the DisablePrint case is never reached.
					switch(item.ScanSetting) {
						case (int)ButtonID.Language:
							SetLanguageStrings(item);
							break;
						case (int)ButtonID.DisablePrint:
							SetDisablePrintStrings(item);
							break;
						case (int)ButtonID.AllowMaximumLength:
							item.Description = ResourceString.LoadStr("DISABLE_LENGTH_CHECK_BATCH");
							if (uint.MaxValue == HostOverrides.AllowMaxDocumentLength) {
								item.Actual = ResourceString.LoadStr("ON");
							} else {
								item.Actual = ResourceString.LoadStr("OFF");
							}
							break;
						case (int)ButtonID.AdfAutoStart:
							item.Description = ResourceString.LoadStr("AUTO_START");
							switch(HostOverrides.AdfAutoStart){
								case 0:
									item.Actual = ResourceString.LoadStr("OFF");
									break;
								case 1:
									item.Actual = ResourceString.LoadStr("ON");
									break;
								case uint.MaxValue:
								  item.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
		  					  break;
								default:
									break;
							}
							break;
						case (int)ButtonID.AdfHandling:
							SetAdfHandlingStrings(item);
							break;
						case (int)ButtonID.PaperSource:
							SetPaperSourceStrings(item);
							break;
						case (int)ButtonID.ImageRotation:
							SetRotationStrings(item);
							break;
						case (int)ButtonID.MisfeedDetection:
							SetMisfeedDetectionStrings(item);
							break;
						// Speed has no Actual text, so only its description is reloaded.
						case (int)ButtonID.Speed:
							item.Description = ResourceString.LoadStr("SPEED");
							break;
						case (int)ButtonID.MagnificationY:
							item.Description = ResourceString.LoadStr("Y_MAG_ADJUST");
							SetMagnificationStrings(item);
							break;
					}
				}
			} else if ((int)ButtonID.PaperSource == anItem.ScanSetting){
				SetPaperSourceStrings(anItem);
			} else if ((int)ButtonID.ImageRotation == anItem.ScanSetting){
				SetRotationStrings(anItem);
			} else if ((int)ButtonID.MisfeedDetection == anItem.ScanSetting){
				SetMisfeedDetectionStrings(anItem);
			} else if ((int)ButtonID.AdfAutoStart == anItem.ScanSetting){
				// Same mapping as in CreateButtons; a value other than 0, 1 or uint.MaxValue keeps
				// the old label.
				switch(HostOverrides.AdfAutoStart){
					case 0:
						anItem.Actual = ResourceString.LoadStr("OFF");
						break;
					case 1:
						anItem.Actual = ResourceString.LoadStr("ON");
						break;
					case uint.MaxValue:
					  anItem.Actual = ResourceString.LoadStr("APPLICATION_SETTING");
  				  break;
					default:
						break;
				}
			} else if ((int)ButtonID.AdfHandling == anItem.ScanSetting){
				SetAdfHandlingStrings(anItem);
			} else if ((int)ButtonID.MagnificationY == anItem.ScanSetting){
				SetMagnificationStrings(anItem);
			}

			// Pushes the changed labels to the scroll and refreshes the overrides-in-use indicator
			// on every path, the language path included.
			m_itemscroll.SetItems(m_groups);
			CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());

			// This check is on the button that came back, separate from the ScanSetting check
			// above; only a ChangeLanguage press rebuilds the title and the button area.
			if (Utils.Button.ChangeLanguage == a_buttoneventargs.Button){
				SetTitle(ResourceString.LoadStr("APPLICATION_OVERRIDES"));
				CountArea.SetTitle(m_strTitleResource);
				if (m_buttonarea != null){
					// The old button area is unsubscribed before disposal, so it keeps no
					// reference to this form's handler. A new Diagnostics area is then created and
					// OnClickButton is attached to it again.
					m_buttonarea.ClickEvent -= new ButtonEventArgs.ButtonEventHandler(OnClickButton);
					m_buttonarea.Dispose();
					m_buttonarea = null;
				}
				m_buttonarea = new ButtonArea(this, ButtonArea.ButtonAreaStyle.Diagnostics,0);
				m_buttonarea.ClickEvent += new ButtonEventArgs.ButtonEventHandler(OnClickButton);
			}
		}


  }
}
