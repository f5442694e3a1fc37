/*
 * Status codes passed between the client and a web service, grouped by numeric range: client-side
 * failures from 0 to 64, account and license states from 100 to 110, SUCCESS at 200,
 * service-internal errors from 213 to 236, and HTTP-style request errors from 400 to 405. Each
 * member carries EnumMember for data-contract serialization, so the member name is part of the
 * serialized form and renaming one changes it.
 */
using System.Runtime.Serialization;

namespace PhotoOrganizer
{
    /// <summary>
    /// Declaration order does not follow numeric order, because every value is explicit; the user
    /// block at 100 is declared after the 400 block without changing any number.
    /// </summary>
    public enum eErrorCodes : int
    {
        // General errors from client
        [EnumMember]
        NONE = 0,
        /// <summary>
        /// Numbers such as 1 to 3 and 8 to 11 are left unassigned; casting such an int to this enum
        /// still succeeds, but Enum.IsDefined reports false.
        /// </summary>
        [EnumMember]
        RENAME_FILE = 4,
        [EnumMember]
        DELETE_FILE = 5,
        [EnumMember]
        DELETE_FILE_COMPLETED = 6,
        [EnumMember]
        FAILED_PROCESS_ALREADY_RUNNING = 7,
        [EnumMember]
        CANCELLED = 12,
        [EnumMember]
        FAILED_FILE_NOT_FOUND = 15,
        [EnumMember]
        FAILED_SCAN_INPUT_FILE_NOT_FOUND = 16,
        [EnumMember]
        CLIENT_FILE_ACCESS_DENIED = 17,
        [EnumMember]
        CLIENT_DIRECTORY_ACCESS_DENIED = 18,
        [EnumMember]
        CLIENT_DIRECTORYNOTFOUNDEXCEPTION = 19,
        [EnumMember]
        CLIENT_FILE_SHARING_VOILATION = 22,
        [EnumMember]
        CIIENT_FILENOTFOUNDEXCEPTION = 24,
        [EnumMember]
        NO_CLIENT_DISK_SPACE_FILE = 50,
        [EnumMember]
        NO_CLIENT_DISK_SPACE = 51,
        [EnumMember]
        CLIENT_PATH_TOO_LONG = 52,
        [EnumMember]
        CLIENT_FAILED = 53,
        [EnumMember]
        FAILED = 55,
        [EnumMember]
        OPERATION_TIME_OUT = 56,
        [EnumMember]
        REQUEST_ALREADY_IN_PROCESS = 57,
        [EnumMember]
        CLIENT_FAILED_TO_CREATE_FILE = 58,
        [EnumMember]
        CLIENT_INTRUPTED_LOW_BATTARY = 59,
        [EnumMember]
        CLIENT_INTRUPTED_NOT_ON_POWER = 60,
        [EnumMember]
        CLIENT_SERVICE_NOT_RUNNING = 61,
        [EnumMember]
        CLIENT_RESTORE_CANCELED = 62,
        [EnumMember]
        CLIENT_SLOW_INTERNET = 63,
        [EnumMember]
        CLIENT_INTERNET_FOUND = 64,

        // Success codes
        [EnumMember]
        SUCCESS = 200,

        // REST WEB service errors
        [EnumMember]
        BAD_REQUEST = 400,
        [EnumMember]
        UNAUTHORIZED = 401,
        /// <summary>
        /// INVALID_PWD reuses 402, which HTTP assigns to Payment Required, so a raw HTTP status
        /// cast to this enum reads as a password error.
        /// </summary>
        [EnumMember]
        INVALID_PWD = 402,
        [EnumMember]
        FORBIDDEN = 403,
        [EnumMember]
        NOT_FOUND = 404,
        [EnumMember]
        NOT_ALLOWED = 405,

        // Users related issues
        [EnumMember]
        USER_NOT_VALID = 100,
        [EnumMember]
        USER_ALREADY_REGISTERED = 101,
        [EnumMember]
        USER_MACHINE_INFO_NOT_EXIST = 102,
        [EnumMember]
        USER_QUOTA_EXCEEDED = 103,
        [EnumMember]
        USER_ACCOUNT_INACTIVE = 104,
        [EnumMember]
        STATUS_EVAL_VERSION_EXPIRED = 105,
        [EnumMember]
        STATUS_SUBSCRIPTION_EXPIRED = 106,
        [EnumMember]
        STATUS_SUBSCRIPTION_ACTIVATION_FAILED = 107,
        [EnumMember]
        STATUS_EVAL_PERIOD_REMAINING = 108,
        [EnumMember]
        STATUS_SUBSCRIPTION_REMAINING = 109,
        [EnumMember]
        STATUS_MORE_LICENSE = 110,

        // Internal errors from web service
        [EnumMember]
        ERROR_CREATING_DIRECTORY = 213,

        /// <summary>
        /// Although these are numbered within 200 to 299, they denote service errors, not success.
        /// </summary>
        [EnumMember]
        NO_POST_DATA_FOUND = 220,
        [EnumMember]
        UNKNOWN_ERROR = 221,
        [EnumMember]
        NO_INTERNET_CONNECTION = 222,
        [EnumMember]
        INVALID_DATA = 226,

        [EnumMember]
        CLIENT_COMMUNICATION_FAILED = 236,
    }
}
