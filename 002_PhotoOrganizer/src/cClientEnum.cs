// The backup engine's files name this class as QuareRel.Engine.Settings.cClientEnum (through
// their using of that namespace); this alias points every file of the assembly at the one class.
global using cClientEnum = PhotoOrganizer.cClientEnum;
using System;
using System.ComponentModel;

namespace PhotoOrganizer
{
    /// <summary>
    /// Enums of the client: organize and revert results, the wizard and result views, menus,
    /// languages, updates, and the backup engine's scan and restore choices. Callers in
    /// PhotoOrganizerCore and QuareRel.Engine.Settings reach this one class too.
    /// Where two parts name the same choice differently, both names stand for the same value.
    /// </summary>
    public class cClientEnum
    {
        #region Organize and revert

        /// <summary>
        /// Result of an organize run; stored as a number in the scan history.
        /// </summary>
        public enum ORGANIZE_FINAL_STATUS
        {
            ORGANIZE_NONE = 0,
            READY_FOR_ORGANIZE = ORGANIZE_NONE,
            ORGANIZE_COMPLETED = 1,
            COMPLETED = ORGANIZE_COMPLETED,
            ORGANIZE_CANCELED = 2,
            ABORTED = ORGANIZE_CANCELED,
            ORGANIZE_PARTIAL = 3,
            ORGANIZE_FAILED = 4,
            NO_SPACE_LEFT = 5,
            NO_PERMISSION_DESTINATION = 6,
            DONE = 7
        }

        /// <summary>
        /// State of one organized file during a run (PROCESSED until the run reaches it). The organize log
        /// stores its own numbers, which the names from Organized on read: OrganizeHistory.IsAlreadyOrganized
        /// (0 processed, 1 already organized, 2 unknown), and Duplicated for a row flagged IsDuplicate.
        /// </summary>
        public enum ORGANIZE_ITEM_STATUS
        {
            PROCESSED = 0,
            NEW_ORGANIZED = 1,
            ALREADY_ORGANIZED = 2,
            AUTO_RENAMED = 3,
            ORGANIZE_SKIPPED = 4,
            Organized = 0,
            AlreadyOrganized = 1,
            Unknown = 2,
            Duplicated = 5
        }

        /// <summary>
        /// Result of a revert run.
        /// </summary>
        public enum REVERT_FINAL_STATUS
        {
            REVERT_NONE = 0,
            REVERT_COMPLETED = 1,
            RevertWasSuccessful = REVERT_COMPLETED,
            REVERT_CANCELED = 2,
            RevertWasCanceled = REVERT_CANCELED,
            REVERT_PARTIAL = 3,
            DiskFull = 4
        }

        /// <summary>
        /// State of one reverted file; stored as a number in the revert log.
        /// </summary>
        public enum REVERT_ITEM_STATUS
        {
            NONE = 0,
            SUCCESS = 1,
            FAILURE = 2
        }

        public enum eRevertView
        {
            Normal = 0,
            Reverting = 1,
            Completed = 2
        }

        #endregion

        #region Views and menus

        /// <summary>
        /// Current page of the wizard; eViewNone when the main window shows.
        /// </summary>
        public enum eWizardView
        {
            eViewNone = 0,
            eViewImportPhotos,
            eViewOrganizeSettings,
            eViewOrganizeMoveSettings,
            eViewExcludeSettings,
            eViewAddingPhotos,
            eViewImportingPhotos,
            eViewDuplicateFinderProgress,
            eViewOrganizingPhotos,
            eViewBackUpProgress,
            eVieworganizedResult,
            ORGANIZE_LOG,
            REVERT_LOG,
            RegisterScreen,
            ReviewAddedImagesWindow,
            ReviewResultWindow
        }

        /// <summary>
        /// Views and sizes of the result thumbnails. The Description of a size is its edge in
        /// pixels; every name of a size carries it, whichever name ToString gives.
        /// </summary>
        public enum eOpenThumbnailMenuItem
        {
            [Description("64")]
            mnuThumb_XSmall = 0,
            [Description("96")]
            mnuThumb_Small = 1,
            [Description("96")]
            Picutre_Mode_Small = mnuThumb_Small,
            [Description("128")]
            mnuThumb_Medium = 2,
            [Description("128")]
            MEDIUM = mnuThumb_Medium,
            [Description("128")]
            Picutre_Mode_Medium = mnuThumb_Medium,
            [Description("160")]
            mnuThumb_Large = 3,
            [Description("160")]
            Picutre_Mode_Large = mnuThumb_Large,
            [Description("200")]
            mnuThumb_XLarge = 4,
            [Description("200")]
            EXTRALARGE = mnuThumb_XLarge,
            [Description("48")]
            Picutre_Mode_List = 5,
            [Description("48")]
            Picutre_Mode_Details = 6,
            [Description("128")]
            eOpenThumbnailView = 7,
            [Description("128")]
            eOpenGrpTableView = 8,
            [Description("128")]
            eOpenFileFolderTree = 9,
            [Description("48")]
            mnuViewThumbDetails = 10,
            [Description("128")]
            mnuViewThumbThumbnails = 11,
            [Description("100")]
            mnuThumb_ListSmallWidth = 12,
            [Description("75")]
            mnuThumb_ListSmallHeight = 13,
            [Description("140")]
            mnuThumb_ListMediumWidth = 14,
            [Description("105")]
            mnuThumb_ListMediumHeight = 15,
            [Description("180")]
            mnuThumb_ListLargeWidth = 16,
            [Description("135")]
            mnuThumb_ListLargeHeight = 17,
            [Description("220")]
            mnuThumb_ListXLargeWidth = 18,
            [Description("165")]
            mnuThumb_ListXLargeHeight = 19,
            [Description("120")]
            mnuGalleryModeSmallWidth = 20,
            [Description("90")]
            mnuGalleryModeSmallHeight = 21,
            [Description("160")]
            mnuGalleryModeMediumWidth = 22,
            [Description("120")]
            mnuGalleryModeMediumHeight = 23,
            [Description("200")]
            mnuGalleryModeLargeWidth = 24,
            [Description("150")]
            mnuGalleryModeLargeHeight = 25,
            [Description("260")]
            mnuGalleryModeXLargeWidth = 26,
            [Description("195")]
            mnuGalleryModeXLargeHeight = 27
        }

        /// <summary>
        /// Sort order of the result list.
        /// </summary>
        public enum eOpenSortMenuItem
        {
            SortByCaptureDate = 0,
            mnuSort_Date = SortByCaptureDate,
            m_DateTaken = SortByCaptureDate,
            Date = SortByCaptureDate,
            SortByModifiedDate = 1,
            mnuSort_ModifyDate = SortByModifiedDate,
            m_DateModified = SortByModifiedDate,
            SortByName = 2,
            mnuSort_Name = SortByName,
            m_Path = SortByName,
            SortByFileSize = 3,
            mnuSort_Size = SortByFileSize,
            m_Size = SortByFileSize,
            FILE_SIZE = SortByFileSize,
            SortByReverseSort = 4
        }

        /// <summary>
        /// The view shown in the result area.
        /// </summary>
        public enum eOpenHelpMenuItem
        {
            WHAT_GIVES_APP_HIGH_GLOSS,
            Results,
            ucResult,
            ucResultThumb,
            // The photo grid is also the view ucResult's close-me event shows again, and the
            // moments grid (SelectMomentTypeView sets None).
            CloseMe_Views = ucResultThumb,
            None = ucResultThumb,
            // The details table and the photo grid under the names ResultViewActions,
            // ucAddPhotosToAlbum and the duplicate header give them.
            eOpenThumbnailsView = ucResultThumb,
            eOpenGrpTableView = ucResult,
            eResult = ucResult,
            SearchViewItem = ucResult,
            eSearchResult = ucResultThumb,
            FoldersViewItem = ucResultThumb
        }

        /// <summary>
        /// Node id of an options tree node.
        /// </summary>
        public enum eOptionsTree
        {
            COPY_ORGANIZE_PATHS = 0
        }

        /// <summary>
        /// Image index of an options tree node.
        /// </summary>
        public enum eOptionsTreeImagesIndex
        {
        }

        public enum MessageBoxType
        {
            ScanInterruptMessage = 0,
            eConfirmMove = 1
        }

        /// <summary>
        /// What a dialog asks the caller to do when it closes.
        /// </summary>
        public enum FORM_RETURN_CODES
        {
            CANCEL = 0,
            CONTINUE = 1,
            BACK = 2,
            DISPLAY_SETTINGS = 3,
            RESET_SETTINGS = 4,
            NavigateToSetting = 5
        }

        #endregion

        #region Language, purchase and updates

        /// <summary>
        /// Language of the interface; stored and read back by name.
        /// </summary>
        public enum LanguageIdentifier
        {
            None = 0,
            English_US,
            English_UK,
            English_Global,
            Spanish_Spain,
            Spanish_Global,
            French,
            France_Global,
            German_Germany,
            Germany_Global,
            Japan,
            Japan_Global,
            Dutch,
            Netherlands_Global,
            Sweden,
            Finnish,
            Russia,
            Russia_Global,
            Brazil,
            Portugal_Global,
            Norway,
            Denmark,
            Polish,
            Poland_Global,
            Czechoslovakia,
            Turkey,
            Italy,
            Italy_Global,
            Korean,
            PRC,
            Chinese_Global,
            Arabic_Global,
            Farsi_Global,
            Greek_Global,
            Hebrew_Global,
            Indonesia_Global,
            Malaysia_Global,
            Serbia_Global
        }

        public enum eAutoLoginType
        {
            None = 0,
            BuyNow = 1,
            DesktopApp = 2
        }

        /// <summary>
        /// Purchase prompt forms; the Description of each is the form's name.
        /// </summary>
        public enum ePNagType
        {
        }

        public enum eCheckForUpdateType
        {
            Check_All_Servers = 0,
            All = Check_All_Servers,
            Check_Primary_Server = 1,
            UpdateServerUrl = Check_Primary_Server,
            Check_Alternate_Server_1 = 2,
            AlternateUpdateServerUrl = Check_Alternate_Server_1,
            Check_Alternate_Server_2 = 3
        }

        public enum eUpdateStatus
        {
            UptoDate = 0,
            NewUpdateAvailable = 1,
            UpdateAvaliableManual = 2,
            UpdateAvaliableManual_Mandatory = 3,
            UpdateAvailableAvto = 4,
            UpdateAvaliableayto_Mandatory = 5,
            ConnectionError = 6
        }

        /// <summary>
        /// Kind of an update file; stored as a number in the update details.
        /// </summary>
        public enum eUpdateType
        {
            ClientUpdate = 0,
            Report = 1
        }

        public enum eDownloadStatus
        {
            DownloadSucessFull = 0,
            PartialDownload = 1,
            DownloadAborted = 2,
            DownloadError = 3,
            DownloadFailed_LowDiskSpace = 4,
            InstallError = 5
        }

        #endregion

        #region Scan, backup and restore

        /// <summary>
        /// What started a scan or backup.
        /// </summary>
        public enum SCAN_BACKUP_TYPE
        {
            SCAN_BACKUP_INITIATED_BY_APP_SMART = 0,
            SCAN_BACKUP_INITIATED_BY_APP_CUSTOM = 1,
            SCAN_BACKUP_INITIATED_BY_MONITOR = 2,
            SCAN_BACKUP_INITIATED_BY_SCHEDULE = 3,
            SCAN_BACKUP_INITIATED_BY_24HOUR_SCHEDULE = 4,
            SCAN_BACKUP_REFRESH_SCAN_DATA = 5,
            SCAN_BACKUP_USE_FILTER = 6,
            GET_LATEST_VERSION = 7,
            SCHEDULE_BACKUP = 8,
            WATCH = 9,
            AUTO_BACKUP = 10,
            QUICK_BACKUP = 11
        }

        public enum eFirstScanStatus
        {
            NotStarted = 0,
            Running = 1,
            Complete = 2,
            Error = 3
        }

        /// <summary>
        /// Smart backup categories, combined as flags in a selection.
        /// </summary>
        [Flags]
        public enum eSmartOptions
        {
            DESKTOP = 1,
            DOCUMENTS = 2,
            PICTURES = 4,
            MUSIC = 8,
            VIDEOS = 16,
            FINANCIALS = 32,
            EBOOKs_AND_PDFs = 64,
            BROWSER_DATA = 128,
            CUSTOM_SELECTION = 256,
            All_SMART_SEL = DESKTOP | DOCUMENTS | PICTURES | MUSIC | VIDEOS | FINANCIALS | EBOOKs_AND_PDFs | BROWSER_DATA | CUSTOM_SELECTION
        }

        /// <summary>
        /// Kind of an exclusion entry; stored as a number in the exclusion list.
        /// </summary>
        public enum eExclusionItemType
        {
            FOLDER = 0,
            FILE = 1,
            EXTENSION = 2
        }

        /// <summary>
        /// Watch state of a scanned file.
        /// </summary>
        public enum FILE_STATUS
        {
            FS_NONE = 0,
            FS_OTHER_CHANGE = 1
        }

        /// <summary>
        /// Change state of a scanned file; stored as a number.
        /// </summary>
        public enum eFileStatus
        {
            ADD = 1
        }

        public enum CATALOG_TYPE
        {
            FILE = 0
        }

        public enum STATUS
        {
            DISABLED = 1
        }

        /// <summary>
        /// Where restored files go; stored as a number in the registry.
        /// </summary>
        public enum RestoreOptions
        {
            RestoreToCustomLocation = 1,
            RestoreWithNewNameIfOriginalExist = 2
        }

        public enum RESTORE_TYPE
        {
            RESTORE_CUSTOM = 0
        }

        public enum e_RestoreActionTypes
        {
            INCLUDE = 0
        }

        /// <summary>
        /// Windows shell folder ids, as SHGetFolderPath takes them.
        /// </summary>
        public enum CSIDL
        {
            CSIDL_MYVIDEO = 0x000e,
            CSIDL_APPDATA = 0x001a,
            CSIDL_INTERNET_CACHE = 0x0020,
            CSIDL_COOKIES = 0x0021,
            CSIDL_WINDOWS = 0x0024,
            CSIDL_SYSTEM = 0x0025,
            CSIDL_PROGRAM_FILESX86 = 0x002a,
            CSIDL_PROGRAM_FILES_COMMON = 0x002b
        }

        #endregion
    }
}
