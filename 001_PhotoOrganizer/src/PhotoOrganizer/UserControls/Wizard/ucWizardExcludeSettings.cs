/*
 * Backs the wizard page where the user excludes folders, file names and small files from
 * organizing. On load it fills the folder grid from csExcludedFolders, turns the stored minimum
 * size in bytes into a number plus a KB or MB unit, and fills the file grid by splitting the
 * comma-separated ExcludedFileNames of the wizard's local settings. Add and delete handlers keep
 * each grid in step with its store: folders go through csExcludedFolders, while file names are
 * edited as text in both the wizard's local settings and cGlobal.oOrganizeSettings, the latter
 * then saved by csXmlOperations. The size spinner and the unit picker both recompute MinFileSize
 * in bytes on each change, and most handlers return at once unless cGlobal.CurrentWizardView is
 * the exclude settings view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;

namespace PhotoOrganizer.UserControls.Wizard
{
	public partial class ucWizardExcludeSettings : UserControl
	{
		/// <summary>
		/// The bounds must be assigned before SetControlProperties runs, because it copies
		/// MaxFileSize into the spinner's Maximum, replacing the designer's 9999 with 1023.
		/// </summary>
		public ucWizardExcludeSettings()
		{
			InitializeComponent();
			// These are the bounds enforced by the Leave handler on the typed minimum size
			// (in MB the lower bound is 1).
			MaxFileSize = 1023;
			MinFileSize = 20;
			SetControlProperties();
			SetLabelsText();

			((TextBox)numericUpDownMinFileSize.Controls[1]).MaxLength = 4;

			((TextBox)numericUpDownMinFileSize.Controls[1]).KeyPress += new KeyPressEventHandler(ucMinFileSize_KeyPress);

			// Empty context menus replace the default ones, so no Paste item is offered on the
			// spinner or the unit picker; with the digit-only KeyPress filter and the MaxLength of
			// 4 on the spinner's inner edit box (taken as Controls[1]), this keeps typed input to
			// short whole numbers.
			numericUpDownMinFileSize.ContextMenu = new ContextMenu();
			domainUpDownFileSize.ContextMenu = new ContextMenu();

			// Turning shortcuts off blocks Ctrl+V and similar keys, so text reaches the box by
			// typing, where TextChanged and Leave check it.
			textBoxExcludeFileName.ShortcutsEnabled = false;
		}

		/// <summary>
		/// The minimum-size box takes values up to MaxFileSize (in the unit chosen beside it).
		/// </summary>
		private void SetControlProperties()
		{
			numericUpDownMinFileSize.Maximum = MaxFileSize;
		}

		/// <summary>
		/// Each label and button text comes from a cResourceManager key, and the fonts come from
		/// shared cGlobal fonts; the chained assignment below gives the reset button the same font
		/// for its normal, hover and pressed looks.
		/// </summary>
		private void SetLabelsText()
		{
			labelMinFileSize.Text = QuareRel.Engine.cResourceManager.LoadString("ExcludeFilesGreaterThanSize");
			labelExcludeFolder.Text = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolders");
			labelExcludedFileName.Text = QuareRel.Engine.cResourceManager.LoadString("ExcludeFileTypes");

			labelFileSize.Text = QuareRel.Engine.cResourceManager.LoadString("lblInfoFileTypes");
			bt_ResetFileNames.Text = QuareRel.Engine.cResourceManager.LoadString("btnReset");
			bt_AddExcludeFile.Text = QuareRel.Engine.cResourceManager.LoadString("btnAdd");
			bt_AddExcludedFolder.Text = QuareRel.Engine.cResourceManager.LoadString("btnAdd");

			labelExcludeFolder.Font = cGlobal.gfntSegoeUI13Bold;
			labelFileSize.Font = cGlobal.gfntSegoeUI11;
			labelExcludedFileName.Font = cGlobal.gfntSegoeUI13Bold;

			bt_ResetFileNames.Font = bt_ResetFileNames.NormalFont = bt_ResetFileNames.HoverFont = bt_ResetFileNames.DownFont = cGlobal.gfntSegoeUI11;
			labelMinFileSize.Font = cGlobal.gfntSegoeUI11;
			ExtMethods.SetThreeStateButtonFonts(bt_AddExcludedFolder, cGlobal.gfntSegoeUI13);
			ExtMethods.SetThreeStateButtonFonts(bt_AddExcludeFile, cGlobal.gfntSegoeUI13);
		}

		/// <summary>
		/// The stored MinFileSize is in bytes: below 1048576 (1 MB) it is shown in KB, otherwise in
		/// MB. For example 20480 shows as 20 with KB, and 5242880 shows as 5 with MB. Minimum is
		/// dropped to 0 first so that assigning Value does not fall below the spinner's current
		/// lower bound. Value is set before the unit, so if ValueChanged runs here, it converts
		/// with the unit still shown at that moment.
		/// </summary>
		private void ucWizardExcludeSettings_Load(object sender, EventArgs e)
		{
			LoadExcludedFolderList();
			if (AppForms.oWizard.localOrganizeSettings.MinFileSize < 1048576)
			{
				numericUpDownMinFileSize.Minimum = 0;
				numericUpDownMinFileSize.Value = AppForms.oWizard.localOrganizeSettings.MinFileSize / 1024;
				domainUpDownFileSize.SelectedIndex = 0;
			}
			else
			{
				numericUpDownMinFileSize.Minimum = 0;
				numericUpDownMinFileSize.Value = AppForms.oWizard.localOrganizeSettings.MinFileSize / 1048576;
				domainUpDownFileSize.SelectedIndex = 1;
			}
			LoadExcludedFileList();
		}

		/// <summary>
		/// Bounds for the number typed in the spinner, in the chosen unit and not in bytes; the
		/// constructor sets them to 1023 and 20.
		/// </summary>
		public int MaxFileSize;
		public int MinFileSize;

		/// <summary>
		/// Load excluded file list.
		/// </summary>
		private void LoadExcludedFileList()
		{
			// Rebuilds the file grid from the comma-separated ExcludedFileNames.
			// RemoveEmptyEntries drops the blanks left by doubled, leading or trailing commas, so
			// ",*.tmp,,a.*" gives two rows. A null or empty setting leaves the grid empty, and any
			// exception is logged rather than thrown.
			string[] strFile = null;
			try
			{
				if (dgv_ExcludeFile.Rows.Count > 0)
				{
					dgv_ExcludeFile.Rows.Clear();
				}
				if (AppForms.oWizard.localOrganizeSettings.ExcludedFileNames == null || string.IsNullOrEmpty(AppForms.oWizard.localOrganizeSettings.ExcludedFileNames))
				{
					return;
				}
				dgv_ExcludeFile.Rows.Clear();
				strFile = AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var file in strFile)
				{
					dgv_ExcludeFile.Rows.Add(new object[] { file });
				}
				dgv_ExcludeFile.ClearSelection();
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("LoadExcludedFileList: ", ex, false);
			}
			finally
			{
				strFile = null;
			}
		}

		/// <summary>
		/// Checks a chosen folder, then adds it to the folder grid and to csExcludedFolders; the
		/// returned text is a message for the caller to show and stays empty when there is nothing
		/// to report, including when the user answers No to a prompt. Each check runs only while
		/// isvalid is still true, in this order: exact duplicate in the exclude list, equal to a
		/// scan path, related to an excluded folder, then related to a scan path. With initialLoad
		/// true the row is added whatever the checks found, though the store only gets the path
		/// when it is not already there.
		/// </summary>
		public string addExcludFolderPath(string excludedFolder, bool initialLoad)
		{
			var returnMessage = string.Empty;
			bool isvalid = true;
			try
			{
				if (isvalid)
				{
					// SingleOrDefault throws when the exclude list holds this path more than once;
					// the exception is logged by the catch below and nothing is added.
					var path = csExcludedFolders.GetExcludedFolderList().Where(p => p == excludedFolder).SingleOrDefault();

					if (path != null)
					{
						isvalid = false;
						if (string.IsNullOrEmpty(returnMessage))
						{
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists");
						}
					}
				}
				
				if (isvalid)
				{
					// A folder equal to a scan path (compared after trimming) is only allowed in
					// system scan mode, and only if the user agrees to drop that scan path from
					// cGlobal.listScanPath and from the XML settings.
					var scanpath = cGlobal.listScanPath.Where(path => path.strPath == excludedFolder.Trim()).FirstOrDefault();
					if (scanpath != null)
					{
						if (AppForms.oWizard.localOrganizeSettings.IsSystemScan)
						{
							if (MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("ExcludeFolder"), cGlobal.GetProductName(), MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								isvalid = true;
								cGlobal.listScanPath.Remove(scanpath);
								csXmlOperations.removeXmlElement(scanpath.strPath);
							}
							else
							{
								isvalid = false;
							}
						}
						else
						{
							scanpath = null;
							isvalid = false;
							if (string.IsNullOrEmpty(returnMessage))
							{
								returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFoldeerForScan");
							}
						}
					}
				}
				if (isvalid)
				{
					// Each excluded folder p is tested with AppFunctions.isChildFolder; the first
					// match refuses the folder with the already-exists message and stops the loop.
					foreach (var p in csExcludedFolders.GetExcludedFolderList())
					{
						if (AppFunctions.isChildFolder(p, excludedFolder))
						{
							isvalid = false;
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists"); ;
							break;
						}
					}
				}
				
				if (isvalid)
				{
					// ToList iterates over a copy, so scan paths can be removed from
					// cGlobal.listScanPath inside the loop. Every matching scan path is handled on
					// its own, and isvalid ends as the outcome of the last match, so a No to a
					// later prompt overrides an earlier Yes.
					cGlobal.listScanPath.ToList().ForEach(delegate(cScanPaths p)
					{
						if (AppFunctions.isChildFolder(excludedFolder, p.strPath))
						{
							if (AppForms.oWizard.localOrganizeSettings.IsSystemScan)
							{
								if (MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("productScanFolder"), cGlobal.GetProductName(), MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									isvalid = true;
									cGlobal.listScanPath.Remove(p);
									csXmlOperations.removeXmlElement(p.strPath);
								}
								else
								{
									isvalid = false;
								}
							}
							else
							{
								isvalid = false;
								returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAsChild");
						    }
						}
					});
				}
				// The grid row is added first; the store lookup afterwards keeps csExcludedFolders
				// free of a second copy when initialLoad adds a path it already holds.
				if (isvalid || initialLoad)
				{
					if (!string.IsNullOrEmpty(excludedFolder))
					{
						dgv_ExcludedFolders.Rows.Add(new object[] { excludedFolder });
						if (csExcludedFolders.GetExcludedFolderList().Where(p => p == excludedFolder).SingleOrDefault() == null)
						{
							csExcludedFolders.AddFolderToExcludeList(excludedFolder);
						}
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("addExcludFolderPath: " + excludedFolder, ex, false);
			}
			return returnMessage;
		}

		/// <summary>
		/// Load excluded folder list.
		/// </summary>
		public void LoadExcludedFolderList()
		{
			// Replaces the grid rows with the current csExcludedFolders list; ClearSelection sits
			// after the try so no row starts selected, whether the list was empty, loaded or
			// failed.
			try
			{
				if (dgv_ExcludedFolders.Rows.Count > 0)
				{
					dgv_ExcludedFolders.Rows.Clear();
				}

				var list = csExcludedFolders.GetExcludedFolderList();
				if (list == null || list.Count() == 0)
				{
					return;
				}

				foreach (var p in list)
				{
					dgv_ExcludedFolders.Rows.Add(new object[] { p });
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("LoadExcludedFolderList: ", ex, false);
			}
			dgv_ExcludedFolders.ClearSelection();
		}

		/// <summary>
		/// Add Folder Button Click
		/// </summary>
		/// <param name="sender">object.</param>
		/// <param name="e">EventArgs.</param>
		private void bt_AddExcludedFolder_Click(object sender, EventArgs e)
		{
			// FolderSelectDialog.ShowDialog returns true only when a folder was chosen; any
			// message from addExcludFolderPath is shown as information and the grid already holds
			// the row on success.
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				FolderSelectDialog dialog = new FolderSelectDialog();
				dialog.Title = QuareRel.Engine.cResourceManager.LoadString("btnSelectExcludeFolder");
				if (dialog.ShowDialog(AppForms.oWizard.Handle))
				{
					var selFolder = dialog.FileName;
					var message = addExcludFolderPath(selFolder, false);
					if (!string.IsNullOrEmpty(message))
					{
						MessageBoxEx.Show(this, message, cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				return;
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("onBtResourceSelClick: ", ex, false);
			}
		}

		/// <summary>
		/// Remove Folder button click.
		/// </summary>
		/// <param name="sender">object.</param>
		/// <param name="e">EventArgs.</param>
		private void bt_DeleteExcludedFolder_Click(object sender, EventArgs e)
		{
			// Two passes: each selected path is removed from csExcludedFolders first, then the
			// selected rows are removed from the grid, so the store is updated while the rows and
			// their cell values still exist.
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				if (dgv_ExcludedFolders.Rows.Count > 0)
				{
					for (int i = 0; i < dgv_ExcludedFolders.SelectedRows.Count; i++ )
					{
						csExcludedFolders.RemoveFolderToExcludeList(dgv_ExcludedFolders.SelectedRows[i].Cells[0].Value.ToString());
					}
					foreach (DataGridViewRow row in dgv_ExcludedFolders.SelectedRows)
					{
						dgv_ExcludedFolders.Rows.Remove(row);
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("btn_BrowsResource_Click: ", ex, false);
			}
		}

		/// <summary>
		/// Turns the spinner number into bytes by the chosen unit: 20 with KB gives 20 * 1024 =
		/// 20480, and 5 with MB gives 5 * 1024 * 1024 = 5242880. The cast to long comes before the
		/// multiplications. Empty text is refilled from Value so the box does not stay blank.
		/// </summary>
		private void numericUpDownMinFileSize_ValueChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				if (numericUpDownMinFileSize.Text == "") numericUpDownMinFileSize.Text = numericUpDownMinFileSize.Value.ToString();
				if (domainUpDownFileSize.SelectedIndex == 1)
				{
					AppForms.oWizard.localOrganizeSettings.MinFileSize = (long)numericUpDownMinFileSize.Value * 1024 * 1024;
				}
				else AppForms.oWizard.localOrganizeSettings.MinFileSize = (long)numericUpDownMinFileSize.Value * 1024;
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("btn_BrowsMinSize_Click: " + Convert.ToString(sender), ex, false);
			}
		}

		private void numericUpDownMinFileSize_Leave(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			if (!int.TryParse(numericUpDownMinFileSize.Text, out _))
			{
				MessageBox.Show(AppForms.oWizard, QuareRel.Engine.cResourceManager.LoadString("PleaseEnterValidDuration"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The raw Text is checked because typed text may not yet be committed to Value.
				// Empty or non-numeric text (pasted, say) is reset to 20, and values outside the
				// unit's range (20 to 1023 for KB, 1 to 1023 for MB) are clamped to 1023 or 20.
				numericUpDownMinFileSize.Value = this.MinFileSize;
				numericUpDownMinFileSize.Text = numericUpDownMinFileSize.Value.ToString();
			}
			else if (Convert.ToInt32(numericUpDownMinFileSize.Text) > this.MaxFileSize)
			{
				MessageBox.Show(AppForms.oWizard, QuareRel.Engine.cResourceManager.LoadString("PleaseEnterValidDuration"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				numericUpDownMinFileSize.Value = this.MaxFileSize;
				numericUpDownMinFileSize.Text = numericUpDownMinFileSize.Value.ToString();
			}
			else if (Convert.ToInt32(numericUpDownMinFileSize.Text) < (domainUpDownFileSize.SelectedIndex == 1 ? 1 : this.MinFileSize))
			{
				MessageBox.Show(AppForms.oWizard, QuareRel.Engine.cResourceManager.LoadString("PleaseEnterValidDuration"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				numericUpDownMinFileSize.Value = this.MinFileSize;
				numericUpDownMinFileSize.Text = numericUpDownMinFileSize.Value.ToString();
			}
		}

		/// <summary>
		/// Switching the unit moves the spinner's Minimum to 1 for MB or 20 for KB and recomputes
		/// the bytes. A NumericUpDown lifts Value to a new Minimum above it, so 5 MB switched to KB
		/// becomes 20 KB, stored as 20480 bytes.
		/// </summary>
		private void domainUpDownFileSize_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				if (domainUpDownFileSize.SelectedIndex == 1)
				{
					numericUpDownMinFileSize.Minimum = 1;
					AppForms.oWizard.localOrganizeSettings.MinFileSize = (long)numericUpDownMinFileSize.Value * 1024 * 1024;
				}
				else
				{
					numericUpDownMinFileSize.Minimum = 20;
					AppForms.oWizard.localOrganizeSettings.MinFileSize = (long)numericUpDownMinFileSize.Value * 1024;
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("btn_BrowsMinSize_Click: " + Convert.ToString(sender), ex, false);
			}
		}

		/// <summary>
		/// Shaped like addExcludFolderPath but without prompts: a scan path equal to the folder, or
		/// a scan path related to it either way by AppFunctions.isChildFolder, refuses it. The last
		/// scan path loop runs even when an earlier check already failed, so its message, when set,
		/// replaces the earlier one. Accepted paths, or any non-empty path when initialLoad is
		/// true, go to the folder grid and csExcludedFolders.
		/// </summary>
		public string addExcludeFileNamePath(string excludedFolder, bool initialLoad)
		{
			var returnMessage = string.Empty;
			bool isvalid = true;
			try
			{
				if (isvalid)
				{
					var path = csExcludedFolders.GetExcludedFolderList().Where(p => p == excludedFolder).SingleOrDefault();

					if (path != null)
					{
						isvalid = false;
						if (string.IsNullOrEmpty(returnMessage))
						{
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists");
						}
					}
				}
				if (isvalid)
				{
					var scanpath = cGlobal.listScanPath.Where(path => path.strPath == excludedFolder.Trim()).FirstOrDefault();
					if (scanpath != null)
					{
						isvalid = false;
						if (string.IsNullOrEmpty(returnMessage))
						{
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists");
						}
					}
				}
				if (isvalid)
				{
					cGlobal.listScanPath.ForEach(delegate(cScanPaths p)
					{
						if (AppFunctions.isChildFolder(p.strPath, excludedFolder))
						{
							isvalid = false;
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists");
						}
					});
				}
				if (isvalid)
				{
					foreach (var p in csExcludedFolders.GetExcludedFolderList())
					{
						if (AppFunctions.isChildFolder(p, excludedFolder))
						{
							isvalid = false;
							returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAlreadyExists"); ;
							break;
						}
					}
				}
				cGlobal.listScanPath.ForEach(delegate(cScanPaths p)
				{
					if (AppFunctions.isChildFolder(excludedFolder, p.strPath))
					{
						isvalid = false;
						returnMessage = QuareRel.Engine.cResourceManager.LoadString("ExcludeFolderAsChild");
					}
				});
				if (isvalid || initialLoad)
				{
					if (!string.IsNullOrEmpty(excludedFolder))
					{
						dgv_ExcludedFolders.Rows.Add(new object[] { excludedFolder });
						if (csExcludedFolders.GetExcludedFolderList().Where(p => p == excludedFolder).SingleOrDefault() == null)
						{
							csExcludedFolders.AddFolderToExcludeList(excludedFolder);
						}
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("addExcludFolderPath: " + excludedFolder, ex, false);
			}
			return returnMessage;
		}

		/// <summary>
		/// Takes the trimmed text box entry, which must be non-empty and pass IsValidPath;
		/// otherwise the box is just cleared. A name without one of the listed endings gets ".*"
		/// added, so "thumbs" becomes "thumbs.*". The name is appended to both the wizard's local
		/// settings and cGlobal.oOrganizeSettings, and only the global copy is saved to XML.
		/// </summary>
		private void bt_AddExcludeFile_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			bool AlreadyExit = false;
			try
			{
				var fileName = textBoxExcludeFileName.Text.Trim();
				if (!string.IsNullOrEmpty(fileName) && IsValidPath(fileName))
				{
					if (!fileName.EndsWith(".jpg", StringComparison.CurrentCultureIgnoreCase) && !fileName.EndsWith(".bmp", StringComparison.CurrentCultureIgnoreCase) && !fileName.EndsWith(".???", StringComparison.CurrentCultureIgnoreCase))
					{
						fileName = fileName + ".*";
					}
					// All is used only as a loop: the lambda always returns true so every entry is
					// visited, and AlreadyExit is set when any entry equals the new name ignoring
					// case.
					AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).All(p =>
					{
						if (p.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
						{
							AlreadyExit = true;
						}
						return true;
					});
					if (AlreadyExit)
					{
						MessageBoxEx.Show(null, QuareRel.Engine.cResourceManager.LoadString("lblMsgForExistFileName"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					// Comma-separated input becomes one grid row and one appended entry per piece;
					// the duplicate check above compared the whole text, commas included.
					if (fileName.Contains(','))
					{
						string[] files = fileName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToArray();
						foreach (var file in files)
						{
							dgv_ExcludeFile.Rows.Add(new object[] { file });
							AppForms.oWizard.localOrganizeSettings.ExcludedFileNames = string.Format("{0},{1}", AppForms.oWizard.localOrganizeSettings.ExcludedFileNames, file);
							cGlobal.oOrganizeSettings.ExcludedFileNames = string.Format("{0},{1}", cGlobal.oOrganizeSettings.ExcludedFileNames, file);
						}
					}
					else
					{
						dgv_ExcludeFile.Rows.Add(new object[] { fileName });
						AppForms.oWizard.localOrganizeSettings.ExcludedFileNames = string.Format("{0},{1}", AppForms.oWizard.localOrganizeSettings.ExcludedFileNames, fileName);
						cGlobal.oOrganizeSettings.ExcludedFileNames = string.Format("{0},{1}", cGlobal.oOrganizeSettings.ExcludedFileNames, fileName);
						// Appending to an empty list leaves a leading comma, as "" becomes ",a.*",
						// so it is cut from both copies to give "a.*".
						if (AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.StartsWith(","))
						{
							AppForms.oWizard.localOrganizeSettings.ExcludedFileNames = AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Substring(1);
							cGlobal.oOrganizeSettings.ExcludedFileNames = cGlobal.oOrganizeSettings.ExcludedFileNames.Substring(1);
						}
					}

					textBoxExcludeFileName.ResetText();
					csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
				}
				else textBoxExcludeFileName.ResetText();
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("bt_AddExcludeFile_Click: " + Convert.ToString(sender), ex, false);
			}
		}

		/// <summary>
		/// Checks for invalid characters as * , ?
		/// </summary>
		/// <param name="name">name</param>
		/// <returns>false if invalid characters are found , other returns true.</returns>
		private bool IsValidPath(string name)
		{
			// Accepts the wildcards * and ? but refuses any other character that
			// Path.GetInvalidFileNameChars lists, showing a message before returning false. If the
			// check itself throws, the exception is logged and the name counts as valid.
			bool isValid = true;
			try
			{
				char[] invalidchars = Path.GetInvalidFileNameChars();
				invalidchars = invalidchars.Where(p => p != '*' && p != '?').ToArray();

				if (name.IndexOfAny(invalidchars) >= 0)
				{
					MessageBox.Show(AppForms.oWizard, QuareRel.Engine.cResourceManager.LoadString("PleaseEnterValidName"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("IsValidPath: ", ex, false);
			}
			return isValid;
		}

		private void bt_DeleteExcludedFile_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				if (dgv_ExcludeFile.Rows.Count > 0)
				{
					for (int i = 0; i < dgv_ExcludeFile.SelectedRows.Count; i++)
					{
						// A comma is put before the list, so the first name has a leading comma
						// too, and each name is removed together with its leading comma. Then a
						// stray comma left at either end is trimmed from both copies.
						AppForms.oWizard.localOrganizeSettings.ExcludedFileNames =
							string.Format(",{0}", AppForms.oWizard.localOrganizeSettings.ExcludedFileNames).Replace(string.Format(",{0}", dgv_ExcludeFile.SelectedRows[i].Cells[0].Value.ToString()), "");

						cGlobal.oOrganizeSettings.ExcludedFileNames =
							string.Format(",{0}", cGlobal.oOrganizeSettings.ExcludedFileNames).Replace(string.Format(",{0}", dgv_ExcludeFile.SelectedRows[i].Cells[0].Value.ToString()), "");
						// The global copy is trimmed on the strength of the local copy's ends, so
						// both strings must hold the same text for this to stay right. Deleting
						// "a.*" from "a.*,b.*" gives ",b.*" and then "b.*"; deleting "b.*" gives
						// ",a.*" and then "a.*".
						if (AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.EndsWith(","))
						{
							AppForms.oWizard.localOrganizeSettings.ExcludedFileNames = AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Remove(AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Length - 1);
							cGlobal.oOrganizeSettings.ExcludedFileNames = cGlobal.oOrganizeSettings.ExcludedFileNames.Remove(cGlobal.oOrganizeSettings.ExcludedFileNames.Length - 1);
						}
						else if (AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.StartsWith(","))
						{
							AppForms.oWizard.localOrganizeSettings.ExcludedFileNames = AppForms.oWizard.localOrganizeSettings.ExcludedFileNames.Substring(1);
							cGlobal.oOrganizeSettings.ExcludedFileNames = cGlobal.oOrganizeSettings.ExcludedFileNames.Substring(1);
						}
					}
					// The settings are saved once, after every selected name is removed from the
					// text, and only then are the rows removed from the grid.
					csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
					foreach (DataGridViewRow row in dgv_ExcludeFile.SelectedRows)
					{
						dgv_ExcludeFile.Rows.Remove(row);
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("bt_DeleteExcludeFile_Click: ", ex, false);
			}
		}

		/// <summary>
		/// Clears only the text box; the excluded file list is left as it is.
		/// </summary>
		private void bt_ResetFolder_Click(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			textBoxExcludeFileName.Text = "";
		}

		/// <summary>
		/// Shared by both panels: draws a one-pixel light grey border around the sender's client
		/// area, which the panels' one-pixel Padding keeps clear of the docked children.
		/// </summary>
		private void panelExcludeFolders_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				Control c = sender as Control;
				ControlPaint.DrawBorder(e.Graphics, c.ClientRectangle,
					Color.FromArgb(238, 238, 238), ButtonBorderStyle.Solid);
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("Panel Paint Event: ", ex, false);
			}
		}

		private void textBoxExcludeFileName_Leave(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			// IsValidPath shows its own message before the text is cleared.
			if (!IsValidPath(textBoxExcludeFileName.Text.Trim()))
			{
				textBoxExcludeFileName.ResetText();
			}
		}

		private void textBoxExcludeFileName_TextChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				string str = textBoxExcludeFileName.Text;
				if (str.Length > 0)
				{
					// Setting Text raises this handler again, so several leading commas or spaces
					// are stripped one per pass, each with its own message: ", x" becomes " x" and
					// then "x".
					if (str.Substring(0, 1) == "," || str.Substring(0, 1) == " ")
					{
						MessageBox.Show(QuareRel.Engine.cResourceManager.LoadString("FileTextBoxMsg"), cGlobal.GetProductNameFromDesc());
						textBoxExcludeFileName.Text = str.Substring(1);
					}
				}
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("FileTextBoxTextchanged: ", ex, false);
			}
		}

		private void dgv_ExcludedFolders_SelectionChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				// Only a selection the grid makes itself (a row added from the buttons) is
				// cleared: a row the user picks, by a click or a key, stays selected for the
				// delete button.
				if (Control.MouseButtons == MouseButtons.None && !dgv_ExcludedFolders.Focused)
					dgv_ExcludedFolders.ClearSelection();
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("dgv_ExcludedFolders_SelectionChanged: ", ex, false);
			}
		}

		private void dgv_ExcludedFile_SelectionChanged(object sender, EventArgs e)
		{
			if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewExcludeSettings)
			{
				return;
			}
			try
			{
				// Only a selection the grid makes itself (a row added from the buttons) is
				// cleared: a row the user picks, by a click or a key, stays selected for the
				// delete button.
				if (Control.MouseButtons == MouseButtons.None && !dgv_ExcludeFile.Focused)
					dgv_ExcludeFile.ClearSelection();
			}
			catch (Exception ex)
			{
				cGlobalSettings.oLogger.WriteLogException("dgv_ExcludedFile_SelectionChanged: ", ex, false);
			}
		}

		private void ucMinFileSize_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace get through, so a minus sign or
			// decimal point can't be typed and the box holds whole non-negative numbers.
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}
	}
}
