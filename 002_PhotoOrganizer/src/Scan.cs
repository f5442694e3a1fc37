/*
 * Finds picture files on local drives or in user-chosen folders, filters them against the global
 * scanner rules and the organize settings, and saves what is left to a temporary table through
 * cGlobalSettings.sqliteLogger. StartScan is the entry point: it takes an optional write lock,
 * checks disk space, loads the saved backup data, and works out a first-scan status from the scan
 * type. If a scan runs, it hands off to ScanDrives for every local drive or to ScanDirectories for
 * the custom include lists. Both paths call ScanDrive, which lets Win32APIScanner fill
 * oScanData.DtAllFiles and then filters it through FilterFiles and a picture-extension check
 * before saving. Progress goes out on evtScanProgress, and dNumFilesScanned accumulates across
 * calls. Cancellation and pause flags in cGlobalSettings are checked between steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizerCore;
using QuareRel;
using QuareRel.Engine.Scanner;
using QuareRel.Engine;
using QuareRel.Engine.DataParser;

namespace PhotoOrganizer
{
    /// <summary>
    /// One Win32APIScanner is bound to this instance's cScanData, so whatever the scanner collects
    /// appears in oScanData.DtAllFiles. ScanDrive and ScanDirectories then read, filter, save and
    /// clear that data.
    /// </summary>
    public class Scan
    {
        /// <summary>
        /// Raised for start, per-drive and per-file running, complete, calculated and error
        /// progress. Every raise in this class first checks that there is a subscriber.
        /// </summary>
        public event delScanProgress evtScanProgress;
        /// <summary>
        /// StartScan hooks its OnScanProgress. ScanDirectories sets its lsCustomExcludedDirectory
        /// per drive root before scanning that root.
        /// </summary>
        public Win32APIScanner win32APIScanner;
        public cScanData oScanData;
        /// <summary>
        /// Running count of files kept. ScanDirectories resets it to zero, and both ScanDrive and
        /// the individual-file loop in ScanDirectories add to it.
        /// </summary>
        internal Int64 dNumFilesScanned = 0;
        /// <summary>
        /// Assigned by StartScan from the scan directories XML file. ScanDirectories reads its
        /// include and exclude lists from this field rather than from its scanInput argument, so
        /// StartScan must have loaded it first.
        /// </summary>
        cBackupData backupData = null;

        /// <summary>
        /// The scanner gets the same cScanData instance that is stored in oScanData, which is how
        /// its results become visible to the filter and save steps.
        /// </summary>
        public Scan()
        {
            oScanData = new cScanData();
            win32APIScanner = new Win32APIScanner(oScanData);
        }

        /// <summary>
        /// Setting the field to null after disposing makes a second Dispose call do nothing.
        /// </summary>
        public void Dispose()
        {
            if (oScanData != null)
            {
                oScanData.Dispose();
                oScanData = null;
            }
        }

        /// <summary>
        /// Returns the result of the scan it dispatches. It returns FAILED_PROCESS_ALREADY_RUNNING
        /// when the lock cannot be taken, NO_CLIENT_DISK_SPACE when the disk check fails,
        /// FAILED_SCAN_INPUT_FILE_NOT_FOUND when no backup data loads, and FAILED on any exception.
        /// scanInput is only forwarded to ScanDirectories.
        /// </summary>
        public eErrorCodes StartScan(cBackupData scanInput, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bUseLocks, cOrganizeSettings oOrganizeSettings)
        {
            cBackupData oBackupData = null;
            eErrorCodes errorCode = eErrorCodes.SUCCESS;
            cClientEnum.eFirstScanStatus firstScanStatus = cClientEnum.eFirstScanStatus.NotStarted;
            // result starts as FAILED. Scan types that dispatch nothing (monitor, schedule,
            // 24-hour schedule, refresh) therefore return FAILED and never get the Complete status
            // written. A Complete or Error status also skips the scan and returns FAILED.
            eErrorCodes result = eErrorCodes.FAILED;
            // Captured before anything changes so the finally block can put the global rules back
            // whatever path leaves the method.
            ScannerRules oRulesBefore = cGlobalSettings.scannerRules;
            try
            {
                if (bUseLocks)
                {
                    // Waits at most 64 milliseconds for the write lock. If another scan holds the
                    // lock, this call returns at once without scanning.
                    if (!cGlobalSettings.LockBackupRestoreRunRequest.TryEnterWriteLock(64))
                        return eErrorCodes.FAILED_PROCESS_ALREADY_RUNNING;
                }

                // The disk-space check comes before any file is read or written, so a full disk
                // leaves the saved first-scan status untouched.
                if (!cWin32APIs.IsMinDiskAvalaible())
                {
                    firstScanStatus = cClientEnum.eFirstScanStatus.Error;
                    errorCode = eErrorCodes.NO_CLIENT_DISK_SPACE;
                    if (evtScanProgress != null)
                    {
                        stScanProgress scanProgResult = new stScanProgress();
                        scanProgResult.oProgressType = eScanProgressType.eProgressError;
                        scanProgResult.oErrorCode = errorCode;
                        evtScanProgress.Invoke(this, scanProgResult);
                        cGlobalSettings.oLogger.WriteLogVerbose(Constant.TOTAL_FILE_SIZE_IN_SCAN_PATH + errorCode, false, true);
                    }
                    return eErrorCodes.NO_CLIENT_DISK_SPACE;
                }

                oBackupData = new cBackupData();
                // The ref parameter lets GetFromXML replace the object it was given. A null
                // afterwards is treated as a missing input file.
                cBackupDataXML.GetFromXML(ref oBackupData, cGlobalSettings.GetScanDirectoriesDetailsFilePath());
                if (oBackupData == null)
                {
                   cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCAN_INPUT_FILE_NOT_FOUND, false, true);
                   return eErrorCodes.FAILED_SCAN_INPUT_FILE_NOT_FOUND;
                }
                // Stored in the field because ScanDirectories reads its custom lists from here.
                backupData = oBackupData;
                bool bRealFstScan = false;
                // Default status taken from the file. The switch below keeps it for app, auto and
                // quick scans and overrides it to Running for monitor, schedule and refresh scans.
                firstScanStatus = (cClientEnum.eFirstScanStatus)oBackupData.FirstScanStatus;

                // Example: a QUICK_BACKUP whose file status is Complete keeps Complete, logs that
                // the first scan is done and returns FAILED. A SCAN_BACKUP_INITIATED_BY_SCHEDULE
                // is forced to Running, enters the scan branch, dispatches nothing and also
                // returns FAILED. bRealFstScan is true only for the monitor type and is passed on
                // as bScanAndFilterDifferenceOnly.
                switch (scanBackupType)
                {
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_SMART:
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM:
                    case cClientEnum.SCAN_BACKUP_TYPE.AUTO_BACKUP:
                    case cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP:
                        firstScanStatus = (cClientEnum.eFirstScanStatus)oBackupData.FirstScanStatus;
                        bRealFstScan = false;
                        break;
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR:
                        firstScanStatus = cClientEnum.eFirstScanStatus.Running;
                        bRealFstScan = true;
                        break;
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_SCHEDULE:
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE:
                    case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA:
                        firstScanStatus = cClientEnum.eFirstScanStatus.Running;
                        bRealFstScan = false;
                        break;
                }

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCAN_START_TIME, false, true);
                // NotStarted and Running both enter the scan branch. Running read from the file
                // means an earlier run never wrote Complete.
                switch (firstScanStatus)
                {
                    case cClientEnum.eFirstScanStatus.NotStarted:
                    case cClientEnum.eFirstScanStatus.Running:
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(Constant.FIRST_SCAN_STATUS_CHANGED_TO + firstScanStatus, false, true);
                            // Resetting the event makes anything waiting on PCScanCompleteEvent
                            // block until the finally block sets it again.
                            cGlobalSettings.PCScanCompleteEvent.Reset();
                            // Running is saved before scanning starts, so a process that stops
                            // mid-scan leaves a status that makes the next start scan again.
                            oBackupData.FirstScanStatus = Convert.ToInt32(cClientEnum.eFirstScanStatus.Running);
                            cBackupDataXML.SaveToXML(oBackupData, cGlobalSettings.GetScanDirectoriesDetailsFilePath());

                            cGlobalSettings.oLogger.WriteLogVerbose("Writing Running status to file: " + firstScanStatus +
                                " Name:" + Constant.SCAN_DIRECTORIES_INPUT, false, true);

                            // Fresh rules are created for this run; finally gives back the rules
                            // found before it. The scan methods below read them through cGlobalSettings,
                            // so they must only run inside StartScan.
                            cGlobalSettings.scannerRules = new ScannerRules(1, 1);
                            // Each file path the scanner reports is forwarded by
                            // InnerWin32APIScanner as a running progress event.
                            win32APIScanner.OnScanProgress += new Win32APIScanner.ScanProgress(InnerWin32APIScanner);
                            switch (scanBackupType)
                            {
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_SMART:
                                case cClientEnum.SCAN_BACKUP_TYPE.AUTO_BACKUP:
                                    // Smart and auto scans walk every local drive in full.
                                    result = ScanDrives(scanBackupType,  eScanSelectionType.SmartScanFull,
                                        bRealFstScan, oOrganizeSettings);
                                    break;
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_APP_CUSTOM:
                                case cClientEnum.SCAN_BACKUP_TYPE.QUICK_BACKUP:
                                    // Custom and quick scans walk only the included directories
                                    // and files loaded into backupData.
                                    result = ScanDirectories(scanInput, scanBackupType,
                                    bRealFstScan, oOrganizeSettings);
                                    break;
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR:
                                    //Not yet supported
                                    break;
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_SCHEDULE:
                                    break;
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE:
                                break;
                                case cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_REFRESH_SCAN_DATA:
                                break;
                            }
                            // Complete is written only when the scan succeeded and was not cancelled. A
                            // failed or cancelled run leaves Running, so the next start scans again.
                            if (result == eErrorCodes.SUCCESS && !cGlobalSettings.IsCancellationRequested())
                            {
                                oBackupData.FirstScanStatus = Convert.ToInt32(cClientEnum.eFirstScanStatus.Complete);
                                cBackupDataXML.SaveToXML(oBackupData, cGlobalSettings.GetScanDirectoriesDetailsFilePath());
                                cGlobalSettings.oLogger.WriteLogVerbose("Writing complete status: " + firstScanStatus +
                                    " Name:" + Constant.SCAN_DIRECTORIES_INPUT, false, true);
                            }
                            break;
                        }
                    case cClientEnum.eFirstScanStatus.Complete:
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose("First scanning is already complete.  Current status is: " + firstScanStatus, false, true);
                            break;
                        }
                    // An Error status read from the file runs no scan. It only reports an error
                    // progress event, and result stays FAILED.
                    case cClientEnum.eFirstScanStatus.Error:
                        {
                            if (evtScanProgress != null)
                            {
                                stScanProgress scanProgResult = new stScanProgress();
                                scanProgResult.oProgressType = eScanProgressType.eProgressError;
                                scanProgResult.oErrorCode = errorCode;
                                evtScanProgress.Invoke(this, scanProgResult);
                                cGlobalSettings.oLogger.WriteLogVerbose(Constant.FIRST_SCAN_JOB_IS_COMPLETED_BUT_THERE_IS_ERROR + errorCode, false, true);
                            }
                            break;
                        }
                }
                // The calculated event fires on every path that reaches this point, including
                // skipped scans and the Complete and Error branches.
                if (evtScanProgress != null)
                {
                    stScanProgress scanProgResult = new stScanProgress();
                    scanProgResult.oProgressType = eScanProgressType.eProgressCalculated;
                    evtScanProgress.Invoke(this, scanProgResult);
                    cGlobalSettings.oLogger.WriteLogVerbose(Constant.DONE_WITH_EVTPROGRESS, false, true);
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is logged and turned into FAILED. The finally
                // block still restores the rules, sets the event and releases the lock.
                cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_START_SCAN_FUNCTION, ex, false);
                return eErrorCodes.FAILED;
            }
            finally
            {
                cGlobalSettings.scannerRules = oRulesBefore;
                // The event is set on every exit, including the disk-space return, so waiters are
                // always released; it is not set when the lock was not taken, as another scan still
                // runs and sets it itself. If the lock was never taken, the release is attempted anyway.
                if (!bUseLocks || cGlobalSettings.LockBackupRestoreRunRequest.IsWriteLockHeld)
                    cGlobalSettings.PCScanCompleteEvent.Set();
                if (oBackupData != null)
                    oBackupData = null;
                if (bUseLocks)
                    PathEx.SafeExitWriteLock(cGlobalSettings.LockBackupRestoreRunRequest);
            }

        }


        /// <summary>
        /// Turns a single file path into an eProgressRunning event. It is the handler for the
        /// scanner's per-file callback and is also called directly for each individual file
        /// ScanDirectories accepts.
        /// </summary>
        void InnerWin32APIScanner(string szFileName)
        {
            if (evtScanProgress != null)
            {
                stScanProgress scanProgResult = new stScanProgress();
                scanProgResult.oProgressType = eScanProgressType.eProgressRunning;
                scanProgResult.FilePath = szFileName;
                evtScanProgress.Invoke(this, scanProgResult);
            }
        }

 
        /// <summary>
        /// Scans every local drive in full with ScanDrive. A failure on one drive is logged and the
        /// next drive still runs. The method returns SUCCESS even when drives fail or the scan is
        /// cancelled, and FAILED only when something outside the per-drive handler throws. An empty
        /// drive list raises no progress events and returns SUCCESS.
        /// </summary>
        public eErrorCodes ScanDrives(cClientEnum.SCAN_BACKUP_TYPE scanBackupType, eScanSelectionType BackupSelType, bool bScanAndFilterDifferenceOnly,
            cOrganizeSettings oOrganizeSettings)
        {
            List<string> lsDrives = null;
            try
            {
                // The scan-in-progress flag stays true for the whole walk and is cleared in
                // finally on every exit.
                cGlobalSettings.bIsScanGoingOn = true;
                lsDrives = FileFunctions.GetLocalDrives();
                if (lsDrives.Count > 0)
                {
                    if (evtScanProgress != null)
                    {
                        stScanProgress scanProgResult = new stScanProgress();
                        scanProgResult.oProgressType = eScanProgressType.eProgressStart;
                        evtScanProgress.Invoke(this, scanProgResult);
                    }

                    // The return inside this lambda only leaves the current drive. After
                    // cancellation, each remaining drive still raises one running event and is
                    // then skipped.
                    lsDrives.ForEach(drive =>
                    {
                        try
                        {
                            // A running event with sDriveName is raised before and after each
                            // drive, so listeners can tell which drive is being worked on.
                            if (evtScanProgress != null)
                            {
                                stScanProgress Info = new stScanProgress();
                                Info.oProgressType = eScanProgressType.eProgressRunning;
                                Info.oErrorCode = eErrorCodes.SUCCESS;
                                Info.sDriveName = drive;
                                evtScanProgress.Invoke(this, Info);
                            }

                            if (cGlobalSettings.IsCancellationRequested())
                            {
                                return;
                            }

                            ScanDrive(drive, 
                                BackupSelType, scanBackupType, bScanAndFilterDifferenceOnly, oOrganizeSettings);

                            if (evtScanProgress != null)
                            {
                                stScanProgress Info = new stScanProgress();
                                Info.oProgressType = eScanProgressType.eProgressRunning;
                                Info.oErrorCode = eErrorCodes.SUCCESS;
                                Info.sDriveName = drive;
                                evtScanProgress.Invoke(this, Info);
                            }
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DRIVES_FUNCTION, ex, false);
                        }
                        catch (DirectoryNotFoundException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DRIVES_FUNCTION, ex, false);
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DRIVES_FUNCTION, ex, false);
                        }
                    });
                    // Complete is raised after the loop even when drives were skipped by
                    // cancellation.
                    if (evtScanProgress != null)
                    {
                        stScanProgress scanProgResult = new stScanProgress();
                        scanProgResult.oProgressType = eScanProgressType.ProgressComplete;
                        evtScanProgress.Invoke(this, scanProgResult);
                    }
                }
                return eErrorCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DRIVES_FUNCTION, ex, false);
                return eErrorCodes.FAILED;
            }
            finally
            {
                lsDrives.Clear();
                lsDrives = null;
                cGlobalSettings.bIsScanGoingOn = false;
            }
        }

        /// <summary>
        /// Scans the custom selection. Lists are lower-cased and sorted, exclusion rules are fed
        /// from them, and ignored includes are dropped. Each included directory is then scanned
        /// through ScanDrive. After that, individually included files are filtered, grouped per
        /// root and saved. Cancellation at any checkpoint returns SUCCESS rather than an error.
        /// Only a failed save or an exception produces another code.
        /// </summary>
        public eErrorCodes ScanDirectories(cBackupData scanInput, cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanAndFilterDifferenceOnly, cOrganizeSettings oOrganizeSettings)
        {
            // The check is repeated after the pause wait so a cancellation requested while paused
            // is seen before any work starts.
            if (cGlobalSettings.IsCancellationRequested())
                return eErrorCodes.SUCCESS;

            if (cGlobalSettings.bIsScanPause == true)
            {
                // Blocks until ScanPauseObject is signalled, which is how a paused scan resumes.
                cGlobalSettings.ScanPauseObject.WaitOne();
            }

            Int64 lTotFileSize = 0;
            eErrorCodes iRetRes = eErrorCodes.FAILED;
            dNumFilesScanned = 0L;

            if (cGlobalSettings.IsCancellationRequested())
            {
                return eErrorCodes.SUCCESS;
            }
            if (cGlobalSettings.bIsScanPause == true)
            {
                cGlobalSettings.ScanPauseObject.WaitOne();
            }

            cGlobalSettings.bIsScanGoingOn = true;
            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCANNING_GO_ON, false, true);
                //Rule for Specific Excluded Directory
                if (backupData.lsCustomExcludedDirectory == null)
                    backupData.lsCustomExcludedDirectory = new List<string>();
                if (backupData.lsCustomIncludedDirectory == null)
                    backupData.lsCustomIncludedDirectory = new List<string>();
                if (backupData.lsCustomIncludedFile == null)
                    backupData.lsCustomIncludedFile = new List<string>();
                if (backupData.lsCustomExcludedFile == null)
                    backupData.lsCustomExcludedFile = new List<string>();
                // These lists are lower-cased so the ignore rules and lookups below compare
                // without case.
                backupData.lsCustomExcludedDirectory = backupData.lsCustomExcludedDirectory.ToLower();
                backupData.lsCustomExcludedFile = backupData.lsCustomExcludedFile.ToLower();
                backupData.lsCustomIncludedDirectory = backupData.lsCustomIncludedDirectory.ToLower();
                backupData.lsCustomExcludedDirectory.Sort();
                backupData.lsCustomExcludedFile.Sort();
                backupData.lsCustomIncludedDirectory.Sort();
                // Included files are sorted but keep their original case. Their parent directories
                // are lower-cased only where they are compared against rules.
                backupData.lsCustomIncludedFile.Sort();

                // The scanner rules now hold the lower-cased exclusion lists, which the directory
                // and file ignore checks below consult.
                cGlobalSettings.scannerRules.ExcludedDirectoryList = (backupData.lsCustomExcludedDirectory == null ? new List<string>() : backupData.lsCustomExcludedDirectory);
                cGlobalSettings.scannerRules.ExcludedFilesList = (backupData.lsCustomExcludedFile == null ? new List<string>() : backupData.lsCustomExcludedFile);
                dNumFilesScanned = 0;
                cGlobalSettings.oLogger.WriteLogVerbose(Constant.COMPLETED_BASED_ON_FOLDER_FILE_SIZE, false, true);

                // Drops included directories that the rules ignore by path or by attributes. The
                // attribute check runs only for paths longer than 4 characters, so a root such as
                // "c:\" (3 characters) is judged by its path alone.
                backupData.lsCustomIncludedDirectory.RemoveAll(x =>
                {
                    NativeMethods.WIN32_FILE_ATTRIBUTE_DATA fi;
                    NativeMethods.GetFileAttributesExW(x, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out fi);
                    bool bIsToBeRemoved = cGlobalSettings.scannerRules.IsDirectoryIgnored(x.ToLower()) || (x.Length > 4 && cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.ToLower(), fi.dwFileAttributes));
                    cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCAN_DIRECTORIES_FUNCTION, x.ToLower(),
                        cGlobalSettings.scannerRules.IsDirectoryIgnored(x.ToLower()),
                        (x.Length > 4 && cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.ToLower(), fi.dwFileAttributes)));
                    return bIsToBeRemoved;
                });
                // Groups included directories by drive root into lower-cased, backslash-terminated
                // lists. For example, "D:\Photos" and "D:\Photos\Trip" both land under the key
                // "D:\" as "d:\photos\" and "d:\photos\trip\".
                var fold = backupData.lsCustomIncludedDirectory.GroupBy(file => Path.GetPathRoot(file))
                    .Select(groupedFiles => groupedFiles)
                    .ToDictionary(fi => fi.Key, fi => fi.ToList().ToLower().AddBackSlash());

                // Excluded directories are grouped the same way, so each root's exclusions can be
                // handed to the scanner just before that root is scanned.
                var folderx = backupData.lsCustomExcludedDirectory.GroupBy(file => Path.GetPathRoot(file))
                    .Select(groupedFiles => groupedFiles)
                    .ToDictionary(fi => fi.Key, fi => fi.ToList().ToLower().AddBackSlash());

                folderx.All(x => { x.Value.RemoveChildDirectories(); return true; });

                fold.All(x =>
                {
                    x.Value.RemoveChildDirectories();
                    return true;
                });



                // Included files are first grouped by parent directory, so a whole group is
                // dropped when its directory is ignored by path or attributes. Blank keys are
                // removed, and the remaining groups are flattened back into lsCustomIncludedFile.
                var filesall = backupData.lsCustomIncludedFile.GroupBy(file => Path.GetDirectoryName(file))
                    .Select(groupedFiles => groupedFiles)
                    .ToDictionary(fi => fi.Key, fi => fi.ToList()).RemoveAll(x =>
                    {
                        NativeMethods.WIN32_FILE_ATTRIBUTE_DATA fi;
                        NativeMethods.GetFileAttributesExW(x.Key, NativeMethods.GET_FILEEX_INFO_LEVELS.GetFileExInfoStandard, out fi);
                        bool bIsToBeRemoved = cGlobalSettings.scannerRules.IsDirectoryIgnored(x.Key.ToLower()) || (x.Key.Length > 4 && cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.Key.ToLower(), fi.dwFileAttributes));
                        cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCAN_DIRECTORIES_FUNCTION, x.Key.ToLower(),
                            cGlobalSettings.scannerRules.IsDirectoryIgnored(x.Key.ToLower()),
                            (x.Key.Length > 4 && cGlobalSettings.scannerRules.IsDirectoryAttributesIgnored(x.Key.ToLower(), fi.dwFileAttributes)));
                        return bIsToBeRemoved;
                    }).RemoveBlankKeys();

                backupData.lsCustomIncludedFile = filesall.Values.SelectMany(x => x)
                    .ToList();

                // The surviving files are regrouped by drive root. For example, "E:\Pics\a.jpg"
                // first sat under "E:\Pics" and now sits under "E:\".
                var files = backupData.lsCustomIncludedFile.GroupBy(file => Path.GetPathRoot(file))
                    .Select(groupedFiles => groupedFiles)
                    .ToDictionary(fi => fi.Key, fi => fi.ToList());

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return eErrorCodes.SUCCESS;
                }
                // From here on the pause checks wait on the backup pause object rather than the
                // scan pause object.
                if (cGlobalSettings.bIsBackupPause == true)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                List<string> drivesRemoved = new List<string>();
                // One pass per drive root that has included directories. Each directory under the
                // root is scanned on its own.
                foreach (KeyValuePair<string, List<string>> driveList in fold)
                {
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return eErrorCodes.SUCCESS;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    // When a root has no excluded directories, the scanner keeps whatever
                    // exclusion list it already holds.
                    if (folderx.ContainsKey(driveList.Key))
                    {
                        win32APIScanner.lsCustomExcludedDirectory = folderx[driveList.Key];
                    }

                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return eErrorCodes.SUCCESS;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }

                    // Roots recorded here are removed from fold after the loop. That means the
                    // tempfiles step below still keeps individual files on these roots.
                    drivesRemoved.Add(driveList.Key);

                    var scanInformations = driveList.Value;
                    foreach (string directory in scanInformations)
                    {
                        try
                        {
                            // Each included directory is scanned as a CustomScan. Exceptions are
                            // logged per directory and the loop moves on to the next one.
                            ScanDrive(directory, eScanSelectionType.CustomScan, scanBackupType, bScanAndFilterDifferenceOnly, oOrganizeSettings);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DIRECTORIES_FUNCTION, ex, false);
                        }
                        catch (DirectoryNotFoundException ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DIRECTORIES_FUNCTION, ex, false);
                        }
                        catch (Exception ex)
                        {
                            cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DIRECTORIES_FUNCTION, ex, false);
                        }

                    }
                }
                dNumFilesScanned = lTotFileSize;

                drivesRemoved.ForEach(driveName =>
                {
                    if (fold.ContainsKey(driveName))
                        fold.Remove(driveName);
                });

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return eErrorCodes.SUCCESS;
                }
                if (cGlobalSettings.bIsBackupPause == true)
                {
                    cGlobalSettings.BackupPauseObject.WaitOne();
                }

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.COMPLETED_BASED_ON_FOLDER, false, true);
                // With no individually included files left after filtering, the directory pass
                // alone decides the outcome.
                if ((backupData.lsCustomIncludedFile != null) && (backupData.lsCustomIncludedFile.Count <= 0))
                {
                    return eErrorCodes.SUCCESS;
                }

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.FILTER_START, false, true);
                // Keeps only the file groups whose root is not still in fold.
                var tempfiles = files.Where(x => !fold.ContainsKey(x.Key)).ToDictionary(
                    x => x.Key,
                    x => x.Value);

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.INDIVIDUAL_FILES_FILTRATION, false, true);
                foreach (KeyValuePair<string, List<string>> driveList in tempfiles)
                {

                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        break;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    // The shared dictionary is emptied for each root, so each save holds only the
                    // files gathered for that root.
                    oScanData.DtAllFiles.Clear();

                    Int64 lDriveFileCount = 0;
                    // All is used as a loop that stops on the first false. Returning true skips a
                    // file and continues. The lambda ends by returning false only when
                    // cancellation has been requested, which stops the remaining files of this
                    // root.
                    driveList.Value.All(oFile =>
                    {
                        // A file is skipped if it is hard-excluded, its extension matches the soft
                        // pattern, the rules ignore it, its name matches a custom pattern, or its
                        // full path is longer than 259 characters.
                        if (
                            cGlobalSettings.scannerRules.IsFileInHardExclusion(oFile)
                            || (cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern != null && cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(Path.GetExtension(oFile)))
                            || cGlobalSettings.scannerRules.IsFileIgnored(oFile)
                            || (cGlobalSettings.scannerRules.ignoreRules.IgnoreFileCustomPattern != null && IsMatchingCustomFilePattern(Path.GetFileName(oFile)))
                            || oFile.Length > 259)
                        {
                            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(Constant.FILE_IGNORED_FROM_FILTERATION + ":" + oFile, false, true);
                            return true;
                        }

                        // The included directories are rebuilt, lower-cased and
                        // backslash-terminated, for every file. A file whose parent is exactly an
                        // included directory is skipped, since that directory's scan already
                        // covered it. For example, "D:\Photos\x.jpg" is skipped when "d:\photos"
                        // is included.
                        var disposableFI = backupData.lsCustomIncludedDirectory.Select(x => FileFunctions.AddBackSlash(x.ToLower())).ToList<string>();
                        if (disposableFI.Contains(FileFunctions.AddBackSlash(Path.GetDirectoryName(oFile).ToLower())))
                        {
                            cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(Constant.FILE_IGNORED_FROM_DISPOSABLE_FILE + ":" + oFile, false, true);
                            return true;
                        }

                        // A missing file is only logged here. Processing goes on to the checks
                        // below, and any exception they raise is caught and logged for that file.
                        if (!File.Exists(oFile))
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(Constant.INDIVIDUAL_FILES_FILTRATION_FILE_NOT_FOUND+":" + oFile, false, true);
                        }

                        FileInfo oFileInfo = null;
                        try
                        {
                            oFileInfo = new FileInfo(oFile);
                            if (cGlobalSettings.scannerRules.IsDirectoryIgnored(oFileInfo.DirectoryName))
                            {
                                return true;
                            }

                            if (cGlobalSettings.scannerRules.IsFileAttributesIgnored(oFileInfo.FullName.ToLower(), oFileInfo.Attributes))
                            {
                                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(Constant.FILE + oFile + 
                                    Constant.BUT_ATTRIBUTES_IGNORED + oFileInfo.Attributes, false, true);
                                return true;
                            }

                            // Files smaller than the minimum size are skipped. For example, with
                            // MinFileSize 1024, a 500-byte file is dropped.
                            if (oOrganizeSettings.MinFileSize > oFileInfo.Length)
                            {
                                cGlobalSettings.oLoggerRBFileLog.WriteLogVerbose(Constant.FILE_IGNORED_FOR_MAX_FILE_SIZE + oFile + 
                                    Constant.HAS_FILE_SIZE + (oFileInfo == null? "0" : oFileInfo.Length.ToString()), false, true);
                                return true;
                            }

                            // The extension is stored lower-cased, and the size falls back to 0
                            // when the file does not exist.
                            cFileItem newFileItem = new cFileItem
                            {
                                FileName = oFileInfo.Name,
                                FileSize = (oFileInfo.Exists ? oFileInfo.Length : 0),
                                FileExt = Path.GetExtension(oFileInfo.Name.ToLower())   // Handle extension in lower case for uniformity
                            };
                            // Files are keyed by their lower-cased directory without a trailing
                            // backslash, so every file from the same folder joins one
                            // cDirectoryFileItem.
                            string directory = FileFunctions.RemoveEndBackSlash(oFileInfo.DirectoryName).ToLower();
                            if (oScanData.DtAllFiles.ContainsKey(directory))
                            {
                                oScanData.DtAllFiles[directory].fileItems.Add(newFileItem);
                            }
                            else
                            {
                                oScanData.DtAllFiles.Add(directory, new cDirectoryFileItem(0,
                                    new List<cFileItem> { newFileItem }));
                            }

                            lDriveFileCount++;
                            // Each accepted file is reported as running progress, just as files
                            // found by the scanner are.
                            InnerWin32APIScanner(Path.Combine(directory, newFileItem.FileName));
                        }
                        catch (Exception ex) { cGlobalSettings.oLogger.WriteLogException("FilePath:[ " + oFile + "] " + Constant.SCAN_DIRECTORIES_FUNCTION, ex, false); }
                        finally
                        {
                            oFileInfo = null;
                        }
                        return !cGlobalSettings.IsCancellationRequested();
                    });
                    if (cGlobalSettings.IsCancellationRequested())
                    {
                        return eErrorCodes.SUCCESS;
                    }
                    if (cGlobalSettings.bIsBackupPause == true)
                    {
                        cGlobalSettings.BackupPauseObject.WaitOne();
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose(Constant.INDIVIDUAL_FILES_SAVE_TO_DB + driveList.Key, false, true);

                    // The files gathered for this root are saved in one call. The dictionary is
                    // passed by ref.
                    if (cGlobalSettings.sqliteLogger.FillTempTableWithScannedPath(ref oScanData.DtAllFiles, false) == eFuncRetVal.SUCCESS)
                    {
                        iRetRes = eErrorCodes.SUCCESS;
                    }
                    cGlobalSettings.oLogger.WriteLogVerbose("Completed save to db for selected directory: " + driveList.Key, false, true);
                    // The count is added only after a successful save. The first failed save
                    // returns its code and leaves the remaining roots unprocessed.
                    if (iRetRes == eErrorCodes.SUCCESS)
                    {
                        if (lDriveFileCount > 0)
                        {
                            dNumFilesScanned = dNumFilesScanned + lDriveFileCount;
                        }
                    }
                    else
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(Constant.ERROR + iRetRes, false, true);
                        return iRetRes;
                    }
                }
                return eErrorCodes.SUCCESS;

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DIRECTORIES_FUNCTION, ex, false);
                return eErrorCodes.FAILED;
            }
            finally
            {
                // After a cancellation, the shared dictionary is cleared and set to null.
                // ScanDrive checks for null before using it.
                if (cGlobalSettings.IsCancellationRequested())
                {
                    if (oScanData.DtAllFiles != null)
                    {
                        oScanData.DtAllFiles.Clear();
                        oScanData.DtAllFiles = null;
                    }
                }
                cGlobalSettings.bIsScanGoingOn = false;
            }
        }

        /// <summary>
        /// Runs the scanner over one path, either a drive root or a directory, into
        /// oScanData.DtAllFiles. It drops blank keys, applies FilterFiles and counts the result. It
        /// then keeps only files above the minimum size whose extension matches PicturePattern,
        /// drops empty directories, and saves. The count returned is taken before the picture
        /// filter: 10 files after FilterFiles with 3 pictures returns 10 but saves 3. Cancellation
        /// or a null dictionary returns 0.
        /// </summary>
        public Int64 ScanDrive(string drive, eScanSelectionType bIsScanCustom,
            cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanAndFilterDifferenceOnly, cOrganizeSettings oOrganizeSettings)
        {
            Int64 fileCount = 0;
            try
            {
                FileFunctions.TraceTime(Constant.SCAN_DRIVE_START);
                if (oScanData.DtAllFiles != null)
                    oScanData.DtAllFiles.Clear();

                // A failed start is only logged. Filtering and saving still run on whatever the
                // scanner collected.
                if (!win32APIScanner.Start(drive))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(Constant.SCAN_FAILED + drive, false, true);
                }
                if (oScanData.DtAllFiles == null)
                    return 0;


                if (cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }
                if (cGlobalSettings.bIsScanPause == true)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }

                oScanData.DtAllFiles = oScanData.DtAllFiles.RemoveBlankKeys();

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }
                if (cGlobalSettings.bIsScanPause == true)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }
                
                FilterFiles();

                GC.Collect();

                if (oScanData.DtAllFiles != null)
                {
                    fileCount = oScanData.DtAllFiles.Values.Sum(x => x.fileItems.Count);
                }
                // The running total grows by the count after FilterFiles, before the picture and
                // size filter below.
                dNumFilesScanned = dNumFilesScanned + fileCount;
                cGlobalSettings.oLogger.WriteLogVerbose(string.Format(Constant.SCAN_DRIVE_END, drive, dNumFilesScanned), false, true);

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }
                if (cGlobalSettings.bIsScanPause == true)
                {
                    cGlobalSettings.ScanPauseObject.WaitOne();
                }

                if (cGlobalSettings.IsCancellationRequested())
                {
                    return 0;
                }

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.FILE_SAVE_TO_DB_START, false, true);

                // A file is removed if its folder matches the soft folder pattern, its name
                // matches the soft file pattern, or it is smaller than MinFileSize. Any other file
                // is kept only if its extension matches PicturePattern.
                foreach (KeyValuePair<string, cDirectoryFileItem> oKVP in oScanData.DtAllFiles)
                {
                    oKVP.Value.fileItems.RemoveAll(item =>
                    {
                        if (
                                cGlobalSettings.scannerRules.ignoreRules.IgnoreFolderSoftPattern.IsMatch(oKVP.Key)
                                || cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(item.FileName)
                                || oOrganizeSettings.MinFileSize > item.FileSize
                            )
                            return true;
                        else if (cGlobalSettings.scannerRules.PicturePattern.IsMatch(item.FileExt))
                            return false;
                        return true;
                    });
                }

                cGlobalSettings.oLogger.WriteLogVerbose(Constant.FILE_FILTER_END, false, true);

                // Directories left with no files are dropped so only folders with pictures are
                // saved.
                oScanData.DtAllFiles = (from file in oScanData.DtAllFiles
                                        where file.Value.fileItems.Count > 0
                                        select file).ToDictionary(fi => fi.Key, fi => fi.Value);


                eFuncRetVal Ret = cGlobalSettings.sqliteLogger.FillTempTableWithScannedPath(ref oScanData.DtAllFiles, false);
                // On a failed save the count is returned without the end-of-save trace.
                if (Ret != eFuncRetVal.SUCCESS)
                    return fileCount;

                GC.Collect();

                FileFunctions.TraceTime(Constant.FILE_SAVE_TO_DB_END);
            }
            catch (Exception ex) { cGlobalSettings.oLogger.WriteLogException(Constant.SCAN_DRIVE_FUNCTION, ex, false); }
            finally
            {
                // The scan data lists are cleared on every exit, including exceptions, so the next
                // ScanDrive call starts from an empty state.
                if (oScanData != null)
                    oScanData.ClearAllList();
            }
            return (fileCount);

        }

        /// <summary>
        /// Rebuilds DtAllFiles, keeping each directory's IsDirectoryUnChecked value. A file stays
        /// only if the rules neither ignore it nor hard-exclude it by name or full path, and it
        /// matches none of the soft file pattern, the custom patterns, the soft extension pattern
        /// or the smart-only extension pattern. A null pattern counts as no match. Directories left
        /// empty are then dropped.
        /// </summary>
        public void FilterFiles()
        {
          
            if (oScanData.DtAllFiles == null)
                return;

            oScanData.DtAllFiles = oScanData.DtAllFiles.ToDictionary(x => x.Key,
                x =>
                {
                    return new cDirectoryFileItem(x.Value.IsDirectoryUnChecked, x.Value.fileItems.Where(item =>
                        {
                            // Ignore and path exclusion are checked on the directory key joined
                            // with the file name, while the name exclusion is checked on the bare
                            // file name.
                            if (cGlobalSettings.scannerRules.IsFileIgnored(PathEx.Combine(x.Key, item.FileName))
                                 || cGlobalSettings.scannerRules.IsFileInHardExclusion(item.FileName)
                                 || cGlobalSettings.scannerRules.IsFilePathInHardExclusion(PathEx.Combine(x.Key, item.FileName)))
                            {
                                return false;
                            }

                            if (cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern == null
                                    || !cGlobalSettings.scannerRules.ignoreRules.IgnoreFileSoftPattern.IsMatch(item.FileName))
                            {
                                if (cGlobalSettings.scannerRules.ignoreRules.IgnoreFileCustomPattern == null
                                    || !IsMatchingCustomFilePattern(item.FileName))
                                {
                                    if (cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern == null
                                    || !cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionSoftPattern.IsMatch(item.FileName))
                                    {
                                        // The extension patterns are matched against the whole
                                        // file name, not a separate extension.
                                        return cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionForSmartOnlyPattern == null
                                            || !cGlobalSettings.scannerRules.ignoreRules.IgnoreExtensionForSmartOnlyPattern.IsMatch(item.FileName);
                                    }
                                }
                            }

                            return false;


                        }).ToList());
                });

            oScanData.DtAllFiles = oScanData.DtAllFiles.Where(fi => fi.Value.fileItems.Count > 0)
                .ToDictionary(fi => fi.Key, fi => fi.Value);

        }
        /// <summary>
        /// Returns true as soon as any custom regex matches the name, and false for an empty list.
        /// Callers check that the pattern list is not null before calling.
        /// </summary>
        private bool IsMatchingCustomFilePattern(string sFileName)
        {
            foreach (Regex oRegEx in cGlobalSettings.scannerRules.ignoreRules.IgnoreFileCustomPattern)
            {
                if (oRegEx.IsMatch(sFileName))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
