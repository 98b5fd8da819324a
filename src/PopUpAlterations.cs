/*
 * Shows a touch list of three alteration sets (image-processing board, mechanical board, control
 * panel) and opens a shared list pop-up to edit the chosen one. For a board set that has no
 * unsaved edits, choosing it sends an upload request and records the board in m_ocpClient. When
 * the bytes arrive, AlterationData loads them into that board's set and shows a new list for it.
 * The control panel set is read from a local file each time. Any button press sends the modified
 * board sets and writes the control panel set to disk, then hides the form. Closing clears all
 * three sets.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo
{
	public class PopUpAlterations : GardeRia
	{
		private IContainer components = null;

		/// <summary>
		/// These values are stored as each entry's ScanSetting (ImageProcessing 0, Mechanical 1,
		/// OCP 2), and OnClickItem switches on that number.
		/// </summary>
		private enum ButtonID
		{
			ImageProcessing	 // Image Processing Board
			,Mechanical		 // Mechanical Board
			,OCP				 // Control Panel
			,MaxButtons
		};

		/// <summary>
		/// Each set keeps its Modified flag across reopenings of the list until Closing clears it,
		/// so edits wait here until a button press sends them.
		/// </summary>
		private ParameterFile m_scbAlterations = new ParameterFile();
		private ParameterFile m_ipbAlterations = new ParameterFile();
		private ParameterFile m_ocpAlterations = new ParameterFile();

		/// <summary>
		/// One list pop-up serves all three sets: AlterationData replaces it, and the other paths
		/// rebind it with SetAlterations.
		/// </summary>
		private PopUpAlterationList m_popupalterationlist;
		/// <summary>
		/// Records which board the last upload request went to, so AlterationData knows which set
		/// the incoming bytes belong to.
		/// </summary>
		private OCPClient m_ocpClient;


		public PopUpAlterations()
		{
			SetTitle(ResourceString.LoadStr("ALTERATIONS"));
		}

		/// <summary>
		/// Runs with the uploaded bytes after OnClickItem's request; the previous list is disposed
		/// first, so only one list pop-up exists at a time.
		/// </summary>
		public void AlterationData(byte[] a_data)
		{
			if (m_popupalterationlist is PopUpAlterationList)
			{
				m_popupalterationlist.Dispose();
				m_popupalterationlist = null;
			}

			if (m_ocpClient == OCPClient.IPB)
			{
				m_ipbAlterations.Init(a_data, true);
				m_popupalterationlist = new PopUpAlterationList(m_ipbAlterations);
			}
			else if (m_ocpClient == OCPClient.SCB)
			{
				m_scbAlterations.Init(a_data, true);
				m_popupalterationlist = new PopUpAlterationList(m_scbAlterations);
			}

			m_popupalterationlist.Show();
			return;
		}

		private void PopUpAlterations_Load(object sender, System.EventArgs e)
		{
			GardeRia_Load(ButtonArea.ButtonAreaStyle.Diagnostics);
			InitializeList();
		}

		/// <summary>
		/// Exceptions from disposing the list or clearing the sets are swallowed, so closing always
		/// completes.
		/// </summary>
		private void PopUpAlterations_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GardeRia_Closing(sender, e);

			try
			{
				if (m_popupalterationlist is PopUpAlterationList)
				{
					m_popupalterationlist.Hide();
					m_popupalterationlist.Dispose();
					m_popupalterationlist = null;
				}

				m_scbAlterations.Clear();
				m_ipbAlterations.Clear();
				m_ocpAlterations.Clear();
			}
			catch
			{}
		}

		// destructor overridden to prevent resource leaks
		~PopUpAlterations()
		{
			Dispose(false);
		}

		private void SendUpdatedAlteration(OCPClient a_ocpClient)
		{
			ParameterFile alteration = null;

			if (a_ocpClient == OCPClient.IPB)
			{
				alteration = m_ipbAlterations;
			}
			else if (a_ocpClient == OCPClient.SCB)
			{
				alteration = m_scbAlterations;
			}

			if (alteration == null)
				return;

			ParameterFile.SendUpdatedParameterFile(a_ocpClient, ParameterFile.sAlterationFileOut, alteration);
			alteration.WriteVisibilityFile();

		}

		/// <summary>
		/// Every button takes this path, so any press commits all modified sets before hiding.
		/// </summary>
		protected override void OnClickButton(object a_objectSender, ButtonEventArgs a_buttoneventargs)
		{
			if (m_scbAlterations.Modified)
			{
				SendUpdatedAlteration(OCPClient.SCB);
			}

			if (m_ipbAlterations.Modified)
			{
				SendUpdatedAlteration(OCPClient.IPB);
			}

			if (m_ocpAlterations.Modified)
			{
				m_ocpAlterations.WriteFile("\\.\\Hard Disk\\" + ParameterFile.sOcpAltParamFile);
				Settings.CreateNewSettingsScreen();

				try {
					// A failed read of the ApplicationOverride visibility drops into the catch,
					// which falls back to On.
					Settings.ApplicationOverridesVisible = m_ocpAlterations.GetParameterValue(ParameterFile.sOcpAltParamApplicationOverride);
					if ((Settings.ApplicationOverridesVisible == (int)FeatureEnabled.NOT_ENABLED) && (HostOverrides.OverridesInUse()))
					{
						// This means we previously had overrides on the plugin and the user just turned it off from admin
						// reset overrides to the host default
						HostOverrides.ResetAll();
						CountArea.SetOverrideStatus(HostOverrides.OverridesInUse());

						// Language, font and layout are reset only when a language override was
						// active; other host overrides are already reset above.
						if (Settings.OverrideLanguage != Settings.LanguageType.UnKnown)
						{
							Settings.OverrideLanguage = Settings.LanguageType.UnKnown;

							Settings.SetLanguage(Settings.HostLanguage);
							Settings.SetCurrentFont();
							CountArea.UpdateLayout();
						}
					}
				}
				catch
				{
					Settings.ApplicationOverridesVisible = (int)FeatureEnabled.ENABLED;
				}
			}

			GardeRia_Hide();
		}

		protected override void OnClickItem(object a_objectSender, System.EventArgs a_eventargs)
		{
			// ScanSetting, not the row position, picks the case, so the entry order in
			// CreateButtons affects only what is shown.
			Items items = m_groups.Entries[(int)m_itemscroll.HighlightedIndex] as Items;

			TopMostForm = false;

			switch ((int)items.ScanSetting)
			{
				default:
					return;
				case (int)ButtonID.ImageProcessing:
				{
					// An unmodified set is fetched again, and its list appears later from
					// AlterationData; a modified set reopens the existing list so unsent edits are
					// not overwritten, which relies on that list having been created by
					// AlterationData.
					if (!m_ipbAlterations.Modified)
					{
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileUploadCmd, OCPClient.IPB, 0));
						m_ocpClient = OCPClient.IPB;
					}
					else
					{
						m_popupalterationlist.SetAlterations(m_ipbAlterations);
						m_popupalterationlist.Show();
					}
					break;
				}
				case (int)ButtonID.Mechanical:
				{
					if (!m_scbAlterations.Modified)
					{
						MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileUploadCmd, OCPClient.SCB, 0));
						m_ocpClient = OCPClient.SCB;
					}
					else
					{
						m_popupalterationlist.SetAlterations(m_scbAlterations);
						m_popupalterationlist.Show();
					}
					break;
				}
				case (int)ButtonID.OCP:
				{
					// The control panel set never goes through an upload, so it is shown straight
					// away.
					m_ocpAlterations.Init("\\.\\Hard Disk\\" + ParameterFile.sOcpAltParamFile);

					if (m_popupalterationlist == null)
						m_popupalterationlist = new PopUpAlterationList(m_ocpAlterations);
					else
						m_popupalterationlist.SetAlterations(m_ocpAlterations);

					m_popupalterationlist.Show();
					break;
				}
			}
		}

		private void InitializeList()
		{
			if (m_itemscroll != null)
			{
 				// Unhooking before disposal stops the old control from calling OnClickItem once a
 				// new one replaces it.
 				m_itemscroll.Click -= new System.EventHandler(this.OnClickItem);
				m_itemscroll.Dispose();
			}

			m_itemscroll = new ItemScroll(this, 0, 43, Utils.MaxItemButtons, ItemScroll.ItemStyle.Settings, true, false);
 			m_itemscroll.Click += new System.EventHandler(this.OnClickItem);
			CreateButtons();
			// This is set after CreateButtons because that method replaces m_groups with a new
			// instance.
			m_groups.ItemStyle = ItemScroll.ItemStyle.SettingsPopUp;
			m_itemscroll.SetItems(m_groups);
		}

		private void CreateButtons()
		{
			if (m_groups != null)
			{
				m_groups.Dispose();
				m_groups = null;
			}

			m_groups = new Groups();
			m_groups.Type = Groups.GroupType.None;
			m_groups.Title = ResourceString.LoadStr("ALTERATIONS");
			m_groups.Entries = new ArrayList();

			Items items = new Items(Items.ItemStyle.Link, (int)ButtonID.ImageProcessing, m_groups);
			items.Description = ResourceString.LoadStr("IMAGE_PROCESSING");
			m_groups.Entries.Add(items);

			items = new Items(Items.ItemStyle.Link, (int)ButtonID.Mechanical, m_groups);
			items.Description = ResourceString.LoadStr("MECHANICAL");
			m_groups.Entries.Add(items);

			items = new Items(Items.ItemStyle.Link, (int)ButtonID.OCP, m_groups);
			items.Description = ResourceString.LoadStr("CONTROL_PANEL");
			m_groups.Entries.Add(items);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PopUpAlterations
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Menu = null;
			this.Name = "PopUpAlterations";
			this.Text = "PopUpAlterations";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PopUpAlterations_Closing);
			this.Load += new System.EventHandler(this.PopUpAlterations_Load);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			// A call from the finalizer passes false and skips components, leaving only base
			// cleanup.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose( disposing );
		}
	}
}
