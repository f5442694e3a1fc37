namespace IPCCommunication
{
    using System;
    using QuareRel.RightBackupClient;

    /// <summary>
    /// Marked Serializable because these types are exchanged between the background service and the
    /// window.
    /// </summary>
    [Serializable]
    public enum eOperationType
    {
        /// <summary>
        /// Numeric values travel in messages, so existing members keep their values and new ones go
        /// at the end.
        /// </summary>
        eOperationBackup = 0,
        eOperationRestore,
        eOperationAll,
    };

    [Serializable]
    public enum eOperationActionType
    {
        eOperationActionPause = 0,
        eOperationActionStop,
        eOperationActionResume
    };

    [Serializable]
    public enum eBackupSelType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches no selection type.
        /// </summary>
        SmartBackupFull = 1,
        SmartBackupPersonal,
        CustomBackup,
        ScheduleBackup
    }

    [Serializable]
    public enum eScanProgressType
    {
        eProgressStart,
        eProgressRunning,
        ProgressComplete,
        eProgressCalculated,
        eProgressError
    }

    //Modified progress enum
    public enum eProgressTypeInternal
    {
        /// <summary>
        /// Stages come in started, end and failed groups; the misspelled member names are used by
        /// callers as they stand.
        /// </summary>
        PROGRESS_SCAN_STARTED = 0,
        PROGRESS_SCANNING,
        PROGRESS_SCAN_END,
        PROGRSSS_FILTER_SCAN_DATA_STARTED,
        PROGRSSS_FILTER_SCAN_DATA_END,
        PROGRSSS_FILTER_SCAN_DATA_FAILED,
        PROGRESS_SPIT_DATA_TYPES_STARTED,
        PROGRESS_SPIT_DATA_TYPES_END,
        PROGRESS_SPIT_DATA_TYPES_FAILED,
        PROGRESS_SET_SMART_TYPE_STARTED,
        PROGRESS_SET_SMART_TYPE_END,
        PROGRESS_SET_SMART_TYPE_FAILED,
        PROGRESS_MERGING_XML_STARTED,
        PROGRESS_MERGING_XML_END,
        PROGRESS_MERGING_XML_FAILED,
        PROGRESS_BACKUP_PROCESSING_STARTED,
        PROGRESS_BACKUP_PAUSED,
        PROGRESS_BACKUP_STOPPED,
        PROGRESS_MARK_ALL_BACKUP_CANCEL_STARTED,
        PROGRESS_MARK_ALL_BACKUP_CANCEL_END,
        PROGRESS_MARK_ALL_BACKUP_CANCEL_FAILED,
        PROGRESS_GET_BACKUP_INFO_STARTED,
        PROGRESS_GET_BACKUP_INFO_END,
        PROGRESS_GET_BACKUP_INFO_FAILED,
    };

    /// <summary>
    /// Specifies the state of the backup windows application window.
    /// </summary>
    [Serializable]
    public enum eServiceState
    {
        /// Specifies none of the operations
        NONE = 0,
        /// Specifies scanning in progress
        SCANNING,
        /// specifies backup in progress
        BACKUP,
        /// specifies restore in progress
        RESTORE
    }

    /// <summary>
    /// Request and response members sit next to each other; inserting a member shifts every later
    /// value and breaks a service and window built from different code.
    /// </summary>
    [Serializable]
    public enum eActionType
    {
        ActionUnknown = 0,
        GetUserLoginInfo,
        GetUserLoginInfoResponse,
        UserSignup,
        UserSignUpResponse,
        UserSignIn,
        UserSignInResponse,
        UserSignOut,
        UserSignOutResponse,
        SetMachineInfo,
        SetMachineInfoResponse,
        SmartBackup,
        BackupProgress,
        RestoreProgress,
        CustomBackup,
        AllUserMachine,
        AllUserMachineResponse,
        DirectoryTree,
        DirectoryTreeResponse,
        FileList,
        FileListResponse,
        FileDeltaList,
        FileDeltaListResponse,
        SmartRestore,
        CustomRestore,
        PerformAction,
        GetAllBackupDates,
        GetAllBackupDatesResponse,
        GetBackupSizeInfo,
        GetBackupSizeInfoResponse,
        GetSmartRestoreSizeInfo,
        GetSmartRestoreSizeInfoResponse,
        FirstLaunchComplete,
        UpdatedUISettings
    }

    [Serializable]
    public struct stSigninUpData
    {
        /// <summary>
        /// FullName of the user.
        /// </summary>
        public string sFullName;

        /// <summary>
        /// Email-id of the user.
        /// </summary>
        public string sEmailAddress;

        /// <summary>
        /// Password of the user.
        /// </summary>
        public string sPassword;
    }

    [Serializable]
    public enum eProgressType
    {
        ProgressPrepare,
        ProgressAnalyze,
        ProgressUploadDownload,
        ProgressComplete,
        ProgressError,
        ProgressStop
    }

    /// <summary>
    /// A plain int carries every status, so the values listed below must stay the same on both
    /// sides.
    /// </summary>
    [Serializable]
    public struct stSigninUpResponse
    {
        /// <summary>
        /// Registration status - another word for this is return code
        /// Values to this variable is one of the following
        /// 0 - Registartion successful.
        /// 1 - Registartion failed.
        /// 2 - User already exists. This is for sign-up page
        /// 3 - Invalid email-id based on regex only ( no data base comparison ) This is for Sign-up page.
        /// 4 - Invalid email format. Similar to 3
        /// 5 - Invalid password format. Based on regex.
        /// 6 - Email-ID does not exist. This is for sign-in form
        /// 7 - Incorrect password provided. This is for sign-in form only.
        /// </summary>
        public int RegistrationStatus;

    }

    [Serializable]
    public struct stSignOutResponse
    {
        public bool SignOutStatus;
    }

    [Serializable]
    public struct stOperationAction
    {
        public eOperationType OperationType;
        public eOperationActionType OperationActionType;
    }

    [Serializable]
    public struct stMachineInfoData
    {
        /// <summary>
        /// Machine type comes from cEnums in the client namespace.
        /// </summary>
        public cEnums.eMachineType MachineType;
        public string MachineName;
    }

    [Serializable]
    public struct stDirectoriesInfo
    {
        public int UserMachineId;
        public int DirectoryId;
        /// <summary>
        /// Level gives the depth in the directory tree to fetch.
        /// </summary>
        public int Level;
    }

    [Serializable]
    public struct stFilesInfo
    {
        public int UserMachineId;
        public int userdirectoryid;
    }
}
