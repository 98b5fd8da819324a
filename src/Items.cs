/*
 * One row of a Groups list: the description and actual (value) texts that ItemScroll draws, the
 * setting or ButtonID the row stands for, its selection state and how ItemScroll marks it. The
 * styled constructor fills ScanSetting, Enabled, PopUp and IsSelectedEnabled from the style;
 * rows built with the plain constructor get them set by hand (their check marker shows unless
 * IsSelectedEnabled is turned off). Copy gives an independent row.
 */
using System;
using System.Drawing;

namespace EvteTo
{
	public class Items
	{
		public enum ItemStyle
		{
			RadioButton,
			CheckBox,
			Link,
			Action,
			ModifyAlteration,
			Reset,
			ResetError,
		}

		public enum Status
		{
			None,
			CustomEmail,
		}

		string m_strDescription = null;
		string m_strActual = null;
		long m_lScanSetting = 0;
		bool m_blSelected = false;
		bool m_blEnabled = false;
		bool m_blSelectedEnabled = true;
		bool m_blPopUp = false;
		ItemStyle m_itemstyle = ItemStyle.Action;
		Status m_status = Status.None;
		Groups m_groups = null;
		Font m_font = null;
		Font m_fontDescription = null;
		Font m_fontActual = null;

		public Items(Groups a_groups)
		{
			m_groups = a_groups;
		}

		/// <summary>
		/// A link row opens a pop-up; radio and check rows show their selection marker; action
		/// and reset rows only raise the click.
		/// </summary>
		public Items(ItemStyle a_itemstyle, long a_lScanSetting, Groups a_groups)
		{
			m_groups = a_groups;
			m_itemstyle = a_itemstyle;
			m_lScanSetting = a_lScanSetting;
			m_blEnabled = true;
			m_blPopUp = (ItemStyle.Link == a_itemstyle);
			m_blSelectedEnabled = (ItemStyle.RadioButton == a_itemstyle || ItemStyle.CheckBox == a_itemstyle);
		}

		/// <summary>
		/// Returns null for a null source; the copy keeps the source's group, which Groups.Copy
		/// re-points.
		/// </summary>
		public static Items Copy(Items a_items)
		{
			if (null == a_items)
				return null;
			return (Items)a_items.MemberwiseClone();
		}

		public string Description {
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public string Actual {
			get { return m_strActual; }
			set { m_strActual = value; }
		}

		public long ScanSetting {
			get { return m_lScanSetting; }
			set { m_lScanSetting = value; }
		}

		public bool Selected {
			get { return m_blSelected; }
			set { m_blSelected = value; }
		}

		public bool Enabled {
			get { return m_blEnabled; }
			set { m_blEnabled = value; }
		}

		public bool IsSelectedEnabled {
			get { return m_blSelectedEnabled; }
			set { m_blSelectedEnabled = value; }
		}

		public bool PopUp {
			get { return m_blPopUp; }
			set { m_blPopUp = value; }
		}

		public ItemStyle Style {
			get { return m_itemstyle; }
			set { m_itemstyle = value; }
		}

		public Status ProcessingStatus {
			get { return m_status; }
			set { m_status = value; }
		}

		public Groups Group {
			get { return m_groups; }
			set { m_groups = value; }
		}

		public Font Font {
			get { return m_font; }
			set { m_font = value; }
		}

		public Font DescriptionFont {
			get { return m_fontDescription; }
			set { m_fontDescription = value; }
		}

		public Font ActualFont {
			get { return m_fontActual; }
			set { m_fontActual = value; }
		}
	}
}
