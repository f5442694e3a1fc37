/*
 * Runs the duplicate-photo scan, the organize step and the duplicate-result display for the UI.
 * All image and group data lives in static cGlobal fields, which every method reads and writes.
 * startCompare holds a write lock and runs ScanThread on the calling thread. ScanThread has a
 * cMd5Engine read hashes and build duplicate groups, then raises onGroupCreated and
 * OnScanCompleted. showDuplicates filters those groups by match level on a new thread, numbers
 * them, and reports the kept items through the item events. Engine progress reaches OnScanProgress
 * through ProcessProgress, and LoadAllImagesForOrganize runs organizing on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Collections;
using Manina.Windows.Forms;
using QuareRel.Engine;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Linq;
using PhotoOrganizerCore;
using photo.ClassDictionary;
using PhotoOrganizer.HashEngine;

namespace PhotoOrganizer
{
    /// <summary>
    /// An instance holds only UI strings, a folder-index counter and a lock; the image lists and
    /// groups it works on are static cGlobal fields, so separate instances share the same data.
    /// </summary>
    public class ScanPhotosEx
    {
        #region Constructors

        public ScanPhotosEx()
        {

            // These default to empty, so _organizeProcess passes empty strings to OnScanCompleted
            // unless a caller sets these public fields first.
            scanCompleteMessage1 = "";
            scanCompleteMessage2 = "";
            folderName = string.Empty;
            currentScanDir = string.Empty;

            // Taken in write mode by startCompare; no other shown member uses this lock.
            _rwlock = new ReaderWriterLockSlim();

            // FileInfo does not override equality, so two FileInfo objects for the same path are
            // different keys here.
            directoryFiles = new Dictionary<FileInfo, int>();

        }

        #endregion

        #region ScanProccesEvent

        /// <summary>
        /// Raised through ProcessProgress for engine progress, and directly by _organizeProcess at
        /// 0% with showScanBar true.
        /// </summary>
        public delegate void OnScanProgressProcess(string message, int percentageCompleted, string counterMsg, string progressInfo, bool showScanBar = false);
        public event OnScanProgressProcess OnScanProgress;

        /// <summary>
        /// bMoveToResultsTab is true after organizing, and after a scan only when duplicate groups
        /// were found; every shown caller passes 100 as the percentage.
        /// </summary>
        public delegate void OnScanCompletedProcess(string messageHeader, string messageDesc, bool bMoveToResultsTab, int percentageCompleted);
        public event OnScanCompletedProcess OnScanCompleted;

        /// <summary>
        /// _organizeProcess passes these as header and description to OnScanCompleted; ScanThread
        /// passes its own empty locals instead.
        /// </summary>
        public string scanCompleteMessage1;
        public string scanCompleteMessage2;

        #endregion

        #region DuplicateProccesEvent

        /// <summary>
        /// ScanThread, LoadLastScanResult and LoadFromBrowseFolder raise this, and each passes
        /// createForceFully as false.
        /// </summary>
        public delegate void onGroupCreatedProcess(float matchingLevel, bool createForceFully = false);
        public event onGroupCreatedProcess onGroupCreated;

        #endregion

        #region Method

        /// <summary>
        /// Marks the scan as started and runs the whole scan synchronously under the write lock.
        /// The finally clears the flag and releases the lock whether the scan returns, is cancelled
        /// or throws.
        /// </summary>
        public void startCompare()
        {
            try
            {
                // This call is inside the try, so the finally runs even if EnterWriteLock throws;
                // the IsWriteLockHeld check keeps ExitWriteLock from throwing on a lock that was
                // never taken. ReaderWriterLockSlim disallows recursion by default, so a nested
                // startCompare on the same thread throws instead of deadlocking.
                _rwlock.EnterWriteLock();
                cGlobal.b_SCAN_STARTED = true;
                // No new thread is started here, so the caller blocks and the lock stays held for
                // the whole scan.
                ScanThread();
            }
            finally
            {
                cGlobal.b_SCAN_STARTED = false;
                if (_rwlock.IsWriteLockHeld)
                {
                    _rwlock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// The order is: reset totals, check for cancel and an empty review list, read hashes,
        /// build duplicate groups, count them, then notify the UI. Every path, including early
        /// returns and exceptions, ends in the finally that raises OnScanCompleted.
        /// </summary>
        public void ScanThread()
        {
            List<FileInfo> imagesFileInfo = null;
            cMd5Engine md5_engine = null;
            String message = "";String messageHeader = "";bool showResult = false;
            Stopwatch allImagesGettingAdded = null;
            Stopwatch stopWatch = null;
            try
            {
                allImagesGettingAdded = new Stopwatch();
                stopWatch = new Stopwatch();
                
                // Totals are cleared before the cancel check, so a cancelled scan still leaves
                // them reset.
                cGlobal.resetTotalDuplicatesParams();
                
                if (cGlobal.abortNow)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("User Cancelled Scaning Process", false, true);
                    return;
                }
                // In the review-added-images step, a missing or empty image list ends the scan
                // with a message; the finally still raises OnScanCompleted with showResult false.
                if (cGlobal.CurrentWizardView == cClientEnum.eWizardView.ReviewAddedImagesWindow)
                {
                    if (cGlobal.listImageFileInfo == null || cGlobal.listImageFileInfo.Count <= 0)
                    {
                        AppForms.oOptions.showMessage(string.Empty, cResourceManager.LoadString("NoNewImageIdentifiedForDuplicateCheck"));
                        return;
                    }
                }
                //start md5 engine to get md5 hash of the images
                md5_engine = new cMd5Engine();
                // Engine progress is forwarded to OnScanProgress. The finally below removes the
                // handler by passing a new delegate to -=, which works because delegates compare
                // equal when target and method match.
                md5_engine.OnProcessProgress += new cMd5Engine.OnProcessProgressProcess(ProcessProgress);



                // These are the exact-match defaults: a level of 0.99, and time and GPS values
                // taken from the default settings. Each value is parsed from the text of its enum
                // value's Description attribute.
                float matchingLevel = 0.99f;
                uint timeInterval = uint.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eTimeInterval)cGlobal.DefaultTimeInterval));
                uint gpsValue = uint.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eGPS)cGlobal.DefaultGpsValue));

                cGlobalSettings.oLogger.WriteLogVerbose("Starting Scaning Service With Levels ", false, true);
                try
                {
                    // Similar-match mode replaces all three values with the user's chosen levels.
                    // Exact mode instead resets the engine, so no earlier time or GPS settings
                    // carry over.
                    if (cGlobal.isSimilarMatchChecked)
                    {                        
                        matchingLevel = float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel));
                        timeInterval = uint.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eTimeInterval)cGlobal.timeInterval));
                        gpsValue = uint.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eGPS)cGlobal.gpsValue));
                    }
                    else
                    {
                        //reset here for no carry time interval and gps value settings
                        md5_engine.reset();
                    }

                    // Hashes must be read before buildDupesList, which groups images by hash using
                    // the time and GPS values.
                    md5_engine.ReadAllHashes();
                    stopWatch.Stop();
                    cGlobalSettings.oLogger.WriteLogVerbose("ScanPhotosEx.StartCompare.ReadAllHashes ImagesCount = {0}, sw = {1}, allimages = {2}", -1, stopWatch.GetTimeSpanWithDays(), allImagesGettingAdded.GetTimeSpanWithDays());
                    stopWatch.Reset();
                    stopWatch.Start();

                    // A cancel during hashing stops the scan here; the outer finally still raises
                    // OnScanCompleted.
                    if (cGlobal.abortNow)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("User Cancelled Scaning Process", false, true);
                        return;
                    }

                    md5_engine.buildDupesList(timeInterval, gpsValue);

                    stopWatch.Stop();
                    cGlobalSettings.oLogger.WriteLogVerbose("ScanPhotosEx.StartCompare.FindingDuplicates ImagesCount = {0}, sw = {1}, allimages = {2}", -1, stopWatch.GetTimeSpanWithDays(), allImagesGettingAdded.GetTimeSpanWithDays());
                    stopWatch.Reset();
                    stopWatch.Start();

                }
                catch (Exception ex)
                {
                    // Engine errors are logged and swallowed, so the grouping count below still
                    // runs on whatever arrAllFilesGrouping holds.
                    cGlobalSettings.oLogger.WriteLogException("error while md5_engine.FindingDuplicates", ex, false);
                }
                finally
                {
                    if (md5_engine != null)
                    {
                        md5_engine.OnProcessProgress -= new cMd5Engine.OnProcessProgressProcess(ProcessProgress);
                        md5_engine = null;
                    }
                }

                // Rebuilds the date-taken tree when the list shows duplicate details or the wizard
                // is reviewing added images.
                if (AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.DuplicateDetail 
                    || cGlobal.CurrentWizardView == cClientEnum.eWizardView.ReviewAddedImagesWindow)
                {
                    AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                }

                // count is the number of groups with at least two members. For example, groups
                // with 3, 1 and 2 children give count 2 and totalDuplicatePhotos 5.
                int count = cGlobal.arrAllFilesGrouping.Select(x => x.childrenKey).Where(x => x.Count > 1).Count();
                int totalDuplicatePhotos = 0;
                if (count > 0)
                {
                    totalDuplicatePhotos = cGlobal.arrAllFilesGrouping.Where(x => x.childrenKey.Count > 1).Sum(x => x.childrenKey.Count);
                    cGlobalSettings.oLogger.WriteLogVerbose("cGlobal.arrAllFilesGrouping.Count {0} totalDuplicatePhotos {1} Count {2} matchingLevel {3}", cGlobal.listImageFileInfo.Count, totalDuplicatePhotos, count, 0.85);

                    // Duplicate results are reloaded only when the detail view and the
                    // review-result step are both active.
                    if (AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.DuplicateDetail && cGlobal.CurrentWizardView == cClientEnum.eWizardView.ReviewResultWindow)
                    {
                        AppForms.oOptions.oOptionsTree.LoadDupliacteResult(true);
                    }

                    onGroupCreated(matchingLevel, false);                        
                    showResult = true;
                }
                else
                {
                    // With no groups, the duplicates tree view still raises onGroupCreated; any
                    // other view selects tree node 8 instead.
                    if (AppForms.oOptions.oResult.imageListView1.CurrentView == Manina.Windows.Forms.PhotoOrganizerView.DuplicatesTreeView)
                    {
                        onGroupCreated(matchingLevel, false);
                    }
                    else
                    {
                        AppForms.oOptions.oOptionsTree.SelectTreeNode(8);
                    }
                    showResult = false;

                }
                return;

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.StartCompare --", ex, false);

            }
            finally
            {
                try
                {
                    // Always raised here with an empty header and message; showResult is true only
                    // when duplicate groups were found. The try/catch keeps a failing listener
                    // from escaping the finally.
                    OnScanCompleted(messageHeader, message, showResult, 100);
                    if(imagesFileInfo != null)
                    {
                        imagesFileInfo.Clear();
                    }
                    imagesFileInfo = null;
                  
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.StartCompare --", ex, false);
                }

            }
        }

        /// <summary>
        /// Returns the same index for consecutive calls with the same directory, compared
        /// case-insensitively, and the next index for a new one. Starting from 0, the calls "A",
        /// "a", "B" return 0, 0, 1 and leave IndexFileInfo at 2. Going back to "A" after "B" gives
        /// a new index, not 0.
        /// </summary>
        public int getFolderIndex(string directoryName)
        {
            if (String.Compare(directoryName, folderName, true) == 0)
            {
                return IndexFileInfo - 1;
            }
            else
            {
                folderName = directoryName;
                return IndexFileInfo++;
            }
        }

        /// <summary>
        /// Shows the stored grouping again at the matching level from settings, then runs the
        /// tree's after-select updates under a wait cursor.
        /// </summary>
        public void LoadLastScanResult()
        {
            try
            {
                // The wait cursor is set before onGroupCreated is raised, because listeners run
                // synchronously on this thread. The inner finally restores the cursor even when a
                // listener throws.
                Cursor.Current = Cursors.WaitCursor;
                AppForms.oOptions.UseWaitCursor = true;
                try
                {
                    onGroupCreated(float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel)),false);
                    AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.execute --", ex, false);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    AppForms.oOptions.UseWaitCursor = false;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.execute --", ex, false);
            }
        }

        /// <summary>
        /// Runs LoadFromBrowseFolder and then AfterSelectUpdates under a wait cursor, which the
        /// finally restores. LoadFromBrowseFolder logs its own exceptions, so this catch only sees
        /// failures from AfterSelectUpdates.
        /// </summary>
        public void LoadAllScanImagesFormGivenScanPath()
        {
            AppForms.oOptions.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                LoadFromBrowseFolder();
                AppForms.oOptions.oOptionsTree.AfterSelectUpdates();
                return;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.execute --", ex, false);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                AppForms.oOptions.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Loads image info from the database if it is not in memory, refreshes the last-records
        /// list when the progress type is Scan, then raises onGroupCreated. Any exception is logged
        /// and ends the load.
        /// </summary>
        private void LoadFromBrowseFolder()
        {
            try
            {
                cGlobal.resetTotalDuplicatesParams();
                // Loading happens only when no list is in memory. Both dictionaries are created
                // fresh, filled by reference from the database, and then used to build the date
                // tree.
                if (cGlobal.listImageFileInfo == null)
                {
                    eFuncRetVal result = 0;
                    cGlobal.listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
                    cGlobal.MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
                    cGlobal.sqliteLogger.LoadOrganizedToDictionary(ref cGlobal.listImageFileInfo, ref cGlobal.MediaFilePathToFileId, false, 0);
                    AppForms.oOptions.oOptionsTree.CreateDateTakenTreeNodes(true);
                    // A cancel set while loading stops here, before the last-records refresh and
                    // onGroupCreated.
                    if (cGlobal.abortNow || result == eFuncRetVal.THREAD_QUEUED)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("User Cancelled Scanning Process .. ", false, true);
                        return;
                    }
                    if (result != 0)
                    {
                        return;
                    }
                }
                // For a scan, the database logger is created and initialised if needed before
                // FillLastRecordsList.
                if (AppForms.oOptions.progressType == ProgressType.Scan)
                {
                    if (cGlobal.sqliteLogger == null)
                    {
                        cGlobal.sqliteLogger = new PhotoOrganizer.Sqlite.cSqliteLogger();
                        cGlobal.sqliteLogger.InitDB();
                    }
                    cGlobal.sqliteLogger.FillLastRecordsList();
                }
                // Raised only when an image list exists, using the level chosen in settings.
                if (cGlobal.listImageFileInfo != null)
                {
                    onGroupCreated(float.Parse(EnumUtils.stringValueOfDescAttr((cEnums.eMatchingLevel)cGlobal.matchingLevel)),false);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.LoadFromBrowseFolder --", ex, false);
            }
        }

        /// <summary>
        /// Forwards each engine progress report to OnScanProgress unchanged. It is attached only
        /// while a scan or organize run owns an engine.
        /// </summary>
        private void ProcessProgress(string message, int percentageCompleted, string counterMsg, string progressInfo, bool showScanBar = false)
        {
            OnScanProgress(message, percentageCompleted, counterMsg, progressInfo, showScanBar);
        }

        /// <summary>
        /// Starts a foreground thread, since Thread defaults to IsBackground false, and returns at
        /// once. The thread name is only a label.
        /// </summary>
        public void LoadAllImagesForOrganize()
        {          
            new Thread(_organizeProcess) { Name = "ETHREAD_STATE_TERMINATE" }.Start();
        }

        /// <summary>
        /// ShowResultThread raises these in order: InitilizeControl, OnItemCreated for each kept
        /// item, OnItemAdded, and then isImageListViewHaveItems when groups exist.
        /// </summary>
        public delegate void InitilizeControlProcess();
        public event InitilizeControlProcess InitilizeControl;

        public delegate void OnItemCreatedProcess(int key, int groupCounter);
        public event OnItemCreatedProcess OnItemCreated;
        public delegate void OnItemAddedProcess();
        public event OnItemAddedProcess OnItemAdded;

        public delegate bool isImageListViewHaveItemsProcess();
        public event isImageListViewHaveItemsProcess isImageListViewHaveItems;

        /// <summary>
        /// Organizes the images through the engine, switches the wizard to the organized-result
        /// view, and always raises completion. Engine errors are logged in the inner catch;
        /// failures while detaching the handler are logged separately so they do not mask the run.
        /// </summary>
        private void _organizeProcess()
        {
            // Clears any earlier cancel, so an old flag does not stop this run immediately.
            cGlobal.abortNow = false;
            eFuncRetVal result = 0;
            cMd5Engine md5_engine = null;
            try
            {
                md5_engine = new cMd5Engine();
                try
                {
                    md5_engine.OnProcessProgress += new cMd5Engine.OnProcessProgressProcess(ProcessProgress);
                    string message = cResourceManager.LoadString("OrganizingImagesMessage");
                    string progressInfo = "";
                    OnScanProgress(message, 0, string.Empty, progressInfo, true);
                    // result is kept for the switch in the outer finally.
                    result = md5_engine.OragnizeImages();
                    // On cancel the view switch is skipped; the outer finally still raises
                    // completion.
                    if (cGlobal.abortNow)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("User Cancelled Organizing Process", false, true);
                        return;
                    }
                    cGlobal.CurrentWizardView = cClientEnum.eWizardView.eVieworganizedResult;
                    // The wizard window is loaded through UIThread with a lambda rather than
                    // called directly from this worker thread.
                    AppForms.oOptions.UIThread(() => AppForms.oWizard.LoadOrganizedWindow(0, 0, 0, 0, cClientEnum.ORGANIZE_FINAL_STATUS.COMPLETED));
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.OrganizeProcess --", ex, false);
                }
                finally
                {
                    try
                    {
                        if (md5_engine != null)
                        {
                            md5_engine.OnProcessProgress -= new cMd5Engine.OnProcessProgressProcess(ProcessProgress);
                            md5_engine = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.OrganizeProcess.Release --", ex, false);
                    }
                }
                if (cGlobal.abortNow)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("User Cancelled Organizing Process .. ", false, true);
                }
                return;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.OrganizeProcess --", ex, false);
                return;
            }
            finally
            {
                // Completion is always raised, even on cancel or exception, then a message is
                // shown by result. An exception thrown before OragnizeImages returns leaves result
                // at 0, so no message is shown. The resource key is built from the enum name, e.g.
                // "OrganizeError_NEED_PERMISSION_TO_WRITE".
                OnScanCompleted(scanCompleteMessage1, scanCompleteMessage2, true, 100);
                // Any other result, including success, shows no message.
                switch (result)
                {
                    case eFuncRetVal.NEED_PERMISSION_TO_WRITE:
                    case eFuncRetVal.DEST_DIR_NOT_EXIST:
                        AppForms.oOptions.showMessage(cResourceManager.LoadString("OrganizeError_" + result), "");
                        break;
                    case eFuncRetVal.DISK_FULL_WHILE_COPY:
                        AppForms.oOptions.showMessage(cResourceManager.LoadString("OrganizeWarning_" + result), "");
                        break;
                    case eFuncRetVal.FAIL:
                        AppForms.oOptions.showMessage(cResourceManager.LoadString("OrganizeFailed_" + result), "");
                        break;
                }
            }
        }

        #endregion

        #region ShowResult
        
        /// <summary>
        /// Runs ShowResultThread on a new foreground thread and returns at once. The lambda
        /// captures matchingLevel, which is never reassigned.
        /// </summary>
        public void showDuplicates(float matchingLevel)
        {
            new Thread(() => ShowResultThread(matchingLevel)) { Name = "ETHREAD_STATE_TERMINATED" }.Start();
        }

        /// <summary>
        /// Builds the list of duplicate items that meet matchingLevel and numbers their groups.
        /// Only when that list differs from the last shown one does it reset group numbers and
        /// raise the item events.
        /// </summary>
        private void ShowResultThread(float matchingLevel)
        {
            Dictionary<int, int> imageFileInfoKeyToGrouoMapper = null; ;
            Stopwatch loadDataFromDB = null;
            try
            {
                loadDataFromDB = new Stopwatch();
                cGlobalSettings.oLogger.WriteLogVerbose("Started loading data from db..", false, true);
                loadDataFromDB.Start();
                cGlobal.isImageListViewLoaded = false;
                cGlobal.TotalDuplicatePhotosSize = 0;
                int groupCounter = 0;

                // This is a deferred query, so the foreach and Count() below each evaluate it
                // again and read the current arrAllFilesGrouping.
                IEnumerable<List<int>> groups = cGlobal.arrAllFilesGrouping.Select(x => x.childrenKey).Where(x => x.Count > 1);

                // currentItemsList is reused and cleared, so it holds only this run's keys when
                // isResultChanged compares it.
                if (cGlobal.currentItemsList != null)
                {
                    cGlobal.currentItemsList.Clear();
                }
                else
                {
                    cGlobal.currentItemsList = new List<int>();
                }
                imageFileInfoKeyToGrouoMapper = new Dictionary<int, int>();


                // Groups are numbered in order, counting only members at or above the level. At
                // level 0.9, a group with matches 0.95, 0.8 and 0.92 maps its first and third keys
                // to group 1. A following group with 0.95 and 0.5 first takes number 2, then gives
                // it back.
                foreach (var item in groups)
                {
                    int count = 0;
                    int sameKey = -1;
                    foreach (var itemKey in item)
                    {
                        
                        // The indexer throws KeyNotFoundException for a key missing from
                        // listImageFileInfo; the outer catch logs it and ends the run.
                        if (cGlobal.listImageFileInfo[itemKey].match >= matchingLevel)
                        {
                            if (count == 0)
                                groupCounter++;

                            sameKey = itemKey;
                            cGlobal.currentItemsList.Add(itemKey);
                            // Add throws on a key that is already mapped, so a key may appear in
                            // only one group that passes the level.
                            imageFileInfoKeyToGrouoMapper.Add(itemKey, groupCounter);
                            count++;
                        }
                    }
                    // A single member at or above the level does not count as a group: its mapping
                    // is removed and the counter rolled back, but the key stays in
                    // currentItemsList. When no member qualifies, count is 0 and nothing changes.
                    if (count == 1)
                    {
                        if (sameKey > -1)
                            imageFileInfoKeyToGrouoMapper.Remove(sameKey);
                        groupCounter--;
                    }                    
                }
                // Item events are raised only when the selected keys differ from the last shown
                // run.
                if (isResultChanged())
                {
                    InitilizeControl();
                    // ToDictionary runs the selector on every entry only for its side effect of
                    // setting groupNumber to 0. The resulting dictionary is thrown away.
                    cGlobal.listImageFileInfo.ToDictionary(p => p.Key, p =>
                    {
                        p.Value.groupNumber = 0;//grp default value false
                        return p.Value;
                    }).All(p => true);

                    // Each kept key is reported with its group number. Dictionary enumeration
                    // order is not specified, so listeners must not depend on it.
                    foreach (var item in imageFileInfoKeyToGrouoMapper)
                    {
                        OnItemCreated(item.Key, item.Value);
                    }

                    OnItemAdded();

                 
                    // A copy of this run's keys becomes the baseline for the next isResultChanged.
                    if (cGlobal.previousItemsList != null)
                    {
                        cGlobal.previousItemsList.Clear();
                    }
                    cGlobal.previousItemsList = null;
                    cGlobal.previousItemsList = new List<int>();
                    cGlobal.previousItemsList.AddRange(cGlobal.currentItemsList.ToList<int>());

                    AppForms.oOptions.ucResult_showCurrentDuplicateCount(true);

                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("ShowResult early exist = hasDifferentMatchGroup false" + matchingLevel, false, true);
                }

                cGlobalSettings.oLogger.WriteLogVerbose("ShowResult.. cGlobal.TotalDuplicatePhotos {0} cGlobal.TotalDuplicateGroups {1} cGlobal.TotalDuplicateMarkPhotos {2} cGlobal.TotalDuplicateMarkPhotosSize {3} matchingLevel {4} ", cGlobal.TotalDuplicatePhotos, cGlobal.TotalDuplicateGroups
                    , cGlobal.TotalDuplicateMarkPhotos, cGlobal.TotalDuplicateMarkPhotosSize, matchingLevel);
             
                // This counts groups of two or more regardless of match level, so the no-match
                // messages appear only when no such group exists at all.
                if (groups.Count() > 0)
                {
                    groups = null;
                    isImageListViewHaveItems();
                }
                else
                {
                    if (cGlobal.isSimilarMatchChecked)
                    {
                        AppForms.oOptions.showMessage(cResourceManager.LoadString("NotMatchPhotosMessage"), cResourceManager.LoadString("NotMatchDuplicateFilesMessage"));
                    }
                    else
                    {
                        AppForms.oOptions.showMessage(cResourceManager.LoadString("NoDuplicatPhotosFound"),cResourceManager.LoadString("NotMatchDuplicateFilesMessage"));
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("scanPhotosEx.ShowResult --", ex, false);
                return;
            }
            finally
            {
                // Set in the finally, so the loaded flag is restored even after an exception.
                cGlobal.isImageListViewLoaded = true;
                if (imageFileInfoKeyToGrouoMapper != null)
                {
                    imageFileInfoKeyToGrouoMapper.Clear();
                }
                imageFileInfoKeyToGrouoMapper = null;
                loadDataFromDB.Stop();
                cGlobalSettings.oLogger.WriteLogVerbose("Stopped loading data from db.." + loadDataFromDB.Elapsed.Seconds, false, true);
                cGlobalSettings.oLogger.WriteLogVerbose("ShowResult.. Ended", false, true);
                loadDataFromDB = null;
            }
        }

        /// <summary>
        /// Returns true when there is no previous list (an empty one is created) or when the two
        /// lists differ. SequenceEqual is order-sensitive, so previous [4,5] against current [5,4]
        /// counts as a change. It throws if currentItemsList is null while previousItemsList is
        /// not.
        /// </summary>
        public bool isResultChanged()
        {
            bool hasDifferentMatchGroup = true;
            if (cGlobal.previousItemsList == null)
            {
                cGlobal.previousItemsList = new List<int>();
                hasDifferentMatchGroup = true;
            }
            else if (cGlobal.previousItemsList.SequenceEqual(cGlobal.currentItemsList))
            {
                hasDifferentMatchGroup = false;
            }
            return hasDifferentMatchGroup;
        }
        #endregion

        #region Private Methodes

        /// <summary>
        /// Adds one file to the shared image dictionary under a new integer key and maps its
        /// lower-cased full path to that key. Both dictionaries are created if missing.
        /// </summary>
        private void _FileAdded(FileInfo fi)
        {
            if (cGlobal.MediaFilePathToFileId == null)
            {
                cGlobal.MediaFilePathToFileId = new ConcurrentDictionary<string, int>();
            }
           
            int key_id = 0;
            if (cGlobal.listImageFileInfo == null)
            {
                cGlobal.listImageFileInfo = new ConcurrentDictionary<int, cImageFileInfo>();
            }
            else if(cGlobal.listImageFileInfo.Count > 0)
            {
                // The new key is one above the largest existing key: keys 1, 2 and 5 give 6, and a
                // new or empty dictionary gives 1.
                key_id = cGlobal.listImageFileInfo.Keys.Max();
            }

            key_id++;
            // fi must have an extension. Filetype strips the dot and upper-cases the rest, so .jpg
            // gives JPG File, while an empty Extension makes Substring throw. scanDirPath copies
            // currentScanDir as it is at call time.
            cGlobal.listImageFileInfo.TryAdd(key_id, new cImageFileInfo()
            { 
                key = ( key_id), 
                bHashFoundInDB = false, 
                isLocked = false, 
                Filetype = string.Format(fi.Extension.Substring(1, fi.Extension.Length - 1).ToUpper() + " File", new object[0]), 
                fileSizeWithUnit = AppFunctions.StrFormatByteSize(fi.Length), 
                folderPath = FileFunctions.AddBackSlash(fi.DirectoryName),
                fileItem = new cFileItem() { FullPath = fi.FullName, FileName = fi.Name, FileExt = fi.Extension, FileSize = fi.Length, CreationTime = fi.CreationTime, LastWriteTime = fi.LastWriteTime },
                isFavorite = false,
                scanDirPath = currentScanDir
            });
                      

            // Paths are stored lower-cased, so lookups must lower-case too. If the path is already
            // present, TryAdd keeps the earlier id.
            cGlobal.MediaFilePathToFileId.TryAdd(fi.FullName.ToLower(), key_id);
        }

        #endregion

        #region Public

        public void SendProgress()
        {
        }

        #endregion

        #region Private

        #region GlobalVariables


        /// <summary>
        /// The last directory seen by getFolderIndex.
        /// </summary>
        private string folderName;
        private string currentScanDir;
        /// <summary>
        /// The next index getFolderIndex hands out; it starts at 0.
        /// </summary>
        private int IndexFileInfo;
        private bool CreateRegistryKey;

        /// <summary>
        /// DefaultValue is only designer metadata; the value comes from CreateRegistryKey, which
        /// starts false.
        /// </summary>
        [DefaultValue(false)]
        private bool startCompareAfterScan
        {
            get
            {
                return CreateRegistryKey;
            }
            set
            {
                CreateRegistryKey = value;
            }
        }

        #endregion

        #region ReaderWriterLock
        ReaderWriterLockSlim _rwlock;
        #endregion
        private Dictionary<FileInfo, int> directoryFiles;
        private int scanIndex;
        #endregion

        #region Delegates
        #endregion
    }
}
