/*
 * Scans local drives or a user's custom selection of folders and files, filters what it finds
 * against the global scanner rules, sorts the result into per-category record sets and merges each
 * set into a serialized XML file per drive and category. ScanDrives and ScanDirectories are the
 * entry points, and both reach ScanDrive. ScanDrive runs AfterMFTandBeforeWIN32API, which fills
 * oScanData.DtAllFiles through the MFT scanner or the Win32 scanner and then calls FilterFiles and
 * FilterAndSaveXML. FilterAndSaveXML splits DtAllFiles into category dictionaries held on
 * oScanData and hands each one to SaveToXml, which compares it with the saved file, marks deleted
 * records, writes the result and clears the dictionary. Counts and found-category flags come back
 * through the fields _nTotalSizeOfSelectedData and _smartDataFoundFor, and progress goes out
 * through evtScanProgress. cGlobalSettings supplies the rules, the pause handles and the
 * cancellation check polled between steps.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IPCCommunication;
using RBMonitor;
using QuareRel.Engine.DataParser;
using QuareRel.Engine.Scanner.Scan;
using QuareRel.Engine.Settings;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// Its fields hold the state of the scan in progress (counts, category flags, the shared
    /// cScanData, the scanners' selections), and ScanDirectories and ScanDrives both overwrite
    /// them, so two scans running at once on one instance would share that state.
    /// </summary>
    public class PCScanner : PhotoOrganizer.IOExceptionHandler
    {
        /// <summary>
        /// Number of file items left after FilterFiles, summed over every ScanDrive call on this
        /// instance; within this class it is only ever increased.
        /// </summary>
        internal long _nTotalFiles;
        /// <summary>
        /// Flags of the smart categories for which SaveToXml wrote records; FilterAndSaveXML ORs
        /// into it through its ref argument, and ScanDirectories resets it to 0 before each drive
        /// and copies it into the per-drive result.
        /// </summary>
        private cClientEnum.eSmartOptions _smartDataFoundFor;
        /// <summary>
        /// Holds a count of file records, not bytes: SaveToXml adds DtRec's file-item count to it.
        /// AfterMFTandBeforeWIN32API passes it by ref to FilterAndSaveXML, which first sets it to
        /// 0, and ScanDirectories leaves the sum for all drives here.
        /// </summary>
        internal long _nTotalSizeOfSelectedData;
        public DirectoryScanner scanner;
        /// <summary>
        /// Tried first by AfterMFTandBeforeWIN32API unless a Win32 scan is forced; ScanDirectories
        /// gives it a per-drive cBackupData before each drive.
        /// </summary>
        public MFTScanner oMFTScanner;
        /// <summary>
        /// Fallback and forced scanner, constructed with the same oScanData that this class reads,
        /// and given the same per-drive cBackupData as oMFTScanner.
        /// </summary>
        public Win32APIScanner win32APIScanner;
        /// <summary>
        /// True whenever ScanDrives is not running. ScanDrive raises its own start and complete
        /// events only while this is true, so the per-directory scans from ScanDirectories report
        /// them and the per-drive scans inside ScanDrives do not.
        /// </summary>
        private bool m_bIsScanCancelled = true;

        /// <summary>
        /// Holds DtAllFiles and the per-category dictionaries; the scan steps read and replace
        /// these members instead of passing the data as arguments, so the order of calls matters.
        /// </summary>
        public cScanData oScanData;

        /// <summary>
        /// this would be reported by main worker for every progress incident it identifies
        /// </summary>
        public event delScanProgress evtScanProgress;

        /// <summary>
        /// One shared progress object reused for the start, complete, error and size events;
        /// SetSmartTypeSize writes its oUploadInfo and RaiseSizeProgressEvent sends it, so handlers
        /// receive the same instance each time.
        /// </summary>
        private stScanProgress ScanProgressObj;

        /// <summary>
        /// Stored backup selection read from XML for scheduled and other program-started scans;
        /// null for custom and monitor scans or when reading fails. ReturnIsWatchItemFlagValue
        /// reads SmartSelection and lsCustomIncludedFile from it.
        /// </summary>
        private cBackupData _customBackupData;
        /// <summary>
        /// Watch entries loaded by ReadWatchData; while the list is empty
        /// ReturnIsWatchItemFlagValue leaves every item unchanged.
        /// </summary>
        private List<WatchItem> _watchInfo;

        /// <summary>
        /// Starts with m_bIsScanCancelled true so that a direct ScanDrive call raises its own
        /// progress events; DirectoryScanner and Win32APIScanner are both handed the same cScanData
        /// that this class fills and reads.
        /// </summary>
        public PCScanner()
        {
            m_bIsScanCancelled = true;
            _customBackupData = new cBackupData();
            _watchInfo = new List<WatchItem>();
            oScanData = new cScanData();
            scanner = new DirectoryScanner(oScanData);
            oMFTScanner = new MFTScanner();
            win32APIScanner = new Win32APIScanner(oScanData);
            ScanProgressObj = new stScanProgress
            {
                DtAllFileItem = new Dictionary<string, cDirectoryFileItem>()
            };
        }

        /// <summary>
        /// Disposes oScanData and scanner and drops the references, while oMFTScanner is only
        /// dropped; no scan method may be called on this instance afterwards, as they all
        /// dereference these fields.
        /// </summary>
        public void Dispose()
        {
            if(oScanData != null)
            {
                oScanData.Dispose();
                oScanData = null;
            }
            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }
            if (oMFTScanner != null)
            {
                oMFTScanner = null;
            }
        }
        /// <summary>
        /// Starts scan process for identified drives
        /// </summary>
        public void ScanDrives(bool bScanAndFilterDifferenceOnly, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, eBackupSelType BackupSelType)
        {
            // Whole-drive scan: every local drive from FileFunctions.GetLocalDrives goes through
            // the four-argument ScanDrive in turn with the caller's selection type.
            // m_bIsScanCancelled is false for the run, so ScanDrive stays silent and this method
            // alone raises one start event, a running event per drive and one complete event. With
            // no drives found, no event is raised at all.
            List<string> lDrives = null;
            try
            {
                cGlobalSettings.bIsScanGoingOn = true;
                // Cleared so that the nested ScanDrive calls skip their own start and complete
                // events; the finally block sets it back.
                m_bIsScanCancelled = false;
                lDrives = FileFunctions.GetLocalDrives();
                if (lDrives.Count > 0)
                {
                    // Events are raised only when a handler is subscribed; the same null check
                    // guards every invocation in this class.
                    if (evtScanProgress != null)
                    {
                        ScanProgressObj.oProgressType = eScanProgressType.eProgressStart;
                        evtScanProgress.Invoke(this, ScanProgressObj);
                    }

                    // Each drive has its own try/catch, so an access error or a missing directory
                    // on one drive is logged and the next drive is still scanned.
                    lDrives.ForEach(drive =>
                    {
                        try
                        {
                            if (evtScanProgress != null)
                            {
                                // A fresh object per drive, so the drive name and upload info of
                                // this event do not touch the shared ScanProgressObj.
                                stScanProgress driveProgress = new stScanProgress();
                                driveProgress.oProgressType = eScanProgressType.eProgressRunning;
                                driveProgress.oErrorCode = cEnums.eErrorCodes.SUCCESS;      // this doesnt matter as it is default scan for drive ; not necessary to report error
                                driveProgress.oUploadInfo = new cUploadInfo();
                                driveProgress.sDriveName = drive;
                                evtScanProgress.Invoke(this, driveProgress);
                            }

                            ScanDrive(drive, BackupSelType, scanBackupType, bScanAndFilterDifferenceOnly);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDrives->ScanDrive", ex);
                        }
                        catch (DirectoryNotFoundException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDrives->ScanDrive", ex);
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDrives->ScanDrive", ex);
                        }
                    });

                    if (evtScanProgress != null)
                    {
                        ScanProgressObj.oProgressType = eScanProgressType.ProgressComplete;
                        evtScanProgress.Invoke(this, ScanProgressObj);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-drive handlers, such as one from GetLocalDrives, is
                // logged and reported as an error event, and no complete event follows it.
                cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDrives", ex);
                if (evtScanProgress != null)
                {
                    ScanProgressObj.oProgressType = eScanProgressType.eProgressError;
                    evtScanProgress.Invoke(this, ScanProgressObj);
                }
            }
            finally
            {
                // Runs after success and failure alike, so the global scan flag and
                // m_bIsScanCancelled are restored even after an error event.
                m_bIsScanCancelled = true;
                lDrives.Clear();
                lDrives = null;
                cGlobalSettings.bIsScanGoingOn = false;
            }
        }

        /// <summary>
        /// Custom-selection scan. Included directories are scanned per drive through ScanDrive with
        /// the Win32 scanner forced. Included files are collected directly and passed to
        /// FilterAndSaveXML, except those whose own directory was also included. On return,
        /// smartOptionsPlusDrive maps each drive root with saved records to the OR of its category
        /// flags, and _nTotalSizeOfSelectedData holds the total record count. Cancellation at any
        /// checkpoint returns SUCCESS rather than an error code, so the caller has to query
        /// cGlobalSettings to tell the two apart.
        /// </summary>
        public cEnums.eErrorCodes ScanDirectories(
            cBackupData customBackupInput
            , ref Dictionary<string, cClientEnum.eSmartOptions> smartOptionsPlusDrive
            , cClientEnum.SCAN_BACKUP_TYPE scanBackupType
            , bool bScanAndFilterDifferenceOnly
            )
        {
#region verify
            // Checkpoints like this recur between the steps: a cancellation returns SUCCESS at
            // once, and a pause blocks this thread on BackupPauseObject until it is signalled.
            if (cGlobalSettings.IsCancellationRequested())
            {
                return cEnums.eErrorCodes.SUCCESS;
            }

            if (cGlobalSettings.bIsBackupPause)
            {
                cGlobalSettings.BackupPauseObject.WaitOne();
            }
#endregion
            long bytesGrandSum = 0;

            cEnums.eErrorCodes eErrorCode = cEnums.eErrorCodes.FAILED;
            _nTotalSizeOfSelectedData = 0;

            if (cGlobalSettings.IsCancellationRequested())
            {
                return cEnums.eErrorCodes.SUCCESS;
            }

            if (cGlobalSettings.bIsBackupPause)
            {
                cGlobalSettings.BackupPauseObject.WaitOne();
            }
#region ReadEmbeddedBackupDataFileAndWatchConfig

            // Scheduled and other program-started scans load the stored backup selection and the
            // watch list, so that ReturnIsWatchItemFlagValue can flag items later; custom and
            // monitor scans use neither.
            if (scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM
                && scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR)
            {
                if (!cBackupDataXML.GetFromXML(ref _customBackupData))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@" ErrorDeserializingBackupData - Logging here if not already reported ", false);
                    // With no stored selection, ReturnIsWatchItemFlagValue cannot read
                    // SmartSelection or the included files, so items whose watch entry needs them
                    // end in its catch block with FAILED.
                    _customBackupData = null;
                }

                // A failure here is only logged: the scan goes on with whatever _watchInfo already
                // held.
                eErrorCode = ReadWatchData(scanBackupType);
                if (cEnums.eErrorCodes.SUCCESS != eErrorCode)
                {
                    // not abort it if watch data is missing and or errored in deserialization
                    cGlobalSettings.oLogger.WriteLogVerbose(" ErrorDeserializingWatchData - " + eErrorCode, false);
                }
            }
            else
            {
                _customBackupData = null;                   // stressed for monitor if by any chance it has been taken value from XML previously
            }

#endregion

            if (cGlobalSettings.IsCancellationRequested())
            {
                return cEnums.eErrorCodes.SUCCESS;
            }

            if (cGlobalSettings.bIsBackupPause)
            {
                cGlobalSettings.BackupPauseObject.WaitOne();
            }

            // Set before the try, so the finally block clears it on every return below, including
            // INVALID_DATA and cancellation; the returns above this point never set it.
            cGlobalSettings.bIsScanGoingOn = true;

            // Every ScanDrive and FilterAndSaveXML call below gets CustomBackup. That makes
            // AfterMFTandBeforeWIN32API include system files, keeps FilterFiles from applying the
            // smart-only patterns, and lets FilterAndSaveXML pass the uncategorized remainder to
            // SaveToXml.
            eBackupSelType bIsScanCustom = eBackupSelType.CustomBackup;

            try
            {
                #region GroupByDriveStart

                // There is nothing to scan unless at least one of the two included lists exists;
                // the excluded lists may be null.
                if (customBackupInput == null || (customBackupInput.lsCustomIncludedDirectory == null && customBackupInput.lsCustomIncludedFile == null))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@" NoCustomBackupSizePageData ", false);

                    return cEnums.eErrorCodes.INVALID_DATA;
                }

                cGlobalSettings.oLogger.WriteLogVerbose(@" GroupByDriveStart ", false);

                // Preprocess the various input from Main Application, shifting to lower case and sorting
                //
                customBackupInput.lsCustomExcludedDirectory = ExtensionMethods.ToLower(customBackupInput.lsCustomExcludedDirectory);
                customBackupInput.lsCustomExcludedFile = ExtensionMethods.ToLower(customBackupInput.lsCustomExcludedFile);
                customBackupInput.lsCustomIncludedDirectory = ExtensionMethods.ToLower(customBackupInput.lsCustomIncludedDirectory);
                customBackupInput.lsCustomIncludedFile = ExtensionMethods.ToLower(customBackupInput.lsCustomIncludedFile);

                // The lists are lower-cased before sorting, so comparisons against the lower-cased
                // paths used by the rules and the scanners line up.
                customBackupInput.lsCustomExcludedDirectory.Sort();
                customBackupInput.lsCustomExcludedFile.Sort();
                customBackupInput.lsCustomIncludedDirectory.Sort();
                customBackupInput.lsCustomIncludedFile.Sort();

                // The global exclusion rules take these very list objects, so IsDirectoryIgnored
                // and the scanners see the user's exclusions during this scan; a null list becomes
                // an empty one.
                cGlobalSettings.scannerRules.ExcludedDirectoryList = customBackupInput.lsCustomExcludedDirectory == null ? new List<string>() : customBackupInput.lsCustomExcludedDirectory;
                cGlobalSettings.scannerRules.ExcludedFilesList = customBackupInput.lsCustomExcludedFile == null ? new List<string>() : customBackupInput.lsCustomExcludedFile;

                _smartDataFoundFor = (cClientEnum.eSmartOptions)0;
                _nTotalSizeOfSelectedData = 0;
                // Replaces the caller's dictionary through the ref parameter; the returns above
                // this point leave the caller's dictionary as it was passed.
                smartOptionsPlusDrive = new Dictionary<string, cClientEnum.eSmartOptions>();

                cGlobalSettings.oLogger.WriteLogVerbose(" Group By Disk Drive Begins", false);

                // Null lists are replaced with empty ones so that each grouping below can run.
                if (customBackupInput.lsCustomIncludedDirectory == null)
                    customBackupInput.lsCustomIncludedDirectory = new List<string>();
                if(customBackupInput.lsCustomExcludedDirectory==null)
                    customBackupInput.lsCustomExcludedDirectory = new List<string>();
                if(customBackupInput.lsCustomIncludedFile == null)
                    customBackupInput.lsCustomIncludedFile = new List<string>();

                // Drops included directories that the rules ignore, either by path or by
                // attributes. Paths of four characters or fewer skip the attribute test, so a
                // drive root like c:\ (3 characters) is judged only by IsDirectoryIgnored.
                customBackupInput.lsCustomIncludedDirectory.RemoveAll(x => {
                    NativeMethods.WIN32_FILE_ATTRIBUTE_DATA lpFileInformation;
                    NativeMethods.GetFileAttributesExW(x, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out lpFileInformation);
                    bool IsIgnored = cGlobalSettings.scannerRules.IsDirectoryIgnored(x.ToLower()) || (x.Length <= 4 ? false : cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.ToLower(), lpFileInformation.dwFileAttributes));
                    // The log repeats both tests so it shows which one caused a removal.
                    cGlobalSettings.oLogger.WriteLogVerbose("PCScanner->IsDirectoryIgnored custom inclusion->ignore->{0}->{1}|{2}", new object[] { x.ToLower(), cGlobalSettings.scannerRules.IsDirectoryIgnored(x.ToLower()), (x.Length <= 4 ? false : cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.ToLower(), lpFileInformation.dwFileAttributes)) });
                    return IsIgnored;
                });

                // GROUP BY BUCKET FORMULATION PLANNING 
                // 
                // 1. Group by drive of Included Directory list
                //               Key - Drive ; Value - List<selected directory>
                // 2. Group by drive of Excluded Directory list
                //               Key - Drive ; Value - List<excluded directory>
                // 3. Group by drive of Included File list ; no unselection of files
                //               Key - Drive ; Value - List<selected file>
                // 
                Dictionary<string, List<string>> oIncludedDirGroupByDrive = customBackupInput.lsCustomIncludedDirectory.GroupBy(delegate(string file){
                    return Path.GetPathRoot(file);
                }).Select(delegate(IGrouping<string, string> fi) {
                    return fi;
                }).ToDictionary(delegate(IGrouping<string, string> fi) {
                    return fi.Key;
                }, delegate(IGrouping<string, string> fi) {
                    return fi.ToList<string>();
                });

                // Excluded directories are bucketed the same way, so each drive's scan below gets
                // only its own exclusions.
                var oExcludedDirGroupByDrive = customBackupInput.lsCustomExcludedDirectory.GroupBy(delegate(string file) {
                    return Path.GetPathRoot(file);
                }).Select(delegate(IGrouping<string, string> fi) {
                    return fi;
                }).ToDictionary(delegate(IGrouping<string, string> fi) {
                    return fi.Key;
                }, delegate(IGrouping<string, string> fi) {
                    return fi.ToList<string>();
                });

                // Included files are first bucketed by parent directory, e.g. c:\docs\a.txt and
                // c:\docs\b.txt under c:\docs, so each ignore test runs once per directory rather
                // than once per file.
                var oIncludedFilesGroupByDirectory = customBackupInput.lsCustomIncludedFile.GroupBy(delegate (string file) {
                    // Keep in mind the file item must form a bucket currectly by directory
                    return Path.GetDirectoryName(file);
                }).Select(delegate(IGrouping<string, string> fi) {
                    return fi;
                }).ToDictionary(delegate(IGrouping<string, string> fi) {
                    return fi.Key;
                }, delegate(IGrouping<string, string> fi) {
                    return fi.ToList<string>();
                }).RemoveAll(delegate(KeyValuePair<string, List<string>> x) {
                    NativeMethods.WIN32_FILE_ATTRIBUTE_DATA lpFileInformation;
                    NativeMethods.GetFileAttributesExW(x.Key, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out lpFileInformation);
                    var IsIgnored = cGlobalSettings.scannerRules.IsDirectoryIgnored(x.Key.ToLower()) || ((x.Key.Length <= 4) ? false : cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.Key.ToLower(), lpFileInformation.dwFileAttributes));
                    cGlobalSettings.oLogger.WriteLogVerbose("PCScanner->IsDirectoryIgnored custom file inclusion before having into scannerRules->ignore->{0}->{1}|{2}", new object[] { x.Key.ToLower(), cGlobalSettings.scannerRules.IsDirectoryIgnored(x.Key.ToLower()), ((x.Key.Length <= 4) ? false : cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.Key.ToLower(), lpFileInformation.dwFileAttributes)) });
                    return IsIgnored;
                }).RemoveBlankKeys();

                // The surviving files are flattened back into the input list, so later steps see
                // only files in directories that the rules allow.
                customBackupInput.lsCustomIncludedFile = oIncludedFilesGroupByDirectory.Values.SelectMany(delegate (List<string> x) {
                    return x;
                }).ToList<string>();

                // They are then regrouped by drive root to pair with the directory buckets, e.g.
                // c:\docs\a.txt lands under c:\.
                var oBucketUniqueGroupByFileDrive = customBackupInput.lsCustomIncludedFile.GroupBy(delegate (string file) {
                    return Path.GetPathRoot(file);
                }).Select(delegate(IGrouping<string, string> fi) {
                    return fi;
                }).ToDictionary(delegate(IGrouping<string, string> fi) {
                    return fi.Key;
                }, delegate(IGrouping<string, string> fi) {
                    return fi.ToList<string>();
                });

                if(cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Collects the drive keys handled in the loop so they can be taken out of
                // oIncludedDirGroupByDrive afterwards.
                List<string> oPlainBucketCandidates = new List<string> { };
                // One pass per drive that has included directories: both scanners get that drive's
                // directories, exclusions and files, and then each directory is scanned on its
                // own.
                foreach(var doWork in oIncludedDirGroupByDrive)
                {
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    // Real method to initiate database to scan directory for each drive steps with directory and file selection - STARTED
                    oMFTScanner.customBackupData = win32APIScanner.customBackupData = new cBackupData();
                    // Each scanner gets a new cBackupData, but both hold the same List instance
                    // from doWork.Value (as with the excluded and file lists below), so the Sort
                    // calls act on one shared list.
                    oMFTScanner.customBackupData = new cBackupData
                    {
                        lsCustomIncludedDirectory = doWork.Value
                    };
                    oMFTScanner.customBackupData.lsCustomIncludedDirectory.Sort();

                    win32APIScanner.customBackupData = new cBackupData
                    {
                        lsCustomIncludedDirectory = doWork.Value
                    };
                    win32APIScanner.customBackupData.lsCustomIncludedDirectory.Sort();

                    // Set only when the drive has exclusions or included files; otherwise these
                    // members stay as the new cBackupData leaves them.
                    if (oExcludedDirGroupByDrive.ContainsKey(doWork.Key))
                    {
                        oMFTScanner.customBackupData.lsCustomExcludedDirectory = oExcludedDirGroupByDrive[doWork.Key];
                        oMFTScanner.customBackupData.lsCustomExcludedDirectory.Sort();

                        win32APIScanner.customBackupData.lsCustomExcludedDirectory = oExcludedDirGroupByDrive[doWork.Key];
                        win32APIScanner.customBackupData.lsCustomExcludedDirectory.Sort();
                    }
                    if (oBucketUniqueGroupByFileDrive.ContainsKey(doWork.Key))
                    {
                        oMFTScanner.customBackupData.lsCustomIncludedFile = oBucketUniqueGroupByFileDrive[doWork.Key];
                        oMFTScanner.customBackupData.lsCustomIncludedFile.Sort();

                        win32APIScanner.customBackupData.lsCustomIncludedFile = oBucketUniqueGroupByFileDrive[doWork.Key];
                        win32APIScanner.customBackupData.lsCustomIncludedFile.Sort();
                    }
                    // Real method to initiate database to scan directory for each drive steps with directory and file selection - ENDED
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    // Reset per drive so that the flags recorded for this drive come only from its
                    // own directories.
                    _smartDataFoundFor = (cClientEnum.eSmartOptions)0;
                    _nTotalSizeOfSelectedData = 0;

                    // Passed as ScanDrive's Win32 flag: together with CustomBackup it makes
                    // AfterMFTandBeforeWIN32API skip the MFT scan and use win32APIScanner for each
                    // directory.
                    bool bIsOnlyFilter = true;
                    // Recorded before scanning, so the drive is removed from
                    // oIncludedDirGroupByDrive even if every one of its directory scans fails.
                    oPlainBucketCandidates.Add(doWork.Key);
                    foreach (var DirOrDriveToScan in doWork.Value)
                    {
                        try
                        {
                            // Each included directory is scanned as its own root, and its results
                            // are saved under the drive root, since SaveToXml reduces dir to its
                            // path root.
                            ScanDrive(DirOrDriveToScan, bIsScanCustom, bIsOnlyFilter, scanBackupType, bScanAndFilterDifferenceOnly);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            // Not stopping and rather proceeding with other device
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDirectories", ex);
                        }
                        catch (DirectoryNotFoundException ex)
                        {
                            // Not stopping and rather proceeding with other device
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDirectories", ex);
                        }
                        catch (Exception ex)
                        {
                            // Not stopping and rather proceeding with other device
                            cGlobalSettings.oLogger.WriteLogException("PCScanner->ScanDirectories", ex);
                        }
                        // FilterAndSaveXML starts this count at 0 on each run, so after a
                        // directory it holds that directory's records: directories saving 10 and
                        // then 5 records give bytesGrandSum 15.
                        if (_nTotalSizeOfSelectedData > 0)
                        {
                            bytesGrandSum += _nTotalSizeOfSelectedData;
                            if (!smartOptionsPlusDrive.ContainsKey(doWork.Key))
                            {
                                smartOptionsPlusDrive.Add(doWork.Key, _smartDataFoundFor);
                            }
                            else
                            {
                                // A drive seen again ORs in further flags, e.g. PICTURES from one
                                // directory and MUSIC from another give PICTURES | MUSIC.
                                smartOptionsPlusDrive[doWork.Key] |= _smartDataFoundFor;
                            }
                        }
                    }
                }
                // The total from directory scans; the file-only buckets below add to it.
                _nTotalSizeOfSelectedData = bytesGrandSum;
                // Every drive visited in the loop is removed here, since each one was added to
                // oPlainBucketCandidates.
                oPlainBucketCandidates.ForEach(delegate (string driveName) {
                    if (oIncludedDirGroupByDrive.ContainsKey(driveName))
                    {
                        oIncludedDirGroupByDrive.Remove(driveName);
                    }
                });

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                cGlobalSettings.oLogger.WriteLogVerbose(@"Data Scanning Windows API - Ends.", false);

                // With no included files, nothing is left to do once the directory scans are done.
                if (customBackupInput.lsCustomIncludedFile != null && customBackupInput.lsCustomIncludedFile.Count <= 0)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

#endregion


                cGlobalSettings.oLogger.WriteLogVerbose("Now start getting selected data from sqlite db files - Begin", false);

                // After the removal above, every file bucket passes this filter, so drives that
                // also had included directories are handled here too; the parent-directory check
                // further down skips files already covered by a directory scan.
                var theRemainingBuckets = oBucketUniqueGroupByFileDrive.Where(delegate (KeyValuePair<string, List<string>> x) {
                    return !oIncludedDirGroupByDrive.ContainsKey(x.Key);
                }).ToDictionary(delegate (KeyValuePair<string, List<string>> x) {
                    return x.Key;
                }, delegate (KeyValuePair<string, List<string>> x) {
                    return x.Value;
                });
                cGlobalSettings.oLogger.WriteLogVerbose("remain os not forming bucket customBackupInput.lsCustomIncludedFile - Begin", false);

                foreach (var remainingFileOnlyBuckets in theRemainingBuckets)
                {
                    
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        break;                                  // this break leads to return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    // DtAllFiles is reused as a scratch dictionary for this drive's files, so the
                    // previous drive's entries have to be gone before new ones are added.
                    oScanData.DtAllFiles.Clear();

                    // All is used as a loop: returning true moves on to the next file, and
                    // returning false on cancellation stops the walk.
                    remainingFileOnlyBuckets.Value.All(delegate (string oFile) {
                        // Skips files caught by hard exclusion, by the soft file pattern (tested
                        // here against the extension only), by the ignore rules, or whose path is
                        // longer than MAX_PATH_LENGTH_SUPPORTED_FOR_BACKUP.
                        if (cGlobalSettings.scannerRules.IsFileInHardExclusion(oFile)
                                        || cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(System.IO.Path.GetExtension(oFile))
                                        || cGlobalSettings.scannerRules.IsFileIgnored(oFile)
                                        || oFile.Length > cGlobalSettings.MAX_PATH_LENGTH_SUPPORTED_FOR_BACKUP)
                        {
                            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(@":::Ignore Hard or Soft or Pattern or Dynamic Excluded File ###" + oFile, false);
                            return true;
                        }

                        // Both sides are lower-cased and given a trailing backslash, so C:\Docs
                        // matches c:\docs\. Only an exact parent counts: a file in a subfolder of
                        // an included directory is not skipped here.
                        if (customBackupInput.lsCustomIncludedDirectory.Select(delegate (string x) {
                            return x.ToLower().AddBackSlash();
                        }).ToList<string>().Contains(Path.GetDirectoryName(oFile).ToLower().AddBackSlash()))
                        {
                            // Do not add the file item in database for custom file selection because directory is selected as well
                            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(@"Ignore Custom Added Directory File +++" + oFile, false);
                            return true;
                        }

                        // A missing file is only logged; FileInfo still works for it, and the
                        // record below is saved with size 0 and status FILE_DELETED.
                        if (!File.Exists(oFile))
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@" Could not find the file: " + oFile, false);
                        }

                        FileInfo oRawFileInfo = null;
                        try
                        {
                            oRawFileInfo = new FileInfo(oFile);

                            // Ignored directories are tested again on the real parent name,
                            // because these files reach here without passing through a scanner.
                            if (cGlobalSettings.scannerRules.IsDirectoryIgnored(oRawFileInfo.DirectoryName))
                            {
                                return true;
                            }

                            // Attribute rules use the lower-cased full path together with the
                            // file's own attributes.
                            if (cGlobalSettings.scannerRules.IsFileAttributesIgnored(oRawFileInfo.FullName.ToLower(), oRawFileInfo.Attributes))
                            {
                                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(@" Ignore File -->> [Attribute Folder or File is ignored] >>-- " + oFile + @"->" + oRawFileInfo.Attributes.ToString(), false);
                                return true;
                            }
                            // Every record made here is marked CUSTOMIZED and starts with
                            // IsWatchItem 0; Exists decides both the size and whether the record
                            // counts as new or deleted.
                            cFileItem customFiles = new cFileItem
                            {
                                FileName = oRawFileInfo.Name.ToLower(),
                                FileSize = oRawFileInfo.Exists ? oRawFileInfo.Length : 0,
                                Status = oRawFileInfo.Exists ? (short)cEnums.FILESTATUS.FILE_NEW : (short)cEnums.FILESTATUS.FILE_DELETED,
                                FileExt = Path.GetExtension(oRawFileInfo.Name.ToLower()),
                                IsWatchItem = 0,
                                CustomType = (short)cEnums.CustomTypes.CUSTOMIZED
                            };
                            // Only scheduled or program-started scans consult the watch list, the
                            // same condition under which ReadWatchData loaded it.
                            if (scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR && scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM)
                            {
                                // if it is not user custom selection ; should be either frequency driven or explicit invoked scan by program for defined watch path
                                // then call this method to get watchItem flags
                                if (cEnums.eErrorCodes.SUCCESS == ReturnIsWatchItemFlagValue(oRawFileInfo.DirectoryName, oRawFileInfo.FullName.ToLower(), ref customFiles))
                                {
                                    // No error to be logged
                                }
                                else
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose(@" WARN_RETURNING_WATCH_ITEM_FLAG:: MFT API" + oFile, false);
                                }
                            }
                            // Records are keyed by the lower-cased parent directory after
                            // RemoveEndBackSlash, e.g. C:\Docs\a.txt goes under c:\docs, and the
                            // files of one directory share one cDirectoryFileItem.
                            string sDirPath = Path.GetDirectoryName(oRawFileInfo.FullName).RemoveEndBackSlash().ToLower();
                            if (oScanData.DtAllFiles.ContainsKey(sDirPath))
                            {
                                oScanData.DtAllFiles[sDirPath].fileItems.Add(customFiles);
                            }
                            else
                            {
                                // The first argument is the IsDirectoryUnChecked value, as in
                                // FilterFiles, so a new directory starts with 0.
                                oScanData.DtAllFiles.Add(sDirPath, new cDirectoryFileItem((short)0, new List<cFileItem>() { customFiles }));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one file is logged, and the walk continues with the
                            // next file.
                            cGlobalSettings.oLogger.WriteLogException(@" EX IN GETTING File Info of File: " + oFile + @":::", ex);
                        }
                        finally
                        {
                            oRawFileInfo = null;                                                   // release the file info instance asap
                        }
                        return !cGlobalSettings.IsCancellationRequested();
                    });
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    if (cGlobalSettings.bIsBackupPause)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose(@" No directory selection but at least file item inclusion for the drive : " + remainingFileOnlyBuckets.Key, false);

                    _smartDataFoundFor = (cClientEnum.eSmartOptions)0;
                    // A local counter is used because FilterAndSaveXML sets its ref argument to 0
                    // first; passing _nTotalSizeOfSelectedData would wipe the total already
                    // gathered. E.g. with 15 from the directory scans and 4 records here, the
                    // field ends at 19.
                    long nTotalSizeOfSelectedData = 0;
                    // The file-only bucket is saved like a scanned drive, as CustomBackup under
                    // this drive root, with the sizes already taken from FileInfo above.
                    eErrorCode = FilterAndSaveXML(remainingFileOnlyBuckets.Key, bIsScanCustom, ref _smartDataFoundFor, ref nTotalSizeOfSelectedData, bScanAndFilterDifferenceOnly, scanBackupType);

                    cGlobalSettings.oLogger.WriteLogVerbose(@" End of File only filter&save - for drive : " + remainingFileOnlyBuckets.Key, false);

                    // A failed save stops the whole method with that error, and the remaining
                    // buckets are not processed.
                    if (cEnums.eErrorCodes.SUCCESS != eErrorCode)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"Directories could not be scanned " + eErrorCode, false);
                        return eErrorCode;
                    }

                    // A drive is reported only when this bucket saved records, and its flags are
                    // merged with any flags from directory scans of the same drive.
                    if (nTotalSizeOfSelectedData > 0)
                    {
                        if (smartOptionsPlusDrive.ContainsKey(remainingFileOnlyBuckets.Key))
                        {
                            smartOptionsPlusDrive[remainingFileOnlyBuckets.Key] |= _smartDataFoundFor;
                        }
                        else{
                            smartOptionsPlusDrive.Add(remainingFileOnlyBuckets.Key, _smartDataFoundFor);
                        }
                        _nTotalSizeOfSelectedData += nTotalSizeOfSelectedData;
                    }
                }

                // END OF FOR LOOP
                return cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@" Exception ex" , ex);
                return cEnums.eErrorCodes.FAILED;
            }
            finally
            {
                // On cancellation the partly filled DtAllFiles is dropped and set to null; the
                // scan flag is cleared on every path.
                if (cGlobalSettings.IsCancellationRequested() && oScanData.DtAllFiles != null)
                {
                    oScanData.DtAllFiles.Clear();
                    oScanData.DtAllFiles = null;
                }

                cGlobalSettings.bIsScanGoingOn = false;
            }
        }

        /// <summary>
        /// Loads the stored backup selection and gives the same object to both scanners, even when
        /// reading fails; the result only says whether deserialization worked, with INVALID_DATA if
        /// it did not.
        /// </summary>
        public cEnums.eErrorCodes ReadBackupData()
        {
            bool bIsReadingDeserializedSuccess;

            bIsReadingDeserializedSuccess = cBackupDataXML.GetFromXML(ref _customBackupData);

            oMFTScanner.customBackupData = _customBackupData;
            win32APIScanner.customBackupData = _customBackupData;

            return bIsReadingDeserializedSuccess ? cEnums.eErrorCodes.SUCCESS : cEnums.eErrorCodes.INVALID_DATA;
        }

        /// <summary>
        /// Refuses to go on without the minimum free disk space that cWin32APIs.IsMinDiskAvalaible
        /// checks. For scans other than custom and monitor, it loads the watch list when the file
        /// exists. A missing file gives SUCCESS and leaves _watchInfo as it was, and a file that
        /// fails to deserialize gives FAILED.
        /// </summary>
        public cEnums.eErrorCodes ReadWatchData(cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            if (!cWin32APIs.IsMinDiskAvalaible())
            {
                cGlobalSettings.oLogger.WriteLogVerbose(@" DISK free space min of %100 MB required", false);
                return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
            }

            // Add the condition, to make it driven directly by Monitor files 
            if (scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM
                && scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR)
            {
                if (System.IO.File.Exists(cGlobalSettings.GetUserWatchDataPath()))
                {
                    if (!cGlobalSettings.oSerializer.DeserializeFromXML<WatchItem>(ref _watchInfo, cGlobalSettings.GetUserWatchDataPath()))
                    {
                        return cEnums.eErrorCodes.FAILED;
                    }
                }
            }
            return cEnums.eErrorCodes.SUCCESS;
        }

        /// <summary>
        /// Sets fileItem.IsWatchItem from the watch entry covering dir. An exact folder match is
        /// preferred, comparing lower-cased paths with a trailing backslash; otherwise the first
        /// entry whose folder appears inside dir is used and treated as a parent. MonitorOption is
        /// tested in a fixed order, include-folders, then smart files, then include-files, and only
        /// the first set flag decides. With no watch list or no matching entry the item is left
        /// unchanged and SUCCESS is returned; exceptions are logged and give FAILED.
        /// </summary>
        public cEnums.eErrorCodes ReturnIsWatchItemFlagValue(string dir, string sFilePath, ref cFileItem fileItem)
        {
            cEnums.eErrorCodes eErrorCode;
            eErrorCode = cEnums.eErrorCodes.FAILED;
            bool bIsParent = false;
            try
            {
                if (_watchInfo == null || _watchInfo.Count <= 0)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // Selction of the watch item: The case of watchinfo having drive or folder and 
                // user traverses file path with sub folder as sub pathed dir or direct scan dir
                // 1. Exact folder match as watchinfo.folder
                WatchItem MatchedWatchInfo = _watchInfo.FirstOrDefault(x => x.FolderPath.ToLower().AddBackSlash() == dir.ToLower().AddBackSlash());
                if (MatchedWatchInfo == null)
                {
                    // 2. Sub-pathed folder match from watchinfo.folder
                    MatchedWatchInfo = _watchInfo.FirstOrDefault(x => dir.ToLower().AddBackSlash().Contains(x.FolderPath.ToLower().AddBackSlash()));
                    // Example: watch folder c:\docs and dir c:\docs\sub fail the exact test, match
                    // here, and are treated as parent and child. The flag is set even when no
                    // entry matched, but then nothing below runs.
                    bIsParent = true;
                }
                else{
                    bIsParent = false;
                }

                if (MatchedWatchInfo != null)
                {
                    if (EnumUtils.IsFlagSet((MONITOR_OPTIONS)MatchedWatchInfo.MonitorOption, MONITOR_OPTIONS.MONITOR_INCLUDE_FOLDERS))
                    {
                        // A directly watched folder always gives 1, while a subfolder takes the
                        // entry's IncludeSubdirectories value, so a file in c:\docs\sub is flagged
                        // only when that setting is nonzero.
                        if (bIsParent) fileItem.IsWatchItem = (short)MatchedWatchInfo.IncludeSubdirectories; else fileItem.IsWatchItem = 1;     // meaning is that sub-folders will update the database records
                    }
                    else if (EnumUtils.IsFlagSet((MONITOR_OPTIONS)MatchedWatchInfo.MonitorOption, MONITOR_OPTIONS.MONITOR_SMART_FILES))
                    {
                        // Files matching the desktop pattern depend on the DESKTOP bit of the
                        // stored SmartSelection, and other files on whether their SmartType bit is
                        // in that selection. Both read _customBackupData, so a null stored
                        // selection ends in the catch block with FAILED.
                        if (cGlobalSettings.scannerRules.smartRules.DesktopPattern.IsMatch(sFilePath))
                        {
                            fileItem.IsWatchItem = EnumUtils.IsFlagSet((cEnums.eSmartOptions)_customBackupData.SmartSelection, cEnums.eSmartOptions.DESKTOP) ? (short)1 : (short)0;
                        }
                            else fileItem.IsWatchItem = EnumUtils.IsFlagSet((MONITOR_OPTIONS)fileItem.SmartType, _customBackupData.SmartSelection) ? (short)1 : (short)0;
                    }
                    else if (EnumUtils.IsFlagSet((MONITOR_OPTIONS)MatchedWatchInfo.MonitorOption, MONITOR_OPTIONS.MONITOR_INCLUDE_FILES))
                    {
                        // sFilePath arrives lower-cased and each stored path is lower-cased for
                        // the comparison, so the match is exact apart from case.
                        fileItem.IsWatchItem = _customBackupData.lsCustomIncludedFile.Count(x => x.ToLower() == sFilePath) > 0 ? (short)1 : (short)0;
                    }
                }

                eErrorCode = cEnums.eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@" Exception ex", ex);
            }

            return eErrorCode;
        }


        /// <overloads>
        /// Starts directory wise scanner
        /// </overloads>
        public void ScanDrive(string drive, eBackupSelType bIsScanCustom, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanAndFilterDifferenceOnly)
        {
            // Default form: passes false for the Win32 flag, so a custom scan tries the MFT
            // scanner first, and a non-custom scan always does.
            ScanDrive(drive, bIsScanCustom, false, scanBackupType, bScanAndFilterDifferenceOnly);
        }

        /// <summary>
        /// Scans one drive or directory and saves its categories through AfterMFTandBeforeWIN32API,
        /// whose exceptions are only logged here. The start and complete events fire only while
        /// m_bIsScanCancelled is true, that is, outside ScanDrives. The complete event carries the
        /// filtered file count as ItemCount, which stays 0 if the scan threw.
        /// </summary>
        public void ScanDrive(string drive, eBackupSelType bIsScanCustom, bool b_useWINAPIScan, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanAndFilterDifferenceOnly)
        {            
            long nItemCount = 0;

            if (m_bIsScanCancelled)
            {
                if (evtScanProgress != null)
                {
                    ScanProgressObj.oProgressType = eScanProgressType.eProgressStart;
                    ScanProgressObj.sDriveName = drive;
                    evtScanProgress.Invoke(this, ScanProgressObj);
                }
            }
            try
            {
                nItemCount = AfterMFTandBeforeWIN32API(drive, bIsScanCustom, b_useWINAPIScan, scanBackupType, bScanAndFilterDifferenceOnly);
            }
            catch (UnauthorizedAccessException ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Ex:", ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Ex:", ex);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@"Ex:", ex);
            }

            if (m_bIsScanCancelled)
            {
                if (evtScanProgress != null)
                {
                    ScanProgressObj.oProgressType = eScanProgressType.ProgressComplete;
                    // Replaces any size figures SetSmartTypeSize left in oUploadInfo with a fresh
                    // object that holds only the item count.
                    ScanProgressObj.oUploadInfo = new cUploadInfo {ItemCount = nItemCount};                // only customized scan requires number of total item count at finish
                    evtScanProgress.Invoke(this, ScanProgressObj);
                }
            }

            Trace.WriteLine(@"FINISHED: ScanDrive ");
        }

        /// <summary>
        /// Fills oScanData.DtAllFiles for drive with the MFT scanner or win32APIScanner, filters it
        /// with FilterFiles and adds the remaining file-item count to _nTotalFiles. It then hands
        /// the data to FilterAndSaveXML, with _smartDataFoundFor and _nTotalSizeOfSelectedData as
        /// the running results. It returns the filtered count, or 0 on cancellation, on a null
        /// DtAllFiles, or when an exception comes before the count.
        /// </summary>
        private long AfterMFTandBeforeWIN32API(string drive, eBackupSelType backupSelType, bool bUseWin32APIScan, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanAndFilterDifferenceOnly)
        {
            long sum = 0;
            try
            {
                FileFunctions.TraceTime(@"START - Scanning APIs Individual Methods");

                cGlobalSettings.bIsBackupSizeInfoAbort = false;

                bool bIsSystemFileScanRequired = false;
                bool useAPIScan = true;

                if (backupSelType != eBackupSelType.CustomBackup)
                {
                    useAPIScan = true;
                    // For non-custom scans, system files are scanned only on the system drive,
                    // e.g. SystemRoot "C:\Windows" gives root "c:\" compared with the drive
                    // name.
                    bIsSystemFileScanRequired = Path.GetPathRoot(Environment.GetEnvironmentVariable("SystemRoot")).ToLower() == drive.ToLower();
                }
                else{
                    useAPIScan = !bUseWin32APIScan;                     // when customized and no enforced Win32 API scan, use MFT API scan

                    // Custom selections always include system files, whichever scanner runs.
                    bIsSystemFileScanRequired = true;
                }

#region MFTAPIscan
                if (useAPIScan)
                {
                    try
                    {
                        // The MFT scanner returns its own dictionary into DtAllFiles; a false
                        // result and an exception both switch to the Win32 scanner and empty
                        // whatever partial result the MFT scan left.
                        if (!oMFTScanner.ScanMFT(drive, new string[] { "" }, out oScanData.DtAllFiles, bIsSystemFileScanRequired, backupSelType, scanBackupType, bScanAndFilterDifferenceOnly))
                        {
                            bUseWin32APIScan = true;  //fallback to Win32API
                            if (oScanData.DtAllFiles != null)
                            {
                                oScanData.DtAllFiles.Clear();
                            }
                            cGlobalSettings.oLogger.WriteLogVerbose(@" MFT SCAN Failed.", false);
                        }
                    }
                    catch (Exception ex)
                    {
                        bUseWin32APIScan = true;  //fallback to Win32API
                        if (oScanData.DtAllFiles != null)
                        {
                            oScanData.DtAllFiles.Clear();
                        }
                        cGlobalSettings.oLogger.WriteLogException(@" EX: IN MFT SCAN Process:", ex);
                    }
                }
#endregion

#region UseWin32APIscan
                if (bUseWin32APIScan)
                {
                    if (oScanData.DtAllFiles != null)
                    {
                        oScanData.DtAllFiles.Clear();
                    }
                    oScanData.DtAllFiles = new Dictionary<string, cDirectoryFileItem>(); //MFT scan could have failed later and thus could have oScanData.DtAllFiles = nonNULL, but useAPIscan as fallback

                    // A failed Win32 scan is only logged, and whatever it gathered is still
                    // filtered and saved below.
                    if (!win32APIScanner.Start(drive, scanBackupType))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"Scanneing for the drive " + drive + @" could not be finished", false);
                    }
                }
#endregion

                // Null here means no scanner produced a dictionary, and nothing is saved for this
                // drive.
                if (oScanData.DtAllFiles == null)
                {
                    return 0;
                }

#region ScanAfterStepsbySelectedFilesList
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }

                // Both pause handles are honoured here: the scan pause first, then the backup
                // pause.
                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }

                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                // Entries are cleaned and filtered before counting, so sum, and with it ItemCount,
                // reflect only the files that pass the rules.
                oScanData.DtAllFiles = oScanData.DtAllFiles.RemoveBlankKeys();
                FilterFiles(backupSelType);

                // FilterFiles has just replaced DtAllFiles with new dictionaries, leaving the
                // previous ones unreferenced when this collection runs.
                System.GC.Collect();
                
                if (oScanData.DtAllFiles != null)
                {
                    sum = oScanData.DtAllFiles.Values.Sum(delegate (cDirectoryFileItem x) {
                        return x.fileItems.Count;
                    });
                }

                // Accumulates across every ScanDrive call on this instance, so the log below shows
                // the running total rather than this drive's count.
                _nTotalFiles+=sum;
                cGlobalSettings.oLogger.WriteLogVerbose(string.Format("Filter Files (Before OS Blocking Filter)-> Drive[{0}] Total files found to be less than threshold {1}",drive,_nTotalFiles), false);
            
                if(cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }

                if (cGlobalSettings.bIsScanPause)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                if (cGlobalSettings.bIsBackupPause)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }
                // FilterAndSaveXML sets the count field to 0 before adding this drive's records,
                // and ORs categories into the flag field without clearing it first.
                FilterAndSaveXML(drive, backupSelType, ref _smartDataFoundFor, ref _nTotalSizeOfSelectedData, bScanAndFilterDifferenceOnly, scanBackupType);

#endregion

                System.GC.Collect();
                FileFunctions.TraceTime(@"END - PCScanner->ScanDrive ");

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@" EX IN Scan Drive:", ex);
            }
            finally
            {
                // ClearAllList runs on every path out of this method, including the early returns
                // of 0.
                if (oScanData != null) 
                {
                    oScanData.ClearAllList();
                }
            }
            return sum;
        }


        /// <summary>
        /// Forwards a progress object from another source to this class's subscribers, with this
        /// PCScanner as the sender instead of o.
        /// </summary>
        private void RaisePCScannerProgressEvent(object o, stScanProgress argp)
        {
            if (evtScanProgress != null)
            {
                evtScanProgress.Invoke(this, argp);
            }
        }

        public void RunScan()
        {
        }

        /// <summary>
        /// Rebuilds DtAllFiles, keeping only the files that pass the global rules. The path,
        /// hard-exclusion and ignore tests apply to every selection type. The soft file, soft
        /// extension and smart-only extension patterns apply only to SmartBackupFull and
        /// SmartBackupPersonal, and only when the pattern exists. Each directory keeps its
        /// IsDirectoryUnChecked value, directories left with no files are removed, and a null
        /// DtAllFiles is left as it is.
        /// </summary>
        public void FilterFiles(eBackupSelType backupSelType)
        {
            if (oScanData.DtAllFiles == null)
                return;
            oScanData.DtAllFiles = oScanData.DtAllFiles.ToDictionary(x => x.Key, x => 
                     new cDirectoryFileItem(x.Value.IsDirectoryUnChecked,
                                            x.Value.fileItems.Where(x1 =>{
                                            // Because && binds tighter than ||, each
                                            // selection-type test pairs only with its own pattern;
                                            // e.g. a CustomBackup file matching
                                            // IgnoreFileSoftPattern is still kept.
                                            if (
                                             cGlobalSettings.scannerRules.IsFileIgnored(PathEx.Combine(x.Key, x1.FileName))
                                             || cGlobalSettings.scannerRules.IsFileInHardExclusion(x1.FileName)
                                             || cGlobalSettings.scannerRules.IsFilePathInHardExclusion(PathEx.Combine(x.Key, x1.FileName))
                                            || backupSelType == eBackupSelType.SmartBackupFull &&
                                             cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(x1.FileName)
                                            || backupSelType == eBackupSelType.SmartBackupPersonal &&
                                             cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(x1.FileName)
                                            || backupSelType == eBackupSelType.SmartBackupFull &&
                                             cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern.IsMatch(x1.FileName)
                                            || backupSelType == eBackupSelType.SmartBackupPersonal &&
                                             cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern.IsMatch(x1.FileName)
                                         || ((backupSelType == eBackupSelType.SmartBackupFull
                                         || backupSelType == eBackupSelType.SmartBackupPersonal )
                                            && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionForSmartOnlyPattern != null 
                                            && cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionForSmartOnlyPattern.IsMatch(x1.FileName)))
                                            {
                                                return false;
                                            }
                                            return true;
                                        }).ToList()));
            oScanData.DtAllFiles = oScanData.DtAllFiles.Where(x=>x.Value.fileItems.Count>0).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Splits oScanData.DtAllFiles into category dictionaries in a fixed order: desktop,
        /// pictures, music, documents, videos, eBooks and PDFs, financial, then the rest. Each
        /// dictionary has its sizes refreshed and goes to SaveToXml. nTotalFiles is set to 0 and
        /// then collects each save's record count, and smartDataFoundFor gains the flags of saved
        /// categories. The returned code is the first failing save or SUCCESS; cancellation returns
        /// SUCCESS, and an exception returns FAILED.
        /// </summary>
        public cEnums.eErrorCodes FilterAndSaveXML(string dir, eBackupSelType bIsScanCustom, ref cClientEnum.eSmartOptions smartDataFoundFor, ref long nTotalFiles, bool bScanAndFilterDifferenceOnly, cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {
            // Scheduled 24-hour and refresh scans count as incremental: UpdateSmartTypeFileSizes
            // then re-reads every file's size, and SaveToXml compares with the saved data even
            // when nothing was scanned.
            bool bIsIncrementalScan = scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE
                                        || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA;
            cEnums.eErrorCodes eSaveError = cEnums.eErrorCodes.SUCCESS;
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose(@" Total Number Of Iterable 1 by 1 FilesFound: " + dir, false);

                nTotalFiles = 0;
                // A fresh cUploadInfo per call, so the size figures SetSmartTypeSize writes start
                // from an empty object for this dir.
                ScanProgressObj.oUploadInfo = new cUploadInfo();

                // Directories without files are dropped first, leaving a new dictionary for the
                // splits below to work on.
                oScanData.DtAllFiles = new Dictionary<string, cDirectoryFileItem>(oScanData.DtAllFiles.Where(x => x.Value.fileItems.Count > 0).ToDictionary(x => x.Key, x => x.Value));

                cGlobalSettings.oLogger.WriteLogVerbose(@" Total Number Of Iterable by One by One FilesFound: " + dir, false);

                // An empty custom result saves nothing; for other selection types the empty sets
                // still go through SaveToXml, where incremental scans use them to mark saved
                // records deleted.
                if (bIsScanCustom == eBackupSelType.CustomBackup)
                {
                    if (oScanData.DtAllFiles.Values.Sum(x => x.fileItems.Count) == 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@" DRIVE is now empty with no files: " + dir, false);
                        return cEnums.eErrorCodes.SUCCESS;
                    }
                }
                cGlobalSettings.oLogger.WriteLogVerbose(@" eSmartOptions.DESKTOP SPLIT ACTION STARTED : " + dir, false);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                
                if (cGlobalSettings.sCurrentDesktopPath.ToLower().StartsWith(Path.GetPathRoot(dir.ToLower()).ToLower()) && cGlobalSettings.DesktopTypeAllowed)
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@" Sorted Data " + dir, false);

#region DoWorkingDesktop
                    //--=== GET DESKTOP PATH init
                    cScanData.SplitDataOnPathTypes(ref oScanData.DtAllFiles, ref oScanData.DtDesktops, cGlobalSettings.scannerRules.smartRules.DesktopPattern);
                    cGlobalSettings.oLogger.WriteLogVerbose(@" Desktop Paths scanned -->> for dir = " + dir + @" number of paths found: " + oScanData.DtDesktops.Sum(x => x.Value.fileItems.Count), false);

                    // Every desktop item gets the DESKTOP value in DesktopPath, whatever smart
                    // type it also receives.
                    short sDesktopPath = Convert.ToInt16(cEnums.eSmartOptions.DESKTOP);

                    oScanData.DtDesktops.All(delegate(KeyValuePair<string, cDirectoryFileItem> x)
                    {
                        x.Value.fileItems.All(delegate(cFileItem Item)
                        {
                            Item.DesktopPath = sDesktopPath;

                            // The first matching pattern wins, in the order documents, pictures,
                            // music, videos, financial, eBooks and PDFs, browser data; e.g. a name
                            // matching both the documents and the pictures pattern becomes
                            // DOCUMENTS. A name that matches none keeps its SmartType.
                            if (cGlobalSettings.scannerRules.smartRules.DocumentsPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.DOCUMENTS;
                            }
                            else if (cGlobalSettings.scannerRules.PicturePattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.PICTURES;
                            }
                            else if (cGlobalSettings.scannerRules.smartRules.MusicPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.MUSIC;
                            }
                            else if (cGlobalSettings.scannerRules.smartRules.VideoPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.VIDEOS;
                            }
                            else if (cGlobalSettings.scannerRules.smartRules.FinancialPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.FINANCIALS;
                            }
                            else if (cGlobalSettings.scannerRules.smartRules.eBookAndPdfPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.EBOOKs_AND_PDFs;
                            }
                            else if (cGlobalSettings.scannerRules.smartRules.BrowserDataPattern.IsMatch(Item.FileName))
                            {
                                Item.SmartType = (short)cClientEnum.eSmartOptions.BROWSER_DATA;
                            }

                            // Items store only their name, so the full path is rebuilt from the
                            // directory key.
                            string sFilePath = PathEx.Combine(x.Key, Item.FileName);

                            // In difference-only scans sizes are left alone here. Otherwise the
                            // size comes from the file system, and if that call fails, a size of 0
                            // or less is set to 0 while a positive size is kept.
                            if (!bScanAndFilterDifferenceOnly)
                            {
                                NativeMethods.WIN32_FILE_ATTRIBUTE_DATA lpFileInformation;
                                if (NativeMethods.GetFileAttributesExW(sFilePath,
                                    NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out lpFileInformation))
                                {
                                    Item.FileSize = NativeMethodsExtensions.ToFileSize(lpFileInformation);
                                }
                                else if (Item.FileSize <= 0)
                                {
                                    Item.FileSize = 0;
                                }
                            }
                            // Returning false on cancellation stops both nested All walks.
                            return !cGlobalSettings.IsCancellationRequested();
                        });
                        return !cGlobalSettings.IsCancellationRequested();
                    });

                    cGlobalSettings.oLogger.WriteLogVerbose(@" DtAllFile minus(-) DtDesktops:- Number Of Files Found:-Begin -->> for dir = " + dir, false);

                    // KeepFirstError keeps the earliest failure while the later categories are
                    // still saved.
                    eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.DESKTOP, bIsScanCustom, ref oScanData.DtDesktops,
                        ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));

#endregion
                    cGlobalSettings.oLogger.WriteLogVerbose(@" eSmartOptions.DESKTOP SPLIT ACTION ENDED " + dir, false);

                }
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                //--=== GET PICTURE PATH init
                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtPics, cGlobalSettings.scannerRules.PicturePattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // Sizes are filled before saving because SaveToXml and SetSmartTypeSize work from
                // each item's FileSize; the call also stamps PICTURES as each item's SmartType.
                UpdateSmartTypeFileSizes(ref oScanData.DtPics, cClientEnum.eSmartOptions.PICTURES, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // SaveToXml clears oScanData.DtPics and sets it to null through the ref parameter
                // when it finishes, so the dictionary is gone after this call.
                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.PICTURES, bIsScanCustom, ref oScanData.DtPics,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));

                //--=== GET MUSIC PATH init
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // Each further category follows the same split, size and save steps, with its own
                // pattern and dictionary.
                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtMusic, cGlobalSettings.scannerRules.smartRules.MusicPattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                UpdateSmartTypeFileSizes(ref oScanData.DtMusic, cClientEnum.eSmartOptions.MUSIC, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.MUSIC, bIsScanCustom, ref oScanData.DtMusic,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));

                //--=== GET DOCUMENT PATH init

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtDocs, cGlobalSettings.scannerRules.smartRules.DocumentsPattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                UpdateSmartTypeFileSizes(ref oScanData.DtDocs, cClientEnum.eSmartOptions.DOCUMENTS, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.DOCUMENTS, bIsScanCustom, ref oScanData.DtDocs,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));


                //--=== GET VIDEOS PATH init
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtVideos, cGlobalSettings.scannerRules.smartRules.VideoPattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                UpdateSmartTypeFileSizes(ref oScanData.DtVideos, cClientEnum.eSmartOptions.VIDEOS, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.VIDEOS, bIsScanCustom, ref oScanData.DtVideos,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));

                //--=== GET EBOOK PDF PATH
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtEbooks, cGlobalSettings.scannerRules.smartRules.eBookAndPdfPattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                UpdateSmartTypeFileSizes(ref oScanData.DtEbooks, cClientEnum.eSmartOptions.EBOOKs_AND_PDFs, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.EBOOKs_AND_PDFs, bIsScanCustom, ref oScanData.DtEbooks,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));

                //--=== GET FINANCIAL DATA PATH
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                cScanData.SplitDataOnTypes(ref oScanData.DtAllFiles, ref oScanData.DtFinance, cGlobalSettings.scannerRules.smartRules.FinancialPattern);
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                UpdateSmartTypeFileSizes(ref oScanData.DtFinance, cClientEnum.eSmartOptions.FINANCIALS, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.FINANCIALS, bIsScanCustom, ref oScanData.DtFinance,
                            ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));


                oScanData.DtOther = oScanData.DtAllFiles;      // The rest are the scanned files in selected directories not matched by any category above
                // The remainder is handled in one of three ways. With the Other category enabled
                // it is sized and saved as CUSTOM_SELECTION. For a custom selection it is saved
                // without a size update. For refresh and 24-hour scans an emptied set is passed
                // instead. Other cases save nothing for it.
                if (cGlobalSettings.IsOtherCategoryEnabled())
                {
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    UpdateSmartTypeFileSizes(ref oScanData.DtOther, cClientEnum.eSmartOptions.CUSTOM_SELECTION, bScanAndFilterDifferenceOnly, bIsIncrementalScan);

                    eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.CUSTOM_SELECTION, bIsScanCustom, ref oScanData.DtOther,
                                ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));
                }
                else if (bIsScanCustom == eBackupSelType.CustomBackup)
                {
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.CUSTOM_SELECTION, bIsScanCustom, ref oScanData.DtOther,
                                ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));
                }
                else if(scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE)
                {
                    // DtOther is the same dictionary object as DtAllFiles, so this empties both.
                    oScanData.DtOther.Clear();

                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return cEnums.eErrorCodes.SUCCESS;
                    }

                    eSaveError = KeepFirstError(eSaveError, SaveToXml(dir, cClientEnum.eSmartOptions.CUSTOM_SELECTION, bIsScanCustom, ref oScanData.DtOther,
                                ref smartDataFoundFor, ref nTotalFiles, bScanAndFilterDifferenceOnly, scanBackupType));
                }

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                // The size event goes out for every scan type except monitor and 24-hour schedule
                // scans, after all categories have filled ScanProgressObj.oUploadInfo.
                switch(scanBackupType)
                {
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR:
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE:
                    break;
                    default:
                        RaiseSizeProgressEvent(dir, bIsScanCustom);
                        break;
                }
                return eSaveError;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@" EX IN SplitDataOnTypes: ", ex);

            }
            return cEnums.eErrorCodes.FAILED;
        }

        /// <summary>
        /// Returns the earlier code if it already failed, else the new one; e.g. SUCCESS, then
        /// FAILED, then CLIENT_FAILED yields FAILED.
        /// </summary>
        private static cEnums.eErrorCodes KeepFirstError(cEnums.eErrorCodes eCurrent, cEnums.eErrorCodes eNext)
        {
            return eCurrent != cEnums.eErrorCodes.SUCCESS ? eCurrent : eNext;
        }

        #region SizeCalculation
        /// <summary>
        /// Computes estimates for six groups (desktop, media, documents, pictures, email, internet)
        /// from DtRec's items and stores them for smartOption in the shared
        /// ScanProgressObj.oUploadInfo, creating that object first if there is none.
        /// RaiseSizeProgressEvent later sends these values.
        /// </summary>
        public void SetSmartTypeSize(Dictionary<string, cDirectoryFileItem> DtRec, cClientEnum.eSmartOptions smartOption)
        {
            if(ScanProgressObj.oUploadInfo == null)
            {
                cUploadInfo UploadInfo = new cUploadInfo();
                ScanProgressObj.oUploadInfo = UploadInfo;
            }
#region sizeBy8SmartTypeActionStart

            bool bIsBytes = true;

            long desktopestimation = 0, mediaestimation = 0, documentestimation = 0, picturesestimation = 0, emailestimation = 0, internetestimation = 0;

            ExtraExtensionMethods.GetSmartFilteredFiles(DtRec, out desktopestimation, out mediaestimation, out documentestimation,
                                                out picturesestimation, out emailestimation, out internetestimation, bIsBytes);

            cGlobalSettings.scannerRules.SetSmartItemValues(ref ScanProgressObj.oUploadInfo, smartOption,
                                            desktopestimation, mediaestimation, documentestimation,
                                            picturesestimation, emailestimation, internetestimation);
#endregion
        }

        /// <summary>
        /// Stamps smartOption as the SmartType of every item in DtRec and re-reads sizes where
        /// needed: on incremental scans for every item, otherwise only for items of size 0 or less,
        /// and only outside difference-only mode. Directories are walked one after another, while
        /// each directory's items are processed in parallel. Null or empty input returns at once.
        /// </summary>
        private void UpdateSmartTypeFileSizes(ref Dictionary<string, cDirectoryFileItem> DtRec, cClientEnum.eSmartOptions smartOption, bool bScanAndFilterDifferenceOnly, bool bIsIncrementalScan)
        {
            if (DtRec == null || DtRec.Count <= 0)
            {
                return;
            }

            int nProgressCounter = 0;
            DtRec.All(delegate (KeyValuePair<string, cDirectoryFileItem> x)
            {
                // The body runs on several threads, so evtScanProgress handlers may be called from
                // worker threads, and the shared counter is changed only through Interlocked.
                Parallel.ForEach(x.Value.fileItems, delegate (cFileItem Item, ParallelLoopState loopState)
                {
                    // Example: with neither flag set, an item of size 0 is re-read and one of 2048
                    // is kept; with bIsIncrementalScan true, both are re-read.
                    if ((Item.FileSize <= 0 && !bScanAndFilterDifferenceOnly) || bIsIncrementalScan)
                    {
                        string sFilePath = PathEx.Combine(x.Key, Item.FileName);
                        Item.FileSize = NativeMethodsExtensions.GetFileSize(sFilePath);
                        if (evtScanProgress != null)
                        {
                            // report progress once every 500 files
                            if (Interlocked.CompareExchange(ref nProgressCounter, 0, 500) >= 500)
                            {
                                Interlocked.Exchange(ref nProgressCounter, 0);
                                stScanProgress fileProgress = new stScanProgress();
                                fileProgress.oProgressType = eScanProgressType.eProgressRunning;
                                fileProgress.oErrorCode = cEnums.eErrorCodes.SUCCESS;
                                fileProgress.oUploadInfo = new cUploadInfo();
                                // Each of these events is a new object naming the file just sized,
                                // not the shared ScanProgressObj.
                                fileProgress.FilePath = sFilePath;
                                evtScanProgress.Invoke(this, fileProgress);
                            }
                            Interlocked.Increment(ref nProgressCounter);
                        }
                    }
                    // Set on every item, including those whose size was not re-read.
                    Item.SmartType = (short)smartOption;
                });
                return true;
            });
        }
        #endregion

        #region FirePCScannerProgressEvent

        /// <summary>
        /// Sends the shared ScanProgressObj as a running event for dir, carrying the size figures
        /// that SetSmartTypeSize stored in its oUploadInfo.
        /// </summary>
        public void RaiseSizeProgressEvent(string dir, eBackupSelType oBackupSelType)
        {
            if (evtScanProgress != null)
            {
                cGlobalSettings.oLogger.WriteLogVerbose(@" eSmartOptions.CUSTOM_SELECTION SPLIT ACTION started " + dir, false);
                ScanProgressObj.oProgressType = eScanProgressType.eProgressRunning;
                ScanProgressObj.sDriveName = dir;
                evtScanProgress.Invoke(this, ScanProgressObj);
                cGlobalSettings.oLogger.WriteLogVerbose(@" eSmartOptions.CUSTOM_SELECTION SPLIT ACTION ENDED " + dir, false);
            }
        }
#endregion

        #region SaveToXml
        /// <summary>
        /// Merges one category's scanned records DtRec into that category's per-drive XML file and
        /// writes the result. When a saved file exists, it reads the file, carries unselection
        /// state over to new entries and unites saved and scanned directories. For incremental
        /// scans it also marks deleted any saved records missing from the scan. Without a saved
        /// file, DtRec is written as it is. On every exit DtRec is cleared and set to null through
        /// ref, which empties the caller's oScanData dictionary.
        /// </summary>
        private cEnums.eErrorCodes SaveToXml(string dir,
                                                cClientEnum.eSmartOptions smartOption,
                                                eBackupSelType bIsScanCustom,
                                                ref Dictionary<string, cDirectoryFileItem> DtRec,
                                                ref cClientEnum.eSmartOptions smartDataFoundFor,
                                                ref long nTotalFiles,
                                                bool bScanAndFilterDifferenceOnly,
                                                cClientEnum.SCAN_BACKUP_TYPE scanBackupType)
        {

#region PreSanityChecks

            // The category's description text names both the log lines and the output file.
            string sSmartOption = EnumUtils.stringValueOfDescAttr(smartOption);
            cGlobalSettings.oLogger.WriteLogVerbose(@" SaveToXml STARTED -->> for enum = " + sSmartOption, false);

            cSerializer ourSerializerCtrl = null;

            Dictionary<string, cDirectoryFileItem> XmlContentRecords = null;
            string outFile = string.Empty;
            try
            {
                // Outside incremental scans, an empty category is skipped and its saved file kept
                // unchanged; incremental scans go on, since an empty set there can mean saved
                // records must be marked deleted.
                if (scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE
                    && scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA)
                {
                    if (DtRec == null || DtRec.Count == 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@" NO(EMPTY) MATCH FOR ALL FILES FOR " + sSmartOption, false);

                        return cEnums.eErrorCodes.SUCCESS;
                    }
                }

                // With the Other category disabled, a CUSTOM_SELECTION save goes ahead only for
                // scans started by the app's custom selection; every other caller gets SUCCESS
                // here, and the finally block still clears DtRec.
                if (!cGlobalSettings.IsOtherCategoryEnabled()
                    && smartOption == cClientEnum.eSmartOptions.CUSTOM_SELECTION
                    && scanBackupType != cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM)
                {
                    return cEnums.eErrorCodes.SUCCESS;
                }

                ourSerializerCtrl = new cSerializer();

                cGlobalSettings.oLogger.WriteLogVerbose(@"Matched For Files To xml for " + sSmartOption, false);

                cGlobalSettings.oLogger.WriteLogVerbose(@" SaveToXml-wanted SPLIT ACTION started -->> for enum = " + sSmartOption, false);

                // The file name is built from the drive root only, e.g. C:\Users\a becomes C:\
                // before RemoveEndBackSlash, so all directory scans on one drive share each
                // category's file.
                dir = Path.GetPathRoot(dir).RemoveEndBackSlash();

                outFile = cGlobalSettings.GetScanSerializedXmlPath(dir, sSmartOption);

#endregion

                // The disk space check applies only when a saved file exists to be read and
                // rewritten.
                if (File.Exists(outFile))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(@" XML SERIALIZED FILE EXIST = " + sSmartOption, false);

                    if (!cWin32APIs.IsMinDiskAvalaible())
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@" DISK free space min of %100 MB required", false);
                        return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
                    }

#region SmartActionXmlMatchCompare
                    // A saved file that cannot be read ends with FAILED and is left in place.
                    if (!ourSerializerCtrl.DeserializeFromXML(ref XmlContentRecords, outFile))
                    {
                        return cEnums.eErrorCodes.FAILED;
                    }
                    if (XmlContentRecords != null && XmlContentRecords.Count > 0)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@" XML SERIALIZED FILE No.Of Objects  =->" + sSmartOption + @"<- with number of items" + XmlContentRecords.Sum(x => x.Value.fileItems.Count), false);

                        // In difference-only mode with scanned data, besides handling vanished
                        // directories, sizes are read only for scanned files not in their
                        // directory's saved list, or for every file of a directory the saved data
                        // lacks; Except relies on cFileItem's equality test.
                        if (bScanAndFilterDifferenceOnly && !DtRec.IsNullOrEmpty())
                        {
                            // directories no longer found by the scan: mark their saved files deleted
                            XmlContentRecords.Keys.Except(DtRec.Keys).ToList().
                                   ForEach(dirName =>
                                   {
                                       XmlContentRecords[dirName].fileItems.All(delegate(cFileItem file)
                                       {
                                           file.Status = (short)cEnums.FILESTATUS.FILE_DELETED;
                                           file.CustomType = (short)cEnums.CustomTypes.FRESH;
                                           return !cGlobalSettings.IsCancellationRequested();
                                       });
                                   }
                                   );

                            DtRec.All(delegate(KeyValuePair<string, cDirectoryFileItem> item)
                                {
                                    if (XmlContentRecords.ContainsKey(item.Key))
                                    {
                                        Parallel.ForEach(item.Value.fileItems.Except(XmlContentRecords[item.Key].fileItems),
                                            delegate (cFileItem newEntries, ParallelLoopState loopState)
                                            {
                                                newEntries.FileSize = NativeMethodsExtensions.GetFileSize(PathEx.Combine(item.Key, newEntries.FileName));
                                            });
                                    }
                                    else
                                    {
                                        Parallel.ForEach(item.Value.fileItems, delegate (cFileItem newEntries, ParallelLoopState loopState)
                                        {
                                            newEntries.FileSize = NativeMethodsExtensions.GetFileSize(PathEx.Combine(item.Key, newEntries.FileName));
                                        });
                                    }
                                    return !cGlobalSettings.IsCancellationRequested();
                                });
                        }

                        // carry the unselection state of saved directories (or their closest saved parent) over to new entries
                        DtRec.All(delegate (KeyValuePair<string, cDirectoryFileItem> item)
                        {
                            short isDirectoryUnChecked = 0;
                            if (XmlContentRecords.ContainsKey(item.Key))
                            {
                                isDirectoryUnChecked = XmlContentRecords[item.Key].IsDirectoryUnChecked;
                                // Only entries not already in the saved list take the directory's
                                // state; saved entries keep their own flag.
                                Parallel.ForEach(item.Value.fileItems.Except(XmlContentRecords[item.Key].fileItems),
                                    delegate (cFileItem newEntries, ParallelLoopState loopState)
                                    {
                                        newEntries.bIsUnSelectedFromBackup = isDirectoryUnChecked;
                                    });
                            }
                            else
                            {
                                // The closest saved ancestor is found by sorting the keys in
                                // descending order and taking the first whose path, with a
                                // trailing backslash, occurs inside this one; e.g. saved c:\a and
                                // c:\a\b for scanned c:\a\b\c gives c:\a\b, which sorts first.
                                string parentDir = XmlContentRecords.Keys.OrderByDescending(x => x).ToList().FirstOrDefault(x => item.Key.AddBackSlash().Contains(x.AddBackSlash()));
                                if (parentDir != null && XmlContentRecords.ContainsKey(parentDir))
                                {
                                    isDirectoryUnChecked = XmlContentRecords[parentDir].IsDirectoryUnChecked;
                                    // The new directory takes the flag itself as well, so it is
                                    // saved with its ancestor's state.
                                    item.Value.IsDirectoryUnChecked = isDirectoryUnChecked;
                                    Parallel.ForEach(item.Value.fileItems, delegate (cFileItem newEntries, ParallelLoopState loopState)
                                    {
                                        newEntries.bIsUnSelectedFromBackup = isDirectoryUnChecked;
                                    });
                                }
                            }
                            return !cGlobalSettings.IsCancellationRequested();
                        });

                        // Saved entries come first in the concatenation, so for a directory
                        // present in both, First is the saved entry and Last the scanned one: the
                        // saved IsDirectoryUnChecked is kept and the two file lists are united.
                        // Afterwards every DtRec key is in XmlContentRecords, which the indexer in
                        // the non-incremental branch below depends on.
                        if (DtRec != null)
                        {
                            // Enrich existing with the passed collection for this smart option
                            XmlContentRecords = XmlContentRecords.Concat(DtRec).
                                                        GroupBy(d => d.Key).ToDictionary(d => d.Key, d => new cDirectoryFileItem(d.First().Value.IsDirectoryUnChecked,
                                                            d.First().Value.fileItems.Union(d.Last().Value.fileItems).ToList()));
                        }
                        cGlobalSettings.oLogger.WriteLogVerbose(@" XML SERIALIZED FILE No.Of Objects  =->" + sSmartOption + @"<- and number of items" + XmlContentRecords.Sum(x => x.Value.fileItems.Count), false);

                        // Incremental branch: the saved data is brought in line with the current
                        // scan, and whatever the scan no longer finds is marked deleted.
                        if (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA)
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("only smart, internet or custom", false);

                            int nIFile = 0, nIDir = 0;
                            // With no scanned records at all, every saved directory is passed to
                            // MarkDeletedFileRecords.
                            if (DtRec.IsNullOrEmpty())
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose("No scanned records for drive {0} category {1} ; marking saved records deleted - Begin", new object[] { dir, smartOption });
                                XmlContentRecords.All(delegate(KeyValuePair<string, cDirectoryFileItem> directoryPlusFileArray)
                                {
                                    directoryPlusFileArray = ExtraExtensionMethods.MarkDeletedFileRecords(directoryPlusFileArray, ref nIFile, ref nIDir);
                                    return !cGlobalSettings.IsCancellationRequested();
                                });
                                XmlContentRecords = XmlContentRecords.RemoveBlankKeys();
                                cGlobalSettings.oLogger.WriteLogVerbose("No scanned records for drive {0} category {1} ; marking saved records deleted - End", new object[] { dir, smartOption });
                            }
                            else
                            {
                                Dictionary<string, cDirectoryFileItem> scannedRecords = DtRec;
                                XmlContentRecords.All(delegate(KeyValuePair<string, cDirectoryFileItem> item)
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose("Compare saved records drive {0} category {1} directory {2} - Begin", new object[] { dir, smartOption, item.Key });
                                    // A saved directory that the scan no longer contains is
                                    // handled the same way as the empty case above.
                                    if (!scannedRecords.ContainsKey(item.Key))
                                    {
                                        item = ExtraExtensionMethods.MarkDeletedFileRecords(item, ref nIFile, ref nIDir);
                                    }
                                    else
                                    {
                                        cGlobalSettings.oLogger.WriteLogVerbose("Marking missing files drive {0} category {1} directory {2}", new object[] { dir, smartOption, item.Key });
                                        // Saved files missing from the scan are marked deleted and
                                        // lose their watch flag; loopState.Stop halts the parallel
                                        // loop on cancellation, though iterations already started
                                        // still finish.
                                        Parallel.ForEach(item.Value.fileItems.Except(scannedRecords[item.Key].fileItems), delegate (cFileItem x, ParallelLoopState loopState)
                                        {
                                            if (cGlobalSettings.IsCancellationRequested())
                                            {
                                                loopState.Stop();
                                            }
                                            x.Status = (short)cEnums.FILESTATUS.FILE_DELETED;
                                            x.IsWatchItem = 0;
                                        });
                                        cGlobalSettings.oLogger.WriteLogVerbose("Removing never backed up deleted files drive {0} category {1} directory {2}", new object[] { dir, smartOption, item.Key });
                                        // Deleted files that were never backed up are dropped
                                        // outright, while deleted files that have a backup stay in
                                        // the saved data.
                                        item.Value.fileItems.RemoveAll(x => x.Status == (short)cEnums.FILESTATUS.FILE_DELETED && !x.IsOnceBackedUp());
                                        cGlobalSettings.oLogger.WriteLogVerbose("Updating file sizes drive {0} category {1} directory {2}", new object[] { dir, smartOption, item.Key });
                                        // Join pairs saved and scanned files by file name, and
                                        // UpdateSizeOnly runs on each saved item; the ToList call
                                        // is what makes the lazy Join run at all.
                                        item.Value.fileItems.Join(scannedRecords[item.Key].fileItems, p => p.FileName, pType => pType.FileName,
                                            (p, pType) => p.UpdateSizeOnly(pType, item.Key)).ToList();
                                        cGlobalSettings.oLogger.WriteLogVerbose("Compare saved records drive {0} category {1} directory {2} - End", new object[] { dir, smartOption, item.Key });
                                    }
                                    return !cGlobalSettings.IsCancellationRequested();
                                });
                            }

                            // If the comparison left no records, the category file is deleted
                            // instead of being written empty.
                            if (XmlContentRecords.IsNullOrEmpty())
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(@" No records left, deleting serialized file: " + outFile, false);
                                File.Delete(outFile);
                                return cEnums.eErrorCodes.SUCCESS;
                            }
                            cGlobalSettings.oLogger.WriteLogVerbose("Marking deleted records completed", false);
                        }
                        else if (!bScanAndFilterDifferenceOnly)
                        {
                            // scan the file lastmodified date and size against data in scanned stored data already in one array for each category
                            DtRec.All(delegate(KeyValuePair<string, cDirectoryFileItem> item)
                                {
                                    // Non-incremental comparison: scanned files are paired with
                                    // saved ones by name and UpdateForCustomTypeScan runs on the
                                    // saved item. The indexer finds every key because the merge
                                    // above put each DtRec key into XmlContentRecords, and ToList
                                    // forces the Join to run.
                                    item.Value.fileItems.Join(XmlContentRecords[item.Key].fileItems, p => p.FileName, pType => pType.FileName,
                                        (p, pType) => pType.UpdateForCustomTypeScan(p, item.Key, bIsScanCustom, bScanAndFilterDifferenceOnly)).ToList();
                                    return !cGlobalSettings.IsCancellationRequested();
                                });
                        }
                    }
#endregion
                }
                else
                {
                    // With no saved file and nothing scanned on an incremental scan, nothing is
                    // written; other scan types reach here only with records, because of the early
                    // return above.
                    if (DtRec.IsNullOrEmpty())
                    {
                        if (scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE || scanBackupType == cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA)
                        {
                            return cEnums.eErrorCodes.SUCCESS;                                                  // should not execute deletion action when the scan is incremental as like schedules specially
                        }
                    }
                }
                cGlobalSettings.oLogger.WriteLogVerbose(@" File serialization ongoing -- saving to XML STARTED for eSmartOptions." + sSmartOption, false);

                // Writes the merged data when a saved file was read, otherwise the scanned
                // records.
                if (ourSerializerCtrl.SerializeToXML(XmlContentRecords == null ? DtRec : XmlContentRecords, outFile))
                {
                    // Only DtRec's file items are added, not the merged total, e.g. 40 saved plus
                    // 5 scanned adds 5. The flag test below uses the running total, so once an
                    // earlier category in the same FilterAndSaveXML run has added records, this
                    // category's flag is set too.
                    nTotalFiles = nTotalFiles + (DtRec.IsNullOrEmpty() ? 0 : DtRec.Values.Sum(x => x.fileItems.Count));

                    if (nTotalFiles > 0)
                    {
                        smartDataFoundFor |= smartOption;
                    }

                    if (DtRec != null || XmlContentRecords != null)
                    {
#region scanDirectoryScanned
                        // The size figures are computed from the set just written, so they cover
                        // saved and scanned records together.
                        SetSmartTypeSize(XmlContentRecords == null ? DtRec : XmlContentRecords, smartOption);
#endregion
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose(@" eSmartOptions." + sSmartOption + @"SPLIT ACTION ENDED completely ; total number records " + nTotalFiles, false);
                    return cEnums.eErrorCodes.SUCCESS;
                }
                else
                {
                    // A failed write is reported as CLIENT_FAILED, distinct from the FAILED of
                    // exceptions and unreadable files.
                    return cEnums.eErrorCodes.CLIENT_FAILED;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(@"EX IN SaveToXml:", ex);
                return cEnums.eErrorCodes.FAILED;
            }
            finally
            {
                ourSerializerCtrl = null;
                if (XmlContentRecords != null)
                {
                    XmlContentRecords.Clear();
                    XmlContentRecords = null;
                }
                if (DtRec != null)
                {
                    DtRec.Clear();                                              // needs to be cleared as in class fields of PCScanner being filled in SplitDataOnTypes 
                    DtRec = null;                                               // hence the method accepts the dictionary as reference and nullifies/clear it
                }
            }
        }
#endregion
    }
}
