using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using photo.ClassDictionary;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Forms;
using PhotoOrganizer.UserControls;
using PhotoOrganizer.UserControls.UpdatedTreeView;
using PhotoOrganizerCore;
using QuareRel.Engine;
using TalreLinUI.PhotoOrganizerUI.Forms;

namespace PhotoOrganizer
{
    /// <summary>
    /// The program's main window: the border (logo, support phone, Help, Settings, minimise,
    /// maximise, close), the options tree on the left, the result view and its bar on the right,
    /// and the footer with the backup and restore progress. Every screen opens from here.
    /// </summary>
    public partial class frmMainForm : Form
    {
        #region Variables

        #region Child windows

        public frmWait                  oWait;
        public frmDateWiseGroup         oDateWiseGroup;
        public FormMarkFiles            oFormMarkFiles;
        public frmBackupQueue           ofrmBackupQueue;
        public frmSocialSharing         fSocialSharing;
        public frmProgress              fProgress;
        public frmCustomMessageBox      oMessageBox;
        public ucCustomProgress         oCustomProgress;
        public frmPODeleteProgress      oDeleteProgress;
        public Form                     ofrmExportProgress;
        public frmRevert                ofrmRevert;
        public TalreLinUI.UserControls.ucSetting oSetting;

        /// <summary>
        /// Dims the main window behind a dialog shown by Progress_Show.
        /// </summary>
        private frmShowTransDialog      oTransDialog;
        /// <summary>
        /// Dims a window for Progress_Show_Trans2 without hosting a form.
        /// </summary>
        private frmShowTransDialog2     oTransDialog2;

        #endregion

        #region State

        /// <summary>
        /// Keys of the photos the user locked in the duplicate results.
        /// </summary>
        public List<int>                LockedItems          = new List<int>();
        /// <summary>
        /// File name to key of the photos the selection assistant marked.
        /// </summary>
        public Dictionary<string, int>  AutoMarkList         = new Dictionary<string, int>();
        /// <summary>
        /// Keys of the checked auto-mark rules, in priority order (FormMarkFiles fills it).
        /// </summary>
        public List<string>             AutoMarkPreferences  = new List<string>();
        public IgnoreRules              ignoreRules;
        public bool                     bIsMaximized         = false;
        public bool                     minimizedToTray      = false;
        public ProgressType             progressType;
        /// <summary>
        /// File name of the first photo in view, kept so the moment view can return to it.
        /// </summary>
        public string                   g_FileNameForMoment  = string.Empty;
        /// <summary>
        /// Group whose export icon was clicked last.
        /// </summary>
        public string                   CurrentExportGroup   = string.Empty;

        #endregion

        #endregion

        public frmMainForm()
        {
            // The other files reach the main window as AppForms.oOptions, so it registers itself
            // before any child control is built.
            AppForms.oOptions = this;
            InitializeComponent();

            ignoreRules = cGlobal.ignoreRules ?? new IgnoreRules();
            Text = cGlobal.GetProductName();
            notifyIcon.Icon = Icon;
            notifyIcon.Text = Text;

            mainBorder.btn_close.Click += (s, e) => Close();
            mainBorder.GetBtn_Minimize.Click += (s, e) => WindowState = FormWindowState.Minimized;
            mainBorder.GetBtn_Maximize.Click += btnMaximize_Click;
            mainBorder.GetBtn_Settings.Click += (s, e) => ShowSettings();
            mainBorder.GetBtn_Help.Click += (s, e) => cmsHelp.Show(mainBorder.GetBtn_Help, 0, mainBorder.GetBtn_Help.Height);
            mainBorder.addContolsOnMainPanel(splitContainer);
            mainBorder.addContolsOnMainPanel(oFooter);
            // The jobs the progress window runs (frmProgress, LoadPhotosForView) report to it.
            oResult.objScanPhotos.OnScanProgress += objScanPhotos_OnScanProgress;
            oResult.objScanPhotos.OnScanCompleted += objScanPhotos_OnScanCompleted;
        }

        #region Events

        private void frmMainForm_Load(object sender, EventArgs e)
        {
            mainBorder.BaseHandle = Handle;
            // The main window is in front and no wizard page (the result views show their counts
            // on the main window's headers, not on the wizard's).
            cGlobal.CurrentWizardView = cClientEnum.eWizardView.eViewNone;
            oOptionsTree.InitLoad(true);
            oOptionsTree.CreateDateTakenTreeNodes(true);
            oOptionsTree.CreateFolderNodes(true);
            LoadAllAlbums();
            oOptionsTree.SelectTreeNode(ucOptionsTree.MOMENTS_NODE_ID);
        }

        private void frmMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            notifyIcon.Visible = false;
            AppForms.oOptions = null;
        }

        /// <summary>
        /// A job's progress goes to the progress window's bar.
        /// </summary>
        private void objScanPhotos_OnScanProgress(string sMessage, int iPercentage, string sCounter, string sProgressInfo, bool bShowScanBar)
        {
            this.UIThread(() =>
            {
                if (fProgress != null && !fProgress.IsDisposed)
                {
                    fProgress.percentage = iPercentage;
                }
            });
        }

        /// <summary>
        /// A job that is done closes the progress window it ran in.
        /// </summary>
        private void objScanPhotos_OnScanCompleted(string sMessageHeader, string sMessageDesc, bool bMoveToResultsTab, int iPercentage)
        {
            this.UIThread(CloseProgressOfDoneJob);
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            LaunchAndRefresh();
        }

        public void btnMaximize_Click(object sender, EventArgs e)
        {
            if (bIsMaximized)
            {
                mainBorder.MinimizeWindow();
            }
            else
            {
                mainBorder.MaxmizeWindow();
            }
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            Progress_Show(new frmAbout(), true, true, true);
        }

        private void tsmiRevert_Click(object sender, EventArgs e)
        {
            ofrmRevert = new frmRevert();
            Progress_Show(ofrmRevert, true, true, true);
            Progress_Close(null);
        }

        private void tsmiOrganizeLog_Click(object sender, EventArgs e)
        {
            ViewOrganizeLog();
        }

        private void tsmiRevertLog_Click(object sender, EventArgs e)
        {
            ViewRevertLog();
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Shows oDisplayForm over the dimmed main window; with bShowAsDialog the call returns
        /// when it closes. bShowWithTransDialog dims, otherwise the layer stays invisible; bCenter
        /// centres the form on the main window.
        /// </summary>
        public void Progress_Show(Form oDisplayForm, bool bShowAsDialog, bool bShowWithTransDialog, bool bCenter)
        {
            if (oDisplayForm == null)
            {
                return;
            }
            if (oTransDialog == null || oTransDialog.IsDisposed)
            {
                oTransDialog = new frmShowTransDialog();
            }
            if (bCenter)
            {
                oDisplayForm.StartPosition = FormStartPosition.CenterParent;
            }
            oTransDialog.Bounds = Bounds;
            oTransDialog.Show(this, ref oDisplayForm, bShowAsDialog, bShowWithTransDialog);
        }

        /// <summary>
        /// Closes a form shown by Progress_Show and takes the dimming away.
        /// </summary>
        public void Progress_Close(object oForm)
        {
            Form oDisplayForm = oForm as Form;
            if (oDisplayForm != null && !oDisplayForm.IsDisposed)
            {
                oDisplayForm.Close();
            }
            if (oTransDialog != null && !oTransDialog.IsDisposed)
            {
                oTransDialog.Hide();
            }
            // Mono enables the forms a modal dialog disabled only on that dialog's FormClosed, which a dialog
            // hidden before it is closed (frmRevert when its run ends) never sends.
            Enabled = true;
            Activate();
        }

        /// <summary>
        /// Dims oOver while oOwner shows a dialog of its own.
        /// </summary>
        public void Progress_Show_Trans2(Form oOwner, Form oOver)
        {
            if (oTransDialog2 == null || oTransDialog2.IsDisposed)
            {
                oTransDialog2 = new frmShowTransDialog2();
            }
            oTransDialog2.Bounds = oOver.Bounds;
            oTransDialog2.ShowTransOnly(oOwner);
        }

        public void Progress_Close_trans2()
        {
            if (oTransDialog2 != null && !oTransDialog2.IsDisposed)
            {
                oTransDialog2.CloseShowedTansOnly();
            }
        }

        /// <summary>
        /// Tells the user something; either text may be empty.
        /// </summary>
        public void showMessage(string sMessage, string sDetail)
        {
            string sText = string.Join(Environment.NewLine, new[] { sMessage, sDetail }.Where(x => !string.IsNullOrEmpty(x)));
            this.UIThread(() => MessageBoxEx.Show(this, sText, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information));
        }

        /// <summary>
        /// Asks OK or Cancel in oMessageBox; the caller reads oMessageBox.ContinueProcess.
        /// </summary>
        public void showOKCancelConfirmMessage(string sMessage, cClientEnum.MessageBoxType eMessageBoxType)
        {
            oMessageBox = new frmCustomMessageBox(cGlobal.GetProductName(), sMessage);
            oMessageBox.lbl_message.Text = sMessage;
            oMessageBox.SetStringsFor(eMessageBoxType);
            Progress_Show(oMessageBox, true, true, true);
            Progress_Close(null);
        }

        /// <summary>
        /// The selection assistant and auto-mark settings (FormMarkFiles), on the given tab.
        /// </summary>
        public void ShowSelectionAssistant(int iTabIndex)
        {
            oFormMarkFiles = new FormMarkFiles();
            TabControl oTabs = oFormMarkFiles.Controls.Find("m_rbTabControl", true).OfType<TabControl>().FirstOrDefault();
            if (oTabs != null && iTabIndex >= 0 && iTabIndex < oTabs.TabCount)
            {
                oTabs.SelectedIndex = iTabIndex;
            }
            Progress_Show(oFormMarkFiles, true, true, true);
            Progress_Close(oFormMarkFiles);
        }

        /// <summary>
        /// Import: the wizard over the main window.
        /// </summary>
        public void ShowWizard()
        {
            Progress_Show(new frmWizard(), true, true, true);
            Progress_Close(null);
        }

        /// <summary>
        /// Settings (General, File filters).
        /// </summary>
        public void ShowSettings()
        {
            Progress_Show(new frmSettings(), true, true, true);
            Progress_Close(null);
        }

        /// <summary>
        /// Albums: frmCreateAlbum picks an album or names a new one; the photos for it are then
        /// checked in the moments with the add-photos bar (ucAddPhotosToAlbum), which stores them.
        /// </summary>
        public void ShowCreateAlbum()
        {
            oOptionsTree.CreateAlbumIconClicked = true;
            frmCreateAlbum oCreateAlbum = new frmCreateAlbum();
            Progress_Show(oCreateAlbum, true, true, true);
            Progress_Close(null);
            if (oCreateAlbum.selectedAlbum == null)
            {
                oOptionsTree.CreateAlbumIconClicked = false;
                return;
            }
            // The photos selected in the grid go in at once; with none selected the add-photos bar
            // opens over the moments. A new album's name is made unique there.
            oResult.ucAddPhotosToAlbum1.CreateAlbum(oCreateAlbum.selectedAlbum, oCreateAlbum.AlbumName);
            oResult.imageListView1.ShowCheckBoxes = true;
        }

        public void ViewOrganizeLog()
        {
            Progress_Show(new frmOrganizeLog(), true, true, true);
            Progress_Close(null);
        }

        public void ViewRevertLog()
        {
            Progress_Show(new frmRevertLog(), true, true, true);
            Progress_Close(null);
        }

        /// <summary>
        /// Copies the selected photos, or with none selected every photo in view, into a folder the
        /// user picks.
        /// </summary>
        public void ShowExportDialog(bool bSelectedPhotos)
        {
            List<string> listFiles = (oResult.imageListView1.SelectedItems.Count > 0 ? oResult.imageListView1.SelectedItems.Select(x => x.FileName) : oResult.imageListView1.Items.Select(x => x.FileName)).ToList();
            if (listFiles.Count == 0)
            {
                return;
            }
            using (FolderBrowserDialog oFolderDialog = new FolderBrowserDialog())
            {
                if (oFolderDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                string sExportPath = oFolderDialog.SelectedPath;
                Task.Factory.StartNew(() =>
                {
                    int iFailed = 0;
                    foreach (string sFile in listFiles)
                    {
                        try
                        {
                            File.Copy(sFile, Path.Combine(sExportPath, Path.GetFileName(sFile)), false);
                        }
                        catch (Exception ex)
                        {
                            iFailed++;
                            cGlobalSettings.oLogger.WriteLogException("frmMainForm.ShowExportDialog()", ex, false);
                        }
                    }
                    showMessage(string.Format("{0}/{1}", listFiles.Count - iFailed, listFiles.Count), sExportPath);
                });
            }
        }

        #endregion

        #region Tray

        /// <summary>
        /// Hides the window to the notification area, or brings it back.
        /// </summary>
        public void MinimizeAppToTray(bool bMinimize)
        {
            if (!bMinimize)
            {
                LaunchAndRefresh();
                return;
            }
            this.UIThread(() =>
            {
                notifyIcon.Visible = true;
                minimizedToTray = true;
                Hide();
            });
        }

        /// <summary>
        /// Shows the window again from the notification area and reloads the selected node.
        /// </summary>
        public void LaunchAndRefresh()
        {
            this.UIThread(() =>
            {
                minimizedToTray = false;
                notifyIcon.Visible = false;
                Show();
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                Activate();
                oOptionsTree.ReSelectTreeNode();
            });
        }

        #endregion

        #region Library

        /// <summary>
        /// Reads the albums from the media database and rebuilds the album nodes.
        /// </summary>
        public void LoadAllAlbums()
        {
            try
            {
                if (cGlobal.sqliteLogger != null)
                {
                    cGlobal.listAlbums.Clear();
                    cGlobal.sqliteLogger.LoadSqliteAlbumsList(ref cGlobal.listAlbums);
                }
                oOptionsTree.CreateAlbumTreeNodes(null);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("frmMainForm.LoadAllAlbums()", ex, false);
            }
        }

        /// <summary>
        /// Reads the organized photos and their destinations from the database again and rebuilds
        /// the tree.
        /// </summary>
        public void RefreshOrganizedPhotos()
        {
            cGlobal.listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            cGlobal.MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
            cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, true);
            cGlobal.listOrganizedPath.Clear();
            cGlobal.sqliteLogger.GetDestinationPathFromDB(ref cGlobal.listOrganizedPath);
            if (oDateWiseGroup != null)
            {
                oDateWiseGroup.bNeedUpdateDateGroup = true;
            }
            this.UIThread(() =>
            {
                oOptionsTree.InitLoad(false);
                oOptionsTree.CreateDateTakenTreeNodes(true);
                oOptionsTree.CreateFolderNodes(true);
                LoadAllAlbums();
                oOptionsTree.SelectTreeNode(ucOptionsTree.MOMENTS_NODE_ID);
            });
        }

        /// <summary>
        /// Runs the job of a progress type in the progress window (frmProgress reads the type from
        /// fProgress).
        /// </summary>
        public void LoadPhotosForView(ProgressType eProgressType)
        {
            progressType = eProgressType;
            fProgress = new frmProgress();
            fProgress.progressType = eProgressType;
            Progress_Show(fProgress, true, true, true);
            Progress_Close(fProgress);
        }

        /// <summary>
        /// Closes the progress window of a job that is done. Its closing reads as the user's (Mono
        /// gives UserClosing for a close from code), which raises the abort flag; the job is over,
        /// so the flag goes down again.
        /// </summary>
        public void CloseProgressOfDoneJob()
        {
            if (fProgress != null && fProgress.Visible)
            {
                Progress_Close(fProgress);
                cGlobal.abortNow = false;
            }
        }

        /// <summary>
        /// Progress of the photos loaded into the library, in oCustomProgress.
        /// </summary>
        public void SetProgressBarForDownloadLibrary(int iDone, int iTotal)
        {
            if (oCustomProgress == null || iTotal <= 0)
            {
                return;
            }
            oCustomProgress.pbLazyAndExport.Maximum = iTotal;
            oCustomProgress.pbLazyAndExport.Value = Math.Min(iDone, iTotal);
            // The strip under the photos opens while photos load and closes when all are in.
            oMainPanel.Height = iDone >= iTotal ? 0 : oCustomProgress.Height;
            if (iDone >= iTotal)
            {
                oMainPanel.Controls.Remove(oCustomProgress);
            }
        }

        /// <summary>
        /// Brings a view of the right side to the front.
        /// </summary>
        public void LoadControl(Control oControl)
        {
            oControl.Visible = true;
            oControl.BringToFront();
        }

        public void showImportOrganizeButton()
        {
            oOptionsTree.btnImport.UIThread(() => oOptionsTree.btnImport.Visible = true);
        }

        /// <summary>
        /// Shows the duplicate count on the result bar and on the duplicate header.
        /// </summary>
        public void ucResult_showCurrentDuplicateCount(bool bCalcDuplicateCount)
        {
            oResultBar.showCurrentDuplicateCount(bCalcDuplicateCount);
            if (oResult.oDuplicateHeader != null)
            {
                oResult.oDuplicateHeader.showCurrentDuplicateCount(bCalcDuplicateCount);
            }
        }

        /// <summary>
        /// Sends an event to the tracking pixel on a worker thread. The pixel address comes from
        /// the settings (cGlobal.ReturnFormattedPixelURL); with none set nothing is sent.
        /// </summary>
        public void FireEventTrackingPixelInThread(string sEventLabel, object[] oEventParams)
        {
            string sUrl = cGlobal.ReturnFormattedPixelURL(sEventLabel);
            if (string.IsNullOrEmpty(sUrl))
            {
                return;
            }
            sUrl = cGlobal.CombinePixelUrl(sUrl, string.Concat(oEventParams ?? new object[0]));
            if (!Uri.IsWellFormedUriString(sUrl, UriKind.Absolute))
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    using (WebClient oWebClient = new WebClient())
                    {
                        oWebClient.DownloadData(sUrl);
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("frmMainForm.FireEventTrackingPixelInThread()", ex, false);
                }
            });
        }

        #endregion

        #region Album menu

        public void mnuOpenAlbum_Click(object sender, EventArgs e)
        {
            ResultViewActions.mnuOpenPhotoAlbum_Click(sender, e);
        }

        public void mnuRenameAlbum_Click(object sender, EventArgs e)
        {
            ResultViewActions.mnuRenameAlbum_Click(sender, e);
        }

        public void mnuDeleteAlbum_Click(object sender, EventArgs e)
        {
            ResultViewActions.mnuDeleteAlbum_Click(sender, e);
        }

        public void mnuShowInMoment_Click(object sender, EventArgs e)
        {
            ResultViewActions.mnuShowInMoment_Click(sender, e);
        }

        public void PreviewImage(object sender, EventArgs e)
        {
            ResultViewActions.mnuShow_Click(sender, e);
        }

        public void OpenImage(object sender, EventArgs e)
        {
            ResultViewActions.mnuOpen_Click(sender, e);
        }

        public void DeleteImages(object sender, EventArgs e)
        {
            ResultViewActions.mnuDelete_Click(sender, e);
        }

        public void ShowImageProperties(object sender, EventArgs e)
        {
            ResultViewActions.mnuProperties_Click(sender, e);
        }

        public void SetAsKeyPhoto(object sender, EventArgs e)
        {
            ResultViewActions.mnuSetAsAlbumCover_Click(sender, e);
        }

        public void RemoveFromAlbum(object sender, EventArgs e)
        {
            ResultViewActions.mnuRemoveFromAlbum_Click(sender, e);
        }

        #endregion
    }

    /// <summary>
    /// The main window registers itself here when it is built (frmMainForm's constructor); every
    /// file reaches the running main window through oOptions.
    /// </summary>
    public static partial class AppForms
    {
        public static frmMainForm oOptions;
    }
}
