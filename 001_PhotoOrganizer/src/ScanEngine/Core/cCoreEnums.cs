namespace ScanEngine.Core
{
    /// <summary>
    /// Enums of the scan engine core: key activation results and file kinds. The update server
    /// choice is cClientEnum.eCheckForUpdateType.
    /// </summary>
    public class cCoreEnums
    {
        /// <summary>
        /// What the activation service says to do with the installed key.
        /// </summary>
        public enum eKeyActionToTake
        {
            KEY_RESERVED = 0,
            KEY_EVERYTHING_OK,
            KEY_GOOD_CONTINUE,
            KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION,
            KEY_BAD_DO_NOTHING,
            KEY_BAD_ONLY_SHOW_MSG,
            KEY_BAD_ONLY_OPEN_BROWSER,
            KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT,
            KEY_BAD_EXPIRE_IT,
            KEY_BAD_EXPIRE_IT_SHOW_MSG,
            KEY_BAD_EXPIRE_IT_OPEN_BROWSER,
            KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER,
            KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT,
            INSTALL_A_NEW_KEY,
            SET_DEFAULT_KEY,
            GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY,
            EXTEND_KEY_EXPIRY_DAYS
        }

        /// <summary>
        /// Message the activation service sends with its answer.
        /// </summary>
        public enum ACTIVATION_MESSAGES
        {
            MSG_KEY_RESERVED = 0,
            MSG_KEY_EVERYTHING_OK,
            MSG_KEY_GOOD_CONTINUE,
            MSG_KEY_PIRATED,
            MSG_KEY_FALSE,
            MSG_KEY_BLOCKED,
            MSG_KEY_REFUND,
            MSG_KEY_EXPIRED,
            MSG_KEY_LIMIT_EXCEEDED,
            MSG_KEY_ALREADY_NOT_IN_DB,
            MSG_KEY_FOUND_FOR_OTHER_PRODUCT,
            MSG_AUTO_EXPIRE_AFTER_TIME,
            MSG_REFUND,
            MSG_CHARGEBACK,
            MSG_EXCEED_DOWNLOAD,
            MSG_MISUSED
        }

        /// <summary>
        /// When the key is verified.
        /// </summary>
        public enum eVerificationTime
        {
        }

        /// <summary>
        /// Whether a file is an executable image, found from its header or only from its
        /// extension.
        /// </summary>
        public enum eFileType
        {
            NONPE = 0,
            PE = 1,
            PE_BY_EXT = 2
        }

        public enum eThreatLevel
        {
        }

        /// <summary>
        /// Internet Explorer setting held by a cIESetting.
        /// </summary>
        public enum eWebBrowserSettings
        {
        }
    }
}
