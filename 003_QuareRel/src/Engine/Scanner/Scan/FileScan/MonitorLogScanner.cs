/*
 * Turns file-change logs written by a folder monitor into backup requests, and keeps the list of
 * folders that monitor should watch. Two background loops start backups through
 * cGlobalSettings.oBackupClientManager: one runs on a timer, the other wakes on
 * Event_wakeForBackupClientMoreItems. They share _bEventFired, which makes the timer use its event
 * interval for the next wait. ScanAndBackupMonitorLogs reads the queued XML logs under
 * LockMonitorScan, groups the changed paths by parent folder and returns them as directories or
 * single files in a cBackupData. AddDataToWatchList turns such data into watch entries, merges
 * them with the saved watch file, caps and prunes them, saves them and signals
 * Event_wakeForMonitorMoreItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using QuareRel.RightBackupClient;
using QuareRel.Engine.Settings;
using QuareRel.Engine.DataParser;
using System.Diagnostics;
using System.IO;

namespace QuareRel.Engine.Scanner.Scan.FileScan
{
  public class MonitorLogScanner
  {
    /// <summary>
    /// One serializer instance is reused for every log file read by ScanAndBackupMonitorLogs.
    /// </summary>
    cSerializer _serializer = null;
    /// <summary>
    /// Accumulates items from log files whose name contains "SMART_BACKUP_0_"; it is cleared at the
    /// end of every scan.
    /// </summary>
    List<RBMonitor.QueueItem> _lstDelta0;
    /// <summary>
    /// Accumulates items from all other log files; only this list feeds the backup data, and it is
    /// cleared at the end of every scan.
    /// </summary>
    List<RBMonitor.QueueItem> _lstDeltaNot0;
    int _nTimerForGetMQDataExclDelta;
    /// <summary>
    /// Set by the event thread and read by the timer thread to pick its next wait interval; it is
    /// cleared when the timer loop starts a backup.
    /// </summary>
    bool _bEventFired;

    public cBackupClientManager backupClient = null;
    Thread T1;
    Thread T2;
    Stopwatch _sw;

    public MonitorLogScanner()
    {
      _lstDelta0 = new List<RBMonitor.QueueItem>();
      _lstDeltaNot0 = new List<RBMonitor.QueueItem>();
      _serializer = new cSerializer();
    }

    /// <summary>
    /// Starts the timer loop on a below-normal background thread and returns SUCCESS at once. A
    /// failure to start is only logged, so the result is SUCCESS even then.
    /// </summary>
    public cEnums.eErrorCodes ScanLogsAfterDefiniteIntervalSleep()
    {
      cEnums.eErrorCodes oErrorCode = cEnums.eErrorCodes.SUCCESS;
      try
      {
        T2 = new Thread(DoProc_ScanLogsAfterDefiniteIntervalSleep)
        {
          Name = "MonitorLogScanner: DoProc_ScanLogsAfterDefiniteIntervalSleep",
          IsBackground = true,
          Priority = ThreadPriority.BelowNormal
        };
        T2.Start();
      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: ScanLogsAfterDefiniteIntervalSleep ", ecp);
      }

      return oErrorCode;
    }

    /// <summary>
    /// Starts the event-driven loop on its own background thread. As with the timer loop, start
    /// errors are logged and SUCCESS is still returned.
    /// </summary>
    public cEnums.eErrorCodes ScanLogsWhenEventFired()
    {
      cEnums.eErrorCodes oErrorCode = cEnums.eErrorCodes.SUCCESS;

      try
      {
        T1 = new Thread(DoProc_ScanLogsWhenEventFired)
        {
          Name = "MonitorLogScanner: DoProc_DoProc_ScanLogsWhenEventFired",
          IsBackground = true,
          Priority = ThreadPriority.BelowNormal
        };
        T1.Start();
      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: ScanLogsWhenEventFired ", ecp);
      }

      return oErrorCode;
    }

    /// <summary>
    /// Overload for callers that need neither the built backup data nor the list of processed XML
    /// files; both outputs are discarded.
    /// </summary>
    public cEnums.eErrorCodes ScanAndBackupMonitorLogs(cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanOnly)
    {
      cBackupData backupData;
      List<string> MonitorXmlsToBeDeletedAtEnd;

      return ScanAndBackupMonitorLogs(scanBackupType, bScanOnly, out backupData, out MonitorXmlsToBeDeletedAtEnd);
    }

    /// <summary>
    /// refbackupData stays null on every early return and on any exception; an exception is logged
    /// and SUCCESS is still returned. MonitorXmlsToBeDeletedAtEnd lists each log file that was read
    /// without error, including files that held no items.
    /// </summary>
    public cEnums.eErrorCodes ScanAndBackupMonitorLogs(cClientEnum.SCAN_BACKUP_TYPE scanBackupType, bool bScanOnly, out cBackupData refbackupData, out List<string> MonitorXmlsToBeDeletedAtEnd)
    {
      cEnums.eErrorCodes oRetErrorCode = cEnums.eErrorCodes.SUCCESS;
      List<RBMonitor.QueueItem> lstData = null;
      MonitorXmlsToBeDeletedAtEnd = null;


      refbackupData = null;
      cBackupData backupData = null;

      // Refuses with FAILED, without touching the lock, while LockMonitorScan reports a recursive
      // write count or another scan is flagged as running.
      if (cGlobalSettings.LockMonitorScan.RecursiveWriteCount > 0 || cGlobalSettings.bIsScanGoingOn)
        return cEnums.eErrorCodes.FAILED;

      try
      {
        // The write lock is released in finally, so the early returns for a missing folder or low
        // disk also release it, clear the lists and reset the wake event.
        cGlobalSettings.LockMonitorScan.EnterWriteLock();

        MonitorXmlsToBeDeletedAtEnd = new List<string>();

        string sFolderPath = cGlobalSettings.GetMonitorXMLFolderPath();

        if (!Directory.Exists(sFolderPath))
        {
          cGlobalSettings.oLogger.WriteLogVerbose("MonitorLogScanner: ScanAndBackupMonitorLogs - Folder does not exists", false);
          return cEnums.eErrorCodes.SUCCESS;
        }

        if (!cWin32APIs.IsMinDiskAvalaible())
        {
          cGlobalSettings.oLogger.WriteLogVerbose("MonitorLogScanner: ScanAndBackupMonitorLogs - Client Disk space is covered beyond configured limit.", false);
          return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
        }

        foreach (string sFile in Directory.GetFiles(sFolderPath))
        {
          
          try
          {
            // lstData is reused across files. A file whose deserialize returns false is skipped
            // and not queued for deletion. A file that throws is also skipped and not queued.
            if (!_serializer.DeserializeFromXML<RBMonitor.QueueItem>(ref lstData, sFile)) continue;
          }
          catch (Exception ecp)
          {
            cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: ScanAndBackupMonitorLogs", ecp);
            continue;
          }

          if (lstData != null && lstData.Count > 0)
          {
            // Items are split by log file name, and Union drops items equal under QueueItem's
            // equality. Only the non-zero list is used to build the backup data below.
            if (sFile.Contains("SMART_BACKUP_0_"))
              _lstDelta0 = _lstDelta0.Union(lstData).ToList();
            else
              _lstDeltaNot0 = _lstDeltaNot0.Union(lstData).ToList();
          }

          // Files that deserialized but held no items are still listed, so the caller receives
          // them along with the files that held data.
          MonitorXmlsToBeDeletedAtEnd.Add(sFile);
        }

        // A rename is tracked under its new name in the old item's folder. For example, sFilePath
        // "c:\a\old.txt" with sNewFilePath "new.txt" yields the parent "c:\a" joined with
        // "new.txt" via PathEx.Combine.
        List<string> monitorChangedData = _lstDeltaNot0.Select(x => x.nChangeTypes == (int)System.IO.WatcherChangeTypes.Renamed ? PathEx.Combine(Path.GetDirectoryName(x.sFilePath), x.sNewFilePath) : x.sFilePath).ToList<string>();

        // Groups changed paths by parent folder and keeps, per folder, only the distinct paths
        // that still exist and are directories. Paths deleted since logging drop out here.
        Dictionary<string, List<string>> dicFolderWise = monitorChangedData.ToLookup(x => Path.GetDirectoryName(x))
                                                     .ToDictionary(x => x.Key, x => x.ToList().Where(y => FileFunctions.FileOrDirectoryExists(y) && FileFunctions.IsDirectory(y)).Distinct().ToList()).RemoveBlankKeys();

        // Same grouping as above, but keeping only existing paths that are not directories.
        Dictionary<string, List<string>> dicFileWise = monitorChangedData.ToLookup(x => Path.GetDirectoryName(x))
                                                     .ToDictionary(x => x.Key, x => x.ToList().Where(y => FileFunctions.FileOrDirectoryExists(y) && !FileFunctions.IsDirectory(y)).Distinct().ToList()).RemoveBlankKeys();

        backupData = new cBackupData();
        backupData.lsCustomIncludedDirectory = new List<string>();
        backupData.lsCustomIncludedFile = new List<string>();

        // Every changed subdirectory that still exists is backed up as a directory, whatever the
        // counts below.
        backupData.lsCustomIncludedDirectory.AddRange(dicFolderWise.Values.SelectMany(x => x));
        // All is used as a loop that stops once b_ContinueProcessingNow turns false, checked after
        // each folder. A folder with more changed files than nMinChangesToProceedForScan is backed
        // up whole. With a threshold of 5, a folder with 6 changed files adds the folder, and one
        // with exactly 5 adds those 5 files.
        dicFileWise.All(x =>
            {
              if (x.Value.Count > cGlobalSettings.nMinChangesToProceedForScan)
                backupData.lsCustomIncludedDirectory.Add(x.Key);
              else
                backupData.lsCustomIncludedFile.AddRange(x.Value);

              return cGlobalSettings.b_ContinueProcessingNow;
            }
          );

        refbackupData = backupData;

      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: ScanAndBackupMonitorLogs", ecp);
      }
      finally
      {
        if (_lstDeltaNot0 != null) _lstDeltaNot0.Clear();
        if (_lstDelta0 != null) _lstDelta0.Clear();
        if (lstData != null) { lstData.Clear(); lstData = null; }
        backupData = null;

        // Resetting the wake event after a scan makes the event thread sleep until new changes are
        // signalled.
        cGlobalSettings.Event_wakeForBackupClientMoreItems.Reset();
        cGlobalSettings.LockMonitorScan.SafeExitWriteLock();
      }

      return oRetErrorCode;
    }
    
    
    /// <summary>
    /// Overload for non-smart backups: personal folders and the desktop path in backupData are
    /// ignored.
    /// </summary>
    public static cEnums.eErrorCodes AddDataToWatchList(cBackupData backupData)
    {
      return AddDataToWatchList(backupData, false);
    }

    public static cEnums.eErrorCodes AddDataToWatchList(cBackupData backupData, bool bIsSmartBackup)
    {
      cEnums.eErrorCodes oRetErrorCode = cEnums.eErrorCodes.FAILED;
      cSerializer objSerializer = null;
      List<RBMonitor.WatchItem> lstDataExistingAll = new List<RBMonitor.WatchItem>();
      List<RBMonitor.WatchItem> lstDataTobeInserted = null;
      List<RBMonitor.WatchItem> lstUserDirectoriesToBeWatched = new List<RBMonitor.WatchItem>();
      List<RBMonitor.WatchItem> lstUserFilesToBeWatched = new List<RBMonitor.WatchItem>();
      List<RBMonitor.WatchItem> lstSystemDirectoriesToBeWatched = new List<RBMonitor.WatchItem>();
      List<RBMonitor.WatchItem> lstToBeInsertedMainList = null;
      List<RBMonitor.WatchItem> lstToBeInsertedNew = null;

      string sFile = cGlobalSettings.GetUserWatchDataPath();

      try
      {
        // Each included directory becomes a lower-cased entry that watches names, directory names
        // and writes in its whole subtree. Only one entry per FolderPath is kept.
        if (backupData.lsCustomIncludedDirectory != null) lstUserDirectoriesToBeWatched = backupData.lsCustomIncludedDirectory
                                                          .Select(x => new RBMonitor.WatchItem
                                                                 {
                                                                   MonitorOption = (short)RBMonitor.MONITOR_OPTIONS.MONITOR_INCLUDE_FOLDERS,
                                                                   Filter = (RBMonitor.NotifyFilter.FileName | RBMonitor.NotifyFilter.DirectoryName | RBMonitor.NotifyFilter.LastWrite).ToString(),
                                                                   FolderPath = x.ToLower(),
                                                                   IncludeSubdirectories = (short)cEnums.enCheckUncheck.Checked,
                                                                   IsSyncFolder = (short)cEnums.enCheckUncheck.Unchecked,
                                                                 }).OrderBy(x => x.FolderPath).Distinct(x => x.FolderPath).ToList();

        // A file is watched through its parent folder without subdirectories, and size changes are
        // watched as well. Several files in the same folder collapse to one entry.
        if (backupData.lsCustomIncludedFile != null) lstUserFilesToBeWatched = backupData.lsCustomIncludedFile
                                                     .Select(x => new RBMonitor.WatchItem
                                                            {
                                                              MonitorOption = (short)RBMonitor.MONITOR_OPTIONS.MONITOR_INCLUDE_FILES,
                                                              Filter = (RBMonitor.NotifyFilter.FileName | RBMonitor.NotifyFilter.DirectoryName | RBMonitor.NotifyFilter.LastWrite | RBMonitor.NotifyFilter.Size).ToString(),
                                                              FolderPath = Path.GetDirectoryName(x).ToLower(),
                                                              IncludeSubdirectories = (short)cEnums.enCheckUncheck.Unchecked,
                                                              IsSyncFolder = (short)cEnums.enCheckUncheck.Unchecked,
                                                            }).OrderBy(x => x.FolderPath).Distinct(x => x.FolderPath).ToList();

        // Only smart backups watch the personal folders, with the MONITOR_SMART_FILES option and
        // name changes only.
        if (bIsSmartBackup && backupData.LsPersonalFolderList != null)
        {
          lstSystemDirectoriesToBeWatched = backupData.LsPersonalFolderList
                    .Select(x => new RBMonitor.WatchItem
                    {
                      MonitorOption = (short)RBMonitor.MONITOR_OPTIONS.MONITOR_SMART_FILES,
                      Filter = RBMonitor.NotifyFilter.FileName.ToString(),
                      FolderPath = x.ToLower(),
                      IncludeSubdirectories = (short)cEnums.enCheckUncheck.Checked,
                      IsSyncFolder = (short)cEnums.enCheckUncheck.Unchecked,
                    }).OrderBy(x => x.FolderPath).Distinct(x => x.FolderPath).ToList();

          // The desktop entry is appended after the distinct step, so it can repeat a personal
          // folder. The later union and distinct by path reduce it to one entry.
          if (backupData.CurrentDesktopPath != null)
          {
            lstSystemDirectoriesToBeWatched.Add(new RBMonitor.WatchItem
            {
              MonitorOption = (short)RBMonitor.MONITOR_OPTIONS.MONITOR_SMART_FILES,
              Filter = RBMonitor.NotifyFilter.FileName.ToString(),
              FolderPath = backupData.CurrentDesktopPath.ToLower(),
              IncludeSubdirectories = (short)cEnums.enCheckUncheck.Checked,
              IsSyncFolder = (short)cEnums.enCheckUncheck.Unchecked,
            });
          }
        }


        // Merges by OR-ing the option bits into the first item in place. That item object is the
        // one that ends up in later lists.
        System.Func<RBMonitor.WatchItem, RBMonitor.WatchItem, RBMonitor.WatchItem> merge = (main, toappend) =>
        {
          main.MonitorOption = (short)(main.MonitorOption | toappend.MonitorOption);          
          return main;
        };

        // Joins the two lists on lower-cased paths with a trailing backslash, so "C:\Docs" matches
        // "c:\docs\". Where options differ, the second item's bits are OR-ed into the first list's
        // item. The resulting list is thrown away: ToList only forces the lazy query to run, and
        // the useful effect is the change to the first list's items.
        System.Action<List<RBMonitor.WatchItem>, List<RBMonitor.WatchItem>> mergeAndAppendLists = (dir, appendToDir) => dir.Join(appendToDir,
                      mainList => FileFunctions.AddBackSlash(mainList.FolderPath).ToLower(),      //key to join on from the "mainlist"
                      monitorOptionToOrFrom => FileFunctions.AddBackSlash(monitorOptionToOrFrom.FolderPath).ToLower(),   //key to join on from the list to be merged
                      (mainList, monitorOptionToOrFrom) => new { mainList, monitorOptionToOrFrom })   //specify the monitor options of main list and append to
                      .Where(a => a.mainList.MonitorOption != a.monitorOptionToOrFrom.MonitorOption)
                      .Select(a => merge(a.mainList, a.monitorOptionToOrFrom))//merge
                      .ToList(); //new combined lists

        if (lstUserFilesToBeWatched == null) lstUserFilesToBeWatched = new List<RBMonitor.WatchItem>();
        if (lstUserDirectoriesToBeWatched == null) lstUserDirectoriesToBeWatched = new List<RBMonitor.WatchItem>();
        if (lstSystemDirectoriesToBeWatched == null) lstSystemDirectoriesToBeWatched = new List<RBMonitor.WatchItem>();

        // System entries absorb the options of user folders and files at the same path. A smart
        // folder also chosen by the user then carries MONITOR_SMART_FILES together with
        // MONITOR_INCLUDE_FOLDERS.
        mergeAndAppendLists(lstSystemDirectoriesToBeWatched, lstUserDirectoriesToBeWatched);
        mergeAndAppendLists(lstSystemDirectoriesToBeWatched, lstUserFilesToBeWatched);

        //set only the allowed number of items to be watched
        lstUserDirectoriesToBeWatched = lstUserDirectoriesToBeWatched.Take(64 - lstSystemDirectoriesToBeWatched.Count).ToList();
        // Allows at most 64 entries in total: system entries are kept in full, user directories
        // fill the remaining slots, then files. With 10 system entries and 60 user directories, 54
        // directories and no files are kept. A negative remainder makes Take return nothing.
        lstUserFilesToBeWatched = lstUserFilesToBeWatched.Take(64 - lstSystemDirectoriesToBeWatched.Count - lstUserDirectoriesToBeWatched.Count).ToList();

        lstToBeInsertedMainList = lstSystemDirectoriesToBeWatched
                      .Union(lstUserDirectoriesToBeWatched)
                      .Union(lstUserFilesToBeWatched)
                      .OrderBy(x => x.FolderPath)
                      .Distinct(x => x.FolderPath).ToList();


        // When there is nothing to watch, the existing watch file is left as it is and the monitor
        // is not signalled.
        if (lstToBeInsertedMainList == null || lstToBeInsertedMainList.Count <= 0) return cEnums.eErrorCodes.SUCCESS;

        if (!cWin32APIs.IsMinDiskAvalaible())
        {
          cGlobalSettings.oLogger.WriteLogVerbose("MonitorLogScanner: AddDataToWatchList - Client Disk space is covered beyond configured limit.", false);
          return cEnums.eErrorCodes.NO_CLIENT_DISK_SPACE;
        }

        objSerializer = new cSerializer();

        // A missing watch file means starting from an empty list, but a file that exists and
        // cannot be read stops the update with FAILED.
        if (File.Exists(sFile) && !objSerializer.DeserializeFromXML<RBMonitor.WatchItem>(ref lstDataExistingAll, sFile)) return cEnums.eErrorCodes.FAILED;

        // Saved entries without the MONITOR_SMART_FILES flag are dropped. The next step strips the
        // include options from the rest, so user folders and files from earlier calls are kept
        // only if this call supplies them again.
        lstDataExistingAll.RemoveAll(x => !EnumUtils.IsFlagSet<RBMonitor.MONITOR_OPTIONS>((RBMonitor.MONITOR_OPTIONS)x.MonitorOption, RBMonitor.MONITOR_OPTIONS.MONITOR_SMART_FILES));
        lstDataExistingAll.ForEach(x =>
        {
          if (EnumUtils.IsFlagSet<RBMonitor.MONITOR_OPTIONS>((RBMonitor.MONITOR_OPTIONS)x.MonitorOption, RBMonitor.MONITOR_OPTIONS.MONITOR_INCLUDE_FOLDERS) ||
              (EnumUtils.IsFlagSet<RBMonitor.MONITOR_OPTIONS>((RBMonitor.MONITOR_OPTIONS)x.MonitorOption, RBMonitor.MONITOR_OPTIONS.MONITOR_INCLUDE_FILES) &&
                EnumUtils.IsFlagSet<RBMonitor.MONITOR_OPTIONS>((RBMonitor.MONITOR_OPTIONS)x.MonitorOption, RBMonitor.MONITOR_OPTIONS.MONITOR_SMART_FILES)))
          {
            x.MonitorOption = (short)RBMonitor.MONITOR_OPTIONS.MONITOR_SMART_FILES;
          }
          return;
        });

        // Options of saved smart entries are OR-ed onto new entries at the same path, so a path
        // both new and saved keeps both sets of bits.
        mergeAndAppendLists(lstToBeInsertedMainList, lstDataExistingAll);


        lstDataTobeInserted = lstToBeInsertedMainList.Union(lstDataExistingAll).ToList();
        // Drops very short paths: "c:\" (3 characters) is removed, while "c:\a" (4 characters) is
        // kept.
        lstDataTobeInserted.RemoveAll(x => x.FolderPath.Length < 4);
        lstDataTobeInserted = lstDataTobeInserted.OrderBy(x => x.FolderPath).ToList();
        lstDataTobeInserted = lstDataTobeInserted.Distinct(x => x.FolderPath).ToList();


        lstToBeInsertedNew = new List<RBMonitor.WatchItem>();
        lstDataTobeInserted.ForEach(x =>
        {
          List<RBMonitor.WatchItem> lstCommonFolder = lstDataTobeInserted
                        .Where(y => FileFunctions.AddBackSlash(y.FolderPath) != FileFunctions.AddBackSlash(x.FolderPath))
                        .Where((y) => FileFunctions.AddBackSlash(x.FolderPath).ToLower().Contains(FileFunctions.AddBackSlash(y.FolderPath).ToLower()))
                        .ToList();

          if (lstCommonFolder == null || lstCommonFolder.Count <= 0 || lstCommonFolder.Count(folder => (int)folder.IncludeSubdirectories == (int)cEnums.enCheckUncheck.Checked) == 0) { lstToBeInsertedNew.Add(x); return; }
        });
                
        // An empty result leaves the saved file unchanged, but the monitor is still signalled and
        // SUCCESS returned.
        if (lstToBeInsertedNew != null && lstToBeInsertedNew.Count > 0)
          if(!objSerializer.SerializeToXML(lstToBeInsertedNew, sFile)) return cEnums.eErrorCodes.FAILED;

        cGlobalSettings.Event_wakeForMonitorMoreItems.Set();
        oRetErrorCode = cEnums.eErrorCodes.SUCCESS;
      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: AddDataToWatchList ", ecp);
      }
      finally
      {
        objSerializer = null;
        if (lstDataExistingAll != null) { lstDataExistingAll.Clear(); lstDataExistingAll = null; }
        if (lstToBeInsertedMainList != null) { lstToBeInsertedMainList.Clear(); lstToBeInsertedMainList = null; }
        if (lstDataTobeInserted != null) { lstDataTobeInserted.Clear(); lstDataTobeInserted = null; }
        if (lstUserDirectoriesToBeWatched != null) { lstUserDirectoriesToBeWatched.Clear(); lstUserDirectoriesToBeWatched = null; }
        if (lstUserFilesToBeWatched != null) { lstUserFilesToBeWatched.Clear(); lstUserFilesToBeWatched = null; }
        if (lstSystemDirectoriesToBeWatched != null) { lstSystemDirectoriesToBeWatched.Clear(); lstSystemDirectoriesToBeWatched = null; }
        if (lstToBeInsertedNew != null) { lstToBeInsertedNew.Clear(); lstToBeInsertedNew = null; }

      }

      return oRetErrorCode;
    }

    private void DoProc_ScanLogsAfterDefiniteIntervalSleep()
    {
      try
      {
        // The timer thread holds this write lock for its whole life, so a second timer thread
        // would wait here until the first one exits.
        cGlobalSettings.LockScanLogsAfterDefiniteIntervalSleep.EnterWriteLock();

        while (cGlobalSettings.b_ContinueProcessingNow)
        {
          // Sleeps in steps of nTimerForGetWatchQueueData, checking for shutdown after each step.
          // With an interval of 60000 and a step of 1000, the counter runs 0..60000, giving 61
          // sleeps of about 61 s. After an event, the nTimerForGetMonitorQueueDataOnEventRecieved
          // interval is used instead.
          for (int nCurrentTime = 0; nCurrentTime <= (_bEventFired ? cGlobalSettings.nTimerForGetMonitorQueueDataOnEventRecieved : cGlobalSettings.nTimerForGetMonitorQueueData); nCurrentTime += cGlobalSettings.nTimerForGetWatchQueueData)
          {
            if (!cGlobalSettings.b_ContinueProcessingNow) break;

            Thread.Sleep(cGlobalSettings.nTimerForGetWatchQueueData);
          }

          if (!cGlobalSettings.b_ContinueProcessingNow) break;

          // The counter is cleared together with _bEventFired once the backup is requested, so the
          // following wait uses the regular interval again.
          _nTimerForGetMQDataExclDelta += cGlobalSettings.nTimerForGetMonitorQueueData;
          if (_nTimerForGetMQDataExclDelta >= cGlobalSettings.nTimerForGetMonitorQueueData)
          {
            _nTimerForGetMQDataExclDelta = 0;
            _bEventFired = false;
            cGlobalSettings.oBackupClientManager.StartBackup(null, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR, true);
          }
        }
      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: DoProc_ScanLogsAfterDefiniteIntervalSleep", ecp);
      }
      finally
      {
        cGlobalSettings.LockScanLogsAfterDefiniteIntervalSleep.SafeExitWriteLock();
      }
    }

    private void DoProc_ScanLogsWhenEventFired()
    {
      try
      {
        // Held for the thread's lifetime, like the timer thread's lock.
        cGlobalSettings.LockScanLogsWhenEventFired.EnterWriteLock();
        _sw = new Stopwatch();

        _sw = Stopwatch.StartNew();
        while (cGlobalSettings.b_ContinueProcessingNow)
        {
          cGlobalSettings.oLogger.WriteLogVerbose("MonitorLogScanner: DoProc_ScanLogsWhenEventFired - going to sleep till next event fires.", false);
          // Blocks until new monitor items are signalled; ScanAndBackupMonitorLogs resets this
          // event when it finishes.
          cGlobalSettings.Event_wakeForBackupClientMoreItems.WaitInfinite();
          if (!cGlobalSettings.b_ContinueProcessingNow) break;
          cGlobalSettings.oLogger.WriteLogVerbose("MonitorLogScanner: DoProc_ScanLogsWhenEventFired - event fires.", false);

          _bEventFired = true;

          // Throttles backups: an event within nTimerForInsertIntoXML ms of the last start is
          // skipped. With 30000, an event 10 s after start is ignored and one at 35 s starts a
          // backup and restarts the stopwatch. Skipped changes wait for a later event or for the
          // timer loop.
          if (_sw.Elapsed.TotalMilliseconds <= cGlobalSettings.nTimerForInsertIntoXML) continue;

          cGlobalSettings.oBackupClientManager.StartBackup(null, cClientEnum.SCAN_BACKUP_TYPE.SCAN_BACKUP_INITIATED_BY_MONITOR, true);
          _sw = Stopwatch.StartNew();
        }
      }
      catch (Exception ecp)
      {
        cGlobalSettings.oLogger.WriteLogException("MonitorLogScanner: DoProc_ScanLogsWhenEventFired", ecp);
      }
      finally
      {
        _sw = null;
        cGlobalSettings.LockScanLogsWhenEventFired.SafeExitWriteLock();
      }
    }
  }
}
