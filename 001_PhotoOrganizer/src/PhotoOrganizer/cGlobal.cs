/*
 * Holds the photo organizer's process-wide state in one static class. It keeps lazily resolved
 * links and tracking values, font objects, scan, backup and restore flags and events,
 * duplicate-result counters, licence details and the result view's shared collections. The link
 * and tracking properties read the registry through the helper methods further down and fall back
 * to the application config file. Startup is expected to call InitAll (core settings, fonts, hash
 * algorithm) and LoadStringsFromINI (language list, then the current language's strings) before
 * the fonts or strings are used. ClearCache tears most of this state down again: thumbnails,
 * database tables, settings files and in-memory maps, then it resets the main window.
 */
using PhotoOrganizer.ClassDictionary;
using PhotoOrganizer.Sqlite;
using QuareRel;
using QuareRel.Engine;
using QuareRel.Engine.Settings;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Manina.Windows.Forms;
using Microsoft.Win32;
using PhotoOrganizerCore;
using PhotoOrganizer;
using cGlobalSettings = PhotoOrganizerCore.cGlobalSettings;
using LanguageIdentifier = PhotoOrganizer.cClientEnum.LanguageIdentifier;
using photo.ClassDictionary;

namespace PhotoOrganizer
{
    /// <summary>
    /// All members of cGlobal are static except RemainingAllowedToCleanInTrial, which needs an
    /// instance. Every other value is shared by the whole process, and no locking is used around
    /// the plain fields. Only the fields marked volatile get cross-thread visibility guarantees.
    /// </summary>
    public class cGlobal
    {
        /// <summary>
        /// Starts as None; the kind of user entry is shared here so any form can read it without
        /// passing it along.
        /// </summary>
        public static eUserEntryType UserEntryType = eUserEntryType.None;
        /// <summary>
        /// These four running totals are not touched by resetTotalDuplicatesParams, which only
        /// resets the TotalDuplicate* fields further down, so they keep their values across a
        /// reset.
        /// </summary>
        public static int TotalDulicateFilesCount;
        public static Int64 TotalDuplicateFileSize;
        public static int TotalFileSelectedToDelete;
        public static Int64 TotalSpaceSelectedToSave;
        /// <summary>
        /// As a const this value is compiled into any caller. maxTrialDeleteLimit further down
        /// starts at the same 15 but is a mutable field, so the two can drift apart if code assigns
        /// it.
        /// </summary>
        public const short MAX_COUNT_ALLOWED_TO_DELETE_IN_TRIAL = 15;
        /// <summary>
        /// This is the only instance field of the class, so reading it needs a cGlobal object; its
        /// value starts at 0 for each new instance.
        /// </summary>
        public int RemainingAllowedToCleanInTrial;

        /// <summary>
        /// Defaults to CANCEL, so code that reads it before the nag form has set it sees a
        /// cancelled result.
        /// </summary>
        public static cClientEnum.FORM_RETURN_CODES frmNagReturnCode = cClientEnum.FORM_RETURN_CODES.CANCEL;

        #region VARIABLE_CONSTANT

        /// <summary>
        /// Lookup order: the cached field, then the common app data registry value, then the
        /// appSettings entry with the same key. An empty result is not cached, so every get keeps
        /// retrying the registry and config until a non-empty value turns up.
        /// </summary>
        public static string CONTROL_PANEL_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_CONTROL_PANEL_URL))
                {
                    // GetCommonAppDataRegistryValue catches its own errors and returns
                    // String.Empty. A registry failure therefore just falls through to the config
                    // file lookup below.
                    v_CONTROL_PANEL_URL = Convert.ToString(GetCommonAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getControlPanelURLkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_CONTROL_PANEL_URL))
                    {
                        // AppSettings returns null for a missing key, and Convert.ToString of a
                        // null string stays null. IsNullOrEmpty covers both the missing and the
                        // blank case.
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getControlPanelURLkey()])))
                        {
                            v_CONTROL_PANEL_URL = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getControlPanelURLkey()]);
                        }
                    }
                }
                return v_CONTROL_PANEL_URL;
            }
            // Assigning a value overrides the cached link for the rest of the process. Assigning
            // null or empty makes the next get read the registry and config again.
            set
            {
                v_CONTROL_PANEL_URL = value;
            }
        }
        private static string v_CONTROL_PANEL_URL = string.Empty;

        /// <summary>
        /// Same three-step lookup as CONTROL_PANEL_URL: cache, then common app data registry, then
        /// appSettings under the same key. Empty results are not cached.
        /// </summary>
        public static string FEEDBACK_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_FEEDBACK_URL))
                {
                    v_FEEDBACK_URL = Convert.ToString(GetCommonAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getFeedbackURLkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_FEEDBACK_URL))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getFeedbackURLkey()])))
                        {
                            v_FEEDBACK_URL = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getFeedbackURLkey()]);
                        }
                    }
                }
                return v_FEEDBACK_URL;
            }
            set
            {
                v_FEEDBACK_URL = value;
            }
        }
        private static string v_FEEDBACK_URL = string.Empty;

        /// <summary>
        /// Reads only the config file; no registry value is consulted. The appSettings entry is
        /// looked up twice on a miss, once to test and once to store.
        /// </summary>
        public static string COMPANY_WEBSITE
        {
            get
            {
                if (string.IsNullOrEmpty(v_COMPANY_WEBSITE) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getWebsiteURLkey()])))
                {
                    v_COMPANY_WEBSITE = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getWebsiteURLkey()]);
                }
                return v_COMPANY_WEBSITE;
            }
            set
            {
                v_COMPANY_WEBSITE = value;
            }
        }
        private static string v_COMPANY_WEBSITE = string.Empty;

        /// <summary>
        /// Unlike the control panel and feedback links, this reads the per-user registry first.
        /// GetUserAppDataRegistryValue has no catch of its own, so a registry exception reaches the
        /// caller of this getter.
        /// </summary>
        public static string BUY_NOW_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_BUY_NOW_URL))
                {
                    v_BUY_NOW_URL = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getBuyNowUrlKey(), string.Empty));
                    if (string.IsNullOrEmpty(v_BUY_NOW_URL))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getBuyNowUrlKey()])))
                        {
                            v_BUY_NOW_URL = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getBuyNowUrlKey()]);
                        }
                    }
                }
                return v_BUY_NOW_URL;
            }
            set
            {
                v_BUY_NOW_URL = value;
            }
        }
        private static string v_BUY_NOW_URL = string.Empty;

        /// <summary>
        /// Same lookup as BUY_NOW_URL: per-user registry, then appSettings. RenewNow opens whatever
        /// this returns.
        /// </summary>
        public static string RENEW_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_RENEW_URL))
                {
                    v_RENEW_URL = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getRenewUrlKey(), string.Empty));
                    if (string.IsNullOrEmpty(v_RENEW_URL))
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getRenewUrlKey()])))
                        {
                            v_RENEW_URL = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getRenewUrlKey()]);
                        }
                    }
                }
                return v_RENEW_URL;
            }
            set
            {
                v_RENEW_URL = value;
            }
        }
        private static string v_RENEW_URL = string.Empty;

        /// <summary>
        /// Tracking values have no config fallback. The machine-wide parameter key under
        /// HKEY_LOCAL_MACHINE wins, then the per-user key; if both are empty the empty result is
        /// returned and retried next time.
        /// </summary>
        public static string UTM_MEDIUM
        {
            get
            {
                if (string.IsNullOrEmpty(v_UTM_MEDIUM))
                {
                    v_UTM_MEDIUM = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_MEDIUMkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_UTM_MEDIUM))
                    {
                        v_UTM_MEDIUM = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_MEDIUMkey(), string.Empty));
                    }
                }
                return v_UTM_MEDIUM;
            }
            set
            {
                v_UTM_MEDIUM = value;
            }
        }
        private static string v_UTM_MEDIUM = string.Empty;

        /// <summary>
        /// Three sources in order: machine parameter key, per-user value under the campaign key,
        /// then the per-user value stored under the auto-login name key.
        /// </summary>
        public static string UTM_CAMPAIGN
        {
            get
            {
                if (string.IsNullOrEmpty(v_UTM_CAMPAIGN))
                {
                    v_UTM_CAMPAIGN = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_CAMPAIGNkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_UTM_CAMPAIGN))
                    {
                        v_UTM_CAMPAIGN = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_CAMPAIGNkey(), string.Empty));
                    }

                    if (string.IsNullOrEmpty(v_UTM_CAMPAIGN))
                    {
                        v_UTM_CAMPAIGN = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAutoLoginNamekey(), string.Empty));
                    }
                }
                return v_UTM_CAMPAIGN;
            }
            set
            {
                v_UTM_CAMPAIGN = value;
            }
        }
        private static string v_UTM_CAMPAIGN = string.Empty;

        /// <summary>
        /// Machine parameter key, then per-user source value, then the per-user value under the
        /// auto-login key. The first non-empty one is cached.
        /// </summary>
        public static string UTM_SOURCE
        {
            get
            {
                if (string.IsNullOrEmpty(v_UTM_SOURCE))
                {
                    v_UTM_SOURCE = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_SOURCEkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_UTM_SOURCE))
                    {
                        v_UTM_SOURCE = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_SOURCEkey(), string.Empty));
                    }

                    if (string.IsNullOrEmpty(v_UTM_SOURCE))
                    {
                        v_UTM_SOURCE = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAutoLoginKey(), string.Empty));
                    }
                }
                return v_UTM_SOURCE;
            }
            set
            {
                v_UTM_SOURCE = value;
            }
        }
        private static string v_UTM_SOURCE = string.Empty;

        /// <summary>
        /// The third fallback sits outside the first if-block but only runs while the field is
        /// still empty, so it behaves the same as the nested fallbacks of UTM_CAMPAIGN and
        /// UTM_SOURCE.
        /// </summary>
        public static string UTM_AFFILIATE
        {
            get
            {
                if (string.IsNullOrEmpty(v_UTM_AFFILIATE))
                {
                    v_UTM_AFFILIATE = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_AFFILIATEkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_UTM_AFFILIATE))
                    {
                        v_UTM_AFFILIATE = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getUTM_AFFILIATEkey(), string.Empty));
                    }
                }

                if (string.IsNullOrEmpty(v_UTM_AFFILIATE))
                {
                    v_UTM_AFFILIATE = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAutoLoginAffKey(), string.Empty));
                }
                return v_UTM_AFFILIATE;
            }
            set
            {
                v_UTM_AFFILIATE = value;
            }
        }
        private static string v_UTM_AFFILIATE = string.Empty;

        /// <summary>
        /// Machine parameter key, per-user key, then an alternate per-user key name. Whether this
        /// ends up empty decides which parameter set CombineUrl builds.
        /// </summary>
        public static string X_AT
        {
            get
            {
                if (string.IsNullOrEmpty(v_X_AT))
                {
                    v_X_AT = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getXATAffiliatekey(), string.Empty));
                    if (string.IsNullOrEmpty(v_X_AT))
                    {
                        v_X_AT = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getXATAffiliatekey(), string.Empty));
                    }
                    if (string.IsNullOrEmpty(v_X_AT))
                    {
                        v_X_AT = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAlternateXATAffiliatekey(), string.Empty));
                    }
                }
                return v_X_AT;
            }
            set
            {
                v_X_AT = value;
            }
        }
        private static string v_X_AT = string.Empty;

        /// <summary>
        /// The machine parameter key is read under the normal key name. The per-user fallback uses
        /// a different, alternate key name.
        /// </summary>
        public static string AFTER_INSTALL_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_AFTER_INSTALL_URL))
                {
                    v_AFTER_INSTALL_URL = Convert.ToString(GetCommonParamRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAfterInstallURLkey(), string.Empty));
                    if (string.IsNullOrEmpty(v_AFTER_INSTALL_URL))
                    {
                        v_AFTER_INSTALL_URL = Convert.ToString(GetUserAppDataRegistryValue(ASPNameSpace.ASP_ResourceXmlReader.getAlternateAfterInstallURLkey(), string.Empty));
                    }
                }
                return v_AFTER_INSTALL_URL;
            }
            set
            {
                v_AFTER_INSTALL_URL = value;
            }
        }
        private static string v_AFTER_INSTALL_URL = string.Empty;


        /// <summary>
        /// Read only from the config file and cached once non-empty. A blank config entry leaves it
        /// empty and is re-read on every get.
        /// </summary>
        public static string FIRSTSCANPIXEL
        {
            get
            {
                if (string.IsNullOrEmpty(FIRSTSCANPIXEL_) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getFIRSTSCANPIXELkey()])))
                {
                    FIRSTSCANPIXEL_ = Convert.ToString(ConfigurationManager.AppSettings[ASPNameSpace.ASP_ResourceXmlReader.getFIRSTSCANPIXELkey()]);
                }
                return FIRSTSCANPIXEL_;
            }
            set
            {
                FIRSTSCANPIXEL_ = value;
            }
        }
        private static string FIRSTSCANPIXEL_ = string.Empty;

        public static string COMPANY_COPYRIGHT_URL
        {
            get
            {
                if (string.IsNullOrEmpty(v_COMPANY_COPYRIGHT_URL) && !string.IsNullOrEmpty(Convert.ToString(ConfigurationManager.AppSettings[""])))
                {
                    v_COMPANY_COPYRIGHT_URL = Convert.ToString(ConfigurationManager.AppSettings[""]);
                }
                return v_COMPANY_COPYRIGHT_URL;
            }
            set
            {
                v_COMPANY_COPYRIGHT_URL = value;
            }
        }
        private static string v_COMPANY_COPYRIGHT_URL = string.Empty;


        #endregion

        #region CONSTANTS

        /// <summary>
        /// Fixed words for the program's command parameters. Being constants, their values are
        /// copied into every caller at compile time, so a change needs those callers rebuilt.
        /// </summary>
        public const string ASP_CMD_PARAMS_INSTALL = "install";
        public const string ASP_CMD_PARAMS_FIRSTSCAN = "firstinstall";
        public const string ASP_CMD_PARAMS_LAUNCH = "autolaunch";
        public const string ASP_CMD_PARAMS_AUTOSCAN = "autoscan";
        public const string ASP_CMD_PARAMS_SCAN_COMPLETE = "sco";
        public const string ASP_CMD_PARAMS_SCAN_CUSTOM = "scu";
        public const string ASP_CMD_PARAMS_SCAN_24HOURS = "sc24hours";
        public const string ASP_CMD_PARAMS_ASO_SCAN_QUICK = "schedule";
        public const string ASP_CMD_PARAMS_ASO_SCAN_FIX = "autofix";
        public const string ASP_CMD_PARAMS_OPEN_REGISTER = "openregister";
        public const string ASP_CMD_PARAMS_SILENT_SCAN = "silentscan";

        #endregion


        #region GLOBAL_VARIABLES

        public static int UPDATE_TIMER_INTERVAL = 10000;

        /// <summary>
        /// LoadSettings passes this list by ref to the XML loader, which may replace the list
        /// object. Code holding an older reference can end up with a stale list.
        /// </summary>
        public static List<ClassDictionary.cScanPaths> listScanPath = new List<ClassDictionary.cScanPaths>();
        /// <summary>
        /// Separate from cGlobalSettings.listExcludedFolder, which is the one ClearCache empties.
        /// </summary>
        public static csExcludedFolders.ExcludeFolderList listExcludedFolder = null;

        /// <summary>
        /// Variables added for Import Folder
        /// </summary>
        public static List<string> listLastImportPaths = new List<string>();
        public static int CurrentImportNumber = 0;

        /// <summary>
        /// ClearCache empties this list in place rather than replacing it, so references held
        /// elsewhere stay valid but become empty.
        /// </summary>
        public static List<PhotoOrganizer.cOptionsTree> listOptionsTree = new List<cOptionsTree>();

        /// <summary>
        /// Definition of YEAR, MONTH, DAY format, to be used in treeview
        /// </summary>
        public static string DateNodeYearFormat = "Y{0}";
        /// <summary>
        /// The node formats take one argument each: DateNodeMonthFormat with 3 gives "M3", and
        /// DateNodeDayFormat with 15 gives "D15".
        /// </summary>
        public static string DateNodeMonthFormat = "M{0}";
        public static string DateNodeDayFormat = "D{0}";
        /// <summary>
        /// Copied once when cGlobal is first touched. Later changes to the core folder value are
        /// not seen through this field.
        /// </summary>
        public static string PhotoOrganizerFolder = cGlobalSettings.PhotoOrganizerFolderCore;

        /// <summary>
        /// GetCompanyName and GetCompanyNameFromAssembly both return this field, and
        /// GetCommonParamRegistryValue puts it into the machine registry path. Changing it moves
        /// where tracking parameters are read from.
        /// </summary>
        public static string CompanyName = "Contoso Software";

        /// <summary>
        /// Format of date used in application
        /// </summary>
        public static string ApplicationDateFormatShort = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

        /// <summary>
        /// Specify the system date - file time format
        /// </summary>
        public static string SystemDateFormatShort = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;


        /// <summary>
        /// check open form for help pages; the main window opens on the photo grid
        /// </summary>
        public static cClientEnum.eOpenHelpMenuItem CurrentView = cClientEnum.eOpenHelpMenuItem.ucResultThumb;

        /// <summary>
        /// The wizard starts on the register screen unless code moves it elsewhere.
        /// </summary>
        public static cClientEnum.eWizardView CurrentWizardView = cClientEnum.eWizardView.RegisterScreen;

        public static TreeNode PreviousSelectedNode = null;
        /// <summary>
        /// A fresh, empty album object exists from the start, so readers don't need a null check
        /// before the first selection.
        /// </summary>
        public static cAlbum TempSelectedAlbum = new cAlbum();

        public static List<int> TempSelectedAlbumExifIds = null;

        /// <summary>
        /// A const, so its value is compiled into any code that uses it.
        /// </summary>
        public const int albumNodeIdIncrement = 20;

        public static bool IsDuplicateView = false;

        /// <summary>
        /// Created unsignalled: any thread calling WaitOne on it blocks until some code calls Set.
        /// </summary>
        public static ManualResetEvent waitThread = new ManualResetEvent(false);

        public static Dictionary<string, int> listFavorite = new Dictionary<string, int>();

        public static cOptionsTree oTreeNode = null;


        #endregion

        #region Fonts for Utrabook
        /// <summary>
        /// InitFonts reads only SmallFontSize from this group; it sizes gfntSegoeUI8_25 at 8.25
        /// pixels. The other sizes are read by other code.
        /// </summary>
        public static string AppFont = "Calibri";

        public static float HeadingFontSize = 12.75f;
        public static float SubHeadingFontSize = 10.5f;
        public static float TextFontSize = 9.75f;
        public static float ImageDetailFontSize = 9.0f;
        public static float LargeHeadingFontSize = 15;
        public static float SmallFontSize = 8.25f;

        /// <summary>
        /// Every font field stays null until InitFonts runs, so forms built before InitAll would
        /// get null fonts.
        /// </summary>
        public static Font AppFontNormalRegular = null;
        public static Font AppFontNormalBold = null;
        public static Font AppFontBigRegular = null;
        public static Font AppFontBigBold = null;
        public static Font AppFontMoreBigRegular = null;
        public static Font AppFontMoreBigBold = null;
        public static Font AppFontMoreBiggerBold = null;
        public static Font AppFontMoreBiggerRegular = null;
        public static Font AppFontSmallRegular = null;
        public static Font AppFontSmallBold = null;

        #endregion

        #region Fonts for PC Scan
        /// <summary>
        /// The field names don't fix the face or size: InitFonts may pick the fallback family. For
        /// example, gfntSegoeUI13UL is built at 12 pixels and gfntSegoeUIUL13 at 9.25 points.
        /// </summary>
        public static Font gfntSegoeUI8_25 = null;
        public static Font gfntSegoeUI11 = null;
        public static Font gfntSegoeUI11Bold = null;
        public static Font gfntSegoeUI11ULBold = null;
        public static Font gfntSegoeUI12 = null;
        public static Font gfntSegoeUIUL13 = null;
        public static Font gfntSegoeUI12Bold = null;
        public static Font gfntSegoeUI13 = null;
        public static Font gfntSegoeUI13UL = null;
        public static Font gfntSegoeUI13Bold = null;
        public static Font gfntSegoeUI13_1Bold = null;
        public static Font gfntSegoeUI14 = null;
        public static Font gfntSegoeUI14Bold = null;
        public static Font gfntSegoeUI15 = null;
        public static Font gfntSegoeUI15Bold = null;
        public static Font gfntSegoeUI16 = null;
        public static Font gfntSegoeUI16Bold = null;
        public static Font gfntSegoeUI17 = null;
        public static Font gfntSegoeUI17Bold = null;
        public static Font gfntSegoeUI18 = null;
        public static Font gfntSegoeUI18Bold = null;
        public static Font gfntSegoeUI19 = null;
        public static Font gfntSegoeUI20 = null;
        public static Font gfntSegoeUI21 = null;
        public static Font gfntSegoeUI22 = null;
        public static Font gfntSegoeUI22Bold = null;
        public static Font gfntSegoeUI24 = null;
        public static Font gfntSegoeUI25 = null;
        public static Font gfntSegoeUI25Bold = null;
        public static Font gfntSegoeUI28 = null;
        public static Font gfntSegoeUI30 = null;
        public static Font gfntSegoeUI35 = null;
        public static Font gfntSegoeUI14SemiBold = null;
        public static Font gfntSegoeUI15SemiBold = null;
        public static Font gfntSegoeUI18SemiBold = null;

        /// <summary>
        /// The family names used by InitFonts: the primary one, the one used when the primary is
        /// missing or the OS is old, and a separate semi-bold family.
        /// </summary>
        private static string PrimaryFontName = "Segoe UI";
        private static string FallbackFontName = "Tahoma";
        private static string SemiBoldFontName = "Open Sans Semibold";

        /// <summary>
        /// Each call creates new Font objects and stores them in the static fields. A font is
        /// chosen once and used for every regular, bold and underlined variant; the semi-bold
        /// fields use their own family.
        /// </summary>
        public static void InitFonts()
        {
            string fontName = PrimaryFontName;
            // The primary family is used only if IsFontInstalled finds it among the installed
            // families.
            if (!IsFontInstalled(PrimaryFontName))
            {
                fontName = FallbackFontName;
            }
            // A major version below 6 (the XP range in GetOSVersion) forces the fallback family
            // even when the primary one is installed.
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                fontName = FallbackFontName;
            }
            // GraphicsUnit.Pixel makes these sizes fixed pixel heights, so they don't scale with
            // the screen's DPI setting the way point sizes do.
            AppFontNormalRegular = new Font(fontName, 12, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontNormalBold = new Font(fontName, 12, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontBigRegular = new Font(fontName, 13, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontBigBold = new Font(fontName, 13, FontStyle.Bold, GraphicsUnit.Pixel);

            AppFontMoreBigRegular = new Font(fontName, 16, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontMoreBigBold = new Font(fontName, 16, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontMoreBiggerBold = new Font(fontName, 18, FontStyle.Bold, GraphicsUnit.Pixel);
            AppFontMoreBiggerRegular = new Font(fontName, 18, FontStyle.Regular, GraphicsUnit.Pixel);

            AppFontSmallRegular = new Font(fontName, 11, FontStyle.Regular, GraphicsUnit.Pixel);
            AppFontSmallBold = new Font(fontName, 11, FontStyle.Bold, GraphicsUnit.Pixel);


            //--------------------------------------------Fonts For PCScan Start-----------------------------------// 
            gfntSegoeUI8_25 = new Font(fontName, SmallFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI11 = new Font(fontName, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI11Bold = new Font(fontName, 11f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI11ULBold = new Font(fontName, 11f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Pixel);
            gfntSegoeUI12 = new Font(fontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI12Bold = new Font(fontName, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI13 = new Font(fontName, 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI13_1Bold = new Font(fontName, 13f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI13UL = new Font(fontName, 12f, FontStyle.Underline, GraphicsUnit.Pixel);
            gfntSegoeUI13Bold = new Font(fontName, 13f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI14 = new Font(fontName, 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI14Bold = new Font(fontName, 14f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI15 = new Font(fontName, 15f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI15Bold = new Font(fontName, 15f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI16 = new Font(fontName, 16f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI16Bold = new Font(fontName, 16f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI17 = new Font(fontName, 17f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI17Bold = new Font(fontName, 17f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI18 = new Font(fontName, 18f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI18Bold = new Font(fontName, 18f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI19 = new Font(fontName, 19f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI20 = new Font(fontName, 20f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI21 = new Font(fontName, 21f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI22 = new Font(fontName, 22f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI22Bold = new Font(fontName, 22f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI24 = new Font(fontName, 24f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI25 = new Font(fontName, 25f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI25Bold = new Font(fontName, 25f, FontStyle.Bold, GraphicsUnit.Pixel);
            gfntSegoeUI28 = new Font(fontName, 28f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI30 = new Font(fontName, 30f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI35 = new Font(fontName, 35f, FontStyle.Regular, GraphicsUnit.Pixel);
            // The semi-bold family is not checked with IsFontInstalled. When a family is missing,
            // GDI+ falls back to its default family, so the text still draws.
            gfntSegoeUI14SemiBold = new Font(SemiBoldFontName, 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI15SemiBold = new Font(SemiBoldFontName, 15f, FontStyle.Regular, GraphicsUnit.Pixel);
            gfntSegoeUI18SemiBold = new Font(SemiBoldFontName, 18f, FontStyle.Regular, GraphicsUnit.Pixel);
            // This is the only font created in points rather than pixels: 9.25 points.
            gfntSegoeUIUL13 = new Font(fontName, 9.25f, FontStyle.Underline, GraphicsUnit.Point);
            //--------------------------------------------Fonts For PCScan End-------------------------------------//
        }

        #endregion

        #region PRIVATE_METHODS

        /// <summary>
        /// Compares family names case-insensitively under the current culture, so "segoe ui"
        /// matches "Segoe UI". The InstalledFontCollection is disposed once the check is done.
        /// </summary>
        private static bool IsFontInstalled(string fname)
        {
            using (var fontsCollection = new InstalledFontCollection())
            {
                return fontsCollection.Families.Any(x => x.Name.Equals(fname, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the core settings object, so this class and the core library share one
        /// logger instance.
        /// </summary>
        public static cSqliteLogger sqliteLogger { get { return cGlobalSettings.sqliteLogger; } set { cGlobalSettings.sqliteLogger = value; } }
        public static SqliteEnums sqliteEnums = null;

        public static IgnoreRules ignoreRules = null;

        /// <summary>
        /// Holds the language list built by LoadLanguageDetails and the current language that
        /// LoadStringsFromINI chooses.
        /// </summary>
        public static cScanSettings oScanSettings = new cScanSettings();
        public static Dictionary<string, string> dResStrings = new Dictionary<string, string>();
        public static bool m_bSilentApp = false;
        public static bool FORCE_APP_CLOSE = false;
        public static bool ALLOW_APPLICATION_TO_CLOSE = false;
        public static List<string> CURRENT_PARAM_LIST = new List<string>();
        /// <summary>
        /// Volatile, so a scan thread and the UI thread see each other's writes without locking. It
        /// gives no compound atomicity, though.
        /// </summary>
        public static volatile bool b_SCAN_STARTED = false;
        /// <summary>
        /// isAppBusy checks this flag and m_IsMessageDisplayed before counting the open windows.
        /// </summary>
        public static bool m_bIsAppBusy = false;
        public static bool m_IsMessageDisplayed = false;
        /// <summary>
        /// 3,600,000, which read as milliseconds is one hour.
        /// </summary>
        public static int ACTIVATION_TIMER_INTERVAL = 3600000;
        public static int GlobalLockIdentifier = 0;
        public static ulong MIN_DISK_REQUIREMENT = 600;
        /// <summary>
        /// Stays null until InitAll creates it.
        /// </summary>
        public static cFileHashAlgorithm oFileHashAlgorithm = null;
        public static string UPDATE_FOLDERNAME = "";


        #region GLOBAL_METHODS

        /// <summary>
        /// Initialize all global values
        /// </summary>
        public static void InitAll()
        {
            cGlobalSettings.InitAll();
            InitFonts();
            oFileHashAlgorithm = new cFileHashAlgorithm();
        }

        /// <summary>
        /// Append tracking parameters to url
        /// </summary>
        /// <param name="sInput"></param>
        /// <returns></returns>
        public static string CombineUrl(string sInput)
        {
            // The short overload passes None for the auto-login type, the discount and the button
            // type.
            return CombineUrl(sInput, cClientEnum.eAutoLoginType.None, eDiscountOffers.None, eUTM_BTN_TYPE.None);
        }

        /// <summary>
        /// Append tracking parameters to url
        /// </summary>
        public static string CombineUrl(string sInput, cClientEnum.eAutoLoginType oType, eDiscountOffers odiscount, eUTM_BTN_TYPE oclickType)
        {
            try
            {
                if (!sInput.EndsWith("") && !sInput.EndsWith(""))
                {
                    if (!sInput.Contains(""))
                    {
                        sInput += "";
                    }
                    else
                    {
                        sInput += "";
                    }
                }

                string sParams = string.Empty;
                // Two parameter layouts are used: one without X_AT and one that puts X_AT after
                // the affiliate value.
                if (string.IsNullOrEmpty(X_AT))
                {
                    // For example, a registered, unexpired copy contributes 1 and 0 for those two
                    // slots, and eDiscountOffers.None contributes its numeric value rather than
                    // its name.
                    sParams = string.Format("", new object[] { UTM_SOURCE, UTM_MEDIUM, UTM_CAMPAIGN, UTM_AFFILIATE, cRegDetails.IsRegistered ? 1 : 0, cRegDetails.IsExpired ? 1 : 0, (int)odiscount, oclickType.ToString(), oRegSettings.GetTotalFilesMarked(), oRegSettings.GetTotalDuplicatesFound() });
                }
                else
                {
                    sParams = string.Format("", new object[] { UTM_SOURCE, UTM_MEDIUM, UTM_CAMPAIGN, UTM_AFFILIATE, X_AT, cRegDetails.IsRegistered ? 1 : 0, cRegDetails.IsExpired ? 1 : 0, (int)odiscount, oclickType.ToString(), oRegSettings.GetTotalFilesMarked(), oRegSettings.GetTotalDuplicatesFound() });
                }
                sParams = string.Format("", sInput, sParams);
                return sParams;
            }
            catch (Exception)
            {
                // On any exception the input is returned. It may already carry the separator
                // appended above, since sInput is changed in place before the parameters are
                // built.
                return sInput;
            }
        }

        /// <summary>
        /// Build event tracking pixel url
        /// </summary>
        public static string ReturnFormattedPixelURL(string eventLabel, string eventCategory = "rbwinapp", string eventAction = "btnclick", int eventValue = 1)
        {
            try
            {
                string sPixelUrl = "";
                string sHashToken = "";
                long nHardwareHash = HardwareHash.GetHardwareHash();
                return sPixelUrl.Replace(sHashToken, nHardwareHash.ToString()).Replace("", eventCategory).Replace("", eventAction).Replace("", eventLabel).Replace("", eventValue.ToString());
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.ReturnFormattedPixelURL(): ", ex, false);
            }
            return string.Empty;
        }

        /// <summary>
        /// Append tracking parameters to pixel url
        /// </summary>
        public static string CombinePixelUrl(string sInput, string evParam)
        {
            try
            {
                if (!sInput.EndsWith("") && !sInput.EndsWith(""))
                {
                    if (!sInput.Contains(""))
                    {
                        sInput += "";
                    }
                    else
                    {
                        sInput += "";
                    }
                }

                string sParams = string.Empty;
                sParams = string.Format("", new object[] { UTM_SOURCE, UTM_MEDIUM, UTM_CAMPAIGN, UTM_AFFILIATE, evParam });
                sParams = string.Format("", sInput, sParams);
                return sParams;
            }
            catch (Exception)
            {
                return sInput;
            }
        }

        /// <summary>
        /// Open purchase page
        /// </summary>
        public static void BuyNow(eDiscountOffers oDiscountOffer, eUTM_BTN_TYPE utm_btn_click_type, string btnId = "")
        {
            try
            {
                oDiscountOffer = eDiscountOffers.None;
                // IsExpired comes from cRegDetails. Whatever the licence code last stored there
                // decides between the purchase link and the renewal link.
                if (cRegDetails.IsExpired)
                {
                    RenewNow(oDiscountOffer, utm_btn_click_type);
                    return;
                }

                string sUrl = string.Empty;
                sUrl = BUY_NOW_URL;
                if (!string.IsNullOrEmpty(sUrl))
                {
                    // CombineUrl appends the tracking parameters. If building them fails, it
                    // returns the bare URL, so a link is still opened. This file's CombineUrl has
                    // empty format strings (it gives an empty link), so the engine's fuller copy builds it.
                    Process.Start(ScanEngine.cGlobal.CombineUrl(sUrl, cClientEnum.eAutoLoginType.BuyNow, oDiscountOffer, utm_btn_click_type));
                    return;
                }
                // Reached only when BUY_NOW_URL resolved to empty from both the registry and the
                // config file.
                MessageBox.Show("");
            }
            finally
            {
                // Being in finally, the tracking pixel fires on every path: after the renewal
                // hand-off, after opening the link, after the message box, and even when an
                // exception leaves the method.
                AppForms.oOptions.FireEventTrackingPixelInThread("", new object[] { string.Concat("", utm_btn_click_type), string.IsNullOrEmpty(btnId) ? "" : "" + btnId });
            }
        }

        /// <summary>
        /// Open renewal page
        /// </summary>
        public static void RenewNow(eDiscountOffers oDiscountOffer, eUTM_BTN_TYPE utm_btn_click_type)
        {
            string sUrl = string.Empty;
            sUrl = RENEW_URL;
            if (!string.IsNullOrEmpty(sUrl))
            {
                // This is reached directly or from BuyNow when the licence is expired. The link is
                // built with the BuyNow auto-login type, by the engine's CombineUrl as in BuyNow.
                Process.Start(ScanEngine.cGlobal.CombineUrl(sUrl, cClientEnum.eAutoLoginType.BuyNow, oDiscountOffer, utm_btn_click_type));
                return;
            }
            MessageBox.Show("");
        }

        /// <summary>
        /// Get default album
        /// </summary>
        /// <returns></returns>
        public static cAlbum getAlbumvalue()
        {
            // A new object is built on each call, with AlbumId 0 and the localised "all photos"
            // name. Both timestamps are set to the current time, so two calls never return the
            // same instance.
            return new cAlbum() { AlbumId = 0, AlbumName = cResourceManager.LoadString("cArray_All_Photos"), CreateDate = DateTime.Now, ModifiedDate = DateTime.Now };
        }

        /// <summary>
        /// Reset total duplicate numbers
        /// </summary>
        public static void resetTotalDuplicatesParams()
        {
            TotalDuplicatePhotos = 0;
            TotalDuplicatePhotosSelected = 0;
            TotalDuplicateGroups = 0;
            TotalDuplicateMarkPhotos = 0;
            TotalDuplicateMarkPhotosSize = 0;
            abortNow = false;
            currentItemsList = null;
            previousItemsList = null;
            isImageListViewLoaded = true;

            if (folderPaths != null)
            {
                folderPaths = null;
            }

            if (fileFormats != null)
            {
                fileFormats = null;
            }
        }

        /// <summary>
        /// Get specified application name
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            // Comes from the loaded language strings, so it changes with the language. The two
            // methods below read the product attribute of an assembly instead.
            return cResourceManager.LoadString("PHOTOORGANIZER");
        }

        /// <summary>
        /// Get product name by using Assembly object
        /// </summary>
        /// <returns></returns>
        public static string GetProductNameFromAssembly()
        {
            // Get all attributes of this type.
            object[] customAttributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
            // Attribute exists, return the value.
            return ((System.Reflection.AssemblyProductAttribute)customAttributes[0]).Product;
        }

        /// <summary>
        /// Get copmany name
        /// </summary>
        /// <returns></returns>
        public static string GetCompanyNameFromAssembly()
        {
            // Despite its name this returns the CompanyName field; no assembly attribute is read.
            return cGlobal.CompanyName;
        }

        public static string getCommonAppDataApplicationPath()
        {
            // CommonAppDataPath ends in a version folder (…\Company\Product\Version). Cutting at
            // the last backslash leaves …\Company\Product, so data kept there survives version
            // changes.
            string s = Application.CommonAppDataPath;
            s = s.Substring(0, s.LastIndexOf("\\"));
            // The parent folder is created if it is missing, so callers can write into the
            // returned path at once.
            if ((Directory.Exists(s) == false))
            {
                Directory.CreateDirectory(s);
            }
            return s;
        }

        /// <summary>
        /// Crop image
        /// </summary>
        /// <param name="img"></param>
        /// <param name="cropArea"></param>
        /// <returns></returns>
        public static System.Drawing.Image cropImage(System.Drawing.Image img, System.Drawing.Rectangle cropArea)
        {
            // The source is first copied into a new Bitmap, then the rectangle is cloned in its
            // pixel format. A rectangle outside the bitmap makes Clone throw.
            Bitmap bmpImage = new Bitmap(img);
            return bmpImage.Clone(cropArea, bmpImage.PixelFormat);
        }

        /// <summary>
        /// Appends one entry per language. Each flag is a 14×11 slot cut from one horizontal strip,
        /// with slot n starting at x = 14·n. Calling this twice adds every language again, and the
        /// lookups in LoadStringsFromINI take the first match.
        /// </summary>
        public static void LoadLanguageDetails()
        {
            // The English (US) entry passes no trailing offset argument; every later entry passes
            // the negative of its strip x position.
            oScanSettings.LanguageDetails.Add(new cLanguageSettings("English", "us", "eng", "\\eng.txt", "USA", 12,
                LanguageIdentifier.English_US, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(0, 0, 14, 11)), "English (US)"));
            //same as above
            oScanSettings.LanguageDetails.Add(new cLanguageSettings("United Kingdom", "uk", "enggb", "\\engGB.txt", "UK", 12,
                LanguageIdentifier.English_UK, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(14, 0, 14, 11)), "English (UK)", -14));

            // Third slot: x = 14 × 2 = 28, and the trailing argument is −28. Each later entry
            // follows the same rule, up to x = 266 and −266 for slot 19.
            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Español", "es", "es", "\\es.txt", "España", 11,
                LanguageIdentifier.Spanish_Spain, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(28, 0, 14, 11)), "Español (España)", -28));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Français", "fr", "fr", "\\fr.txt", "France", 11,
                LanguageIdentifier.French, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(42, 0, 14, 11)), "Français (France)", -42));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("日本語", "ja", "jp", "\\jp.txt", "Japan", 10,
                LanguageIdentifier.Japan, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(56, 0, 14, 11)), "日本語 (日本)", -56));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Dutch", "nl", "nl", "\\nl.txt", "Netherlands", 10,
                LanguageIdentifier.Dutch, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(70, 0, 14, 11)), "Nederlands (Nederland)", -70));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Svenska", "sv", "sv", "\\sv.txt", "Sverige", 10,
                LanguageIdentifier.Sweden, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(84, 0, 14, 11)), "Svenska (Sverige)", -84));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Suomi", "fn", "fn", "\\fn.txt", "Suomi", 12,
                LanguageIdentifier.Finnish, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(98, 0, 14, 11)), "Suomi (Suomi)", -98));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Русский язык", "ru", "ru", "\\ru.txt", "Pоссия", 10,
                LanguageIdentifier.Russia, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(112, 0, 14, 11)), "Русский язык (Pоссия)", -112));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Português Brasileiro", "br", "br", "\\br.txt", "Brasil", 11,
                LanguageIdentifier.Brazil, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(126, 0, 14, 11)), "Português Brasileiro (Brasil)", -126));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Norwegian (Bokmål)", "no", "no", "\\no.txt", "Norge", 11,
                LanguageIdentifier.Norway, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(140, 0, 14, 11)), "Norwegian (Bokmål) (Norge)", -140));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Dansk", "dk", "dk", "\\dk.txt", "Danmark", 11,
                LanguageIdentifier.Denmark, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(154, 0, 14, 11)), "Dansk (Danmark)", -154));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Polski", "pl", "pl", "\\pl.txt", "Polska", 12,
                LanguageIdentifier.Polish, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(168, 0, 14, 11)), "Polski (Polska)", -168));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("čeština", "cz", "cz", "\\cs.txt", "Česko", 11,
                LanguageIdentifier.Czechoslovakia, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(182, 0, 14, 11)), "čeština (Ceská republika)", -182));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Türkçe", "tr", "tr", "\\tr.txt", "Türkiye", 11,
                LanguageIdentifier.Turkey, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(196, 0, 14, 11)), "Türkçe (Türkiye)", -196));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("简体中文", "zh", "zh", "\\zh.txt", "中国", 12,
                LanguageIdentifier.PRC, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(210, 0, 14, 11)), "简体中文 (中国)", -210));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Italiano", "it", "it", "\\it.txt", "Italia", 12,
                LanguageIdentifier.Italy, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(224, 0, 14, 11)), "Italiano (Italia)", -224));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("German", "de", "de", "\\de.txt", "Germany", 12,
                LanguageIdentifier.German_Germany, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(238, 0, 14, 11)), "German (Germany)", -238));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("한국의", "kr", "kr", "\\kr.txt", "대한민국", 12,
                LanguageIdentifier.Korean, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(252, 0, 14, 11)), "한국의 (South Korea)", -252));

            oScanSettings.LanguageDetails.Add(new cLanguageSettings("Português do Brasil", "pt", "bh", "\\pt.txt", "Brasil", 12,
                LanguageIdentifier.English_UK, cropImage(TalreLinUI.Properties.Resources.flags_strip, new Rectangle(266, 0, 14, 11)), "Português do Brasil (Brasil)", -266));
        }

        /// <summary>
        /// Order matters: the language list must exist before a stored language can be matched
        /// against it. Strings are loaded only after the current language is settled, and any
        /// exception here reaches the caller.
        /// </summary>
        public static void LoadStringsFromINI()
        {
            LoadLanguageDetails();
            oScanSettings.GetLanguageFromRegistry();

            //added: 24-Mar-15 to check for Language field is null
            if (string.IsNullOrEmpty(oScanSettings.LanguageCode))
            {
                // Used when no language code is stored. LanguagePref's text is parsed as a
                // LanguageIdentifier, and Enum.Parse accepts either a member name or a numeric
                // string. Text that is neither throws, and this method does not catch it.
                oScanSettings.CurrentLangSettings = oScanSettings.LanguageDetails.Where(x => x.LangIdentifier == (LanguageIdentifier)Enum.Parse(typeof(LanguageIdentifier), oScanSettings.LanguagePref.ToString())).FirstOrDefault();
            }
            else
            {
                // The stored code is matched against NameAbbv in lower case, so "US" and "us" both
                // select the English (US) entry.
                oScanSettings.CurrentLangSettings = oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == oScanSettings.LanguageCode.ToLower()).FirstOrDefault();
            }


            //added: 6-F-15 to check for null - randomly see an error when click on back arow
            if (oScanSettings.CurrentLangSettings == null)
            {
                // If nothing matched (a machine with no language stored), the English (US) entry,
                // NameAbbv "us", is used.
                oScanSettings.CurrentLangSettings = oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "us").FirstOrDefault();
            }
            else
            {
                // Even a matched language falls back to English (US) when its strings file is
                // missing from the startup folder.
                if (!File.Exists(PathEx.Combine(Application.StartupPath, oScanSettings.CurrentLangSettings.IniName)))
                {
                    oScanSettings.CurrentLangSettings = oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == "us").FirstOrDefault();
                }
            }

            // Loads whichever language survived the checks above. If even the "us" entry were
            // missing, null would be passed here.
            cResourceManager.LoadStringsFromIni(oScanSettings.CurrentLangSettings);

            cResourceManager.findDuplicates();
        }

        /// <summary>
        /// Same value as GetCompanyNameFromAssembly; GetCommonParamRegistryValue builds the machine
        /// registry path from it.
        /// </summary>
        public static string GetCompanyName()
        {
            return cGlobal.CompanyName;
        }

        public static string GetProductNameFromDesc()
        {
            // Get all attributes of this type.
            var attribs = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true);
            // Attribute exists, return the value.
            return ((AssemblyProductAttribute)attribs[0]).Product;
        }

        public static string _G_APP_PROGRAM_DATA = null;
        /// <summary>
        /// Computed on the first get and cached. That first get also creates the folder. Because
        /// the backing field is public, assigning it directly overrides the path.
        /// </summary>
        public static string G_APP_PROGRAM_DATA
        {
            get
            {
                if (string.IsNullOrEmpty(_G_APP_PROGRAM_DATA))
                {
                    _G_APP_PROGRAM_DATA = getCommonAppDataApplicationPath();
                }
                return _G_APP_PROGRAM_DATA;
            }
        }


        /// <summary>
        /// Get application version
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationVersion()
        {
            // Returns the file version attribute, not the assembly version. An assembly without
            // that attribute makes the [0] index throw.
            AssemblyFileVersionAttribute attr = (AssemblyFileVersionAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true)[0];
            return attr.Version;
        }


        /// <summary>
        /// Check app is busy
        /// </summary>
        /// <returns></returns>
        public static bool isAppBusy()
        {
            int workingWindowCount = 0;
            bool bIsBusy = false;

            if (m_bIsAppBusy == true || m_IsMessageDisplayed == true)
            {
                bIsBusy = true;
            }
            else
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible == true)
                    {
                        workingWindowCount++;
                    }
                    if (workingWindowCount > 2)
                    {
                        bIsBusy = true;
                        break;
                    }
                }
            }

            return bIsBusy;
        }

        /// <summary>
        /// Get update url
        /// </summary>
        /// <returns></returns>
        public static string GetUpdateUrl()
        {
            // AppSettings returns null for a missing key and Convert.ToString keeps a null string
            // null, so callers can receive null here.
            return Convert.ToString(ConfigurationManager.AppSettings["UpdateServerUrl"]);
        }

        /// <summary>
        /// Get Update path
        /// </summary>
        /// <returns></returns>
        public static string GetUpdatePath()
        {
            // GetUpdatePath creates the folder if it is missing, so callers get a path that
            // exists.
            string sPath = Path.Combine(getCommonAppDataApplicationPath(), UPDATE_FOLDERNAME);
            if (System.IO.Directory.Exists(sPath) == false)
            {
                System.IO.Directory.CreateDirectory(sPath);
            }
            return sPath;
        }

        /// <summary>
        /// Get update url collection
        /// </summary>
        /// <param name="oCheckForUpdateType"></param>
        /// <returns></returns>
        public static List<string> GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType oCheckForUpdateType)
        {
            // For All, the count key decides how many numbered keys are read: a count of 2 reads
            // UpdateServerUrl1 and UpdateServerUrl2. A missing count converts to 0 and gives an
            // empty list. A non-numeric count throws, and the catch logs it and returns whatever
            // was added.
            List<string> oList = new List<string>();
            try
            {
                switch (oCheckForUpdateType)
                {
                    case cClientEnum.eCheckForUpdateType.All:
                        {
                            // Convert.ToInt32 of a null string returns 0, so an absent count key
                            // means the loop body never runs.
                            int nUrlCount = Convert.ToInt32(ConfigurationManager.AppSettings["UpdateServerUrlCount"]);
                            for (int nCounter = 1; nCounter <= nUrlCount; nCounter++)
                            {
                                // A numbered key that is absent adds a null entry rather than
                                // being skipped.
                                oList.Add(Convert.ToString(ConfigurationManager.AppSettings["UpdateServerUrl" + nCounter]));
                            }
                        }
                        break;
                    case cClientEnum.eCheckForUpdateType.UpdateServerUrl:
                        {
                            oList.Add(Convert.ToString(ConfigurationManager.AppSettings["UpdateServerUrl1"]));
                        }
                        break;
                    case cClientEnum.eCheckForUpdateType.AlternateUpdateServerUrl:
                        {
                            oList.Add(Convert.ToString(ConfigurationManager.AppSettings["UpdateServerUrl2"]));
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.GetUpdateUrlCollection()", ex, false);
            }
            return oList;
        }

        /// <summary>
        /// Get url server type
        /// </summary>
        /// <param name="sUrl"></param>
        /// <returns></returns>
        public static cClientEnum.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            cClientEnum.eCheckForUpdateType oServerType = cClientEnum.eCheckForUpdateType.UpdateServerUrl;
            try
            {
                if (GetUpdateUrlCollection(cClientEnum.eCheckForUpdateType.All).FindIndex(x => x.ToLower() == sUrl) == 0)//update server 1
                {
                    oServerType = cClientEnum.eCheckForUpdateType.UpdateServerUrl;
                }
                else
                {
                    oServerType = cClientEnum.eCheckForUpdateType.AlternateUpdateServerUrl;
                }
            }
            catch (System.Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.GetUrlServerType()", ex, false);
            }
            return oServerType;
        }

        /// <summary>
        /// Get version independent registry key
        /// </summary>
        /// <returns></returns>
        public static string VersionIndependentRegKey
        {
            get
            {
                // UserAppDataRegistry's name has the form
                // HKEY_CURRENT_USER\Software\Company\Product\Version. Cutting at the last
                // backslash drops the version, so settings persist across versions.
                string strRegKey = Application.UserAppDataRegistry.Name;
                return strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
            }
        }

        /// <summary>
        /// Get version independent root registry key
        /// </summary>
        /// <returns></returns>
        public static string VersionIndependentRootRegKey
        {
            get
            {
                // Computes the same string as VersionIndependentRegKey; @"\" and "\\" are the same
                // single backslash.
                string strRegKey = Application.UserAppDataRegistry.Name;
                return strRegKey.Substring(0, strRegKey.LastIndexOf(@"\"));
            }
        }

        /// <summary>
        /// Get version independent non-root registry key
        /// </summary>
        /// <returns></returns>
        public static string VersionIndependentRegKeyNoHive
        {
            get
            {
                // The hive is removed as well: …\Product becomes Software\Company\Product. That is
                // the form Registry.CurrentUser.OpenSubKey and CreateSubKey expect.
                string strRegKey = Application.UserAppDataRegistry.Name;
                strRegKey = strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                return strRegKey.Substring(strRegKey.IndexOf(@"\") + 1);
            }
        }

        public static string VersionIndependentCommonRegKeyNoHive
        {
            get
            {
                // Also derived from the user key. SetCommonAppDataRegistryValue opens and creates
                // this relative path under LocalMachine.
                string strRegKey = Application.UserAppDataRegistry.Name;
                strRegKey = strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                return strRegKey.Substring(strRegKey.IndexOf(@"\") + 1);
            }
        }


        /// <summary>
        /// Get product registry key
        /// </summary>
        /// <returns></returns>
        public static string VersionIndependentCommonRegKey
        {
            get
            {
                try
                {
                    // Derived from UserAppDataRegistry, so GetCommonAppDataRegistryValue and
                    // SetCommonAppDataRegistryValue read and write under the current-user hive. A
                    // failure is logged and String.Empty is returned.
                    string strRegKey = Application.UserAppDataRegistry.Name;
                    return strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.VersionIndependentCommonRegKey(): {0}", ex.Message), false);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Get version independent root registry key
        /// </summary>
        /// <returns></returns>
        public static string VersionIndependentCommonRootRegKey
        {
            get
            {
                try
                {
                    // Uses CommonAppDataRegistry, the machine-wide key. Opening it can fail
                    // without write access to that hive; the catch then logs and returns
                    // String.Empty.
                    string strRegKey = Application.CommonAppDataRegistry.Name;
                    return strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.VersionIndependentCommonRegKey(): {0}", ex.Message), false);
                }
                return String.Empty;
            }
        }

        public static string VersionIndependentCommonRootRegKeyNoHive
        {
            get
            {
                // Gives the same hive-less path as VersionIndependentRegKeyNoHive.
                string strRegKey = Application.UserAppDataRegistry.Name;
                strRegKey = strRegKey.Substring(0, strRegKey.LastIndexOf("\\"));
                return strRegKey.Substring(strRegKey.IndexOf(@"\") + 1);
            }
        }

        /// <summary>
        /// Get user app data version independent root value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetUserAppDataRootRegistryValue(string name, object defaultValue)
        {
            // Registry.GetValue returns null when the key itself is missing, and defaultValue when
            // only the value is missing. The null check maps both cases to defaultValue. No
            // exception is caught.
            object regValue = Microsoft.Win32.Registry.GetValue(VersionIndependentRootRegKey, name, defaultValue);
            if (regValue == null)
            { return defaultValue; }
            else
                return regValue;
        }

        /// <summary>
        /// Set user app data version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="kind"></param>
        public static void SetUserAppDataRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // Creates the version-independent per-user key when it cannot be opened. Then SetValue
            // writes through the full path, including the hive.
            if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentRegKeyNoHive) == null)
            {
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(cGlobal.VersionIndependentRegKeyNoHive);
            }
            Microsoft.Win32.Registry.SetValue(VersionIndependentRegKey, name, value, kind);
        }

        /// <summary>
        /// Set user app data version independent root value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="kind"></param>
        public static void SetUserAppDataRootRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            // Ensures the same per-user key exists, then writes through
            // VersionIndependentRootRegKey, which names that same key.
            if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentRegKeyNoHive) == null)
            {
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(cGlobal.VersionIndependentRegKeyNoHive);
            }
            Microsoft.Win32.Registry.SetValue(VersionIndependentRootRegKey, name, value, kind);
        }

        /// <summary>
        /// Get user app data version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetUserAppDataRegistryValue(string name, object defaultValue)
        {
            // No try/catch: registry exceptions reach the caller. The lazy link and tracking
            // getters above rely on this method.
            object regValue = Microsoft.Win32.Registry.GetValue(VersionIndependentRegKey, name, defaultValue);
            if (regValue == null)
            { return defaultValue; }
            else
                return regValue;
        }

        /// <summary>
        /// Get user app data version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetUserAppDataRegistryValue(string name)
        {
            // A missing value comes back as null, which Convert.ToString in the callers turns into
            // an empty string.
            return GetUserAppDataRegistryValue(name, null);
        }


        /// <summary>
        /// Get common app version independent root value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetCommonAppDataRootRegistryValue(string name, object defaultValue)
        {
            try
            {
                // Reads through VersionIndependentRegKey, the per-user path. On an exception it
                // returns String.Empty rather than defaultValue.
                object regValue = Microsoft.Win32.Registry.GetValue(VersionIndependentRegKey, name, defaultValue);
                if (regValue == null)
                { return defaultValue; }
                else
                    return regValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.GetCommonAppDataRootRegistryValue(): {0}", ex.Message), false);
            }
            return String.Empty;
        }

        /// <summary>
        /// Get common app version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetCommonAppDataRegistryValue(string name, object defaultValue)
        {
            try
            {
                // On a read failure this returns String.Empty rather than defaultValue, so callers
                // testing for null won't see the failure.
                object regValue = Microsoft.Win32.Registry.GetValue(VersionIndependentCommonRegKey, name, defaultValue);
                if (regValue == null)
                { return defaultValue; }
                else
                    return regValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.GetCommonAppDataRegistryValue(): {0}", ex.Message), false);
            }
            return String.Empty;
        }

        /// <summary>
        /// Get common app version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetCommonAppDataRegistryValue(string name)
        {
            // With a null default, a missing value gives null and a failed read gives
            // String.Empty.
            return GetCommonAppDataRegistryValue(name, null);

        }

        /// <summary>
        /// Set common app data version independent value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="kind"></param>
        public static void SetCommonAppDataRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            try
            {
                // Writing machine-wide keys normally needs elevated rights. Any failure is logged
                // and swallowed, so callers get no signal that the value wasn't stored.
                if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cGlobal.VersionIndependentCommonRegKeyNoHive) == null)
                {
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cGlobal.VersionIndependentCommonRegKeyNoHive);
                }
                Microsoft.Win32.Registry.SetValue(VersionIndependentCommonRegKey, name, value, kind);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.SetCommonAppDataRegistryValue(): {0}", ex.Message), false);
            }

        }

        /// <summary>
        /// Set common app data version independent root value
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="kind"></param>
        public static void SetCommonAppDataRootRegistryValue(string name, object value, Microsoft.Win32.RegistryValueKind kind)
        {
            try
            {
                // Writes through the per-user VersionIndependentRegKey path, and a failure is only
                // logged.
                Microsoft.Win32.Registry.SetValue(VersionIndependentRegKey, name, value, kind);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("cGlobal.SetCommonAppDataRootRegistryValue(): {0}", ex.Message), false);
            }

        }

        /// <summary>
        /// Get value of parameter registry
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static object GetCommonParamRegistryValue(string name, object defaultValue)
        {
            try
            {
                // The path is built from CompanyName, for example
                // HKEY_LOCAL_MACHINE\SOFTWARE\<CompanyName>\PhotoOrganizer. Like the other common
                // readers, a failure returns String.Empty rather than defaultValue.
                object regValue = Microsoft.Win32.Registry.GetValue(String.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\{0}\PhotoOrganizer", GetCompanyName()), name, defaultValue);
                if (regValue == null)
                { return defaultValue; }
                else
                    return regValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("Error Reading Param Reg Value ..{0}", ex.Message), false);
            }
            return String.Empty;
        }

        /// <summary>
        /// Clear cache for thumbnail and database entries
        /// </summary>
        public static void ClearCache()
        {
            // Works in three independent try blocks: thumbnails, then database tables, then files
            // and memory. A failure in one is logged with its number and does not stop the next.
            List<string> backupPathList = null;
            #region Delete the thumbnails
            try
            {
                AppFunctions.DeleteDir(cGlobalSettings.thumbPath);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.ClearCache(): 1: ", ex, false);
            }
            #endregion

            #region Delete databases with all tables

            try
            {
                // Each table is dropped only if it exists, so a cache that is already partly
                // cleared doesn't throw here. The first five tables are on the media database
                // writer, the last two on the revert database.
                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.MediaDatabaseLogType.PROTECTED_FOLDERS_IDS.ToString(),
                    cGlobalSettings.sqliteLogger.osqlDBWriter))
                {
                    cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.PROTECTED_FOLDERS_IDS.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.MediaDatabaseLogType.THUMBNAIL_PATH.ToString(),
                    cGlobalSettings.sqliteLogger.osqlDBWriter))
                {
                    cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.THUMBNAIL_PATH.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.MediaDatabaseLogType.ImportPaths.ToString(),
                    cGlobalSettings.sqliteLogger.osqlDBWriter))
                {
                    cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.ImportPaths.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.MediaDatabaseLogType.BACKUP_LOG.ToString(),
                     cGlobalSettings.sqliteLogger.osqlDBWriter))
                {
                    cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.BACKUP_LOG.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString(),
                    cGlobalSettings.sqliteLogger.osqlDBWriter))
                {
                    cGlobalSettings.sqliteLogger.osqlDBWriter.DropTable(SqliteEnums.MediaDatabaseLogType.ExifInfo.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.RevertLogDatabaseType.RevertLog.ToString(), cGlobalSettings.sqliteLogger.oDbfRevert))
                {
                    cGlobalSettings.sqliteLogger.oDbfRevert.DropTable(SqliteEnums.RevertLogDatabaseType.RevertLog.ToString());
                }

                if (cGlobalSettings.sqliteLogger.IsTableExists(SqliteEnums.RevertLogDatabaseType.Summary.ToString(), cGlobalSettings.sqliteLogger.oDbfRevert))
                {
                    cGlobalSettings.sqliteLogger.oDbfRevert.DropTable(SqliteEnums.RevertLogDatabaseType.Summary.ToString());
                }

                // Called only after all the drops, so the SQLite objects are released once the
                // tables are gone.
                cGlobalSettings.FreeSqliteObjects(false);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.ClearCache(): 2: ", ex, false);
            }
            #endregion

            #region Delete all xml content and backup data files

            try
            {
                if (System.IO.File.Exists(cGlobalSettings.xmlOrganizeSettings))
                {
                    System.IO.File.Delete(cGlobalSettings.xmlOrganizeSettings);
                    // The settings document is recreated right after deletion, so
                    // oOrganizeSettings still holds usable defaults. This happens only when the
                    // file existed.
                    csXmlOperations.createSettingsXmLDocument(ref oOrganizeSettings);
                }

                if (System.IO.File.Exists(cGlobalSettings.xmlOrganizedFoldersFile))
                {
                    System.IO.File.Delete(cGlobalSettings.xmlOrganizedFoldersFile);
                }

                if (System.IO.File.Exists(cGlobalSettings.GetScanDirectoriesDetailsFilePath()))
                {
                    System.IO.File.Delete(cGlobalSettings.GetScanDirectoriesDetailsFilePath());
                }

                {
                    if (System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserBackupQueueDataPath()))
                    {
                        System.IO.File.Delete(QuareRel.Engine.Settings.cGlobalSettings.GetUserBackupQueueDataPath());
                    }

                    if (System.IO.File.Exists(QuareRel.Engine.Settings.cGlobalSettings.GetUserBackupDataPath()))
                    {
                        System.IO.File.Delete(QuareRel.Engine.Settings.cGlobalSettings.GetUserBackupDataPath());
                    }
                }

                // The in-memory file and album maps are cleared and then set to null. Code that
                // reads them after a ClearCache must expect null.
                if (listImageFileInfo != null)
                {
                    listImageFileInfo.Clear();
                    listImageFileInfo = null;
                }

                if (MediaFilePathToFileId != null)
                {
                    MediaFilePathToFileId.Clear();
                    MediaFilePathToFileId = null;
                }

                if (listAlbums != null)
                {
                    listAlbums.Clear();
                    listAlbums = null;
                }

                // Backup and restore are stopped before their queue is drained and dropped.
                AppForms.oOptions.oFooter.StopBackup();
                AppForms.oOptions.oFooter.StopRestore();

                if (QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData != null)
                {
                    // TryTake waits up to 10 ms per item. The loop ends only when Count reaches 0,
                    // so a producer that keeps adding items keeps it running.
                    while (QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.Count > 0)
                    {
                        cBackupQueueDataItem oResult = null;
                        QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData.TryTake(out oResult, 10);
                    }
                    QuareRel.Engine.Settings.cGlobalSettings.BackupQueueData = null;
                }

                AppForms.oOptions.oFooter.ResetFooter();

                listOptionsTree.Clear();

                // Emptied in place; the list object itself stays, unlike listAlbums above.
                listOrganizedPath.Clear();

                if (cGlobalSettings.listExcludedFolder != null)
                {
                    // The paths are copied into a separate list first, so the loop doesn't walk
                    // ExcludePathList itself while entries are removed from the exclusions.
                    backupPathList = cGlobalSettings.listExcludedFolder.ExcludePathList.Select<csExcludedFolders.FolderPath, string>(x => x.Path).ToList();

                    foreach (var path in backupPathList)
                    {
                        csExcludedFolders.RemoveFolderToExcludeList(path);
                    }
                }
                // Puts the thumbnail size back to MEDIUM, the same value the field starts with.
                thumbnailViewSelected = cClientEnum.eOpenThumbnailMenuItem.MEDIUM;
                // The tree, grid and message box are touched on the UI thread through UIThread.
                // Errors there are logged under their own number (5) and don't reach the outer
                // catch.
                AppForms.oOptions.UIThread(delegate
                {
                    try
                    {
                        AppForms.oOptions.oOptionsTree.InitLoad(false);
                        AppForms.oOptions.oResult.imageListView1.Items.Clear();
                        // After the reset, the tree is moved to the COPY_ORGANIZE_PATHS node, and
                        // the user is told to restart the program.
                        AppForms.oOptions.oOptionsTree.SelectTreeNode(Convert.ToInt32(cClientEnum.eOptionsTree.COPY_ORGANIZE_PATHS));
                        AppForms.oOptions.oResultBar.ShowResultBarPanel();
                        MessageBoxEx.Show(AppForms.oOptions, cResourceManager.LoadString("RESTART_APP"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        cGlobalSettings.oLogger.WriteLog(string.Format("cGlobal.ClearCache():5 {0}", ex.Message), false);
                    }
                });

                // Forces a collection after the large collections have been released.
                GC.Collect();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.ClearCache(): 3: ", ex, false);
            }
            finally
            {
                if (backupPathList != null)
                {
                    backupPathList.Clear();
                }
                backupPathList = null;
            }
            #endregion
        }

        /// <summary>
        /// Disable windows error reporting
        /// </summary>
        public static void DisableWindowsErrorReporting()
        {
            try
            {
                // Saves the current DontShowUI value before overwriting it with 1. A missing value
                // gives 0. A missing key returns null, so the cast throws and the catch logs it,
                // leaving the saved value at its earlier state (1 at startup).
                REG_WindowsErrorReporting_DontShowUI = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\Windows Error Reporting", "DontShowUI", 0);
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\Windows Error Reporting", "DontShowUI", 1, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.DisableWindowsErrorReporting(): ", ex, false);
            }
        }

        public static void SetWindowsErrorReportingPreviousValue()
        {
            try
            {
                // Writes back the value saved by DisableWindowsErrorReporting. Called without that
                // earlier call, it writes the field's initial 1. Machine-wide writes without
                // elevated rights fail and are only logged.
                Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\Windows Error Reporting", "DontShowUI", REG_WindowsErrorReporting_DontShowUI, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.SetWindowsErrorReportingPreviousValue(): ", ex, false);
            }
        }

        /// <summary>
        /// Get bitmap size for current level
        /// </summary>
        /// <returns></returns>
        public static int GetBitmapSize()
        {
            // bitMapSizeValue is used here as the bitmap size level. Its default of 2 maps through
            // GetBitmapSizeEx.
            return GetBitmapSizeEx((cEnums.eBitmapSize)bitMapSizeValue);
        }

        /// <summary>
        /// Get bitmap size for specified level
        /// </summary>
        /// <param name="bmpSize"></param>
        /// <returns></returns>
        public static int GetBitmapSizeEx(cEnums.eBitmapSize bmpSize)
        {
            // Size levels map to pixel sizes in steps of 8: VERY_LOW 48, LOW 56, HIGH 72, BASIC
            // 80, VERY_HIGH 88, HIGHEST 96. ImageResize uses BASIC, so it starts at 80.
            switch (bmpSize)
            {
                case cEnums.eBitmapSize.VERY_LOW:
                    return 48;
                case cEnums.eBitmapSize.LOW:
                    return 56;
                case cEnums.eBitmapSize.HIGH:
                    return 72;
                case cEnums.eBitmapSize.BASIC:
                    return 80;
                case cEnums.eBitmapSize.VERY_HIGH:
                    return 88;
                case cEnums.eBitmapSize.HIGHEST:
                    return 96;
                default:
                    // Any value with no case of its own gets 64, including an int cast from
                    // bitMapSizeValue that names no listed member.
                    return 64;
            }
        }

        /// <summary>
        /// Set default window size from screen working area
        /// </summary>
        /// <param name="ctrl"></param>
        public static void SetWindowDefaultSize(Control ctrl)
        {
            // The working area excludes the taskbar. A 1920×1040 working area gives 1770×970,
            // replacing the 1198×850 default of DefaultWindowSize.
            Rectangle workingArea = Screen.FromControl(ctrl).WorkingArea;
            DefaultWindowSize = new Size(workingArea.Width - 150, workingArea.Height - 70);
        }

        /// <summary>
        /// Get current operating system version
        /// </summary>
        public static void GetOSVersion()
        {
            try
            {
                Version osVersion = System.Environment.OSVersion.Version;
                // Only major 5 and 6 are mapped. Any other pair, such as major 10 or an unlisted
                // minor, leaves systemOS as it was, which starts as eOS.other.
                switch (osVersion.Major)
                {
                    case 5:
                        switch (osVersion.Minor)
                        {
                            case 1:
                                systemOS = eOS.XP;
                                break;
                            case 2:
                                systemOS = eOS.XP64;
                                break;
                        }
                        break;
                    case 6:
                        switch (osVersion.Minor)
                        {
                            case 0:
                                systemOS = eOS.Vista;
                                break;
                            case 1:
                                systemOS = eOS.Win7;
                                break;
                            case 2:
                                systemOS = eOS.Win8;
                                break;
                            case 3:
                                systemOS = eOS.Win10;
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.GetOSVersion(): ", ex, false);
            }
        }

        public static void loadAppValues()
        {
            // Sets systemOS first. Then it replaces the default exclude list with a new empty
            // list, dropping any paths added before.
            GetOSVersion();
            listDefaultExcludePaths = new List<string>();
        }

        /// <summary>
        /// Load organize settings and scan folders
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                // No settings file means defaults are built; otherwise the file is loaded. Both
                // calls fill oOrganizeSettings by ref. If either throws, the scan folder list is
                // not loaded, because the same try block covers it.
                if (!System.IO.File.Exists(cGlobalSettings.xmlOrganizeSettings))
                {
                    csXmlOperations.createSettingsXmLDocument(ref oOrganizeSettings);
                }
                else
                {
                    csXmlOperations.LoadSettingsFromXML(ref oOrganizeSettings);
                }
                csXmlOperations.LoadScanFolderFromXML(ref listScanPath);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cGlobal.LoadSettings(): ", ex, false);
            }
        }
        #endregion

        /// <summary>
        /// These are mutable internal statics rather than constants, so code in the same assembly
        /// can change them at run time.
        /// </summary>
        internal static int DAYS_IN_WEEK = 7;
        internal static int WEEKS_IN_MONTH = 4;
        internal static int MAX_RETRY_COUNT = 3;
        internal static int MIN_THREAD_COUNT = 1;
        internal static int DEFAULT_STEP = 1;
        internal static int DEFAULT_WAIT_MS = 2000;

        public static bool PHONE_NO_ENABLED = false;

        public static volatile bool m_AskMessageForOpenURLUpdate = true;
        /// <summary>
        /// 259 is the classic Windows MAX_PATH of 260 minus the terminating null character.
        /// </summary>
        public static int MAX_PATH_LENGTH_SUPPORTED_FILE_SCAN = 259;

        #region VARIABLE_FOR_LICENSE
        /// <summary>
        /// Holds the DontShowUI value saved by DisableWindowsErrorReporting, which
        /// SetWindowsErrorReportingPreviousValue writes back. It starts at 1.
        /// </summary>
        public static int REG_WindowsErrorReporting_DontShowUI = 1;


        /// <summary>
        /// CombineUrl reads its marked-file and duplicate counts from this object.
        /// </summary>
        public static cRegistrySettings oRegSettings = new cRegistrySettings();

        public const string DPFWebURL = "http://www.vendor.example/photo-organizer/";
        public const string DrarotecWebURL = "http://www.vendor.example/";

        /// <summary>
        /// Registeration and Validation Information
        /// </summary>
        public static class cRegDetails
        {
            /// <summary>
            /// Each property is a plain get/set over a static field, with no validation or locking.
            /// Whatever the licence code stores last is what BuyNow, RenewNow and CombineUrl read.
            /// </summary>
            static bool bAccountRegistered = false;
            public static bool IsRegistered
            {
                get { return bAccountRegistered; }
                set { bAccountRegistered = value; }
            }

            static long nDaysLeft = Convert.ToInt64(0);
            public static long DaysLeft
            {
                get { return nDaysLeft; }
                set { nDaysLeft = value; }
            }

            static bool bIsExpired = false;
            public static bool IsExpired
            {
                get { return bIsExpired; }
                set { bIsExpired = value; }
            }

            static string sKey = String.Empty;
            public static string Key
            {
                get { return sKey; }
                set { sKey = value; }
            }

            static int trialCleanItemCount = 0;
            public static int TrialCleanItemCount
            {
                get { return trialCleanItemCount; }
                set { trialCleanItemCount = value; }
            }

            /// <summary>
            /// Starts as ACTIVATION_FAILED, so before any activation check has run the program
            /// reads as not activated.
            /// </summary>
            static cEnums.ACTIVATION_STATUS _App_Activation_Status = cEnums.ACTIVATION_STATUS.ACT_STATUS_ACTIVATION_FAILED;
            public static cEnums.ACTIVATION_STATUS App_Activation_Status
            {
                get { return _App_Activation_Status; }
                set { _App_Activation_Status = value; }
            }
        }

        /// <summary>
        /// Same starting value as MAX_COUNT_ALLOWED_TO_DELETE_IN_TRIAL, but this one can be changed
        /// at run time.
        /// </summary>
        public static int maxTrialDeleteLimit = 15;

        /// <summary>
        /// Get current operating system
        /// </summary>
        public static eOS systemOS = eOS.other;

        public static bool TrialRemovePhotos = false;
        #endregion


        /// <summary>
        /// Taken once from the core default collection when cGlobal is first used. Later changes to
        /// that collection are not reflected here.
        /// </summary>
        public static string ImageFileExtensionsList = PhotoOrganizerCore.cGlobalSettings.GetDefaultCollection().FileFormats;

        /// <summary>
        /// Photo add click event
        /// </summary>
        public static bool isAddPhotoClicked = false;
        /// <summary>
        /// To check which photo is selected for deleting the photo operation
        /// </summary>
        public static string currentSelectedPhoto = string.Empty;

        /// <summary>
        /// Resize value of image
        /// </summary>
        public static int ImageResize = GetBitmapSizeEx(cEnums.eBitmapSize.BASIC);

        //below is scan options for duplicates

        /// <summary>
        /// To get the file data matching level
        /// </summary>
        public static int matchingLevel = 3;

        /// <summary>
        /// To get the thumbnail matching level
        /// </summary>
        public static int bitMapSizeValue = 2;
        /// <summary>
        /// These scan option values start equal to their Default* counterparts further down: 12 and
        /// 2, like bitMapSizeValue's 2 and matchingLevel's 3.
        /// </summary>
        public static int timeInterval = 12;
        public static int gpsValue = 2;

        /// <summary>
        /// Check for similar match option selected or not
        /// </summary>
        public static bool isSimilarMatchChecked = false;
        /// <summary>
        /// Starts in exact-match mode, with the similar-match option unticked.
        /// </summary>
        public static bool IsExactMatch = true;
        /// <summary>
        /// Set the minimum match level
        /// </summary>
        public static float minMatchLevel = 0.85f;

        /// <summary>
        /// To get the default matching level
        /// </summary>
        public static int DefaultMatchingLevel = 3;
        /// <summary>
        /// The Default* values let the scan options be put back to their first state.
        /// </summary>
        public static int DefaultBitMapSizeValue = 2;
        public static int DefaultTimeInterval = 12;
        public static int DefaultGpsValue = 2;

        /// <summary>
        /// 51,200 bytes = 50 × 1024, or 50 KiB. MinFileSize further down starts lower, at 10 × 1024
        /// = 10,240 bytes.
        /// </summary>
        public static long DefaultMinFileSize = 51200;
        public static string DefaultAutoMarkPirority = "DDMMYYYY";
        /// <summary>
        /// SetWindowDefaultSize replaces this with the screen's working area minus 150×70.
        /// </summary>
        public static Size DefaultWindowSize = new Size(1198, 850);
        /// <summary>
        /// Default item display size
        /// </summary>
        /// <remarks>Medium size thumbnail selected</remarks>
        public static cClientEnum.eOpenThumbnailMenuItem thumbnailViewSelected = cClientEnum.eOpenThumbnailMenuItem.MEDIUM;

        /// <summary>
        /// Results start sorted by file size, with ReverseSorted false.
        /// </summary>
        public static cClientEnum.eOpenSortMenuItem SortViewSelected = cClientEnum.eOpenSortMenuItem.FILE_SIZE;
        /// <summary>
        /// check if sorted option: Reverse Sorted (desc order)
        /// </summary>
        public static bool ReverseSorted = false;
        /// <summary>
        /// Max and Min Size Diff
        /// </summary>
        public static int SizeDiffMaxMin = 25;


        /// <summary>
        /// local variables of result summary
        /// </summary>
        public static int TotalDuplicatePhotos = 0;
        /// <summary>
        /// resetTotalDuplicatesParams zeroes these four. TotalDuplicatePhotosSize is not part of
        /// that reset.
        /// </summary>
        public static int TotalDuplicatePhotosSelected = 0;
        public static int TotalDuplicateGroups = 0;
        public static int TotalDuplicateMarkPhotos = 0;
        public static Int64 TotalDuplicateMarkPhotosSize = 0;
        public static Int64 TotalDuplicatePhotosSize = 0;

        /// <summary>
        /// to find duplicates
        /// </summary>
        public static int NextAvaliableGroupNo = 1;
        /// <summary>
        /// resetTotalDuplicatesParams sets abortNow back to false. LazyLoadingAbortNow is not part
        /// of that reset.
        /// </summary>
        public static bool abortNow = false;
        public static bool LazyLoadingAbortNow = false;

        /// <summary>
        /// check mark unmark item clicked or not
        /// </summary>
        public static bool isMarkUnMarkClicked = false;
        public static bool bShowDuplicatesInListForm = false;

        /// <summary>
        /// Predefined paths that have to be excluded always certain OS
        /// </summary>
        public static List<string> listDefaultExcludePaths = null;

        /// <summary>
        /// Temporary excluded file formats
        /// </summary>
        public static IEnumerable<string> listTempExcludedFiles = null;
        /// <summary>
        /// resetTotalDuplicatesParams sets both filters back to null.
        /// </summary>
        public static List<string> folderPaths = null;
        public static IEnumerable<string> fileFormats = null;

        #region Result view state

        /// <summary>
        /// Grey of the themed panels (the same grey as the photo grid's background).
        /// </summary>
        public static Color ThemeGreyBackgroundColor = Color.FromArgb(109, 109, 109);

        /// <summary>
        /// Key of the photo shown selected in the duplicate view (-1: none yet), and of the last
        /// photo given a thumbnail there.
        /// </summary>
        public static int SelectedImageBox = -1;

        /// <summary>
        /// Photos the user ticked in the grid (by item text), and whether any is ticked (1) or
        /// not (0).
        /// </summary>
        public static Dictionary<string, bool> dictMarkedPhotos = null;
        public static int CountPhotosForSelection = 0;
        /// <summary>
        /// −1 means no thumbnail ID has been assigned yet.
        /// </summary>
        public static int gThumbID = -1;

        /// <summary>
        /// Thumbnail sizes of the duplicate view: the selected photo's and the others'.
        /// </summary>
        public static Size thumbSmall = new Size(100, 100);
        public static Size thumbLarge = new Size(200, 200);

        /// <summary>
        /// File name the result view scrolls to once it has loaded (null or empty: none).
        /// </summary>
        public static string ScrollToItem = null;

        /// <summary>
        /// Rows of the details view, by column index.
        /// </summary>
        public static Dictionary<int, List<string>> imageListViewDetails = new Dictionary<int, List<string>>();

        /// <summary>
        /// Albums with the files they hold, as the album settings keep them.
        /// </summary>
        public static cAlbumSettings settings_json = new cAlbumSettings();

        /// <summary>
        /// The collection starts as an empty list, so a newly created settings object can be added
        /// to without a null check.
        /// </summary>
        public class cAlbumSettings
        {
            public List<cAlbumFiles> AlbumCollection = new List<cAlbumFiles>();
        }

        /// <summary>
        /// Public fields with no validation. Paths is a single string, while the file names are
        /// kept in their own list, which starts empty.
        /// </summary>
        public class cAlbumFiles
        {
            public int AlbumId;
            public string AlbumName;
            public string Paths;
            public List<string> ImageFileNames = new List<string>();
        }

        /// <summary>
        /// A photo's thumbnail at the small or the large size.
        /// </summary>
        public static Image GetImageThumb(string sFilePath, bool bSmall, Size szSmall, Size szLarge)
        {
            // The size is chosen by bSmall from the two sizes passed in, not from thumbSmall or
            // thumbLarge. The rotation is read from the file so the thumbnail is drawn upright,
            // and embedded thumbnails are used or skipped automatically.
            return Manina.Windows.Forms.ThumbnailExtractor.ExtractThumbnailOrDefault(sFilePath, bSmall ? szSmall : szLarge,
                Manina.Windows.Forms.UseEmbeddedThumbnails.Auto, Manina.Windows.Forms.ThumbnailExtractor.GetRotation(sFilePath));
        }

        #endregion

        /// <summary>
        /// Forwards to the core settings, so both libraries work on the same protected-folder
        /// dictionary.
        /// </summary>
        public static Dictionary<string, int> listProtectedFolders { get { return cGlobalSettings.listProtectedFolders; } set { cGlobalSettings.listProtectedFolders = value; } }
        /// <summary>
        /// Concurrent dictionaries let scan threads and the UI add entries without extra locking.
        /// ClearCache clears and nulls this one and listImageFileInfo.
        /// </summary>
        public static ConcurrentDictionary<string, int> MediaFilePathToFileId = null;
        public static List<int> ProtectedFolderIds = null;
        public static ConcurrentDictionary<int, cImageFileInfo> listImageFileInfo = null;
        public static ConcurrentDictionary<int, PhotoOrganizer.cImageFileInfo> listImageToShowInResult = null;
        public static IEnumerable<int> listLastImportKeys = null;
        /// <summary>
        /// A BlockingCollection lets consumers wait for duplicate groups while a producer is still
        /// adding them.
        /// </summary>
        public static BlockingCollection<cDuplicatesGroup> arrAllFilesGrouping = null;
        /// <summary>
        /// different list instances
        /// </summary>
        public static List<ImageListViewItem> ImageItemsList = new List<ImageListViewItem>();


        /// <summary>
        /// Starts as an empty list, but ClearCache sets it to null. Code running after a cache
        /// clear has to check for null.
        /// </summary>
        public static List<cAlbum> listAlbums = new List<cAlbum>();

        public static List<ImageListViewItem> SearchResultItemList = null;

        /// <summary>
        /// different type of result instances
        /// </summary>
        public static IEnumerable<cImageFileInfo> SortItemsInfoList = null;
        public static ConcurrentDictionary<int, cOrganizedImageInfo> organizedImageInfoList = null;

        public static bool bLoadDateTakenNode = true;
        /// <summary>
        /// Available takenNodes of image file info
        /// </summary>
        public static List<csDatesInMonth> ListDatetakenNodes = null;

        //Current displayed items list
        public static List<int> currentItemsList = null;
        //the last loaded item list
        public static List<int> previousItemsList = null;
        //check if imagelist view loaded or not
        public static bool isImageListViewLoaded = true;




        /// <summary>
        /// Hold all priority colors
        /// </summary>
        public static Dictionary<int, photo.ClassDictionary.cPriority> listPriority = null;

        public static bool bNotShowDeleteConfirmation = false;
        public static bool bNotShowAutoMarkConfirmation = false;
        public static bool bNotShowBackConfirmation = false;

        /// <summary>
        /// 10 × 1024 = 10,240 bytes, a fifth of DefaultMinFileSize's 51,200.
        /// </summary>
        public static Int64 MinFileSize = 10 * 1024;


        public static bool bMoveImportImages = true;
        /// <summary>
        /// To check wether file type setting was loaded for 1st time or not
        /// </summary>
        public static bool isFileTypesSettingLoadFirstTime = true;
        public static bool bCreateThumbnail = false;
        public static int IsSkipHiddenFile = 1;
        public static int IsSkipSystemItems = 1;

        /// <summary>
        /// organize settings
        /// </summary>
        public static ClassDictionary.cOrganizeSettings oOrganizeSettings = null;
        public static string CustomFolderString1 = "", CustomFolderString2 = "", CustomFolderString3 = "", CustomFileString1 = "", CustomFileString2 = "", CustomFileString3 = "";
        /// <summary>
        /// ClearCache empties this list in place; it is never replaced by null in the code shown.
        /// </summary>
        public static List<string> listOrganizedPath = new List<string>();


        /// <summary>
        /// Holds instance of ScannerRules
        /// </summary>
        public static ScannerRules scannerRules = null;

        /// <summary>
        /// Volatile like the other busy flags, so a write from a worker thread is seen by the UI
        /// thread without locking.
        /// </summary>
        public volatile static bool bIsAppBusyWithBackupRequestHandler = false;

        //scanning
        public static ManualResetEvent PCScanCompleteEvent = new ManualResetEvent(false);

        /// <summary>
        /// Shared between the scan worker and the UI; volatile keeps writes visible across threads.
        /// ScanPauseObject starts unsignalled, so a thread waiting on it blocks until Set is
        /// called.
        /// </summary>
        public volatile static bool bIsScanGoingOn = false;
        public volatile static bool bIsScanStop = false;
        public volatile static bool bIsScanPause = false;
        public static ManualResetEvent ScanPauseObject = new ManualResetEvent(false);


        //backup
        public volatile static bool bIsBackupGoingOn = false;
        /// <summary>
        /// StoppedByPowerOption starts as NONE and holds the error code that stopped a backup.
        /// </summary>
        public volatile static bool bIsBackupStop = false;
        public volatile static eErrorCodes StoppedByPowerOption = eErrorCodes.NONE;

        /// <summary>
        /// Same pattern as the scan flags: a volatile pause flag and an event that starts
        /// unsignalled.
        /// </summary>
        public volatile static bool bIsBackupPause = false;
        public static ManualResetEvent BackupPauseObject = new ManualResetEvent(false);

        //restore
        public volatile static bool bIsRestoreGoingOn = false;
        /// <summary>
        /// Restore keeps the same set of going-on, stop and pause flags plus an unsignalled event
        /// as scan and backup.
        /// </summary>
        public volatile static bool bIsRestoreStop = false;
        public volatile static bool bIsRestorePause = false;
        public static ManualResetEvent RestorePauseObject = new ManualResetEvent(false);


        /// <summary>
        /// Both named events are created when cGlobal is first used, before any backup or restore
        /// begins.
        /// </summary>
        public static NamedEvent Event_backup = new NamedEvent("Global/SMResManager.exe_BackupScan", true);
        public static NamedEvent Event_restore = new NamedEvent("Global/SMResManager.exe_RestoreScan", true);



        //Restart the process
        public static bool bRestartProcess = false;

        public static bool bIsServiceBusy()
        {
            // True while a backup, restore or scan is marked as going on. The three volatile flags
            // are read one after another, so the result is not an atomic snapshot, and the pause
            // flags play no part.
            return (bIsBackupGoingOn || bIsRestoreGoingOn || bIsScanGoingOn);
        }
    }
}
