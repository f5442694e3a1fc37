using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PhotoOrganizer;

namespace PhotoOrganizerCore
{
    /// <summary>
    /// The backup and restore engine's part of the one process-wide settings holder: cloud keys,
    /// server and transfer settings, per-user paths, the version independent registry store, and
    /// the locks, events and timers the backup, restore and monitor threads share. The engine
    /// reaches it as QuareRel.Engine.Settings.cGlobalSettings, the rest of the program as
    /// PhotoOrganizerCore.cGlobalSettings; both names lead to these same members.
    /// </summary>
    public partial class cGlobalSettings
    {
        #region Cloud storage keys
        public static string sAccessKey = string.Empty;
        public static string sSecretKey = string.Empty;
        public static string sSessionToken = string.Empty;
        public static DateTime? AWSCredentialsExpirationDate = null;
        public static string sBucketName = string.Empty;
        public static string sRBTasksBucketName = string.Empty;

        public static string sGoogleStorageAccessKey = string.Empty;
        public static string sGoogleStorageSecretKey = string.Empty;
        public static string sGoogleStorageSessionToken = string.Empty;
        public static string sGoogleStorageBucketName = string.Empty;
        public static string sGoogleStorageServiceURL = string.Empty;

        public static int G_STORAGE_ID = 0;
        public static int G_BUCKET_ID = 0;

        public const string AWS_FILE_HASH_METADATA_NAME = "x-amz-meta-filehash";
        public const string AWS_ACTUAL_PART_SIZE_METADATA_NAME = "x-amz-meta-actualpartsize";
        public const string S3_OBJECT_CREATION_TIMESTAMP = "x-amz-meta-creation-timestamp";
        #endregion

        #region Server and transfer settings
        /// <summary>
        /// The server settings (AWSRetryUrl, WebserverRetryUrl) replace these hosts once the user's
        /// settings are read.
        /// </summary>
        public static string HostToVerifyAWSRunningStatus = "https://s3.amazonaws.com";
        public static string HostToVerifyWEBSERVERRunningStatus = string.Empty;
        public static string HostToVerifySSLCertificate = string.Empty;

        /// <summary>
        /// Waits are in milliseconds. After FAILED_SERVER_CALL_TO_USE_EXTENDED_PERIOD failed server
        /// calls the longer wait is used.
        /// </summary>
        public static int WAIT_PERIOD_TO_RETRY_AWS_CALL = 30 * 1000;
        public static int WAIT_PERIOD_TO_RETRY_SERVER_CALL = 30 * 1000;
        public static int WAIT_PERIOD_EXTENDED_TO_RETRY_SERVER_CALL = 5 * 60 * 1000;
        public static int FAILED_SERVER_CALL_TO_USE_EXTENDED_PERIOD = 5;

        public static int BufferSizePUT = 64 * 1024;
        public static int BufferSizeGET = 64 * 1024;
        /// <summary>
        /// 5 MB, the smallest part S3 takes in a multipart upload.
        /// </summary>
        public static long CHUNK_SIZE = 5 * 1024 * 1024;
        public static TimeSpan HttpWebRequestTimeoutPUT = TimeSpan.FromMinutes(5);
        public static TimeSpan HttpWebRequestTimeoutGET = TimeSpan.FromMinutes(5);
        public static TimeSpan HttpWebRequestReadWriteTimeoutPUT = TimeSpan.FromMinutes(5);
        public static TimeSpan HttpWebRequestReadWriteTimeoutGET = TimeSpan.FromMinutes(5);
        public static int ServicePointManagerConnectionLimitPUT = 10;
        public static int ServicePointManagerConnectionLimitGET = 10;
        public static int ServicePointManagerMaxServicePointIdleTimePUT = 60 * 1000;
        public static int ServicePointManagerMaxServicePointIdleTimeGET = 60 * 1000;
        public static int LowBandwith_DelayInterval = 1000;
        /// <summary>
        /// Milliseconds without a progress event before a transfer is torn down, and the further
        /// wait before the service is restarted.
        /// </summary>
        public static int MaxIdleTimeForNoProgressEvent = 5 * 60 * 1000;
        public static int MaxIdleTimeForRestartService = 10 * 60 * 1000;
        public static bool bVerifyMd5 = true;

        /// <summary>
        /// -1 keeps every delta of a file.
        /// </summary>
        public static int MAX_DELTA_COUNT = -1;
        /// <summary>
        /// Files up to this size (10 MB) are sent as deltas of their last copy.
        /// </summary>
        public static long nFileSizeLimitForDelta = 10 * 1024 * 1024;
        public static long nUploadFileSizeLimitForTrial = 0;
        public static int MAX_PATH = 260;
        public static int MAX_PATH_LENGTH_SUPPORTED_FOR_BACKUP = 259;

        public static int nEmailStatusID = 0;
        public static bool nEmailVerified = false;
        public const int EMAIL_STATUS_BOUNCED = 2;
        /// <summary>
        /// A login older than this many days is checked with the server again.
        /// </summary>
        public static int nRetryUserLoginDays = 7;

        public static string File_Sig = string.Empty;
        #endregion

        #region Update check
        /// <summary>
        /// Minutes an update INI that was read stays good, rounds and wait (ms) between rounds of
        /// reading it, and the rounds and tries of a download.
        /// </summary>
        public static int nUpdateIniCacheMinutes = 60;
        public static int nUpdateIniReadRounds = 3;
        public static int nUpdateRetryWaitMs = 5 * 1000;
        public static int nUpdateDownloadRounds = 3;
        public static int nUpdateDownloadTries = 3;
        #endregion

        #region Monitor and scan
        public static volatile bool b_ContinueProcessingNow = true;
        public static volatile bool bIsBackupSizeInfoAbort = false;
        public static bool bRefreshBackupFilesCount = false;
        public static bool DesktopTypeAllowed = true;
        public static string sCurrentDesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        public static string AppLetter = Path.GetPathRoot(Application.StartupPath);

        /// <summary>
        /// Timers of the monitor, in milliseconds: the normal and the after-event wait between
        /// backups, the sleep step of that wait, and the quiet time after a backup start.
        /// </summary>
        public static int nTimerForGetMonitorQueueData = 5 * 60 * 1000;
        public static int nTimerForGetMonitorQueueDataOnEventRecieved = 60 * 1000;
        public static int nTimerForGetWatchQueueData = 1000;
        public static int nTimerForInsertIntoXML = 60 * 1000;
        public static int nMinChangesToProceedForScan = 0;

        public const string strfileoriginallocation = "FileOriginalLocation";
        public const string strfilecurrentlocation = "FileCurrentLocation";
        #endregion

        #region Names
        public const string BACKUP_STARTUP_SCHEDULE_NAME = "PhotoOrganizerBackupStartup";
        public static string sBackupServiceName = "PhotoOrganizerBackupService.exe";
        public static string sMonitorServiceName = "PhotoOrganizerMonitorService.exe";
        public static string sAppDirectory = Application.StartupPath;
        public static string sSection = "Login";
        public static string sLoginKey = "CurrentLoginUserId";
        public static string RestoreReportLogFileName = "RestoreReport.txt";
        public static string LastUploadUserPOUploadTime = "LastUploadUserPOUploadTime";
        public static string LastUploadUserSmartUploadTime = "LastUploadUserSmartUploadTime";
        public static string sTempPath = string.Empty;

        public static string G_APP_NAME
        {
            get { return Application.ExecutablePath; }
        }

        public static string sLoginINIFilePath
        {
            get { return Path.Combine(G_APP_USER_DATA, "Login.ini"); }
        }

        public static class cStringConstant
        {
            public static string MyComputerNodeText = "My Computer";
        }

        public static class cPlatform
        {
            public const string TEXT_WHERE_CLAUSE = " WHERE ";
            // Restore log: the list of files a restore is given, the blank RestoreLog row set, and the summary row's final counts
            // (added to at the end of each folder's file list, as a restore runs one list a folder).
            public const string TEXT_NEW_LINE_RESTORE_FILES = "Files to restore:";
            public const string TEXT_FILE_IN_DOWNLOAD_LIST = "{0} file(s) in {1}";
            public const string TEXT_SQL_RESTORE_LOG_BLANK = "SELECT * FROM {0} WHERE 1 = 0";
            public const string TEXT_SQL_RESTORE_LOG_FINAL = "UPDATE {0} SET {1} = '{2}', SuccessFiles = SuccessFiles + {5}, Failed = Failed + {7}, Unprocessed = Unprocessed + {8}, TotalFiles = TotalFiles + {9}";
        }

        public static string GetSchedulerName()
        {
            return BACKUP_STARTUP_SCHEDULE_NAME;
        }
        #endregion

        #region Locks, events and timers
        public static readonly ReaderWriterLockSlim LockCheckInternet = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockMftScan = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockMonitorScan = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockScanLogsAfterDefiniteIntervalSleep = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockScanLogsWhenEventFired = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockUploadUserPOInfoToAWS = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockUploadUserSmartInfoToAWS = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockoBackup_Progress = new ReaderWriterLockSlim();
        public static readonly ReaderWriterLockSlim LockoManagerUploadAmazonS3_Progress = new ReaderWriterLockSlim();

        /// <summary>
        /// The monitor sets the first when it has queued changes for the backup client; the
        /// second wakes the monitor for more.
        /// </summary>
        public static NamedEvent Event_wakeForBackupClientMoreItems = new NamedEvent("Global/PhotoOrganizer_wakeForBackupClientMoreItems", true);
        public static NamedEvent Event_wakeForMonitorMoreItems = new NamedEvent("Global/PhotoOrganizer_wakeForMonitorMoreItems", true);

        private static DateTime dtAmazonStart = DateTime.MinValue;
        private static DateTime dtAmazonFinish = DateTime.MinValue;

        /// <summary>
        /// Marks the start and the end of the current cloud transfer.
        /// </summary>
        public static void StartAmazon(DateTime dtNow)
        {
            dtAmazonStart = dtNow;
        }

        public static void FinishAmazon(DateTime dtNow)
        {
            dtAmazonFinish = dtNow;
            oLogger?.WriteLogVerbose(string.Format("Cloud transfer took {0}", dtAmazonFinish - dtAmazonStart), false);
        }

        public static bool IsCancellationRequested(bool bLog)
        {
            bool bCancelled = IsCancellationRequested();
            if (bCancelled && bLog)
                oLogger?.WriteLogVerbose("Cancellation requested", false);
            return bCancelled;
        }
        #endregion


        #region Engine loggers
        private static MyLogger.cLogger _oLoggerRBServerRequest = null;
        private static MyLogger.cLogger _oLoggerRBFileStatusLog = null;
        public static MyLogger.cLogger oRestoreReportLogger = null;

        public static MyLogger.cLogger oLoggerRBServerRequest
        {
            get
            {
                if (_oLoggerRBServerRequest == null)
                    _oLoggerRBServerRequest = new MyLogger.cLogger(LogPath, string.Format("{0}_RBServerRequest.txt", GetEntryName()), GetEntryName());
                return _oLoggerRBServerRequest;
            }
        }

        public static MyLogger.cLogger oLoggerRBFileStatusLog
        {
            get
            {
                if (_oLoggerRBFileStatusLog == null)
                    _oLoggerRBFileStatusLog = new MyLogger.cLogger(LogPathRBFileLog, string.Format("{0}_RBFileStatusLogs.txt", GetEntryName()), "Backup");
                return _oLoggerRBFileStatusLog;
            }
        }

        /// <summary>
        /// The program's name for its log files; where the code is hosted without an entry
        /// assembly (a test runner's domain, unmanaged code), this library's own name.
        /// </summary>
        private static string GetEntryName()
        {
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
        }
        #endregion

        #region Version independent registry store
        /// <summary>
        /// The product key without its version and without its hive, e.g.
        /// Software\Company\Product. As in cGlobal, the Common, Root and per-user values all live
        /// under this key of HKEY_CURRENT_USER, which every user may write.
        /// </summary>
        public static string VersionIndependentCommonRegKeyNoHive
        {
            get
            {
                string strRegKey = Application.UserAppDataRegistry.Name;
                strRegKey = strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                return strRegKey.Substring(strRegKey.IndexOf(@"\") + 1);
            }
        }

        public static string VersionIndependentCommonRootRegKeyNoHive
        {
            get { return VersionIndependentCommonRegKeyNoHive; }
        }

        private static object GetRegistryValue(RegistryKey oHive, string sKeyNoHive, string name, object defaultValue)
        {
            try
            {
                using (RegistryKey rk = oHive.OpenSubKey(sKeyNoHive))
                {
                    // A missing key or value gives the caller's default.
                    if (rk == null)
                        return defaultValue;
                    return rk.GetValue(name, defaultValue);
                }
            }
            catch (Exception ex)
            {
                oLogger?.WriteLog(string.Format("cGlobalSettings.GetRegistryValue({0}): {1}", name, ex.Message), false);
            }
            return defaultValue;
        }

        private static void SetRegistryValue(RegistryKey oHive, string sKeyNoHive, string name, object value, RegistryValueKind kind)
        {
            try
            {
                using (RegistryKey rk = oHive.CreateSubKey(sKeyNoHive))
                {
                    rk.SetValue(name, value, kind);
                }
            }
            catch (Exception ex)
            {
                oLogger?.WriteLog(string.Format("cGlobalSettings.SetRegistryValue({0}): {1}", name, ex.Message), false);
            }
        }

        public static object GetCommonAppDataRegistryValue(string name, object defaultValue)
        {
            return GetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRegKeyNoHive, name, defaultValue);
        }

        public static object GetCommonAppDataRegistryValue(string name)
        {
            return GetCommonAppDataRegistryValue(name, null);
        }

        public static void SetCommonAppDataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            SetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRegKeyNoHive, name, value, kind);
        }

        public static object GetCommonAppDataRootRegistryValue(string name, object defaultValue)
        {
            return GetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRootRegKeyNoHive, name, defaultValue);
        }

        public static void SetCommonAppDataRootRegistryValue(string name, object value, RegistryValueKind kind)
        {
            SetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRootRegKeyNoHive, name, value, kind);
        }

        public static object GetUserAppDataRegistryValue(string name, object defaultValue)
        {
            return GetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRegKeyNoHive, name, defaultValue);
        }

        public static void SetUserAppDataRegistryValue(string name, object value, RegistryValueKind kind)
        {
            SetRegistryValue(Registry.CurrentUser, VersionIndependentCommonRegKeyNoHive, name, value, kind);
        }
        #endregion

        #region User paths
        private static string sUserDBPath = null;

        /// <summary>
        /// The per-machine folder under the user's app-data folder; it is made when missing.
        /// </summary>
        private static string GetUserMachineFolder(params string[] sSubFolders)
        {
            string sPath = Path.Combine(G_APP_USER_DATA, nUserMachineId.ToString());
            foreach (string sSub in sSubFolders)
                sPath = Path.Combine(sPath, sSub);
            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
            return sPath;
        }

        public static void SetUserDBPath()
        {
            sUserDBPath = GetUserMachineFolder("Database");
        }

        public static void SetUserTempPath()
        {
            sTempPath = GetUserMachineFolder("Temp");
        }

        private static string GetUserDBFolder()
        {
            if (string.IsNullOrEmpty(sUserDBPath))
                SetUserDBPath();
            return sUserDBPath;
        }

        public static string GetUserSettingDBPath() { return Path.Combine(GetUserDBFolder(), "Settings.db"); }
        public static string GetUserBackupLogDbStoredPath() { return Path.Combine(GetUserDBFolder(), "BackupLog.db"); }
        public static string GetUserRestoreLogDbStoredPath() { return Path.Combine(GetUserDBFolder(), "RestoreLog.db"); }
        public static string GetUserSignatureDbStoredPath() { return Path.Combine(GetUserDBFolder(), "Signatures.db"); }
        public static string GetUserMPUDbStoredPath() { return Path.Combine(GetUserDBFolder(), "MPU.db"); }
        public static string GetUserBackupDataPath() { return Path.Combine(GetUserDBFolder(), "BackupData.xml"); }
        /// <summary>The queue file is the user's, not a machine's: the organizer, signed in or not, and the backup engine share it.</summary>
        public static string GetUserBackupQueueDataPath() { return Path.Combine(G_APP_USER_DATA, "BackupQueueData.xml"); }
        public static string GetUserWatchDataPath() { return Path.Combine(GetUserDBFolder(), "WatchData.xml"); }
        public static string GetServerHashCollection() { return Path.Combine(GetUserDBFolder(), "ServerHashCollection.xml"); }
        public static string GetUserSmartBackupRulesPath() { return Path.Combine(GetUserDBFolder(), "SmartBackupRules.xml"); }
        public static string GetDefaultSmartBackupRulesPath() { return Path.Combine(G_APP_USER_DATA, "DefaultSmartBackupRules.xml"); }
        public static string GetMonitorXMLFolderPath() { return GetUserMachineFolder("Monitor"); }
        public static string GetUserRestoreReportLogPath() { return GetUserMachineFolder("RestoreReport"); }

        public static string GetUserMftScanFilesDataPath(string drive)
        {
            return Path.Combine(GetUserMachineFolder("MftScan"), GetDriveFileName(drive) + ".xml");
        }

        public static string GetScanSerializedXmlDir() { return GetUserMachineFolder("ScanData"); }
        public static string GetTempScanSerializedXmlDir() { return GetUserMachineFolder("Temp", "ScanData"); }

        public static string GetScanSerializedXmlFolderPath(string sSmartOption)
        {
            return GetUserMachineFolder("ScanData", sSmartOption);
        }

        /// <summary>
        /// One file a drive and category: d: and Pictures give ScanData\Pictures\d.xml.
        /// </summary>
        public static string GetScanSerializedXmlPath(string sDrive, string sSmartOption)
        {
            return Path.Combine(GetScanSerializedXmlFolderPath(sSmartOption), GetDriveFileName(sDrive) + ".xml");
        }

        public static bool IsSmartDataSerializedFileValid(string sFileName, string sSmartOption)
        {
            return !string.IsNullOrEmpty(sFileName)
                && sFileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
                && File.Exists(Path.Combine(GetScanSerializedXmlFolderPath(sSmartOption), sFileName));
        }

        private static string GetDriveFileName(string sDrive)
        {
            string sName = (sDrive ?? string.Empty).Replace(":", "").Trim('\\', '/');
            return string.IsNullOrEmpty(sName) ? "root" : sName.Replace('\\', '_').Replace('/', '_');
        }

        public static string GetTempPath()
        {
            if (string.IsNullOrEmpty(sTempPath))
                SetUserTempPath();
            VerifyTempDirExists();
            return sTempPath;
        }

        /// <summary>
        /// The temp folder on the given drive, so a restored file is moved, not copied, onto it.
        /// </summary>
        public static string GetTempPath(string sDriveRoot, bool bCreate)
        {
            // Off Windows the root ("/") is no drive a user may write to: the user's temp folder is used.
            if (string.IsNullOrEmpty(sDriveRoot) || sDriveRoot == Path.DirectorySeparatorChar.ToString())
                return GetTempPath();
            string sPath = Path.Combine(sDriveRoot, "PhotoOrganizerTemp");
            if (bCreate && !Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
            return sPath;
        }

        public static void VerifyTempDirExists()
        {
            if (string.IsNullOrEmpty(sTempPath))
                SetUserTempPath();
            if (!Directory.Exists(sTempPath))
                Directory.CreateDirectory(sTempPath);
        }

        public static void ClearAndRecreateTempDir()
        {
            try
            {
                if (!string.IsNullOrEmpty(sTempPath) && Directory.Exists(sTempPath))
                    Directory.Delete(sTempPath, true);
            }
            catch (Exception ex)
            {
                oLogger?.WriteLogException("ClearAndRecreateTempDir : ", ex, false);
            }
            VerifyTempDirExists();
        }
        #endregion

        #region Update paths
        public static string GetUpdateUrl()
        {
            return Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl"]);
        }

        public static string GetUpdatePath()
        {
            string sPath = Path.Combine(G_APP_PROGRAM_DATA, "Update");
            if (!Directory.Exists(sPath))
                Directory.CreateDirectory(sPath);
            return sPath;
        }

        /// <summary>
        /// The update servers come from app.config: UpdateServerUrlCount, then UpdateServerUrl1
        /// (primary) to UpdateServerUrlN (alternates).
        /// </summary>
        public static List<string> GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType oCheckForUpdateType)
        {
            List<string> oList = new List<string>();
            try
            {
                switch (oCheckForUpdateType)
                {
                    case cClientEnum.eCheckForUpdateType.Check_All_Servers:
                        int nUrlCount = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrlCount"]);
                        for (int nCounter = 1; nCounter <= nUrlCount; nCounter++)
                            oList.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl" + nCounter]));
                        break;
                    case cClientEnum.eCheckForUpdateType.Check_Primary_Server:
                        oList.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl1"]));
                        break;
                    case cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1:
                        oList.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl2"]));
                        break;
                    case cClientEnum.eCheckForUpdateType.Check_Alternate_Server_2:
                        oList.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl3"]));
                        break;
                }
            }
            catch (Exception ex)
            {
                oLogger?.WriteLogException("cGlobalSettings.GetUpdateUrlCollection()", ex, false);
            }
            return oList;
        }

        public static cClientEnum.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            int nIndex = GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType.Check_All_Servers).FindIndex(x => string.Equals(x, sUrl, StringComparison.OrdinalIgnoreCase));
            switch (nIndex)
            {
                case 1: return cClientEnum.eCheckForUpdateType.Check_Alternate_Server_1;
                case 2: return cClientEnum.eCheckForUpdateType.Check_Alternate_Server_2;
                default: return cClientEnum.eCheckForUpdateType.Check_Primary_Server;
            }
        }
        #endregion

        #region Helpers of the backup engine
        /// <summary>
        /// "d:\photos" gives "d:".
        /// </summary>
        public static string GetDriveLetterWithoutSlash(string sPath)
        {
            string sRoot = Path.GetPathRoot(sPath ?? string.Empty) ?? string.Empty;
            return sRoot.TrimEnd('\\', '/');
        }

        public static string GetSystemDriveLetterWithOutSlash()
        {
            return GetDriveLetterWithoutSlash(Environment.GetFolderPath(Environment.SpecialFolder.System));
        }

        /// <summary>
        /// One case-insensitive pattern matching any of the folders or their contents, or null when
        /// the list is empty.
        /// </summary>
        public static Regex CreateRegexfromList(List<string> lsPaths)
        {
            if (lsPaths == null || lsPaths.Count == 0)
                return null;
            string sPattern = string.Join("|", lsPaths.Where(x => !string.IsNullOrEmpty(x)).Select(x => "^" + Regex.Escape(x.TrimEnd('\\', '/')) + @"([\\/]|$)"));
            return string.IsNullOrEmpty(sPattern) ? null : new Regex(sPattern, RegexOptions.IgnoreCase);
        }

        public static bool IsNullOrEmpty(object oObject)
        {
            return oObject == null || (oObject is string && ((string)oObject).Length == 0);
        }

        /// <summary>
        /// Files in the chosen folders that no category (documents, pictures …) takes form the
        /// "other" category, which is backed up only when enabled.
        /// </summary>
        public static bool bOtherCategoryEnabled = false;

        public static bool IsOtherCategoryEnabled()
        {
            return bOtherCategoryEnabled;
        }

        /// <summary>
        /// The MD5 of an empty file; such a file is made, not downloaded.
        /// </summary>
        public static bool ZeroByteHash(string sHash)
        {
            return string.Equals(sHash, "d41d8cd98f00b204e9800998ecf8427e", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parts of a multipart upload already sent, times the part size: 3 ETags of 5 MB give 15 MB.
        /// </summary>
        public static long GetUploadedFileSizeFromEtags(string sUploadedEtagIds, long nPartSize)
        {
            if (string.IsNullOrEmpty(sUploadedEtagIds))
                return 0;
            return sUploadedEtagIds.Split(';').Count(x => !string.IsNullOrEmpty(x)) * nPartSize;
        }

        public static bool IsEmailBounced(int nStatusID)
        {
            return nStatusID == EMAIL_STATUS_BOUNCED;
        }

        public static bool IsUserValid()
        {
            return nUserId > 0 && nUserMachineId > 0;
        }

        public static void SendEventFileAvailableOnAWS(string sFileHash, string sFileId)
        {
            oLogger?.WriteLogVerbose(string.Format("File available on cloud: {0} {1}", sFileHash, sFileId), false);
        }

        public static void SendEventRenewAWSCredential()
        {
            oLogger?.WriteLogVerbose("Cloud credential renewed", false);
        }
        #endregion

        #region Dates
        /// <summary>
        /// Dates go between the engine, the server and the logs as text in one culture-free form.
        /// </summary>
        public const string GLOBAL_DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public static string GetUTCDateString(string sFormat)
        {
            return DateTime.UtcNow.ToString(string.IsNullOrEmpty(sFormat) ? GLOBAL_DATE_FORMAT : sFormat, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a date in the global form (or the current culture's); bToUniversal gives it as UTC,
        /// bToLocal as local time, neither leaves it as written.
        /// </summary>
        public static DateTime GetDateTimeInGlobalFormat(string sDateTime, bool bToUniversal = false, bool bToLocal = false)
        {
            DateTime dtValue;
            if (!DateTime.TryParseExact(sDateTime, GLOBAL_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue)
                && !DateTime.TryParse(sDateTime, out dtValue))
            {
                return DateTime.MinValue;
            }
            if (bToUniversal)
                return DateTime.SpecifyKind(dtValue, DateTimeKind.Local).ToUniversalTime();
            if (bToLocal)
                return DateTime.SpecifyKind(dtValue, DateTimeKind.Utc).ToLocalTime();
            return dtValue;
        }

        /// <summary>
        /// Rewrites the date under sKey, as the server sent it, in the global form.
        /// </summary>
        public static void SetDateInCollection(ref Dictionary<string, object> oCollection, string sKey)
        {
            if (oCollection == null || !oCollection.ContainsKey(sKey) || oCollection[sKey] == null)
                return;
            DateTime dtValue;
            if (oCollection[sKey] is DateTime)
                dtValue = (DateTime)oCollection[sKey];
            else if (!DateTime.TryParse(Convert.ToString(oCollection[sKey]), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtValue))
                return;
            oCollection[sKey] = dtValue.ToString(GLOBAL_DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        #region Default collection
        /// <summary>
        /// The file types a new collection takes in.
        /// </summary>
        public class cDefaultCollection
        {
            public string FileFormats = "*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff";
        }

        public static cDefaultCollection GetDefaultCollection()
        {
            return new cDefaultCollection();
        }
        #endregion
    }
}

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// The backup engine's name for the one settings holder, PhotoOrganizerCore.cGlobalSettings:
    /// it adds nothing, so both names reach the same members and the same state.
    /// </summary>
    public class cGlobalSettings : PhotoOrganizerCore.cGlobalSettings
    {
    }
}
