/*
 * Holds one menu group: its type, title, two graphic strings, an ArrayList of Items entries, and
 * scroll, highlight and style state, all exposed through plain get/set properties. Copy builds an
 * independent group whose entries point back at the copy. Dispose breaks each entry's link back to
 * the group before dropping the list. No property checks its value, so callers must keep
 * Highlight, FirstInView and Index consistent with Entries.
 */
using System;
using System.Collections;
using System.Drawing;

namespace EvteTo
{
	/// <summary>
	/// Class used to store group data each entry has a set of items that describe the sub menus
	/// </summary>
	public class Groups : IDisposable
	{
		public enum GroupType
		{
			None = 0,
			Email = 1,
			FlashDrive = 2,
			Network = 3,
			Printer = 4,
			ScanAs = 101,
			FileType = 102,
			ScanMode = 103,
			Resolution = 104,
			DocumentType = 105,
			AdjustmentsBw = 106,
			Copies = 107,
			PopUpBwType = 150,
			PopUpClrQual = 151,
			PopUpCompress = 152,
			PopUpBwThres = 153,
			PopUpBwCont = 154,
			Language = 201,
			Device = 202,
			IpAddress = 203,
			EmailSetup = 204,
			Time = 205,
			Date = 206,
			PopUpStaticIp = 250,
			PopUpEmailSize = 251,
			PopUpEmailSmtp = 252,
			PopUpTimeZone = 253,
			PopUpDaylight = 254,
			PopUpHour = 255,
			PopUpSepDate = 256,
			PopUpSepTime = 257,
			PopUpFmtDate = 258,
			PopUpFmtTime = 259,
			PopUpOverRides = 300,
			PopUpOverRide = 301,
		}

		GroupType m_grouptype = GroupType.None;
		string m_strTitle = null;
		string m_strGraphicForList = null;
		string m_strGraphicForScan = null;
		ArrayList m_arraylistEntries = null;
		int m_iHighlight = 0;
		int m_iFirstInView = 0;
		ItemScroll.ItemStyle m_itemstyle = ItemScroll.ItemStyle.Idle;

		/// <summary>
		/// Used by Menus to track which entry in the menu array the is
		/// </summary>
		int m_iIdx = -1;	

		/// <summary>
		/// Returns null for a null source. Otherwise it makes a new group, gives each non-null
		/// string its own instance through String.Copy, and copies the numeric and style state as
		/// is. Entries are rebuilt in a new ArrayList, so adding or removing entries on the copy
		/// leaves the source list alone, and a null source list stays null.
		/// </summary>
		public static Groups Copy(Groups a_groups) {
			if(null == a_groups)
				return null;
			Groups groups = new Groups();
			groups.m_grouptype = a_groups.m_grouptype;
			if(null != a_groups.m_strTitle) {
				groups.m_strTitle = String.Copy(a_groups.m_strTitle);
			}
			if(null != a_groups.m_strGraphicForList) {
				groups.m_strGraphicForList = String.Copy(a_groups.m_strGraphicForList);
			}
			if(null != a_groups.m_strGraphicForScan) {
				groups.m_strGraphicForScan = String.Copy(a_groups.m_strGraphicForScan);
			}
			if(null != a_groups.m_arraylistEntries) {
				groups.m_arraylistEntries = new ArrayList();
				// Null entries are kept as null slots, so the copy holds as many entries as the
				// source. With [A, null, B] it holds three, so Highlight, FirstInView and Index
				// below keep their old numbers.
				foreach(Items item in a_groups.m_arraylistEntries) {
					if(null != item) {
						Items items = Items.Copy(item);
						// Each copied item is re-pointed at the new group, so it does not refer
						// back to the source group.
						items.Group = groups;
						groups.m_arraylistEntries.Add(items);
					} else {
						groups.m_arraylistEntries.Add(null);
					}
				}
			}
			groups.m_iHighlight = a_groups.m_iHighlight;
			groups.m_iFirstInView = a_groups.m_iFirstInView;
			groups.m_itemstyle = a_groups.m_itemstyle;
			groups.m_iIdx = a_groups.m_iIdx;
			return groups;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposing path does work. It clears every entry's Group, Font and ActualFont,
		/// empties the list and sets it to null, so Entries returns null afterwards and a second
		/// call does nothing.
		/// </summary>
		protected virtual void Dispose(bool a_blDisposing) {
			if (a_blDisposing) {
				// clear out our items first
				if (null != m_arraylistEntries) {
					foreach(Items items in m_arraylistEntries) {
						if (null == items)
							continue;
						items.Group = null;
						items.Font = null;
						items.ActualFont = null;
					}
					m_arraylistEntries.Clear();
					m_arraylistEntries = null;
				}
			}
		}

		public GroupType Type {
			get {
				return m_grouptype;
			}			
			set {
				m_grouptype = value;
			}
		}

		public string Title {
			get {
				return m_strTitle;
			}			
			set {
				m_strTitle = value;
			}
		}

		public string GraphicForList {
			get {
				return m_strGraphicForList;
			}			
			set {
				m_strGraphicForList = value;
			}
		}

		public string GraphicForScan {
			get {
				return m_strGraphicForScan;
			}			
			set {
				m_strGraphicForScan = value;
			}
		}

		public ArrayList Entries {
			get {
				return m_arraylistEntries;
			}			
			set {
				m_arraylistEntries = value;
			}
		}

		public int FirstInView {
			get {
				return m_iFirstInView;
			}			
			set {
				m_iFirstInView = value;
			}
		}

		public int Highlight {
			get {
				return m_iHighlight;
			}			
			set {
				m_iHighlight = value;
			}
		}

		public ItemScroll.ItemStyle ItemStyle {
			get {
				return m_itemstyle;
			}			
			set {
				m_itemstyle = value;
			}
		}

		public int Index {
			get {
				return m_iIdx;
			}			
			set {
				m_iIdx = value;
			}
		}
	}
}
