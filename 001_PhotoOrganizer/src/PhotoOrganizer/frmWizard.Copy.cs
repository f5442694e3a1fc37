/*
 * Runs the media-organizing wizard. It is a borderless form that steps through the source,
 * organize, move and exclude settings, then on a worker thread scans, drops exact duplicates and
 * organizes media, and ends with a summary. The current step lives in the shared
 * cGlobal.CurrentWizardView: the Next, Back and Close handlers switch on it and the Load*Window
 * methods set it, while one progress bar moves between the step-strip panels. Scanner and
 * organizer events come back through UIThread into the Update* and Load* methods. Stop requests
 * travel through cGlobalSettings.pauseOrganize and abortOrganize, and closing runs
 * BeforeCloseWizard on a task before the form closes.
 */
using System;
using System.Windows.Forms;
using PhotoOrganizerCore;
using System.Collections.Generic;
using PhotoOrganizer.ClassDictionary;
using AbtOutlookBar;
using TalreLinUI.PhotoOrganizerUI.Forms;
using QuareRel.Engine;
using System.IO;
using AppResources = QuareRel.Engine.cResourceManager;
using PhotoOrganizer.Organize;
using PhotoOrganizer.Exif;
using PhotoOrganizer.UserControls.UpdatedTreeView;
using System.Drawing;
using System.Threading;
using System.Linq;
using System.Xml.Linq;
using PhotoOrganizer.UserControls;
using PhotoOrganizer.UserControls.Wizard;
using System.Drawing.Imaging;
using PhotoOrganizer.ImageListView;
using PhotoOrganizer.Sqlite;
using System.Collections.Concurrent;
using Manina.Windows.Forms;
using System.Threading.Tasks;
using QuareRel;
using System.Security.Cryptography;
using static PhotoOrganizer.cClientEnum;
using Microsoft.Win32;
using System.Diagnostics;
using static PhotoOrganizer.FileFunctions;
using static PhotoOrganizerCore.XmlFunctions;

namespace PhotoOrganizer
{
    /// <summary>
    /// The constructor stores the instance in AppForms.oWizard, and many handlers and worker
    /// callbacks reach the form through that global instead of through this, so they act on the
    /// most recently constructed wizard.
    /// </summary>
    public class frmWizard : Form
    {

        #region WindowBase Methods

        public frmWizardCustomFolder      oWizCustomFolder;
        public frmWizardCustomFile        oWizCustomFile;
        /// <summary>
        /// The page controls are created once in the constructor, and each navigation re-hosts the
        /// same instance in the border's main panel instead of building a new one. State held in a
        /// page therefore stays between Back and Next unless its own load call resets it.
        /// </summary>
        public ucWizardHome               oWizardHome;
        public ucWizardOrganizeSettings   oWizardOrganizeSettings;
        public ucWizardMoveSettings       oWizardMoveSettings;
        public ucResult                   oWizardResult;
        public ucResultBar                oResultBar;
        public ucWizardReverting          oWizardOrganizing;
        public ucWizardOrganized          oWizardOrganized;
        /// <summary>
        /// Progress page for every worker phase (scanning, comparing, organizing) and for the
        /// closing status text; the Update* methods and LoadOrganizedWindow write its labels.
        /// </summary>
        ucWizardAddingPhotos              ows;
        /// <summary>
        /// Exclude-folder page; LoadExcludeSettingsWindow reloads its folder list on every visit.
        /// </summary>
        ucWizardExcludeSettings           owes;

        /// <summary>
        /// Working copy of the organize settings, cloned from cGlobal.oOrganizeSettings in
        /// ShowWizardSteps and read by the path-length check. Next on the exclude page is the only
        /// place that copies it back to the global, saves it to XML and then sets this field to
        /// null.
        /// </summary>
        public cOrganizeSettings localOrganizeSettings;
        /// <summary>
        /// Organized count from the last run, written by ScanThread through the out parameter of
        /// StartScanImportPhotos. CloseWindow queues a wait dialog when it is above 0, and
        /// BeforeCloseWizard reloads library data for it and then resets it to 0.
        /// </summary>
        public int               TotalOrganizedPhotos  =0;
        /// <summary>
        /// Entries removed as exact duplicates in the last run: the counted entries minus what is
        /// left after RemoveExactPhotos. UpdateOrganizingProgress adds a duplicate note to the
        /// imported count when this is above 0.
        /// </summary>
        public int               TotalDuplicatesFound  =0;
        /// <summary>
        /// Counts eProgressRunning scan events. u_evtScanProgress refreshes the scan labels only
        /// when the count is a multiple of 125 before it is incremented, so the UI thread gets one
        /// update per 125 such events.
        /// </summary>
        int                      ScanRefreshCounter    = 0;
        /// <summary>
        /// Increased by 100 for each eVideoFound scan event.
        /// </summary>
        int                      RestoredMedia         = 0;
        /// <summary>
        /// Scan-history row id from the last run, returned through ScanThread; BeforeCloseWizard
        /// passes it to LoadOrganizedToDictionary so that only that run's organized rows are
        /// loaded.
        /// </summary>
        int                      iResultLogId          = 0;
        /// <summary>
        /// Footer and progress-page captions, loaded once from resources in the constructor and
        /// reused on every progress update.
        /// </summary>
        string                   defaultWizardFooter   = "";
        string                   ScanningLabelText     = "";
        string                   OrganizingLabelText   = "";
        string                   CombiningLabelText    = "";
        string                   RenamingLabelText     = "";
        /// <summary>
        /// Elapsed-time source for the scan clock: StartClock creates and starts it, t_Tick reads
        /// it once a second, and StopClock stops it and sets it to null.
        /// </summary>
        System.Diagnostics.Stopwatch stopWatch;
        /// <summary>
        /// The single progress bar in the step strip. The settings pages and LoadAddingPhotosWindow
        /// move it between panels and set a step value out of 100, and the Update*Progress methods
        /// rescale it to item counts. LoadOrganizingPhotosWindow replaces it, and
        /// LoadBackUpProgressWindow and LoadOrganizedWindow set it to null.
        /// </summary>
        ExtPanelProgressBar      progressBar;
        /// <summary>
        /// Pending rename question from the organizer. u_RenameOrganize stores the request here so
        /// that the dialog code on the UI thread can read it through AppForms.oWizard, and returns
        /// this field to the organizer.
        /// </summary>
        public   stConfirmRenameOrganize   oRenameOrganize;
        /// <summary>
        /// Cleared at the start of each StartScanImportPhotos and set there when the global library
        /// is empty and the run imported something. BeforeCloseWizard then takes its reload branch
        /// even when TotalOrganizedPhotos is 0.
        /// </summary>
        public   bool                      bPhotoRenamed = false;
        int                      timeCounter           = 0;
        /// <summary>
        /// Stop signal for the clock timer: StopClock sets it, and t_Tick stops its timer on the
        /// first tick after that.
        /// </summary>
        bool                     clockStop             = false;
        private System.ComponentModel.IContainer components;
        public ucWizardBorder    ucWizBorder;
        public ucWizardProgress  ucWizProgress;
        /// <summary>
        /// Loads the captions, builds the designer layout, publishes the instance and creates the
        /// page controls. No button handlers are attached here; ShowWizardSteps does that from the
        /// Load event.
        /// </summary>
        public frmWizard()
        {
            defaultWizardFooter = AppResources.LoadString("DEFAULT_FOOTER");
            ScanningLabelText   = AppResources.LoadString("IMPORT_INPROGRESS_TEXT");
            OrganizingLabelText = AppResources.LoadString("ORGANIZED_INPROGRESS_TEXT");
            CombiningLabelText  = AppResources.LoadString("COMPARE_INPROGRESS_TEXT");
            // CONFIRM_RENAME is formatted here with the product name as its first argument;
            // u_RenameOrganize formats the same resource with file names instead.
            RenamingLabelText   = String.Format(AppResources.LoadString("CONFIRM_RENAME"), AppResources.LoadString("APP_PRODUCT"));

            InitializeComponent();

            // Set before the pages are created and before any handler can run, because the page
            // loads, callbacks and worker code below address the wizard through AppForms.oWizard.
            AppForms.oWizard    = this;

            // One instance of each page is kept for the life of the form; the progress page ows
            // serves every worker phase.
            oWizardHome                     = new ucWizardHome();
            oWizardOrganizeSettings         = new ucWizardOrganizeSettings();
            oWizardMoveSettings             = new ucWizardMoveSettings();
            oWizardOrganized                = new ucWizardOrganized();
            ows                             = new ucWizardAddingPhotos();
            owes                            = new ucWizardExcludeSettings();
        }

        /// <summary>
        /// OnLoad Event
        /// </summary>
        private void frmWizard_Load(object b, EventArgs e)
        {
            // When the main options window has opacity 0, the border control gets this form's
            // handle as its BaseHandle. In either case the wizard then wires its buttons and shows
            // the first page.
            if (AppForms.oOptions.Opacity == 0)
            {
                ucWizBorder.BaseHandle = this.Handle;
            }
            ShowWizardSteps();
        }

        /// <summary>
        /// Show Wizard steps
        /// </summary>
        public void ShowWizardSteps()
        {
            // Order matters: the source list is rebuilt from XML before LoadAddPhotosWindow fills
            // the grid from it, and the settings clone exists before the Next handler reads it.
            // The += subscriptions stack, so each call attaches one more copy of every handler.
            xmlToList();
            localOrganizeSettings = cGlobal.oOrganizeSettings.Clone<cOrganizeSettings>();
            ucWizBorder.ucWizFooter.btnNext.Click += btnWizardNext_Click;
            ucWizBorder.ucWizFooter.btnBack.Click += btnPrevious_Click;
            ucWizBorder.ucWizFooter.btnSkip.Click += btnAlwaysBackup_Click;
            ucWizBorder.btn_close.Click += btn_close_Click;
            ucWizBorder.btn_minimized.Click += btnMinimize_Click;
            ucWizBorder.ucWizFooter.btnRunInBg.Click += btnMinimize_Click;
            // Clears stop state a previous run may have left behind. Pause, the low-space stop and
            // BeforeCloseWizard all leave abortOrganize true, and btn_close_Click treats a true
            // abortOrganize as permission to close instead of pausing.
            cGlobalSettings.cancellationTokenSource = null;
            cGlobalSettings.abortOrganize = false;
            LoadAddPhotosWindow();
            ucWizBorder.ucWizFooter.ShowFooterButton();
        }
        
        /// <summary>
        /// StopClock sets clockStop here, so the elapsed-time timer stops itself on its next tick
        /// while the form closes.
        /// </summary>
        private void frmWizard_FormClosing(object b, FormClosingEventArgs e)
        {
            StopClock();
        }

        /// <summary>
        /// Next Button Operation
        /// </summary>
        private void btnWizardNext_Click(object b, EventArgs e)
        {
            // Moves one step forward based on cGlobal.CurrentWizardView. The settings pages
            // advance in order and the exclude page starts the worker thread. During a run Next
            // becomes a stop request, and on the result view it closes. Errors are logged, and the
            // view then stays where the failing case left it.
            try
            {
                switch (cGlobal.CurrentWizardView)
                {
                    case eWizardView.eViewImportPhotos:
                        List<cScanPaths> rempathList = null;
                        DialogResult result          = DialogResult.No;
                        bool wantToRemovePath        = false;
                        try
                        {
                            // With IsSystemScan set, the sources are the local drives (see
                            // ScanThread), so missing entries in cGlobal.listScanPath are only
                            // checked for a custom scan.
                            if (!cGlobal.oOrganizeSettings.IsSystemScan)
                            {
                                rempathList = new List<cScanPaths>();
                                // Checks each selected entry for a folder or file that no longer
                                // exists. The first missing one asks Yes/No. Yes removes it from
                                // the XML and sets wantToRemovePath, so every later missing entry
                                // is removed without asking; No ends the loop. Example: folders A,
                                // B and C are selected and B and C were deleted. Yes removes both
                                // B and C, while No keeps both. Either way the wizard still
                                // advances below.
                                foreach (cScanPaths item in cGlobal.listScanPath)
                                {
                                    if (item.pathType == cEnums.ePathType.eFolder && item.isSelected && !Directory.Exists(item.strPath))
                                    {
                                        if (wantToRemovePath)
                                        {
                                            csXmlOperations.removeXmlElement(item.strPath);
                                            rempathList.Add(item);
                                        }
                                        else
                                        {
                                            result = MessageBoxEx.Show(AppForms.oWizard, cResourceManager.LoadString("MEDIA_FOLDERS_SELECTED_REMOVED_DELETED"), cGlobal.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        }
                                        if (result == DialogResult.Yes)
                                        {
                                            csXmlOperations.removeXmlElement(item.strPath);
                                            rempathList.Add(item);
                                            wantToRemovePath = true;
                                        }
                                        if (!wantToRemovePath)
                                        {
                                            break;
                                        }
                                    }
                                    // Files have their own message text but share wantToRemovePath
                                    // and result with the folder check, so one Yes for either kind
                                    // removes every later missing entry of both kinds.
                                    if (item.pathType == cEnums.ePathType.eFile && item.isSelected && !File.Exists(item.strPath))
                                    {
                                        if (wantToRemovePath)
                                        {
                                            csXmlOperations.removeXmlElement(item.strPath);
                                            rempathList.Add(item);
                                        }
                                        else
                                        {
                                            result = MessageBoxEx.Show(AppForms.oWizard, cResourceManager.LoadString("MEDIA_FILES_SELECTED_REMOVED_DELETED"), cGlobal.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        }
                                        if (result == DialogResult.Yes)
                                        {
                                            csXmlOperations.removeXmlElement(item.strPath);
                                            rempathList.Add(item);
                                            wantToRemovePath = true;
                                        }
                                        if (!wantToRemovePath)
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (wantToRemovePath && rempathList != null)
                                {
                                    // Removed entries are collected during the foreach and deleted
                                    // afterwards, because removing from a List<T> while
                                    // enumerating it throws InvalidOperationException. Matching is
                                    // by strPath, so every entry with a removed path goes.
                                    cGlobal.listScanPath.RemoveAll(p => rempathList.Where(x => x.strPath == p.strPath).Count() > 0);
                                }
                            }
                            // Reached after Yes, after No, or when nothing is missing; only an
                            // exception skips it and leaves the wizard on the source page.
                            cGlobal.CurrentWizardView = eWizardView.eViewOrganizeSettings;
                            LoadOrganizeSettingsWindow();
                        }
                        catch(Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
                        }
                        finally
                        {
                            if(rempathList != null)
                            {
                                rempathList.Clear();
                            }
                            rempathList = null;
                        }
                        break;
                    case eWizardView.eViewOrganizeSettings:
                        // Rough length of an organized path: the text of every node that Collect
                        // returns from the example tree, plus the destination folder and the
                        // custom file-name label. Example: nodes of 4, 2 and 10 characters, a
                        // 200-character destination and a 30-character name give 246. That is
                        // above 240, so the warning is shown.
                        int totalLength = 0;
                        foreach( TreeNode node in oWizardOrganizeSettings.Collect(oWizardOrganizeSettings.tv_example.Nodes))
                           {
                           totalLength += node.Text.Length;
                           }
                        totalLength += localOrganizeSettings.Folder.Destination.Length + oWizardOrganizeSettings.lblCustomFileName.Text.Length;
                        // Only a warning: after OK the wizard moves on to the move-settings page
                        // whatever the length.
                        if(  totalLength > 240 )
                           {
                           MessageBoxEx.Show(AppForms.oOptions, AppResources.LoadString("ORGANIZED_FOLDE_EXCEED_MAX_PATH_LIMIT"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                           }
                        cGlobal.CurrentWizardView = eWizardView.eViewOrganizeMoveSettings;
                        LoadOrganizeMoveSettingsWindow();
                        break;
                    case eWizardView.eViewOrganizeMoveSettings:
                        // Move settings lead to the exclude page, the last settings step before
                        // the run.
                        cGlobal.CurrentWizardView = eWizardView.eViewExcludeSettings;
                        LoadExcludeSettingsWindow();
                        break;
                    case eWizardView.eViewExcludeSettings:
                        // Leaving the exclude page commits the run. The working settings become
                        // the global settings as a fresh clone and are written to XML, and
                        // localOrganizeSettings is released, so from here on the run reads only
                        // cGlobal.oOrganizeSettings.
                        cGlobal.CurrentWizardView           = eWizardView.eViewAddingPhotos;
                        cGlobal.oOrganizeSettings           = AppForms.oWizard.localOrganizeSettings.Clone<cOrganizeSettings>();
                        csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
                        localOrganizeSettings = null;
                        csExcludedFolders.GetExcludedFolderList();
                        // Adds the organizer's own folder under the destination to the exclusion
                        // list when no equal entry is there. ScanThread copies that list into the
                        // scan's excluded directories, so the scan does not walk into it.
                        if (csExcludedFolders.GetExcludedFolderList().Where(p => p.Equals(PathEx.Combine(cGlobal.oOrganizeSettings.Folder.Destination, cGlobal.PhotoOrganizerFolder))).Count() <= 0)
                            {
                            csExcludedFolders.AddFolderToExcludeList(PathEx.Combine(cGlobal.oOrganizeSettings.Folder.Destination, cGlobal.PhotoOrganizerFolder));
                            }
                            // The progress page, the eViewAddingPhotos view and the clock are set
                            // up before the worker starts. The first scanner events therefore find
                            // the progress controls ready, and btn_close_Click already treats the
                            // view as running.
                            LoadAddingPhotosWindow();
                        // The run executes StartScanThread on its own STA thread. The thread is
                        // not marked IsBackground, so it keeps the process alive until the run
                        // ends, even if the wizard closes.
                        Thread Scan = new Thread(StartScanThread);
                        Scan.Name = "Scanning";
                        Scan.SetApartmentState(ApartmentState.STA);
                        Scan.Start();
                        break;
                    // During a run Next does not advance. btn_close_Click only raises
                    // pauseOrganize while abortOrganize is false, and the import loop in
                    // StartScanImportPhotos checks that flag every 125 entries to show the stop
                    // prompt.
                    case eWizardView.eViewAddingPhotos:
                    case eWizardView.eViewImportingPhotos:
                    case eWizardView.eViewDuplicateFinderProgress:
                        btn_close_Click(b, e);              //Work as pause button
                        break;
                    case eWizardView.eViewOrganizingPhotos:
                        btn_close_Click(b, e);
                        break;
                    case eWizardView.eVieworganizedResult:
                        try
                        {
                            // The view is cleared before btn_close_Click is called, so that method
                            // skips its own result-view branch and the summary upload starts only
                            // once per click.
                            cGlobal.CurrentWizardView = eWizardView.eViewNone;
                            if (cGlobalSettings.isRBEnabled)
                            {
                                // The organizer info is gathered here on the UI thread, and the
                                // upload runs on its own named thread while the close goes ahead.
                                string organizerInfo = cBackupSmartData.CopyPhotoOrganizeInfoToAWS();
                                Thread t = new System.Threading.Thread(() => cBackupSmartData.UploadUserPhotoOrganizerInfoToAWS(organizerInfo));
                                t.Name = "CopyPhotoOrginizerFileInfo";
                                t.Start();
                            }
                            btn_close_Click(b, e);      //Work as close button
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLog(string.Format("{0}: Import Photos Error  : {1}", this.Name, ex.Message), false);
                        }finally
                        {
                            // Runs even when closing threw, so the current global settings are
                            // always written back to XML from this view.
                            XmlFunctions.csXmlOperations.UpdateSettingsInXML(cGlobal.oOrganizeSettings);
                        }
                        break;
                }
                // Refreshes the footer buttons for whatever view the switch left, including after
                // an error was logged inside a case.
                ucWizBorder.ucWizFooter.ShowFooterButton();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
            }
        }
        /// <summary>
        /// Worker-thread body. It builds the scan input, saves it to the scan-details XML file,
        /// then runs StartScanImportPhotos, whose out values land in TotalOrganizedPhotos and
        /// iResultLogId for the close path. For a system scan the included directories are the
        /// local drives. Otherwise they are the selected folders and files of cGlobal.listScanPath.
        /// Excluded folders are added in both cases.
        /// </summary>
        public void ScanThread(bool bIsSystemScan)
        {
            cBackupData backupData = null;
            List<string> targetDrives = null;
            try
            {
                backupData = new cBackupData();
                backupData.IsSystemScan = (((bIsSystemScan == true) ? 1 : 0));
                backupData.lsCustomIncludedDirectory = new List<string>();
                backupData.lsCustomExcludedDirectory = new List<string>();
                if (bIsSystemScan)
                {
                    targetDrives = FileFunctions.GetLocalDrives();
                    if (targetDrives.Count > 0)
                    {
                        targetDrives.ForEach(drive => backupData.lsCustomIncludedDirectory.Add(drive));
                    }
                    // The system-scan flag is turned off again once the drives are listed. Both
                    // the saved input and the call below therefore use the quick scan type, and
                    // StartScanImportPhotos, which derives its type from IsSystemScan, also gets
                    // QUICK_BACKUP for every run started here.
                    backupData.IsSystemScan = 0;
                    bIsSystemScan = false;
                }
                else
                {
                    backupData.lsCustomIncludedDirectory.AddRange(cGlobal.listScanPath.Where(x => x.isSelected && x.pathType == cEnums.ePathType.eFolder).Select(p => p.strPath));
                    backupData.lsCustomIncludedFile.AddRange(cGlobal.listScanPath.Where(x => x.isSelected && x.pathType == cEnums.ePathType.eFile).Select(p => p.strPath));
                }
                // The exclusion list already contains the organizer's destination folder, which
                // Next added on the exclude page.
                backupData.lsCustomExcludedDirectory.AddRange(csExcludedFolders.GetExcludedFolderList());
                cBackupDataXML.SaveToXML(backupData, cGlobalSettings.GetScanDirectoriesDetailsFilePath());
                StartScanImportPhotos(backupData, (bIsSystemScan) ? cClientEnum.SCAN_BACKUP_TYPE.AUTO_BACKUP : cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP, true, out TotalOrganizedPhotos, out iResultLogId);
            }
            catch (Exception ex)
            {
                // A failure here is logged and the thread ends. The finally below still clears
                // backupData, which StartScanImportPhotos also clears in its own finally.
                cGlobalSettings.oLogger.WriteLogException("SCAN_THREAD_NAME", ex, false);
                return;
            }
            finally
            {
                if(backupData != null)
                {
                    backupData.Clear();
                }
                backupData = null;
            }
        }
        /// <summary>
        /// Previous Button Operation
        /// </summary>
        private void btnPrevious_Click(object b, EventArgs e)
        {
            // Goes back one settings step. Views with no case here (the first page, the run views
            // and the result view) only get their footer refreshed.
            try
            {
                switch(cGlobal.CurrentWizardView)
                {
                    case eWizardView.eViewOrganizeSettings:
                        cGlobal.CurrentWizardView   = eWizardView.eViewImportPhotos;
                        // Returning to the first page re-shows the source grid and puts the
                        // progress bar back in the select-location panel at 50.
                        LoadAddPhotosWindow();
                        break;
                    case eWizardView.eViewOrganizeMoveSettings:
                        cGlobal.CurrentWizardView   = eWizardView.eViewOrganizeSettings;
                        LoadOrganizeSettingsWindow();
                        break;
                    case eWizardView.eViewExcludeSettings:
                        cGlobal.CurrentWizardView   = eWizardView.eViewOrganizeMoveSettings;
                        LoadOrganizeMoveSettingsWindow();
                        break;

                }
                ucWizBorder.ucWizFooter.ShowFooterButton();
            }catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
            }
        }

        private void btnAlwaysBackup_Click(object b, EventArgs e)
        {
            // Copies chk_AlwaysBackup into IsAutoStartBackup (no XML write here), then behaves
            // exactly like the close button, so during a run it is a stop request.
            cGlobal.oOrganizeSettings.IsAutoStartBackup = ucWizBorder.ucWizFooter.chk_AlwaysBackup.Checked;
            btn_close_Click(b, e);
        }

        /// <summary>
        /// Close Button Operation
        /// </summary>
        public void btn_close_Click(object sender, EventArgs e)
        {
            // During a run, and until abortOrganize is set, the close button only raises
            // pauseOrganize and returns. Once the run is stopped, or outside a run, it disables
            // itself and hands the real close to CloseWindow. Example: the first click while
            // organizing shows the stop prompt; OK sets abortOrganize, and the next click closes.
            try {
                if (cGlobal.CurrentWizardView  == eWizardView.eViewOrganizingPhotos || cGlobal.CurrentWizardView == eWizardView.eViewAddingPhotos || cGlobal.CurrentWizardView == eWizardView.eViewDuplicateFinderProgress || cGlobal.CurrentWizardView == eWizardView.eViewImportingPhotos)
                {
                    if (!cGlobalSettings.abortOrganize)
                    {
                        //No Need to Lock Here
                        cGlobalSettings.pauseOrganize = true;
                        return;         //Work as stop organize not close
                    }
                }

                // Disabled so that a second click cannot start a second CloseWindow;
                // LoadOrganizedWindow enables it again.
                ucWizBorder.btn_close.Enabled                       = false;

                // Closing from the result view uploads the organizer info just as Next does there,
                // clearing the view first.
                if (cGlobal.CurrentWizardView == eWizardView.eVieworganizedResult)
                {
                    cGlobal.CurrentWizardView   = eWizardView.eViewNone;
                    if (cGlobalSettings.isRBEnabled)
                    {
                        string organizerInfo = cBackupSmartData.CopyPhotoOrganizeInfoToAWS();
                        Thread t = new System.Threading.Thread(() => cBackupSmartData.UploadUserPhotoOrganizerInfoToAWS(organizerInfo));
                        t.Name = "CopyPhotoOrginizerFileInfo";
                        t.Start();
                    }
                }
                // CloseWindow sleeps and may wait on a lock, so it runs on a thread-pool task and
                // returns to the UI thread through UIThread for visible work.
                Task.Factory.StartNew(CloseWindow);
            }catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
            }
        }

        /// <summary>
        /// Stops the run and refreshes the main window before the wizard closes. It returns false
        /// only when cGlobalSettings.LockBackupRestoreRunRequest cannot be write-locked within 64
        /// ms; then nothing after the lock probe runs, though the finally still clears
        /// listLastImportKeys and pauseOrganize. An empty library with nothing organized just
        /// selects tree node 8. A run that organized or imported something reloads the library from
        /// the database and rebuilds the tree.
        /// </summary>
        public bool BeforeCloseWizard(bool forceClose = false)
        {
            bool bRetValue = true;
            try
            {
                // A new, already cancelled source replaces the global one, so code that reads
                // cGlobalSettings.cancellationTokenSource after this sees cancellation.
                cGlobalSettings.cancellationTokenSource = new CancellationTokenSource();
                cGlobalSettings.cancellationTokenSource.Cancel();
                cGlobalSettings.abortOrganize = true;
                // While the view is eViewAddingPhotos the lock is not probed. Otherwise
                // TryEnterWriteLock waits up to 64 ms, SafeExitWriteLock is called whether or not
                // the lock was taken, and a failed probe returns false with the view unchanged.
                if (cGlobal.CurrentWizardView != eWizardView.eViewAddingPhotos)
                {
                    if (!cGlobalSettings.LockBackupRestoreRunRequest.TryEnterWriteLock(64))
                    {
                        bRetValue = false;
                    }
                    PathEx.SafeExitWriteLock(cGlobalSettings.LockBackupRestoreRunRequest);
                    if (!bRetValue)
                        return bRetValue;
                }
                cGlobal.CurrentWizardView = eWizardView.eViewNone;
                // Library null or empty, nothing organized and nothing imported: only select tree
                // node 8 and maximize the main window, both on its UI thread.
                if ((cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0) && TotalOrganizedPhotos <= 0 && !bPhotoRenamed)
                {
                    AppForms.oOptions.oOptionsTree.UIThread(() =>
                    {
                        AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                        // Maximizes only when the main window is in the Normal state and is not
                        // already as tall as the primary screen's working area.
                        if (AppForms.oOptions.WindowState == FormWindowState.Normal && AppForms.oOptions.Height != Screen.PrimaryScreen.WorkingArea.Height)
                        {
                            AppForms.oOptions.btnMaximize_Click(this, null);
                        }
                    });
                }
                else if (TotalOrganizedPhotos > 0 || bPhotoRenamed)
                {
                    // Something was organized or imported. Mark the date grouping for update and
                    // make sure the global dictionaries exist. Then load this run's organized rows
                    // (by iResultLogId) and the destination paths from SQLite on this thread, and
                    // rebuild the tree on the main window's UI thread.
                    if (AppForms.oOptions.oDateWiseGroup != null)
                    {
                        AppForms.oOptions.oDateWiseGroup.bNeedUpdateDateGroup = true;
                    }
                    if (cGlobal.listImageFileInfo == null)
                    {
                        cGlobal.listImageFileInfo       = new ConcurrentDictionary<int, cImageFileInfo>();
                        cGlobal.MediaFilePathToFileId   = new ConcurrentDictionary<string, int>();
                    }
                    cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo,ref cGlobal.MediaFilePathToFileId, false,iResultLogId);
                    cGlobal.sqliteLogger.GetDestinationPathFromDB(ref cGlobal.listOrganizedPath);
                    AppForms.oOptions.oOptionsTree.UIThread(() =>
                    {
                        if(AppForms.oOptions.WindowState == FormWindowState.Normal && AppForms.oOptions.Height != Screen.PrimaryScreen.WorkingArea.Height)
                        {
                            AppForms.oOptions.btnMaximize_Click(this, null);
                        }

                        //Navigate to History Tree node
                        AppForms.oOptions.oOptionsTree.InitLoad(true);
                        AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                        AppForms.oOptions.oOptionsTree.CreateFolderNodes(true);
                        AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                    });


                    // Reset so that a later close does not reload the same run; CloseWindow reads
                    // the value before it calls this method.
                    TotalOrganizedPhotos = 0;

                    // Albums are reloaded only if an album list has been loaded before.
                    if (cGlobal.listAlbums != null)
                    {
                        cGlobal.listAlbums.Clear();
                        AppForms.oOptions.LoadAllAlbums();
                    }
                }
                else if(cGlobal.CurrentWizardView == eWizardView.eVieworganizedResult)
                {
                    AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_CLOSE_WIZRAD_ERR", ex, false);
            }
            finally
            {
                // Runs on every exit, including the early return after a failed lock probe, so
                // pauseOrganize is false after each close attempt.
                if(cGlobal.listLastImportKeys != null)
                {
                    cGlobal.listLastImportKeys = null;
                }
                cGlobalSettings.pauseOrganize = false;
            }
            return bRetValue;
        }
        #endregion

        /// <summary>
        /// Load Add/Select Photos window
        /// </summary>
        public void LoadAddPhotosWindow()
        {
            // First page: shows the source grid, marks step one as active in the strip and puts
            // the progress bar in the select-location panel at 50 of 100. progressBar is created
            // here when missing, and the later settings pages rely on that.
            try
            {
                cGlobal.CurrentWizardView                   = eWizardView.eViewImportPhotos;
                ucWizBorder.ucWizFooter.ShowFooterButton();
                ucWizBorder.addContolsOnMainPanel(AppForms.oWizard.oWizardHome, ucWizBorder.pnl_main);
                AppForms.oWizard.oWizardHome.LoadPathsInDataGrid();
                //
                ucWizProgress.picBoxSelectLocation.Image    = TalreLinUI.Properties.Resources.pending_white;
                ucWizProgress.picBoxOrganizeSettings.Image  = TalreLinUI.Properties.Resources.pending;
                //
                ucWizProgress.pnl_selectLocation.BackColor  = System.Drawing.Color.White;
                ucWizProgress.lblSelectLocation.ForeColor   = System.Drawing.Color.White;
                ucWizProgress.lblOrganizeSettings.ForeColor = System.Drawing.Color.FromArgb(51, 100, 44);
                ucWizProgress.pnl_OrganizeSettings.BackColor = System.Drawing.Color.FromArgb(83, 144, 73);
                if (progressBar == null)
                {
                    progressBar = new ExtPanelProgressBar();
                }
                progressBar.Dock                                = System.Windows.Forms.DockStyle.Fill;
                progressBar.BackColor                           = System.Drawing.Color.FromArgb(83, 144, 73);
                progressBar.BarColor                            = System.Drawing.Color.White;
                ucWizProgress.pnl_selectLocation.Controls.Add(progressBar);
                progressBar.MaxValue                            = 100;
                progressBar.Value                               = 50;
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_LOAD_ADD_PHOTOS", ex, false);
            }
        }

        /// <summary>
        /// Load Organize Photo settings Window
        /// </summary>
        public void LoadOrganizeSettingsWindow()
        {
            // Second page: ticks step one, activates step two and moves the progress bar from the
            // select-location panel into the organize-settings panel at 33 of 100.
            try
            {
                ucWizBorder.addContolsOnMainPanel(oWizardOrganizeSettings);

                oWizardOrganizeSettings.BringToFront();

                //
                ucWizProgress.picBoxSelectLocation.Image    = TalreLinUI.Properties.Resources._checked;
                ucWizProgress.picBoxOrganizeSettings.Image  = TalreLinUI.Properties.Resources.pending_white;
                //
                ucWizProgress.pnl_OrganizeSettings.BackColor= System.Drawing.Color.White;
                ucWizProgress.lblOrganizeSettings.ForeColor = System.Drawing.Color.White;
                // The Contains checks let this page be entered both from Next and from Back
                // without removing a bar that is not there or adding it twice.
                if(ucWizProgress.pnl_selectLocation.Controls.Contains(progressBar))
                {
                    ucWizProgress.pnl_selectLocation.Controls.Remove(progressBar);
                }
                if(!ucWizProgress.pnl_OrganizeSettings.Controls.Contains(progressBar))
                {
                    ucWizProgress.pnl_OrganizeSettings.Controls.Add(progressBar);
                }
                if (progressBar == null)
                {
                    progressBar = new ExtPanelProgressBar();
                }
                progressBar.MaxValue                        = 100;
                progressBar.Value                           = 33;
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_LOAD_ORGNIZE_SETTINGS", ex, false);
            }
        }

        /// <summary>
        /// Load Organize Photo move photo settings Window
        /// </summary>
        public void LoadOrganizeMoveSettingsWindow()
        {
            // Third page: the strip does not change; only the bar in the organize-settings panel
            // goes to 66 of 100. It uses the bar an earlier page created, and if progressBar is
            // null the Value lines throw after the page is already shown, and the catch logs that.
            try
            {
                ucWizBorder.addContolsOnMainPanel(oWizardMoveSettings);
                oWizardMoveSettings.BringToFront();
                progressBar.MaxValue = 100;
                progressBar.Value    = 66;
            }catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LOAD_ORGANIZE_MOVE_MEDIA_SETTINGS_WINDOW", ex, false);
            }
        }

        /// <summary>
        /// Load Organize Photo move Exclude settings Window
        /// </summary>
        public void LoadExcludeSettingsWindow()
        {
            // Fourth page: sets its own view, reloads the excluded-folder list on every visit and
            // fills the bar to 100 of 100.
            try
            {
                cGlobal.CurrentWizardView               = eWizardView.eViewExcludeSettings;
                ucWizBorder.addContolsOnMainPanel(owes);
                owes.LoadExcludedFolderList();
                ucWizBorder.ucWizFooter.ShowFooterButton();
                owes.BringToFront();
                progressBar.MaxValue = 100;
                progressBar.Value    = 100;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("LOAD_EXCLUDE_MEDIA_SETTINGS_WINDOW", ex, false);
            }
        }

        /// <summary>
        /// Load Adding Photos progress window
        /// </summary>
        public void LoadAddingPhotosWindow()
        {
            // Run page: sets the view that the close and Next handlers treat as running and starts
            // the elapsed-time clock on the progress page's label. It also moves the bar into the
            // import panel at 10 of 100 until UpdateImportProgress rescales it to item counts.
            try
            {
                cGlobal.CurrentWizardView                               = eWizardView.eViewAddingPhotos;
                ucWizBorder.addContolsOnMainPanel(ows);
                ucWizBorder.ucWizFooter.ShowFooterButton();
                ows.BringToFront();
                ows.UpdateCurrentProcessImageStatus(eWizardView.eViewAddingPhotos);
                // Each call creates a new Stopwatch and timer; see StartClock.
                StartClock(ref ows.lblScanTimeElapsed);
                //
                ucWizProgress.picBoxOrganizeSettings.Image              = TalreLinUI.Properties.Resources._checked;
                ucWizProgress.picBoxImportPhotos.Image                  = TalreLinUI.Properties.Resources.scan_animation;
                if (progressBar == null)
                {
                    progressBar = new ExtPanelProgressBar();
                }
                progressBar.Dock                                        = System.Windows.Forms.DockStyle.Fill;
                progressBar.BackColor                                   = System.Drawing.Color.FromArgb(83, 144, 73);
                progressBar.BarColor                                    = System.Drawing.Color.White;
                ucWizProgress.pnl_OrganizeSettings.Controls.Remove(progressBar);
                ucWizProgress.pnl_ImportProgress.Controls.Add(progressBar);
                ucWizProgress.lblImportPhotos.ForeColor                 = System.Drawing.Color.White;
                progressBar.MaxValue                                    = 100;
                progressBar.Value                                       = 10;
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_ADDING_PHOTOS_WINDOW", ex, false);
            }
        }

        /// <summary>
        /// Load Organize Photos progress window
        /// </summary>
        public void LoadOrganizingPhotosWindow(int totalProcessedCount)
        {
            // Switches the progress page to the organizing phase once duplicates are removed. It
            // shows the imported count, marks the import step done and replaces progressBar with a
            // new styled instance for UpdateOrganizingProgress to drive.
            try
            {
               cGlobal.CurrentWizardView= eWizardView.eViewOrganizingPhotos;
                ows.lblScanTimeElapsedText.Text                         = string.Format("{0} :", cResourceManager.LoadString("OVERALL_SCAN_TIME_LEFT"));
                ows.scanBar.Visible                                     = true;
                ucWizBorder.ucWizFooter.ShowFooterButton();
                ows.picbox_Organize.Visible                             = true;
                ows.lblCurrentlyScanningText.AutoSize                   = true;
                ows.lblCurrentlyScanningText.Text                       = OrganizingLabelText;
                //
                ucWizProgress.picBoxImportPhotos.Image                  = TalreLinUI.Properties.Resources._checked;
                ucWizProgress.picBoxOrganizePhotos.Image                = TalreLinUI.Properties.Resources.scan_animation;
                ucWizProgress.lblOrganizePhotos.ForeColor               = System.Drawing.Color.White;
                ucWizProgress.pnl_ImportProgress.Controls.Remove(progressBar);
                ucWizProgress.pnl_ImportProgress.BackColor              = System.Drawing.Color.White;
                progressBar                                             = new ExtPanelProgressBar();
                progressBar.Dock                                        = System.Windows.Forms.DockStyle.Fill;
                progressBar.BackColor                                   = System.Drawing.Color.FromArgb(83, 144, 73);
                progressBar.BarColor                                    = System.Drawing.Color.White;
                ows.lblPhotosImportedCount.Text                         = totalProcessedCount.ToString();
                ows.UpdateCurrentProcessImageStatus(eWizardView.eViewOrganizingPhotos);
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_ORGANIZE_PHOTOS_WINDOW", ex, false);
            }
        }

        /// <summary>
        /// Load backup progress window
        /// </summary>
        public void LoadBackUpProgressWindow()
        {
            // Moves the shared progress page to eViewBackUpProgress and marks the organize step
            // done. progressBar is set to null; LoadAddPhotosWindow or LoadAddingPhotosWindow
            // create a new one on the next visit.
            try
            {
                ows.BringToFront();
                cGlobal.CurrentWizardView                       = eWizardView.eViewBackUpProgress;
                ows.picbox_Organize.Visible                     = true;
                ows.UpdateCurrentProcessImageStatus(eWizardView.eViewBackUpProgress);
                ucWizProgress.picBoxOrganizePhotos.Image        = TalreLinUI.Properties.Resources._checked;
                progressBar                                     = null;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_LOAD_DUPLICATE_FINDER_PROGRESS_WINDOW", ex, false);
            }
        }

        /// <summary>
        /// Load Organized result window
        /// </summary>
        public void LoadOrganizedWindow(int totalSelected, int TotalNewCount, int alreadyOrganized,  int failedCount, ORGANIZE_FINAL_STATUS eOrganizeStatus)
        {
            // Shows how a run ended on the progress page and fills a new summary control: count 1
            // is totalSelected, 2 is TotalNewCount + alreadyOrganized, 3 is alreadyOrganized and 4
            // is failedCount. Example from StartScanImportPhotos: 100 imported and 90 organized,
            // 10 of them duplicates moved, gives TotalNewCount 80 and alreadyOrganized 10, so the
            // counts read 100, 90, 10 and 0.
            try
            {

                // A run that ends while the app sits in the tray brings the main window back
                // first.
                if (AppForms.oOptions.minimizedToTray)
                    {
                    AppForms.oOptions.LaunchAndRefresh();
                    }
                AppForms.oWizard.oWizardOrganized                = new ucWizardOrganized();
                cGlobal.CurrentWizardView                        = eWizardView.eVieworganizedResult;
                ucWizBorder.ucWizFooter.ShowFooterButton();
                oWizardOrganized.lblSummaryPoint1.Text           = AppResources.LoadString("COMPARE_SUMMARY");
                oWizardOrganized.lblSummaryCount1.Text           = totalSelected.ToString();
                oWizardOrganized.lblSummaryCount2.Text           = (TotalNewCount + alreadyOrganized).ToString();
                oWizardOrganized.lblSummaryCount3.Text           = alreadyOrganized.ToString(); 
                oWizardOrganized.lblSummaryCount4.Text           = failedCount.ToString();
                // After this the timer stops on its next tick, and the elapsed label keeps its
                // last ticked value.
                StopClock();
                ows.picbox_Organize.Visible                      = false;
                ows.scanBar.Visible                              = false;
                ows.lblCurrentlyScanningText.AutoSize            = false;
                ows.lblCurrentlyScanningText.Width               = 600;
                ows.lblCurrentlyScanningText.Height              = 50;
                // DONE, READY_FOR_ORGANIZE (which StartScanImportPhotos sets when the import list
                // is empty), NO_SPACE_LEFT and NO_PERMISSION_DESTINATION each pick one resource
                // string; ABORTED picks by counts. Example for ABORTED with 50 selected: 20
                // organized shows NEW_MEDIA_Found_Text, 0 organized shows NO_MEDIA_Found_Text, and
                // 50 organized leaves the earlier text.
                if( eOrganizeStatus == ORGANIZE_FINAL_STATUS.DONE)
                    {
                    ows.lblCurrentlyScanningText.Text            = AppResources.LoadString("SCAN_CANCELLED_TEXT");
                    }
                else if(eOrganizeStatus == ORGANIZE_FINAL_STATUS.ABORTED)
                    {
                    if ((TotalNewCount + alreadyOrganized) > 0 && totalSelected > (TotalNewCount + alreadyOrganized))
                        {
                        ows.lblCurrentlyScanningText.Text = AppResources.LoadString("NEW_MEDIA_Found_Text");
                        }
                    else if((TotalNewCount + alreadyOrganized) == 0)
                        {
                        ows.lblCurrentlyScanningText.Text = AppResources.LoadString("NO_MEDIA_Found_Text");
                        }
                    }
                else if(eOrganizeStatus == ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE)
                    {
                    ows.lblCurrentlyScanningText.Text            = AppResources.LoadString("SCAN_NOT_COMPLETE_TEXT");
                    }
                else if (eOrganizeStatus == ORGANIZE_FINAL_STATUS.NO_SPACE_LEFT)
                    {
                    ows.lblCurrentlyScanningText.Text = AppResources.LoadString("SCAN_CANCELLED_BACKUP_FOLDER_LITTLE_SPACE");
                    }
                else if (eOrganizeStatus == ORGANIZE_FINAL_STATUS.NO_PERMISSION_DESTINATION)
                    {
                    ows.lblCurrentlyScanningText.Text = AppResources.LoadString("SCAN_CANCELLED_BACKUP_FOLDER_LITTLE_SPACE");
                    }
                ows.lblCurrentPhoto.Text                         = "";
                ows.lblScanTimeElapsedText.Text                  = string.Format("{0} :", AppResources.LoadString("OVERALL_SCAN_TIME"));
                // Either of these near-zero elapsed texts is shown as one second instead.
                if (ows.lblScanTimeElapsed.Text == "00:00:00.0000001" || ows.lblScanTimeElapsed.Text == "00:00:00.0000000")
                {
                    ows.lblScanTimeElapsed.Text = "00:00:01";
                }
                ows.UIThread(() =>
                {
                    ows.pb_organize.Image = null;
                    ows.pb_organize.BackgroundImage = TalreLinUI.Properties.Resources.done;
                });
                ucWizProgress.picBoxOrganizePhotos.Image         = TalreLinUI.Properties.Resources._checked;
                progressBar                                      = null;
                // Re-enables Back, Next and close; btn_close_Click or an accepted stop prompt may
                // have disabled them.
                ucWizBorder.ucWizFooter.btnBack.Enabled = ucWizBorder.ucWizFooter.btnNext.Enabled= ucWizBorder.btn_close.Enabled = true;
                // The organized figure on the progress page uses the same sum as summary count 2.
                ows.lblPhotosOrganizedCount.Text = (TotalNewCount+ alreadyOrganized).ToString();
            }catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PHOTORGANIZER_ORGANIZED_COMPLETED_WINDOW", ex, false);
            }
        }
        /// <summary>
        /// Update scanning progress 
        /// </summary>
        public void UpdateScanningProgress(stScanProgress oScanProgress, int ScanCount)
        {
            // Called on the UI thread from u_evtScanProgress; shows the running event count and
            // the path carried by the event.
            try
            {
                ows.lblObjectScannedCount.Text           = ScanCount.ToString();
                ows.lblCurrentPhoto.Text                 = oScanProgress.FilePath;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UPDATE_SCANNING_PROGRESS_WIZARD", ex, false);
            }
        }

        /// <summary>
        /// Update Photo Find Progress 
        /// </summary>
        public void UpdatePhotoFoundProgress(stScanProgress oScanProgress, int ScanCount)
        {
            try
            {
                // Called on the UI thread from the import counting loop every 125 entries; shows
                // how many entries have been counted so far.
                ows.lblPhotosFoundCount.Text             = ScanCount.ToString();
                ows.lblCurrentPhoto.Text                 = oScanProgress.FilePath;

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UPDATE_PHOTO_FOUND_PROGRESS", ex, false);
            }
        }

        /// <summary>
        /// Update Import Progress
        /// </summary>
        public void UpdateImportProgress(stOrganizeProgress oImportProgress)
        {
            try
            {
                // Called through u_EvtImportProgress for every import event. It resets the footer
                // and caption, lets the progress page draw the details, and rescales the bar so
                // that Value is FileNumber out of TotalCount (40 of 160 fills a quarter).
                ucWizBorder.ucWizFooter.lblFooterMessage.Text = defaultWizardFooter;
                ows.lblCurrentlyScanningText.Text        = ScanningLabelText;
                ows.ShowProgress(oImportProgress);
                progressBar.MaxValue                     = oImportProgress.TotalCount;
                progressBar.Value                        = oImportProgress.FileNumber;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UPDATE_IMPORT_PROGRESS", ex, false);
            }
        }

        /// <summary>
        /// Update organizing Progress
        /// </summary>
        public void UpdateOrganizingProgress(stOrganizeProgress oOrgProgress)
        {
            try
            {
                // Shows a thumbnail of the file at its destination, rotated by its orientation,
                // followed by the counts.
                Image img = ThumbnailExtractor.ExtractThumbnailOrDefault(oOrgProgress.sDestinationPath, ows.picbox_Organize.Size, UseEmbeddedThumbnails.Always, AppFunctions.GetImageRotation(oOrgProgress.Orientation));
                ows.picbox_Organize.Image = img;
                ows.lblPhotosOrganizedCount.Text         = oOrgProgress.FileNumber.ToString();
                // With duplicates found, the imported label gets a note that says "removed" when
                // IsDeleteDuplicates is on and "found" otherwise, with the WAS or WERE text chosen
                // by count. Example: 200 total and 3 duplicates with deletion on gives "200 - 3
                // exact duplicate media", then the WERE text, then "removed!".
                if (TotalDuplicatesFound > 0)
                {
                    if (cGlobal.oOrganizeSettings.IsDeleteDuplicates)
                    {
                        ows.lblPhotosImportedCount.Text = string.Format("{0} - {1} exact duplicate media {2} removed!", oOrgProgress.TotalCount, TotalDuplicatesFound, ((TotalDuplicatesFound == 1) ? cResourceManager.LoadString("WAS_BIG_MEDIA_TEXT") :  cResourceManager.LoadString("WERE_BIG_MEDIA_TEXT")));
                    }
                    else
                    {
                        ows.lblPhotosImportedCount.Text = string.Format("{0} - {1} exact duplicate media {2} found!", oOrgProgress.TotalCount, TotalDuplicatesFound, ((TotalDuplicatesFound == 1) ? cResourceManager.LoadString("WAS_BIG_MEDIA_TEXT") : cResourceManager.LoadString("WERE_BIG_MEDIA_TEXT")));
                    }
                }
                else
                {
                    ows.lblPhotosImportedCount.Text = oOrgProgress.TotalCount.ToString();
                }
                ows.lblCurrentPhoto.Text                 = oOrgProgress.sDestinationPath;

                // Rescales the bar to the organize counts, so 30 of 120 fills a quarter.
                progressBar.MaxValue                     = oOrgProgress.TotalCount;
                progressBar.Value                        = oOrgProgress.FileNumber;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("UPDATE_ORGANIZING_PROGRESS", ex, false);
            }
        }

        /// <summary>
        /// Scanner callback. Running events are counted, and one in 125 is forwarded to the UI:
        /// events 0 to 299 forward three updates, at counts 0, 125 and 250. Filter-photo events are
        /// forwarded every time. The lambda reads ScanRefreshCounter when it runs on the UI thread,
        /// so the shown count can be ahead of the event that queued it.
        /// </summary>
        private void u_evtScanProgress(object o, stScanProgress e)
        {
            try
            {
                if (e.oProgressType == eScanProgressType.eProgressRunning)
                {
                    if ((ScanRefreshCounter % 125) == 0)
                    {
                        AppForms.oWizard.UIThread(() => AppForms.oWizard.UpdateScanningProgress(e, ScanRefreshCounter));
                    }
                    ScanRefreshCounter++;
                }
                if (e.oProgressType == eScanProgressType.eProgressFilterPhoto)
                {
                    AppForms.oWizard.UIThread(() => AppForms.oWizard.UpdateScanningProgress(e, ScanRefreshCounter));
                }
                if (e.oProgressType == eScanProgressType.eVideoFound)
                {
                    RestoredMedia += 100;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("PhotoOrganizer u_e ScanProgress", ex, false);
            }

        }

        /// <summary>
        /// Every organize event is forwarded to UpdateOrganizingProgress on the UI thread, without
        /// throttling.
        /// </summary>
        private void u_EvtOrganizeProgress(object e, stOrganizeProgress Progress)
        {
            AppForms.oWizard.UIThread(() => AppForms.oWizard.UpdateOrganizingProgress(Progress));
        }

        /// <summary>
        /// Any import event that finds the process picture empty first switches the progress page
        /// to the duplicate-finder image, then shows the progress.
        /// </summary>
        private void u_EvtImportProgress(object e, stOrganizeProgress Progress)
        {
            AppForms.oWizard.UIThread(() =>
            {
                if (ows.pb_process.Image == null)
                {
                    ows.UpdateCurrentProcessImageStatus(eWizardView.eViewDuplicateFinderProgress);
                }
                AppForms.oWizard.UpdateImportProgress(Progress);
            });
        }

        /// <summary>
        /// Organizer callback for a rename question. It stores the request in oRenameOrganize,
        /// shows a modal message on the wizard's UI thread naming the new and current file names,
        /// and returns oRenameOrganize to the organizer.
        /// </summary>
        private stConfirmRenameOrganize u_RenameOrganize(object sender, stConfirmRenameOrganize Progress)
        {
            frmPOCustomMessage message = new frmPOCustomMessage();
            oRenameOrganize = Progress;
            message.MessageBoxTag = 0;
            message.Owner = this;
            AppForms.oWizard.UIThread(() =>
            {
                try
                {
                    AppForms.oOptions.Progress_Show_Trans2(this, this);
                    message.lblMessage.Text = string.Format(AppResources.LoadString("CONFIRM_RENAME"), AppForms.oWizard.oRenameOrganize.sNewFileName, Path.GetFileName(AppForms.oWizard.oRenameOrganize.sCurrentFileName));
                    message.ShowDialog(this);
                    AppForms.oOptions.Progress_Close_trans2();
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("CONFIRM_RENAME_ORGANIZE", ex, false);
                }
            });
            return oRenameOrganize;
        }

        /// <summary>
        /// Pause organize
        /// </summary>
        public void organize_evtPauseOrganizing(object sender, EventArgs e)
        {

            // Asks the stop question for the current phase on the UI thread. OK during scanning,
            // importing or comparing installs a cancelled token, sets abortOrganize and disables
            // Next, run-in-background and close. OK while organizing sets only abortOrganize.
            // Cancel, or any other view, changes nothing.
            AppForms.oWizard.UIThread(() =>
            {
                try
                {
                    DialogResult response = DialogResult.Cancel;
                    switch (cGlobal.CurrentWizardView)
                    {
                        case eWizardView.eViewAddingPhotos:
                        case eWizardView.eViewImportingPhotos:
                            response = MessageBoxEx.Show(AppForms.oWizard, AppResources.LoadString("SCAN_CANCELLED_QUESTION"), cGlobal.GetProductName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            break;
                        case eWizardView.eViewDuplicateFinderProgress:
                            response = MessageBoxEx.Show(AppForms.oWizard, AppResources.LoadString("STOP_COMPARE_QUESTION"), cGlobal.GetProductName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            break;
                        case eWizardView.eViewOrganizingPhotos:
                            response = MessageBoxEx.Show(AppForms.oWizard, AppResources.LoadString("WIZARD_CANCEL_FOLDER_SELECTION"), cGlobal.GetProductName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            break;
                    }

                    if (response == DialogResult.OK)
                    {
                        if (cGlobal.CurrentWizardView == eWizardView.eViewAddingPhotos || cGlobal.CurrentWizardView == eWizardView.eViewDuplicateFinderProgress || cGlobal.CurrentWizardView == eWizardView.eViewImportingPhotos)
                        {
                            cGlobalSettings.cancellationTokenSource = new CancellationTokenSource();
                            cGlobalSettings.cancellationTokenSource.Cancel();

                            cGlobalSettings.abortOrganize = true;
                            ucWizBorder.ucWizFooter.btnNext.Enabled = ucWizBorder.ucWizFooter.btnRunInBg.Enabled = ucWizBorder.btn_close.Enabled = false;
                        }
                        else
                        {
                            //No Need to Lock Here
                            cGlobalSettings.abortOrganize = true;        //Work as stop scanning and organize not close
                        }
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("PAUSE_ORGANIZING_WIZARD", ex, false);
                }
            });
            // Cleared on the calling thread after the prompt call above; the scanner, ScanPhotos,
            // OrganizePhotos and the import loop all route stop requests through this method.
            cGlobalSettings.pauseOrganize = false;
        }

        
        /// <summary>
        /// Start Scan and Import Photos
        /// </summary>
        public eErrorCodes StartScanImportPhotos(cBackupData scanInput, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bUseLocks, out int totalOrganizeCount, out int currentScanId)
        {
            // The whole worker run, called from ScanThread. It scans into a temporary SQLite table
            // and loads it, counts the entries, hashes them and removes exact duplicates, checks
            // free space on the destination drive, organizes, writes scan and organize history,
            // and shows the result. It returns SUCCESS, CANCELLED (stop or low space), the scan's
            // own error code or UNKNOWN_ERROR, with the organized count and history id in the out
            // values.
            ConcurrentDictionary<string, int> tempMediaPaths    = null;
            ConcurrentDictionary<int, cImageFileInfo> ImportCountList = null;
            stScanProgress u_args                               = null;
            cDuplicateHistory oOrganize                         = null;
            int orgnizedCount                                   = 0;
            int counter                                         = 0;
            int resultLogId                                     = 0;
            cStopWatch OrganizingTime                           = null;

            int totalDuplicatesMoved            = 0;
            bPhotoRenamed                                       = false;
            cClientEnum.ORGANIZE_FINAL_STATUS   oResultStatus   = cClientEnum.ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
            try
            {
                // The SQLite logger is created and its database initialised on first use; the
                // temporary table is then dropped so that no rows are left from an earlier run.
                if (cGlobal.sqliteLogger == null)
                {
                    cGlobal.sqliteLogger = new cSqliteLogger();
                    cGlobal.sqliteLogger.InitDB();
                }
                cGlobal.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
                //Scan for Media...
                {
                    ScanPhotos oScanPhotos = null;
                    OrganizePhotos organize        = null;
                    u_args = null;
                    try
                    {
                        #region scan for photos/Videos

                        oScanPhotos = new ScanPhotos();
                        // This stopwatch times the whole run, and its start and end go into the
                        // history row.
                        OrganizingTime = new cStopWatch();
                        OrganizingTime.Start();

                        //Check for Pattern Rules
                        if (cGlobal.scannerRules == null)
                        {
                            cGlobal.scannerRules = new ScannerRules(1, 1);
                        }
                        // ExcludedFileNames is a comma list, lowercased and split as it stands:
                        // "Thumbs.db, Desktop.ini" becomes "thumbs.db" and " desktop.ini", with
                        // the space kept. An empty setting clears the custom rules, and
                        // GenerateRegEx rebuilds the ignore patterns either way.
                        if (!string.IsNullOrEmpty(cGlobal.oOrganizeSettings.ExcludedFileNames))
                        {
                            IgnoreRules.FilesExclusionCustomRules = cGlobal.oOrganizeSettings.ExcludedFileNames.ToLower().Split(',').ToList();
                        }
                        else
                        {
                            if (IgnoreRules.FilesExclusionCustomRules != null)
                            {
                                IgnoreRules.FilesExclusionCustomRules.Clear();
                            }
                        }
                        AppForms.oOptions.ignoreRules.GenerateRegEx();

                        Scan Scan               = new Scan();
                        Scan.evtScanProgress    += u_evtScanProgress;
                        Scan.win32APIScanner.evtPauseOrganizing += organize_evtPauseOrganizing;
                        // The scan type is taken from scanInput.IsSystemScan; ScanThread passes 0,
                        // so runs started from the wizard use QUICK_BACKUP.
                        eErrorCodes eScanErrcode = Scan.StartScan(scanInput, ((scanInput.IsSystemScan == 1) ? cClientEnum.SCAN_BACKUP_TYPE.AUTO_BACKUP : cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP), true, cGlobal.oOrganizeSettings);
                        // Any scan failure is recorded in history and shown with status
                        // NO_SPACE_LEFT, whatever the error code, and that code is returned.
                        if (eScanErrcode != eErrorCodes.SUCCESS)
                        {
                            totalOrganizeCount  = 0;
                            currentScanId       = 0;
                            currentScanId = resultLogId = oScanPhotos.InsertScanHistoryToDB(OrganizingTime.StartAt, OrganizingTime.EndAt, counter, 0, 0, 0,
                                                                                cGlobal.oOrganizeSettings, 0, (int)ORGANIZE_FINAL_STATUS.NO_SPACE_LEFT, 0); //Interupted
                            AppForms.oWizard.UIThread(() => {
                                AppForms.oWizard.LoadOrganizedWindow(0, 0, 0, 0, ORGANIZE_FINAL_STATUS.NO_SPACE_LEFT);
                            });
                            return eScanErrcode;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("START_SCAN_IMPORT_PHOTO", ex, false);
                        totalOrganizeCount = 0;
                        currentScanId       = 0;
                        return eErrorCodes.UNKNOWN_ERROR;
                    }
                    finally
                    {
                        // Clears the caller's scan input whether the scan succeeded or not;
                        // ScanThread's finally clears the same object again.
                        if (scanInput != null)
                        {
                            scanInput.Clear();
                        }
                        scanInput = null;
                    }

                    //
                    //Scan End...
                    //
                    ImportCountList = null;
                    ImportCountList = new ConcurrentDictionary<int, cImageFileInfo>();
                    tempMediaPaths = new ConcurrentDictionary<string, int>();
                    // The scan's rows are loaded from the temporary table into ImportCountList
                    // (keyed by int) and tempMediaPaths (keyed by path string), and the table is
                    // then dropped.
                    cGlobal.sqliteLogger.LoadSqliteToDictionary(false, ref ImportCountList, ref tempMediaPaths);

                    cGlobal.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.TempTable.ToString());
                    {
                        #region Scan For Photos...
                        try
                        {
                            cGlobal.CurrentWizardView = eWizardView.eViewImportingPhotos;
                            oScanPhotos.evtImportProgress += u_EvtImportProgress;
                            oScanPhotos.evtPauseOrganizing += organize_evtPauseOrganizing;
                            counter = 0;
                            u_args = new stScanProgress();
                            this.UIThread(() =>
                            {
                                ows.UpdateCurrentProcessImageStatus(eWizardView.eViewImportingPhotos);
                                ows.lblCurrentlyScanningText.Text = CombiningLabelText;
                            });

                            // All is used as a foreach that never stops early, since the lambda
                            // returns true. counter ends at the entry count. Every 125th entry
                            // updates the UI, sleeps 10 ms and, if pauseOrganize was raised, shows
                            // the stop prompt.
                            ImportCountList.All(p =>
                            {
                                counter++;
                                if ((counter % 125) == 0)
                                {
                                    u_args.FilePath = p.Value.fileItem.FullPath;
                                    AppForms.oWizard.UIThread(() => AppForms.oWizard.UpdatePhotoFoundProgress(u_args, counter));
                                    System.Threading.Thread.Sleep(10);
                                    if (cGlobalSettings.pauseOrganize)
                                    {
                                        organize_evtPauseOrganizing(this, new EventArgs());
                                    }
                                }
                                return true;
                            });
                            // ReadAllHashes and RemoveExactPhotos work on the same dictionaries;
                            // the duplicate groups are collected in oOrganize.DuplicatePhotos,
                            // which the organizer and the history writer receive below.
                            cGlobal.CurrentWizardView = eWizardView.eViewDuplicateFinderProgress;
                            oScanPhotos.ReadAllHashes(ref ImportCountList, ref tempMediaPaths);
                            oOrganize                   = new cDuplicateHistory();
                            oOrganize.DuplicatePhotos   = new List<cDupicateGroups>();
                            oScanPhotos.RemoveExactPhotos(ref ImportCountList, oOrganize);
                            if (!cGlobalSettings.abortOrganize)
                            {
                                {
                                    // Entries counted before removal minus entries left: 500
                                    // counted and 480 left gives 20.
                                    TotalDuplicatesFound = counter-ImportCountList.Count;
                                    {
                                        // Sums FileSize over the remaining entries and compares it
                                        // with the free space of the ready drive whose Name equals
                                        // the root of the destination.
                                        long targetDrivePhotoSize = 0;
                                        ImportCountList.All(p =>
                                        {
                                            targetDrivePhotoSize = targetDrivePhotoSize + p.Value.fileItem.FileSize;
                                            return true;
                                        });
                                        DriveInfo[] drives = DriveInfo.GetDrives();
                                        for (int i = 0; i < drives.Length; i++)
                                        {
                                            DriveInfo drive = drives[i];
                                            // Example: 12 GB needed on D:\ with 5 GB free shows
                                            // the size message, installs a cancelled token, sets
                                            // abortOrganize, shows NO_SPACE_LEFT and returns
                                            // CANCELLED before any history row is written.
                                            if (drive.IsReady && drive.Name == System.IO.Path.GetPathRoot(cGlobal.oOrganizeSettings.Folder.Destination)
                                                                   && drive.TotalFreeSpace < targetDrivePhotoSize)
                                            {
                                                AppForms.oOptions.UIThread(() => {
                                                    try
                                                    {
                                                        MessageBoxEx.Show((IWin32Window)null, string.Format(AppResources.LoadString("SCAN_CANCELLED_TARGET_FOLDER_LITTLE_SPACE"), Utility.FormatSize(targetDrivePhotoSize), Utility.FormatSize(drive.TotalFreeSpace)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        cGlobalSettings.oLogger.WriteLogException("TARGET_DRIVE_SPACE_MESSAGE", ex, false);
                                                    }
                                                });
                                                cGlobalSettings.cancellationTokenSource         = new CancellationTokenSource();
                                                cGlobalSettings.cancellationTokenSource.Cancel();
                                                cGlobalSettings.abortOrganize                   = true;
                                                totalOrganizeCount                      = orgnizedCount;
                                                currentScanId                           = resultLogId;
                                                AppForms.oWizard.UIThread(() => {
                                                    LoadOrganizedWindow(0, 0, 0, 0, ORGANIZE_FINAL_STATUS.NO_SPACE_LEFT);
                                                });
                                                return eErrorCodes.CANCELLED;                //return from function
                                            }
                                        }
                                    }
                                }
                            }
                            // A stop during counting or comparing ends here. History gets an
                            // ABORTED row with zero counts and the remaining entry count, and the
                            // progress page goes through the organizing state to the ABORTED
                            // result.
                            if (cGlobalSettings.abortOrganize)
                            {
                                OrganizingTime.Stop();
                                currentScanId = resultLogId = oScanPhotos.InsertScanHistoryToDB(OrganizingTime.StartAt, OrganizingTime.EndAt, 0, 0, 0, 0,
                                                                                                cGlobal.oOrganizeSettings, 0, (int)ORGANIZE_FINAL_STATUS.ABORTED, ImportCountList.Count); //Interupted
                                AppForms.oWizard.UIThread(()=> AppForms.oWizard.LoadOrganizingPhotosWindow(ImportCountList.Count));
                                AppForms.oWizard.UIThread(() => AppForms.oWizard.LoadOrganizedWindow(ImportCountList.Count, 0, 0, 0, ORGANIZE_FINAL_STATUS.ABORTED));
                                totalOrganizeCount                      = 0;
                                return eErrorCodes.CANCELLED;                //return from function
                            }
                            AppForms.oWizard.UIThread(() => AppForms.oWizard.LoadOrganizingPhotosWindow(ImportCountList.Count));
                            #endregion
                            #region Update Media to New Destination
                            // The organizer reports progress, rename questions and stop requests
                            // through these handlers; it returns the organized count and updates
                            // totalDuplicatesMoved and oResultStatus by ref.
                            organize = new OrganizePhotos();
                            organize.evtOrganizeProgress    += u_EvtOrganizeProgress;
                            organize.evtRenameOrganize      += u_RenameOrganize;
                            organize.evtPauseOrganizing     += organize_evtPauseOrganizing;
                            orgnizedCount = organize.Organize(ref ImportCountList, oOrganize, cGlobal.oOrganizeSettings, ref totalDuplicatesMoved, ref oResultStatus);
                            // A stop raised during organizing overrides whatever status the
                            // organizer returned.
                            if (cGlobalSettings.abortOrganize)
                            {
                                oResultStatus = ORGANIZE_FINAL_STATUS.ABORTED;
                            }
                            OrganizingTime.Stop();
                            // History row: the organized count goes in the fifth argument when
                            // moving is off and in the sixth when it is on, with 0 in the other.
                            // Duplicates found, duplicates moved, status and the remaining count
                            // are passed either way.
                            if (cGlobal.oOrganizeSettings.IsMovePhotos)
                            {
                                currentScanId = resultLogId = oScanPhotos.InsertScanHistoryToDB(OrganizingTime.StartAt, OrganizingTime.EndAt, counter, TotalDuplicatesFound,
                                    0, orgnizedCount, cGlobal.oOrganizeSettings, totalDuplicatesMoved, (int)oResultStatus, ImportCountList.Count);
                            }
                            else
                            {
                                currentScanId = resultLogId = oScanPhotos.InsertScanHistoryToDB(OrganizingTime.StartAt, OrganizingTime.EndAt, counter, TotalDuplicatesFound,
                                    orgnizedCount, 0, cGlobal.oOrganizeSettings, totalDuplicatesMoved, (int)oResultStatus, ImportCountList.Count);
                            }
                            //Inserting Duplicates also
                            if (counter > 0)
                            {
                                // Per-file history is written only when at least one entry was
                                // counted.
                                oScanPhotos.InsertOrganizeHistoryToDB(resultLogId, ImportCountList.Values, oOrganize, cGlobal.oOrganizeSettings);   //As we want To read, EXIF/Video Metadats Along With Details
                            }
                            totalOrganizeCount = orgnizedCount;
                            // An import list that is empty after duplicate removal is reported as
                            // READY_FOR_ORGANIZE, which LoadOrganizedWindow shows as the
                            // scan-not-complete text.
                            if (ImportCountList.Count == 0)
                            {
                                oResultStatus = ORGANIZE_FINAL_STATUS.READY_FOR_ORGANIZE;
                            }
                            // A null cGlobal.listImageFileInfo is treated as an empty library.
                            if ((cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count == 0) && ImportCountList.Count > 0)
                            {
                                // This makes BeforeCloseWizard load the new library even when the
                                // organized count is 0.
                                bPhotoRenamed = true;
                            }
                            // The result splits orgnizedCount into new files and duplicates moved,
                            // and LoadOrganizedWindow adds them back together for its organized
                            // figure.
                            AppForms.oWizard.UIThread(() => AppForms.oWizard.LoadOrganizedWindow(ImportCountList.Count, (orgnizedCount - totalDuplicatesMoved), totalDuplicatesMoved, 0, oResultStatus));
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("START_SCAN_PHOTOS", ex, false);
                            // An error after the scan still shows a result page with the counts
                            // reached so far and status ABORTED, then returns UNKNOWN_ERROR.
                            AppForms.oWizard.UIThread(() => AppForms.oWizard.LoadOrganizedWindow(ImportCountList.Count, (orgnizedCount - totalDuplicatesMoved), totalDuplicatesMoved, 0, ORGANIZE_FINAL_STATUS.ABORTED));
                            totalOrganizeCount = orgnizedCount;
                            currentScanId       = resultLogId;
                            return eErrorCodes.UNKNOWN_ERROR;
                        }
                        finally
                        {
                            organize = null;

                            oScanPhotos = null; 
                            u_args      = null;
                        }
                    }

                }
            }catch(Exception ex)
            {
                // Errors outside the inner blocks are only logged; the method then falls through
                // and returns SUCCESS with the counts reached.
                cGlobalSettings.oLogger.WriteLogException("WIZARD_START_SCAN_PHOTOS", ex, false);
            }
            finally
            {
                // Releases the duplicate groups on every exit from the outer try.
                if (oOrganize != null)
                {
                    if (oOrganize.DuplicatePhotos != null)
                    {
                        oOrganize.DuplicatePhotos.Clear();
                    }
                    oOrganize.DuplicatePhotos = null;
                    oOrganize = null;
                }
                OrganizingTime = null;
            }
            totalOrganizeCount = orgnizedCount;
            currentScanId       = resultLogId;
            return eErrorCodes.SUCCESS;
        }

        #region Clock

        private void btnMinimize_Click(object b, EventArgs e)
        {
            // Both the border's minimize button and the footer's run-in-background button send the
            // whole app to the tray instead of minimizing just the wizard.
            AppForms.oOptions.MinimizeAppToTray(true);
        }

        /// <summary>
        /// Starts a new Stopwatch and a one-second WinForms timer whose Tag holds the label to
        /// update. The timer ticks on the UI thread, so t_Tick can write the label directly.
        /// </summary>
        private void StartClock(ref Label l)
        {
            try
            {
                stopWatch                               = new System.Diagnostics.Stopwatch();
                System.Windows.Forms.Timer timer        = new System.Windows.Forms.Timer();
                stopWatch.Start();
                timer.Interval                          = 1000; // 1 second
                timer.Enabled                           = true;
                timer.Tag                               = l;
                timer.Tick                              += t_Tick;
                timer.Start();
            }
            catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("START_CLOCK", ex, false);
            }
        }

        private void t_Tick(object sender, EventArgs e)
        {
            try
            {
                // clockStop is checked before stopWatch is read, because StopClock sets stopWatch
                // to null; the first tick after StopClock stops this timer.
                if (clockStop)
                {
                    (sender as System.Windows.Forms.Timer).Stop();
                    return;
                }
                ((System.Windows.Forms.Label)(sender as System.Windows.Forms.Timer).Tag).Text = stopWatch.GetTimeSpanEx();
                
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("T_TICK_CLOCK", ex, false);
            }
        }



        internal void StopClock()
        {
            try
            {
                // Does nothing when no clock is running. Otherwise it flags the timer to stop on
                // its next tick and releases the stopwatch, so the label keeps its last shown
                // time.
                if (stopWatch != null)
                {
                    timeCounter = 0;
                    clockStop = true;
                    stopWatch.Stop();
                    stopWatch = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("STOP_CLOCK", ex, false);
            }

        }

        #endregion

        /// <summary>
        /// Xml to List
        /// </summary>
        public void xmlToList()
        {
            // Clears cGlobal.listScanPath and hands each XML_ACTIVEFLDR child of the sources XML
            // root to oWizardHome.addPathToScanList, with its selected flag, subfolder flag, path
            // and path type. If the file is missing, the list stays empty.
            XDocument doc = null;
            IEnumerable<XElement> elements = null;
            try
            {
                if(cGlobal.listScanPath != null)
                {
                    cGlobal.listScanPath.Clear();
                }
                if (File.Exists(cGlobalSettings.xmlFilePath))
                {
                    doc = XDocument.Load(cGlobalSettings.xmlFilePath);
                    elements = doc.Elements().ElementAt(0).Elements();
                    foreach (XElement element in elements)
                    {
                        if(element.Name == "XML_ACTIVEFLDR")
                        {
                            // Convert.ToBoolean accepts "True" or "false" in any case but throws
                            // on "1". A missing child element or an unknown type name also throws,
                            // so that entry and every later one are skipped and the error is
                            // logged.
                            bool selectedFolderOrFiles = Convert.ToBoolean(element.Element("XML_SELECTEDFLDR").Value);
                            bool selectedSubFolder = Convert.ToBoolean(element.Element("XML_SELECTEDSUBFLDR").Value);
                            string type = element.Element("XML_FLDRTYPE").Value;
                            string path = element.Element("XML_ACTIVEFLDR").Value;
                            oWizardHome.addPathToScanList(selectedFolderOrFiles, selectedSubFolder, path, (cEnums.ePathType)Enum.Parse(typeof(cEnums.ePathType), type));
                        }
                        
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("XML_TO_LIST", ex, false);
                return;
            }
            finally
            {
                if(doc != null)
                {
                    doc = null;
                }
                if(elements != null)
                {
                    elements = null;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container, then the form itself.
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
        /// Designer layout: a fixed 752 by 580 borderless window kept out of the taskbar, with the
        /// step strip at (1, 61) over the fill-docked border control, and the Load and FormClosing
        /// handlers wired. The strip is added first, which places it in front of the border in
        /// z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizard));
            this.ucWizProgress = new PhotoOrganizer.UserControls.Wizard.ucWizardProgress();
            this.ucWizBorder = new PhotoOrganizer.UserControls.Wizard.ucWizardBorder();
            this.SuspendLayout();
            // 
            // ucWizProgress
            // 
            this.ucWizProgress.Location = new System.Drawing.Point(1, 61);
            this.ucWizProgress.Name = "ucWizProgress";
            this.ucWizProgress.Size = new System.Drawing.Size(750, 109);
            this.ucWizProgress.TabIndex = 36;
            // 
            // ucWizBorder
            // 
            this.ucWizBorder.BackColor = System.Drawing.Color.White;
            this.ucWizBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucWizBorder.Location = new System.Drawing.Point(0, 0);
            this.ucWizBorder.Name = "ucWizBorder";
            this.ucWizBorder.Size = new System.Drawing.Size(752, 580);
            this.ucWizBorder.TabIndex = 1;
            // 
            // frmWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(752, 580);
            this.Controls.Add(this.ucWizProgress);
            this.Controls.Add(this.ucWizBorder);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(752, 580);
            this.MinimizeBox = false;
            this.Name = "frmWizard";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Organize Media";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmWizard_FormClosing);
            this.Load += new System.EventHandler(this.frmWizard_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Thread entry for the run. It reads IsSystemScan from the global settings that Next on
        /// the exclude page has just committed, and logs anything ScanThread lets escape.
        /// </summary>
        private void StartScanThread()
        {
            try
            {
                ScanThread(cGlobal.oOrganizeSettings.IsSystemScan);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
            }
        }

        /// <summary>
        /// Runs on a task. When the run organized something, a wait dialog is queued on the main
        /// window; BeforeCloseWizard then runs here. After a 2-second pause the wait dialog and the
        /// wizard are closed on the wizard's UI thread, whatever BeforeCloseWizard returned.
        /// TotalOrganizedPhotos is read before BeforeCloseWizard resets it.
        /// </summary>
        private void CloseWindow()
        {
            if (TotalOrganizedPhotos > 0)
            {
                Task.Factory.StartNew(ShowWaitOnMainForm);
            }
            try
            {
                BeforeCloseWizard(false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} : {1}", this.Name, ex.Message), false);
            }
            finally
            {
                System.Threading.Thread.Sleep(2000);
                AppForms.oWizard.UIThread(CloseWaitAndWizard);
            }
        }

        private void ShowWaitOnMainForm()
        {
            // Queues ShowWaitDialog on the main window's UI thread.
            AppForms.oOptions.UIThread(ShowWaitDialog);
        }

        private void ShowWaitDialog()
        {
            try
            {
                // Shown modally with the wizard as owner, between the main window's transparent
                // overlay calls, and open until CloseWaitAndWizard closes it.
                AppForms.oOptions.oWait = new frmWait(AppResources.LoadString("PLEASE_WAIT_TEXT"));
                AppForms.oOptions.oWait.StartPosition = FormStartPosition.CenterParent;
                AppForms.oOptions.Progress_Show_Trans2(this, this);
                AppForms.oOptions.oWait.ShowDialog(this);
                AppForms.oOptions.Progress_Close_trans2();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SHOW_WAIT_WIZARD", ex, false);
            }
        }

        private void CloseWaitAndWizard()
        {
            try
            {
                // The wait dialog is closed only if it is visible; the wizard then closes, and its
                // FormClosing handler stops the clock.
                if (AppForms.oOptions.oWait != null && AppForms.oOptions.oWait.Visible)
                {
                    AppForms.oOptions.oWait.Close();
                }
                Close();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("CLOSE_WIZARD_WINDOW", ex, false);
            }
        }
    }
}
