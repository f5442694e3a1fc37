/*
 * Holds the application's shared state as static fields and offers helpers to build file paths,
 * set up logging, read assembly details, close the SQLite loggers and switch the Windows error
 * dialog on and off. Most paths join the user data folder with nUserMachineId, so that id must be
 * set before InitAll or InitPath runs, and InitPath must run before the loggers if the logs should
 * follow a new data folder. Scan, backup and restore threads talk through volatile flags,
 * ManualResetEvents and a shared CancellationTokenSource. The logger created by InitLogger is used
 * by the catch blocks of the helpers, so it should exist before they are called.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using PhotoOrganizer;
using PhotoOrganizer.ClassDictionary;
using static PhotoOrganizer.csExcludedFolders;
using PhotoOrganizer.Sqlite;
using QuareRel;
using static PhotoOrganizer.cClientEnum;
using static PhotoOrganizer.cEnums;
using static QuareRel.ExtensionMethods;

namespace PhotoOrganizerCore
{
    public partial class cGlobalSettings
    {
        /// <summary>
        /// Stays -1 until a user signs in, and is put into nearly every per-user path below as its
        /// own folder segment, so paths built before and after sign-in point to different folders.
        /// </summary>
        public static int nUserMachineId = -1;
        public static int nUserId = -1;
        public static bool isRBEnabled = false;

        //AUTORUN CMD ARGUMENTS
        public static string xmlFilePath = "";
        public static string xmlExludedFoldersPath = "";
        public static string xmlProtectedFoldersPath = "";
        public static string xmlOptionsTreePath = "";
        public static string thumbPath = "";
        /// <summary>
        /// Words recognised as command-line arguments when the program is started by the installer,
        /// at sign-in or by a scheduled task.
        /// </summary>
        public const string ASP_CMD_PARAMS_INSTALL = "install";
        public const string ASP_CMD_PARAMS_FIRSTSCAN = "firstinstall";
        public const string ASP_CMD_PARAMS_LAUNCH = "autolaunch";
        public const string ASP_CMD_PARAMS_AUTOSCAN = "autoscan";
        public const string ASP_CMD_PARAMS_SCAN_COMPLETE = "sco";
        public const string ASP_CMD_PARAMS_SCAN_CUSTOM = "scu";
        public const string ASP_CMD_PARAMS_SCAN_24HOURS = "sc24hours";
        public const string ASP_CMD_PARAMS_ASO_SCAN_QUICK = "schedule";
        public const string ASP_CMD_PARAMS_ASO_SCAN_FIX = "autofix";
        public const string ASP_CMD_PARAMS_OPEN_REGISTER = "openregister";
        public const string ASP_CMD_PARAMS_SILENT_SCAN = "silentscan";

        //AutoUpdate Launch
        public static int UPDATE_TIMER_INTERVAL = 10000;

        /// <summary>
        /// Lists the folders chosen for scanning; it starts empty and is filled elsewhere.
        /// </summary>
        public static List<cScanPaths> listScanPath = new List<cScanPaths>();
        public static ExcludeFolderList listExcludedFolder = null;
        public static List<string> listLastImportPaths = new List<string>();
        public static int CurrentImportNumber = 0;

        #region Function: Media Tree View Node Text Formating
        public static List<cOptionsTree> listOptionsTree = new List<cOptionsTree>();
        public static string DateNodeYearFormat = "yyyy";
        public static string DateNodeMonthFormat = "MMMM";
        public static string DateNodeDayFormat = "dd";
        public static readonly string strUnknown = "UNKNOWN";
        public static readonly string strUnknownCamerModel = "Unknown";
        public static readonly string strUnknownISO = "Unknown";
        public static readonly string strUnknownCameraMaker = "Unknown";
        #endregion

        #region Variable declaration
        public static readonly string PhotoOrganizerFolderCore = "Photo Organizer Core";
        public static readonly string CompanyName = "Drarotec";

        /// <summary>
        /// Both short date patterns are read once, when the class is first used, so a culture
        /// change later on does not update them; the first follows the UI culture and the second
        /// the formatting culture, and the two can differ.
        /// </summary>
        public static string ApplicationDateFormatShort = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
        public static string SystemDateFormatShort = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public static cAlbum TempSelectedAlbum = new cAlbum();
        public const int albumNodeIdIncrement = 20;

        /// <summary>
        /// Width and height both come from the description attribute of the EXTRALARGE thumbnail
        /// item, parsed as a 16-bit integer, so the thumbnail is square and an attribute text that
        /// is not a number would make the type initializer throw.
        /// </summary>
        public static Size thumbSize = new Size(Convert.ToInt16(EnumUtils.stringValueOfDescAttr(eOpenThumbnailMenuItem.EXTRALARGE)), Convert.ToInt16(EnumUtils.stringValueOfDescAttr(eOpenThumbnailMenuItem.EXTRALARGE)));
        /// <summary>
        /// The {0} placeholder is filled with a date by GetDBPath and with "Photos" by GetPhotosDBPath.
        /// </summary>
        public static string dbName = "Photo_Organizer_{0}.sqlite";
        public static bool IsDuplicateView = false;
        /// <summary>
        /// Created unsignalled, so a thread that waits on it blocks until some other code calls
        /// Set.
        /// </summary>
        public static ManualResetEvent waitThread = new ManualResetEvent(false);
        public static cSqliteLogger sqliteLogger = null;
        // The file hash helper is here, not with the backup engine's objects, because the scan's
        // file items use it too.
        private static QuareRel.cFileHashAlgorithm _oFileHashAlgorithm = null;
        /// <summary>
        /// Created on the first get; the setter may swap in another instance or null, and after
        /// null the next get builds a fresh one.
        /// </summary>
        public static QuareRel.cFileHashAlgorithm oFileHashAlgorithm
        {
            get
            {
                if (_oFileHashAlgorithm == null)
                    _oFileHashAlgorithm = new QuareRel.cFileHashAlgorithm();
                return _oFileHashAlgorithm;
            }
            set { _oFileHashAlgorithm = value; }
        }
        public static SqliteEnums sqliteEnums = null;
        public static IgnoreRules ignoreRules = null;

        /// <summary>
        /// Set while the type is initialized, which already calls getAppDataApplicationPath and so
        /// already creates the data folder; InitPath sets it again later.
        /// </summary>
        public static string LogPath = PathEx.Combine(getAppDataApplicationPath(), "Logs");
        public static string LogFileName;
        public static MyLogger.cLogger oLogger = null;
        public static string LogFileName1;
        public static MyLogger.cLogger oLogger1 = null;

        /// <summary>
        /// The revert log has its own folder and its own logger, separate from the main logs.
        /// </summary>
        public static string LogPathRBFileLog = PathEx.Combine(getAppDataApplicationPath(), "RevertBackup");
        public static string LogFileNameRBFileLog;
        public static MyLogger.cLogger oLoggerRBFileLog = null;

        public static Dictionary<string, string> dResStrings = new Dictionary<string, string>();

        public static bool m_bSilentApp = false;
        public static bool FORCE_APP_CLOSE = false;
        public static bool ALLOW_APPLICATION_TO_CLOSE = false;
        public static List<string> CURRENT_PARAM_LIST = new List<string>();
        /// <summary>
        /// The volatile fields in this class are read and written by several threads without a
        /// lock, and volatile makes sure each read sees the newest write.
        /// </summary>
        public static volatile bool b_SCAN_STARTED = false;
        public static bool m_bIsAppBusy = false;
        public static bool m_IsMessageDisplayed = false;
        /// <summary>
        /// In milliseconds, so 3600000 is one hour; the other timer values here are milliseconds
        /// too, such as 10 * 1000 for ten seconds.
        /// </summary>
        public static int ACTIVATION_TIMER_INTERVAL = 3600000;
        public static string _G_APP_PROGRAM_DATA = null;
        public static string _G_APP_USER_DATA = null;

        public static int GlobalLockIdentifier = 0;

        public static UInt64 MIN_DISK_REQUIREMENT = 600;

        //Autostart on Login/autolaunch
        public static int AUTOLAUNCH_BOOT_SLEEP = 10 * 1000;

        //Result Toaster
        public static int RESULT_TOASTER_INTERVAL = 30 * 1000;
        public static bool PHONE_NO_ENABLED = false;
        public static volatile bool m_AskMessageForOpenURLUpdate = true;
        /// <summary>
        /// One less than the Windows MAX_PATH of 260 characters, which leaves room for the
        /// terminating null.
        /// </summary>
        public static int MAX_PATH_LENGTH_SUPPORTED_FILE_SCAN = 259;

        public static int REG_WindowsErrorReporting_DontShowUI = 1;

        #region Web Constants

        public const String DPFWebURL = "http://www.drarotec.com/photo-organizer/";
        public const string DrarotecWebURL = "http://www.drarotec.com/";
        #endregion

        public static int maxTrialDeleteLimit = 15;
        public static eOS systemOS = eOS.other;
        public static String UserSelectedDirectory = String.Empty;

        public static Boolean TrialRemovePhotos = false;

        public static string ImageFileExtensionsList = "";
        public static string FileDialogFilterList = "";

        public static bool isAddPhotoClicked = false;

        public static string currentSelectedPhoto = String.Empty;
        public static Boolean IsExactMatch = true;
        /// <summary>
        /// Evaluated when the type is initialized, so it is 80, taken from the 80x80 case of
        /// GetBitmapSizeEx.
        /// </summary>
        public static int ImageResize = GetBitmapSizeEx(eBitmapSize._80x80_pixels);
        public static float minMatchLevel = 0.85f;

        /// <summary>
        /// Current duplicate matching settings; the Default fields below keep their starting values
        /// so the settings can be put back.
        /// </summary>
        public static int matchingLevel = 3, bitMapSizeValue = 2, timeInterval = 12, gpsValue = 2;
        public static Boolean isSimilarMatchChecked = false;

        public static int DefaultMatchingLevel = 3;
        public static int DefaultBitMapSizeValue = 2;
        public static int DefaultTimeInterval = 12;
        public static int DefaultGpsValue = 2;
        public static long DefaultMinFileSize = 51200;
        public static string DefaultAutoMarkPirority = "OLDEST";
        public static Size DefaultWindowSize = new Size(1198, 850);
        public static eOpenThumbnailMenuItem thumbnailViewSelected = eOpenThumbnailMenuItem.MEDIUM;
        public static eOpenSortMenuItem SortViewSelected = eOpenSortMenuItem.Date;
        public static bool ReverseSorted = false;

        public static int SizeDiffMaxMin = 30;

        public static int TotalDuplicatePhotos = 0;
        public static int TotalDuplicatePhotosSelected = 0;
        public static int TotalDuplicateGroups = 0;
        public static int TotalDuplicateMarkPhotos = 0;
        public static long TotalDuplicateMarkPhotosSize = 0;
        public static long TotalDuplicatePhotosSize = 0;

        public static int NextAvaliableGroupNo = 1;

        public static bool abortNow = false;
        public static bool LazyLoadingAbortNow = false;
        public static bool isMarkUnMarkClicked = false;

        public static bool bShowDuplicatesInListForm = false;

        public static List<string> listDefaultExcludePaths = null;
        public static IEnumerable<string> listTempExcludedFiles;

        public static List<string> folderPaths = null;
        public static IEnumerable<string> fileFormats = null;

        /// <summary>
        /// The collections from here down are null until a scan or load fills them, so readers must
        /// check for null.
        /// </summary>
        public static Dictionary<String, int> listProtectedFolders = null;
        public static ConcurrentDictionary<string, int> MediaFilePathToFileId = null;

        public static List<int> ProtectedFolderIds = null;
        public static ConcurrentDictionary<int, cImageFileInfo> listImageToShowInResult = null;
        public static BlockingCollection<cDuplicatesGroup> arrAllFilesGrouping = null;

        public static IEnumerable<cImageFileInfo> SortItemsInfoList = null;

        public static ConcurrentDictionary<int, cOrganizedImageInfo> organizedImageInfoList = null;
        public static bool bLoadDateTakenNode = true;
        public static List<csDatesInMonth> ListDatetakenNodes = null;

        public static List<int> currentItemsList = null;
        public static List<int> previousItemsList = null;
        public static bool isImageListViewLoaded = true;

        public static bool bNotShowDeleteConfirmation = false;
        public static bool bNotShowAutoMarkConfirmation = false;
        public static bool bNotShowBackConfirmation = false;

        public static long MinFileSize = 10240;// in Bytes 10 KB

        public static bool bMoveImportImages = true;
        public static bool isFileTypesSettingLoadFirstTime = true;

        public static bool bCreateThumbnail = false;
        public static int IsSkipHiddenFile = 1;
        public static int IsSkipSystemItems = 1;

        public static string CustomFolderString1 = "";
        public static string CustomFolderString2 = "";
        public static string CustomFolderString3 = "";
        public static string CustomFileString1 = "";
        public static string CustomFileString2 = "";
        public static string CustomFileString3 = "";

        public static List<string> listOrganizedPath = new List<string>();
        public static bool abortOrganize = false;
        public static bool pauseOrganize = false;

        public static bool abortRevert = false;
        public static bool pauseRevert = false;

        public static List<string> foldersList = new List<string>();

        public static string ext = ".sqlite";
        public static string XMLext = ".xml";

        public static string xmlOrganizeSettings = "";
        public static string xmlPhotoOrganizerFile = "photoorganizerfile.xml";
        public static string xmlOrganizedFoldersFile = "";

        public static ScannerRules scannerRules = null;
        #endregion Variable declaration

        #region PC Tuneup handling
        public static volatile bool bIsAppBusyWithBackupRequestHandler = false;

        #region EVENTS
        #region Scan
        public static ManualResetEvent PCScanCompleteEvent = new ManualResetEvent(false);
        public static volatile bool bIsScanGoingOn = false;
        public static volatile bool bIsScanStop = false;
        public static volatile bool bIsScanPause = false;
        /// <summary>
        /// Created unsignalled; the scan, backup and restore pause objects are all plain
        /// ManualResetEvents that stay in whatever state they were last set to until Reset or Set
        /// is called.
        /// </summary>
        public static ManualResetEvent ScanPauseObject = new ManualResetEvent(false);
        #endregion
        #region Backup
        public static volatile bool bIsBackupGoingOn = false;
        public static volatile bool bIsBackupStop = false;
        /// <summary>
        /// Records why a backup was stopped because of power settings; NONE means it was not
        /// stopped that way.
        /// </summary>
        public static volatile QuareRel.RightBackupClient.cEnums.eErrorCodes StoppedByPowerOption = QuareRel.RightBackupClient.cEnums.eErrorCodes.NONE;
        public static volatile bool bIsBackupPause = false;
        public static ManualResetEvent BackupPauseObject = new ManualResetEvent(false);
        #endregion

        #region Restore
        public static volatile bool bIsRestoreGoingOn = false;
        public static volatile bool bIsRestoreStop = false;
        public static volatile bool bIsRestorePause = false;
        public static ManualResetEvent RestorePauseObject = new ManualResetEvent(false);
        #endregion

        /// <summary>
        /// Named events for the backup and restore states, built from eEvents values so other
        /// processes can open them by name.
        /// </summary>
        public static NamedEvent Event_backup = new NamedEvent(eEvents.PO_RBACKUP_ACTIVE);
        public static NamedEvent Event_restore = new NamedEvent(eEvents.PO_RRESTORE_ACTIVE);
        #endregion

        public static bool bRestartProcess = false;

        /// <summary>
        /// Shared by long tasks; IsCancellationRequested reads it and treats null as no
        /// cancellation.
        /// </summary>
        public static CancellationTokenSource cancellationTokenSource = null;
        /// <summary>
        /// Lets many readers in at once but gives a writer sole access, and is meant to keep backup
        /// and restore run requests apart.
        /// </summary>
        public static readonly ReaderWriterLockSlim LockBackupRestoreRunRequest = new ReaderWriterLockSlim();
        #endregion

        #region Functions

        #region Reg Feature support

        /// <summary>
        /// Registration state shared across the program; it starts as unregistered, not expired,
        /// with zero days left and online activation still needed, until licensing code sets it.
        /// </summary>
        public static class cRegDetails
        {
            public static bool IsRegistered { get; set; } = false;
            public static long DaysLeft { get; set; } = 0;
            public static bool IsExpired { get; set; } = false;
            public static string Key { get; set; }
            public static int TrialCleanItemCount { get; set; } = 0;
            public static ACTIVATION_STATUS App_Activation_Status { get; set; } = ACTIVATION_STATUS.ONLINE_ACTIVATION_NEEDED;
        }

        #endregion

        #region Font Management
        /// <summary>
        /// Compares family names while ignoring case under the current culture, and disposes the
        /// font collection when the check ends.
        /// </summary>
        private static bool IsFontInstalled(String fontToCheck)
        {
            using (InstalledFontCollection fontsCollection = new InstalledFontCollection())
            {
                return fontsCollection.Families.Any(x => x.Name.Equals(fontToCheck, StringComparison.CurrentCultureIgnoreCase));
            }
        }
        #endregion

        /// <summary>
        /// Paths first, because InitPath sets LogPath and LogPathRBFileLog, which the two logger
        /// setups then use.
        /// </summary>
        public static void InitAll()
        {
            InitPath();
            InitLogging();
            InitLoggerRBFileLog();
        }

        /// <summary>
        /// For an entry name of App this gives App_Logs.txt and App_Logs1.txt, but only the first
        /// logger is made here; oLogger1 needs a separate call to InitLogger1.
        /// </summary>
        public static void InitLogging()
        {
            LogFileName = string.Format("{0}_Logs.txt", GetEntryName());
            LogFileName1 = string.Format("{0}_Logs1.txt", GetEntryName());
            InitLogger();
        }

        #region Reset Duplicates Scanned Params
        /// <summary>
        /// Clears the results of the previous duplicate scan so the next scan's totals start from
        /// zero and its folder and format lists must be supplied again.
        /// </summary>
        public static void resetTotalDuplicatesParams()
        {
            TotalDuplicatePhotos = 0;
            TotalDuplicatePhotosSelected = 0;
            TotalDuplicateGroups = 0;
            TotalDuplicateMarkPhotos = 0;
            TotalDuplicateMarkPhotosSize = 0;
            abortNow = false;
            currentItemsList = null;
            previousItemsList = null;
            isImageListViewLoaded = true;

            if (folderPaths != null)
            {
                folderPaths = null;
            }

            if (fileFormats != null)
            {
                fileFormats = null;
            }
        }
        #endregion Reset Duplicates Scanned Params

        #region Logging Utils & other utils
        /// <summary>
        /// Application.UserAppDataPath ends with a version folder, and GetDirectoryName removes
        /// that last part, so the data is kept in the folder above it and all versions share it.
        /// </summary>
        public static string getAppDataApplicationPath()
        {
            string path = Application.UserAppDataPath;
            path = Path.GetDirectoryName(path);

            // CreateDirectory also makes any missing parent folders, and it does nothing if the
            // folder is already there.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Same steps as getAppDataApplicationPath, but for the common, all-users data folder.
        /// </summary>
        public static string getCommonAppDataApplicationPath()
        {
            string path = Application.CommonAppDataPath;
            path = Path.GetDirectoryName(path);

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        public static void InitLogger()
        {
            oLogger = new MyLogger.cLogger(LogPath, LogFileName, GetEntryName());
        }

        public static void InitLogger1()
        {
            oLogger1 = new MyLogger.cLogger(LogPath, LogFileName1, GetEntryName());
        }

        /// <summary>
        /// Fills the file name that InitPath cleared, then creates the revert logger in the
        /// RevertBackup folder.
        /// </summary>
        public static void InitLoggerRBFileLog()
        {
            LogFileNameRBFileLog = string.Format("{0}_RBFileLogs.txt", GetEntryName());
            oLoggerRBFileLog = new MyLogger.cLogger(LogPathRBFileLog, LogFileNameRBFileLog, "Revert");
        }

        /// <summary>
        /// Found once and kept; an empty or null cached value makes the next read look it up again.
        /// </summary>
        public static string G_APP_PROGRAM_DATA
        {
            get
            {
                if (string.IsNullOrEmpty(_G_APP_PROGRAM_DATA))
                    _G_APP_PROGRAM_DATA = getCommonAppDataApplicationPath();

                return _G_APP_PROGRAM_DATA;
            }
        }

        public static string G_APP_USER_DATA
        {
            get
            {
                if (string.IsNullOrEmpty(_G_APP_USER_DATA))
                    _G_APP_USER_DATA = getAppDataApplicationPath();

                return _G_APP_USER_DATA;
            }
        }


        /// <summary>
        /// The file name carries today's date as MM-dd-yyyy, so each day gets a new database file
        /// in the user's machine-id folder.
        /// </summary>
        public static string GetDBPath()
        {
            return CombinePaths(G_APP_USER_DATA, nUserMachineId, "PhotoOrganizerDatabase", string.Format(dbName, DateTime.Now.ToString("MM-dd-yyyy")));
        }

        /// <summary>
        /// Fills the dbName placeholder with the word Photos, giving one fixed file name for each
        /// machine id.
        /// </summary>
        public static string GetPhotosDBPath()
        {
            return CombinePaths(G_APP_USER_DATA , nUserMachineId, "PhotoOrganizerDatabase",string.Format(dbName, "Photos")); ;
        }

        public static string GetUserRevertLogDbStoredPath()
        {
            return CombinePaths(G_APP_USER_DATA, nUserMachineId, "PhotoOrganizerDatabase");
        }

        /// <summary>
        /// Recomputes every per-user path from the current nUserMachineId, so it must run again
        /// after the id changes.
        /// </summary>
        public static void InitPath()
        {
            xmlFilePath = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "VideoFiles.xml");
            xmlExludedFoldersPath = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "ExcludedFiles.xml");
            xmlProtectedFoldersPath = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "ProtectedFiles.xml");
            xmlOptionsTreePath = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "OptionsTree.xml");
            LogPath = PathEx.CombinePaths(getAppDataApplicationPath(), "Logs");
            LogFileName = string.Format("{0}_Logs.txt", GetEntryName());
            LogPathRBFileLog = PathEx.CombinePaths(getAppDataApplicationPath(), "RevertBackup");
            // Cleared so that InitLoggerRBFileLog sets the name again when it runs next.
            LogFileNameRBFileLog = null;
            xmlOrganizeSettings = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "Organizesettings.xml");
            xmlOrganizedFoldersFile = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "PhotoOrganizerDatabase", "OrganizedFiles.xml");
            thumbPath = PathEx.CombinePaths(getAppDataApplicationPath(), nUserMachineId, "ThumbUse");

            // GetOrganizeSummaryPath now returns the folder of the xmlOrganizeSettings path just
            // set, so this makes sure the PhotoOrganizerDatabase folder for this machine id
            // exists.
            if (!Directory.Exists(GetOrganizeSummaryPath()))
            {
                Directory.CreateDirectory(GetOrganizeSummaryPath());
            }
        }

        public static string GetProductName()
        {
            return GetProductNameFromDesc();
        }

        /// <summary>
        /// Reads the product name of the entry (exe) assembly, while GetProductNameFromDesc reads
        /// the assembly running this code; they can differ when this code is in a separate library.
        /// Indexing [0] throws if the attribute is missing.
        /// </summary>
        public static string GetProductNameFromAssembly()
        {
            var assemblyTitleAttribute = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0];
            var productName = ((AssemblyProductAttribute)assemblyTitleAttribute).Product;
            return productName;
        }

        public static string GetCompanyNameFromAssembly()
        {
            return CompanyName;
        }

        public static void LoadStringsFromINI()
        {
        }

        public static string GetCompanyName()
        {
            return CompanyName;
        }

        public static string GetProductNameFromDesc()
        {
            var assemblyTitleAttribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0];
            var productName = ((AssemblyProductAttribute)assemblyTitleAttribute).Product;
            return productName;
        }
        #endregion

        #region Get the Version and all

        /// <summary>
        /// Returns the file version text of the assembly running this code, not of the exe that
        /// started it.
        /// </summary>
        public static string GetApplicationVersion()
        {
            var assemblyTitleAttribute = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0];
            var v = ((AssemblyFileVersionAttribute)assemblyTitleAttribute).Version;
            return v;
        }
        #endregion

        #region Sqlite insert-query support functions
        /// <summary>
        /// Closes the main writer and revert database connections and drops the logger, so later
        /// code has to build a new one.
        /// </summary>
        public static void FreeSqliteObjects(bool bMoveOldDuplicatesDbFile)
        {
            try
            {
                if (sqliteLogger != null)
                {
                    //Close parameters db connector and remove them
                    if (sqliteLogger != null && sqliteLogger.osqlDBWriter != null)
                    {
                        sqliteLogger.osqlDBWriter.CloseDbConnection();
                        sqliteLogger.osqlDBWriter = null;
                    }

                    if (sqliteLogger != null && sqliteLogger.oDbfRevert != null)
                    {
                        sqliteLogger.oDbfRevert.CloseDbConnection();
                        sqliteLogger.oDbfRevert = null;
                    }
                }
                sqliteLogger = null;

                // GetDBPath is called again here and holds today's date, so the move only happens
                // for today's database, and it goes to the root of the user data folder under the
                // same dated name.
                if (bMoveOldDuplicatesDbFile &&
                    File.Exists(GetDBPath()))
                {
                    string str = CombinePaths(G_APP_USER_DATA, string.Format("Photo_Organizer_{0}.sqlite", DateTime.Now.ToString("MM-dd-yyyy")));

                    // File.Move throws when the target already exists, so an earlier moved copy is
                    // kept and today's file stays where it was.
                    if (!File.Exists(str))
                    {
                        File.Move(GetDBPath(), str);
                    }
                }
            }
            catch (Exception ex)
            {
                // The logger must have been created by InitLogger first, since this catch block
                // uses it.
                oLogger.WriteLogException("FreeSqliteObjects : ", ex, false);
            }
        }
        #endregion Sqlite insert-query support functions

        #region Windows Error Reporting handling
        /// <summary>
        /// Saves the current DontShowUI value, or 0 when the value is missing, before forcing it to
        /// 1, so SetWindowsErrorReportingPreviousValue can put it back. If the key itself is
        /// missing, GetValue returns null, the cast throws, and nothing is written.
        /// </summary>
        public static void DisableWindowsErrorReporting()
        {
            try
            {
                REG_WindowsErrorReporting_DontShowUI = (int)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Windows Error Reporting", "DontShowUI", 0);
                //Disable Windows error reporting
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Windows Error Reporting", @"DontShowUI", 1, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                oLogger.WriteLogException("DisableWindowsErrorReporting : ", ex, false);
            }
        }

        /// <summary>
        /// Writes back the value that DisableWindowsErrorReporting saved; if that method never ran,
        /// the field still holds its starting value of 1.
        /// </summary>
        public static void SetWindowsErrorReportingPreviousValue()
        {
            try
            {
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Windows Error Reporting", @"DontShowUI", REG_WindowsErrorReporting_DontShowUI, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                oLogger.WriteLogException("SetWindowsErrorReportingPreviousValue : ", ex, false);
            }
        }
        #endregion Windows Error Reporting handling

        #region Image Size Specific
        /// <summary>
        /// Casts the stored setting number to the enum, so the size it yields depends on how
        /// eBitmapSize numbers its members.
        /// </summary>
        public static int GetBitmapSize()
        {
            return GetBitmapSizeEx((eBitmapSize)bitMapSizeValue);
        }

        /// <summary>
        /// Maps each size option to its edge length in pixels; any value not listed falls back to
        /// 64.
        /// </summary>
        public static int GetBitmapSizeEx(eBitmapSize bmpSize)
        {
            switch (bmpSize)
            {
                case eBitmapSize._48x48_pixels:
                    return 48;
                case eBitmapSize._56x56_pixels:
                    return 56;
                case eBitmapSize._64x64_pixels:
                    return 64;
                case eBitmapSize._72x72_pixels:
                    return 72;
                case eBitmapSize._80x80_pixels:
                    return 80;
                case eBitmapSize._88x88_pixels:
                    return 88;
                case eBitmapSize._96x96_pixels:
                    return 96;

                default: return 64;
            }

        }
        #endregion

        /// <summary>
        /// Obtains the system os version and updates eOS enum.
        /// </summary>
        #region Windows Version
        public static void GetOSVersion()
        {
            try
            {
                // Only major and minor versions are checked: 5.1 is XP, 5.2 XP64, 6.0 Vista, 6.1
                // Win7, 6.2 Win8 and 6.3 Win10; any other pair leaves systemOS as it was,
                // eOS.other unless it was set before.
                Version winVersion = Environment.OSVersion.Version;
                switch (winVersion.Major)
                {
                    case 5:
                        switch (winVersion.Minor)
                        {
                            case 1:
                                systemOS = eOS.XP;
                                break;
                            case 2:
                                systemOS = eOS.XP64;
                                break;
                        }
                        break;

                    case 6:
                        switch (winVersion.Minor)
                        {
                            case 0:
                                systemOS = eOS.Vista;
                                break;

                            case 1:
                                systemOS = eOS.Win7;
                                break;

                            case 2:
                                systemOS = eOS.Win8;
                                break;
                            case 3:
                                systemOS = eOS.Win10;
                                break;
                        }
                        break;
                    case 10:
                        switch (winVersion.Minor)
                        {
                            case 0:
                                break;
                        }
                        break;

                }
            }
            catch (Exception ee)
            {
                oLogger.WriteLogException("GetOSVersion () ; ", ee, false);
            }

        }
        #endregion

        /// <summary>
        /// Finds the OS and starts a new, empty default exclusion list, which drops any earlier
        /// contents.
        /// </summary>
        public static void loadAppValues()
        {
            GetOSVersion();
            listDefaultExcludePaths = new List<string>();
        }

        /// <summary>
        /// True while any of the three long jobs is running, however many there are.
        /// </summary>
        public static bool bIsServiceBusy()
        {
            return (bIsBackupGoingOn || bIsRestoreGoingOn || bIsScanGoingOn);
        }

        public static bool IsCancellationRequested()
        {
            if(cancellationTokenSource != null)
                return cancellationTokenSource.Token.IsCancellationRequested;
            else
                return false;
        }
        #endregion Functions

        public static string GetOrganizeSummaryPath()
        {
            // The folder InitPath placed the organizer's files in; a later sign-in changes nUserMachineId, not where they are.
            return string.IsNullOrEmpty(xmlOrganizeSettings) ? CombinePaths(G_APP_USER_DATA, nUserMachineId, "PhotoOrganizerDatabase") : Path.GetDirectoryName(xmlOrganizeSettings);
        }

        /// <summary>
        /// Built again from the current id each time, so after a sign-in it can point somewhere
        /// other than the xmlOrganizeSettings that InitPath saved.
        /// </summary>
        public static string GetOrganizeSettingsXmlPath()
        {
            return CombinePaths(G_APP_USER_DATA, nUserMachineId, "PhotoOrganizerDatabase", "Organizesettings.xml");
        }

        /// <summary>
        /// Uses a database folder name of its own, separate from the PhotoOrganizerDatabase folder
        /// used by the other paths.
        /// </summary>
        public static string GetScanDirectoriesDetailsFilePath()
        {
            return CombinePaths(G_APP_USER_DATA, nUserMachineId, "TuneupPhotoVideoSnapDuplicateFilesDatabase", "ScannedDirctoryDetails.xml");
        }
    }
}
