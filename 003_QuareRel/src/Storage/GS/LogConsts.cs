namespace QuareRel.Storage.GS
{
    /// <summary>
    /// Log line templates of the cloud storage upload and download steps; the arguments are given
    /// in the order the callers pass them.
    /// </summary>
    public static class LogConsts
    {
        public const string UPLOAD_FILE = "UploadFile: path to upload: {0} file: {1} key: {2} size: {3}";
        public const string UPLOAD_FILE_NOTFOUND = "UploadFile: file to upload not found: {0} file: {1} key: {2} size: {3}";
        public const string UPLOAD_FILE_SIZEMISMATCH = "UploadFile: file size changed: {0} file: {1} key: {2} size: {3}";
        public const string CLOUD_CALL_OUTPUT = "Cloud call returned for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}";
        public const string CLOUD_UPLOAD_CALL_OUTPUT = "Cloud upload returned for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}";
        public const string START_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: start: {0} file: {1} key: {2} size: {3}";
        public const string BEFORE_LOOP_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: before loop for path: ";
        public const string LOOP_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: checking path: ";
        public const string ON_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: returned for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}";
        public const string POST_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: after call for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3} status={4}";
        public const string LOOP_BREAK_FILE_EXISTS_ON_CLOUD = "FileExistsOnCloud: loop ends for path: {0} Calculated Hash: {1} eRetStatus={2} retries={3}";
        public const string INTERNET_CONNECTION_STATUS = "Internet connection status: {0}";
        public const string SYSTEM_POWERMODE_RESUME_RESTART = "System resumed from sleep: transfer restarts";
        public const string DOWNLOAD_FILE = "DownloadFile: id: {0} to: {1} size: {2} current file: {3}";
        public const string ZEROBYTE_FILE_DOWNLOADED = "DownloadFile: zero-byte file written: id: {0} to: {1} size: {2} current file: {3}";
        public const string DOWNLOAD_FILE_CREDENTIAL_MISSING = "DownloadFile: cloud credentials missing";
        public const string CLOUD_CALL_WITHOUT_CREDENTIAL = "DownloadFile: no credentials: id: {0} to: {1} size: {2} current file: {3} retries={4} eRetStatus={5}";
        public const string CLOUD_CALL_FAILED = "DownloadFile: failed: id: {0} to: {1} size: {2} current file: {3} retries={4} eRetStatus={5}";
    }
}
