using System.IO;
using System.Windows.Forms;

namespace ScanEngine
{
    /// <summary>
    /// Names the language functions share (cResourceManager): INI file names and folders, section names, the keys
    /// and tokens filled into texts, and log formats.
    /// </summary>
    public static class Constants
    {
        #region Language files
        public const string MainLangIni = "MainLang.ini";
        public const string Language1Ini = "Language1.ini";
        public const string NewIniFileName = "NewLanguage.ini";
        public static readonly string LanguageFilesFolder = Path.Combine(Application.StartupPath, "Languages");
        public static readonly string RcpIniFolder = Path.Combine(LanguageFilesFolder, "RCP");
        public static readonly string AduIniFolder = Path.Combine(LanguageFilesFolder, "ADU");
        public static readonly string PbIniFolder = Path.Combine(LanguageFilesFolder, "PB");
        public static readonly string MissingStringsFolder = Path.Combine(LanguageFilesFolder, "Missing");
        public const string LanguageFilePattern = "*.ini";
        /// <summary>
        /// Separates the language from the rest of a language file's name ("EN_US.ini" is language "EN").
        /// </summary>
        public const string LanguageNameSeparator = "_";
        public const string SourceIniSuffix = "*.ini";
        public const string PbIniSuffix = "*.ini";
        public const string LanguageFileSourceTag = "_Source";
        public const string PbLanguageFileSourceTag = "_PBSource";
        public const string LanguageFileTargetTag = "_Target";
        #endregion

        #region Sections and keys
        public const string RcpSectionName = "RCP";
        public const string AduSectionName = "ADU";
        public const string PbSectionName = "PB";
        public const string MissingStringKey = "MISSING_STRING";
        public const string SupportPhoneRegValue = "SupportPhone";
        /// <summary>
        /// Keys of the string table that other texts also hold as tokens (the table's keys are upper case).
        /// </summary>
        public const string SupportPhoneKey = "%SUPPORTPHONE%";
        public const string SupportPhoneNumberKey = "%SUPPORTPHONENUMBER%";
        public const string OsNameKey = "%OSNAME%";
        public const string UserNameKey = "%USERNAME%";
        public const string SupportPhonePrefix = "";
        #endregion

        #region Tokens in texts
        public const string ProductNameToken = "%productname%";
        /// <summary>
        /// Marks a part of a text that is left out when shown.
        /// </summary>
        public const string RemovedToken = "%removed%";
        public const string TempPathToken = "%temp%";
        public static readonly string TempPathValue = Path.GetTempPath();
        public const string FolderToken = "%folder%";
        public static readonly string FolderValue = Application.StartupPath;
        /// <summary>
        /// What LoadString gives for a key the table does not hold.
        /// </summary>
        public const string StringNotFound = "";
        #endregion

        #region Log
        public const string LoadSectionErrorFormat = "cResourceManager.LoadStringsFromIni section: {0}";
        public const string LoadStringsErrorFormat = "cResourceManager.LoadStringsFromIni: {0}";
        public const string DuplicateKeySeparator = ", ";
        public const string DuplicateValuesLabel = "Keys: ";
        public const string DuplicateKeyLabel = " Text: ";
        #endregion
    }
}
