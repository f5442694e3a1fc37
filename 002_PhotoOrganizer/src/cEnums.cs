using System.ComponentModel;

namespace PhotoOrganizer
{
    /// <summary>
    /// Enums shared by the organizer screens and the engine. Callers in
    /// PhotoOrganizer.ClassDictionary reach this class through the enclosing namespace.
    /// Where the screens and the engine name the same choice differently, both names stand for
    /// the same value, so a number stored by one side means the same choice to the other.
    /// </summary>
    public class cEnums
    {
        #region Organize settings

        /// <summary>
        /// Order of the date parts. Stored as the index of the date format combo box
        /// (YYYYMMDD, DDMMYYYY, MMDDYYYY).
        /// </summary>
        public enum ShootingDateFormat
        {
            YYYYMMDD = 0,
            YearMonthDay = YYYYMMDD,
            DDMMYYYY = 1,
            DayMonthYear = DDMMYYYY,
            MMDDYYYY = 2,
            MonthDayYear = MMDDYYYY
        }

        /// <summary>
        /// Separator between the date parts. Stored as the index of the delimiter combo box
        /// (None, Bar, Hyphen); the bar is the underline.
        /// </summary>
        public enum ShootingDateDelimiter
        {
            NoDelimiter = 0,
            None = NoDelimiter,
            Bar = 1,
            Underline = Bar,
            Hyphen = 2
        }

        /// <summary>
        /// Stored as the index of the date pattern combo box (Shooting day, Processing day).
        /// The engine reads the same number as the year length of the date pattern.
        /// </summary>
        public enum ShootingDatePattern
        {
            ShootingDay = 0,
            yyyyMMdd = ShootingDay,
            ProcessingDay = 1,
            yyMMdd = ProcessingDay,
            yy_MM_dd_0 = 2
        }

        /// <summary>
        /// Subfolder layout. Stored as the index of the subfolder combo box; the custom layouts
        /// follow the five built-in ones.
        /// </summary>
        public enum SubFolderFormat
        {
            YYYYMMDD = 0,
            Date = YYYYMMDD,
            YYYYMM = 1,
            YearDate = YYYYMM,
            YYYY = 2,
            YearMonthDate = YYYY,
            YYYYMM_HH = 3,
            CameraModelDate = YYYYMM_HH,
            YYYY_MM_HH = 4,
            CameraModelYearMonthDate = YYYY_MM_HH,
            MY_OWN1 = 5,
            CustomFolder1 = MY_OWN1,
            MY_OWN2 = 6,
            CustomFolder2 = MY_OWN2,
            MY_OWN3 = 7,
            CustomFolder3 = MY_OWN3
        }

        /// <summary>
        /// File naming. Stored as the index of the file name combo box; the custom names follow
        /// the six built-in ones.
        /// </summary>
        public enum FileNameType
        {
            UseOriginalName = 0,
            None = UseOriginalName,
            FolderName_Original = 1,
            PrefixNumber = FolderName_Original,
            YYYYMMDD_Original = 2,
            DateNumber = YYYYMMDD_Original,
            YYYYMMDD_Original_Counter = 3,
            PrefixDateNumber = YYYYMMDD_Original_Counter,
            YYYYMMDD_Counter = 4,
            DatePrefixNumber = YYYYMMDD_Counter,
            Counter = 5,
            CameraModelNumber = Counter,
            MyOwn1 = 6,
            customFile1 = MyOwn1,
            MyOwn2 = 7,
            customFile2 = MyOwn2,
            MyOwn3 = 8,
            customFile3 = MyOwn3
        }

        /// <summary>
        /// Parts of a custom folder pattern. The value is the stored OptionNumber (0 to 9); -1
        /// is free text.
        /// </summary>
        public enum CustomFolderOptions
        {
            DateTakenYearLastTwoDigits = 0,
            DateTakenYear = 1,
            DateTakenMonth = 2,
            DateTakenDay = 3,
            DateTakenTime = 4,
            OrganizeTime = 5,
            CameraMaker = 6,
            OwnerName = 7,
            ISO = 8,
            CameraModel = 9
        }

        /// <summary>
        /// Parts of a custom file name pattern. The value is the stored OptionNumber (0 to 11);
        /// -1 is free text.
        /// </summary>
        public enum CustomFileOptions
        {
            DateTakenYearLastTwoDigits = 0,
            DateTakenYear = 1,
            DateTakenMonth = 2,
            DateTakenDay = 3,
            DateTakenTime = 4,
            OrganizeTime = 5,
            CameraMaker = 6,
            OwnerName = 7,
            ISO = 8,
            CameraModel = 9,
            ImageNumber = 10,
            SequentialNumber = 11
        }

        public enum DuplicatesOrderType
        {
            Order1 = 0
        }

        /// <summary>
        /// Default subfolder pattern text of new settings.
        /// </summary>
        public enum eDateFormat
        {
            YEAR_FOLDER_MONTH_FOLDER_DAY_FOLDER = 0
        }

        /// <summary>
        /// Default file name pattern text of new settings.
        /// </summary>
        public enum eFileNameFormat
        {
            REMOVE_START_OF_WORD_Using_SPACE = 0
        }

        #endregion

        #region Paths and tree

        /// <summary>
        /// Kind of a path in the source, revert and log grids. Written to the scan path XML by
        /// name. A folder and a file each go by several names.
        /// </summary>
        public enum ePathType
        {
            None = 0,
            DIR_PATH = 1,
            FOLDER_PATH = DIR_PATH,
            eFolder = DIR_PATH,
            SourcePathFolder = DIR_PATH,
            spd = DIR_PATH,
            FILE_PATH = 2,
            eFile = FILE_PATH,
            SourcePathImage = FILE_PATH,
            sp = FILE_PATH,
            CAMERA_PATH = 3,
            IncludePath = 4,
            LOCAL = 5,
            CLOUD = 6
        }

        /// <summary>
        /// Node kind of the options tree; stored as NodeTypeId in the OptionsTree table.
        /// </summary>
        public enum eNodeType
        {
            ePrimaryTreeNode = 0,
            FolderNode = 1,
            Shared = 2
        }

        /// <summary>
        /// Node id of a primary options tree node: the all-photos (moments) node is 8, the id the
        /// callers select it by (SelectTreeNode(8)).
        /// </summary>
        public enum eNodeText
        {
            AllImages = 8
        }

        /// <summary>
        /// Header texts of the path grid columns.
        /// </summary>
        public enum eDataGridViewFileFolderColumnNames
        {
            chkTitleColumn,
            scan,
            remove
        }

        #endregion

        #region Duplicates

        /// <summary>
        /// Registry value names; only the member names are used.
        /// </summary>
        public enum eRegistryKeys
        {
            FilesDeleted,
            bMoveImportImages,
            bNotShowAutoMarkConfirmation,
            bNotShowBackConfirmation,
            bNotShowDeleteConfirmation,
            bitMapSizeValue,
            fileTypes,
            gpsValue,
            importDir,
            isSimilar,
            minSize,
            priority,
            timeInterval
        }

        /// <summary>
        /// Thumbnail edge per level. The level is stored as a number, 2 being the default.
        /// </summary>
        public enum eBitmapSize
        {
            _48x48_pixels = 0,
            VERY_LOW = _48x48_pixels,
            _56x56_pixels = 1,
            LOW = _56x56_pixels,
            _64x64_pixels = 2,
            _72x72_pixels = 3,
            HIGH = _72x72_pixels,
            _80x80_pixels = 4,
            BASIC = _80x80_pixels,
            _88x88_pixels = 5,
            VERY_HIGH = _88x88_pixels,
            _96x96_pixels = 6,
            HIGHEST = _96x96_pixels
        }

        /// <summary>
        /// Similar-match level; the Description is the match threshold. Level 3 is the default.
        /// </summary>
        public enum eMatchingLevel
        {
            [Description("1")]
            Exact = 0,
            [Description("0.95")]
            VeryHigh = 1,
            [Description("0.9")]
            High = 2,
            [Description("0.85")]
            Basic = 3,
            [Description("0.8")]
            Low = 4,
            [Description("0.75")]
            VeryLow = 5
        }

        /// <summary>
        /// Time tolerance of a similar match; the Description is the number handed to the
        /// duplicate engine. 12 is the default.
        /// </summary>
        public enum eTimeInterval
        {
            [Description("0")]
            _0 = 0,
            [Description("1")]
            _1 = 1,
            [Description("2")]
            _2 = 2,
            [Description("3")]
            _3 = 3,
            [Description("4")]
            _4 = 4,
            [Description("5")]
            _5 = 5,
            [Description("6")]
            _6 = 6,
            [Description("7")]
            _7 = 7,
            [Description("8")]
            _8 = 8,
            [Description("9")]
            _9 = 9,
            [Description("10")]
            _10 = 10,
            [Description("11")]
            _11 = 11,
            [Description("12")]
            _12 = 12
        }

        /// <summary>
        /// GPS tolerance of a similar match; the Description is the number handed to the
        /// duplicate engine. 2 is the default.
        /// </summary>
        public enum eGPS
        {
            [Description("0")]
            _0 = 0,
            [Description("1")]
            _1 = 1,
            [Description("2")]
            _2 = 2,
            [Description("3")]
            _3 = 3,
            [Description("4")]
            _4 = 4,
            [Description("5")]
            _5 = 5
        }

        /// <summary>
        /// Which hash table a file list belongs to.
        /// </summary>
        public enum eMonitorStatus
        {
            Free = 0,
            Busy = 1,
            SearchdDuplicateFiles = 2,
            Results = 3,
            Maintenance = 4,
            ReadFileListOnly = 5
        }

        public enum ePriority
        {
            USERSPECIFIED = 0
        }

        #endregion

        #region Backup and activation

        public enum BackupStatus
        {
            NONE = 0
        }

        /// <summary>
        /// Activation state of the application; nothing here marks it activated.
        /// </summary>
        public enum ACTIVATION_STATUS
        {
            ONLINE_ACTIVATION_NEEDED = 0,
            ACT_STATUS_ACTIVATION_FAILED = 1
        }

        #endregion
    }
}
