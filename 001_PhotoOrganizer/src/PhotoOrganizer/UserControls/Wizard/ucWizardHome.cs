/*
 * A Windows Forms control for the wizard's scan-source step. It keeps three records of the chosen
 * paths in step: the shared list cGlobal.listScanPath, the XML store written through
 * csXmlOperations, and the rows of the grid. Paths come in from the file dialog, the folder dialog
 * or drag and drop, and all of them pass through addValidScanPath, whose chain of checks ends in
 * addSelectedPath. Ticking, unticking and removing rows go through the three-argument
 * CellContentClick handler and CheckUncheckedScanPath, which also rebuild nodes in the options
 * tree. Most handlers do nothing unless the current wizard view is the import-photos view, and
 * failures are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using TalreLinUI.Properties;
using QuareRel.Engine;
using photo.ClassDictionary;

namespace PhotoOrganizer.UserControls.Wizard
{
    /// <summary>
    /// Grid columns are read by index across the class: 0 is the scan checkbox, 1 is the path cell
    /// holding both text and an icon, and 2 is the remove image. Each row's Tag carries its
    /// cEnums.ePathType. Where the Tag is not of that type, readers fall back to CAMERA_PATH.
    /// </summary>
    public class ucWizardHome : UserControl
    {
        /// <summary>
        /// Created in the constructor. addValidScanPath checks new paths against its three hard
        /// patterns (files) and against IsDirectoryIgnored (folders).
        /// </summary>
        public IgnoreRules ignoreRules;
        /// <summary>
        /// Created on first use. addPathToDataGrid adds each ticked folder row to it.
        /// AppendDirRecordsToList adds a folder only when it finds no match, comparing
        /// case-insensitively with a trailing backslash added to both sides.
        /// RemoveDirRecordsFromList removes by exact string.
        /// </summary>
        public List<string> ScanFoldersAddedInCurrentInstance;
        /// <summary>
        /// A template row cloned from row 0 before LoadPathsInDataGrid clears the grid. When the
        /// grid is empty, addPathToDataGrid clones this template so that new rows keep the same
        /// cell types. It stays null if the grid had no rows when it was loaded.
        /// </summary>
        private DataGridViewRow ObjDataGridViewRow;
        /// <summary>
        /// The point of the last MouseDown, in grid coordinates. The context menu opens at this
        /// point.
        /// </summary>
        private Point mouseLocation;

        private IContainer components;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private ToolStripMenuItem tsmiClearAll;
        private ToolStripMenuItem tsmiRemove;
        private ToolStripSeparator toolStripSeparator2;
        private TextAndImageColumn textAndImageColumn1;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private ToolStripMenuItem tsmiExcludeAll;
        private ToolStripMenuItem tsmiIncludeAll;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridView dataGridViewFileFolderList;
        private Panel pnlGrid;
        private Panel pnlContent;
        private Button btnSelectFolder;
        private Panel pnlMain;
        private OpenFileDialog openFileDialog;
        private ToolStripMenuItem tsmiOpenLocation;
        private ContextMenuStrip contextMenuFileFolder;
        private Button btnSelectFile;
        private TextAndImageColumn kntPathType;
        public RadioButton rb_ScanFolder;
        public RadioButton rb_ScanSystem;
        private Panel pnlGridHeader;
        private Label lblRemoveHeader;
        private Label lblPathHeader;
        private DataGridViewCheckBoxColumn colScan;
        private TextAndImageColumn colPath;
        private DataGridViewImageColumn ctmDelete;
        private Label lblTitle;

        /// <summary>
        /// InitializeComponent has to run first, because SetStringProperty and LoadFonts write to
        /// controls that it creates.
        /// </summary>
        public ucWizardHome()
        {
            InitializeComponent();
            ignoreRules = new IgnoreRules();
            mouseLocation = new Point();
            SetStringProperty();
            LoadFonts();
        }

        /// <summary>
        /// Replaces the text set in InitializeComponent with localised strings looked up by key.
        /// Because it runs after the layout is built, these strings are the ones the user sees.
        /// </summary>
        private void SetStringProperty()
        {
            rb_ScanFolder.Text = cResourceManager.LoadString("Scan File and Folder");
            rb_ScanSystem.Text = cResourceManager.LoadString("Scan Entire PC");
            btnSelectFolder.Text = cResourceManager.LoadString("Select Folder");
            btnSelectFile.Text = cResourceManager.LoadString("Select File");
            lblTitle.Text = cResourceManager.LoadString("Select Scan Source");
            tsmiOpenLocation.Text = cResourceManager.LoadString("Open Location");
            tsmiIncludeAll.Text = cResourceManager.LoadString("Include All");
            tsmiExcludeAll.Text = cResourceManager.LoadString("Exclude All");
            tsmiRemove.Text = cResourceManager.LoadString("Delete");
            tsmiClearAll.Text = cResourceManager.LoadString("Clear All");
        }

        /// <summary>
        /// Applies the shared cGlobal fonts: size 14 for the radio buttons and the two buttons, and
        /// one size-12 font shared by all five context-menu items through a chained assignment.
        /// </summary>
        public void LoadFonts()
        {
            rb_ScanFolder.Font = cGlobal.gfntSegoeUI14;
            rb_ScanSystem.Font = cGlobal.gfntSegoeUI14;

            btnSelectFolder.Font = cGlobal.gfntSegoeUI14;
            btnSelectFile.Font = cGlobal.gfntSegoeUI14;

            Font subTitleFonts = cGlobal.gfntSegoeUI12;

            tsmiOpenLocation.Font =
            tsmiIncludeAll.Font =
            tsmiExcludeAll.Font =
            tsmiClearAll.Font =
            tsmiRemove.Font = subTitleFonts;
        }


        /// <summary>
        /// Hooked to the control's Load event in InitializeComponent. Any failure while filling the
        /// grid is logged, and the control stays up with whatever rows it already had.
        /// </summary>
        private void ucDestination_Load(object sender, EventArgs e)
        {
            try
            {
                LoadPathsInDataGrid();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("ucDestination_Load", ex);
            }
        }

        /// <summary>
        /// Rebuilds the grid from cGlobal.listScanPath. The work only happens when the grid has at
        /// least one row. On first load, that row is the placeholder new row a DataGridView shows
        /// while AllowUserToAddRows is left at its default of true. Row 0 is cloned as the
        /// template, adding is turned off, and the grid is cleared. After that, a later call on an
        /// empty grid does nothing.
        /// </summary>
        public void LoadPathsInDataGrid()
        {
            List<string> operatedMappedDrives = null;
            try
            {
                if (dataGridViewFileFolderList.Rows.Count > 0)
                {
                    operatedMappedDrives = new List<string>();
                    // The clone has to be taken before Rows.Clear, because afterwards there is no
                    // row left to copy cell types from.
                    ObjDataGridViewRow = (DataGridViewRow)dataGridViewFileFolderList.Rows[0].Clone();

                    dataGridViewFileFolderList.AllowUserToAddRows = false;
                    dataGridViewFileFolderList.AllowUserToResizeColumns = false;
                    dataGridViewFileFolderList.Rows.Clear();

                    // Each stored path is added to the grid only, with addToXML and addToScanList
                    // both false. It already sits in the XML store and in listScanPath, and adding
                    // it again would make a second entry in each.
                    foreach (cScanPaths objScanPath in cGlobal.listScanPath)
                    {
                        addSelectedPath(objScanPath.isSelected, objScanPath.isImported, objScanPath.strPath, objScanPath.pathType, false, false);
                    }
                    // All is used only as a loop here: the lambda returns true, so every entry is
                    // visited. Each one is removed from both the scan list and the XML store.
                    if (operatedMappedDrives.Count > 0)
                        operatedMappedDrives.All(path =>
                        {
                            removePathFromList(path);
                            csXmlOperations.removeXmlElement(path);
                            return true;
                        });
                    // Brings the radio buttons and the visibility of the grid and buttons in line
                    // with IsSystemScan after loading.
                    UpdateScanOptionView();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LoadPathsInDataGrid", ex);
            }
            finally
            {
                // The local list is cleared and released on every exit path, including after a
                // logged exception.
                operatedMappedDrives?.Clear();
                operatedMappedDrives = null;
            }
        }

        /// <summary>
        /// Lets the user pick one or more files, but only in the import-photos view. FileName is
        /// reset so that the last selection is not shown again in the dialog. Paths the checks
        /// reject are only reported, through the message that addValidScanPath returns.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            // The filter only limits what the dialog offers. addValidScanPath still checks each
            // extension against cGlobal.ImageFileExtensionsList, so a file chosen some other way
            // is caught there.
            openFileDialog.Filter = "Image, movie and music Files| *.JPG; *.PNG; *.BITMAP; *.GIF; *.TIF; *.AVI; *.MPG; *.MOV; *.WMV; *.RM; *.MPEG4; *.MK4; *.MPEG2; *.M2TS; *.MKV; *.MP4; *.3GP; *.MP3;...";
            openFileDialog.Multiselect = true;
            openFileDialog.FileName = "";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string errMsg = addValidScanPath(openFileDialog.FileNames);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        MessageBoxEx.Show(this, errMsg, cGlobal.GetProductName(),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("btnSelectFile_Click", ex);
                }
            }
        }

        /// <summary>
        /// The dialog is owned by the wizard window's handle. Every entry in FileNames is passed to
        /// the same validation as dropped and picked files.
        /// </summary>
        private void btnSelectfolder_Click(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            FolderSelectDialog objFolderSelectDialog = new FolderSelectDialog();
            objFolderSelectDialog.Title = cResourceManager.LoadString("Select Folder");

            if (objFolderSelectDialog.ShowDialog(AppForms.oWizard.Handle))
            {
                string errMsg = addValidScanPath(objFolderSelectDialog.FileNames);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageBoxEx.Show(this, errMsg, cGlobal.GetProductName(),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }


        /// <summary>
        /// Checks each candidate path in turn and carries a single isValid flag through the checks.
        /// A path that passes every check is added at once through addSelectedPath and also noted
        /// for the batch updates made after the loop. Nearly every failing check overwrites errMsg,
        /// so the returned text belongs to the last rejection. For example, with a duplicate first
        /// and a bad extension second, the extension message is returned. An empty return means
        /// nothing was rejected with a message.
        /// </summary>
        public string addValidScanPath(string[] listOfSelectedPath, bool isImported = false)
        {
            string errMsg = string.Empty;
            List<string> listOfexcludedPath = null;

            List<string> directoryPaths = null;
            List<string> filePaths = null;

            DirectoryInfo dirInfo = null;


            try
            {
                // Takes a snapshot of the ticked folder paths and ticked file paths into two
                // shared globals. Within this method, listDefaultExcludePaths therefore holds the
                // folders already ticked for scanning. The inner finally clears the snapshot
                // again.
                cGlobal.listDefaultExcludePaths =
                           cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.DIR_PATH).Select(p => p.strPath).ToList();
                cGlobal.listTempExcludedFiles =
                        cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.FILE_PATH).Select(p => p.strPath).ToList();

                int errorCount = 0;
                foreach (var newPath in listOfSelectedPath)
                {
                    // A path that is neither an existing directory nor an existing file keeps
                    // isValid false. It is skipped with no message.
                    cEnums.ePathType pathType = cEnums.ePathType.FILE_PATH;
                    bool isValid = false;

                    if (Directory.Exists(newPath))
                    {
                        pathType = cEnums.ePathType.DIR_PATH;
                        isValid = true;
                    }
                    else if (File.Exists(newPath))
                    {
                        if (cGlobal.scannerRules == null)
                            cGlobal.scannerRules = new ScannerRules(1, 1);

                        // Path.GetExtension keeps the leading dot, so the regex is matched against
                        // strings such as ".jpg".
                        Regex v_regExSearchPattern = cGlobal.scannerRules.CreateRegexExp(cGlobal.ImageFileExtensionsList, true);
                        if (v_regExSearchPattern.IsMatch(Path.GetExtension(newPath)))
                        {
                            isValid = true;
                        }
                        else
                        {
                            // A bad extension ends the checks for this path at once through
                            // continue. Its message replaces any earlier one.
                            errorCount++;
                            errMsg = cResourceManager.LoadString("Invalid image/video/audio file type is specified. Supported file types: .jpg, .jpeg, .png, .gif, .tif, .tiff, .bitmap, .avi, .mpg, .wmv, .mov, .mp4, .3gp, .mkv, .rm, .mp3.");
                            continue;
                        }

                    }
                    if (isValid)
                    {
                        string unc = csMappedDrive.GetUNCPath(newPath);
                        if (newPath != unc)
                        {
                            string serverPath = csMappedDrive.ip;// Get UNC server path
                            Path.GetPathRoot(unc).Replace("\\", "").StartsWith(serverPath);
                        }
                        // The duplicate test compares the stored strings exactly against the
                        // trimmed new path, so it is case-sensitive. Paths accepted earlier in the
                        // same batch are already in listScanPath, so a path dropped twice in one
                        // batch is caught on its second pass. This message is only set when no
                        // earlier one exists.
                        if (cGlobal.listScanPath.Where(path => path.strPath == newPath.Trim())
                                          .FirstOrDefault() != null)
                        {
                            isValid = false;
                            if (string.IsNullOrEmpty(errMsg))
                                errMsg = cResourceManager.LoadString("Path already exists in the list.");
                        }

                    }
                    if (isValid)
                    {

                        // The excluded-folder list is read again for each path. A match is made on
                        // trimmed, case-sensitive equality.
                        listOfexcludedPath = new List<string>();

                        foreach (string p in csExcludedFolders.GetExcludedFolderList())
                        {
                            listOfexcludedPath.Add(p);
                        }

                        var isPresent = listOfexcludedPath.Where(p => p.Trim().Equals(newPath.Trim()))
                                                          .FirstOrDefault();
                        if (isPresent != null)
                        {
                            // If the user answers Yes, the folder is taken out of both the local
                            // copy and the persisted exclude list, and checking goes on. If the
                            // user answers No, the path is rejected with no message.
                            if (MessageBox.Show(cResourceManager.LoadString("Specified folder is in excluded list. Remove the selected folder from the exclude list and add it for scanning?"), cGlobal.GetProductName(), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                isValid = true;
                                listOfexcludedPath.Remove(isPresent);
                                csExcludedFolders.RemoveFolderToExcludeList(isPresent);

                            }
                            else
                            {
                                isValid = false;
                            }
                            isPresent = null;
                        }

                    }
                    // This tests the new path against the ticked-folder snapshot taken at the
                    // start of the method.
                    if (isValid && AppFunctions.isDefaultExcludePath(newPath, cGlobal.listDefaultExcludePaths))
                    {
                        errMsg = cResourceManager.LoadString("The specified folder is a system exclude folder.");
                        isValid = false;
                    }

                    if (isValid)
                    {
                        // The new path is compared with every scan path, ticked or not. A fresh
                        // ToList is taken for each candidate, so folders accepted earlier in this
                        // batch take part in the comparison. The first relation that
                        // AppFunctions.isChildFolder reports stops the loop.
                        foreach (var path in cGlobal.listScanPath.Select(p => p.strPath).ToList())
                        {
                            if (AppFunctions.isChildFolder(path, newPath))
                            {
                                isValid = false;

                                errMsg = cResourceManager.LoadString("Cannot add another folder that contains existing scan folders.");
                                break;
                            }
                        }

                    }

                    if (isValid)
                    {
                        // This runs on the local copy, which no longer holds a folder the user
                        // just agreed to stop excluding.
                        foreach (var path in listOfexcludedPath)
                        {
                            if (AppFunctions.isChildFolder(path, newPath))
                            {
                                isValid = false;
                                errMsg = cResourceManager.LoadString("Cannot add another folder that contains existing excluded folders.");
                                break;
                            }
                        }
                    }

                    if (isValid)
                    {
                        // The same containment test is made against the ticked-folder snapshot,
                        // with its own message.
                        foreach (var path in cGlobal.listDefaultExcludePaths)
                        {
                            if (AppFunctions.isChildFolder(path, newPath))
                            {
                                isValid = false;

                                errMsg = cResourceManager.LoadString("Cannot add system excluded folder or a subfolder of system exclude folder.");
                                break;
                            }
                        }
                    }

                    if (isValid)
                    {
                        // File paths are lowercased before they are matched against the three hard
                        // patterns, and a null pattern is skipped. Folder paths go to
                        // IsDirectoryIgnored with their case unchanged. One shared message covers
                        // both kinds.
                        if (pathType == cEnums.ePathType.FILE_PATH)
                        {
                            string f = newPath.ToLower();
                            //If matching a file rule, warn / stop user
                            if ((this.ignoreRules.IgnoreFileHardPattern != null && this.ignoreRules.IgnoreFileHardPattern.IsMatch(f)) ||
                                (this.ignoreRules.IgnoreExtensionHardPattern != null && this.ignoreRules.IgnoreExtensionHardPattern.IsMatch(f)) ||
                                (this.ignoreRules.IgnorePathHardPattern != null && this.ignoreRules.IgnorePathHardPattern.IsMatch(f)))
                            {
                                isValid = false;
                            }
                        }
                        else
                            if (pathType == cEnums.ePathType.DIR_PATH)
                        {
                            if (this.ignoreRules.IsDirectoryIgnored(newPath))
                            {
                                isValid = false;
                            }
                        }

                        if (!isValid)
                        {
                            errMsg = cResourceManager.LoadString("Scan path contains ignore files, folders or a path");
                        }
                    }




                    if (isValid)
                    {
                        // A hidden path is rejected unless its Parent is null. A drive root such
                        // as C:\ has no parent, so a hidden root can still be chosen.
                        dirInfo = new DirectoryInfo(newPath);
                        if ((dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)//Prevent that user select Hidden Folder

                            if (dirInfo.Parent != null)

                            {
                                errMsg = cResourceManager.LoadString("System Error. Cannot select a hidden or system folder (except root drive).");
                                isValid = false;
                            }

                    }

                    // Rejects a path whose access control list cannot be read. See CheckForFolder.
                    if (isValid && CheckForFolder(newPath) == false)
                    {
                        errMsg = cResourceManager.LoadString("System Error. For security reasons, this folder cannot be selected. If you permit & own this folder, please provide the permission to proceed");
                        isValid = false;
                    }

                    if (isValid)
                    {
                        // Accepted paths are sorted by type for the batch updates, then added
                        // ticked to the scan list, the XML store and the grid. Adding a grid row
                        // raises RowsAdded, which refreshes the wizard buttons.
                        if (pathType == cEnums.ePathType.DIR_PATH)
                        {
                            if (directoryPaths == null)
                                directoryPaths = new List<string>();

                            directoryPaths.Add(newPath);
                        }
                        else if (pathType == cEnums.ePathType.FILE_PATH)
                        {
                            if (filePaths == null)
                                filePaths = new List<string>();

                            filePaths.Add(newPath);
                        }

                        addSelectedPath(true, isImported, newPath, pathType);
                    }
                }
                // Runs once, after all candidates have been checked. Folders are appended to the
                // recorded set, and any existing file causes a single rebuild of the date-taken
                // tree. The finally clears the snapshot even if an append step throws.
                try
                {
                    if (directoryPaths != null && directoryPaths.Count > 0)
                        this.AppendDirRecordsToList(directoryPaths, true);

                    if (filePaths != null && filePaths.Count > 0)
                        this.AppendFileRecordsToList(filePaths);
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("Drag & drop UpdateDirRecords", ex);
                }
                finally
                {
                    cGlobal.listDefaultExcludePaths.Clear();
                    cGlobal.listTempExcludedFiles = null;
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addScanPath", ex);
            }
            finally
            {
                // The local exclude copy is released whatever the outcome. errMsg still holds the
                // last message set before any logged exception.
                if (listOfexcludedPath != null)
                { listOfexcludedPath.Clear(); }
                listOfexcludedPath = null;
                dirInfo = null;
            }
            return errMsg;
        }

        /// <summary>
        /// Returns true when the directory's access control list can be read.
        /// UnauthorizedAccessException means the user lacks permission. On a platform without ACLs,
        /// the fallback lists the folder's entries, and a file, or any path that is not a
        /// directory, passes. Any other exception is not caught here and reaches the caller's
        /// catch.
        /// </summary>
        private bool CheckForFolder(string path)
        {
            try
            {
                var theDirectoryInfo = new DirectoryInfo(path);

                // This call will throw an exception on failure
                theDirectoryInfo.GetAccessControl();

                // if we're here, the ACL was retrieved successfully
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // the error is due to an access permissions problem
                return false;
            }
            catch (PlatformNotSupportedException)
            {
                // No ACL to read on this platform (Mono): a folder that can be listed, or a file,
                // is allowed the same way.
                try { if (Directory.Exists(path)) Directory.GetFileSystemEntries(path); return true; }
                catch (UnauthorizedAccessException) { return false; }
            }
        }
        /// <summary>
        /// Writes to the stores in order: scan list, XML, then grid. The flags let
        /// LoadPathsInDataGrid rebuild only the grid from stores that are already filled. An
        /// exception stops the later steps and is logged, so the earlier stores keep the entry.
        /// </summary>
        public void addSelectedPath(bool isSelected, bool isImported, string pathSelected, cEnums.ePathType pathType, bool addToXML = true, bool addToScanList = true)
        {
            try
            {
                if (addToScanList)
                    addPathToScanList(isSelected, isImported, pathSelected, pathType);
                if (addToXML)
                    csXmlOperations.addXmlElement(isSelected, isImported, pathSelected, pathType);
                addPathToDataGrid(isSelected, pathSelected, pathType);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addSelectedPath", ex);
            }
        }

        /// <summary>
        /// Appends an entry without any duplicate check. Callers such as addValidScanPath must test
        /// listScanPath first.
        /// </summary>
        public void addPathToScanList(bool isSelected, bool isImported, string pathSelected, cEnums.ePathType pathType)
        {
            cScanPaths objScanLocation = null;
            try
            {
                objScanLocation = new cScanPaths();
                objScanLocation.pathType = pathType;
                objScanLocation.strPath = pathSelected;
                objScanLocation.isSelected = isSelected;
                objScanLocation.isImported = isImported;
                cGlobal.listScanPath.Add(objScanLocation);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addScanPath", ex);
            }
            finally
            {
                if (objScanLocation != null)
                    objScanLocation = null;
            }
        }

        /// <summary>
        /// Builds the row by cloning an existing one, so that column 1 keeps its TextAndImageCell
        /// type. Row 0 is used when the grid has rows, and the saved template is used when it is
        /// empty. The checkbox and the path are set before the row is added, and the Tag stores the
        /// path type for later handlers.
        /// </summary>
        public void addPathToDataGrid(bool isSelected, string pathSelected, cEnums.ePathType pathType)
        {
            DataGridViewRow newDataRow = null;
            try
            {
                newDataRow = dataGridViewFileFolderList.Rows.Count > 0 ? (DataGridViewRow)dataGridViewFileFolderList.Rows[0].Clone() : (DataGridViewRow)ObjDataGridViewRow.Clone();
                newDataRow.Cells[0].Value = isSelected;
                newDataRow.Cells[1].Value = pathSelected;
                newDataRow.Tag = pathType;
                dataGridViewFileFolderList.Rows.Add(newDataRow);
                // The icon is set on the last row, the one just added. Camera rows get a third
                // icon.
                if (pathType == cEnums.ePathType.FILE_PATH)
                {
                    ((TextAndImageCell)dataGridViewFileFolderList.Rows[dataGridViewFileFolderList.Rows.Count - 1].Cells[1]).Image = Resources.include_image_icon;
                }
                else if (pathType == cEnums.ePathType.DIR_PATH)
                {
                    ((TextAndImageCell)dataGridViewFileFolderList.Rows[dataGridViewFileFolderList.Rows.Count - 1].Cells[1]).Image = Resources.folder_path;
                    // Only ticked folders are recorded. A folder accepted by addValidScanPath is
                    // recorded here first, so the later AppendDirRecordsToList call finds it
                    // already present and does not add it again.
                    if (isSelected)
                    {
                        if (ScanFoldersAddedInCurrentInstance == null) ScanFoldersAddedInCurrentInstance = new List<string>();
                        ScanFoldersAddedInCurrentInstance.Add(pathSelected);
                    }
                }
                else if (pathType == cEnums.ePathType.CAMERA_PATH)
                {
                    ((TextAndImageCell)dataGridViewFileFolderList.Rows[dataGridViewFileFolderList.Rows.Count - 1].Cells[1]).Image = Resources.media_browser;
                }


            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("addPathToDataGrid", ex);
            }
            finally
            {
                if (newDataRow != null)
                {
                    newDataRow.Dispose();
                    newDataRow = null;
                }
            }
        }

        /// <summary>
        /// Clears the shared abort flag, then records each existing folder not seen before. The
        /// comparison adds a trailing backslash to both sides and ignores case. For example,
        /// "D:\Pics" matches a stored "d:\pics\", so it is skipped. Folders that no longer exist
        /// are skipped without notice.
        /// </summary>
        public void AppendDirRecordsToList(IEnumerable<string> FolderPaths, bool showProgress = false)
        {
            List<string> SUPPORTED_DIRECTORIES = null;
            cGlobal.abortNow = false;
            try
            {
                foreach (string DirectoryPath in FolderPaths)
                {
                    if (System.IO.Directory.Exists(@DirectoryPath))
                    {
                        string path = string.Empty;
                        if (this.ScanFoldersAddedInCurrentInstance != null && this.ScanFoldersAddedInCurrentInstance.Count > 0)
                            path = this.ScanFoldersAddedInCurrentInstance.Where(
                                (p) => string.Compare(FileFunctions.AddBackSlash(p), FileFunctions.AddBackSlash(DirectoryPath), true) == 0
                                ).FirstOrDefault();

                        // An empty result means no recorded folder matched, so the path is new for
                        // this instance.
                        if (string.IsNullOrEmpty(path))
                        {
                            //add working directory to paths list
                            if (SUPPORTED_DIRECTORIES == null)
                                SUPPORTED_DIRECTORIES = new List<string>();

                            SUPPORTED_DIRECTORIES.Add(@DirectoryPath);
                            if (this.ScanFoldersAddedInCurrentInstance == null)
                                this.ScanFoldersAddedInCurrentInstance = new List<string>();

                            this.ScanFoldersAddedInCurrentInstance.Add(@DirectoryPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("AppendDirRecordsToList", ex);
            }
        }
        /// <summary>
        /// Files ticked again come back into the result: as when a file is unticked, the
        /// date-taken tree is rebuilt, once for the batch, if any of the files still exists.
        /// </summary>
        public void AppendFileRecordsToList(IEnumerable<string> FilePaths)
        {
            try
            {
                // Null input, or a batch where no file exists any more, leaves the tree as it is.
                // Any stops at the first file it finds.
                if (FilePaths != null && FilePaths.Any(p => System.IO.File.Exists(p)))
                    AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("AppendFileRecordsToList", ex);
            }
        }
        /// <summary>
        /// Removes each folder from the recorded set by exact, case-sensitive string. A recorded
        /// "C:\Pics\" is therefore not removed by "C:\Pics". The date-taken tree is rebuilt
        /// afterwards even when the set is null or empty.
        /// </summary>
        public void RemoveDirRecordsFromList(IEnumerable<string> FolderPaths)
        {
            try
            {
                if (this.ScanFoldersAddedInCurrentInstance != null && this.ScanFoldersAddedInCurrentInstance.Count > 0)
                    foreach (string DirectoryPath in FolderPaths)
                    {
                        this.ScanFoldersAddedInCurrentInstance.Remove(@DirectoryPath);
                    }

                AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("RemoveDirRecordsFromList", ex);
            }
        }

        /// <summary>
        /// Single throws when there is no match or more than one. That exception is logged and
        /// leaves the list unchanged. The stored strings are compared with the trimmed argument.
        /// </summary>
        private void removePathFromList(string selectedPath)
        {
            try
            {
                cScanPaths objScanLocation = cGlobal.listScanPath.Where(path => path.strPath == selectedPath.Trim()).Single();
                if (objScanLocation != null)
                {
                    cGlobal.listScanPath.Remove(objScanLocation);
                    objScanLocation = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("removeSelectedPath", ex);
            }
        }

        /// <summary>
        /// Sets isSelected on the first entry whose path equals the trimmed argument. An unknown
        /// path is ignored.
        /// </summary>
        private void alterListScanPath(string SelectedPath, bool newSelectedstatus)
        {
            try
            {
                cScanPaths objScanLocation = cGlobal.listScanPath.Where(path => path.strPath == SelectedPath.Trim()).FirstOrDefault();
                if (objScanLocation != null)
                {
                    objScanLocation.isSelected = newSelectedstatus;
                    objScanLocation = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("alterListScanPath", ex);
            }
        }

        /// <summary>
        /// Applies a new tick state to one row. It sets the entry in the scan list, the grid
        /// checkbox and the XML store, then updates the options tree. Unticking removes the folder
        /// node for every path type, and then, for a folder, removes it from the records (which
        /// rebuilds the tree) or, for a file, rebuilds the tree directly. Ticking appends the
        /// folder or file. Camera rows get neither follow-up step.
        /// </summary>
        public void CheckUncheckedScanPath(DataGridViewRow dataRow, bool checkedState, bool CalledfromContextMenu = false)
        {

            try
            {
                if (dataRow == null) return;
                // A null path cell throws here. The exception is logged and nothing is changed.
                String SelectedPath = dataRow.Cells[1].Value.ToString();

                cEnums.ePathType pathType = cEnums.ePathType.CAMERA_PATH;
                if (dataRow.Tag is cEnums.ePathType)
                {
                    pathType = (cEnums.ePathType)dataRow.Tag;
                }

                bool isChecked = checkedState;

                String currentPath = dataRow.Cells[1].Value.ToString();
                if (!CalledfromContextMenu)
                {
                    // Refreshes the shared snapshots before the stores change. Context-menu
                    // callers skip this.
                    cGlobal.listDefaultExcludePaths =
                         cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.DIR_PATH).Select(p => p.strPath).ToList();
                    cGlobal.listTempExcludedFiles =
                            cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.FILE_PATH).Select(p => p.strPath).ToList();
                }

                //update the property
                alterListScanPath(currentPath, isChecked);

                //update the grid
                dataRow.Cells[0].Value = isChecked;
                //update data stored in xml
                csXmlOperations.alterXmlElement(dataRow.Cells[1].Value.ToString(), isChecked, false);

                if (isChecked == false)
                {
                    //stop scan all the child node, remove the root node.
                    AppForms.oOptions.oOptionsTree.removeFolderNode(SelectedPath);
                    if (!CalledfromContextMenu)
                        if (pathType == cEnums.ePathType.DIR_PATH)
                            this.RemoveDirRecordsFromList(new List<String>() { SelectedPath });
                        else if (pathType == cEnums.ePathType.FILE_PATH)
                            AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);

                }
                else if (isChecked == true)
                {
                    // Only the ticking branch clears the snapshot again, after the append has used
                    // it.
                    if (!CalledfromContextMenu)
                    {
                        if (pathType == cEnums.ePathType.DIR_PATH)
                            this.AppendDirRecordsToList(new List<String>() { SelectedPath }, true);
                        else if (pathType == cEnums.ePathType.FILE_PATH)
                            this.AppendFileRecordsToList(new List<String>() { SelectedPath });

                        //clear the list
                        cGlobal.listDefaultExcludePaths.Clear();
                        cGlobal.listTempExcludedFiles = null;
                    }
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CheckUncheckedScanPath", ex);
            }

        }

        /// <summary>
        /// Finds the row by case-insensitive path, sets its checkbox and calls RefreshEdit so that
        /// a checkbox still being edited shows the new value. It then applies the same steps as the
        /// row overload. An unknown path returns with nothing changed.
        /// </summary>
        public void CheckUncheckedScanPath(string scanPath, bool checkedState, bool CalledfromContextMenu = false)
        {

            try
            {
                DataGridViewRow dataRow = null;
                foreach (DataGridViewRow row in dataGridViewFileFolderList.Rows)
                {
                    if (string.Compare(row.Cells[1].Value.ToString(), scanPath, true) == 0)
                    {
                        ((DataGridViewCheckBoxCell)row.Cells[0]).Value = checkedState;
                        dataRow = row;
                        dataGridViewFileFolderList.RefreshEdit();
                        break;
                    }
                }
                if (dataRow == null) return;
                String SelectedPath = dataRow.Cells[1].Value.ToString();

                cEnums.ePathType pathType = cEnums.ePathType.CAMERA_PATH;
                if (dataRow.Tag is cEnums.ePathType)
                {
                    pathType = (cEnums.ePathType)dataRow.Tag;
                }

                bool isChecked = checkedState;

                String currentPath = dataRow.Cells[1].Value.ToString();
                if (!CalledfromContextMenu)
                {
                    cGlobal.listDefaultExcludePaths =
                         cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.DIR_PATH).Select(p => p.strPath).ToList();
                    cGlobal.listTempExcludedFiles =
                            cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.FILE_PATH).Select(p => p.strPath).ToList();
                }

                //update the property
                alterListScanPath(currentPath, isChecked);

                //update the grid
                dataRow.Cells[0].Value = isChecked;
                //update data stored in xml
                csXmlOperations.alterXmlElement(dataRow.Cells[1].Value.ToString(), isChecked, false);

                if (isChecked == false)
                {
                    //stop scan all the child node, remove the root node.
                    AppForms.oOptions.oOptionsTree.removeFolderNode(SelectedPath);
                    if (!CalledfromContextMenu)
                        if (pathType == cEnums.ePathType.DIR_PATH)
                            this.RemoveDirRecordsFromList(new List<String>() { SelectedPath });
                        else if (pathType == cEnums.ePathType.FILE_PATH)
                            AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);

                }
                else if (isChecked == true)
                {
                    if (!CalledfromContextMenu)
                    {
                        if (pathType == cEnums.ePathType.DIR_PATH)
                            this.AppendDirRecordsToList(new List<String>() { SelectedPath }, true);
                        else if (pathType == cEnums.ePathType.FILE_PATH)
                            this.AppendFileRecordsToList(new List<String>() { SelectedPath });

                        //clear the list
                        cGlobal.listDefaultExcludePaths.Clear();
                        cGlobal.listTempExcludedFiles = null;
                    }
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CheckUncheckedScanPath", ex);
            }

        }

        /// <summary>
        /// Accepting every effect lets the drop go through. AllowDrop is turned on for the grid in
        /// InitializeComponent.
        /// </summary>
        private void dataGridViewFileFolderList_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Only Explorer-style file-drop data is handled, and it goes through the same validation
        /// as the dialogs. Unlike the button handlers, this one makes no wizard-view check.
        /// </summary>
        public void doDragDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string errMsg = addValidScanPath((string[])e.Data.GetData(DataFormats.FileDrop, false));
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MessageBox.Show(errMsg, cGlobal.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Raised for each row added, including every row LoadPathsInDataGrid restores, so the
        /// import/organize and footer buttons reflect the current row count.
        /// </summary>
        private void dataGridViewFileFolderList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

            AppForms.oOptions.showImportOrganizeButton();
            AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
        }


        /// <summary>
        /// The same refresh as RowsAdded, so that removing the last row updates the wizard buttons.
        /// </summary>
        void dataGridViewFileFolderList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            AppForms.oOptions.showImportOrganizeButton();
            AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
        }

        /// <summary>
        /// A double click is routed through the same three-argument handler as a single click.
        /// </summary>
        private void dataGridViewFileFolderList_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            dataGridViewFileFolderList_CellContentClick(sender, e, false);
        }

        private void dataGridViewFileFolderList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            dataGridViewFileFolderList_CellContentClick(sender, e, false);
        }

        /// <summary>
        /// Decides what to do from the clicked column's HeaderText. "remove" is column 2 and "scan"
        /// is column 0, both taken from enum names in InitializeComponent. Clicks on the path
        /// column fall through and do nothing. A header click gives RowIndex -1, which throws and
        /// is logged.
        /// </summary>
        private void dataGridViewFileFolderList_CellContentClick(object sender, DataGridViewCellEventArgs e, bool CalledfromContextMenu)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            try
            {
                DataGridView senderDataGridView = (System.Windows.Forms.DataGridView)sender;
                DataGridViewRow dataRow = senderDataGridView.Rows[e.RowIndex];
                String SelectedPath = dataRow.Cells[1].Value.ToString();
                if (dataRow == null) return;

                cEnums.ePathType pathType = cEnums.ePathType.CAMERA_PATH;
                if (dataRow.Tag is cEnums.ePathType)
                {
                    pathType = (cEnums.ePathType)dataRow.Tag;
                }


                // Removal order: scan list, XML, grid row, then the tree node for folders.
                // Removing the grid row raises RowsRemoved before the footer refresh below.
                if (dataGridViewFileFolderList.Columns[e.ColumnIndex].HeaderText == cEnums.eDataGridViewFileFolderColumnNames.remove.ToString())//Remove Scan Location
                {
                    removePathFromList(SelectedPath);
                    csXmlOperations.removeXmlElement(SelectedPath);
                    dataGridViewFileFolderList.Rows.RemoveAt(e.RowIndex);
                    if (pathType == cEnums.ePathType.DIR_PATH)
                        AppForms.oOptions.oOptionsTree.removeFolderNode(SelectedPath);

                    if (!CalledfromContextMenu)
                    {
                        cGlobal.listDefaultExcludePaths =
                       cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.DIR_PATH).Select(p => p.strPath).ToList();
                        cGlobal.listTempExcludedFiles =
                                cGlobal.listScanPath.Where(p => p.isSelected && p.pathType == cEnums.ePathType.FILE_PATH).Select(p => p.strPath).ToList();
                        if (pathType == cEnums.ePathType.DIR_PATH)
                            this.RemoveDirRecordsFromList(new List<String>() { SelectedPath });
                    }
                    AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
                }
                else if (senderDataGridView.Columns[e.ColumnIndex].HeaderText == cEnums.eDataGridViewFileFolderColumnNames.scan.ToString())
                {
                    // Value still holds the state from before this click, so its negation is the
                    // state the user asked for. The include-all and exclude-all items use this to
                    // flip rows without a real click.
                    bool isChecked = (bool)dataRow.Cells[e.ColumnIndex].Value;

                    CheckUncheckedScanPath(dataRow, !isChecked, CalledfromContextMenu);
                    AppForms.oOptions.showImportOrganizeButton();
                    AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("dataGridViewFileFolderList_CellContentClick0", ex);
            }
        }

        /// <summary>
        /// Selects the clicked row for any mouse button. A right click opens the context menu at
        /// the point stored by MouseDown. Clicking a header gives RowIndex -1, which throws and is
        /// logged.
        /// </summary>
        private void dataGridViewFileFolderList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            try
            {
                dataGridViewFileFolderList.Rows[e.RowIndex].Selected = true;
                if (e.Button == MouseButtons.Right)
                {
                    contextMenuFileFolder.Show(this.dataGridViewFileFolderList, mouseLocation);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("dataGridViewFileFolderList_CellMouseClick", ex);
            }
        }

        /// <summary>
        /// Drops on the grid share doDragDrop with any other caller of that public method.
        /// </summary>
        private void dataGridViewFileFolderList_DragDrop(object sender, DragEventArgs e)
        {
            doDragDrop(e);
        }

        /// <summary>
        /// Stored here because CellMouseClick uses it to place the context menu.
        /// </summary>
        private void dataGridViewFileFolderList_MouseDown(object sender, MouseEventArgs e)
        {
            mouseLocation = e.Location;
        }

        private void dataGridViewFileFolderList_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

        }

        private void dataGridViewFileFolderList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewFileFolderList_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// Draws a 1-pixel border in the same colour as the grid lines. The panel's 1-pixel padding
        /// leaves room for it.
        /// </summary>
        private void pnlGrid_Paint(object sender, PaintEventArgs e)
        {
            //Draw a light border line around the grid panel.
            ControlPaint.DrawBorder(e.Graphics, pnlGrid.ClientRectangle, Color.FromArgb(238, 238, 238),
                ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Invalidates the control on resize so that it is repainted.
        /// </summary>
        private void pnlGrid_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Wired only to rb_ScanSystem. The two radio buttons share a container, so this fires both
        /// when whole-PC scan is chosen and when it is left. Setting Checked to the value it
        /// already has raises no event, so the write inside UpdateScanOptionView does not call this
        /// handler again.
        /// </summary>
        private void rb_ScanOption_CheckedChanged(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;
            try
            {
                if (rb_ScanSystem.Checked)
                {
                    AppForms.oWizard.localOrganizeSettings.IsSystemScan = true;
                }
                else
                {
                    AppForms.oWizard.localOrganizeSettings.IsSystemScan = false;
                }

                UpdateScanOptionView();
                AppForms.oWizard.ucWizBorder.ucWizFooter.ShowFooterButton();

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("rb_ScanOption_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Reads IsSystemScan from the wizard settings. Whole-PC scan hides the grid and both pick
        /// buttons, and the other choice shows them. The matching radio button is checked to agree.
        /// </summary>
        private void UpdateScanOptionView()
        {
            if (AppForms.oWizard.localOrganizeSettings.IsSystemScan)
            {
                pnlGrid.Visible = false;
                btnSelectFolder.Visible = false;
                btnSelectFile.Visible = false;
                rb_ScanSystem.Checked = true;
            }
            else
            {
                pnlGrid.Visible = true;
                btnSelectFolder.Visible = true;
                btnSelectFile.Visible = true;
                rb_ScanFolder.Checked = true;
            }
        }

        /// <summary>
        /// Opens Explorer with "/select," so that the file or folder is highlighted inside its
        /// parent window. The first selected row is used; if no row is selected, the lookup throws
        /// and is logged. A missing path produces a file or folder message, and camera rows get
        /// none.
        /// </summary>
        private void fileFolderDataGridContext_sourceFolderVisit(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            ProcessStartInfo startInfo = null;
            try
            {
                int currentRowIndex = dataGridViewFileFolderList.SelectedRows[0].Index;

                //open folder corresponding to the source scan path

                string path = dataGridViewFileFolderList.Rows[currentRowIndex].Cells[1].Value.ToString();

                if (System.IO.File.Exists(path) || System.IO.Directory.Exists(path))
                {
                    string arg = string.Format("/select,\"" + path + "\"", new object[0]);
                    startInfo = new ProcessStartInfo("explorer", arg);
                    System.Diagnostics.Process.Start(startInfo);
                }
                else
                {
                    if (dataGridViewFileFolderList.Rows[currentRowIndex].Tag is cEnums.ePathType)
                    {
                        cEnums.ePathType pathType = (cEnums.ePathType)dataGridViewFileFolderList.Rows[currentRowIndex].Tag;
                        if (pathType == cEnums.ePathType.FILE_PATH)
                        {
                            MessageBoxEx.Show(AppForms.oWizard, cResourceManager.LoadString("The selected file to scan does not exist"), cGlobal.GetProductName(),
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (pathType == cEnums.ePathType.DIR_PATH)
                        {
                            MessageBoxEx.Show(AppForms.oWizard, cResourceManager.LoadString("The selected folder to scan does not exist"), cGlobal.GetProductName(),
                              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_sourceFolderVisit", ex);
            }
            finally
            {
                if (startInfo != null)
                {
                    startInfo = null;
                }
            }
        }

        /// <summary>
        /// Ticks every unticked row by sending a synthetic click on column 0 through the click
        /// handler. EditedFormattedValue is read so that a checkbox still being edited counts with
        /// its pending state. RefreshEdit and Refresh then repaint the grid once all rows are done.
        /// </summary>
        private void fileFolderDataGridContext_fileScanInclude(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            DataGridViewCellEventArgs cellEventArgs = null;
            try
            {
                ControlExtensions.UIThread(this, () =>
                {
                    try
                    {
                        //check every unchecked scan path
                        foreach (DataGridViewRow row in dataGridViewFileFolderList.Rows)
                        {
                            if (!(bool)row.Cells[0].EditedFormattedValue)
                            {
                                cellEventArgs = new DataGridViewCellEventArgs(0, row.Index);
                                dataGridViewFileFolderList_CellContentClick(dataGridViewFileFolderList, cellEventArgs);
                            }
                        }
                        dataGridViewFileFolderList.RefreshEdit();
                        dataGridViewFileFolderList.Refresh();
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_fileScanInclude", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_fileScanInclude", ex);
            }
            finally
            {
                if (cellEventArgs != null)
                    cellEventArgs = null;
            }
        }

        /// <summary>
        /// The mirror of include-all: every ticked row gets a synthetic column-0 click, which
        /// unticks it through the same path.
        /// </summary>
        private void fileFolderDataGridContext_fileScanExclude(object sender, EventArgs e)
        {
            if (cGlobal.CurrentWizardView != cClientEnum.eWizardView.eViewImportPhotos)
                return;

            DataGridViewCellEventArgs cellEventArgs = null;
            try
            {
                ControlExtensions.UIThread(this, () =>
                {
                    try
                    {
                        //uncheck every checked scan path
                        foreach (DataGridViewRow row in dataGridViewFileFolderList.Rows)
                        {
                            if ((bool)row.Cells[0].EditedFormattedValue)
                            {
                                cellEventArgs = new DataGridViewCellEventArgs(0, row.Index);
                                dataGridViewFileFolderList_CellContentClick(dataGridViewFileFolderList, cellEventArgs);
                            }
                        }
                        dataGridViewFileFolderList.RefreshEdit();
                        dataGridViewFileFolderList.Refresh();
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_fileScanExclude", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_fileScanExclude", ex);
            }
            finally
            {
                if (cellEventArgs != null)
                    cellEventArgs = null;
            }
        }

        /// <summary>
        /// Removes the selected row by sending a synthetic click on column 2, the "remove" column,
        /// so it gets the same cleanup as the row's delete icon.
        /// </summary>
        private void fileFolderDataGridContext_sourceRemove(object sender, EventArgs e)
        {
            DataGridViewCellEventArgs cellEventArgs = null;
            try
            {
                ControlExtensions.UIThread(this, () =>
                {
                    try
                    {
                        int currentRowIndex = dataGridViewFileFolderList.SelectedRows[0].Index;
                        cellEventArgs = new DataGridViewCellEventArgs(2, currentRowIndex);
                        dataGridViewFileFolderList_CellContentClick(this.dataGridViewFileFolderList, cellEventArgs);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_sourceRemove", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_sourceRemove", ex);
            }
            finally
            {
                if (cellEventArgs != null)
                    cellEventArgs = null;
            }
        }

        /// <summary>
        /// Removes row 0 over and over until the grid is empty. Each pass relies on the click
        /// handler removing that row, so the count drops by one each time.
        /// </summary>
        private void fileFolderDataGridContext_fileScanClear(object sender, EventArgs e)
        {
            DataGridViewCellEventArgs cellEventArgs = null;
            try
            {
                ControlExtensions.UIThread(this, () =>
                {
                    while (dataGridViewFileFolderList.Rows.Count > 0)
                    {
                        cellEventArgs = new DataGridViewCellEventArgs(2, 0);
                        dataGridViewFileFolderList_CellContentClick(this.dataGridViewFileFolderList, cellEventArgs);
                    }
                });
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("fileFolderDataGridContext_fileScanClear", ex);
            }
            finally
            {
                if (cellEventArgs != null)
                    cellEventArgs = null;
            }
        }

        /// <summary>
        /// Chooses the remove icon as each cell is painted. If the file or folder no longer exists,
        /// a "missing" image and a tooltip are shown. Otherwise the normal or highlighted delete
        /// image is used, depending on row selection. The file system is checked every time this
        /// cell is formatted.
        /// </summary>
        private void dataGridViewFileFolderList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            if (dataGridViewFileFolderList.Columns[e.ColumnIndex].Name == "ctmDelete")
            {
                bool isDirNotFound = false;
                // A row with no path value keeps the normal delete image.
                if (dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1].Value != null)
                {
                    string strPath = dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1].Value.ToString();

                    cEnums.ePathType pathType = cEnums.ePathType.CAMERA_PATH;
                    if (dataGridViewFileFolderList.Rows[e.RowIndex].Tag is cEnums.ePathType)
                    {
                        pathType = (cEnums.ePathType)dataGridViewFileFolderList.Rows[e.RowIndex].Tag;
                    }

                    if (pathType == cEnums.ePathType.FILE_PATH)
                    {
                        if (!System.IO.File.Exists(strPath))
                        {
                            e.Value = Resources.folder_deletexd;
                            isDirNotFound = true;
                            dataGridViewFileFolderList.Rows[e.RowIndex].Cells[2].ToolTipText
                                = cResourceManager.LoadString("The selected source files to scan does not exist");
                        }
                    }
                    else if (pathType == cEnums.ePathType.DIR_PATH)
                    {
                        if (!System.IO.Directory.Exists(strPath))
                        {
                            e.Value = Resources.folder_deletexd;
                            isDirNotFound = true;
                            dataGridViewFileFolderList.Rows[e.RowIndex].Cells[2].ToolTipText
                             = cResourceManager.LoadString("The selected folder to scan does not exist");
                        }
                    }
                }
                if (!isDirNotFound)
                {
                    //Set the image of the button for this cell       
                    if (dataGridViewFileFolderList.Rows[e.RowIndex].Selected)
                        e.Value = Resources.delete_h;
                    else
                        e.Value = Resources.delete;
                }
            }
            if (dataGridViewFileFolderList.Columns[e.ColumnIndex].Name == "kntPathType")
            {
                cEnums.ePathType pathType = cEnums.ePathType.CAMERA_PATH;
                if (dataGridViewFileFolderList.Rows[e.RowIndex].Tag is cEnums.ePathType)
                {
                    pathType = (cEnums.ePathType)dataGridViewFileFolderList.Rows[e.RowIndex].Tag;
                }
                if (dataGridViewFileFolderList.Rows[e.RowIndex].Selected)
                {
                    //row selected

                    if (pathType == cEnums.ePathType.DIR_PATH)
                    {
                        ((TextAndImageCell)dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1]).Image = Resources.folder_path_h;
                    }
                    else if (pathType == cEnums.ePathType.FILE_PATH)
                    {

                        ((TextAndImageCell)dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1]).Image = Resources.include_image_icon_h;
                    }
                }
                else
                {
                    if (pathType == cEnums.ePathType.DIR_PATH)
                        ((TextAndImageCell)dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1]).Image = Resources.folder_path;
                    else if (pathType == cEnums.ePathType.FILE_PATH)
                        ((TextAndImageCell)dataGridViewFileFolderList.Rows[e.RowIndex].Cells[1]).Image = Resources.include_image_icon;

                }
            }
        }

        /// <summary>
        /// Disposes the components container, which owns the context menu, before the base control
        /// cleans up its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires its events. The column order (colScan, colPath,
        /// ctmDelete) fixes the indexes 0, 1 and 2 used throughout the class. The "scan" and
        /// "remove" header texts come from enum names that the click handler compares against.
        /// Texts set here are replaced by SetStringProperty in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucWizardHome));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.tsmiClearAll = new ToolStripMenuItem();
            this.tsmiRemove = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            this.tsmiExcludeAll = new ToolStripMenuItem();
            this.tsmiIncludeAll = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.dataGridViewFileFolderList = new DataGridView();
            this.colScan = new DataGridViewCheckBoxColumn();
            this.colPath = new TextAndImageColumn();
            this.ctmDelete = new DataGridViewImageColumn();
            this.pnlGrid = new Panel();
            this.pnlGridHeader = new Panel();
            this.lblRemoveHeader = new Label();
            this.lblPathHeader = new Label();
            this.pnlContent = new Panel();
            this.lblTitle = new Label();
            this.btnSelectFile = new Button();
            this.btnSelectFolder = new Button();
            this.rb_ScanFolder = new RadioButton();
            this.rb_ScanSystem = new RadioButton();
            this.pnlMain = new Panel();
            this.openFileDialog = new OpenFileDialog();
            this.tsmiOpenLocation = new ToolStripMenuItem();
            this.contextMenuFileFolder = new ContextMenuStrip(this.components);
            this.kntPathType = new TextAndImageColumn();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.dataGridViewFileFolderList).BeginInit();
            this.pnlGrid.SuspendLayout();
            this.pnlGridHeader.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.contextMenuFileFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsmiClearAll
            // 
            this.tsmiClearAll.Name = "tsmiClearAll";
            this.tsmiClearAll.Size = new Size(189, 22);
            this.tsmiClearAll.Text = "Set as Cover";
            this.tsmiClearAll.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmiClearAll.Click += new EventHandler(this.fileFolderDataGridContext_fileScanClear);
            // 
            // tsmiRemove
            // 
            this.tsmiRemove.Name = "tsmiRemove";
            this.tsmiRemove.Size = new Size(189, 22);
            this.tsmiRemove.Text = "Delete";
            this.tsmiRemove.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmiRemove.Click += new EventHandler(this.fileFolderDataGridContext_sourceRemove);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(186, 6);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle1.ForeColor = Color.White;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle1.SelectionForeColor = Color.White;
            this.dataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewImageColumn1.HeaderText = "Remove";
            this.dataGridViewImageColumn1.Image = (Image)resources.GetObject("dataGridViewImageColumn1.Image");
            this.dataGridViewImageColumn1.MinimumWidth = 35;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn1.ToolTipText = "Remove";
            // 
            // tsmiExcludeAll
            // 
            this.tsmiExcludeAll.Name = "tsmiExcludeAll";
            this.tsmiExcludeAll.Size = new Size(189, 22);
            this.tsmiExcludeAll.Text = "Edit Path";
            this.tsmiExcludeAll.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmiExcludeAll.Click += new EventHandler(this.fileFolderDataGridContext_fileScanExclude);
            // 
            // tsmiIncludeAll
            // 
            this.tsmiIncludeAll.Name = "tsmiIncludeAll";
            this.tsmiIncludeAll.Size = new Size(189, 22);
            this.tsmiIncludeAll.Text = "Browse";
            this.tsmiIncludeAll.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmiIncludeAll.Click += new EventHandler(this.fileFolderDataGridContext_fileScanInclude);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(186, 6);
            // 
            // dataGridViewFileFolderList
            // 
            this.dataGridViewFileFolderList.AllowDrop = true;
            this.dataGridViewFileFolderList.AllowUserToDeleteRows = false;
            this.dataGridViewFileFolderList.AllowUserToResizeColumns = false;
            this.dataGridViewFileFolderList.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(255, 251, 255);
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = Color.FromArgb(74, 74, 74);
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = Color.White;
            this.dataGridViewFileFolderList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewFileFolderList.BackgroundColor = Color.White;
            this.dataGridViewFileFolderList.BorderStyle = BorderStyle.None;
            this.dataGridViewFileFolderList.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridViewFileFolderList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.FromArgb(248, 243, 247);
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            dataGridViewCellStyle3.ForeColor = Color.FromArgb(72, 72, 72);
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(248, 243, 247);
            dataGridViewCellStyle3.SelectionForeColor = Color.FromArgb(72, 72, 72);
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridViewFileFolderList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewFileFolderList.ColumnHeadersHeight = 25;
            this.dataGridViewFileFolderList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewFileFolderList.ColumnHeadersVisible = false;
            this.dataGridViewFileFolderList.Columns.AddRange(new DataGridViewColumn[] {
            this.colScan,
            this.colPath,
            this.ctmDelete});
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.White;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            dataGridViewCellStyle4.ForeColor = Color.FromArgb(74, 74, 74);
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = Color.White;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.dataGridViewFileFolderList.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewFileFolderList.EnableHeadersVisualStyles = false;
            this.dataGridViewFileFolderList.GridColor = Color.FromArgb(238, 238, 238);
            this.dataGridViewFileFolderList.Location = new Point(1, 25);
            this.dataGridViewFileFolderList.MultiSelect = false;
            this.dataGridViewFileFolderList.Name = "dataGridViewFileFolderList";
            this.dataGridViewFileFolderList.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = Color.White;
            dataGridViewCellStyle5.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            dataGridViewCellStyle5.ForeColor = Color.FromArgb(74, 74, 74);
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = Color.White;
            this.dataGridViewFileFolderList.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewFileFolderList.RowTemplate.Height = 27;
            this.dataGridViewFileFolderList.ScrollBars = ScrollBars.Vertical;
            this.dataGridViewFileFolderList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFileFolderList.Size = new Size(718, 176);
            this.dataGridViewFileFolderList.TabIndex = 13;
            this.dataGridViewFileFolderList.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewFileFolderList_CellContentClick);
            this.dataGridViewFileFolderList.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewFileFolderList_CellContentDoubleClick);
            this.dataGridViewFileFolderList.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewFileFolderList_CellFormatting);
            this.dataGridViewFileFolderList.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewFileFolderList_CellMouseClick);
            this.dataGridViewFileFolderList.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridViewFileFolderList_RowsAdded);
            this.dataGridViewFileFolderList.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridViewFileFolderList_RowsRemoved);
            this.dataGridViewFileFolderList.DragDrop += new DragEventHandler(this.dataGridViewFileFolderList_DragDrop);
            this.dataGridViewFileFolderList.DragEnter += new DragEventHandler(this.dataGridViewFileFolderList_DragEnter);
            this.dataGridViewFileFolderList.MouseDown += new MouseEventHandler(this.dataGridViewFileFolderList_MouseDown);
            // 
            // colScan
            // 
            this.colScan.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle6.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle6.ForeColor = Color.White;
            dataGridViewCellStyle6.NullValue = false;
            dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle6.SelectionForeColor = Color.White;
            this.colScan.DefaultCellStyle = dataGridViewCellStyle6;
            this.colScan.HeaderText = cEnums.eDataGridViewFileFolderColumnNames.scan.ToString();
            this.colScan.MinimumWidth = 45;
            this.colScan.Name = "colScan";
            this.colScan.Resizable = DataGridViewTriState.False;
            this.colScan.Width = 45;
            // 
            // colPath
            // 
            this.colPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colPath.HeaderText = "Path";
            this.colPath.Image = null;
            this.colPath.Name = "colPath";
            this.colPath.ReadOnly = true;
            this.colPath.Resizable = DataGridViewTriState.False;
            this.colPath.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ctmDelete
            // 
            this.ctmDelete.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle7.Font = new Font("Segoe UI", 9F);
            dataGridViewCellStyle7.ForeColor = Color.White;
            dataGridViewCellStyle7.NullValue = null;
            dataGridViewCellStyle7.SelectionBackColor = Color.FromArgb(94, 93, 95);
            dataGridViewCellStyle7.SelectionForeColor = Color.White;
            this.ctmDelete.DefaultCellStyle = dataGridViewCellStyle7;
            this.ctmDelete.HeaderText = cEnums.eDataGridViewFileFolderColumnNames.remove.ToString();
            this.ctmDelete.Image = (Image)resources.GetObject("ctmDelete.Image");
            this.ctmDelete.MinimumWidth = 60;
            this.ctmDelete.Name = "ctmDelete";
            this.ctmDelete.Resizable = DataGridViewTriState.False;
            this.ctmDelete.ToolTipText = "Remove";
            this.ctmDelete.Width = 60;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Anchor = AnchorStyles.None;
            this.pnlGrid.AutoSize = true;
            this.pnlGrid.Controls.Add(this.pnlGridHeader);
            this.pnlGrid.Controls.Add(this.dataGridViewFileFolderList);
            this.pnlGrid.Location = new Point(12, 102);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Padding = new Padding(1);
            this.pnlGrid.Size = new Size(723, 205);
            this.pnlGrid.TabIndex = 27;
            this.pnlGrid.Paint += new PaintEventHandler(this.pnlGrid_Paint);
            this.pnlGrid.Resize += new EventHandler(this.pnlGrid_Resize);
            // 
            // pnlGridHeader
            // 
            this.pnlGridHeader.BackColor = Color.FromArgb(248, 243, 247);
            this.pnlGridHeader.Controls.Add(this.lblRemoveHeader);
            this.pnlGridHeader.Controls.Add(this.lblPathHeader);
            this.pnlGridHeader.Dock = DockStyle.Top;
            this.pnlGridHeader.Location = new Point(1, 1);
            this.pnlGridHeader.Name = "pnlGridHeader";
            this.pnlGridHeader.Size = new Size(721, 25);
            this.pnlGridHeader.TabIndex = 14;
            // 
            // lblRemoveHeader
            // 
            this.lblRemoveHeader.AutoSize = true;
            this.lblRemoveHeader.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblRemoveHeader.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblRemoveHeader.Location = new Point(664, 4);
            this.lblRemoveHeader.Name = "lblRemoveHeader";
            this.lblRemoveHeader.Size = new Size(54, 15);
            this.lblRemoveHeader.TabIndex = 1;
            this.lblRemoveHeader.Text = "Remove";
            // 
            // lblPathHeader
            // 
            this.lblPathHeader.AutoSize = true;
            this.lblPathHeader.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblPathHeader.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblPathHeader.Location = new Point(41, 5);
            this.lblPathHeader.Name = "lblPathHeader";
            this.lblPathHeader.Size = new Size(32, 15);
            this.lblPathHeader.TabIndex = 0;
            this.lblPathHeader.Text = "Path";
            // 
            // pnlContent
            // 
            this.pnlContent.BackColor = Color.Transparent;
            this.pnlContent.Controls.Add(this.lblTitle);
            this.pnlContent.Controls.Add(this.btnSelectFile);
            this.pnlContent.Controls.Add(this.btnSelectFolder);
            this.pnlContent.Controls.Add(this.rb_ScanFolder);
            this.pnlContent.Controls.Add(this.pnlGrid);
            this.pnlContent.Controls.Add(this.rb_ScanSystem);
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.pnlContent.Location = new Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new Size(750, 365);
            this.pnlContent.TabIndex = 19;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblTitle.Location = new Point(8, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(302, 19);
            this.lblTitle.TabIndex = 34;
            this.lblTitle.Text = "Select Scan Source";
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Anchor = AnchorStyles.None;
            this.btnSelectFile.BackColor = Color.FromArgb(226, 226, 226);
            this.btnSelectFile.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnSelectFile.FlatAppearance.BorderSize = 0;
            this.btnSelectFile.FlatStyle = FlatStyle.Flat;
            this.btnSelectFile.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnSelectFile.ForeColor = Color.Black;
            this.btnSelectFile.Location = new Point(158, 316);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new Size(127, 31);
            this.btnSelectFile.TabIndex = 32;
            this.btnSelectFile.Text = "Select Folder";
            this.btnSelectFile.UseVisualStyleBackColor = false;
            this.btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Anchor = AnchorStyles.None;
            this.btnSelectFolder.BackColor = Color.FromArgb(226, 226, 226);
            this.btnSelectFolder.FlatAppearance.BorderColor = Color.FromArgb(174, 174, 174);
            this.btnSelectFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFolder.FlatStyle = FlatStyle.Flat;
            this.btnSelectFolder.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnSelectFolder.ForeColor = Color.Black;
            this.btnSelectFolder.Location = new Point(13, 316);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new Size(127, 31);
            this.btnSelectFolder.TabIndex = 31;
            this.btnSelectFolder.Text = "Select File";
            this.btnSelectFolder.UseVisualStyleBackColor = false;
            this.btnSelectFolder.Click += new EventHandler(this.btnSelectfolder_Click);
            // 
            // rb_ScanFolder
            // 
            this.rb_ScanFolder.AutoSize = true;
            this.rb_ScanFolder.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.rb_ScanFolder.ForeColor = Color.Black;
            this.rb_ScanFolder.Location = new Point(12, 62);
            this.rb_ScanFolder.Name = "rb_ScanFolder";
            this.rb_ScanFolder.Size = new Size(97, 23);
            this.rb_ScanFolder.TabIndex = 28;
            this.rb_ScanFolder.Text = "Scan File and Folder";
            this.rb_ScanFolder.UseVisualStyleBackColor = true;
            // 
            // rb_ScanSystem
            // 
            this.rb_ScanSystem.AutoSize = true;
            this.rb_ScanSystem.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.rb_ScanSystem.ForeColor = Color.Black;
            this.rb_ScanSystem.Location = new Point(12, 40);
            this.rb_ScanSystem.Name = "rb_ScanSystem";
            this.rb_ScanSystem.Size = new Size(206, 23);
            this.rb_ScanSystem.TabIndex = 27;
            this.rb_ScanSystem.Text = "Scan Entire PC";
            this.rb_ScanSystem.UseVisualStyleBackColor = true;
            this.rb_ScanSystem.CheckedChanged += new EventHandler(this.rb_ScanOption_CheckedChanged);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlContent);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(750, 365);
            this.pnlMain.TabIndex = 20;
            // 
            // tsmiOpenLocation
            // 
            this.tsmiOpenLocation.Name = "tsmiOpenLocation";
            this.tsmiOpenLocation.Size = new Size(189, 22);
            this.tsmiOpenLocation.Text = "Edit Name";
            this.tsmiOpenLocation.TextAlign = ContentAlignment.MiddleLeft;
            this.tsmiOpenLocation.Click += new EventHandler(this.fileFolderDataGridContext_sourceFolderVisit);
            // 
            // contextMenuFileFolder
            // 
            this.contextMenuFileFolder.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.contextMenuFileFolder.Items.AddRange(new ToolStripItem[] {
            this.tsmiOpenLocation,
            this.toolStripSeparator1,
            this.tsmiIncludeAll,
            this.tsmiExcludeAll,
            this.toolStripSeparator2,
            this.tsmiRemove,
            this.tsmiClearAll});
            this.contextMenuFileFolder.Name = "contextMenuFileFolder";
            this.contextMenuFileFolder.ShowImageMargin = false;
            this.contextMenuFileFolder.Size = new Size(190, 126);
            this.contextMenuFileFolder.Text = "Scan source";
            // 
            // kntPathType
            // 
            this.kntPathType.HeaderText = "Path Type";
            this.kntPathType.Image = null;
            this.kntPathType.Name = "kntPathType";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Path";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ucWizardHome
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlMain);
            this.Name = "ucWizardHome";
            this.Size = new Size(750, 365);
            this.Load += new EventHandler(this.ucDestination_Load);
            ((ISupportInitialize)this.dataGridViewFileFolderList).EndInit();
            this.pnlGrid.ResumeLayout(false);
            this.pnlGridHeader.ResumeLayout(false);
            this.pnlGridHeader.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.contextMenuFileFolder.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
