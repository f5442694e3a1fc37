/*
 * Builds the wizard page where the user picks the destination folder, the subfolder layout and the
 * file-naming scheme, and previews the result. On Load it fills the combo boxes, appends up to
 * three custom folder entries and up to three custom file entries, and selects values from the
 * saved settings. Each change handler writes into AppForms.oWizard.localOrganizeSettings and
 * redraws a preview: UpdateExampleFolder rebuilds the folder tree in tv_example, and
 * cSettingFunctions.GetSampleImageName fills the sample name in lblCustomFileName. Most handlers
 * return at once unless cGlobal.CurrentWizardView is the organize-settings view, so selections
 * made while the page is not current store nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using QuareRel;



namespace PhotoOrganizer.UserControls.Wizard
{
	/// <summary>
	/// Wizard page that edits a working copy of the organize settings, held in
	/// AppForms.oWizard.localOrganizeSettings. Leaving the page copies that working copy into
	/// cGlobal.oOrganizeSettings and writes it to the settings file.
	/// </summary>
	public class ucWizardOrganizeSettings : UserControl
	{

		public ucWizardOrganizeSettings()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it writes into the controls that call
			// creates; in the other order every control field would still be null.
			SetupComponents();
		}


		/// <summary>
		/// Replaces the designer's literal captions with strings loaded through the resource
		/// manager. It then gives one shared font to the labels, buttons, tab pages, combo boxes
		/// and the preview tree, overriding the fonts InitializeComponent assigned.
		/// </summary>
		private void SetupComponents()
		{
			this.lblAboutSubfolder.Text = QuareRel.Engine.cResourceManager.LoadString("ZGX4L+XTWW");
			this.lblDestination.Text = QuareRel.Engine.cResourceManager.LoadString("+EseLRqAHW");
			this.lblDefaultFolderOption.Text = QuareRel.Engine.cResourceManager.LoadString("ZgxEt0Cwk .@Cdr}0nwHgvtJQvQC+vR7MqQ");
			this.lblDateFormat.Text = QuareRel.Engine.cResourceManager.LoadString("V0aMdcUgZf");
			this.lblSampleFolder.Text = QuareRel.Engine.cResourceManager.LoadString("3nA2AuywED+BHLzcf+1zAdAiIA0HlQ==");
			this.lblSampleName.Text = QuareRel.Engine.cResourceManager.LoadString("e7qmTeBxDitu.2WG0S1qouk7PgoRfO0ePaosOtNZ");
			this.label14.Text = QuareRel.Engine.cResourceManager.LoadString("V0aMeNUgZf");
			this.lblDefaultNameFormat.Text = QuareRel.Engine.cResourceManager.LoadString("NQ57oSz6seAfLcz02Yn40+AKHmfFFL+myGfNChtB");
			this.lblNameFormatExample.Text = QuareRel.Engine.cResourceManager.LoadString("VNusfASfug==");
			this.lblFileDateFormat.Text = QuareRel.Engine.cResourceManager.LoadString("lblFileDateFormat");
			this.label11.Text = QuareRel.Engine.cResourceManager.LoadString("lblFileSample");
			this.lblFileDelimiter.Text = QuareRel.Engine.cResourceManager.LoadString("lblFileDelimiter");
			// The note label gets the same resource key as label14, passed through a plain {0}
			// format.
			this.lblFileNameNote.Text = string.Format("{0}", QuareRel.Engine.cResourceManager.LoadString("V0aMeNUgZf"));
			this.btnAdvancedNameFolderSettings.Text = QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6k85fBm0wqW3mjzQh/7Y7wxO3NHuZYam6bHS+4ek3E2KA==");
			this.btnAdvancedFolderSettings.Text = QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6mz+XkOJRqb95e7+w==");
			this.btnBrowse.Text = QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6kPLcz72Yzs8Nrk");
			this.mytabPage1.Text = QuareRel.Engine.cResourceManager.LoadString("ZgxENf8wk0lqeRgGX2ARfKZ5ZSU");
			this.mytabPage2.Text = QuareRel.Engine.cResourceManager.LoadString("e7qmViMirz+AI4iu");

			this.lblAboutSubfolder.Font = cGlobal.gfntSegoeUI11;
			this.lblDestination.Font = cGlobal.gfntSegoeUI11;
			this.lblDefaultFolderOption.Font = cGlobal.gfntSegoeUI11;
			this.lblDateFormat.Font = cGlobal.gfntSegoeUI11;
			this.lblSampleFolder.Font = cGlobal.gfntSegoeUI11;
			this.lblSampleName.Font = cGlobal.gfntSegoeUI11;
			this.label14.Font = cGlobal.gfntSegoeUI11;
			this.lblDefaultNameFormat.Font = cGlobal.gfntSegoeUI11;
			this.lblNameFormatExample.Font = cGlobal.gfntSegoeUI11;
			this.lblFileDateFormat.Font = cGlobal.gfntSegoeUI11;
			this.label11.Font = cGlobal.gfntSegoeUI11;
			this.lblFileDelimiter.Font = cGlobal.gfntSegoeUI11;
			this.lblFileNameNote.Font = cGlobal.gfntSegoeUI11;
			this.btnAdvancedNameFolderSettings.Font = cGlobal.gfntSegoeUI11;
			this.btnAdvancedFolderSettings.Font = cGlobal.gfntSegoeUI11;
			this.btnBrowse.Font = cGlobal.gfntSegoeUI11;
			this.mytabPage1.Font = cGlobal.gfntSegoeUI11;
			this.mytabPage2.Font = cGlobal.gfntSegoeUI11;

			this.cb_subfolderDateFormat.Font = cGlobal.gfntSegoeUI11;
			this.cb_subfolderDatePatern.Font = cGlobal.gfntSegoeUI11;
			this.cb_Delimiter.Font = cGlobal.gfntSegoeUI11;
			this.cb_FileDateFormat.Font = cGlobal.gfntSegoeUI11;
			this.cb_FileDatePattern.Font = cGlobal.gfntSegoeUI11;
			this.cb_FileDelimiter.Font = cGlobal.gfntSegoeUI11;
			this.cb_FileName.Font = cGlobal.gfntSegoeUI11;
			this.cb_subfolderFormat.Font = cGlobal.gfntSegoeUI11;
			this.tv_example.Font = cGlobal.gfntSegoeUI11;
		}

		/// <summary>
		/// Runs when the control is first loaded. It fills the two owner-drawn combo boxes, seeds
		/// the preview tree and selects every control from the saved settings. An exception stops
		/// the remaining steps and is only logged, so a failure part-way leaves the later controls
		/// at their designer defaults.
		/// </summary>
		private void ucWizardOrganizeSettings_Load(object sender, EventArgs e)
		{
			try
			{

				// Five fixed subfolder layouts come first, and custom entries are appended after
				// them, so the first custom entry sits right after these five.
				this.cb_subfolderFormat.Items.AddRange(new object[] {
					QuareRel.Engine.cResourceManager.LoadString("EpLO1VBtpjFT2DOOdLulFXzyTQ=="),
					QuareRel.Engine.cResourceManager.LoadString("EpLO1VBtpjFb2FebmWF0p13p+w=="),
					QuareRel.Engine.cResourceManager.LoadString("ZgxENf8wkygeVWt6"),
					QuareRel.Engine.cResourceManager.LoadString("UiTD"),
					QuareRel.Engine.cResourceManager.LoadString("EpLO1VBtpjFl61bre03UqVI=")
				});

				// Six fixed naming schemes; custom file entries follow them.
				this.cb_FileName.Items.AddRange(new object[] {
					QuareRel.Engine.cResourceManager.LoadString("ZCW9ybJ9+aE="),
					QuareRel.Engine.cResourceManager.LoadString("ZwDKeHhlzjZE62Hme1SxznE="),
					QuareRel.Engine.cResourceManager.LoadString("EpLO1VBtpjFT2DOOdLulFXzyTQ=="),
					QuareRel.Engine.cResourceManager.LoadString("EpLO1VBtpjFb2FebmWF0p13p+w=="),
					QuareRel.Engine.cResourceManager.LoadString("ZgxENf8wkygeVWt6"),
					QuareRel.Engine.cResourceManager.LoadString("UiTD")
				    });

				// A missing or nonexistent destination falls back to the user's Pictures folder.
				// The fallback is written into the global settings rather than the working copy.
				if (string.IsNullOrEmpty(cGlobal.oOrganizeSettings.Folder.Destination) || !Directory.Exists(cGlobal.oOrganizeSettings.Folder.Destination))
				{
					cGlobal.oOrganizeSettings.Folder.Destination = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				}

				// The preview tree starts as the destination root with the program folder as its
				// one child. UpdateExampleFolder and the destination handlers index this root at
				// Nodes[0].
				this.tv_example.Nodes.Add(cGlobal.oOrganizeSettings.Folder.Destination);
				this.tv_example.Nodes[0].Nodes.Add(cGlobal.PhotoOrganizerFolder);
				// A custom slot is appended only when its display string is nonempty. The string
				// is cached in cGlobal, and the selection handlers and UpdateExampleFolder use it
				// to work out which slot sits at which list position. Example: with slot 1 empty
				// and slots 2 and 3 set, the two appended entries hold slots 2 and 3.
				cGlobal.CustomFolderString1 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder1);
				if (!string.IsNullOrEmpty(cGlobal.CustomFolderString1))
				{
					this.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString1);
				}

				cGlobal.CustomFolderString2 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder2);
				if (!string.IsNullOrEmpty(cGlobal.CustomFolderString2))
				{
					this.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString2);
				}

				cGlobal.CustomFolderString3 = cSettingFunctions.GetFolderComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFolder3);
				if (!string.IsNullOrEmpty(cGlobal.CustomFolderString3))
				{
					this.cb_subfolderFormat.Items.Add(cGlobal.CustomFolderString3);
				}


				// File slots follow the same rule against cb_FileName.
				cGlobal.CustomFileString1 = cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile1);
				if (!string.IsNullOrEmpty(cGlobal.CustomFileString1))
				{
					this.cb_FileName.Items.Add(cGlobal.CustomFileString1);
				}

				cGlobal.CustomFileString2 = cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile2);
				if (!string.IsNullOrEmpty(cGlobal.CustomFileString2))
				{
					this.cb_FileName.Items.Add(cGlobal.CustomFileString2);
				}

				cGlobal.CustomFileString3 = cSettingFunctions.GetFileComboBoxString(AppForms.oWizard.localOrganizeSettings.CustomFile3);
				if (!string.IsNullOrEmpty(cGlobal.CustomFileString3))
				{
					this.cb_FileName.Items.Add(cGlobal.CustomFileString3);
				}


				// A saved index past the end of the list, such as one pointing at a custom slot
				// that is now empty, is clamped to the last item. Example: six fixed entries plus
				// one custom entry give indices 0 to 6, so a saved index of 8 selects 6. The
				// assignment raises cb_FileName_SelectedIndexChanged, which reads txtDigit and
				// txtStart while they still hold their designer values, because those boxes are
				// filled further down.
				if (AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex > this.cb_FileName.Items.Count - 1)
				{
					this.cb_FileName.SelectedIndex = this.cb_FileName.Items.Count - 1;
				}
				else
				{
					this.cb_FileName.SelectedIndex = AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex;
				}


				// These values come from the global settings, while the custom slots and the two
				// enum indices come from the working copy. The date format is selected before the
				// pattern. Its handler clears the pattern list and reselects from the working
				// copy, and the next line then sets the pattern from the global settings.
				textboxDestPath.Text = cGlobal.oOrganizeSettings.Folder.Destination;
				cb_subfolderDateFormat.SelectedIndex = cGlobal.oOrganizeSettings.Folder.Dateformat;
				cb_subfolderDatePatern.SelectedIndex = cGlobal.oOrganizeSettings.Folder.Datepattern;
				cb_Delimiter.SelectedIndex = cGlobal.oOrganizeSettings.Folder.Delimiter;

				// Same clamping as the file-name list. With five fixed and two custom entries
				// (indices 0 to 6), a saved index of 7 selects 6.
				if (AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex > this.cb_subfolderFormat.Items.Count - 1)
				{
					this.cb_subfolderFormat.SelectedIndex = this.cb_subfolderFormat.Items.Count - 1;
				}
				else
				{
					this.cb_subfolderFormat.SelectedIndex = AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex;
				}

				cb_FileDelimiter.SelectedIndex = cGlobal.oOrganizeSettings.FileName.FileDelimiter;
				cb_FileDateFormat.SelectedIndex = cGlobal.oOrganizeSettings.FileName.FileDateFormat;
				cb_FileDatePattern.SelectedIndex = cGlobal.oOrganizeSettings.FileName.FileDatePattern;
				txtExtraFileName.Text = cGlobal.oOrganizeSettings.FileName.FilePrefix;
				// Digit and Start are shown as text. txtStart's MaxLength follows Digit, so the
				// user cannot type more characters than the counter width; Digit 4 allows at most
				// 9999.
				txtDigit.Text = cGlobal.oOrganizeSettings.FileName.Digit + "";
				txtStart.Text = cGlobal.oOrganizeSettings.FileName.Start + "";
				this.txtStart.MaxLength = cGlobal.oOrganizeSettings.FileName.Digit;

				// Owner drawing is switched on here, after the items and the selection are set.
				// The DrawItem handlers paint each item and show a tooltip for entries wider than
				// the box.
				this.cb_subfolderFormat.DrawMode = DrawMode.OwnerDrawFixed;
				this.cb_subfolderFormat.DrawItem += cb_subfolderFormat_DrawItem;
				this.cb_subfolderFormat.DropDownClosed += cb_subfolderFormat_DropDownClosed;
				this.cb_subfolderFormat.MouseLeave += cb_subfolderFormat_MouseLeave;


				this.cb_FileName.DrawMode = DrawMode.OwnerDrawFixed;
				this.cb_FileName.DrawItem += cb_FileName_DrawItem;
				this.cb_FileName.DropDownClosed += cb_FileName_DropDownClosed;
				this.cb_FileName.MouseLeave += cb_FileName_MouseLeave;

			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_Load() ", ex, false);
			}
		}



		/// <summary>
		/// The null check makes a second Leave, with no working copy set, do nothing, so the global
		/// settings are not replaced with null. The working copy is dropped last. If Clone or the
		/// file write throws, the assignment to null is skipped and the working copy stays in
		/// place.
		/// </summary>
		private void ucWizardOrganizeSettings_Leave(object sender, EventArgs e)
		{
			try
			{
				if (AppForms.oWizard.localOrganizeSettings != null)
				{
					cGlobal.oOrganizeSettings = ExtensionMethods.Clone<cOrganizeSettings>(AppForms.oWizard.localOrganizeSettings);

					//it is also necessary to update in xml file
					csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
					AppForms.oWizard.localOrganizeSettings = null;

				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_Leave() ", ex, false);
			}
		}

		/// <summary>
		/// Discards any working copy on entry. The change handlers on this page dereference
		/// AppForms.oWizard.localOrganizeSettings, so a new working copy has to be assigned before
		/// they act.
		/// </summary>
		private void ucWizardOrganizeSettings_Enter(object sender, EventArgs e)
		{
			try
			{
				AppForms.oWizard.localOrganizeSettings = null;
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_Enter() ", ex, false);
			}
		}



		/// <summary>
		/// Applies a subfolder layout chosen in the list. It stores the layout in the working copy,
		/// enables or disables the date format, date pattern and delimiter boxes, and redraws the
		/// preview tree.
		/// </summary>
		private void cb_subfolderFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			// Removes every child of the root, including the program folder node;
			// UpdateExampleFolder re-adds that node when it rebuilds the tree.
			this.tv_example.Nodes[0].Nodes.Clear();

			try
			{
				switch ((cEnums.SubFolderFormat)cb_subfolderFormat.SelectedIndex)
				{
					// The five fixed layouts all build dates into the path, so all three date
					// controls are enabled.
					case cEnums.SubFolderFormat.YYYYMMDD:
						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YYYYMMDD;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = this.cb_Delimiter.Enabled = true;
						break;
					case cEnums.SubFolderFormat.YYYYMM:
						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YYYYMM;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = this.cb_Delimiter.Enabled = true;
						break;
					case cEnums.SubFolderFormat.YYYY:
						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YYYY;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = this.cb_Delimiter.Enabled = true;
						break;
					case cEnums.SubFolderFormat.YYYYMM_HH:
						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YYYYMM_HH;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = this.cb_Delimiter.Enabled = true;
						break;
					case cEnums.SubFolderFormat.YYYY_MM_HH:
						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.YYYY_MM_HH;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = this.cb_Delimiter.Enabled = true;
						break;
					// The first custom position holds slot 1 if that slot is set, else slot 2,
					// else slot 3, the order in which Load appended them. The stored EnumIndex
					// names the slot, not the list position: with slot 1 empty and slot 2 set,
					// this case stores MY_OWN2. The delimiter box is enabled only when that custom
					// pattern contains an image date. The date format and pattern boxes are turned
					// off for custom layouts.
					case cEnums.SubFolderFormat.MY_OWN1:
						bool ContainDate = false;
						if (!string.IsNullOrEmpty(cGlobal.CustomFolderString1))
						{
							AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN1;
							cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);
							ContainDate = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder1);
						}
						else if (!string.IsNullOrEmpty(cGlobal.CustomFolderString2))
						{
							AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN2;
							cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
							ContainDate = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder2);
						}
						else
						{
							AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN3;
							cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
							ContainDate = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder3);
						}

						this.cb_Delimiter.Enabled = ContainDate;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = false;
						break;
					// The second custom position shows slot 2 when slots 1 and 2 are both set,
					// otherwise slot 3.
					case cEnums.SubFolderFormat.MY_OWN2:
						bool ContainDate2 = false;
						if (!string.IsNullOrEmpty(cGlobal.CustomFolderString2) && !string.IsNullOrEmpty(cGlobal.CustomFolderString1))
						{
							AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN2;
							cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
							ContainDate2 = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder2);
						}
						else
						{
							AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN3;
							cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
							ContainDate2 = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder3);
						}

						this.cb_Delimiter.Enabled = ContainDate2;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = false;
						break;
					// The third custom position exists only when all three slots are set, so it
					// maps straight to slot 3.
					case cEnums.SubFolderFormat.MY_OWN3:
						bool ContainDate3 = false;

						AppForms.oWizard.localOrganizeSettings.Folder.SubFolder.EnumIndex = (int)cEnums.SubFolderFormat.MY_OWN3;
						cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
						ContainDate3 = cSettingFunctions.FolderContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFolder3);

						this.cb_Delimiter.Enabled = ContainDate3;
						this.cb_subfolderDateFormat.Enabled = this.cb_subfolderDatePatern.Enabled = false;
						break;
				}
				// Rebuilds the preview from the working copy once the stored index and the control
				// states are settled.
				UpdateExampleFolder(AppForms.oWizard.localOrganizeSettings.Folder);

				// Compares the item's character count with a quarter of the box's pixel width as a
				// rough overflow test. At the designer width of 349 pixels the limit is 87, so
				// longer entries get a tooltip with their full text.
				if (this.cb_subfolderFormat.GetItemText(this.cb_subfolderFormat.SelectedItem).Length > this.cb_subfolderFormat.Width / 4)
				{
					this.toolTip1.SetToolTip(this.cb_subfolderFormat, this.cb_subfolderFormat.GetItemText(this.cb_subfolderFormat.SelectedItem));
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_cbSubFolderDateFormate_SelectedIndexChanged() ", ex, false);
			}
			finally
			{
			}
		}

		#region btnAdvancedFolderSettings_Click()
		/// <summary>
		/// Opens a new custom-folder dialog modally with this control as owner, and keeps the
		/// dialog on the wizard object.
		/// </summary>
		private void btnAdvancedFolderSettings_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			AppForms.oWizard.oWizCustomFolder = new frmWizardCustomFolder();
			AppForms.oWizard.oWizCustomFolder.ShowDialog(this);
		}
		#endregion


		/// <summary>
		/// Lets the user choose the destination in a folder dialog that starts at the current text.
		/// Only a true result with a nonempty path is applied, so cancelling leaves the box
		/// unchanged.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			FolderSelectDialog folderDlg = new FolderSelectDialog();
			folderDlg.InitialDirectory = textboxDestPath.Text;
			folderDlg.Title = QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6kl7t5j+oc=");
			if (folderDlg.ShowDialog(AppForms.oWizard.Handle) == true)
			{
				if (!string.IsNullOrEmpty(folderDlg.FileName))
				{
					textboxDestPath.Text = folderDlg.FileName;
					// Setting Text raises TextChanged, which updates the tree and the working
					// copy. The Leave handler is then called directly to run the existence check,
					// because focus may never have been in the text box, and then its Leave event
					// would not fire for this change.
					textboxDestPath_Leave(null, null);
				}
			}
		}

		#region textboxDestPath_TextChanged()
		/// <summary>
		/// Copies every edit into the root node's caption and the working copy's Destination
		/// without checking that the folder exists; textboxDestPath_Leave does that check.
		/// </summary>
		private void textboxDestPath_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{
				// The root node exists only after Load has seeded the tree, so this check keeps an
				// early TextChanged from indexing an empty collection.
				if (this.tv_example.Nodes.Count > 0)
				{
					this.tv_example.Nodes[0].Text = textboxDestPath.Text.Trim();
				}

				AppForms.oWizard.localOrganizeSettings.Folder.Destination = textboxDestPath.Text.Trim();


			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("OrganizeSettings_TextChanged() ", ex, false);
			}
		}
		#endregion

		#region cb_Delimiter_SelectedIndexChanged()
		/// <summary>
		/// Maps the list position to ShootingDateDelimiter; positions 0 to 2 match the designer's
		/// None, Bar and Hyphen items. Any other index, such as -1 with no selection, matches no
		/// case and leaves the stored delimiter unchanged, but the preview is still rebuilt.
		/// </summary>
		private void cb_Delimiter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			switch ((cEnums.ShootingDateDelimiter)cb_Delimiter.SelectedIndex)
			{
				case cEnums.ShootingDateDelimiter.NoDelimiter:
					AppForms.oWizard.localOrganizeSettings.Folder.Delimiter = (int)cEnums.ShootingDateDelimiter.NoDelimiter;
					break;
				case cEnums.ShootingDateDelimiter.Bar:
					AppForms.oWizard.localOrganizeSettings.Folder.Delimiter = (int)cEnums.ShootingDateDelimiter.Bar;
					break;
				case cEnums.ShootingDateDelimiter.Hyphen:
					AppForms.oWizard.localOrganizeSettings.Folder.Delimiter = (int)cEnums.ShootingDateDelimiter.Hyphen;
					break;

			}
			UpdateExampleFolder(AppForms.oWizard.localOrganizeSettings.Folder);
		}
		#endregion

		#region cb_subfolderDateFormat_SelectedIndexChanged()
		/// <summary>
		/// Stores the date order and replaces the two pattern items with ones worded for that
		/// order. Clearing the items drops the pattern selection, so it is restored from the
		/// working copy's Datepattern. That restore raises the pattern handler before this handler
		/// rebuilds the preview.
		/// </summary>
		private void cb_subfolderDateFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			switch ((cEnums.ShootingDateFormat)cb_subfolderDateFormat.SelectedIndex)
			{
				case cEnums.ShootingDateFormat.YYYYMMDD:
					AppForms.oWizard.localOrganizeSettings.Folder.Dateformat = (int)cEnums.ShootingDateFormat.YYYYMMDD;
					cb_subfolderDatePatern.Items.Clear();
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPx41a3mQbA8/zxyE/S9A=="));
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnFukUTlIIrivKBkkCvG+A="));
					break;
				case cEnums.ShootingDateFormat.DDMMYYYY:
					AppForms.oWizard.localOrganizeSettings.Folder.Dateformat = (int)cEnums.ShootingDateFormat.DDMMYYYY;
					cb_subfolderDatePatern.Items.Clear();
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPxvnEKGwbA8/zxyE/S9A=="));
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnF7aO6JABishWKlGdUU/4="));
					break;
				case cEnums.ShootingDateFormat.MMDDYYYY:
					AppForms.oWizard.localOrganizeSettings.Folder.Dateformat = (int)cEnums.ShootingDateFormat.MMDDYYYY;
					cb_subfolderDatePatern.Items.Clear();
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPxAYHhZabA8/zxyE/S9A=="));
					cb_subfolderDatePatern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnF8XTwL5wzipOm"));

					break;

			}

			cb_subfolderDatePatern.SelectedIndex = AppForms.oWizard.localOrganizeSettings.Folder.Datepattern;
			UpdateExampleFolder(AppForms.oWizard.localOrganizeSettings.Folder);


		}
		#endregion

		/// <summary>
		/// Stores whether folder dates use the shooting day or the processing day. The preview
		/// rebuild sits after the try/catch, so it still runs when the switch throws and the
		/// exception is only logged.
		/// </summary>
		private void ComDateDatePatern_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{

				switch ((cEnums.ShootingDatePattern)cb_subfolderDatePatern.SelectedIndex)
				{
					case cEnums.ShootingDatePattern.ShootingDay:
						AppForms.oWizard.localOrganizeSettings.Folder.Datepattern = (int)cEnums.ShootingDatePattern.ShootingDay;
						break;
					case cEnums.ShootingDatePattern.ProcessingDay:
						AppForms.oWizard.localOrganizeSettings.Folder.Datepattern = (int)cEnums.ShootingDatePattern.ProcessingDay;
						break;

				}


			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_cb_subfolderDatePatern_SelectedValueChanged() ", ex, false);
			}
			UpdateExampleFolder(AppForms.oWizard.localOrganizeSettings.Folder);
		}

		/// <summary>
		/// Opens a new custom file-name dialog modally, kept on the wizard object like the folder
		/// dialog.
		/// </summary>
		private void btnAdvancedFilenameSettings_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			AppForms.oWizard.oWizCustomFile = new frmWizardCustomFile();
			AppForms.oWizard.oWizCustomFile.ShowDialog(this);
		}

		#region cb_FileName_SelectedIndexChanged()
		/// <summary>
		/// Applies a file-naming scheme. It stores the scheme, enables only the inputs that scheme
		/// uses, and shows a sample name. Convert.ToInt32 throws on empty or non-numeric text, and
		/// this handler has no try, so such text in txtDigit or txtStart stops it before anything
		/// is stored. The prefix is passed untrimmed.
		/// </summary>
		private void cb_FileName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			int digit = System.Convert.ToInt32(txtDigit.Text);
			int start = System.Convert.ToInt32(txtStart.Text);
			string strFilePrefix = txtExtraFileName.Text;
			cEnums.FileNameType shootingFileNameFormat = (cEnums.FileNameType)cb_FileName.SelectedIndex;

			switch (shootingFileNameFormat)
			{
				// Keeping the original names uses none of the inputs, so every one is disabled and
				// the sample row is hidden. The sample is still computed, with fixed arguments 4,
				// 1 and ".jpg" in place of the box values.
				case cEnums.FileNameType.UseOriginalName:
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = this.txtExtraFileName.Enabled = false;

					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, 4, 1, ".jpg");
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = false;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.UseOriginalName;
					break;
				// Folder-name schemes take the prefix, the digit count and the start value, but no
				// date settings.
				case cEnums.FileNameType.FolderName_Original:
					this.txtStart.Enabled = this.txtDigit.Enabled = this.txtExtraFileName.Enabled = true;
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = false;

					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;


					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.FolderName_Original;
					break;
				// Date plus original name enables the date controls and the counter boxes, but not
				// the prefix.
				case cEnums.FileNameType.YYYYMMDD_Original:
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = true;
					this.txtExtraFileName.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = true;
					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.YYYYMMDD_Original;
					break;
				case cEnums.FileNameType.YYYYMMDD_Original_Counter:
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = true;
					this.txtStart.Enabled = this.txtDigit.Enabled = this.txtExtraFileName.Enabled = true;
					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.YYYYMMDD_Original_Counter;
					break;
				case cEnums.FileNameType.YYYYMMDD_Counter:
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = true;
					this.txtStart.Enabled = this.txtDigit.Enabled = this.txtExtraFileName.Enabled = true;
					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.YYYYMMDD_Counter;
					break;
				// A plain counter needs only the digit count and the start value.
				case cEnums.FileNameType.Counter:
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = this.cb_FileDelimiter.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = true;
					this.txtExtraFileName.Enabled = false;
					this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName(shootingFileNameFormat, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.Counter;
					break;
				// Resolves the first custom position to the first set file slot, in Load's append
				// order, and stores that slot as the scheme. The prefix box is disabled. The
				// counter boxes are enabled only if the slot's pattern has an image number, and
				// the delimiter only if it has an image date. The custom cases append ".jpg" to
				// the sample without checking how it ends.
				case cEnums.FileNameType.MyOwn1:
					string mystring3 = "";
					bool containImageNumber2 = false;
					bool containImageDate2 = false;
					if (cGlobal.CustomFileString1 != "")
					{
						AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn1;
						mystring3 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn1, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
						containImageNumber2 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile1);
						containImageDate2 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile1);
					}
					else if (cGlobal.CustomFileString2 != "")
					{
						AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn2;
						mystring3 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn2, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
						containImageNumber2 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile2);
						containImageDate2 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile2);
					}
					else
					{
						AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn3;
						mystring3 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn3, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
						containImageNumber2 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile3);
						containImageDate2 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile3);
					}

					this.txtExtraFileName.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = containImageNumber2;
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;
					this.cb_FileDelimiter.Enabled = containImageDate2;
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = false;
					this.lblCustomFileName.Text = mystring3 + ".jpg";
					break;
				// The second custom position is slot 2 only when slots 1 and 2 are both set;
				// otherwise the second appended entry is slot 3. Example: slots 1 and 3 set with
				// slot 2 empty gives slot 3 here.
				case cEnums.FileNameType.MyOwn2:
					string mystring32 = "";
					bool containImageNumber22 = false;
					bool containImageDate22 = false;
					if (cGlobal.CustomFileString2 != "" && cGlobal.CustomFileString1 != "")
					{
						AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn2;
						mystring32 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn2, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
						containImageNumber22 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile2);
						containImageDate22 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile2);
					}
					else
					{
						AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn3;
						mystring32 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn3, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
						containImageNumber22 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile3);
						containImageDate22 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile3);
					}

					this.txtExtraFileName.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = containImageNumber22;
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;
					this.cb_FileDelimiter.Enabled = containImageDate22;
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = false;

					this.lblCustomFileName.Text = mystring32 + ".jpg";
					break;
				// The third position exists only when all three slots are set, so it is slot 3.
				case cEnums.FileNameType.MyOwn3:
					string mystring33 = "";
					bool containImageNumber23 = false;
					bool containImageDate23 = false;

					AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex = (int)cEnums.FileNameType.MyOwn3;
					mystring33 = cSettingFunctions.GetSampleImageName(cEnums.FileNameType.MyOwn3, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
					containImageNumber23 = cSettingFunctions.FileContainImageNumber(AppForms.oWizard.localOrganizeSettings.CustomFile3);
					containImageDate23 = cSettingFunctions.FileContainImageDate(AppForms.oWizard.localOrganizeSettings.CustomFile3);

					this.txtExtraFileName.Enabled = false;
					this.txtStart.Enabled = this.txtDigit.Enabled = containImageNumber23;
					this.label11.Visible = this.lblFileNameNote.Visible = this.lblCustomFileName.Visible = true;
					this.cb_FileDelimiter.Enabled = containImageDate23;
					this.cb_FileDateFormat.Enabled = this.cb_FileDatePattern.Enabled = false;

					this.lblCustomFileName.Text = mystring33 + ".jpg";
					break;
			}


		}
		#endregion

		#region txtExtraFileName_TextChanged()
		/// <summary>
		/// Checks the prefix's first character and refreshes the sample. A leading hyphen,
		/// underscore or tilde shows a message and is stripped. Assigning the shorter text
		/// re-enters this handler, which checks the new first character: pasting "_-abc" ends as
		/// "abc" after two messages. The early return skips storing the rejected text, and
		/// FilePrefix is stored only after the sample is computed.
		/// </summary>
		private void txtExtraFileName_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{

				int digit = System.Convert.ToInt32(txtDigit.Text);
				int start = System.Convert.ToInt32(txtStart.Text);
				string strFilePrefix = txtExtraFileName.Text;
				if (strFilePrefix.Length > 0)
				{
					// Each pattern is matched against the first character alone; the alternation
					// covers hyphen and underscore, and the tilde has its own test.
					string strPattern = @"-|_";
					if (Regex.IsMatch(strFilePrefix.Substring(0, 1), strPattern) || Regex.IsMatch(strFilePrefix.Substring(0, 1), "~"))
					{
						MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("ZgxF5G6KcSIeTFt+GGNskJnYKMJ4ZdR7D/p7U1U+EZ+yS8oDdw=="), cGlobal.GetProductNameFromDesc());
						txtExtraFileName.Text = strFilePrefix.Substring(1);
						return;
					}
				}

				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);
				AppForms.oWizard.localOrganizeSettings.FileName.FilePrefix = strFilePrefix;

			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_txtExtraFileName_TextChanged() ", ex, false);
			}
		}
		#endregion

		#region txtDigit_Leave()
		/// <summary>
		/// Runs when focus leaves the digit box and, unlike most handlers here, has no view guard.
		/// An empty box or 0 shows a message, resets the box to 4 and puts focus back. Otherwise
		/// Digit is stored, txtStart.MaxLength follows it, and the sample gets ".jpg" only when
		/// GetSampleImageName's result does not already end with it.
		/// </summary>
		private void txtDigit_Leave(object sender, EventArgs e)
		{
			if (txtDigit.Text == "" || txtDigit.Text == "0")
			{
				MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("e7qmYhokhD0="));
				txtDigit.Text = string.Format("{0}", 4);
				txtDigit.Focus();
				return;
			}
			try
			{
				int digit = System.Convert.ToInt32(txtDigit.Text);
				AppForms.oWizard.localOrganizeSettings.FileName.Digit = digit;

				// A start value with more characters than the counter width is replaced by all
				// nines, not truncated: with Digit 2, "1000" becomes "99" and Start becomes 99.
				// Each assignment inside the loop raises txtStart_TextChanged, which stores the
				// growing run of nines in Start before the assignment below.
				if (txtStart.TextLength > digit)
				{
					txtStart.Text = "";
					for (int i = 0; i < digit; i++)
					{
						txtStart.Text = string.Format("{0}{1}", txtStart.Text, "9");
					}
					AppForms.oWizard.localOrganizeSettings.FileName.Start = System.Convert.ToInt32(txtStart.Text);
				}

				txtStart.MaxLength = digit;
				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, AppForms.oWizard.localOrganizeSettings.FileName.Start, AppForms.oWizard.localOrganizeSettings.FileName.FilePrefix);
				if (!this.lblCustomFileName.Text.EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}

			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("OrganizeSettings_txtDigit_Leave() ", ex, false);
			}


		}
		#endregion

		#region txtDigit_TextChanged()
		/// <summary>
		/// Runs the same steps as txtDigit_Leave on every edit, but only 0 is rejected. An empty
		/// box reaches Convert.ToInt32, whose FormatException is caught and logged, so Digit keeps
		/// its previous value until the box is left. Assigning 4 re-enters this handler with valid
		/// text.
		/// </summary>
		private void txtDigit_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			if (txtDigit.Text == "0")
			{
				MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("e7qmYhokhD0="));
				txtDigit.Text = string.Format("{0}", 4);
				txtDigit.Focus();
				return;
			}
			try
			{
				int digit = System.Convert.ToInt32(txtDigit.Text);
				AppForms.oWizard.localOrganizeSettings.FileName.Digit = digit;

				if (txtStart.TextLength > digit)
				{
					// The nines are built in a local string and assigned once, so
					// txtStart_TextChanged sees only the empty string and the final value.
					// txtDigit holds one character, so the longest result is nine nines,
					// 999,999,999, which fits in an int.
					string nines = "";
					for (int i = 0; i < digit; i++)
					{
						nines = string.Format("{0}{1}", nines, "9");
					}
					txtStart.Text = "";
					txtStart.Text = nines;
					AppForms.oWizard.localOrganizeSettings.FileName.Start = System.Convert.ToInt32(txtStart.Text);
				}

				txtStart.MaxLength = digit;
				cOrganizeSettings settings = AppForms.oWizard.localOrganizeSettings;
				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)settings.FileName.FileNameType.EnumIndex, settings, digit, settings.FileName.Start, settings.FileName.FilePrefix);
				if (!this.lblCustomFileName.Text.EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("OrganizeSettings_txtDigit_TextChanged() ", ex, false);
			}
		}
		#endregion

		#region txtStart_Leave()
		/// <summary>
		/// Commits the start number when focus leaves. int.TryParse sets its out argument to 0 on
		/// failure, so the value read from the settings is overwritten either way, and an empty box
		/// becomes "0" in both the box and Start. The prefix is trimmed here, unlike in the combo
		/// handlers.
		/// </summary>
		private void txtStart_Leave(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{

				int digit = System.Convert.ToInt32(txtDigit.Text);
				string strFilePrefix = txtExtraFileName.Text.Trim();
				int myStart = AppForms.oWizard.localOrganizeSettings.FileName.Start;
				if (!int.TryParse(txtStart.Text, out myStart))
				{
					txtStart.Text = myStart + "";
				}
				AppForms.oWizard.localOrganizeSettings.FileName.Start = myStart;

				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, myStart, strFilePrefix);
				if (!this.lblCustomFileName.Text.EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_txtStart_TextChanged() ", ex, false);
			}

		}
		#endregion

		#region txtStart_TextChanged()
		/// <summary>
		/// Commits the value on every edit, except that an empty box returns early, so the user can
		/// clear it and retype without it snapping to 0.
		/// </summary>
		private void txtStart_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{
				if (txtStart.Text == "")
					return;

				int digit = System.Convert.ToInt32(txtDigit.Text);
				string prefix = txtExtraFileName.Text.Trim();
				int startValue = AppForms.oWizard.localOrganizeSettings.FileName.Start;
				if (!int.TryParse(txtStart.Text, out startValue))
				{
					txtStart.Text = startValue + "";
				}
				AppForms.oWizard.localOrganizeSettings.FileName.Start = startValue;

				string sample = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, startValue, prefix);
				this.lblCustomFileName.Text = sample;
				if (!sample.EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = sample + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_txtStart_TextChanged() ", ex, false);
			}
		}
		#endregion

		#region cb_FileDelimiter_SelectedIndexChanged()
		/// <summary>
		/// Stores the delimiter as the raw list index, with no enum mapping, then refreshes the
		/// sample from the box values.
		/// </summary>
		private void cb_FileDelimiter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{
				int digit = System.Convert.ToInt32(txtDigit.Text);
				int start = System.Convert.ToInt32(txtStart.Text);
				string strFilePrefix = txtExtraFileName.Text;
				AppForms.oWizard.localOrganizeSettings.FileName.FileDelimiter = cb_FileDelimiter.SelectedIndex;

				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);

				if (!this.lblCustomFileName.Text.ToString().EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_cb_FileDelimiter_SelectedIndexChanged() ", ex, false);
			}

		}
		#endregion

		#region cb_FileDateFormat_SelectedIndexChanged()
		/// <summary>
		/// Stores the file date order, replaces the pattern items to match it, and reselects the
		/// saved pattern. The reselect raises cb_FileDatePattern_SelectedIndexChanged before this
		/// handler computes its own sample.
		/// </summary>
		private void cb_FileDateFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{
				AppForms.oWizard.localOrganizeSettings.FileName.FileDateFormat = cb_FileDateFormat.SelectedIndex;
				switch ((cEnums.ShootingDateFormat)cb_FileDateFormat.SelectedIndex)
				{
					case cEnums.ShootingDateFormat.YYYYMMDD:
						cb_FileDatePattern.Items.Clear();
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPx41a3mQbA8/zxyE/S9A=="));
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnFukUTlIIrivKBkkCvG+A="));
						break;
					case cEnums.ShootingDateFormat.DDMMYYYY:
						cb_FileDatePattern.Items.Clear();
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPxvnEKGwbA8/zxyE/S9A=="));
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnF7aO6JABishWKlGdUU/4="));
						break;
					case cEnums.ShootingDateFormat.MMDDYYYY:
						cb_FileDatePattern.Items.Clear();
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("FNPxAYHhZabA8/zxyE/S9A=="));
						cb_FileDatePattern.Items.Add(QuareRel.Engine.cResourceManager.LoadString("PEnF8XTwL5wzipOm"));
						break;
				}

				cb_FileDatePattern.SelectedIndex = AppForms.oWizard.localOrganizeSettings.FileName.FileDatePattern;

				int digit = System.Convert.ToInt32(txtDigit.Text);
				int start = System.Convert.ToInt32(txtStart.Text);
				string strFilePrefix = txtExtraFileName.Text;

				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);

				if (!this.lblCustomFileName.Text.ToString().EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("ucWizardOrganizeSettings_cb_FileDateFormat_SelectedIndexChanged() ", ex, false);
			}
		}
		#endregion

		#region cb_FileDatePattern_SelectedIndexChanged()
		/// <summary>
		/// Stores shooting day or processing day for file names. An index outside both cases leaves
		/// the stored pattern unchanged, and the sample is refreshed anyway.
		/// </summary>
		private void cb_FileDatePattern_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{

				switch ((cEnums.ShootingDatePattern)cb_FileDatePattern.SelectedIndex)
				{
					case cEnums.ShootingDatePattern.ShootingDay:
						AppForms.oWizard.localOrganizeSettings.FileName.FileDatePattern = (int)cEnums.ShootingDatePattern.ShootingDay;
						break;
					case cEnums.ShootingDatePattern.ProcessingDay:
						AppForms.oWizard.localOrganizeSettings.FileName.FileDatePattern = (int)cEnums.ShootingDatePattern.ProcessingDay;
						break;

				}
				int digit = System.Convert.ToInt32(txtDigit.Text);
				int start = System.Convert.ToInt32(txtStart.Text);
				string strFilePrefix = txtExtraFileName.Text;

				this.lblCustomFileName.Text = cSettingFunctions.GetSampleImageName((cEnums.FileNameType)AppForms.oWizard.localOrganizeSettings.FileName.FileNameType.EnumIndex, AppForms.oWizard.localOrganizeSettings, digit, start, strFilePrefix);

				if (!this.lblCustomFileName.Text.ToString().EndsWith(".jpg"))
				{
					this.lblCustomFileName.Text = this.lblCustomFileName.Text + ".jpg";
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("OrganizeSettings_cb_FileDatePattern_SelectedValueChanged() ", ex, false);
			}

		}
		#endregion

		#region UpdateExampleFolder()
		/// <summary>
		/// Rebuilds the preview under the existing root node, which keeps the destination caption.
		/// The program folder node becomes the root's only child, and the layout's folders are
		/// nested below it. Only folder.SubFolder.EnumIndex comes from the argument; the date
		/// format, delimiter, pattern and custom slots are read from the working copy. Dates show
		/// today's date, formatted with the pattern returned by
		/// cSettingFunctions.GetCurrentDatePattern.
		/// </summary>
		private void UpdateExampleFolder(cFolder folder)
		{
			// The root is read outside the try, so this method relies on Load having added it.
			TreeNode treenode = this.tv_example.Nodes[0];
			treenode.Nodes.Clear();
			treenode.Nodes.Add(cGlobal.PhotoOrganizerFolder);

			string customFolder = "";
			try
			{
				switch ((cEnums.SubFolderFormat)folder.SubFolder.EnumIndex)
				{
					// One level: the formatted date directly under the program folder.
					case cEnums.SubFolderFormat.YYYYMMDD:
						treenode.Nodes[0].Nodes.Add(DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)AppForms.oWizard.localOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)AppForms.oWizard.localOrganizeSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)AppForms.oWizard.localOrganizeSettings.Folder.Datepattern)));
						treenode.ExpandAll();
						break;
					// Two levels: the year, then the formatted date.
					case cEnums.SubFolderFormat.YYYYMM:
						treenode.Nodes[0].Nodes.Add(DateTime.Now.Date.Year.ToString());
						treenode.Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)AppForms.oWizard.localOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)AppForms.oWizard.localOrganizeSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)AppForms.oWizard.localOrganizeSettings.Folder.Datepattern)));
						treenode.ExpandAll();
						break;
					// Three levels: the year, then a level formatted with a fixed format string,
					// then the formatted date.
					case cEnums.SubFolderFormat.YYYY:
						treenode.Nodes[0].Nodes.Add(DateTime.Now.Date.Year.ToString());
						treenode.Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString("ZgxF9EaenyYc"));
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)AppForms.oWizard.localOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)AppForms.oWizard.localOrganizeSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)AppForms.oWizard.localOrganizeSettings.Folder.Datepattern)));
						treenode.ExpandAll();
						break;
					// A literal Images folder, then the formatted date.
					case cEnums.SubFolderFormat.YYYYMM_HH:
						treenode.Nodes[0].Nodes.Add("Images");
						treenode.Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)AppForms.oWizard.localOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)AppForms.oWizard.localOrganizeSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)AppForms.oWizard.localOrganizeSettings.Folder.Datepattern)));
						treenode.ExpandAll();
						break;
					// Four levels: Images, the year, the fixed-format level, then the formatted
					// date.
					case cEnums.SubFolderFormat.YYYY_MM_HH:
						treenode.Nodes[0].Nodes.Add("Images");
						treenode.Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.Year.ToString());
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString("ZgxF9EaenyYc"));
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes.Add(DateTime.Now.Date.ToString(cSettingFunctions.GetCurrentDatePattern((cEnums.ShootingDateFormat)AppForms.oWizard.localOrganizeSettings.Folder.Dateformat, (cEnums.ShootingDateDelimiter)AppForms.oWizard.localOrganizeSettings.Folder.Delimiter, (cEnums.ShootingDatePattern)AppForms.oWizard.localOrganizeSettings.Folder.Datepattern)));
						treenode.ExpandAll();
						break;
					// Custom layouts only compute a sample path inside the switch; their nodes are
					// added after it. For the first position, the slot is resolved in Load's
					// append order.
					case cEnums.SubFolderFormat.MY_OWN1:
						if (!string.IsNullOrEmpty(cGlobal.CustomFolderString1))
						{
							customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder1, AppForms.oWizard.localOrganizeSettings);
						}
						else if (!string.IsNullOrEmpty(cGlobal.CustomFolderString2))
						{
							customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
						}
						else
						{
							customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
						}
						break;
					// Here the second position takes slot 2 whenever slot 2 is set, without also
					// checking slot 1.
					case cEnums.SubFolderFormat.MY_OWN2:
						if (!string.IsNullOrEmpty(cGlobal.CustomFolderString2))
						{
							customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder2, AppForms.oWizard.localOrganizeSettings);
						}
						else
						{
							customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
						}
						break;
					case cEnums.SubFolderFormat.MY_OWN3:
						customFolder = cSettingFunctions.GetCustomFolderSampleString(AppForms.oWizard.localOrganizeSettings.CustomFolder3, AppForms.oWizard.localOrganizeSettings);
						break;
				}

				// After the helper adjusts the path, it is split on backslashes, and up to four
				// segments become a nested chain under the program folder. Example:
				// "Events\Trip\Day1" gives three levels. A path with five or more segments matches
				// none of the length branches, so only its first segment is shown. Fixed layouts
				// leave customFolder empty and skip this block.
				customFolder = FileFunctions.RemoveEndBackSlashIfIsFirstChar(customFolder);
				if (customFolder != "")
				{
					string[] Array = customFolder.Split('\\');
					treenode.Nodes[0].Nodes.Add(Array[0]);
					if (Array.Length == 2)
					{
						treenode.Nodes[0].Nodes[0].Nodes.Add(Array[1]);
					}
					else if (Array.Length == 3)
					{
						treenode.Nodes[0].Nodes[0].Nodes.Add(Array[1]);
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes.Add(Array[2]);
					}
					else if (Array.Length == 4)
					{
						treenode.Nodes[0].Nodes[0].Nodes.Add(Array[1]);
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes.Add(Array[2]);
						treenode.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes.Add(Array[3]);
					}

					treenode.ExpandAll();
				}

				if (treenode.Nodes.Count == 0)
				{
					treenode.Nodes.Add(AppForms.oWizard.localOrganizeSettings.Folder.Destination);
				}

				// Index 0 is the folder image in imageList1.
				treenode.ImageIndex = 0;


			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("UpdateExampleFolder() ", ex, false);
			}
			finally
			{
				customFolder = null;
			}
		}
		#endregion

		/// <summary>
		/// Walks a node collection depth first and yields each node before its descendants: a root
		/// with child A and grandchild B yields root, A, B. Enumeration is lazy, and each nesting
		/// level adds one nested iterator.
		/// </summary>
		public IEnumerable<TreeNode> Collect(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;

				foreach (TreeNode child in Collect(node.Nodes))
					yield return child;
			}
		}

		#region txtDigit_KeyPress()
		private void txtDigit_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnlyAllowDigit(sender, e);
		}
		#endregion

		#region txtStart_KeyPress()
		private void txtStart_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnlyAllowDigit(sender, e);
		}
		#endregion

		#region OnlyAllowDigit()
		/// <summary>
		/// Cancels any key that is neither a control character nor a digit, so Backspace and other
		/// editing keys still reach the digit and start boxes.
		/// </summary>
		private void OnlyAllowDigit(object sender, KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) )
			{
				e.Handled = true;
			}
		}
		#endregion

		#region textboxDestPath_Leave()
		/// <summary>
		/// Validates the destination when focus leaves, or when btnBrowse calls it directly with
		/// null arguments. An existing folder updates the root caption and the working copy.
		/// Otherwise a message is shown and the Pictures folder is written to the global settings,
		/// the root caption and the box. The box assignment raises textboxDestPath_TextChanged,
		/// which gives the working copy the fallback too.
		/// </summary>
		private void textboxDestPath_Leave(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewOrganizeSettings)
				return;

			try
			{
				if (textboxDestPath.Text != "" && Directory.Exists(textboxDestPath.Text))
				{
					if (this.tv_example.Nodes.Count > 0)
					{
						this.tv_example.Nodes[0].Text = textboxDestPath.Text.Trim();
					}

					AppForms.oWizard.localOrganizeSettings.Folder.Destination = textboxDestPath.Text.Trim();
				}
				else
				{
					MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6kS7dJEfNky1On120vahc8ep+3oewk1cMqZw"), QuareRel.Engine.cResourceManager.LoadString("WEfik3Zxm6kPLcz72Yzs8Nrku/6o"));
					if (this.tv_example.Nodes.Count > 0)
					{
						this.tv_example.Nodes[0].Text = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
					}
					cGlobal.oOrganizeSettings.Folder.Destination = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
					textboxDestPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				}

			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("textboxDestPath_Leave() ", ex, false);
			}
		}
		#endregion

		#region cb_subfolderFormat_DrawItem()
		/// <summary>
		/// Paints one subfolder item with the colors and bounds passed in e. While the list is open
		/// and the highlighted item is wider than the box, a tooltip with its full text appears at
		/// the item's lower-right corner; narrower items hide it. An index of -1, meaning there is
		/// no item to draw, is ignored.
		/// </summary>
		void cb_subfolderFormat_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			string text = this.cb_subfolderFormat.GetItemText(this.cb_subfolderFormat.Items[e.Index]);
			e.DrawBackground();
			using (SolidBrush br = new SolidBrush(e.ForeColor))
			{
				e.Graphics.DrawString(text, e.Font, br, e.Bounds);
			}
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				if (this.cb_subfolderFormat.DroppedDown)
				{
					Size textSize = TextRenderer.MeasureText(text, this.cb_subfolderFormat.Font);
					if (textSize.Width > this.cb_subfolderFormat.Width)
					{
						toolTip1.Show(text, this.cb_subfolderFormat, e.Bounds.Right, e.Bounds.Bottom);
					}
					else
					{
						toolTip1.Hide(this.cb_subfolderFormat);
					}

				}
			}
			e.DrawFocusRectangle();
		}
		#endregion

		#region cb_subfolderFormat_DropDownClosed()
		/// <summary>
		/// Hides the item tooltip once the list closes.
		/// </summary>
		void cb_subfolderFormat_DropDownClosed(object sender, EventArgs e)
		{
			toolTip1.Hide(this.cb_subfolderFormat);
		}
		#endregion

		#region cb_subfolderFormat_MouseLeave()
		/// <summary>
		/// Leaving the box also hides it, so a tooltip from the open list does not linger.
		/// </summary>
		void cb_subfolderFormat_MouseLeave(object sender, EventArgs e)
		{
			toolTip1.Hide(this.cb_subfolderFormat);
		}
		#endregion

		#region cb_subfolderFormat_MouseHover()
		/// <summary>
		/// When the list is closed and the selected text is wider than the box, shows that text in
		/// a tooltip offset from the box's location in its parent. It reads SelectedItem, so it
		/// relies on a selection being present.
		/// </summary>
		private void cb_subfolderFormat_MouseHover(object sender, EventArgs e)
		{
			if (!this.cb_subfolderFormat.DroppedDown)
			{
				if (TextRenderer.MeasureText(this.cb_subfolderFormat.SelectedItem.ToString(), this.cb_subfolderFormat.Font).Width > this.cb_subfolderFormat.Width)
				{
					toolTip1.Show(this.cb_subfolderFormat.SelectedItem.ToString(), this.cb_subfolderFormat, this.cb_subfolderFormat.Location.X - 30, this.cb_subfolderFormat.Location.Y - 90);

				}

			}
		}
		#endregion

		#region cb_FileName_DrawItem()
		/// <summary>
		/// Same drawing and tooltip logic as the subfolder list, applied to the file-name schemes.
		/// </summary>
		void cb_FileName_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			string text = this.cb_FileName.GetItemText(this.cb_FileName.Items[e.Index]);
			e.DrawBackground();
			using (SolidBrush br = new SolidBrush(e.ForeColor))
			{
				e.Graphics.DrawString(text, e.Font, br, e.Bounds);
			}
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				if (this.cb_FileName.DroppedDown)
				{
					Size textSize = TextRenderer.MeasureText(text, this.cb_FileName.Font);
					if (textSize.Width > this.cb_FileName.Width)
					{
						toolTip1.Show(text, this.cb_FileName, e.Bounds.Right, e.Bounds.Bottom);
					}
					else
					{
						toolTip1.Hide(this.cb_FileName);
					}

				}
			}
			e.DrawFocusRectangle();
		}
		#endregion

		#region cb_FileName_DropDownClosed()
		void cb_FileName_DropDownClosed(object sender, EventArgs e)
		{
			toolTip1.Hide(this.cb_FileName);
		}
		#endregion

		#region cb_FileName_MouseLeave()
		void cb_FileName_MouseLeave(object sender, EventArgs e)
		{
			toolTip1.Hide(this.cb_FileName);
		}
		#endregion

		#region cb_FileName_MouseHover()
		/// <summary>
		/// Closed-list tooltip for the file-name box, with its own fixed offsets.
		/// </summary>
		private void cb_FileName_MouseHover(object sender, EventArgs e)
		{
			if (!this.cb_FileName.DroppedDown)
			{
				if (TextRenderer.MeasureText(this.cb_FileName.SelectedItem.ToString(), this.cb_FileName.Font).Width > this.cb_FileName.Width)
				{
					toolTip1.Show(this.cb_FileName.SelectedItem.ToString(), this.cb_FileName, this.cb_FileName.Location.X + 7 - 25, this.cb_FileName.Location.Y + 7 + 0);
				}
			}
		}
		#endregion

		/// <summary>
		/// The 600-pixel threshold equals the label's maximum width. With AutoEllipsis on, wider
		/// sample names are cut off, so the full text is offered as a tooltip. Narrower names clear
		/// every tip from toolTip2, which this page sets only on this label.
		/// </summary>
		private void lblCustomFileName_MouseEnter(object sender, EventArgs e)
		{
			if (TextRenderer.MeasureText(this.lblCustomFileName.Text, this.lblCustomFileName.Font).Width > 600)
			{
				toolTip2.SetToolTip(lblCustomFileName, this.lblCustomFileName.Text);
			}
			else
			{
				toolTip2.RemoveAll();
			}
		}

		/// <summary>
		/// Disposing the components container also disposes imageList1 and both tooltips, which
		/// InitializeComponent created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the Folder and File name tabs and wires most event handlers.
		/// SetupComponents replaces the literal captions here. The date format, pattern and
		/// delimiter items stay as listed, and their order fixes the list indices that the handlers
		/// cast to cEnums values. txtDigit's MaxLength of 1 caps the counter width at nine digits.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucWizardOrganizeSettings));
			this.mytabControl = new System.Windows.Forms.TabControl();
			this.mytabPage1 = new System.Windows.Forms.TabPage();
			this.cb_subfolderDatePatern = new System.Windows.Forms.ComboBox();
			this.cb_Delimiter = new System.Windows.Forms.ComboBox();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.cb_subfolderDateFormat = new System.Windows.Forms.ComboBox();
			this.lblSampleFolder = new System.Windows.Forms.Label();
			this.tv_example = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblDefaultFolderOption = new System.Windows.Forms.Label();
			this.btnAdvancedFolderSettings = new System.Windows.Forms.Button();
			this.cb_subfolderFormat = new System.Windows.Forms.ComboBox();
			this.lblSeparator = new System.Windows.Forms.Label();
			this.lblDestination = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.textboxDestPath = new System.Windows.Forms.TextBox();
			this.lblAboutSubfolder = new System.Windows.Forms.Label();
			this.mytabPage2 = new System.Windows.Forms.TabPage();
			this.lblFileNameNote = new System.Windows.Forms.Label();
			this.lblCustomFileName = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.cb_FileDatePattern = new System.Windows.Forms.ComboBox();
			this.cb_FileDelimiter = new System.Windows.Forms.ComboBox();
			this.lblFileDelimiter = new System.Windows.Forms.Label();
			this.cb_FileDateFormat = new System.Windows.Forms.ComboBox();
			this.lblFileDateFormat = new System.Windows.Forms.Label();
			this.txtStart = new System.Windows.Forms.TextBox();
			this.txtDigit = new System.Windows.Forms.TextBox();
			this.lblNameFormatExample = new System.Windows.Forms.Label();
			this.lblDefaultNameFormat = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.txtExtraFileName = new System.Windows.Forms.TextBox();
			this.lblSampleName = new System.Windows.Forms.Label();
			this.btnAdvancedNameFolderSettings = new System.Windows.Forms.Button();
			this.cb_FileName = new System.Windows.Forms.ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.mytabControl.SuspendLayout();
			this.mytabPage1.SuspendLayout();
			this.mytabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// mytabControl
			// 
			this.mytabControl.Controls.Add(this.mytabPage1);
			this.mytabControl.Controls.Add(this.mytabPage2);
			this.mytabControl.Location = new System.Drawing.Point(10, 29);
			this.mytabControl.Name = "mytabControl";
			this.mytabControl.SelectedIndex = 0;
			this.mytabControl.Size = new System.Drawing.Size(727, 300);
			this.mytabControl.TabIndex = 1;
			// 
			// mytabPage1
			// 
			this.mytabPage1.BackColor = System.Drawing.Color.White;
			this.mytabPage1.Controls.Add(this.cb_subfolderDatePatern);
			this.mytabPage1.Controls.Add(this.cb_Delimiter);
			this.mytabPage1.Controls.Add(this.lblDateFormat);
			this.mytabPage1.Controls.Add(this.cb_subfolderDateFormat);
			this.mytabPage1.Controls.Add(this.lblSampleFolder);
			this.mytabPage1.Controls.Add(this.tv_example);
			this.mytabPage1.Controls.Add(this.lblDefaultFolderOption);
			this.mytabPage1.Controls.Add(this.btnAdvancedFolderSettings);
			this.mytabPage1.Controls.Add(this.cb_subfolderFormat);
			this.mytabPage1.Controls.Add(this.lblSeparator);
			this.mytabPage1.Controls.Add(this.lblDestination);
			this.mytabPage1.Controls.Add(this.btnBrowse);
			this.mytabPage1.Controls.Add(this.textboxDestPath);
			this.mytabPage1.Controls.Add(this.lblAboutSubfolder);
			this.mytabPage1.Location = new System.Drawing.Point(4, 22);
			this.mytabPage1.Name = "mytabPage1";
			this.mytabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.mytabPage1.Size = new System.Drawing.Size(719, 274);
			this.mytabPage1.TabIndex = 0;
			this.mytabPage1.Text = "Folder";
			// 
			// cb_subfolderDatePatern
			// 
			this.cb_subfolderDatePatern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_subfolderDatePatern.FormattingEnabled = true;
			this.cb_subfolderDatePatern.Items.AddRange(new object[] {
			"Shooting day",
			"Processing day"});
			this.cb_subfolderDatePatern.Location = new System.Drawing.Point(282, 143);
			this.cb_subfolderDatePatern.Name = "cb_subfolderDatePatern";
			this.cb_subfolderDatePatern.Size = new System.Drawing.Size(131, 21);
			this.cb_subfolderDatePatern.TabIndex = 6;
			this.cb_subfolderDatePatern.SelectedIndexChanged += new System.EventHandler(this.ComDateDatePatern_SelectedIndexChanged);
			// 
			// cb_Delimiter
			// 
			this.cb_Delimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_Delimiter.FormattingEnabled = true;
			this.cb_Delimiter.Items.AddRange(new object[] {
			"None",
			"Bar",
			"Hyphen"});
			this.cb_Delimiter.Location = new System.Drawing.Point(489, 143);
			this.cb_Delimiter.Name = "cb_Delimiter";
			this.cb_Delimiter.Size = new System.Drawing.Size(105, 21);
			this.cb_Delimiter.TabIndex = 7;
			this.cb_Delimiter.SelectedIndexChanged += new System.EventHandler(this.cb_Delimiter_SelectedIndexChanged);
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.AutoSize = true;
			this.lblDateFormat.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblDateFormat.Location = new System.Drawing.Point(436, 147);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.Size = new System.Drawing.Size(53, 13);
			this.lblDateFormat.TabIndex = 15;
			this.lblDateFormat.Text = "Delimiter:";
			// 
			// cb_subfolderDateFormat
			// 
			this.cb_subfolderDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_subfolderDateFormat.FormattingEnabled = true;
			this.cb_subfolderDateFormat.Items.AddRange(new object[] {
			"YYYYMMDD",
			"DDMMYYYY",
			"MMDDYYYY"});
			this.cb_subfolderDateFormat.Location = new System.Drawing.Point(136, 143);
			this.cb_subfolderDateFormat.Name = "cb_subfolderDateFormat";
			this.cb_subfolderDateFormat.Size = new System.Drawing.Size(131, 21);
			this.cb_subfolderDateFormat.TabIndex = 5;
			this.cb_subfolderDateFormat.SelectedIndexChanged += new System.EventHandler(this.cb_subfolderDateFormat_SelectedIndexChanged);
			// 
			// lblSampleFolder
			// 
			this.lblSampleFolder.AutoSize = true;
			this.lblSampleFolder.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblSampleFolder.Location = new System.Drawing.Point(10, 146);
			this.lblSampleFolder.Name = "lblSampleFolder";
			this.lblSampleFolder.Size = new System.Drawing.Size(121, 13);
			this.lblSampleFolder.TabIndex = 13;
			this.lblSampleFolder.Text = "Date format:";
			// 
			// tv_example
			// 
			this.tv_example.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tv_example.ImageIndex = 0;
			this.tv_example.ImageList = this.imageList1;
			this.tv_example.Location = new System.Drawing.Point(13, 186);
			this.tv_example.Name = "tv_example";
			this.tv_example.SelectedImageIndex = 0;
			this.tv_example.Size = new System.Drawing.Size(703, 86);
			this.tv_example.TabIndex = 12;
			this.tv_example.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "folder.png");
			// 
			// lblDefaultFolderOption
			// 
			this.lblDefaultFolderOption.AutoSize = true;
			this.lblDefaultFolderOption.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblDefaultFolderOption.Location = new System.Drawing.Point(10, 170);
			this.lblDefaultFolderOption.Name = "lblDefaultFolderOption";
			this.lblDefaultFolderOption.Size = new System.Drawing.Size(49, 13);
			this.lblDefaultFolderOption.TabIndex = 11;
			this.lblDefaultFolderOption.Text = "Sample:";
			// 
			// btnAdvancedFolderSettings
			// 
			this.btnAdvancedFolderSettings.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnAdvancedFolderSettings.Location = new System.Drawing.Point(388, 109);
			this.btnAdvancedFolderSettings.Name = "btnAdvancedFolderSettings";
			this.btnAdvancedFolderSettings.Size = new System.Drawing.Size(73, 23);
			this.btnAdvancedFolderSettings.TabIndex = 4;
			this.btnAdvancedFolderSettings.Text = "Advanced";
			this.btnAdvancedFolderSettings.UseVisualStyleBackColor = true;
			this.btnAdvancedFolderSettings.Click += new System.EventHandler(this.btnAdvancedFolderSettings_Click);
			// 
			// cb_subfolderFormat
			// 
			this.cb_subfolderFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_subfolderFormat.Location = new System.Drawing.Point(29, 109);
			this.cb_subfolderFormat.Name = "cb_subfolderFormat";
			this.cb_subfolderFormat.Size = new System.Drawing.Size(349, 21);
			this.cb_subfolderFormat.TabIndex = 3;
			this.cb_subfolderFormat.SelectedIndexChanged += new System.EventHandler(this.cb_subfolderFormat_SelectedIndexChanged);
			this.cb_subfolderFormat.MouseHover += new System.EventHandler(this.cb_subfolderFormat_MouseHover);
			// 
			// lblSeparator
			// 
			this.lblSeparator.BackColor = System.Drawing.Color.Black;
			this.lblSeparator.Location = new System.Drawing.Point(28, 61);
			this.lblSeparator.Name = "lblSeparator";
			this.lblSeparator.Size = new System.Drawing.Size(409, 1);
			this.lblSeparator.TabIndex = 8;
			// 
			// lblDestination
			// 
			this.lblDestination.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblDestination.Location = new System.Drawing.Point(11, 70);
			this.lblDestination.Name = "lblDestination";
			this.lblDestination.Size = new System.Drawing.Size(583, 32);
			this.lblDestination.TabIndex = 3;
			this.lblDestination.Text = "Subfolder";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnBrowse.Location = new System.Drawing.Point(357, 26);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(79, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// textboxDestPath
			// 
			this.textboxDestPath.Location = new System.Drawing.Point(29, 28);
			this.textboxDestPath.Name = "textboxDestPath";
			this.textboxDestPath.Size = new System.Drawing.Size(304, 22);
			this.textboxDestPath.TabIndex = 1;
			this.textboxDestPath.TextChanged += new System.EventHandler(this.textboxDestPath_TextChanged);
			this.textboxDestPath.Leave += new System.EventHandler(this.textboxDestPath_Leave);
			// 
			// lblAboutSubfolder
			// 
			this.lblAboutSubfolder.AutoSize = true;
			this.lblAboutSubfolder.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblAboutSubfolder.Location = new System.Drawing.Point(7, 8);
			this.lblAboutSubfolder.Name = "lblAboutSubfolder";
			this.lblAboutSubfolder.Size = new System.Drawing.Size(103, 13);
			this.lblAboutSubfolder.TabIndex = 0;
			this.lblAboutSubfolder.Text = "Destination folder";
			// 
			// mytabPage2
			// 
			this.mytabPage2.BackColor = System.Drawing.Color.White;
			this.mytabPage2.Controls.Add(this.lblFileNameNote);
			this.mytabPage2.Controls.Add(this.lblCustomFileName);
			this.mytabPage2.Controls.Add(this.label11);
			this.mytabPage2.Controls.Add(this.cb_FileDatePattern);
			this.mytabPage2.Controls.Add(this.cb_FileDelimiter);
			this.mytabPage2.Controls.Add(this.lblFileDelimiter);
			this.mytabPage2.Controls.Add(this.cb_FileDateFormat);
			this.mytabPage2.Controls.Add(this.lblFileDateFormat);
			this.mytabPage2.Controls.Add(this.txtStart);
			this.mytabPage2.Controls.Add(this.txtDigit);
			this.mytabPage2.Controls.Add(this.lblNameFormatExample);
			this.mytabPage2.Controls.Add(this.lblDefaultNameFormat);
			this.mytabPage2.Controls.Add(this.label14);
			this.mytabPage2.Controls.Add(this.txtExtraFileName);
			this.mytabPage2.Controls.Add(this.lblSampleName);
			this.mytabPage2.Controls.Add(this.btnAdvancedNameFolderSettings);
			this.mytabPage2.Controls.Add(this.cb_FileName);
			this.mytabPage2.Location = new System.Drawing.Point(4, 22);
			this.mytabPage2.Name = "mytabPage2";
			this.mytabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.mytabPage2.Size = new System.Drawing.Size(719, 274);
			this.mytabPage2.TabIndex = 1;
			this.mytabPage2.Text = "File name";
			// 
			// lblFileNameNote
			// 
			this.lblFileNameNote.AutoSize = true;
			this.lblFileNameNote.Location = new System.Drawing.Point(17, 254);
			this.lblFileNameNote.Name = "lblFileNameNote";
			this.lblFileNameNote.Size = new System.Drawing.Size(316, 13);
			this.lblFileNameNote.TabIndex = 25;
			this.lblFileNameNote.Text = "Note";
			this.lblFileNameNote.Visible = false;
			// 
			// lblCustomFileName
			// 
			this.lblCustomFileName.AutoEllipsis = true;
			this.lblCustomFileName.Location = new System.Drawing.Point(17, 235);
			this.lblCustomFileName.MaximumSize = new System.Drawing.Size(600, 14);
			this.lblCustomFileName.Name = "lblCustomFileName";
			this.lblCustomFileName.Size = new System.Drawing.Size(600, 14);
			this.lblCustomFileName.TabIndex = 24;
			this.lblCustomFileName.Text = resources.GetString("lblCustomFileName.Text");
			this.lblCustomFileName.Visible = false;
			this.lblCustomFileName.MouseEnter += new System.EventHandler(this.lblCustomFileName_MouseEnter);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(17, 217);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(49, 13);
			this.label11.TabIndex = 23;
			this.label11.Text = "Sample:";
			this.label11.Visible = false;
			// 
			// cb_FileDatePattern
			// 
			this.cb_FileDatePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_FileDatePattern.FormattingEnabled = true;
			this.cb_FileDatePattern.Items.AddRange(new object[] {
			"Shooting day",
			"Processing day"});
			this.cb_FileDatePattern.Location = new System.Drawing.Point(287, 192);
			this.cb_FileDatePattern.Name = "cb_FileDatePattern";
			this.cb_FileDatePattern.Size = new System.Drawing.Size(131, 21);
			this.cb_FileDatePattern.TabIndex = 6;
			this.cb_FileDatePattern.SelectedIndexChanged += new System.EventHandler(this.cb_FileDatePattern_SelectedIndexChanged);
			// 
			// cb_FileDelimiter
			// 
			this.cb_FileDelimiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_FileDelimiter.FormattingEnabled = true;
			this.cb_FileDelimiter.Items.AddRange(new object[] {
			"None",
			"Bar",
			"Hyphen"});
			this.cb_FileDelimiter.Location = new System.Drawing.Point(492, 194);
			this.cb_FileDelimiter.Name = "cb_FileDelimiter";
			this.cb_FileDelimiter.Size = new System.Drawing.Size(89, 21);
			this.cb_FileDelimiter.TabIndex = 7;
			this.cb_FileDelimiter.SelectedIndexChanged += new System.EventHandler(this.cb_FileDelimiter_SelectedIndexChanged);
			// 
			// lblFileDelimiter
			// 
			this.lblFileDelimiter.AutoSize = true;
			this.lblFileDelimiter.Location = new System.Drawing.Point(439, 197);
			this.lblFileDelimiter.Name = "lblFileDelimiter";
			this.lblFileDelimiter.Size = new System.Drawing.Size(53, 13);
			this.lblFileDelimiter.TabIndex = 20;
			this.lblFileDelimiter.Text = "Delimiter:";
			// 
			// cb_FileDateFormat
			// 
			this.cb_FileDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_FileDateFormat.FormattingEnabled = true;
			this.cb_FileDateFormat.Items.AddRange(new object[] {
			"YYYYMMDD",
			"DDMMYYYY",
			"MMDDYYYY"});
			this.cb_FileDateFormat.Location = new System.Drawing.Point(141, 192);
			this.cb_FileDateFormat.Name = "cb_FileDateFormat";
			this.cb_FileDateFormat.Size = new System.Drawing.Size(131, 21);
			this.cb_FileDateFormat.TabIndex = 5;
			this.cb_FileDateFormat.SelectedIndexChanged += new System.EventHandler(this.cb_FileDateFormat_SelectedIndexChanged);
			// 
			// lblFileDateFormat
			// 
			this.lblFileDateFormat.AutoSize = true;
			this.lblFileDateFormat.Location = new System.Drawing.Point(15, 195);
			this.lblFileDateFormat.Name = "lblFileDateFormat";
			this.lblFileDateFormat.Size = new System.Drawing.Size(121, 13);
			this.lblFileDateFormat.TabIndex = 18;
			this.lblFileDateFormat.Text = "Date format:";
			// 
			// txtStart
			// 
			this.txtStart.Location = new System.Drawing.Point(141, 159);
			this.txtStart.MaxLength = 4;
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(292, 22);
			this.txtStart.TabIndex = 4;
			this.txtStart.Text = "1";
			this.txtStart.TextChanged += new System.EventHandler(this.txtStart_TextChanged);
			this.txtStart.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStart_KeyPress);
			this.txtStart.Leave += new System.EventHandler(this.txtStart_Leave);
			// 
			// txtDigit
			// 
			this.txtDigit.Location = new System.Drawing.Point(141, 130);
			this.txtDigit.MaxLength = 1;
			this.txtDigit.Name = "txtDigit";
			this.txtDigit.Size = new System.Drawing.Size(292, 22);
			this.txtDigit.TabIndex = 3;
			this.txtDigit.Text = "4";
			this.txtDigit.TextChanged += new System.EventHandler(this.txtDigit_TextChanged);
			this.txtDigit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDigit_KeyPress);
			this.txtDigit.Leave += new System.EventHandler(this.txtDigit_Leave);
			// 
			// lblNameFormatExample
			// 
			this.lblNameFormatExample.AutoSize = true;
			this.lblNameFormatExample.Location = new System.Drawing.Point(49, 160);
			this.lblNameFormatExample.Name = "lblNameFormatExample";
			this.lblNameFormatExample.Size = new System.Drawing.Size(31, 13);
			this.lblNameFormatExample.TabIndex = 6;
			this.lblNameFormatExample.Text = "Start";
			// 
			// lblDefaultNameFormat
			// 
			this.lblDefaultNameFormat.AutoSize = true;
			this.lblDefaultNameFormat.Location = new System.Drawing.Point(49, 134);
			this.lblDefaultNameFormat.Name = "lblDefaultNameFormat";
			this.lblDefaultNameFormat.Size = new System.Drawing.Size(95, 13);
			this.lblDefaultNameFormat.TabIndex = 5;
			this.lblDefaultNameFormat.Text = "Digits";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(17, 108);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(115, 13);
			this.label14.TabIndex = 4;
			this.label14.Text = "Counter";
			// 
			// txtExtraFileName
			// 
			this.txtExtraFileName.AcceptsReturn = true;
			this.txtExtraFileName.Location = new System.Drawing.Point(20, 77);
			this.txtExtraFileName.MaxLength = 35;
			this.txtExtraFileName.Name = "txtExtraFileName";
			this.txtExtraFileName.Size = new System.Drawing.Size(413, 22);
			this.txtExtraFileName.TabIndex = 2;
			this.txtExtraFileName.Text = "";
			this.txtExtraFileName.TextChanged += new System.EventHandler(this.txtExtraFileName_TextChanged);
			// 
			// lblSampleName
			// 
			this.lblSampleName.AutoSize = true;
			this.lblSampleName.Location = new System.Drawing.Point(17, 56);
			this.lblSampleName.Name = "lblSampleName";
			this.lblSampleName.Size = new System.Drawing.Size(56, 13);
			this.lblSampleName.TabIndex = 2;
			this.lblSampleName.Text = "Prefix";
			// 
			// btnAdvancedNameFolderSettings
			// 
			this.btnAdvancedNameFolderSettings.Location = new System.Drawing.Point(344, 43);
			this.btnAdvancedNameFolderSettings.Name = "btnAdvancedNameFolderSettings";
			this.btnAdvancedNameFolderSettings.Size = new System.Drawing.Size(89, 23);
			this.btnAdvancedNameFolderSettings.TabIndex = 1;
			this.btnAdvancedNameFolderSettings.Text = "Advanced";
			this.btnAdvancedNameFolderSettings.UseVisualStyleBackColor = true;
			this.btnAdvancedNameFolderSettings.Click += new System.EventHandler(this.btnAdvancedFilenameSettings_Click);
			// 
			// cb_FileName
			// 
			this.cb_FileName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_FileName.FormattingEnabled = true;
			this.cb_FileName.Location = new System.Drawing.Point(17, 16);
			this.cb_FileName.Name = "cb_FileName";
			this.cb_FileName.Size = new System.Drawing.Size(416, 21);
			this.cb_FileName.TabIndex = 0;
			this.cb_FileName.SelectedIndexChanged += new System.EventHandler(this.cb_FileName_SelectedIndexChanged);
			this.cb_FileName.MouseHover += new System.EventHandler(this.cb_FileName_MouseHover);
			// 
			// ucWizardOrganizeSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.mytabControl);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.Name = "ucWizardOrganizeSettings";
			this.Size = new System.Drawing.Size(750, 365);
			this.Load += new System.EventHandler(this.ucWizardOrganizeSettings_Load);
			this.mytabControl.ResumeLayout(false);
			this.mytabPage1.ResumeLayout(false);
			this.mytabPage1.PerformLayout();
			this.mytabPage2.ResumeLayout(false);
			this.mytabPage2.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Owns the image list and both tooltips, and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl mytabControl;
		private System.Windows.Forms.TabPage mytabPage1;
		private System.Windows.Forms.ComboBox cb_subfolderDatePatern;
		private System.Windows.Forms.ComboBox cb_Delimiter;
		private System.Windows.Forms.Label lblDateFormat;
		private System.Windows.Forms.ComboBox cb_subfolderDateFormat;
		private System.Windows.Forms.Label lblSampleFolder;
		private System.Windows.Forms.Label lblDefaultFolderOption;
		private System.Windows.Forms.Button btnAdvancedFolderSettings;
		/// <summary>
		/// Public, like cb_FileName, tv_example and lblCustomFileName, so code outside this control
		/// can reach these controls directly.
		/// </summary>
		public System.Windows.Forms.ComboBox cb_subfolderFormat;
		private System.Windows.Forms.Label lblSeparator;
		private System.Windows.Forms.Label lblDestination;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox textboxDestPath;
		private System.Windows.Forms.Label lblAboutSubfolder;
		private System.Windows.Forms.TabPage mytabPage2;
		private System.Windows.Forms.Label lblFileNameNote;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cb_FileDatePattern;
		private System.Windows.Forms.ComboBox cb_FileDelimiter;
		private System.Windows.Forms.Label lblFileDelimiter;
		private System.Windows.Forms.ComboBox cb_FileDateFormat;
		private System.Windows.Forms.Label lblFileDateFormat;
		private System.Windows.Forms.TextBox txtStart;
		private System.Windows.Forms.TextBox txtDigit;
		private System.Windows.Forms.Label lblNameFormatExample;
		private System.Windows.Forms.Label lblDefaultNameFormat;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtExtraFileName;
		private System.Windows.Forms.Label lblSampleName;
		private System.Windows.Forms.Button btnAdvancedNameFolderSettings;
		public System.Windows.Forms.ComboBox cb_FileName;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolTip toolTip2;
		/// <summary>
		/// The root node carries the destination path, and all preview folders hang below its
		/// program folder child.
		/// </summary>
		public System.Windows.Forms.TreeView tv_example;
		public System.Windows.Forms.Label lblCustomFileName;
	}
}
