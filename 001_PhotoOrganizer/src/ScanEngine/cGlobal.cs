/*
 * Holds process-wide state for the scan engine's UI: account, licence and space figures, shared
 * fonts, and settings that are read lazily from the registry and app.config. It also builds
 * outgoing web links and offers registry helpers, extension lookup tables and language selection.
 * The static field initializers run first, in textual order, and then the static constructor
 * builds the two extension dictionaries, resets the exclude list, derives the sync folder and
 * copies the backup client manager reference. The URL properties cache the first non-empty value
 * they find, and CombineUrl reads them, so the registry is read on first use rather than at
 * startup. LoadStringsFromINI must run before anything that reads CurrentLangSettings.
 */
using TalreLinUI.Properties;
using PhotoOrganizer;
using PhotoOrganizerCore;
using QuareRel;
using QuareRel.Engine;
using ScanEngine.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;

namespace ScanEngine
{
    /// <summary>
    /// Every member is static, so this state lasts for the process and is shared by all threads.
    /// Only three flags are declared volatile (b_SCAN_STARTED, m_bSilentApp and
    /// m_AskMessageForOpenURLUpdate); the other fields get no cross-thread visibility guarantee.
    /// </summary>
    public static class cGlobal
    {
        #region Cloud Setup and subscription details

        public static int nTotalFreeCloudSpace = 0;
        public static int nNoOfLastBkpHour = 1;

        public static string sTotalUsedSpace = "";
        public static string sFreeSpaceLeft = "";
        /// <summary>
        /// Kept as a double, separate from the string forms sTotalUsedSpace and sFreeSpaceLeft, so
        /// it can be compared numerically. Nothing in this class sets it.
        /// </summary>
        public static double nUsedSpacePercentage = 0.0;

        public static string sUserLoginName = "";
        public static string sUserEMailID = "";
        public static string sPasswordHash = "";
        public static string sUserPhoneNo = "";

        public static string sRegisteredDate = "";
        /// <summary>
        /// Nullable, so "no date known" is null rather than DateTime.MinValue. The same holds for
        /// the login, backup, purchase and renewal dates below.
        /// </summary>
        public static DateTime? dtRegisteredDate = null;
        public static DateTime? dtLastLoginDate = null;
        public static DateTime? dtLastBackupDate = null;
        public static DateTime? dtPurchaseDate = null;

        public static long TotalFileBackedUp = 0;
        public static long FilesRemaining = 0;

        // NEW LICENSE MANAGEMENT PROPS
        private static long m_nTotalSelectedSpace = 0;
        /// <summary>
        /// The backing field m_nTotalSelectedSpace is also read directly by CombineUrl and goes
        /// into the encrypted auto-login payload. A value set here therefore shows up in the next
        /// auto-login link.
        /// </summary>
        public static long TotalSelectedSpace { get => m_nTotalSelectedSpace; set => m_nTotalSelectedSpace = value; }

        private static long m_nTotalSelectedCount = 0;
        public static long TotalSelectedCount { get => m_nTotalSelectedCount; set => m_nTotalSelectedCount = value; }

        public static long nMachineId = 0;
        public static int nFirstLaunchComplete = 0;

        public static bool bLauchedFromSilentScan = false;

        public static long TotalSpace = 0;
        public static long UsedSpace = 0;
        public static long FreeSpace = 0;

        /// <summary>
        /// Both drive lists start as null and nothing in this class creates them, so any reader
        /// must handle null.
        /// </summary>
        public static List<QuareRel.Engine.DataParser.cDriveFileDetails> LsCustomDriveFileCount = null;
        public static List<QuareRel.Engine.DataParser.cDriveFileDetails> LsCustomDriveFileSizeExclusion = null;
        public static string sLastBackupText = string.Empty;
        public static string sLastRestoreText = string.Empty;

        public static int nLastBackupState = 1;
        public static int nLastRestoreState = 1;

        /// <summary>
        /// The product is evaluated left to right. 10*1024*1024 stays an int (10,485,760). Only the
        /// last factor, 1024L, widens the result to long, giving 10,737,418,240 bytes without int
        /// overflow.
        /// </summary>
        public static long FREE_TELEPHONIC_SUPPORT_SPACE = 10 * 1024 * 1024 * 1024L;// 10GB
        public static int nDeleteYourDataAfterDays = 60;
        public static int nMaxNoOfTrialDays = 15;
        public static int nPromptNagWhenDaysLeft = 5;
        public static int nPromptDiscountPNagWhenDaysLeft = 15;
        public static int nPromptNagWhenSpaceUsed = 90;

        public static long nTotalSelectedFileCount = 0;

        public static DateTime? dtNextRenewalDate = null;
        public static int MoneyBackGauranteeDays = 30;
        #endregion

        public static bool bInvalidUser = false;

        /// <summary>
        /// A font family name taken from resources. Every Font below uses GraphicsUnit.Pixel, so
        /// each size is a count of device pixels, not points.
        /// </summary>
        static string sFontSegoeUI = Resources.SegUilight;

        public static Font gfntSegoeUI13_1Bold = new Font(sFontSegoeUI, 13f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI11 = new Font(sFontSegoeUI, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI11Bold = new Font(sFontSegoeUI, 11f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI12 = new Font(sFontSegoeUI, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI13 = new Font(sFontSegoeUI, 13f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI13UL = new Font(sFontSegoeUI, 12f, FontStyle.Underline, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI13Bold = new Font(sFontSegoeUI, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI18 = new Font(sFontSegoeUI, 18f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI18Bold = new Font(sFontSegoeUI, 18f, FontStyle.Bold, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI25 = new Font(sFontSegoeUI, 25f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI24 = new Font(sFontSegoeUI, 24f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI15 = new Font(sFontSegoeUI, 15f, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font gfntSegoeUI15Bold = new Font(sFontSegoeUI, 15f, FontStyle.Bold, GraphicsUnit.Pixel);


        public static int nWzLastSelectedRdo_BackupType = 0;

        /// <summary>
        /// Starts as a localized resource prompt and holds display text, not a number.
        /// </summary>
        public static string sTotalSize = Resources.sPleaseSelectAFolder;
        public static int nSelectedOptions = 478;

        public static bool bLaunchBackup = false;
        /// <summary>
        /// Default backup selection, used until something else assigns this field.
        /// </summary>
        public static IPCCommunication.eBackupSelType nSelectedBackupType = IPCCommunication.eBackupSelType.SmartBackupFull;
        public static string sCurrentDesktopPath = string.Empty;
        public static string sSyncFolderPath = string.Empty;

        /// <summary>
        /// Null until RefreshObjects runs, which the static constructor does. RefreshObjects
        /// replaces the list on each call.
        /// </summary>
        public static List<string> slstExcludeFilePath = null;

        //Initializes backup client manager
        public static cBackupClientManager oBackupClientManager = null;

        public static bool bDoNotStartRestore = false;

        public static Dictionary<string, object> oUserInfo = null;
        public static List<QuareRel.RightBackupClient.cUserMachines> oUserMachineInfo = null;

        /// <summary>
        /// Computed once at type initialization, which means PhotoOrganizer.cGlobal is touched at
        /// that point. The "Global\" prefix puts a named kernel object in the machine-wide
        /// namespace, so it is visible across sessions. The product part comes from the
        /// AssemblyProduct attribute.
        /// </summary>
        public static string sAppMutexName = string.Format("Global\\{0}_{1}_AppMutex", GetCompanyName(), GetProductNameFromDesc());

        /// <summary>
        /// Must be initialized by this field initializer before the static constructor body runs.
        /// The catch blocks in CreateDictFileExt_FileType and CreateDictFileExt_Image, both called
        /// from that constructor, log through oUtils.
        /// </summary>
        public static Utils.CUtils oUtils = new Utils.CUtils();

        public static string DATABASE_PATH = string.Empty;
        public static string LOG_FOLDERNAME = "logs";
        public static string COMPRESSED_FILE_EXT = ".Z";

        /// <summary>
        /// Application.UserAppDataPath is a per-user folder that includes the company, product and
        /// version, so this log folder changes with each version.
        /// </summary>
        public static string FILE_PATH = PathEx.Combine(Application.UserAppDataPath, "zLog");

        public static bool ALLOW_APPLICATION_TO_CLOSE = false;

        public static bool ALLOW_ONLINE_ACTIVATION = true;

        public static string DATABASE_DIR_APP_NAME = "PhotoOrganizer";
        public static string ASO_EXE = "PhotoOrganizerScanEngine.exe";
        /// <summary>
        /// Concatenated once at type initialization. Changing ASO_EXE or DATABASE_DIR_APP_NAME
        /// later does not update this key or the two that follow.
        /// </summary>
        public static string HKCU_ASO_ROOTKEY = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION\" + ASO_EXE;
        public static string HKCU_ASP_ROOTKEY = @"Software\" + DATABASE_DIR_APP_NAME;
        /// <summary>
        /// The HKCU_ASO_ROOTKEY string with "\.Default" appended.
        /// </summary>
        public static string HKCU_ASO_PATH = HKCU_ASO_ROOTKEY + @"\.Default";


        public static bool FORCE_APP_CLOSE = false;

        public static string OFFLINE_ACTIVATION_WEBURL = Resources.sWebPathOfflineActivation;

        /// <summary>
        /// Static field initializers have already run when this body starts. The dictionaries are
        /// built first, so GetImageKeyFromFilePath and ExtractIconFromImage can use them once the
        /// type is usable.
        /// </summary>
        static cGlobal()
        {
            CreateDictFileExt_FileType();
            CreateDictFileExt_Image();
            RefreshObjects();
            // Path.Combine runs before expansion. "%USERPROFILE%" joined with the assembly
            // Description becomes "<profile folder>\<Description>" once the variable is expanded.
            sSyncFolderPath = Environment.ExpandEnvironmentVariables(PathEx.Combine("%USERPROFILE%", GetProductName()));
            // Copies whatever reference cGlobalSettings holds at that moment. If cGlobalSettings
            // later replaces its manager, this field still points to the earlier one.
            oBackupClientManager = cGlobalSettings.oBackupClientManager;
        }

        /// <summary>
        /// Creates a new empty exclude list rather than clearing the old one. Code that kept a
        /// reference to the previous list keeps its old contents.
        /// </summary>
        public static void RefreshObjects()
        {
            try
            {
                slstExcludeFilePath = new List<string>();
            }
            catch (Exception)
            {
            }
        }

        #region Config URLs
        private static string m_strCONTROL_PANEL_URL = String.Empty;

        /// <summary>
        /// Lazy, cached read. The per-machine common app-data registry value is tried first, then
        /// the app.config key. An empty string counts as "not loaded", so if neither source has a
        /// value, every get reads both again. Assigning a value overrides both sources, and
        /// assigning empty makes the next get resolve again.
        /// </summary>
        public static string CONTROL_PANEL_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strCONTROL_PANEL_URL))
                {
                    // Convert.ToString turns a null result (missing key) into an empty string,
                    // which lets the app.config fallback run.
                    m_strCONTROL_PANEL_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("CONTROL_PANEL_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_strCONTROL_PANEL_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["CONTROL_PANEL_URL"])))
                    {
                        m_strCONTROL_PANEL_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["CONTROL_PANEL_URL"]);
                    }
                }
                return m_strCONTROL_PANEL_URL;
            }
            set
            {
                m_strCONTROL_PANEL_URL = value;
            }
        }

        private static string m_strFEEDBACK_URL = String.Empty;

        /// <summary>
        /// Resolved the same way as CONTROL_PANEL_URL: common app-data registry first, then
        /// app.config, cached once non-empty.
        /// </summary>
        public static string FEEDBACK_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strFEEDBACK_URL))
                {
                    m_strFEEDBACK_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("FEEDBACK_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_strFEEDBACK_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FEEDBACK_URL"])))
                    {
                        m_strFEEDBACK_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FEEDBACK_URL"]);
                    }
                }
                return m_strFEEDBACK_URL;
            }
            set
            {
                m_strFEEDBACK_URL = value;
            }
        }

        private static string m_strCOMPANY_WEBSITE = String.Empty;

        /// <summary>
        /// Only app.config is consulted for this value; no registry key is read.
        /// </summary>
        public static string COMPANY_WEBSITE
        {
            get
            {
                if (string.IsNullOrEmpty(m_strCOMPANY_WEBSITE))
                {
                    if (string.IsNullOrEmpty(m_strCOMPANY_WEBSITE) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["COMPANY_WEBSITE"])))
                    {
                        m_strCOMPANY_WEBSITE = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["COMPANY_WEBSITE"]);
                    }
                }
                return m_strCOMPANY_WEBSITE;
            }
            set
            {
                m_strCOMPANY_WEBSITE = value;
            }
        }

        private static string m_strBUY_NOW_URL = String.Empty;

        /// <summary>
        /// Same registry-then-app.config order. ChooseStoragePlan appends "prd=" text straight onto
        /// this value, so a stored value needs to end in a form that text can follow.
        /// </summary>
        public static string BUY_NOW_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strBUY_NOW_URL))
                {
                    m_strBUY_NOW_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("BUY_NOW_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_strBUY_NOW_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["BUY_NOW_URL"])))
                    {
                        m_strBUY_NOW_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["BUY_NOW_URL"]);
                    }
                }
                return m_strBUY_NOW_URL;
            }
            set
            {
                m_strBUY_NOW_URL = value;
            }
        }

        private static string m_strRENEW_URL = String.Empty;

        /// <summary>
        /// Same two-tier lookup as CONTROL_PANEL_URL, under the RENEW_URL name.
        /// </summary>
        public static string RENEW_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strRENEW_URL))
                {
                    m_strRENEW_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("RENEW_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_strRENEW_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["RENEW_URL"])))
                    {
                        m_strRENEW_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["RENEW_URL"]);
                    }
                }
                return m_strRENEW_URL;
            }

            set
            {
                m_strRENEW_URL = value;
            }
        }

        private static string m_strFORGOT_PASSWORD_URL = String.Empty;

        /// <summary>
        /// Resolved registry-then-app.config. ForgotPasswordURL appends "&amp;username=" directly,
        /// so the value is expected to already contain a query string.
        /// </summary>
        public static string FORGOT_PASSWORD_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strFORGOT_PASSWORD_URL))
                {
                    m_strFORGOT_PASSWORD_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("FORGOT_PASSWORD_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_strFORGOT_PASSWORD_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FORGOT_PASSWORD_URL"])))
                    {
                        m_strFORGOT_PASSWORD_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FORGOT_PASSWORD_URL"]);
                    }
                }
                return m_strFORGOT_PASSWORD_URL;
            }
            set
            {
                m_strFORGOT_PASSWORD_URL = value;
            }
        }

        private static string m_strSETUP_NAME = string.Empty;

        /// <summary>
        /// Three tiers, stopping at the first non-empty value: HKCU\Software\&lt;company&gt;
        /// (GetCommonParamRegistryValue), then the per-machine common app-data key, then the
        /// version-independent per-user key. app.config is not consulted.
        /// </summary>
        public static string SETUP_NAME
        {
            get
            {
                if (string.IsNullOrEmpty(m_strSETUP_NAME))
                {
                    m_strSETUP_NAME = Convert.ToString(GetCommonParamRegistryValue("SETUP_NAME", string.Empty));

                    if (string.IsNullOrEmpty(m_strSETUP_NAME))
                        m_strSETUP_NAME = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("SETUP_NAME", string.Empty));

                    if (string.IsNullOrEmpty(m_strSETUP_NAME))
                        m_strSETUP_NAME = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("SETUP_NAME", string.Empty));
                }

                return m_strSETUP_NAME;
            }
            set
            {
                m_strSETUP_NAME = value;
            }
        }


        private static string m_UTM_MEDIUM = string.Empty;

        /// <summary>
        /// Only two tiers here, the company key under HKCU and then the common app-data key. The
        /// per-user key that UTM_CAMPAIGN and UTM_SOURCE also try is not used.
        /// </summary>
        public static string UTM_MEDIUM
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_MEDIUM))
                {
                    m_UTM_MEDIUM = Convert.ToString(GetCommonParamRegistryValue("UTM_MEDIUM", string.Empty));
                    if (string.IsNullOrEmpty(m_UTM_MEDIUM))
                        m_UTM_MEDIUM = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_MEDIUM", string.Empty));
                }
                return m_UTM_MEDIUM;
            }
            set
            {
                m_UTM_MEDIUM = value;
            }
        }

        private static string m_UTM_CAMPAIGN = string.Empty;

        /// <summary>
        /// Uses the same three-tier order as SETUP_NAME. The result feeds the utm_campaign field of
        /// CombineUrl and CombinePixelUrl.
        /// </summary>
        public static string UTM_CAMPAIGN
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_CAMPAIGN))
                {
                    m_UTM_CAMPAIGN = Convert.ToString(GetCommonParamRegistryValue("UTM_CAMPAIGN", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CAMPAIGN))
                        m_UTM_CAMPAIGN = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_CAMPAIGN", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CAMPAIGN))
                        m_UTM_CAMPAIGN = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("UTM_CAMPAIGN", string.Empty));
                }
                return m_UTM_CAMPAIGN;
            }
            set
            {
                m_UTM_CAMPAIGN = value;
            }
        }

        private static string m_UTM_SOURCE = string.Empty;

        /// <summary>
        /// Same three-tier lookup as SETUP_NAME, and sent as utm_source by both URL builders.
        /// </summary>
        public static string UTM_SOURCE
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_SOURCE))
                {
                    m_UTM_SOURCE = Convert.ToString(GetCommonParamRegistryValue("UTM_SOURCE", string.Empty));
                    if (string.IsNullOrEmpty(m_UTM_SOURCE))
                        m_UTM_SOURCE = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_SOURCE", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_SOURCE))
                        m_UTM_SOURCE = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("UTM_SOURCE", string.Empty));
                }
                return m_UTM_SOURCE;
            }
            set
            {
                m_UTM_SOURCE = value;
            }
        }

        private static string m_UTM_AFFILIATE = string.Empty;

        /// <summary>
        /// Same three-tier lookup, and sent as utm_affiliate.
        /// </summary>
        public static string UTM_AFFILIATE
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_AFFILIATE))
                {
                    m_UTM_AFFILIATE = Convert.ToString(GetCommonParamRegistryValue("UTM_AFFILIATE", string.Empty));
                    if (string.IsNullOrEmpty(m_UTM_AFFILIATE))
                        m_UTM_AFFILIATE = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_AFFILIATE", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_AFFILIATE))
                        m_UTM_AFFILIATE = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("UTM_AFFILIATE", string.Empty));
                }
                return m_UTM_AFFILIATE;
            }
            set
            {
                m_UTM_AFFILIATE = value;
            }
        }

        private static string m_X_AT = string.Empty;

        /// <summary>
        /// Same three-tier lookup. CombineUrl includes an X_AT field in the query only when this
        /// resolves to a non-empty value.
        /// </summary>
        public static string X_AT
        {
            get
            {
                if (string.IsNullOrEmpty(m_X_AT))
                {
                    m_X_AT = Convert.ToString(GetCommonParamRegistryValue("X_AT", string.Empty));

                    if (string.IsNullOrEmpty(m_X_AT))
                        m_X_AT = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("X_AT", string.Empty));

                    if (string.IsNullOrEmpty(m_X_AT))
                        m_X_AT = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("X_AT", string.Empty));
                }
                return m_X_AT;
            }
            set
            {
                m_X_AT = value;
            }
        }

        private static string m_UTM_CID = string.Empty;

        /// <summary>
        /// Same three-tier lookup. When non-empty, CombineUrl appends it as "&amp;utm_cid=" after
        /// the other visitor fields.
        /// </summary>
        public static string UTM_CID
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_CID))
                {
                    m_UTM_CID = Convert.ToString(GetCommonParamRegistryValue("UTM_CID", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CID))
                        m_UTM_CID = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_CID", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CID))
                        m_UTM_CID = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("UTM_CID", string.Empty));
                }
                return m_UTM_CID;
            }
            set
            {
                m_UTM_CID = value;
            }
        }

        private static string m_UTM_CONTENT = string.Empty;

        /// <summary>
        /// Same three-tier lookup as SETUP_NAME. Nothing in this class reads it.
        /// </summary>
        public static string UTM_CONTENT
        {
            get
            {
                if (string.IsNullOrEmpty(m_UTM_CONTENT))
                {
                    m_UTM_CONTENT = Convert.ToString(GetCommonParamRegistryValue("UTM_CONTENT", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CONTENT))
                        m_UTM_CONTENT = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("UTM_CONTENT", string.Empty));

                    if (string.IsNullOrEmpty(m_UTM_CONTENT))
                        m_UTM_CONTENT = Convert.ToString(cGlobal.GetUserAppDataRegistryValue("UTM_CONTENT", string.Empty));
                }
                return m_UTM_CONTENT;
            }
            set
            {
                m_UTM_CONTENT = value;
            }
        }

        private static string m_AFTER_INSTALL_URL = string.Empty;

        /// <summary>
        /// Two tiers, the company key under HKCU and then the common app-data key, with no per-user
        /// fallback.
        /// </summary>
        public static string AFTER_INSTALL_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_AFTER_INSTALL_URL))
                {
                    m_AFTER_INSTALL_URL = Convert.ToString(GetCommonParamRegistryValue("AFTER_INSTALL_URL", string.Empty));

                    if (string.IsNullOrEmpty(m_AFTER_INSTALL_URL))
                        m_AFTER_INSTALL_URL = Convert.ToString(cGlobal.GetCommonAppDataRegistryValue("AFTER_INSTALL_URL", string.Empty));
                }
                return m_AFTER_INSTALL_URL;
            }
            set
            {
                m_AFTER_INSTALL_URL = value;
            }
        }

        private static string m_FIRSTSCANPIXEL = string.Empty;

        /// <summary>
        /// app.config only, cached once non-empty.
        /// </summary>
        public static string FIRSTSCANPIXEL
        {
            get
            {
                if (string.IsNullOrEmpty(m_FIRSTSCANPIXEL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FIRSTSCANPIXEL"])))
                {
                    m_FIRSTSCANPIXEL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FIRSTSCANPIXEL"]);
                }
                return m_FIRSTSCANPIXEL;
            }
            set
            {
                m_FIRSTSCANPIXEL = value;
            }
        }

        #endregion Config URLs

        /// <summary>
        /// Volatile, so a write from the scanning thread is seen by readers such as isAppBusy on
        /// other threads without stale caching.
        /// </summary>
        public static volatile bool b_SCAN_STARTED = false;

        public static int UPDATE_TIMER_INTERVAL = 10000;//This interval is to update cGlobal variables accordingly for sync and licensing and other
        /// <summary>
        /// 1000 * 60 * 60 = 3,600,000 milliseconds. The other intervals here are also in
        /// milliseconds.
        /// </summary>
        public static int ACTIVATION_TIMER_INTERVAL = 1000 * 60 * 60; // 1 Hour
        public static int AUTOLAUNCH_BOOT_SLEEP = 10000;//This delay is to run application after space usage reporting is done at startup
        public static int RESULT_TOASTER_INTERVAL = 30000; // 30 Sec
        public static bool PHONE_NO_ENABLED = false;

        public static ulong APPLICATION_HANDLE = 0;
        public static volatile bool m_bSilentApp = false;
        public static volatile bool m_AskMessageForOpenURLUpdate = true;

        public static List<string> CURRENT_PARAM_LIST = new List<string>();

        #region STATUS + DONOT GLOBALS

        public static bool m_bIsAppBusy = false;
        public static bool m_IsMessageDisplayed = false;

        /// <summary>
        /// 50 * 1024 * 1024L = 52,428,800 bytes.
        /// </summary>
        public static long nMaxFileSize = 50 * 1024 * 1024L;

        public static int nTotalAviFrameCount = 60;

        public static Dictionary<string, string> dResStrings = new Dictionary<string, string>();

        /// <summary>
        /// Reports true at once if a scan is running, the busy flag is set or a message is showing.
        /// Otherwise it counts visible open forms and reports true as soon as the count passes two.
        /// For example, a main window plus one visible dialog (2) gives false, and a third visible
        /// form gives true.
        /// </summary>
        public static bool isAppBusy()
        {

            int nCount = 0;
            bool bRetVal = false;

            if (b_SCAN_STARTED || m_bIsAppBusy || m_IsMessageDisplayed)
            {
                bRetVal = true;
            }
            else
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible)
                    {
                        nCount++;
                    }
                    // The check runs after every form, including hidden ones, but the count only
                    // rises for visible forms. The early break stops the scan once the answer is
                    // known.
                    if (nCount > 2)
                    {
                        bRetVal = true;
                        break;
                    }
                }
            }



            return bRetVal;
        }


        #endregion

        public static List<cIESetting> IESETTINGS_MANNUAL_LIST = new List<cIESetting>();
        public static int TRIAL_REMINDER_START_TIME = 30;
        public static int DEFAULT_SERVICE_TIMEOUT = 180000;
        public static bool SUPRESS_JAVASCRIPT_ERRORS = true;

        /// <summary>
        /// The threshold is strict: 50.0 selects the unhappy clip and 50.1 the happy one. Both
        /// paths are relative to the startup folder.
        /// </summary>
        public static string GetAviPath(double nVal)
        {
            if (nVal > 50)
            {
                return PathEx.Combine(Application.StartupPath, @"Resources\happy_emoticon.avi");
            }
            else
            {
                return PathEx.Combine(Application.StartupPath, @"Resources\unhappy_emoticon.avi");
            }
        }


        /// <summary>
        /// Only names longer than 18 characters are changed. Everything from the first backslash
        /// onward is dropped, and if more than 18 characters still remain, the name is cut to 18
        /// and "..." is added (21 characters). For example, a 21-character "ABCDEFGHIJKLMNOPQ\bob"
        /// becomes the 17-character "ABCDEFGHIJKLMNOPQ". A null name throws inside the try and
        /// comes back as null.
        /// </summary>
        public static String GetLoginNameTrimmed(String sName)
        {
            try
            {
                if (sName.Length > 18)
                {
                    if (sName.Contains(@"\"))
                    {
                        sName = sName.Substring(0, sName.IndexOf(@"\"));
                    }

                    if (sName.Length > 18)
                    {
                        sName = sName.Substring(0, 18) + "...";
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return sName;
        }



        /// <summary>
        /// The resource strings are format strings that receive the number as {0}. With the default
        /// bOnlyDays=true, the raw day count is always used. If LoadString throws, the result is an
        /// empty string.
        /// </summary>
        public static String getDaysTextfromDays(int nDays, bool bOnlyDays = true)
        {
            String sTxt = String.Empty;

            try
            {
                if (bOnlyDays)
                {
                    sTxt = String.Format((nDays == 1 ? cResourceManager.LoadString("Day") : cResourceManager.LoadString("Day")), nDays);
                    return sTxt;
                }

                int nVal = 0;

                // Negative and zero counts also land in this branch and are shown as days.
                if (nDays < 7)
                {
                    sTxt = String.Format((nDays == 1 ? cResourceManager.LoadString("Day") : cResourceManager.LoadString("Day")), nDays);
                }
                else if (nDays >= 7 && nDays <= 31)
                {
                    // Integer division truncates: 7 to 13 days give 1 week, 20 gives 2, and 31
                    // gives 4.
                    nVal = nDays / 7;
                    sTxt = String.Format((nVal == 1 ? cResourceManager.LoadString("Week") : cResourceManager.LoadString("Week")), nVal);
                }
                else if (nDays > 31)
                {
                    // Months are taken as 30 days with truncation: 45 gives 1 and 90 gives 3.
                    nVal = nDays / 30;
                    sTxt = String.Format((nVal == 1 ? cResourceManager.LoadString("Month") : cResourceManager.LoadString("Month")), nVal);
                }

            }
            catch (Exception ex)
            {

            }

            return sTxt;
        }

        public static String CombineUrl(String sInput)
        {
            // The plain form carries no login, discount or click type. It yields the base URL plus
            // the visible visitor query.
            return CombineUrl(sInput, cClientEnum.eAutoLoginType.None, eDiscountOffers.None, eUTM_BTN_TYPE.None);
        }

        /// <summary>
        /// First makes sure sInput ends with a separator. "base" becomes "base?" and "base?a=1"
        /// becomes "base?a=1&amp;"; input already ending in "?" or "&amp;" is left alone. The
        /// visitor fields are then appended, or, for an auto-login type, folded into an encrypted
        /// payload. Any exception returns sInput as it stood when the failure happened, which may
        /// already include the added separator; a null sInput comes back as null.
        /// </summary>
        public static String CombineUrl(String sInput, cClientEnum.eAutoLoginType oType, eDiscountOffers odiscount, eUTM_BTN_TYPE oclickType)
        {
            try
            {
                if (!sInput.EndsWith("?") && !sInput.EndsWith("&"))
                {
                    if (!sInput.Contains("?"))
                    {
                        sInput = sInput + "?";
                    }
                    else
                    {
                        sInput = sInput + "&";
                    }
                }

                String sVisitorInfo = String.Empty;

                if (string.IsNullOrEmpty(X_AT))
                {
                    // registered and expired are sent as 1 or 0, discount as the enum's integer
                    // value, clickType as the enum member name, and space as
                    // GetTotalSpaceSelected().
                    sVisitorInfo = String.Format("utm_source={0}&utm_medium={1}&utm_campaign={2}&utm_affiliate={3}&registered={4}&expired={5}&discount={6}&clickType={7}&space={8}",
                                                            UTM_SOURCE,
                                                            UTM_MEDIUM,
                                                            UTM_CAMPAIGN,
                                                            UTM_AFFILIATE,
                                                            (QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsRegistered ? 1 : 0),
                                                            (QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired ? 1 : 0),
                                                            (int)odiscount,
                                                            oclickType.ToString(),
                                                            QuareRel.Engine.Settings.cGlobalSettings.oRegSettings.GetTotalSpaceSelected());
                }
                else
                {
                    // The same fields with X_AT inserted after utm_affiliate, so every following
                    // position index shifts by one.
                    sVisitorInfo = String.Format("utm_source={0}&utm_medium={1}&utm_campaign={2}&utm_affiliate={3}&X_AT={4}&registered={5}&expired={6}&discount={7}&clickType={8}&space={9}",
                                                            UTM_SOURCE,
                                                            UTM_MEDIUM,
                                                            UTM_CAMPAIGN,
                                                            UTM_AFFILIATE,
                                                            X_AT,
                                                            (QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsRegistered ? 1 : 0),
                                                            (QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired ? 1 : 0),
                                                            (int)odiscount,
                                                            oclickType.ToString(),
                                                            QuareRel.Engine.Settings.cGlobalSettings.oRegSettings.GetTotalSpaceSelected()); //append AT
                }

                // Appended after either format so it comes last in the visible query.
                if (!string.IsNullOrEmpty(UTM_CID))
                {
                    sVisitorInfo = sVisitorInfo + string.Format("&utm_cid={0}", UTM_CID);
                }

                if (oType != cClientEnum.eAutoLoginType.None)
                {
                    // The payload contains the credentials fields, both ids, the login type as an
                    // integer, the entire visitor query embedded as raw "&"-joined pairs, the
                    // local standard UTC offset in minutes (BaseUtcOffset, which ignores daylight
                    // saving) and the selected space. All of it is encrypted into one value.
                    string strEncoded = EncryptDecryptQueryString.Encrypt(string.Format("email={0}&hash={1}&id={2}&user={3}&machine={4}&{5}&off={6}&t={7}",
                                                                                        sUserEMailID, sPasswordHash, QuareRel.Engine.Settings.cGlobalSettings.nUserMachineId, QuareRel.Engine.Settings.cGlobalSettings.nUserId, (int)oType, sVisitorInfo, Convert.ToInt32(TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes), m_nTotalSelectedSpace)
                                                                                        , "<QUERY_STRING_ENCRYPTION_KEY>");

                    // On the auto-login path the result is sInput plus "login/do?dat=...". sInput
                    // already ends with "?" or "&" here, so that separator is trimmed before the
                    // login path is appended.
                    sVisitorInfo = String.Format("{0}login/do?dat={1}", sInput.TrimEnd('?', '&'), strEncoded);
                }
                else
                {
                    // In the non-login case the visitor query follows the separator directly, for
                    // example "base?" plus "utm_source=...&space=N".
                    sVisitorInfo = String.Format("{0}{1}", sInput, sVisitorInfo);
                }



                return sVisitorInfo;
            }
            catch (Exception ex)
            {
                return sInput;
            }
        }


        /// <summary>
        /// Falls back to the built-in address unless the PRIVACY_URL app.config value is non-empty.
        /// Process.Start with a URL opens it through the shell's default handler.
        /// </summary>
        public static void PrivacyURL()
        {
            String sUrl = "https://www.photoorganizer.example/privacy";

            if (!string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["PRIVACY_URL"])))
            {
                sUrl = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["PRIVACY_URL"]);
            }

            Process.Start(sUrl);
        }

        public static void EulaURL()
        {
            String sUrl = "https://www.photoorganizer.example/eula";

            if (!string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["EULA_URL"])))
            {
                sUrl = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["EULA_URL"]);
            }

            Process.Start(sUrl);
        }

        /// <summary>
        /// Fills a fixed template by chained Replace calls. tid is the sum nUserId +
        /// nUserMachineId, for example 120 + 7 gives "127". The replacements run in order, so text
        /// inserted by an earlier Replace is still scanned by the later ones. On any exception the
        /// error is logged and an empty string is returned.
        /// </summary>
        public static string ReturnFormattedPixelURL(String eventLabel, String eventCategory = "rbwinapp", String eventAction = "btnclick", int eventValue = 1)
        {
            try
            {
                string sPixel = "https://pix.example/i/00000000.png?e=pa&tid=UserIdMachineIdSum&ec=EventCategory&ea=EventAction&el=EventLabel&ev=EventValue";
                string sFixed = "UserIdMachineIdSum";
                int nUserMachineSum = QuareRel.Engine.Settings.cGlobalSettings.nUserId + QuareRel.Engine.Settings.cGlobalSettings.nUserMachineId;
                return sPixel.Replace(sFixed, nUserMachineSum.ToString()).Replace("EventCategory", eventCategory).Replace("EventAction", eventAction).Replace("EventLabel", eventLabel).Replace("EventValue", eventValue.ToString());

            }
            catch (Exception ex)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("cGlobal.ReturnFormattedPixelURL", ex);
            }
            return string.Empty;
        }
        /// <summary>
        /// Applies the same separator rule as CombineUrl, then adds the four utm fields and evPar.
        /// The values are inserted as given, with no encoding step, and there is no login payload.
        /// </summary>
        public static String CombinePixelUrl(String sInput, String evParam)
        {
            try
            {
                if (!sInput.EndsWith("?") && !sInput.EndsWith("&"))
                {
                    if (!sInput.Contains("?"))
                    {
                        sInput = sInput + "?";
                    }
                    else
                    {
                        sInput = sInput + "&";
                    }
                }

                String sVisitorInfo = String.Empty;
                sVisitorInfo = String.Format("utm_source={0}&utm_medium={1}&utm_campaign={2}&utm_affiliate={3}&evPar={4}",
                                                            UTM_SOURCE,
                                                            UTM_MEDIUM,
                                                            UTM_CAMPAIGN,
                                                            UTM_AFFILIATE,
                                                            evParam
                                                            );


                sVisitorInfo = String.Format("{0}{1}", sInput, sVisitorInfo);

                return sVisitorInfo;
            }
            catch (Exception ex)
            {
                return sInput;
            }
        }

        /// <summary>
        /// Builds on CONTROL_PANEL_URL with no discount. Any exception, including one from the
        /// property getter, leaves the result as an empty string.
        /// </summary>
        public static String GetAutoLoginURL(cClientEnum.eAutoLoginType oType, eUTM_BTN_TYPE UTM_BTN_TYPE = eUTM_BTN_TYPE.None)
        {
            String sRetVal = String.Empty;

            try
            {
                sRetVal = CONTROL_PANEL_URL;

                sRetVal = CombineUrl(sRetVal, oType, eDiscountOffers.None, UTM_BTN_TYPE);
            }
            catch (Exception ex)
            {

            }

            return sRetVal;
        }

        private static string m_strCOMPANY_COPYRIGHT_URL = String.Empty;

        /// <summary>
        /// app.config only, cached once non-empty.
        /// </summary>
        public static String COMPANY_COPYRIGHT_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strCOMPANY_COPYRIGHT_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["COMPANY_COPYRIGHT_URL"])))
                {
                    m_strCOMPANY_COPYRIGHT_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["COMPANY_COPYRIGHT_URL"]);
                }
                return m_strCOMPANY_COPYRIGHT_URL;
            }
            set
            {
                m_strCOMPANY_COPYRIGHT_URL = value;
            }
        }

        private static string m_strPWD_CHANGE_URL = String.Empty;

        /// <summary>
        /// app.config only. ChangePassword is the caller in this class.
        /// </summary>
        public static String PWD_CHANGE_URL
        {
            get
            {
                if (string.IsNullOrEmpty(m_strPWD_CHANGE_URL) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["PWD_CHANGE_URL"])))
                {
                    m_strPWD_CHANGE_URL = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["PWD_CHANGE_URL"]);
                }
                return m_strPWD_CHANGE_URL;
            }
            set
            {
                m_strPWD_CHANGE_URL = value;
            }
        }

        /// <summary>
        /// Opens the password page with the visible visitor query but no auto-login payload. A
        /// message is shown instead when no URL is configured.
        /// </summary>
        public static void ChangePassword()
        {
            String sURL = String.Empty;
            sURL = PWD_CHANGE_URL;

            if (!String.IsNullOrEmpty(sURL))
            {
                Process.Start(CombineUrl(sURL));
            }
            else
            {
                MessageBox.Show(Resources.sMsgBrowserNotFound);
            }
        }

        /// <summary>
        /// Plan numbers 1, 2 and 3 append "prd=2", "prd=4" and "prd=6" straight onto BUY_NOW_URL;
        /// any other number leaves it unchanged. CombineUrl then adds "&amp;" or "?" after that
        /// text. For example, "base?" with plan 2 becomes "base?prd=4&amp;utm_source=...".
        /// </summary>
        public static void ChooseStoragePlan(int nPlanType)
        {
            String sURL = String.Empty;
            sURL = BUY_NOW_URL;
            switch (nPlanType)
            {
                case 1:
                    sURL = sURL + "prd=2";
                    break;
                case 2:
                    sURL = sURL + "prd=4";
                    break;
                case 3:
                    sURL = sURL + "prd=6";
                    break;
            }

            if (!String.IsNullOrEmpty(sURL))
            {
                Process.Start(CombineUrl(sURL));
            }
            else
            {
                MessageBox.Show(Resources.sPurchaseBrowserNotFound);
            }
        }

        /// <summary>
        /// A None offer is first replaced by cNagDialogue.SetDiscountPercent(). An expired
        /// registration is sent to RenewNow with that chosen discount. Otherwise it opens the
        /// auto-login BuyNow link on CONTROL_PANEL_URL.
        /// </summary>
        public static void BuyNow(eDiscountOffers oDiscountOffer, eUTM_BTN_TYPE utm_btn_click_type, string btnId = "")
        {
            if (oDiscountOffer == eDiscountOffers.None)
                oDiscountOffer = cNagDialogue.SetDiscountPercent();

            if (QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired)
            {
                RenewNow(oDiscountOffer, utm_btn_click_type);
                return;
            }

            string sURL = string.Empty;
            sURL = CONTROL_PANEL_URL;

            if (!String.IsNullOrEmpty(sURL))
            {
                Process.Start(CombineUrl(sURL, cClientEnum.eAutoLoginType.BuyNow, oDiscountOffer, utm_btn_click_type));
            }
            else
            {
                MessageBox.Show(Resources.sPurchaseBrowserNotFound);
            }

        }

        /// <summary>
        /// Builds the same auto-login link as BuyNow, also with eAutoLoginType.BuyNow. Only the
        /// message shown when no control panel URL is configured differs.
        /// </summary>
        public static void RenewNow(eDiscountOffers oDiscountOffer, eUTM_BTN_TYPE utm_btn_click_type)
        {
            string sURL = string.Empty;
            sURL = CONTROL_PANEL_URL;

            if (!String.IsNullOrEmpty(sURL))
            {
                Process.Start(CombineUrl(sURL, cClientEnum.eAutoLoginType.BuyNow, oDiscountOffer, utm_btn_click_type));
            }
            else
            {
                MessageBox.Show(Resources.sProlongBrowserNotFound);
            }
        }

        /// <summary>
        /// The email is appended after "&amp;username=" exactly as passed, with no encoding.
        /// </summary>
        public static void ForgotPasswordURL(String sEmail)
        {
            String sURL = String.Empty;
            sURL = string.Format("{0}&username={1}", FORGOT_PASSWORD_URL, sEmail);

            if (!String.IsNullOrEmpty(sURL))
            {
                Process.Start(sURL);
            }
            else
            {
                MessageBox.Show("Forgot password browser not found");
            }
        }
        /// <summary>
        /// Shortens messages longer than 75 characters. When " To " is found at or before index 75,
        /// the text is cut just before it and "..." is added; for example, " To " at 40 in a
        /// 100-character message gives 43 characters. Otherwise the first 37 characters, "...", and
        /// the last 27 (75 - 48) are kept, which always gives 67 characters. Null, empty and short
        /// messages are returned unchanged.
        /// </summary>
        public static String ParsedString(String sMessage)
        {
            #region  Parse Message Length

            if (!string.IsNullOrEmpty(sMessage))
            {
                if (sMessage.Length > 75)
                {
                    int nFTPPath_To_Pos = sMessage.IndexOf(@" To ");
                    if (nFTPPath_To_Pos > 75 || nFTPPath_To_Pos == -1)
                    {
                        int nStartPos = 75 - 48;
                        string sFTPCompath = sMessage.Substring(sMessage.Length - nStartPos);
                        sMessage = sMessage.Substring(0, 37) + "..." + sFTPCompath;
                    }
                    else
                    {
                        sMessage = sMessage.Substring(0, nFTPPath_To_Pos) + "...";
                    }
                }
            }

            #endregion

            return sMessage;
        }


        public static void CloseOpenPNagForms()
        {
            try
            {
                // Walks backwards because closing a form removes it from Application.OpenForms.
                // Counting down keeps the indices still to be visited valid.
                for (int nCtr = Application.OpenForms.Count; nCtr > 0; nCtr--)
                {
                    String sFormName = Application.OpenForms[nCtr - 1].Name.ToLower();
                    // Each form name is compared, in lower case, with the lower-cased description
                    // attribute of every ePNagType value. On a match the form is closed by looking
                    // it up by name. An exception anywhere is logged and ends the whole loop.
                    foreach (cClientEnum.ePNagType sValue in System.Enum.GetValues(typeof(cClientEnum.ePNagType)))
                    {
                        var sNagStr = EnumUtils.stringValueOfDescAttr(sValue).ToLower();
                        if (sFormName == sNagStr)
                        {
                            Application.OpenForms[sNagStr].Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("cGlobal.CloseOpenPNagForms", ex);
            }
        }

        /// <summary>
        /// Opens the DesktopApp auto-login link. A failure from Process.Start, for example on an
        /// empty URL, is logged.
        /// </summary>
        public static void LearnMore()
        {
            try
            {
                var sURL = GetAutoLoginURL(cClientEnum.eAutoLoginType.DesktopApp);
                Process.Start(sURL);
            }
            catch (Exception ex)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oLogger.WriteLogException("cGlobal.LearnMore", ex);
            }
        }



        public static String GetCompanyName()
        {
            // Fully qualified because this class shares its name with PhotoOrganizer.cGlobal; an
            // unqualified name here would resolve to this class instead.
            return PhotoOrganizer.cGlobal.CompanyName;
        }

        public static string GetSysCompanyName()
        {
            return Resources.COMPANY_NAME;
        }

        public static String GetProductName()
        {
            // Reads the AssemblyDescription attribute of the assembly containing this code, not
            // the entry executable. Indexing [0] throws if the attribute is absent. The mutex
            // name, the sync folder and ASP_PATH all depend on this value.
            return ((AssemblyDescriptionAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true)[0]).Description;
        }

        public static String GetApplicationVersion()
        {
            return ((AssemblyFileVersionAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0]).Version;
        }

        /// <summary>
        /// Returns the AssemblyProduct attribute, which differs from the Description read by
        /// GetProductName.
        /// </summary>
        public static String GetProductNameFromDesc()
        {
            return ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0]).Product;
        }

        public static String GetCopyrightDetails()
        {
            return ((AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true)[0]).Copyright;
        }

        public static String GetSysCopyrightDetails()
        {
            return ((AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true)[0]).Copyright.Replace(GetCompanyName(), "<Server>");
        }


        public static string m_ASP_MANAGER_PATH = string.Empty;

        /// <summary>
        /// Lazily built and cached in a public backing field. Code that writes that field directly
        /// changes what later gets return.
        /// </summary>
        public static string ASP_MANAGER_PATH
        {
            get
            {
                if (string.IsNullOrEmpty(m_ASP_MANAGER_PATH))
                {
                    m_ASP_MANAGER_PATH = PathEx.Combine(Application.StartupPath, @"Manager\");
                }
                return m_ASP_MANAGER_PATH;
            }
        }

        public static string m_ASP_PATH = string.Empty;

        public static string ASP_PATH
        {
            get
            {
                if (string.IsNullOrEmpty(m_ASP_PATH))
                {
                    // The executable name is the assembly Description followed by ".exe", in the
                    // startup folder.
                    m_ASP_PATH = PathEx.Combine(Application.StartupPath, GetProductName() + ".exe");
                }
                return m_ASP_PATH;
            }
        }

        public static string m_ASP_CHM_PATH = string.Empty;

        /// <summary>
        /// app.config only. HandleHTMLKeyDown opens this path on F1.
        /// </summary>
        public static string ASP_CHM_PATH
        {
            get
            {
                if (string.IsNullOrEmpty(m_ASP_CHM_PATH) && !string.IsNullOrEmpty(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["CHM_PATH"])))
                {
                    m_ASP_CHM_PATH = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["CHM_PATH"]);
                }
                return m_ASP_CHM_PATH;
            }
        }

        public static string m_FILE_HELPER_PATH = string.Empty;

        public static string FILE_HELPER_PATH
        {
            get
            {
                if (string.IsNullOrEmpty(m_FILE_HELPER_PATH))
                {
                    // DATABASE_DIR_APP_NAME and "FilesMediaManager.exe" are joined without a
                    // separator, so the file name is "PhotoOrganizerFilesMediaManager.exe" inside
                    // the FileModViewer folder.
                    m_FILE_HELPER_PATH = PathEx.Combine(Application.StartupPath, @"FileModViewer\" + DATABASE_DIR_APP_NAME + "FilesMediaManager.exe");
                }
                return m_FILE_HELPER_PATH;
            }
        }




        public static string VersionIndependentRegKey
        {
            get
            {
                string regPath = Application.UserAppDataRegistry.Name;
                return regPath.Substring(0, regPath.LastIndexOf("\\"));
            }
        }

        /// <summary>
        /// Also drops the hive prefix up to the first backslash, so the example above becomes
        /// "Software\Company\Product".
        /// </summary>
        public static string VersionIndependentRegKeyNoHive
        {
            get
            {
                string regPath = Application.UserAppDataRegistry.Name;
                string sRegRoot = regPath.Substring(0, regPath.LastIndexOf("\\"));
                return sRegRoot.Substring(sRegRoot.IndexOf('\\') + 1);
            }
        }

        public static string VersionIndependentCommonRegKeyNoHive
        {
            get
            {
                string regPath = Application.UserAppDataRegistry.Name;
                string sRegRoot = regPath.Substring(0, regPath.LastIndexOf("\\"));
                return sRegRoot.Substring(sRegRoot.IndexOf('\\') + 1);
            }
        }

        public static object GetUserAppDataRegistryValue(string name, object defaultValue)
        {
            // Registry.GetValue returns null when the key does not exist and defaultValue when
            // only the named value is missing. Exceptions are not caught here.
            return Microsoft.Win32.Registry.GetValue(VersionIndependentRegKey, name, defaultValue);
        }


        public static object GetUserAppDataRegistryValue(string name)
        {
            // Passes null as the default, so a missing value and a missing key both give null.
            return GetUserAppDataRegistryValue(name, null);
        }

        public static void SetUserAppDataRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // Registry.SetValue creates the key if it does not exist. Exceptions propagate to the
            // caller.
            Microsoft.Win32.Registry.SetValue(VersionIndependentRegKey, name, value, kind);
        }



        /// <summary>
        /// Starts from the machine-wide CommonAppDataRegistry path, drops the version segment and
        /// appends nUserMachineId, giving one subkey per machine id, for example "...\Product\42".
        /// Values read before the id is set come from whatever key the id held at that moment.
        /// </summary>
        public static string VersionIndependentCommonRegKey
        {
            get
            {
                try
                {
                    string regPath = Application.CommonAppDataRegistry.Name;
                    return PathEx.Combine(regPath.Substring(0, regPath.LastIndexOf("\\")), QuareRel.Engine.Settings.cGlobalSettings.nUserMachineId.ToString());
                }
                catch (Exception ex)
                {
                    // An empty return makes the following Registry.GetValue or SetValue calls
                    // fail. The catch blocks in those wrappers absorb that failure.
                    oUtils.WriteToFile(string.Format("cGlobal.VersionIndependentCommonRegKey() {0}", ex.Message));
                    return string.Empty;
                }
            }
        }

        public static object GetCommonAppDataRegistryValue(string name, object defaultValue)
        {
            try
            {
                // Uses the per-machine-id key built above. This is the second tier of most lazy
                // URL and UTM properties.
                return Microsoft.Win32.Registry.GetValue(VersionIndependentCommonRegKey, name, defaultValue);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.GetCommonParamRegistryValue() {0}", ex.Message));
                // On failure this returns an empty string, not defaultValue, so callers cannot
                // tell a read error from an empty setting.
                return string.Empty;
            }
        }


        public static object GetCommonAppDataRegistryValue(string name)
        {
            return GetCommonAppDataRegistryValue(name, null);
        }

        public static void SetCommonAppDataRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            try
            {
                // A failed write is only logged; the caller gets no signal.
                Microsoft.Win32.Registry.SetValue(VersionIndependentCommonRegKey, name, value, kind);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.SetCommonAppDataRegistryValue() {0}", ex.Message));
            }
        }


        public static object GetCommonParamRegistryValue(string name, object defaultValue)
        {
            try
            {
                // Reads HKEY_CURRENT_USER\Software\<company name>, which is independent of product
                // and version. It is the first tier for SETUP_NAME, the UTM values, X_AT and
                // AFTER_INSTALL_URL.
                return Microsoft.Win32.Registry.GetValue(string.Format(@"HKEY_CURRENT_USER\Software\{0}", GetCompanyName()), name, defaultValue);
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.GetCommonParamRegistryValue() {0}", ex.Message));
                return string.Empty;
            }
        }

        public static string GetFormattedSizeInMBFromBytes(long nSize)
        {
            string sSize = string.Empty;

            try
            {
                if (nSize > 0)
                {
                }
            }
            catch
            {

            }
            return sSize;

        }

        /// <summary>
        /// Divides by 1024^3 in floating point: 1,610,612,736 bytes gives 1.5. Zero or negative
        /// input returns 0.
        /// </summary>
        public static double GetSizeInGbFromBytes(long nSize)
        {
            double dSize = 0;

            try
            {
                if (nSize > 0)
                {
                    dSize = nSize / (1024.0 * 1024.0 * 1024.0);
                }
            }
            catch
            {

            }
            return dSize;

        }

        public static string GetFormattedSizeFromBytes(long nSize)
        {
            return GetFormattedSizeFromBytes(nSize, true);
        }

        public static string GetFormattedSizeFromBytes(long nSize, bool bRoundFigure)
        {
            // The text comes from cWin32APIs.StrFormatByteSize(nSize). The overloads below use the
            // same call.
            return cWin32APIs.StrFormatByteSize(nSize);
        }

        public static string GetFormattedSizeFromBytes1(long nSize)
        {
            return cWin32APIs.StrFormatByteSize(nSize);
        }

        public static string GetFormattedSizeFromBytes(long nSize, ref string sSuffix)
        {
            return cWin32APIs.StrFormatByteSize(nSize);
        }

        /// <summary>
        /// Meant for a WebBrowser PreviewKeyDown handler. Ctrl+C, V, X and A are turned into
        /// document commands only while an INPUT element is focused. Shift+Insert pastes from the
        /// clipboard. With neither Ctrl nor Shift held, Delete (key value 46) deletes and F1 opens
        /// the help path. A missing document or active element throws and is logged.
        /// </summary>
        public static void HandleHTMLKeyDown(System.Windows.Forms.WebBrowser webBrowser, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.Control)
                {
                    HtmlElement oActiveElement = webBrowser.Document.ActiveElement;
                    if (oActiveElement.TagName == "INPUT")
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.C:
                                webBrowser.Document.ExecCommand("Copy", true, oActiveElement.GetAttribute("value"));
                                break;

                            case Keys.V:
                                webBrowser.Document.ExecCommand("Paste", true, Clipboard.GetText());
                                break;

                            case Keys.X:
                                webBrowser.Document.ExecCommand("Cut", true, oActiveElement.GetAttribute("value"));
                                break;

                            case Keys.A:
                                webBrowser.Document.ExecCommand("SelectAll", true, oActiveElement.GetAttribute("value"));
                                break;

                        }
                    }
                }
                else if (e.Shift)
                {
                    if (e.KeyCode == Keys.Insert)
                    {
                        webBrowser.Document.ExecCommand("Paste", true, Clipboard.GetText());
                    }
                }
                else
                {
                    HtmlElement oActiveElement = webBrowser.Document.ActiveElement;
                    if (e.KeyValue == 46)
                    {
                        webBrowser.Document.ExecCommand("Delete", true, oActiveElement.GetAttribute("value"));
                    }
                    else if (e.KeyCode == Keys.F1)
                    {
                        Process.Start(ASP_CHM_PATH);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile((string.Format("{0}.HandleHTMLKeyDown() Error{1}", typeof(cGlobal), ex.Message)));
            }
        }

        public static void ExtractIconFromImage(ref ImageList imgList)
        {
            try
            {

                int oDictFileExtension_Img_Count = oDictFileExtension_Img.Count;
                Image oOriginalImage = TalreLinUI.Properties.Resources.File_icons;
                int nIndex = 0;
                // The tile position comes from how far the enumeration has got, not from
                // item.Value. The sprite rows must therefore follow the order entries are added in
                // CreateDictFileExt_Image. For example, the fourteenth entry, value 13, is cut
                // from y = 16 * 13 = 208. Each tile is added under its extension key.
                foreach (KeyValuePair<string, int> item in oDictFileExtension_Img)
                {
                    // Crop the image.
                    Image oCroppedImage = CropImage(oOriginalImage, new Rectangle(0, 16 * nIndex, 16, 16));
                    imgList.Images.Add(item.Key, oCroppedImage);
                    nIndex = nIndex + 1;
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.ExtractIconFromImage() {0}", ex.Message));
            }

        }

        #region File Extensions Image

        /// <summary>
        /// Dictionary object
        /// </summary>
        public static Dictionary<string, int> oDictFileExtension_Img = null;

        /// <summary>
        /// Creates File extension with thumbnails dictionary
        /// </summary>
        public static void CreateDictFileExt_Image()
        {
            try
            {
                // The values 0 to 27 match the sprite rows used by ExtractIconFromImage. Add
                // throws on a duplicate key, so two resource extensions with the same text would
                // stop the fill at that point, leaving a partial dictionary and a log line.
                oDictFileExtension_Img = new Dictionary<string, int>();

                oDictFileExtension_Img.Add(Resources.sExt_doc, 0);
                oDictFileExtension_Img.Add(Resources.sExt_pst, 1);
                oDictFileExtension_Img.Add(Resources.sExt_ost, 2);
                oDictFileExtension_Img.Add(Resources.sExt_mbox, 3);
                oDictFileExtension_Img.Add(Resources.sExt_nsf, 4);
                oDictFileExtension_Img.Add(Resources.sExt_ppt, 5);
                oDictFileExtension_Img.Add(Resources.sExt_rtf, 6);

                oDictFileExtension_Img.Add(Resources.sExt_txt, 7);
                oDictFileExtension_Img.Add(Resources.sExt_xls, 8);
                oDictFileExtension_Img.Add(Resources.sExt_xml, 9);
                oDictFileExtension_Img.Add(Resources.sExt_csv, 10);

                oDictFileExtension_Img.Add(Resources.sExt_bmp, 11);
                oDictFileExtension_Img.Add(Resources.sExt_gif, 12);
                oDictFileExtension_Img.Add(Resources.sExt_jpg, 13);
                oDictFileExtension_Img.Add(Resources.sExt_png, 14);
                oDictFileExtension_Img.Add(Resources.sExt_tif, 15);
                oDictFileExtension_Img.Add(Resources.sExt_ico, 16);
                oDictFileExtension_Img.Add(Resources.sExt_jpeg, 17);

                oDictFileExtension_Img.Add(Resources.sExt_mp3, 18);
                oDictFileExtension_Img.Add(Resources.sExt_avi, 19);
                oDictFileExtension_Img.Add(Resources.sExt_wav, 20);

                oDictFileExtension_Img.Add(Resources.sExt_mp4, 21);
                oDictFileExtension_Img.Add(Resources.sExt_wma, 22);
                oDictFileExtension_Img.Add(Resources.sExt_wmv, 23);
                oDictFileExtension_Img.Add(Resources.sExt_flv, 24);
                oDictFileExtension_Img.Add(Resources.sExt_mov, 25);
                oDictFileExtension_Img.Add(Resources.sExt_zip, 26);
                oDictFileExtension_Img.Add(Resources.sExt_iso, 27);



            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.CreateDictFileExt_Image() {0}", ex.Message));
            }
        }


        #endregion

        #region File Extensions FileType

        /// <summary>
        /// Dictionary object
        /// </summary>
        public static Dictionary<string, string> oDictFileExt_FileType = null;

        /// <summary>
        /// Creates File extension with file type description dictionary
        /// </summary>
        public static void CreateDictFileExt_FileType()
        {
            try
            {
                // The first 28 keys come from resources and the rest are literal lowercase
                // extensions with a leading dot. Lookups go through a lower-cased
                // Path.GetExtension, so any new key must be lowercase and include the dot. A
                // duplicate key throws, which ends the fill early.
                oDictFileExt_FileType = new Dictionary<string, string>();
                oDictFileExt_FileType.Add(Resources.sExt_doc, "MS Word Document");//.doc
                oDictFileExt_FileType.Add(Resources.sExt_pst, "Outlook Data File");//.pst
                oDictFileExt_FileType.Add(Resources.sExt_ost, "Outlook Offline Items File");//.ost
                oDictFileExt_FileType.Add(Resources.sExt_mbox, "Email File");//.mbox
                oDictFileExt_FileType.Add(Resources.sExt_nsf, "Lotus Notes Database");//.nsf
                oDictFileExt_FileType.Add(Resources.sExt_ppt, "MS PowerPoint Presentation");//.ppt
                oDictFileExt_FileType.Add(Resources.sExt_rtf, "Rich Text Format");//.rtf

                oDictFileExt_FileType.Add(Resources.sExt_txt, "Text File");//.txt
                oDictFileExt_FileType.Add(Resources.sExt_xls, "MS Excel Spreadsheet");//.xls
                oDictFileExt_FileType.Add(Resources.sExt_xml, "XML File");//.xml
                oDictFileExt_FileType.Add(Resources.sExt_csv, "Comma Separated Values File");//.csv

                oDictFileExt_FileType.Add(Resources.sExt_bmp, "Image Format");//.bmp
                oDictFileExt_FileType.Add(Resources.sExt_gif, "Animation Format");//.gif
                oDictFileExt_FileType.Add(Resources.sExt_jpg, "JPEG Image");//.jpg
                oDictFileExt_FileType.Add(Resources.sExt_png, "PNG Image");//.png
                oDictFileExt_FileType.Add(Resources.sExt_tif, "Tiff Image");//.tif
                oDictFileExt_FileType.Add(Resources.sExt_ico, "Image Icon Format");//.ico
                oDictFileExt_FileType.Add(Resources.sExt_jpeg, "JPEG Image");//.jpeg

                oDictFileExt_FileType.Add(Resources.sExt_mp3, "MPEG-1 Audio");//.mp3
                oDictFileExt_FileType.Add(Resources.sExt_avi, "Audio Video Interleave");//.avi
                oDictFileExt_FileType.Add(Resources.sExt_wav, "Wav Audio");//.wav

                oDictFileExt_FileType.Add(Resources.sExt_mp4, "MPEG-4 Video");//.mp4
                oDictFileExt_FileType.Add(Resources.sExt_wma, "WMA Audio");//.wma
                oDictFileExt_FileType.Add(Resources.sExt_wmv, "Windows Media Video Wrapper");//.wmv
                oDictFileExt_FileType.Add(Resources.sExt_flv, "Flash Video Format");//.flv
                oDictFileExt_FileType.Add(Resources.sExt_mov, "Quicktime Video Format");//.mov
                oDictFileExt_FileType.Add(Resources.sExt_zip, "Compressed ZIP File");//.zip
                oDictFileExt_FileType.Add(Resources.sExt_iso, "ISO Image File");//.iso

                oDictFileExt_FileType.Add(".docx", "MS Word Document");
                oDictFileExt_FileType.Add(".pptx", "MS PowerPoint Presentation");
                oDictFileExt_FileType.Add(".xlsx", "MS Excel Spreadsheet");
                oDictFileExt_FileType.Add(".pdf", "Portable Document Format");
                oDictFileExt_FileType.Add(".odt", "OpenDocument Text");
                oDictFileExt_FileType.Add(".ods", "OpenDocument Spreadsheet");
                oDictFileExt_FileType.Add(".odp", "OpenDocument Presentation");
                oDictFileExt_FileType.Add(".htm", "HTML Document");
                oDictFileExt_FileType.Add(".html", "HTML Document");
                oDictFileExt_FileType.Add(".eml", "Email Message");
                oDictFileExt_FileType.Add(".msg", "Outlook Message");
                oDictFileExt_FileType.Add(".tiff", "Tiff Image");
                oDictFileExt_FileType.Add(".jpe", "JPEG Image");
                oDictFileExt_FileType.Add(".raw", "Raw Image");
                oDictFileExt_FileType.Add(".psd", "Photoshop Document");
                oDictFileExt_FileType.Add(".svg", "Scalable Vector Graphics");
                oDictFileExt_FileType.Add(".webp", "WebP Image");
                oDictFileExt_FileType.Add(".heic", "HEIC Image");
                oDictFileExt_FileType.Add(".cr2", "Canon Raw Image");
                oDictFileExt_FileType.Add(".nef", "Nikon Raw Image");
                oDictFileExt_FileType.Add(".dng", "Digital Negative Image");
                oDictFileExt_FileType.Add(".arw", "Sony Raw Image");
                oDictFileExt_FileType.Add(".orf", "Olympus Raw Image");
                oDictFileExt_FileType.Add(".m4a", "MPEG-4 Audio");
                oDictFileExt_FileType.Add(".aac", "AAC Audio");
                oDictFileExt_FileType.Add(".ogg", "Ogg Audio");
                oDictFileExt_FileType.Add(".flac", "FLAC Audio");
                oDictFileExt_FileType.Add(".aiff", "AIFF Audio");
                oDictFileExt_FileType.Add(".mid", "MIDI File");
                oDictFileExt_FileType.Add(".mkv", "Matroska Video");
                oDictFileExt_FileType.Add(".mpg", "MPEG Video");
                oDictFileExt_FileType.Add(".mpeg", "MPEG Video");
                oDictFileExt_FileType.Add(".m4v", "MPEG-4 Video");
                oDictFileExt_FileType.Add(".3gp", "3GPP Video");
                oDictFileExt_FileType.Add(".webm", "WebM Video");
                oDictFileExt_FileType.Add(".vob", "DVD Video Object");
                oDictFileExt_FileType.Add(".rar", "Compressed RAR File");
                oDictFileExt_FileType.Add(".7z", "Compressed 7z File");
                oDictFileExt_FileType.Add(".cab", "Cabinet File");
                oDictFileExt_FileType.Add(".gz", "Compressed GZip File");
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cGlobal.CreateDictFileExt_FileType() {0}", ex.Message));
            }
        }

        #endregion

        /// <summary>
        /// Returns the type description text, despite the name. For example, "IMG.JPG" gives ".jpg"
        /// and then its description. A path with no extension, or an unknown one, gets
        /// "page_document.ico". A null path makes ToLower throw, and that exception is not caught
        /// here. As a public Func field, it can be replaced at runtime.
        /// </summary>
        public static Func<string, string> GetImageKeyFromFilePath = (path) =>
        {
            string sRetVal = "page_document.ico";
            string sExt = Path.GetExtension(path).ToLower();
            if (oDictFileExt_FileType.ContainsKey(sExt))
            {
                sRetVal = oDictFileExt_FileType[sExt];
            }
            return sRetVal;
        };


        private static Image CropImage(Image img, Rectangle cropArea)
        {
            // Copies the whole source into a new Bitmap and then clones only cropArea with the
            // same pixel format. The caller gets an independent image of the crop size.
            Bitmap bmpImage = new Bitmap(img);
            return bmpImage.Clone(cropArea, bmpImage.PixelFormat);
        }

        /// <summary>
        /// A plain settable record. Instances are kept in IESETTINGS_MANNUAL_LIST.
        /// </summary>
        public class cIESetting
        {
            public int ActualRegValue { get; set; }
            public int RegistryZone { get; set; }
            public bool ValueUpdated { get; set; }
            public cCoreEnums.eWebBrowserSettings BrowserSetting { get; set; }
        }

        public static void LoadStringsFromINI()
        {

            // The language list has to be filled before any of the lookups below can find an
            // entry.
            LoadLanguageDetails();

            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.GetLanguageFromRegistry();

            // With no stored language code, the entry is matched by converting LanguagePref's name
            // into a LanguageIdentifier. Enum.Parse throws if that name is not a
            // LanguageIdentifier member, and nothing here catches it. With a stored code, NameAbbv
            // is compared case-insensitively.
            if (string.IsNullOrEmpty(QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageCode))
            {
                QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings = QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Where(x => x.LangIdentifier == (cClientEnum.LanguageIdentifier)Enum.Parse(typeof(cClientEnum.LanguageIdentifier), QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguagePref.ToString())).FirstOrDefault();
            }
            else
            {
                QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings = QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageCode.ToLower()).FirstOrDefault();
            }

            // Falls back to the "en-us" entry when no entry matched, or when the chosen entry's
            // ini file is missing from the startup folder. The strings are then loaded from the
            // selected entry, and findDuplicates runs afterwards.
            if (QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings == null)
            {
                QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings = QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "en-us").FirstOrDefault();
            }
            else
            {
                if (!File.Exists(PathEx.Combine(Application.StartupPath, PhotoOrganizer.cGlobal.oScanSettings.CurrentLangSettings.IniName)))
                {
                    PhotoOrganizer.cGlobal.oScanSettings.CurrentLangSettings = PhotoOrganizer.cGlobal.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "en-us").FirstOrDefault();
                }
            }


            QuareRel.Engine.cResourceManager.LoadStringsFromIni(QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings);

            QuareRel.Engine.cResourceManager.findDuplicates();
        }

        public static void LoadLanguageDetails()
        {
            // Each call appends 19 entries. Entry i takes a 14x11 flag tile at x = 14*i from one
            // strip, and its last argument is -14*i. For example, the fifth entry uses x = 56 and
            // -56, so the strip order and these offsets must stay in step.
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("AR_AR.ini", "عربى", "Arabic", "سجلاتي", "Setup/Arabic.mofo", 12, cClientEnum.LanguageIdentifier.Arabic_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(0, 0, 14, 11)), "wizard_image_ar.png", 0));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("CN_CN.ini", "中文", "Chinese", "关闭", "Setup/Chinese.mofo", 12, cClientEnum.LanguageIdentifier.Chinese_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(14, 0, 14, 11)), "wizard_image_ch.png", -14));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("DE_DE.ini", "Deutsch", "German", "löschen", "Setup/German.mofo", 11, cClientEnum.LanguageIdentifier.Germany_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(28, 0, 14, 11)), "wizard_image_gr.png", -28));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("EL_EL.ini", "Ελληνικά", "Greek", "Επιλέξτε", "Setup/Greek.mofo", 11, cClientEnum.LanguageIdentifier.Greek_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(42, 0, 14, 11)), "wizard_image_gk.png", -42));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("EN_US.ini", "English", "English", "Restart", "Setup/English.mofo", 10, cClientEnum.LanguageIdentifier.English_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(56, 0, 14, 11)), "wizard_image.png", -56));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("ES_ES.ini", "Español", "Spanish", "Rebobinar", "Setup/Spanish.mofo", 10, cClientEnum.LanguageIdentifier.Spanish_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(70, 0, 14, 11)), "wizard_image_es.png", -70));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("FA_FA.ini", "فارسی", "Farsi", "بازگشت", "Setup/Farsi.mofo", 10, cClientEnum.LanguageIdentifier.Farsi_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(84, 0, 14, 11)), "wizard_image_far.png", -84));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("FR_FR.ini", "Français", "French", "Annuler", "Setup/French.mofo", 12, cClientEnum.LanguageIdentifier.France_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(98, 0, 14, 11)), "wizard_image_fr.png", -98));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("HE_HE.ini", "עברית", "Hebrew", "בורא פרי הגפ", "Setup/Hebrew.mofo", 10, cClientEnum.LanguageIdentifier.Hebrew_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(112, 0, 14, 11)), "wizard_image_heb.png", -112));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("ID_ID.ini", "Indonesia", "Indonesian", "hapus", "Setup/Indonesian.mofo", 11, cClientEnum.LanguageIdentifier.Indonesia_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(126, 0, 14, 11)), "wizard_image_id.png", -126));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("IT_IT.ini", "Italiano", "Italian", "deselezionare", "Setup/Italian.mofo", 11, cClientEnum.LanguageIdentifier.Italy_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(140, 0, 14, 11)), "wizard_image_it.png", -140));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("JA_JA.ini", "日本語", "Japanese", "キャンセル", "Setup/Japanese.mofo", 11, cClientEnum.LanguageIdentifier.Japan_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(154, 0, 14, 11)), "wizard_image_jp.png", -154));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("MsDia.ini", "Dialect", "Dialect", "Dialect", "Setup/Spanish.mofo", 11, cClientEnum.LanguageIdentifier.None, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(168, 0, 14, 11)), "wizard_image.png", -168));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("MS_MS.ini", "Melayu", "Malay", "Padam", "Setup/Malay.mofo", 12, cClientEnum.LanguageIdentifier.Malaysia_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(182, 0, 14, 11)), "wizard_image_ms.png", -182));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("NL_NL.ini", "Nederlands", "Dutch", "Wissen", "Setup/Dutch.mofo", 11, cClientEnum.LanguageIdentifier.Netherlands_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(196, 0, 14, 11)), "wizard_image_nh.png", -196));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("PL_PL.ini", "Polska", "Polish", "Zresetować", "Setup/Polish.mofo", 12, cClientEnum.LanguageIdentifier.Poland_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(210, 0, 14, 11)), "wizard_image_pl.png", -210));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("PT_PT.ini", "Português", "Portuguese", "Cancelar", "Setup/Portuguese.mofo", 12, cClientEnum.LanguageIdentifier.Portugal_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(224, 0, 14, 11)), "wizard_image_pr.png", -224));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("RU_RU.ini", "Русский", "Russian", "перезагру", "Setup/Russian.mofo", 12, cClientEnum.LanguageIdentifier.Russia_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(238, 0, 14, 11)), "wizard_image_ru.png", -238));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("RS_RS.ini", "Српски", "Serbian", "Obriši", "Setup/Serbian.mofo", 12, cClientEnum.LanguageIdentifier.Serbia_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(252, 0, 14, 11)), "wizard_image.png", -252));
            QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.LanguageDetails.Add(new QuareRel.Engine.cLanguageSettings("SK_SK.ini", "Slovensky", "Slovakian", "Zmazať", "Setup/Slovakian.mofo", 12, cClientEnum.LanguageIdentifier.Chinese_Global, cGlobal.CropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(266, 0, 14, 11)), "wizard_image.png", -266));
        }

        public static string GetApplicationPath()
        {
            return Application.StartupPath;
        }


        public static String GetBackupServiceExePath()
        {
            // The service executable is expected beside the application in the startup folder.
            return PathEx.Combine(GetApplicationPath(), QuareRel.Engine.Settings.cGlobalSettings.sBackupServiceName);
        }

        public static String GetMonitorServiceExePath()
        {
            return PathEx.Combine(GetApplicationPath(), QuareRel.Engine.Settings.cGlobalSettings.sMonitorServiceName);
        }

        public static String ConvertErrorCodeToStr(QuareRel.RightBackupClient.cEnums.eErrorCodes code)
        {
            String sSubGroupTitle = string.Empty;
            // The resource key is "s" followed by the enum member name, for example member X looks
            // up "sX". When that lookup is empty, the bare member name is returned.
            sSubGroupTitle = cResourceManager.LoadString("s" + code);

            if (String.IsNullOrEmpty(sSubGroupTitle))
            {
                sSubGroupTitle = code.ToString();
            }
            return sSubGroupTitle;
        }

        public static string IsLanguageSmallhtml()
        {
            // Gives HTML callers a "<small>" opening tag for the languages that IsLanguageSmall
            // lists, and an empty string otherwise.
            if (IsLanguageSmall() == true) { return "<small>"; }
            return "";
        }

        public static bool IsLanguageEnglish()
        {
            // Dereferences CurrentLangSettings, so it throws until LoadStringsFromINI has chosen a
            // language. IsLanguageSmall and IsLanguageSmallGDI share that precondition.
            if (QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings.NameAbbv.ToLower() == "en-us")
                return true;
            return false;
        }
        public static bool IsLanguageSmall()
        {
            string LanguageCode = QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings.NameAbbv.ToLower();
            // Matches the lower-cased NameAbbv against a fixed list of codes. Any code not listed
            // returns false.
            if (LanguageCode == "en-gb" || LanguageCode == "es-es" || LanguageCode == "it-it" || LanguageCode == "fr-fr" || LanguageCode == "de-de" ||
                LanguageCode == "pl-pl" || LanguageCode == "ru-ru" || LanguageCode == "pr-pr" || LanguageCode == "pr-br" || LanguageCode == "fi-fi" ||
                LanguageCode == "ru-ru" || LanguageCode == "sr-rs" || LanguageCode == "el-el" || LanguageCode == "sv-sv" || LanguageCode == "nb-no" ||
                LanguageCode == "daen-za" || LanguageCode == "fa-irir" || LanguageCode == "nl-nl")
            {
                return true;
            }
            return false;
        }

        public static bool IsLanguageSmallGDI()
        {
            bool bRetVal = false;
            bRetVal = IsLanguageSmall();
            // Adds "zs-zh" to the IsLanguageSmall set, for GDI-drawn text only.
            if (bRetVal == false && QuareRel.Engine.Settings.cGlobalSettings.oScanSettings.CurrentLangSettings.NameAbbv.ToLower() == "zs-zh")
            {
                bRetVal = true; // for chinese
            }

            return bRetVal;
        }

        public static bool IsCmdLineArgsHasParam(string param)
        {
            string[] args = Environment.GetCommandLineArgs();
            if (args != null)
            {
                // Each argument is normalized by removing every backslash, slash and hyphen, then
                // lower-casing and trimming. For example, "/Silent" and "--silent" both become
                // "silent", so param must be passed lowercase with no prefix.
                args = args.Select(rStr => rStr.Replace(@"\", "").Replace("/", "").Replace("-", "").ToLower().Trim()).ToArray();

                // The first element, the executable path, is skipped only when other arguments
                // follow. With no extra arguments, the normalized path stays in the list.
                if (args.Length > 1)
                    args = args.Skip(1).ToList().ToArray();
            }

            return ((new List<string>(args))).Contains(param);
        }
    }
}
