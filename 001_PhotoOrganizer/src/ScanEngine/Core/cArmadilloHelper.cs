/*
 * Wraps a native license-manager library whose functions are imported by ordinal, and turns their
 * raw results (BOOL, int, string pointers) into managed values. Almost every instance method calls
 * one import inside a try/catch. On any exception, including a missing library or entry point, it
 * logs through the utility object built in the constructor and returns a default: false, 0 or an
 * empty string. The license state itself lives in the native library, so the methods that change a
 * key (SetExpireKey, and IsValidKey when asked) follow the change with an environment refresh.
 * Separate pure switch methods map an eKeyActionToTake or ACTIVATION_MESSAGES value to expire and
 * registration decisions or to a localized message.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ScanEngine.Core
{
    /// <summary>
    /// Armadillo helper class
    /// </summary>
    public class cArmadilloHelper
    {
        /// <summary>
        /// Every DllImport below names this library, so Windows resolves it through the normal DLL
        /// search order when the first import is called, not when the class loads.
        /// </summary>
        public const string CONST_LIC_MANAGER_PATH = "aspsys.dll";

        /// <summary>
        /// Get the User String
        /// </summary>
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#2")]
        public static extern bool STGetUserString(int nIndex, byte[] bUserString, int nLength);
        /// <summary>
        /// Each import binds to an exported ordinal ("#n") rather than a name, so the managed
        /// method name is only a label. ExactSpelling stops the marshaler from probing A/W
        /// suffixes, and CharSet.Unicode passes string arguments as UTF-16. Ordinals skip #1, #7,
        /// #10 and #21, and #3 is declared further down.
        /// </summary>
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#4")]
        public static extern bool STSetUserString(int nIndex, string sUserString);
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#5")]
        public static extern bool ST_ARM_IsExpired();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#6")]
        public static extern bool ST_ExpireCurrentKey();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#8")]
        public static extern int ST_GetInstalledDays();
        /// <summary>
        /// Returns a raw pointer to a native string. UserKey reads it as the platform default
        /// string type, which is UTF-16 on Windows.
        /// </summary>
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#9")]
        public static extern IntPtr ST_GetKey();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#11")]
        public static extern int ST_GetTotalAllowedTrialPeriod();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#12")]
        public static extern IntPtr ST_GetUSER_NAME_PERMANENT();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#13")]
        public static extern IntPtr ST_GetUserName();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#14")]
        public static extern bool ST_InstallArmadilloCode(string strUserName, string strUserPass);
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#15")]
        public static extern bool ST_IsRegisteredVersion();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#16")]
        public static extern bool ST_IsRetailKey();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#17")]
        public static extern bool ST_SetDefaultArmadilloKey();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#18")]
        public static extern bool ST_UnInstallKey();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#3")]
        public static extern bool ST_UpdateEnviornment();
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#19")]
        public static extern bool ST_VerifyArmadilloKey(string strUserName, string strUserPass);
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#20")]
        public static extern IntPtr STGetEnvironmentvariable(string sUserString);
        /// <summary>
        /// The struct is passed by reference, so the native side can read the request fields and
        /// write its status fields and strings back into the caller's copy. The IntPtr is passed
        /// straight through as a callback pointer.
        /// </summary>
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#22", ThrowOnUnmappableChar = true)]
        public static extern bool CheckActivationStatus(ref ACTIVATION_DATA p, IntPtr prgCallBack);
        /// <summary>
        /// Unlike the other string-returning imports, this pointer is read as ANSI in
        /// GetHardwareHash.
        /// </summary>
        [DllImport(CONST_LIC_MANAGER_PATH, CharSet = CharSet.Unicode, ExactSpelling = true, EntryPoint = "#23", ThrowOnUnmappableChar = true)]
        public static extern IntPtr STGetHardwareHash();

        /// <summary>
        /// Sequential layout with a Unicode CharSet makes the managed field order match the native
        /// struct byte for byte. Reordering, adding or resizing fields changes the offsets the
        /// library writes to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ACTIVATION_DATA
        {
            /// <summary>
            /// Window handle as a pointer-sized value, 8 bytes in a 64-bit process and 4 in a
            /// 32-bit one, which shifts all later offsets between the two.
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// UnmanagedType.Bool marshals this as a 4-byte Win32 BOOL instead of a 1-byte value,
            /// keeping the following int fields aligned as the native side expects.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool b_forceActivationCheck;
            [MarshalAs(UnmanagedType.Bool)]
            public bool b_forceTakeAction;
            public int app_identifier;
            public int LanguageID;
            public int nRequestFlags;
            public int REGISTRATION_STATUS;
            public int ClientStatus;
            public int KeyStatus;
            public int GetNewActivationKey;
            public int nDaysRemaining;
            public int kti;
            public int rid;
            public int msgid;
            /// <summary>
            /// ByValTStr stores the string inline as a fixed buffer of SizeConst characters. With
            /// the Unicode CharSet this is 96 UTF-16 chars, or 192 bytes, so these seven buffers
            /// make up most of the struct's size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 96)]
            public string str_RegisteredKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string str_Version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 96)]
            public string str_NewActivationKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string str_AppRegistryPath;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string str_UserActivationCode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string str_UserEmailAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string str_AppDataFolder;
        }
        /// <summary>
        /// Result codes for an activation check. ActivateOnline returns the first and reports the
        /// third through its out status.
        /// </summary>
        public const int ACTIVATION_CHECK_FAILED = 0;
        public const int ACTIVATION_CHECK_SUCCESS = 1;
        public const int ACTIVATION_VERIFICATION_IN_PROCESS = 2;

        #region #Constructor(s)
        /// <summary>
        /// Shared by every wrapper's catch block to log the exception message. It is created in the
        /// constructor, so each instance logs through its own CUtils.
        /// </summary>
        private ScanEngine.Utils.CUtils m_oUtils;
        /// <summary>
        /// Constructor
        /// </summary>
        public cArmadilloHelper()
        {
            // Must run before any wrapper can fail, because every catch block dereferences this
            // field.
            m_oUtils = new ScanEngine.Utils.CUtils();
        }

        /// <summary>
        /// Get Hardware Hash
        /// </summary>
        /// <returns>String</returns>
        public string GetHardwareHash()
        {
            // Starts empty, so a null pointer or a thrown exception both yield an empty string.
            string sHardwareHash = string.Empty;
            try
            {
                // A zero pointer means the library returned no hash, and the conversion below is
                // skipped.
                IntPtr oIntPtr = STGetHardwareHash();
                if (oIntPtr != IntPtr.Zero)
                {
                    // Reads a null-terminated single-byte string, unlike UserName and UserKey,
                    // which read platform-default (UTF-16 on Windows) strings.
                    sHardwareHash = Marshal.PtrToStringAnsi(oIntPtr);
                    // Called on the returned pointer right after the string is copied out. An
                    // exception here is caught like the others, but sHardwareHash already holds
                    // the copied value and is still returned.
                    Marshal.Release(oIntPtr);
                }
            }
            catch (Exception ex)
            {

                // This overload of WriteToFile takes an empty first argument and the message
                // second, unlike the single formatted-string calls elsewhere.
                m_oUtils.WriteToFile("", ex.Message);
            }
            return sHardwareHash;
        }


        /// <summary>
        /// Returns true without reading or changing the struct or calling the library.
        /// </summary>
        public bool GetActivationStat(ref ACTIVATION_DATA oActivationstruct)
        {
            return true;
        }
        #endregion
        #region #Public method(s)
        /// <summary>
        /// This method checks for the key starting letters.
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns>This method strips all the starting alphabets.</returns>
        public string CheckAndRemovePrependedKey(string sKey)
        {
            // Upper-cases first, so prefix matching is case-insensitive and the returned key is
            // upper-case even when no prefix is stripped. This call sits outside the try, so a
            // null sKey throws out of the method instead of being logged.
            string newKey = sKey.ToUpper();
            try
            {
                // The three checks run in order on the progressively updated value, so a later
                // check sees the output of an earlier one. For example, "ste-1234" becomes
                // "STE-1234", fails the first two tests, and the third strips four characters to
                // give "1234".
                if (newKey.StartsWith("STL-") && newKey.Length > 3)
                    newKey = newKey.Substring(3);
                // The length guards keep Substring within range. A key exactly equal to a prefix,
                // such as "STE-", has length 4, fails the > 4 test, and comes back unchanged.
                if (newKey.StartsWith("STL") && newKey.Length > 4)
                    newKey = newKey.Substring(4);
                if (newKey.StartsWith("STE-") && newKey.Length > 4)
                    newKey = newKey.Substring(4);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0}-{1}", this, ex.Message));
            }
            return newKey;
        }
        /// <summary>
        /// Online activation is not performed; the check is always reported as failed and still in process.
        /// </summary>
        /// <returns>returns ACTIVATION_CHECK_FAILED.</returns>
        public int ActivateOnline(string sKey, IntPtr oHandle, int LanguageID, ScanEngine.Core.cCoreEnums.eVerificationTime oVerificationTime, out ScanEngine.Core.cCoreEnums.eKeyActionToTake oKeyStatus, out int eServiceReturnStatus, out int nMsgid)
        {
            // All three out parameters are assigned before returning, as C# requires, so callers
            // get KEY_RESERVED, an in-process service status and message id 0.
            nMsgid = 0;
            oKeyStatus = ScanEngine.Core.cCoreEnums.eKeyActionToTake.KEY_RESERVED;
            eServiceReturnStatus = cArmadilloHelper.ACTIVATION_VERIFICATION_IN_PROCESS;
            return ACTIVATION_CHECK_FAILED;
        }
        
        /// <summary>
        /// Returns true only for the five KEY_BAD_EXPIRE_IT variants and
        /// KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION. The first eleven listed values, and any value
        /// not listed, keep the initial false.
        /// </summary>
        public bool IsKeyNeedToExpire(ScanEngine.Core.cCoreEnums.eKeyActionToTake nReturnStatus)
        {
            bool bNeedToExpireKey = false;
           
            // With no default branch, any enum value added later falls through unchanged and
            // returns false until it is added to a case list.
            switch (nReturnStatus)
            {
                case cCoreEnums.eKeyActionToTake.KEY_RESERVED:
                case cCoreEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
                case cCoreEnums.eKeyActionToTake.SET_DEFAULT_KEY:
                case cCoreEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
                case cCoreEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
                    bNeedToExpireKey = false;
                    break;
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
                    bNeedToExpireKey = true;
                    break;
            }

           
            return bNeedToExpireKey;
        }

        /// <summary>
        /// To Allow the registration or not , based on the return status
        /// </summary>
        /// <param name="nReturnStatus">Return status from server</param>
        /// <returns>true or false</returns>
        public bool IsKeyAllowedToRegister(ScanEngine.Core.cCoreEnums.eKeyActionToTake nReturnStatus)
        {
            // Starts true, so any value not named in either case group is allowed to register.
            bool bKeyAllowedToRegister = true;
           
            switch (nReturnStatus)
            {
                case cCoreEnums.eKeyActionToTake.KEY_RESERVED:
                case cCoreEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
                case cCoreEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
                case cCoreEnums.eKeyActionToTake.SET_DEFAULT_KEY:
                case cCoreEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
                case cCoreEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
                    bKeyAllowedToRegister = true ;
                    break;

                // Every KEY_BAD_* value plus KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION blocks
                // registration, including the non-expiring ones such as KEY_BAD_DO_NOTHING, which
                // IsClientAllowedToRegister still allows.
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
                    bKeyAllowedToRegister = false;
                    break;
            }
            
            return bKeyAllowedToRegister;
        }
        /// <summary>
        /// Returns false for exactly the six values for which IsKeyNeedToExpire returns true, and
        /// true for every other value including unlisted ones. The two methods are complements, so
        /// a case moved in one should be mirrored in the other.
        /// </summary>
        public bool IsClientAllowedToRegister(cCoreEnums.eKeyActionToTake nReturnStatus)
        {
            bool bAllowClient = true;
           
            switch (nReturnStatus)
            {
                case cCoreEnums.eKeyActionToTake.KEY_RESERVED:
                case cCoreEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
                case cCoreEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
                case cCoreEnums.eKeyActionToTake.SET_DEFAULT_KEY:
                case cCoreEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
                case cCoreEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
                    bAllowClient = true;
                    break;
                // These bad-key statuses do not expire the key, so the client stays allowed here
                // even though IsKeyAllowedToRegister rejects the key for them.
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
                    bAllowClient = true;
                    break;
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
                    bAllowClient = false;
                    break;
            }
            
            return bAllowClient;
        }
        /// <summary>
        /// Get Error Message from Client based on Key Return Status
        /// </summary>
        /// <param name="nReturnStatus"></param>
        /// <returns>Error message string</returns>
        public string GetKeyErrorMessage(ScanEngine.Core.cCoreEnums.eKeyActionToTake nReturnStatus)
        {
            string strServerKey = string.Empty;
           
            // Every bad-key status shares one illegal-copy message, the do-not-register status has
            // its own, and the good or neutral statuses leave the result empty.
            switch (nReturnStatus)
            {
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DO_NOTHING:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_SHOW_MSG_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_ONLY_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_OPEN_BROWSER:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_DOWNLOAD_EXE_AND_EXEC_SILENT:
                case cCoreEnums.eKeyActionToTake.KEY_BAD_EXPIRE_IT_DOWNLOAD_EXE_AND_EXEC_SILENT:
                    // The resource key is passed exactly as written, including its embedded space.
                    // Renaming the resource entry would require changing this literal too.
                    strServerKey = QuareRel.Engine.cResourceManager.LoadString("XST_USING_ILLEGAL_COPY_KEY_NOT_SUPPLIED_BY LanvaTo");
                    break;
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_BUT_DO_NOT_ALLOW_REGISTRATION:
                    strServerKey = QuareRel.Engine.cResourceManager.LoadString("XST_MSG_KEY_BAD_DO_NOT_REGISTER");
                    break;
                case cCoreEnums.eKeyActionToTake.EXTEND_KEY_EXPIRY_DAYS:
                case cCoreEnums.eKeyActionToTake.INSTALL_A_NEW_KEY:
                case cCoreEnums.eKeyActionToTake.KEY_EVERYTHING_OK:
                case cCoreEnums.eKeyActionToTake.KEY_GOOD_CONTINUE:
                case cCoreEnums.eKeyActionToTake.KEY_RESERVED:
                case cCoreEnums.eKeyActionToTake.GET_AND_INSTALL_A_NEW_KEY_ONBASEOF_CURRENT_KEY:
                case cCoreEnums.eKeyActionToTake.SET_DEFAULT_KEY:
                    // An empty return means no message should be shown for these statuses.
                    break;
                // Any value outside the listed cases, such as an out-of-range integer cast to the
                // enum, is reported as a connectivity problem instead of an empty message.
                default:
                    strServerKey = QuareRel.Engine.cResourceManager.LoadString("IDS_KEY_CONECTIVITY_ISSUES");
                    break;
            }
           
            return strServerKey;
        }
        /// <summary>
        /// Method to get the Activation message.
        /// </summary>
        /// <param name="oMsg">cCoreEnums.ACTIVATION_MESSAGES</param>
        public string GetActivationMessege(ScanEngine.Core.cCoreEnums.ACTIVATION_MESSAGES oMsg)
        {
            // First set a default message
            string sAcMessage = string.Empty;
            // This is the value actually returned. The reserved, OK and continue cases, and any
            // enum value not in the switch, leave it empty.
            string strMessageFromMessage = string.Empty;
            try
            {
               
                // Each problem status maps to exactly one resource string id. A new
                // ACTIVATION_MESSAGES value gets an empty message until a case is added.
                switch (oMsg)
                {
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_RESERVED:
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_EVERYTHING_OK:
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_GOOD_CONTINUE:
                        {
                            strMessageFromMessage = string.Empty;
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_PIRATED:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_PIRATED");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_FALSE:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_IS_WRONG");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_BLOCKED:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_HASBLOCKED");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_REFUND:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_HAS_REFUNED");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_EXPIRED:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_HAS_EXPIRED");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_LIMIT_EXCEEDED:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_LIMIT_IS_EXCEED");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_ALREADY_NOT_IN_DB:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_ALREDY_NOT_IN_DATABASE");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_KEY_FOUND_FOR_OTHER_PRODUCT:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_KEY_FOUND_FOR_OTHER_PRODUCT");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_AUTO_EXPIRE_AFTER_TIME:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_AUTO_EXPIRE_AFTER_TIME");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_REFUND:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_REFUND");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_CHARGEBACK:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_CHARGEBACK");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_EXCEED_DOWNLOAD:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_EXCEED_DOWNLOAD");
                        }
                        break;
                    case cCoreEnums.ACTIVATION_MESSAGES.MSG_MISUSED:
                        {
                            strMessageFromMessage = QuareRel.Engine.cResourceManager.LoadString("IDS_MSG_MISUSED");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get user Message, ErrorTrace : {0}", ex.Message));
            }
            return strMessageFromMessage;
        }

        /// <summary>
        /// To check the application registration
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsRegistered()
        {
            bool bRegistered = false;
            try
            {
                // Any exception here, including a missing library or ordinal, is logged and
                // reported as not registered, so callers cannot tell a failure from an
                // unregistered copy.
                bRegistered = ST_IsRegisteredVersion();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get Application Registration stat, ErrorTrace : {0}", ex.Message));
            }
            return bRegistered;
        }

        /// <summary>
        /// Get User Name
        /// </summary>
        /// <returns></returns>
        public string UserName()
        {
            string strUserName = string.Empty;
            try
            {
                // A zero pointer leaves the name empty, the same result as a failure.
                IntPtr oIntPtr = ST_GetUserName();
                if (oIntPtr != IntPtr.Zero)
                {
                    // PtrToStringAuto reads UTF-16 on Windows, matching the Unicode imports, and
                    // copies the characters up to the first null.
                    strUserName = Marshal.PtrToStringAuto(oIntPtr);
                    Marshal.Release(oIntPtr);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get Username , ErrorTrace  : {0}", ex.Message));
            }
            return strUserName;
        }

        /// <summary>
        /// Days installed
        /// </summary>
        /// <returns></returns>
        public long DaysInstalled()
        {
            long triallDays = 0L;
            try
            {
                // The native int widens to long without loss. A failure leaves 0, which is
                // indistinguishable from a fresh install.
                triallDays = ST_GetInstalledDays();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("", ex.Message);
            }
            return triallDays;
        }

        /// <summary>
        /// UserKey
        /// </summary>
        /// <returns></returns>
        public string UserKey()
        {
            string sUserKey = string.Empty;
            try
            {
                // Unlike UserName, the pointer is only converted here and nothing further is done
                // with it after the copy.
                IntPtr oIntPtr = ST_GetKey();
                if (oIntPtr != IntPtr.Zero)
                {
                    sUserKey = Marshal.PtrToStringAuto(oIntPtr);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get userkey , ErrorTrace : {0}", ex.Message));
            }
            return sUserKey;
        }

        /// <summary>
        /// Days left
        /// </summary>
        /// <returns></returns>
        public long DaysLeft()
        {
            // Starts at 0, so a failed call reports no days left.
            int totalAllowedTrialPeriod = 0;
            try
            {
                // Returns the library's total allowed trial period exactly as reported, the same
                // call TotalAllowedTrialPeriod makes, with no subtraction of DaysInstalled.
                totalAllowedTrialPeriod = ST_GetTotalAllowedTrialPeriod();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get allowed trail days , ErrorTrace : {0}", ex.Message));
            }
            return totalAllowedTrialPeriod;
        }

        /// <summary>
        /// Expired
        /// </summary>
        /// <returns></returns>
        public bool Expired()
        {
            bool bExpired = false;
            try
            {
                // A failure is logged and reported as not expired.
                bExpired = ST_ARM_IsExpired();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get expiry stat , ErrorTrace : {0}", ex.Message));
            }
            return bExpired;
        }

        /// <summary>
        /// Set expire key
        /// </summary>
        /// <returns></returns>
        public bool SetExpireKey()
        {
            bool bSetExpireKey = false;
            try
            {
                // The result returned to the caller is the expiry call's.
                bSetExpireKey = ST_ExpireCurrentKey();
                // Refreshes the library's environment so the expired state is visible to later
                // queries. Its own return value is ignored, and if the expiry call throws, this
                // line is skipped.
                ST_UpdateEnviornment();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to set expire key , ErrorTrace : {0}", ex.Message));
            }
            return bSetExpireKey;
        }

        /// <summary>
        /// Install Key
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="sKey"></param>
        /// <param name="bInstallOnExit"></param>
        /// <returns></returns>
        public bool InstallKey(string sName, string sKey, bool bInstallOnExit)
        {
            bool bInstalled = false;
            try
            {
                // The name and key are passed as UTF-16 strings to the install ordinal. The return
                // value is whatever the library reports, or false when the call throws.
                bInstalled = ST_InstallArmadilloCode(sName, sKey);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to install key , ErrorTrace : {0}", ex.Message));
            }
            return bInstalled;
        }

        /// <summary>
        /// Unistall Key
        /// </summary>
        /// <returns></returns>
        public bool UninstallKey()
        {
            bool bUninstalled = false;
            try
            {
                // Returns the library's result, or false if the call throws.
                bUninstalled = ST_UnInstallKey();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to un-install key , ErrorTrace : {0}", ex.Message));
            }
            return bUninstalled;
        }

        /// <summary>
        /// To check for valid key
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="sKey"></param>
        /// <param name="bUpdateEnvironment"></param>
        /// <returns></returns>
        public bool IsValidKey(string sName, string sKey, bool bUpdateEnvironment)
        {
            bool bIsValid = false;
            try
            {
                // The key is checked first. The environment refresh runs only when requested and
                // only if the verify call did not throw, and its result does not affect the
                // returned value.
                bIsValid = ST_VerifyArmadilloKey(sName, sKey);
                if (bUpdateEnvironment)
                    ST_UpdateEnviornment();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to verify the keys , ErrorTrace : {0}", ex.Message));
            }
            return bIsValid;
        }

        /// <summary>
        /// To update the environment
        /// </summary>
        /// <returns></returns>
        public bool UpdateEnvironment()
        {
            bool bEnviUpdated = false;
            try
            {
                // Exposes the same refresh used inside SetExpireKey and IsValidKey for callers
                // that change license state another way.
                bEnviUpdated = ST_UpdateEnviornment();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to update the environments , ErrorTrace : {0}", ex.Message));
            }
            return bEnviUpdated;
        }

        /// <summary>
        /// To get the user string
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="sUserString"></param>
        /// <param name="nLength"></param>
        /// <returns></returns>
        public bool GetUserString(int nIndex, out string sUserString, int nLength)
        {
            // Both locals start at their failure values, so a false native result or any exception
            // yields false and an empty string through the out parameter.
            bool getSuccess = false;
            string _sUserString = string.Empty;
            try
            {
                // The caller decides the buffer size in bytes, and the native call is told the
                // same length. A negative nLength makes the allocation throw, which is caught and
                // returns false.
                byte[] tmp_UserString = new byte[nLength];
                getSuccess = STGetUserString(nIndex, tmp_UserString, nLength);
                if (getSuccess)
                {
                    // Decodes the whole buffer, including any unused trailing zero bytes, with the
                    // process default encoding.
                    _sUserString = Encoding.Default.GetString(tmp_UserString);
                    if (!string.IsNullOrEmpty(_sUserString))
                        _sUserString = _sUserString.Trim(new char[1]);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get user String , ErrorTrace : {0}", ex.Message));
            }
            // The out parameter is assigned only after the try/catch, so it is set on every path,
            // as C# requires.
            sUserString = _sUserString;
            return getSuccess;
        }

        /// <summary>
        /// To set the user string
        /// </summary>
        /// <param name="nIndex">int</param>
        /// <param name="sUserString">string</param>
        /// <returns>true if succesfully set value</returns>
        public bool SetUserString(int nIndex, string sUserString)
        {
            bool bOk = false;
            try
            {
                // The string is passed as UTF-16 per the import's CharSet, while GetUserString
                // decodes with the default encoding. A value written here may read back
                // differently unless the library converts it.
                bOk = STSetUserString(nIndex, sUserString);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to set UserString , ErrorTrace : {0}", ex.Message));
            }
            return bOk;
        }

        /// <summary>
        /// Total allowed trial in days
        /// </summary>
        /// <returns>long</returns>
        public long TotalAllowedTrialPeriod()
        {
            long period = 0L;
            try
            {
                // Same ordinal as DaysLeft, widened from int to long. Both methods return the same
                // number.
                period = ST_GetTotalAllowedTrialPeriod();
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get Allowed trial days , ErrorTrace : {0}", ex.Message));
            }
            return period;
        }

        /// <summary>
        /// Get Environment variable value
        /// </summary>
        /// <param name="sEnvName">Environment variable name</param>
        /// <returns>String</returns>
        public string GetEnvironmentVariable(string sEnvName)
        {
            string sEnvVarValue = string.Empty;
            try
            {
                // The variable name is handed to the library and resolved there, not through the
                // process environment. A zero pointer leaves the result empty.
                IntPtr oIntPtr = STGetEnvironmentvariable(sEnvName);
                if (oIntPtr != IntPtr.Zero)
                {
                    // Copies the characters up to the first null as a platform-default (UTF-16 on
                    // Windows) string.
                    sEnvVarValue = Marshal.PtrToStringAuto(oIntPtr);
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(string.Format("{0} - Failed to get environment variable , ErrorTrace : {0}", ex.Message));
            }
            return sEnvVarValue;
        }
        #endregion


    }
}
