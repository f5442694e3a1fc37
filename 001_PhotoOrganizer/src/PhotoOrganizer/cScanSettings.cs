/*
 * Keeps a user's proxy, backup status, language and window preferences in memory and turns some of
 * them into platform objects. LoadProxySettings builds a WebProxy from the proxy fields.
 * SetLanguageInRegistry saves LanguageCode and LanguageID under a "Backup" subkey of a shared root
 * key in both the current-user and local-machine hives, and GetLanguageFromRegistry reads them
 * back, with the current-user value taking priority. These methods log failures through
 * cGlobalSettings.oLogger instead of throwing them, so callers get defaults or unchanged state
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Timers;
using Microsoft.Win32;
using PhotoOrganizerCore;
using QuareRel.Engine;
using System.Data.SQLite;


namespace PhotoOrganizer 
{
    public class cScanSettings
    {
        #region Members

        /// <summary>
        /// LoadProxySettings reads the proxy fields. sIPAddress and nPort are used only when
        /// bUseProxy is true and bAutoDetectIESettings is false.
        /// </summary>
        private bool bUseProxy;
        private bool bUseAuthenication;
        private bool bAutoDetectIESettings;
        private string sIPAddress;
        private int nPort;
        private string sUserName;

        /// <summary>
        /// Passed as is, with sUserName, into a NetworkCredential, and only when bUseAuthenication
        /// is true.
        /// </summary>
        private string sPassoword;

        private bool bSetInRegistry;

        /// <summary>
        /// No method in this class reads or writes this field or nLastBackupError; callers use them
        /// through the properties.
        /// </summary>
        private DateTime dtLastBackupTime;
        private eErrorCodes nLastBackupError;

        private cClientEnum.eFirstScanStatus nFirstScanStatus;
        /// <summary>
        /// This value is kept apart from nLanguageID and sLanguageCode, and the registry methods
        /// never touch it.
        /// </summary>
        private int nLanguagePreference;

        private List<cLanguageSettings> lstLanguages;
        private cLanguageSettings currentLangSettings;

        private bool bExitOnClose;
        private string sLanguageCode;
        private int nLanguageID;
        private bool bStoreNotifyOnMulLoc;

        #endregion

        #region Enums

        public enum SettingsColumn
        {
            settingid,
            Key,
            Value
        }

        public enum MachinesColumnName
        {
            MachineName,
            UserMachineId,
            TotalFiles,
            TotalFilesSize,
            MachineType,
            LastBackupDate,
        }

        public enum ExclusionColumn
        {
            Id,
            Path,
            includeSub,
            type,
            mask
        }
        public enum eSettingDBTable
        {
            UserExclusionList,
            Settings,
            MachineDetails,
            BackupSetting
        }
        #endregion





        #region Properties
        public bool UseProxy
        {
            get { return bUseProxy; }
            set { bUseProxy = value; }
        }
        public bool UseAuthenication
        {
            get { return bUseAuthenication; }
            set { bUseAuthenication = value; }
        }
       
        public bool AutoDetectIESettings
        {
            get { return bAutoDetectIESettings; }
            set { bAutoDetectIESettings = value; }
        }
        public string IPAddress
        {
            get { return sIPAddress; }
            set { sIPAddress = value; }
        }
        public int Port
        {
            get { return nPort; }
            set { nPort = value; }
        }

        public string UserName
        {
            get { return sUserName; }
            set { sUserName = value; }
        }

        public string Passoword
        {
            get { return sPassoword; }
            set { sPassoword = value; }
        }

        public bool SetInRegistry
        {
            get { return bSetInRegistry; }
            set { bSetInRegistry = value; }
        }
      
        public DateTime LastBackupTime
        {
            get { return dtLastBackupTime; }
            set { dtLastBackupTime = value; }
        }
        public eErrorCodes LastBackupError
        {
            get { return nLastBackupError; }
            set { nLastBackupError = value; }
        }
        public cClientEnum.eFirstScanStatus FirstScanStatus
        {
            get { return nFirstScanStatus; }
            set { nFirstScanStatus = value; }
        }



        public cLanguageSettings CurrentLangSettings
        {
            get { return currentLangSettings; }
            set { currentLangSettings = value; }

        }

        public int LanguagePref
        {
            get { return nLanguagePreference; }
            set { nLanguagePreference = value; }
        }
        public bool ExitOnClose
        {
            get { return bExitOnClose; }
            set { bExitOnClose = value; }
        }

        public List<cLanguageSettings> LanguageDetails
        {
            get { return lstLanguages; }
            set { lstLanguages = value; }
        }

        /// <summary>
        /// ISO language code format
        /// </summary>
        public string LanguageCode
        {
            get { return sLanguageCode; }
            set { sLanguageCode = value; }
        }

        /// <summary>
        /// Language id in Windows system
        /// </summary>
        public int LanguageID
        {
            get { return nLanguageID; }
            set { nLanguageID = value; }
        }
        public bool MuliLocationNotify
        {
            get { return bStoreNotifyOnMulLoc; }
            set { bStoreNotifyOnMulLoc = value; }
        }


        #endregion

      

        #region Constructor & Destructor
        /// <summary>
        /// ExitOnClose and MuliLocationNotify start as true, and the language list starts empty, so
        /// LanguageDetails is not null on a new instance. Every other field keeps its type default:
        /// false, 0, null or DateTime.MinValue.
        /// </summary>
        public cScanSettings()
        {
            lstLanguages = new List<cLanguageSettings>();
            ExitOnClose = true;
            MuliLocationNotify = true;
        }


        #endregion

        #region Methods

        public bool GetInternetSettings()
        {
            return false;
        }

        /// <summary>
        /// Loads machine's internet IE proxy settings in .Net proxy class.
        /// </summary>
        public WebProxy LoadProxySettings()
        {
            WebProxy webProxy = null;
            try
            {
                GetInternetSettings();

                // Only a manual setup, with the proxy on and auto-detect off, produces a custom
                // proxy. Both other paths return the system default proxy.
                if (bUseProxy == true)
                {
                    if (bAutoDetectIESettings == false)
                    {

                        webProxy = new WebProxy(sIPAddress, nPort);

                        if (bUseAuthenication == true)
                        {
                            NetworkCredential credentials = new NetworkCredential(sUserName, sPassoword);
                            webProxy.Credentials = credentials;
                        }
                    }
                    else
                    {
                        webProxy = WebProxy.GetDefaultProxy();
                    }
                }
                else
                {
                    webProxy = WebProxy.GetDefaultProxy();
                }

            }
            catch (Exception excep)
            {
                // If any step throws, the error is logged and the method returns whatever webProxy
                // holds, which is null when construction failed. "this" prints the object's type
                // name, because the class does not override ToString.
                cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ", this, excep.Message), false);
            }
            return webProxy;
        }

        public void SetInternetSettingsInRegistry(bool bSetBlank)
        {
            
        }

        /// <summary>
        /// Sets the current applictaion language in the machien registry
        /// so that OS UI controls can be set according to rhe application
        /// language.
        /// </summary>
        public void SetLanguageInRegistry()
        {
            try
            {
                try
                {
                    if (string.IsNullOrEmpty(LanguageCode))
                    {
                        // A null or empty code is replaced with "5", the same starting value
                        // GetLanguageFromRegistry uses. LanguageID is written as it is, so it can
                        // still be 0.
                        LanguageCode = "5";
                    }

                    // The key is opened writable and created if it is missing. The current-user
                    // hive is written first, so a failure in the local-machine write below, for
                    // example from lack of rights, leaves the current-user values already saved.
                    RegistryKey regkey = Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup", true);

                    if (regkey == null)
                    {
                        regkey = Registry.CurrentUser.CreateSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup");
                    }

                    if (regkey != null)
                    {
                        regkey.SetValue("Language", LanguageCode, RegistryValueKind.String);
                        regkey.SetValue("LanguageID", LanguageID, RegistryValueKind.DWord);
                    }

                    // The same two values are mirrored into the local-machine hive, which
                    // GetLanguageFromRegistry reads first.
                    RegistryKey regkey1 = Registry.LocalMachine.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup", true);

                    if (regkey1 == null)
                    {
                        regkey1 = Registry.LocalMachine.CreateSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup");
                    }

                    if (regkey1 != null)
                    {
                        regkey1.SetValue("Language", LanguageCode, RegistryValueKind.String);
                        regkey1.SetValue("LanguageID", LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (Exception e)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ",this, e.Message), false);
                }

                // This block has its own try, so a failure here cannot undo or skip the "Backup"
                // writes above.
                try
                {
                    RegistryKey reg = Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + @"cDoctor\", true);

                    if (reg != null)
                    {
                        // This key is updated only if it already exists and already has a value
                        // whose name matches "language" in any case. First throws when there is no
                        // such value; that exception is caught and logged, and the key is left
                        // unchanged.
                        if (!string.IsNullOrEmpty(reg.GetValueNames().First(x => x.ToLower() == "language")))
                        {
                            reg.SetValue("Language", LanguageCode, RegistryValueKind.String);
                            reg.SetValue("LanguageID", LanguageID, RegistryValueKind.DWord);
                        }
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ", this, ex.Message), false);
                }

            }
            catch (Exception ep)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ", this, ep.Message), false);
            }

        }

        /// <summary>
        /// Gets the current applictaion language from the machien registry
        /// and sets the details in class members.
        /// </summary>
        public void GetLanguageFromRegistry()
        {
            // These defaults survive only when neither hive has a readable key.
            string lang = "5";
            int langId = 0;
            try
            {
                try
                {
                    RegistryKey regkey1 = Registry.LocalMachine.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup", false);

                    if (regkey1 != null)
                    {

                        // If the key exists but has no Language value, lang becomes an empty
                        // string, not "5", and langId becomes 0. The properties are set right
                        // away, so this result holds even if the current-user step below throws.
                        lang = Convert.ToString(regkey1.GetValue("Language", string.Empty));
                        langId = Convert.ToInt32(regkey1.GetValue("LanguageID", 0));
                        LanguageID = langId;
                        LanguageCode = lang;
                    }
                }
                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ", this, ex.Message), false);
                }

                // This read sits outside the inner try. An exception here, such as a LanguageID
                // that cannot convert to int, skips the final assignment, and the local-machine
                // values stay in place.
                RegistryKey regkey = Registry.CurrentUser.OpenSubKey(cGlobal.VersionIndependentCommonRootRegKeyNoHive + "Backup", false);

                if (regkey != null)
                {
                    // FirstOrDefault returns null when no value name matches, so a missing
                    // Language value keeps the local-machine result instead of throwing.
                    if (!string.IsNullOrEmpty(regkey.GetValueNames().FirstOrDefault(x => x.ToLower() == "language")))
                    {
                        lang = Convert.ToString(regkey.GetValue("Language", string.Empty));
                        langId = Convert.ToInt32(regkey.GetValue("LanguageID", 0));
                    }
                }
                // Example: local machine holds "en" and the current user has no Language value, so
                // the result is "en". If the current user holds "fr", the result is "fr".
                LanguageID = langId;
                LanguageCode = lang;

            }
            catch (Exception ep)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ",this, ep.Message), false);
            }
        }

        public string GetUserGroups()
        {
            // This method returns the name of the built-in Users group in the system's language,
            // such as "BUILTIN\Users" on English Windows. There is no try here, so an exception
            // from Translate reaches the caller.
            var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            var name = sid.Translate(typeof(NTAccount)).Value;

            return name;
        }


        public bool Create24HourScanSchduleIfNotExists()
        {
            bool bStatus = false;
            try
            {
              
                return true;
            }
            catch (Exception e)
            {
                bStatus = false;
                // This catch logs e.ToString(), which includes the stack trace; the other methods
                // here log only Message.
                cGlobalSettings.oLogger.WriteLog(string.Format("Procedure: {0} {1} ",this, e.ToString()), false);

            }
            return bStatus;
        }
       
        #endregion
    }
}
