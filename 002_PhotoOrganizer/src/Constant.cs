namespace PhotoOrganizer
{
    /// <summary>
    /// Log texts of the scan (Scan.cs); the ones used as a format take the arguments named beside them.
    /// </summary>
    public static class Constant
    {
        public const string TOTAL_FILE_SIZE_IN_SCAN_PATH                    = "Scan stopped, not enough disk space: ";
        public const string SCAN_INPUT_FILE_NOT_FOUND                       = "Scan input file not found";
        public const string SCAN_START_TIME                                 = "Scan started";
        public const string FIRST_SCAN_STATUS_CHANGED_TO                    = "First scan status changed to: ";
        public const string SCAN_DIRECTORIES_INPUT                          = "ScanDirectoriesDetails";
        public const string FIRST_SCAN_JOB_IS_COMPLETED_BUT_THERE_IS_ERROR  = "First scan job is completed but there is an error: ";
        public const string DONE_WITH_EVTPROGRESS                           = "Done with evtScanProgress";
        public const string SCAN_START_SCAN_FUNCTION                        = "Scan.StartScan";
        public const string SCAN_DRIVES_FUNCTION                            = "Scan.ScanDrives";
        public const string SCANNING_GO_ON                                  = "Scanning goes on";
        public const string COMPLETED_BASED_ON_FOLDER_FILE_SIZE             = "Completed based on folder file size";
        // {0} directory, {1} ignored by name, {2} ignored by attributes
        public const string SCAN_DIRECTORIES_FUNCTION                       = "Scan.ScanDirectories {0} {1} {2}";
        public const string COMPLETED_BASED_ON_FOLDER                       = "Completed based on folder";
        public const string FILTER_START                                    = "Filter start";
        public const string INDIVIDUAL_FILES_FILTRATION                     = "Individual files filtration";
        public const string FILE_IGNORED_FROM_FILTERATION                   = "File ignored by the filter";
        public const string FILE_IGNORED_FROM_DISPOSABLE_FILE               = "File ignored as disposable";
        public const string INDIVIDUAL_FILES_FILTRATION_FILE_NOT_FOUND      = "Individual file not found";
        public const string FILE                                            = "File: ";
        public const string BUT_ATTRIBUTES_IGNORED                          = " ignored for its attributes: ";
        public const string FILE_IGNORED_FOR_MAX_FILE_SIZE                  = "File ignored for its size: ";
        public const string HAS_FILE_SIZE                                   = " has file size: ";
        public const string INDIVIDUAL_FILES_SAVE_TO_DB                     = "Individual files saved to DB: ";
        public const string ERROR                                           = "Error: ";
        public const string SCAN_DRIVE_START                                = "ScanDrive start";
        public const string SCAN_FAILED                                     = "Scan failed: ";
        // {0} drive, {1} files scanned so far
        public const string SCAN_DRIVE_END                                  = "ScanDrive end: {0}, files scanned: {1}";
        public const string FILE_SAVE_TO_DB_START                           = "File save to DB start";
        public const string FILE_FILTER_END                                 = "File filter end";
        public const string FILE_SAVE_TO_DB_END                             = "File save to DB end";
        public const string SCAN_DRIVE_FUNCTION                             = "Scan.ScanDrive";
    }
}
