namespace QuareRel.RightBackupClient {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="cEnums", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
    [System.SerializableAttribute()]
    public partial class cEnums : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eErrorCodes", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eErrorCodes : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NONE = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_FILE_ACCESS_DENIED = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_DIRECTORY_ACCESS_DENIED = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_DIRECTORYNOTFOUNDEXCEPTION = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_FILE_SHARING_VOILATION = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CIIENT_FILENOTFOUNDEXCEPTION = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NO_CLIENT_DISK_SPACE_FILE = 50,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NO_CLIENT_DISK_SPACE = 51,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LowDiskAlert = 160,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_PATH_TOO_LONG = 52,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_FAILED = 53,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FAILED = 55,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            OPERATION_TIME_OUT = 56,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_FAILED_TO_CREATE_FILE = 58,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTRUPTED_LOW_BATTARY = 59,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTRUPTED_NOT_ON_POWER = 60,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SERVICE_NOT_RUNNING = 61,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_RESTORE_CANCELED = 62,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BACKUP_CANCELLED = 65,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BACKUP_FAILED = 66,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BACKUP_FAILED_FILE_NOT_FOUND = 67,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_ATTRIB_CHANGED = 68,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_BACKUP_COMPLETED_WITH_ERRORS = 69,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_BACKUP_FAILED = 70,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_DONT_HAVE_PRIVILEGE = 71,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_GOT_INTERNET_CONNECTION = 72,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTERNET_AVAILABLE = 73,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTERNET_CONNECTED = 74,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTERNET_FAILED = 75,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_INTERNET_NOT_CONNECTED = 76,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_NO_INTERNET = 77,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_NO_INTERNET_CONNECTION = 78,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_RESTORE_COMPLETED_WITH_ERRORS = 79,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_RESTORE_FAILED = 80,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SIGN_ERROR = 81,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SKIP_FILE_MORE_THAN_100MB = 82,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SKIP_SESSION_IN_BTS_MODE = 83,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SYSTEM_POWERMODE_RESUME = 84,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SYSTEM_POWERMODE_RESUME_RESTART = 85,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CLIENT_SYSTEM_POWERMODE_RESUME_RESTART_FAIL = 86,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DOWNLOAD_DISK_SPACE_UNAVAILABLE = 87,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_DEFAULT = 88,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_MULTIPLE_SMT_PATH_FOUND = 89,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_POWER_SETTINGS_ON_AC = 90,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_POWER_SETTINGS_ON_BATTERY = 91,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_SMT_DETAIL_NOT_AVAILABLE = 92,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            INSUFFICIENT_DISK_SPACE = 93,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InternetConnectionFound = 94,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InternetConnectionNotFound = 95,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MACHINE_CONFIG_SET = 96,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NOT_SET = 97,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RestoreDirectorySuccess = 98,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SSCHEDULER_SUCCESS = 99,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            USER_QUOTA_EXCEEDED = 103,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TASK_CANCELLED = 111,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SUCCESS = 200,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ERROR_CREATING_DIRECTORY = 213,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NO_POST_DATA_FOUND = 220,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UNKNOWN_ERROR = 221,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NO_INTERNET_CONNECTION = 222,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            INVALID_DATA = 226,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            INVALID_BUCKET = 240,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            INVALID_STORAGE_PROVIDER = 241,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LOGIN_DETAIL_NOT_AVAILABLE = 242,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RESTORE_DETAILS_NOT_AVAIALABLE = 243,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SERVER_PROTOCOLERROR = 244,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SERVICE_PRECONDITION_FAILED = 245,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SERVICE_UNAUTHORIZED = 246,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SES_EMAIL_BOUNCED = 247,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DONOT_ADD_DELTA_ORG_FILE_BCKUP_IN_PROC = 300,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DONOT_ADD_DELTA_ORG_FILE_IS_DELETED = 301,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_ALREADY_COMMITED_OR_NOT_EXISTS = 302,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_ALREADY_EXIST = 303,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_ALREADY_EXIST_ADD_DELTA = 304,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_ALREADY_EXIST_BUT_DELETED = 305,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_ALREADY_EXIST_BUT_NOT_COMMITTED = 306,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_DELTA_ALREADY_EXIST = 307,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_DELTA_ALREADY_EXIST_BUT_NOT_COMMITTED = 308,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_EXISTS_REF_COPIED = 309,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ORGINAL_FILE_NOT_FOUND = 310,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BAD_REQUEST = 400,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UNAUTHORIZED = 401,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FORBIDDEN = 403,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NOT_FOUND = 404,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NOT_ALLOWED = 405,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMAZON_EXCEPTION = 600,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_AccessDenied = 601,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_BAD_REQUEST = 602,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_BUCKET_NOT_EXIST = 603,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_BUCKET_OR_FILE_NOT_EXIST = 604,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_BadDigest = 605,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_CONNECTION_FAILED = 606,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_CORRUPT = 607,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_DIFF_MD5 = 608,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_DOWNLOADJOB_INPROGRESS = 609,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_DOWNLOAD_REQUEST_INITIATED = 610,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_EntityTooSmall = 611,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_FAILED = 612,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_FAIL_GET_FILE_PART = 613,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_FAIL_GET_FILE_SIZE = 614,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_FORBIDDEN = 615,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_INVALID_BUCKETNAME = 616,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_INVALID_CREDENTIAL = 617,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_INVALID_FILENAME = 618,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_INVALID_KEY = 619,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_InvalidPart = 620,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_InvalidPartOrder = 621,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_MD5SUM_VERIFICATION_FAILED_DOWNLOAD = 622,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_NAME_RESOLUTION_FAILURE = 623,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_NoSuchKey = 624,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_NoSuchUpload = 625,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_OPERATION_NOT_STARTED = 626,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_OPERATION_STARTED = 627,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_PART_DOWNLOAD_CANCELLED = 628,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_PART_UPLOAD_CANCELLED = 629,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_RequestTimeTooSkewed = 630,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_SUCCESS_BUTMD5NOTMATCH = 631,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_SUCCESS_BUTMD5_ETAG_NOTFOUND = 632,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_TIMEOUT = 633,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_UPLOAD_ABORT = 634,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_UPLOAD_REQUEST_INITIATED = 635,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AMZ_VERIFICATION_FAIL = 636,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eServerFunc", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eServerFunc : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RegisterUser = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LoginUser = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UpdateMachineInfo = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserConfig = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserConfigOrderId = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserMachines = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetAmazonCredentials = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetCountryIdFromIP = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetEmailExistStatus = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SendInvitation = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginFileBackup = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CommitFileBackup = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginFileSetBackup = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CommitFileSetBackup = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginDeltaFileBackup = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CommitDeltaFileBackup = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginDeltaFileSetBackup = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CommitDeltaFileSetBackup = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DeleteFilesById = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DeleteFilesByPath = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTree = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeList = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeByLevel = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeByLevelList = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeByNode = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeByNodeList = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetDirTreeByPathHashList = 26,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserFiles = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserFilesList = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserFilesListByDir = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserDeltaFiles = 30,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserDeltaFilesList = 31,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserDeltaFileSetList = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetFileSearchByName = 33,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserSmartBackupDetails = 34,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserSmartDirDetails = 35,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserSmartDirFiles = 36,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserSmartFilesList = 37,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GetUserSmartTypeFiles = 38,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SetRestoreLogs = 39,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eSettingKey", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eSettingKey : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UserID = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UserName = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Email = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Password = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UserMachineID = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ComputerName = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ComputerType = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllMachineInfo = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BucketName = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AWSAccessKey = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AWSSecretKey = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AWSSessionToken = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AWSRetryUrl = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WebserverRetryUrl = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ServerRetryNo = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ErrorCode = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Language = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LanguageCode = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EmailVerified = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EmailSentStatus = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllowRestore = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BackupUserMaxFileSize = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BackupFilesTotal = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CurrentSpace = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UsedSpace = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PlanDescription = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PurchaseDate = 26,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RegisterDate = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ConfigurationDate = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastLoginDate = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastBackupTime = 30,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eMachineType", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eMachineType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PC = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MAC = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MacBook = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            iPhone = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            iPad = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Android_Device = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Web_Uploads = 6,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.APP_ACTION", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum APP_ACTION : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UNPROCESSED = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ADD = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UPDATE = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            REMOVE = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            KEEP = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IGNORE = 5,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.enCheckUncheck", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum enCheckUncheck : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unchecked = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Checked = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eRegSubKeysIndependentOfVersion", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eRegSubKeysIndependentOfVersion : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Backup = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VisibleAgent = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.FlagsAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eSmartOptions", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eSmartOptions : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DESKTOP = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DOCUMENTS = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PICTURES = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MUSIC = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            VIDEOS = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FINANCIALS = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EBOOKs_AND_PDFs = 64,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BROWSER_DATA = 128,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CUSTOM_SELECTION = 256,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            All_SMART_SEL = 511,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.FILESTATUS", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum FILESTATUS : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_NEW = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FILE_DELETED = 5,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eFileState", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eFileState : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            NotDeleted = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Deleted = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eRestoreOptions", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eRestoreOptions : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Smart = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllVersion = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.CustomTypes", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum CustomTypes : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FRESH = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CUSTOMIZED = 1,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.RUN_MODE", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum RUN_MODE : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SQL_SERVER_ALWAYS_CONNECTED = 0,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.UserDirTypes", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum UserDirTypes : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Desktop = 0,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.DirectoryStatus", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum DirectoryStatus : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ACTIVE = 0,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.BackupType", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum BackupType : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SMART_BACKUP = 0,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eRb_Components", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eRb_Components : int {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RestoreManager = 0,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eRBProductId", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eRBProductId : int {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eLanguages", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eLanguages : int {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.ePromotionType", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum ePromotionType : int {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.ePlanType", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum ePlanType : int {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="cEnums.eMethods", Namespace="http://schemas.datacontract.org/2004/07/RightBackupService")]
        public enum eMethods : int {
        }
    }
}
