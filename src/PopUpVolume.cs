/*
 * Shows six volume levels and previews each pick by writing it straight into Settings.Volume and
 * playing a chime. m_volumes holds the level to fall back on. Load builds the list through
 * InitializeList and CreateButtons, and clicking an item changes the live setting. OnClickButton
 * then either commits the new level or writes the old one back, and it raises ClickEvent only on
 * Go.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteTo;

public class PopUpVolume : GardeRia
{
	private IContainer components;

	/// <summary>
	/// Fallback level, captured in the constructor and again on Go, and restored to Settings.Volume
	/// by any other button.
	/// </summary>
	private Settings.Volumes m_volumes;

	public event ButtonEventArgs.ButtonEventHandler ClickEvent;

	public PopUpVolume(Control a_controlParent, int a_iOffset)
	{
		SetTitle(ResourceString.LoadStr("VOLUME"));
		m_volumes = Settings.Volume;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void InitializeComponent()
	{
		base.SuspendLayout();
		base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		base.AutoScroll = false;
		base.ClientSize = new System.Drawing.Size(638, 455);
		base.Menu = null;
		base.Name = "PopUpVolume";
		base.Text = "PopUpVolume";
		base.Closing += new CancelEventHandler(PopUpVolume_Closing);
		base.Load += new EventHandler(PopUpVolume_Load);
		base.ResumeLayout(performLayout: false);
	}

	/// <summary>
	/// The old scroll is unhooked from OnClickItem before disposal, so a discarded control cannot
	/// keep firing clicks into this form.
	/// </summary>
	protected void InitializeList()
	{
		if (m_itemscroll != null)
		{
			m_itemscroll.Click -= OnClickItem;
			m_itemscroll.Dispose();
		}
		m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true);
		m_itemscroll.Click += OnClickItem;
		// Must run before SetItems, because CreateButtons is what fills m_groups.
		CreateButtons();
		m_itemscroll.SetItems(m_groups);
	}

	private void PopUpVolume_Load(object sender, EventArgs e)
	{
		GardeRia_Load(ButtonArea.ButtonAreaStyle.SettingsPopUp);
		InitializeList();
	}

	private void PopUpVolume_Closing(object sender, CancelEventArgs e)
	{
		GardeRia_Closing(sender, e);
	}

	~PopUpVolume()
	{
		Dispose(disposing: false);
	}

	protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
	{
		if (a_buttoneventargs.Button == Utils.Button.Go)
		{
			// Settings.Volume already holds the last previewed level, so re-reading it makes that
			// level the new fallback.
			m_volumes = Settings.Volume;
			if (this.ClickEvent != null)
			{
				this.ClickEvent(this, new ButtonEventArgs(Utils.Button.ChangeVolume));
			}
		}
		else
		{
			// Any button other than Go acts as cancel and restores the level from before the
			// previews.
			Settings.Volume = m_volumes;
		}
		GardeRia_Hide();
	}

	protected override void OnClickItem(object a_objectSender, EventArgs a_eventargs)
	{
		// HighlightedIndex is used as a position in Entries, so it relies on CreateButtons adding
		// entries in the same order as its Highlight values.
		Items items = m_groups.Entries[m_itemscroll.HighlightedIndex] as Items;
		Settings.Volume = (Settings.Volumes)(int)items.ScanSetting;
		Settings.PlayTone(Settings.ToneType.Chimes);
	}

	/// <summary>
	/// The entry matching m_volumes is marked selected and its position is stored as Highlight; for
	/// example, NORMAL gives the third entry and Highlight 2.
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
		m_groups.Title = ResourceString.LoadStr("VOLUME");
		m_groups.Entries = new System.Collections.ArrayList();
		m_groups.ItemStyle = ItemScroll.ItemStyle.Settings;
		Items items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("OFF");
		items.Actual = "";
		items.ScanSetting = 0L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.OFF)
		{
			items.Selected = true;
			m_groups.Highlight = 0;
		}
		m_groups.Entries.Add(items);
		items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("LOW");
		items.Actual = "";
		items.ScanSetting = 858993459L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.LOW)
		{
			items.Selected = true;
			m_groups.Highlight = 1;
		}
		m_groups.Entries.Add(items);
		items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("NORMAL");
		items.Actual = "";
		items.ScanSetting = 1717986918L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.NORMAL)
		{
			items.Selected = true;
			m_groups.Highlight = 2;
		}
		m_groups.Entries.Add(items);
		items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("MEDIUM");
		items.Actual = "";
		items.ScanSetting = -1717986919L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.MEDIUM)
		{
			items.Selected = true;
			m_groups.Highlight = 3;
		}
		m_groups.Entries.Add(items);
		items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("HIGH");
		items.Actual = "";
		items.ScanSetting = -858993460L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.HIGH)
		{
			items.Selected = true;
			m_groups.Highlight = 4;
		}
		m_groups.Entries.Add(items);
		items = new Items(m_groups);
		items.Description = ResourceString.LoadStr("VERY_HIGH");
		items.Actual = "";
		items.ScanSetting = -1L;
		items.Enabled = true;
		if (m_volumes == Settings.Volumes.VERY_HIGH)
		{
			items.Selected = true;
			m_groups.Highlight = 5;
		}
		m_groups.Entries.Add(items);
	}
}
