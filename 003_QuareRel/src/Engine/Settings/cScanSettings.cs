#region "Imports"

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using QuareRel.RightBackupClient;
using IPCCommunication;
using QuareRel.Engine.Data;

#endregion

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// One instance carries the proxy, language and last-backup fields in memory together with the
    /// schedule, general, exclusion and battery objects. Methods fill or persist those fields, so a
    /// value read from a property is whatever the most recent load or assignment left there.
    /// </summary>
    public class cScanSettings
    {
        #region "Public Enums"

        /// <summary>
        /// Declared in the column order of the Settings table (settingid, Key, Value);
        /// InsertDummySettings writes Key and Value by the indexes 1 and 2 that this order gives,
        /// so reordering the table's columns breaks that code.
        /// </summary>
        public enum SettingsColumn : int
        {
            settingid,
            Key,
            Value
        };

        /// <summary>
        /// Each member is turned into a table name with ToString inside SQL text, so renaming a
        /// member changes the table every query looks for, and InitializeSettingsDatabase would
        /// then create a new, empty table under the new name.
        /// </summary>
        public enum eSettingDBTable : int
        {
            UserExclusionList,
            Settings,
            MachineDetails,
            BackupSetting
        };

        /// <summary>
        /// These names match the aliases GetDataFromExpandedExclusionTable gives to the E-prefixed
        /// columns of UserExclusionList (Id for esettingId, Path for EPath, and so on), which lets
        /// readers of the returned table look columns up by these names.
        /// </summary>
        public enum ExclusionColumn : int
        {
            Id,
            Path,
            includeSub,
            type,
            mask
        };

        /// <summary>
        /// Both names and order matter: the names are used as MachineDetails column names in SQL
        /// and lookups, and updateMachineSettings passes Enum.GetNames in declared order beside a
        /// type-code array and a value array laid out in the same order.
        /// </summary>
        public enum MachinesColumnName : int
        {
            MachineName, 
            UserMachineId, 
            TotalFiles, 
            TotalFilesSize, 
            MachineType, 
            LastBackupDate
        };

        #endregion

        /// <summary>
        /// Created and given their defaults in the constructor, so none of these is null once an
        /// instance exists.
        /// </summary>
        public cScheduleSettings oSchedule;
        public cGeneralSettings oGeneral;
        public cExcludeFilesSettings oExcludeFile;

        /// <summary>
        /// Queried by AllowBackupFromPowerSettings for whether the machine is on AC power and how
        /// much battery remains.
        /// </summary>
        public cBatteryMonitor oBattaryMon;

        /// <summary>
        /// Shared database helper for every method here; it holds the connection to the settings
        /// file and the oDsUpdate dataset used by the FillBlankDataSet and UpdateViaDataSet pair.
        /// </summary>
        private cSQliteFunction oSqliteFunc;
        private bool _UseProxy;
        private bool _UseAuthenication;
        private bool _AutoDetectIESettings;
        private string _IPAddress;
        private int _Port;
        private string _UserName;
        private string _Passoword;
        /// <summary>
        /// Chooses where FetchProxySettings reads proxy values: the registry when true, the
        /// Settings table otherwise. SetInternetSettingsInDBFromReg sets it back to false after
        /// moving the registry values into the database.
        /// </summary>
        private bool _SetInRegistry;
        private DateTime _LastBackupTime;
        private eBackupSelType _LastBackupType;
        private eProgressType _LastBackupState;
        private cEnums.eErrorCodes _LastBackupError;
        private cClientEnum.eFirstScanStatus _FirstScanStatus;
        private List<cLanguageSettings> _LanguageDetails;
        private cLanguageSettings _CurrentLangSettings;
        private int _LanguagePref;
        private bool _ExitOnClose;
        private string _LanguageCode;
        private int _LanguageID;
        private bool _MuliLocationNotify;
        /// <summary>
        /// Used by CreateTaskSchedule, AddInStartupList and RemoveFromStartupList;
        /// CreateAutoSchduleIfNotExists builds its own cTaskScheduler instead.
        /// </summary>
        private cTaskScheduler _objScheduler;
        /// <summary>
        /// Relative path of the Run key; the startup methods open it under HKEY_LOCAL_MACHINE, and
        /// RemoveFromStartupList also under HKEY_CURRENT_USER.
        /// </summary>
        private string RegRunKey;
        /// <summary>
        /// One name serves both as the logon task's name and as the Run value's name, so
        /// RemoveFromStartupList can clear whichever of the two AddInStartupList created.
        /// </summary>
        string _sStartupScheduleName;


        #region "Public Properties"

        public bool UseProxy
        {
            get { return _UseProxy; }
            set { _UseProxy = value; }
        }

        public bool UseAuthenication
        {
            get { return _UseAuthenication; }
            set { _UseAuthenication = value; }
        }

        public bool AutoDetectIESettings
        {
            get { return _AutoDetectIESettings; }
            set { _AutoDetectIESettings = value; }
        }

        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Passoword
        {
            get { return _Passoword; }
            set { _Passoword = value; }
        }

        public bool SetInRegistry
        {
            get { return _SetInRegistry; }
            set { _SetInRegistry = value; }
        }

        public DateTime LastBackupTime
        {
            get { return _LastBackupTime; }
            set { _LastBackupTime = value; }
        }

        public eBackupSelType LastBackupType
        {
            get { return _LastBackupType; }
            set { _LastBackupType = value; }
        }

        public eProgressType LastBackupState
        {
            get { return _LastBackupState; }
            set { _LastBackupState = value; }
        }

        public cEnums.eErrorCodes LastBackupError
        {
            get { return _LastBackupError; }
            set { _LastBackupError = value; }
        }

        public cClientEnum.eFirstScanStatus FirstScanStatus
        {
            get { return _FirstScanStatus; }
            set { _FirstScanStatus = value; }
        }

        public cLanguageSettings CurrentLangSettings
        {
            get { return _CurrentLangSettings; }
            set { _CurrentLangSettings = value; }
        }

        public int LanguagePref
        {
            get { return _LanguagePref; }
            set { _LanguagePref = value; }
        }

        public bool ExitOnClose
        {
            get { return _ExitOnClose; }
            set { _ExitOnClose = value; }
        }

        public List<cLanguageSettings> LanguageDetails
        {
            get { return _LanguageDetails; }
            set { _LanguageDetails = value; }
        }

        public string LanguageCode
        {
            get { return _LanguageCode; }
            set { _LanguageCode = value; }
        }

        public int LanguageID
        {
            get { return _LanguageID; }
            set { _LanguageID = value; }
        }

        public bool MuliLocationNotify
        {
            get { return _MuliLocationNotify; }
            set { _MuliLocationNotify = value; }
        }
        #endregion

        /// <summary>
        /// No database or registry is touched here; the settings connection is only made by
        /// CreateSettingsDatabaseConnection, which InitializeSettingsDatabase calls, so that must
        /// run before the database methods.
        /// </summary>
        public cScanSettings()
        {
            oSqliteFunc = new cSQliteFunction();
            _LanguageDetails = new List<cLanguageSettings>();
            // Multi-location notification starts switched on until a load or caller sets it
            // otherwise.
            _MuliLocationNotify = true;

            _objScheduler = new cTaskScheduler();
            RegRunKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
            _sStartupScheduleName = cGlobalSettings.BACKUP_STARTUP_SCHEDULE_NAME;

            oSchedule = new cScheduleSettings();
            oGeneral = new cGeneralSettings();
            oExcludeFile = new cExcludeFilesSettings();
            oBattaryMon = new cBatteryMonitor();
            // Defaults are applied after all four objects exist; a later load through
            // cGlobalSettings.oRegSettings can then overwrite them.
            oSchedule.SetDefaultValue();
            oGeneral.SetDefaultValueOfGenSetting();
        }

        #region "Power Options. If input power is low then back block"

        /// <summary>
        /// Returns SUCCESS when backup may run on the current power source, or a power error code
        /// after stopping scan, backup and restore. On AC power it always returns SUCCESS. On
        /// battery, BackupOnlyWhenPlugged wins over the percentage threshold. An exception is
        /// logged and the value held so far is returned, which is SUCCESS unless a stop branch
        /// already ran.
        /// </summary>
        public cEnums.eErrorCodes AllowBackupFromPowerSettings()
        {
            cEnums.eErrorCodes eRtVal = cEnums.eErrorCodes.SUCCESS;
            try
            {
                // General settings are loaded again on every call, before oGeneral's power options
                // are read below.
                cGlobalSettings.oRegSettings.LoadGeneralSettings();

                bool bOnAC = true;
                int iBatteryRemains = 100;

                oBattaryMon.GetCurrentPowerStatus(out bOnAC, out iBatteryRemains);

                cGlobalSettings.oLogger.WriteLogVerbose("POWER STATUS: ON AC={0}; Battery={1}", iBatteryRemains, bOnAC);
                // Only the battery case can block; nothing below runs while bOnAC is true.
                if (!bOnAC)
                {
                    // With plugged-only backup set, any battery level blocks, even 100 percent.
                    if (oGeneral.BackupOnlyWhenPlugged)
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose("Log event power log : ON AC", false);

                        // The three stop flags are raised before StopAll, so a running scan,
                        // backup or restore sees the request whichever one is active.
                        cGlobalSettings.bIsScanStop = true;
                        cGlobalSettings.bIsBackupStop = true;
                        cGlobalSettings.bIsRestoreStop = true;
                        cGlobalSettings.StopAll();

                        int iErrorVal = (int)(cEnums.eErrorCodes.ERROR_POWER_SETTINGS_ON_AC);
                        eRtVal = (cEnums.eErrorCodes)iErrorVal;
                        // The same code is kept in cGlobalSettings.StoppedByPowerOption as well as
                        // returned, so code elsewhere can read why the work stopped.
                        cGlobalSettings.StoppedByPowerOption = (cEnums.eErrorCodes)iErrorVal;
                    }
                    else if (iBatteryRemains <= oGeneral.BackupOnlyWhenBatteryRemains)
                    {
                        // The comparison is inclusive: with a threshold of 20, a battery at 20
                        // percent blocks backup and one at 21 percent lets it run.
                        cGlobalSettings.oLogger.WriteLogVerbose("Log event Battery limit reached", false);

                        cGlobalSettings.bIsScanStop = true;
                        cGlobalSettings.bIsBackupStop = true;
                        cGlobalSettings.bIsRestoreStop = true;
                        cGlobalSettings.StopAll();

                        int iErrorVal = (int)(cEnums.eErrorCodes.ERROR_POWER_SETTINGS_ON_BATTERY);
                        eRtVal = (cEnums.eErrorCodes)iErrorVal;
                        cGlobalSettings.StoppedByPowerOption = (cEnums.eErrorCodes)iErrorVal;
                    }

                }
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("AllowBackupFromPowerSettings", Ex);
            }
            return eRtVal;
        }

        #endregion

        #region "Settings File Access / Edit"

        /// <summary>
        /// Makes sure the settings file exists and opens a helper connection to it.
        /// SQLiteConnection.CreateFile writes an empty database file, so a first run gets a file
        /// with no tables; InitializeSettingsDatabase adds those.
        /// </summary>
        internal void CreateSettingsDatabaseConnection()
        {
            string SQLiteDbPath = cGlobalSettings.GetUserSettingDBPath();
            if (!File.Exists(SQLiteDbPath))
            {
                SQLiteConnection.CreateFile(SQLiteDbPath);
            }
            // The path is checked again so the connection is only made once the file exists, for
            // example when CreateFile above fails without throwing.
            if (File.Exists(cGlobalSettings.GetUserSettingDBPath()))
            {
                oSqliteFunc.CreateConnection(cGlobalSettings.GetUserSettingDBPath());
            }
        }

        /// <summary>
        /// Creates each missing table, seeds Settings on first creation, sets up the exclusion
        /// index, then loads and re-applies the registry-backed settings. Existing tables are left
        /// as they are, so the CREATE statements here only take effect on a new file or a missing
        /// table; changing a column list does not alter a table that already exists.
        /// </summary>
        internal void InitializeSettingsDatabase()
        {
            CreateSettingsDatabaseConnection();

            // The state is checked again before each schema lookup so that GetSchema always runs
            // on an open connection, whatever the calls before it left behind.
            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Closed)
            {
                oSqliteFunc.DatabaseConnection.Open();
            }
            // GetSchema("Tables") returns one row per table, and the DataTable.Select filter keeps
            // those whose TABLE_NAME equals the enum name; zero matches means the table is absent.
            if (oSqliteFunc.DatabaseConnection.GetSchema("Tables").Select(string.Format("TABLE_NAME=\'{0}\'", eSettingDBTable.Settings)).Length == 0)
            {
                oSqliteFunc.ExecuteQuery(string.Format("create table [{0}](settingid integer PRIMARY KEY,[Key] string not null, Value text)", eSettingDBTable.Settings));
                // Seeding runs only when the Settings table was just created, so a restart keeps
                // the values already stored.
                InsertDummySettings();
            }

            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Closed)
            {
                oSqliteFunc.DatabaseConnection.Open();
            }
            if (oSqliteFunc.DatabaseConnection.GetSchema("Tables").Select(string.Format("TABLE_NAME=\'{0}\'", eSettingDBTable.MachineDetails)).Length == 0)
            {
                // MachineName is UNIQUE, so updateMachineSettings cannot store two machines with
                // the same name.
                oSqliteFunc.ExecuteQuery(string.Format("create table [{0}](settingid integer PRIMARY KEY,MachineName string not null UNIQUE,UserMachineId INTEGER,TotalFiles INTEGER,TotalFilesSize INTEGER, MachineType INTEGER, LastBackupDate DATETIME)", eSettingDBTable.MachineDetails));
            }

            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Closed)
            {
                oSqliteFunc.DatabaseConnection.Open();
            }
            if (oSqliteFunc.DatabaseConnection.GetSchema("Tables").Select(string.Format("TABLE_NAME=\'{0}\'", eSettingDBTable.BackupSetting)).Length == 0)
            {
                oSqliteFunc.ExecuteQuery(string.Format("create table [{0}](settingid integer PRIMARY KEY,UserMachineId INTEGER,Language integer,ScheduleType integer,ScheduleWeekDay integer,BackupType integer,BackupCustomFolder text,MultiLocationNotify integer,ExitOnWindowClose integer,AllowedBackupWhenPowerIsLow integer,LowBatteryPrecentageNotify integer,RestoreOriginalPathUnavailable integer);", eSettingDBTable.BackupSetting));
            }

            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Closed)
            {
                oSqliteFunc.DatabaseConnection.Open();
            }
            if (oSqliteFunc.DatabaseConnection.GetSchema("Tables").Select(string.Format("TABLE_NAME=\'{0}\'", eSettingDBTable.UserExclusionList)).Length == 0)
            {
                // Exclusions are stored per path; the unique index below forbids two rows with the
                // same EPath and EIncludesub.
                oSqliteFunc.ExecuteQuery(string.Format("create table {0}(esettingId integer PRIMARY KEY,EPath string not null,EIncludesub integer,EType integer,EMask text)", eSettingDBTable.UserExclusionList));
            }

            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Closed)
            {
                oSqliteFunc.DatabaseConnection.Open();
            }

            // The index's presence marks a database that was already set up: when missing it is
            // created and the system proxy is written to Settings; when present only
            // VerifyInternetSettings runs.
            if (oSqliteFunc.DatabaseConnection.GetSchema("INDEXES").Select("index_name=\'UIX_PATH_IncludeSub\'").Length == 0)
            {
                oSqliteFunc.ExecuteQuery("create unique index if not exists UIX_PATH_IncludeSub  on UserExclusionList(EPath, EIncludesub);");
                // Passing false writes the detected proxy whether or not it changed, which fills
                // the proxy rows on a new database.
                AutoDetectProxySettingsInDB(false);
            }
            else
            {
                // This writes only when AutoDetectIESettings is true in this instance's fields and
                // the process is interactive.
                VerifyInternetSettings();
            }

            // The connection is closed before the registry work that follows.
            if (oSqliteFunc.DatabaseConnection.State == ConnectionState.Open)
            {
                oSqliteFunc.DatabaseConnection.Close();
            }
            //---To ensure these values are loaded always set them dummy value
            LanguagePref = 33;

            //--- Load Settings and Applie to registry
            cGlobalSettings.oRegSettings.LoadSchduleSettings();
            // All five Load calls run before the five Set calls, in the same area order (schedule,
            // general, multi-location notify, exclusion, restore notify), so each Set works on
            // values loaded during this call.
            cGlobalSettings.oRegSettings.LoadGeneralSettings();
            cGlobalSettings.oRegSettings.LoadMultiLocNotifySettings();
            cGlobalSettings.oRegSettings.LoadExclusionSettings();
            cGlobalSettings.oRegSettings.LoadRestoreNotifySettings();

            cGlobalSettings.oRegSettings.SetSchduleSettings();
            cGlobalSettings.oRegSettings.SetGeneralSettings();
            cGlobalSettings.oRegSettings.SetMultiLocNotifySettings();
            cGlobalSettings.oRegSettings.SetExclusionSettings();
            cGlobalSettings.oRegSettings.SetRestoreNotifySettings();
        }

        /// <summary>
        /// Replaces the proxy fields with the system's default proxy as WebProxy.GetDefaultProxy
        /// reports it, and writes them to Settings with AutoDetectIESettings forced to true. With
        /// UpdateOnModify true, the write happens only when the host or port differs from the
        /// values held before this call; with false it always happens. Errors are logged and not
        /// rethrown, and the fields may already have changed by then.
        /// </summary>
        public void AutoDetectProxySettingsInDB(bool UpdateOnModify)
        {
            // The old host and port are kept so the comparison below sees the values from before
            // detection replaced them.
            string sIpaddress = IPAddress;
            int iPort = Port;

            try
            {
                // Address is null when no proxy is configured, which leads to the empty-host,
                // port-zero, no-proxy branch.
                var ProxySettings = WebProxy.GetDefaultProxy();
                if (ProxySettings.Address != null)
                {
                    IPAddress = ProxySettings.Address.Host;
                    Port = ProxySettings.Address.Port;
                    _UseProxy = true;
                }
                else
                {
                    IPAddress = string.Empty;
                    Port = 0;
                    _UseProxy = false;
                }
                if (UpdateOnModify)
                {
                    if (sIpaddress != IPAddress || iPort != Port)
                    {
                        // Authentication flag, user name and password are written back unchanged
                        // from the fields.
                        SetInternetSettings(_UseProxy, true, IPAddress, Port, _UseAuthenication, _UserName, _Passoword);
                    }
                }
                else
                {
                    SetInternetSettings(_UseProxy, true, IPAddress, Port, _UseAuthenication, _UserName, _Passoword);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: AutoDetectProxySettingsInDB Err {0}", ex.Message), false);
            }
        }

        /// <summary>
        /// Re-detects the system proxy only when auto-detect is on and Environment.UserInteractive
        /// is true, so a non-interactive process keeps the stored proxy values untouched.
        /// </summary>
        public void VerifyInternetSettings()
        {
            if (this._AutoDetectIESettings && Environment.UserInteractive)
            {
                AutoDetectProxySettingsInDB(true);
            }
        }

        /// <summary>
        /// Loads proxy settings from the Settings table into the fields and returns true when they
        /// were found or, if none are stored, when defaults from the system proxy were applied.
        /// Fields are reset first, so on failure they hold the reset values or only part of what
        /// was read. Any exception is logged and gives false.
        /// </summary>
        public bool GetInternetSettings()
        {
            bool rVal = false;
            try
            {
                // The reset gives auto-detect on, no proxy, empty host and credentials and port 0
                // as the starting point for every branch below.
                _AutoDetectIESettings = true;
                _UseProxy = false;
                this._IPAddress = this._UserName = this._Passoword = string.Empty;
                this._Port = 0;

                bool ProxySettingsFound = false;

                // When the file is missing the query is skipped and the no-settings branch below
                // applies the system defaults.
                if (File.Exists(cGlobalSettings.GetUserSettingDBPath()))
                {
                    // The proxy values are Key/Value rows of the Settings table (see SetInternetSettings): they come
                    // back as the one settings row (settingid 1) read below, or as no row when none is stored.
                    DataSet ds = oSqliteFunc.SelectData("Select 1 as settingid, Value as UseProxy, (Select Value from Settings where Key='AutoDetectIESettings') as AutoDetectIESettings, " +
                             "(Select Value from Settings where Key='IpAddress') as IpAddress, (Select Value from Settings where Key='Port') as Port, " +
                             "(Select Value from Settings where Key='UseAuthentication') as UseAuthentication, (Select Value from Settings where Key='ProxyUserName') as UserName, " +
                             "(Select Value from Settings where Key='ProxyPassword') as Password FROM Settings where Key='UseProxy'");

                    // The outer FROM is the UseProxy row, so no stored UseProxy key means no row,
                    // and the system defaults below are used even if other proxy keys exist.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        ProxySettingsFound = true;

                        // The query selects a constant 1 as settingid, so any row returned passes
                        // this check.
                        if (Convert.ToInt32(ds.Tables[0].Rows[0]["settingid"]) == 1)
                        {
                            // Values were stored as bool.ToString text ("True" or "False"), which
                            // Convert.ToBoolean parses; an empty or missing value makes it throw,
                            // and the catch below returns false.
                            _AutoDetectIESettings = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoDetectIESettings"]);
                            _UseProxy = Convert.ToBoolean(ds.Tables[0].Rows[0]["UseProxy"]);
                            _IPAddress = Convert.ToString(ds.Tables[0].Rows[0]["IpAddress"]);

                            #region "Port number converstion. On some cases it returned blank resulting in exception"

                            // Convert.ToString turns a DBNull or empty Port into an empty string,
                            // so both give 0, while "8080" converts to 8080.
                            _Port = Convert.ToInt32(Convert.ToString(ds.Tables[0].Rows[0]["Port"]) == string.Empty ? 0 : ds.Tables[0].Rows[0]["Port"]);

                            #endregion

                            _UseAuthenication = Convert.ToBoolean(ds.Tables[0].Rows[0]["UseAuthentication"]);
                            _UserName = Convert.ToString(ds.Tables[0].Rows[0]["UserName"]);
                            _Passoword = Convert.ToString(ds.Tables[0].Rows[0]["Password"]);

                            rVal = true;
                            //--- Set Values in the DB as per values obtained from IE
                            VerifyInternetSettings();
                        }
                    }
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLogVerbose("Settings db failed to get path {0}", cGlobalSettings.GetUserSettingDBPath());
                }
                // Reached when the file is missing or no UseProxy row exists; the fields are reset
                // again and filled from the system proxy.
                if (!ProxySettingsFound)
                {
                    _AutoDetectIESettings = true;
                    this._IPAddress = this._UserName = this._Passoword = string.Empty;
                    this._Port = 0;

                    // UseProxy is left false here even when a proxy address is found; only the
                    // host and port come from the system.
                    var ProxySettings = WebProxy.GetDefaultProxy();
                    if (ProxySettings.Address != null)
                    {
                        IPAddress = ProxySettings.Address.Host;
                        Port = ProxySettings.Address.Port;
                    }
                    else
                    {
                        this._UseProxy = false;
                    }

                    // Applying defaults counts as success, so FetchProxySettings still goes on to
                    // build a proxy from these values.
                    rVal = true;
                }
            }
            catch (Exception ex)
            {
                // Formatting this object gives its type name unless ToString is overridden
                // elsewhere, which prefixes the logged message.
                cGlobalSettings.oLogger.WriteLog(string.Format("{0} - Err {1}", this, ex.Message), false);
            }

            return rVal;
        }

        /// <summary>
        /// Writes the seven proxy fields exactly as they are held now.
        /// </summary>
        public bool SetInternetSettings()
        {
            return SetInternetSettings(_UseProxy, _AutoDetectIESettings, _IPAddress, _Port, _UseAuthenication,
                    _UserName, _Passoword);
        }

        /// <summary>
        /// Each value is a Key/Value row of the Settings table: its row is updated, or added when
        /// the key has none yet. The proxy's user name and password go under ProxyUserName and
        /// ProxyPassword, apart from the account's own. Null strings are stored as empty.
        /// </summary>
        public bool SetInternetSettings(bool UseProxy, bool AutoDetectIESettings, string IPAddress, int Port, bool UseAuthentication, string userName, string sPassword)
        {
            // Each key is updated first; when updateData reports zero changed rows a new Key/Value
            // row is inserted, so repeated saves keep one row per key. Any exception stops the
            // loop with the earlier keys already written, and the method returns false.
            bool rVal = false;
            try
            {
                string[] arrKeys = { "UseProxy", "AutoDetectIESettings", "IpAddress", "Port", "UseAuthentication", "ProxyUserName", "ProxyPassword" };
                // Values line up by index with arrKeys: booleans as "True"/"False", Port as
                // decimal text, null strings as empty.
                string[] arrValues = { UseProxy.ToString(), AutoDetectIESettings.ToString(), IPAddress ?? string.Empty, Port.ToString(), UseAuthentication.ToString(), userName ?? string.Empty, sPassword ?? string.Empty };
                for (int i = 0; i < arrKeys.Length; i++)
                {
                    if (oSqliteFunc.updateData("Settings", new string[] { "Value" }, new byte[] { 1 }, new object[] { arrValues[i] }, "Key = @Key", new string[] { "Key" }, new byte[] { 1 }, new object[] { arrKeys[i] }) == 0)
                    {
                        //Insert
                        oSqliteFunc.insertData("Settings", new string[] { "Key", "Value" }, new byte[] { 1, 1 }, new string[] { arrKeys[i], arrValues[i] });
                    }
                }
                rVal = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
            return rVal;
        }

        /// <summary>
        /// Builds a WebProxy from the settings store chosen by SetInRegistry, with credentials only
        /// when authentication is on. Returns null when the load fails, when the host is empty, or
        /// on an exception, so callers must handle a null proxy.
        /// </summary>
        public WebProxy FetchProxySettings()
        {
            WebProxy RetVal = null;
            try
            {

                bool IsSuccess = false;
                // The registry path leaves the fields as they are stored in the registry; the
                // database path goes through GetInternetSettings, which may also re-detect and
                // save.
                if (this._SetInRegistry)
                {
                    IsSuccess = GetInternetSettingsFromRegistry();
                }
                else
                {
                    IsSuccess = GetInternetSettings();
                }
                if (IsSuccess)
                {
                    // An empty host means no explicit proxy is set, which also covers the defaults
                    // GetInternetSettings applies when no proxy is found.
                    if (!string.IsNullOrEmpty(_IPAddress))
                    {
                        RetVal = new WebProxy(_IPAddress, _Port);
                        // Credentials are attached only with the authentication flag; a stored
                        // user name without it is ignored.
                        if (_UseAuthenication)
                        {
                            NetworkCredential credentials = new NetworkCredential(_UserName, _Passoword);
                            RetVal.Credentials = credentials;
                        }
                        cGlobalSettings.oLogger.WriteLog(string.Format("INFO: Internet Setting Obtained using GetInternetSettings() Proxy {0}", (RetVal == null ? "NULL" : Convert.ToString(RetVal.Address))), false);
                    }
                }
                else
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: Error in getting internet settings Proxy {0}", (RetVal == null ? "NULL" : Convert.ToString(RetVal.Address))), false);
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: FetchProxySettings - Err {0}", ex.Message), false);
            }
            return RetVal;
        }
        /// <summary>
        /// Always loads from the database, whatever SetInRegistry says, and ignores whether that
        /// load succeeded. An explicit proxy is built only when UseProxy is true and auto-detect is
        /// off; every other case returns the system default proxy. Null comes back only when an
        /// exception is caught.
        /// </summary>
        public WebProxy LoadProxySettings()
        {
            WebProxy RetVal = null;
            try
            {
                GetInternetSettings();

                if (_UseProxy)
                {
                    if (!_AutoDetectIESettings)
                    {
                        RetVal = new WebProxy(_IPAddress, _Port);
                        if (_UseAuthenication)
                        {
                            NetworkCredential credentials = new NetworkCredential(_UserName, _Passoword);
                            RetVal.Credentials = credentials;
                        }
                    }
                    else
                    {
                        RetVal = WebProxy.GetDefaultProxy();
                    }
                }
                else
                {
                    RetVal = WebProxy.GetDefaultProxy();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
            return RetVal;

        }

        /// <summary>
        /// Writes the seven proxy values to the common registry root, or blank values when
        /// bSetBlank is true. Blank means auto-detect 1, proxy and authentication 0, port 0 and
        /// empty strings. Each value is written as its own call, so an exception part-way leaves
        /// the earlier values already written.
        /// </summary>
        public void SetInternetSettingsInRegistry(bool bSetBlank)
        {
            try
            {
                cGlobalSettings.SetCommonAppDataRootRegistryValue("AutoDetectIESettings", bSetBlank ? 1 : this._AutoDetectIESettings ? 1 : 0, RegistryValueKind.DWord);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("UseProxy", bSetBlank ? 0 : this._UseProxy ? 1 : 0, RegistryValueKind.DWord);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("IpAddress", bSetBlank ? string.Empty : _IPAddress, RegistryValueKind.String);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("Port", bSetBlank ? 0 : _Port, RegistryValueKind.DWord);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("UseAuthentication", bSetBlank ? 0 : this._UseAuthenication ? 1 : 0, RegistryValueKind.DWord);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("UserName", bSetBlank ? string.Empty : this._UserName, RegistryValueKind.String);
                cGlobalSettings.SetCommonAppDataRootRegistryValue("Password", bSetBlank ? string.Empty : this._Passoword, RegistryValueKind.String);
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: SetInternetSettingsInRegistry - Err {0}", ex.Message), false);
            }
        }

        /// <summary>
        /// Moves proxy settings from the registry into the Settings table: read the registry, write
        /// the database, clear SetInRegistry, then blank the registry values. Nothing happens
        /// unless SetInRegistry is true and the registry read succeeds.
        /// </summary>
        public void SetInternetSettingsInDBFromReg()
        {
            try
            {
                if (this._SetInRegistry && this.GetInternetSettingsFromRegistry())
                {
                    this.SetInternetSettings(this._UseProxy, this._AutoDetectIESettings, this._IPAddress, this._Port, this._UseAuthenication, this._UserName, this._Passoword);
                    this._SetInRegistry = false;
                    // Blanking comes after the database write so the values exist in one store or
                    // the other throughout the move.
                    SetInternetSettingsInRegistry(true);
                }
            }
            catch (Exception ex) { cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: SetInternetSettingsInDBFromReg - Err {0}", ex.Message), false); }
        }

        /// <summary>
        /// Fills the proxy fields from the common registry root, with defaults of proxy off,
        /// auto-detect on, port 0 and empty strings when values are absent. Only a stored 1 counts
        /// as true for the flags; any other number or non-numeric text is false. Returns false only
        /// if an exception is raised.
        /// </summary>
        public bool GetInternetSettingsFromRegistry()
        {
            bool rvl = false;
            try
            {
                int iVal = 0;
                // int.TryParse leaves iVal at 0 when the text is not a number, so unparsable
                // values read as false.
                int.TryParse(cGlobalSettings.GetCommonAppDataRootRegistryValue("UseProxy", 0).ToString(), out iVal);
                this._UseProxy = iVal == 1;

                iVal = 0;
                int.TryParse(cGlobalSettings.GetCommonAppDataRootRegistryValue("AutoDetectIESettings", 1).ToString(), out iVal);
                this._AutoDetectIESettings = iVal == 1;

                // TryParse writes straight into the field and sets it to 0 when parsing fails.
                int.TryParse(cGlobalSettings.GetCommonAppDataRootRegistryValue("Port", 0).ToString(), out this._Port);

                iVal = 0;
                int.TryParse(cGlobalSettings.GetCommonAppDataRootRegistryValue("UseAuthentication", 0).ToString(), out iVal);
                this._UseAuthenication = iVal == 1;

                // Host, user name and password are taken as text without further checks.
                this._IPAddress = cGlobalSettings.GetCommonAppDataRootRegistryValue("IpAddress", string.Empty).ToString();
                this._UserName = cGlobalSettings.GetCommonAppDataRootRegistryValue("UserName", string.Empty).ToString();
                this._Passoword = cGlobalSettings.GetCommonAppDataRootRegistryValue("Password", string.Empty).ToString();

                rvl = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format("ERROR: GetInernetSettings Error {0}", ex.Message), false);
            }
            return rvl;
        }

        /// <summary>
        /// Returns every Settings row as a Key to Value dictionary, values as strings. An empty
        /// table gives true with an empty dictionary; no result table gives false. A duplicate Key
        /// makes Dictionary.Add throw, which gives false with the rows added so far left in
        /// oRetVal.
        /// </summary>
        public bool GetSettings(out Dictionary<string, object> oRetVal)
        {
            bool rstVal = false;

            oRetVal = new Dictionary<string, object>();
            try
            {
                DataSet ds = oSqliteFunc.SelectData(string.Format("Select * from {0}", eSettingDBTable.Settings));

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            oRetVal.Add(Convert.ToString(dr["Key"]), Convert.ToString(dr["Value"]));
                        }
                    }
                }
                else { return false; }

                rstVal = true;
            }
            catch (Exception Ex)
            {
                rstVal = false;
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, Ex.Message), false);
            }
            return rstVal;
        }

        /// <summary>
        /// Clears Settings and inserts one row per cEnums.eSettingKey name except ErrorCode, each
        /// with an empty Value. The result is whatever UpdateViaDataSet reports, or false on an
        /// exception. Because it deletes first, calling it on a filled database loses every stored
        /// setting.
        /// </summary>
        public bool InsertDummySettings()
        {
            bool rVal = false;
            try
            {
                //---Delete FROM SETTINGS----
                oSqliteFunc.ExecuteQuery(string.Format("Delete from {0} ", eSettingDBTable.Settings));
                // FillBlankDataSet prepares oDsUpdate from the now-empty table; the rows added
                // below go into that dataset and are only written by UpdateViaDataSet at the end.
                oSqliteFunc.FillBlankDataSet(string.Format("Select * from {0}", eSettingDBTable.Settings));
                foreach (string E in Enum.GetNames(typeof(cEnums.eSettingKey)))
                {
                    // CompareTo returns 0 only for an equal name, so exactly the ErrorCode key is
                    // left without a row.
                    if (E.CompareTo(cEnums.eSettingKey.ErrorCode.ToString()) != 0)
                    {
                        DataRow dr = oSqliteFunc.oDsUpdate.Tables[0].NewRow();
                        // Column 0, settingid, is left unset so the integer primary key is
                        // assigned on insert.
                        dr[1] = E;
                        dr[2] = string.Empty;
                        oSqliteFunc.oDsUpdate.Tables[0].Rows.Add(dr);
                    }
                }
                rVal = oSqliteFunc.UpdateViaDataSet();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
            return rVal;
        }

        #region "General Key Configuration APIs"
        /// <summary>
        /// Overwrites the key's value without incrementing.
        /// </summary>
        public void SetConfigurationValue<T>(cEnums.eSettingKey sKey, T Value)
        {
            SetConfigurationValue<T>(sKey, Value, false);
        }
        /// <summary>
        /// Stores Value.ToString() in the Settings row whose Key is the enum name; with
        /// IncrementExisting, int or long values are added to the stored number first. Only an
        /// existing row is updated, and InsertDummySettings creating a row per key is what gives
        /// this update something to change. Errors are logged and not rethrown.
        /// </summary>
        public void SetConfigurationValue<T>(cEnums.eSettingKey sKey, T Value, bool IncrementExisting)
        {
            try
            {
                // Example: stored "150", Value 50 as int and IncrementExisting true stores "200".
                // For other types, or an empty or missing stored value, Value is stored as given.
                if (IncrementExisting)
                {
                    string OldValue = string.Empty;
                    if (GetConfigurationValue<string>(sKey, out OldValue))
                    {
                        if (!string.IsNullOrEmpty(OldValue))
                        {
                            // A stored text that is not a number makes Convert.ToInt64 throw, the
                            // catch logs it, and nothing is written.
                            if (typeof(T) == typeof(long) || typeof(T) == typeof(int))
                            {
                                Value = (T)Convert.ChangeType(Convert.ToInt64(OldValue) + Convert.ToInt64(Value), typeof(T));
                            }
                        }
                    }
                }
                oSqliteFunc.updateData(
                                            eSettingDBTable.Settings.ToString(),
                                            new string[] { "Value" },
                                            new byte[] { 1 },
                                            new object[] { Value.ToString() },
                                            "Key = @Key",
                                            new string[] { "Key" },
                                            new byte[] { 1 },
                                            new string[] { sKey.ToString() }
                                        );
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Reads the Settings value for the key and converts it to T with Convert.ChangeType. A
        /// missing row or empty value returns false with default(T); a conversion failure is logged
        /// and also returns false.
        /// </summary>
        public bool GetConfigurationValue<T>(cEnums.eSettingKey sKey, out T oRetVal)
        {
            oRetVal = default(T);
            string QueryOut = string.Empty;
            bool rVal = false;
            try
            {
                QueryOut = oSqliteFunc.getScalarString(string.Format("select Value from {0} where Key = '{1}'", eSettingDBTable.Settings, sKey));

                if (!string.IsNullOrEmpty(QueryOut))
                {
                    // Example: "True" converts to bool true and "200" to int 200; "abc" as int
                    // throws and is handled by the catch.
                    oRetVal = (T)Convert.ChangeType(QueryOut, typeof(T));
                    rVal = true;
                }
                else
                { rVal = false; }
            }
            catch (Exception Ex)
            {
                rVal = false;
                cGlobalSettings.oLogger.WriteLogException("GetConfigurationValue", Ex);
            }
            return rVal;
        }

        /// <summary>
        /// Caches email status and verified flag in cGlobalSettings and persists both as Settings
        /// values. When both already equal the cached values, nothing is written and true is
        /// returned. Writes go through cGlobalSettings.oScanSettings, not necessarily this
        /// instance.
        /// </summary>
        public bool SetEmailDelieveryStatus(int nEmailStatusID, bool nEmailVerified)
        {
            bool rstVal = true;
            Dictionary<string, object> OutParams = null;
            try
            {
                // The comparison uses the cached globals, so after a restart the first call writes
                // even if the database already holds these values.
                if (cGlobalSettings.nEmailStatusID == nEmailStatusID && nEmailVerified == cGlobalSettings.nEmailVerified)
                {
                    //--- No need to invoke Database to update the same value again.
                    return true;
                }
                // Globals are updated before the database writes, so the next call with the same
                // values skips the database even if a write here fails.
                cGlobalSettings.nEmailStatusID = nEmailStatusID;
                cGlobalSettings.nEmailVerified = nEmailVerified;

                cGlobalSettings.oScanSettings.SetConfigurationValue<int>(cEnums.eSettingKey.EmailSentStatus, nEmailStatusID);
                cGlobalSettings.oScanSettings.SetConfigurationValue<bool>(cEnums.eSettingKey.EmailVerified, nEmailVerified);

            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("SetEmailDelieveryStatus", ex);
                rstVal = false;
            }
            finally
            {
                if (OutParams != null)
                {
                    OutParams.Clear();
                    OutParams = null;
                }
            }

            return rstVal;
        }
        #endregion

        /// <summary>
        /// Applies a dictionary of settings to the Settings rows through oDsUpdate, commits them,
        /// then replaces MachineDetails when a machine list was supplied. Only keys that already
        /// have a row are changed; unknown keys are ignored. Entries whose value prints as an empty
        /// string are skipped. Any failure is logged and returns false.
        /// </summary>
        public bool EditSettings(Dictionary<string, object> oRetVal)
        {
            bool rstVal = true;
            List<cUserMachines> MachineInput = null;
            try
            {
                // Loads the current Settings rows into oDsUpdate; everything below edits that
                // dataset, and UpdateViaDataSet writes the edits back.
                this.oSqliteFunc.FillBlankDataSet("Select * from " + eSettingDBTable.Settings);

                if ((this.oSqliteFunc.oDsUpdate == null) || (this.oSqliteFunc.oDsUpdate.Tables.Count == 0))
                {
                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("{0} - Unable to update Settings", this), false);
                    return false;
                }

                try
                {
                    // When no EmailSentStatus row exists, rows for EmailVerified and
                    // EmailSentStatus are both added with empty values, so later updates to those
                    // keys find a row.
                    if (!this.oSqliteFunc.oDsUpdate.Tables[0].Rows.Cast<DataRow>().Any<DataRow>(row => row["Key"] as string == cEnums.eSettingKey.EmailSentStatus.ToString()))
                    {
                        DataRow dr = this.oSqliteFunc.oDsUpdate.Tables[0].NewRow();
                        dr["Key"] = cEnums.eSettingKey.EmailVerified;
                        dr["Value"] = "";

                        DataRow dr1 = this.oSqliteFunc.oDsUpdate.Tables[0].NewRow();
                        dr1["Key"] = cEnums.eSettingKey.EmailSentStatus;
                        dr1["Value"] = "";

                        this.oSqliteFunc.oDsUpdate.Tables[0].Rows.Add(dr);
                        this.oSqliteFunc.oDsUpdate.Tables[0].Rows.Add(dr1);
                    }


                    // A null value throws at ToString, the inner catch returns false, and nothing
                    // has been committed at that point.
                    oRetVal.ToList().ForEach(delegate(KeyValuePair<string, object> x)
                    {
                        if (!string.IsNullOrEmpty(x.Value.ToString()))
                        {
                            // Only object arrays are used: a cUserMachines[] passes the object[]
                            // cast through array covariance, while a single cUserMachines gives
                            // null from the cast and is skipped.
                            if (x.Value is cUserMachines || x.Value is cUserMachines[] || x.Value is object[])
                            {
                                // Each element is cast to cUserMachines, so an array holding
                                // anything else throws and no changes are saved.
                                Object[] udMachines = x.Value as object[];
                                if (udMachines != null)
                                {

                                    MachineInput = new List<cUserMachines>();
                                    foreach (object item in udMachines)
                                    {
                                        MachineInput.Add((cUserMachines)item);
                                    }
                                    if (MachineInput.Count > 0)
                                    {
                                        // ComputerName is set from the machine whose umi equals
                                        // cGlobalSettings.nUserMachineId; without such a machine
                                        // it keeps its current value.
                                        var Machine = MachineInput.FirstOrDefault(machine => machine.umi == cGlobalSettings.nUserMachineId);
                                        if (Machine != null)
                                        {
                                            UpdateRecordInDataSet(ref this.oSqliteFunc.oDsUpdate, cEnums.eSettingKey.ComputerName.ToString(), Machine.umn.ToString());
                                        }
                                    }

                                    // Totals are summed over all machines. Example: tfc 10 and 5
                                    // with tfz 2048 and 1024 store BackupFilesTotal "15" and
                                    // UsedSpace "3072".
                                    UpdateRecordInDataSet(ref this.oSqliteFunc.oDsUpdate, cEnums.eSettingKey.BackupFilesTotal.ToString(), MachineInput.Sum(y => y.tfc).ToString());
                                    UpdateRecordInDataSet(ref this.oSqliteFunc.oDsUpdate, cEnums.eSettingKey.UsedSpace.ToString(), MachineInput.Sum(y => y.tfz).ToString());
                                }
                            }
                            else
                            {
                                // The key name is matched case-insensitively here, but the row is
                                // then looked up with the key exactly as given.
                                if (x.Key.ToLower() == cEnums.eSettingKey.AWSSecretKey.ToString().ToLower())
                                {
                                    // The secret is stored only in encrypted form, using
                                    // EncryptDecryptQueryString.Encrypt with the key text passed
                                    // here.
                                    UpdateRecordInDataSet(ref this.oSqliteFunc.oDsUpdate, x.Key.ToString(), EncryptDecryptQueryString.Encrypt(x.Value.ToString(), "<DECRYPTION_KEY>"));
                                } 
                                else
                                {
                                    UpdateRecordInDataSet(ref this.oSqliteFunc.oDsUpdate, x.Key.ToString(), x.Value.ToString());
                                }
                            }

                        }
                    });

                    // Commits the edited Settings rows before the machine table is rewritten, so a
                    // failure in the machine rewrite leaves Settings already saved.
                    this.oSqliteFunc.UpdateViaDataSet();

                    // MachineInput holds the last machine array found in the dictionary, or null
                    // when there was none, in which case MachineDetails is left untouched.
                    updateMachineSettings(MachineInput);
                }

                catch (Exception ex)
                {
                    cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
                    rstVal = false;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
                rstVal = false;
            }
            return rstVal;
        }

        /// <summary>
        /// Sets Value on the first row whose Key equals key exactly (case-sensitive); a key with no
        /// row is ignored without error.
        /// </summary>
        public void UpdateRecordInDataSet(ref DataSet dsInput, string key, string value)
        {
            DataRow currentStat = dsInput.Tables[0].Rows.Cast<DataRow>().Where(row => row["Key"] as string == key).FirstOrDefault();
            if (currentStat != null)
            {
                currentStat["Value"] = value;
            }
        }

        /// <summary>
        /// Replaces every MachineDetails row with the given list. Null leaves the table as it is,
        /// while an empty list empties it. Each insert gets one value per MachinesColumnName entry,
        /// in that enum's order.
        /// </summary>
        public void updateMachineSettings(List<cUserMachines> oMachines)
        {
            if (oMachines != null)
            {
                // All rows are deleted before any insert, so a failing insert leaves the table
                // with only the machines written before it.
                oSqliteFunc.ExecuteQuery("Delete From " + cScanSettings.eSettingDBTable.MachineDetails.ToString());
                oMachines.ForEach(a =>
                    {
                        // LastBackupDate is written as "dd-MM-yyyy HH:mm:ss", for example
                        // "05-03-2024 14:30:00", or as empty text when ldt has no value;
                        // GetAllMachineSettings reads empty text back as null.
                        oSqliteFunc.insertData(cScanSettings.eSettingDBTable.MachineDetails.ToString(),
                            Enum.GetNames(typeof(MachinesColumnName)), 
                            new byte[] { 1, 2, 4, 4, 2, 1 },
                            new string[] { a.umn, a.umi.ToString(), a.tfc.ToString(), a.tfz.ToString(), a.umt.ToString(), a.ldt.HasValue == true ? a.ldt.Value.ToString("dd-MM-yyyy HH:mm:ss") : "" });
                    });
            }
        }

        /// <summary>
        /// Reads every MachineDetails row into a cUserMachines list, or returns null when the table
        /// is empty or the query fails. An exception in the middle of the loop is logged and the
        /// rows converted so far are returned.
        /// </summary>
        public List<cUserMachines> GetAllMachineSettings()
        {
            DataSet ds = null;
            List<cUserMachines> oMachines = null;
            try
            {
                ds = this.oSqliteFunc.SelectData("Select * from " + eSettingDBTable.MachineDetails.ToString());
                // Null, not an empty list, signals no rows, so callers must check for null.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    oMachines = new List<cUserMachines>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        int umi = Convert.ToInt32(ds.Tables[0].Rows[i][MachinesColumnName.UserMachineId.ToString()]);
                        string umn = Convert.ToString(ds.Tables[0].Rows[i][MachinesColumnName.MachineName.ToString()]);
                        Int16 umt = Convert.ToInt16(ds.Tables[0].Rows[i][MachinesColumnName.MachineType.ToString()]);

                        #region "Long values conversion. On some cases it returned blank resulting in exception"

                        Int64 tfc = 0;
                        // TryParse gives 0 for blank or non-numeric text where a direct conversion
                        // would throw.
                        Int64.TryParse(Convert.ToString(ds.Tables[0].Rows[i][MachinesColumnName.TotalFiles.ToString()]), out tfc);

                        Int64 tfz = 0;
                        Int64.TryParse(Convert.ToString(ds.Tables[0].Rows[i][MachinesColumnName.TotalFilesSize.ToString()]), out tfz);
                        #endregion

                        // Empty text means no last backup date and stays null; other text is
                        // parsed by cGlobalSettings.GetDateTimeInGlobalFormat.
                        string sldt = Convert.ToString(ds.Tables[0].Rows[i][MachinesColumnName.LastBackupDate.ToString()]);
                        DateTime? ldt = (DateTime?)null;
                        if (!string.IsNullOrEmpty(sldt))
                        {
                            ldt = cGlobalSettings.GetDateTimeInGlobalFormat(sldt);
                        }

                        oMachines.Add(new cUserMachines { umi = umi, umn = umn, umt = umt, tfc = tfc, tfz = tfz, ldt = ldt });
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
            return oMachines;
        }

        /// <summary>
        /// Returns the MachineDetails row whose UserMachineId equals
        /// cGlobalSettings.nUserMachineId, converted the same way as in GetAllMachineSettings, or
        /// null when there is no such row or the query fails. Only the first matching row is used.
        /// </summary>
        public cUserMachines GetCurrentMachineSettings()
        {
            DataSet ds = null;
            cUserMachines oMachines = null;
            try
            {
                ds = this.oSqliteFunc.SelectData(string.Format("Select * from {0} Where {1} = {2}", eSettingDBTable.MachineDetails.ToString(), MachinesColumnName.UserMachineId.ToString(), cGlobalSettings.nUserMachineId));
                if (ds.Tables[0].Rows.Count > 0)
                {

                    int umi = Convert.ToInt32(ds.Tables[0].Rows[0][MachinesColumnName.UserMachineId.ToString()]);
                    string umn = Convert.ToString(ds.Tables[0].Rows[0][MachinesColumnName.MachineName.ToString()]);
                    Int16 umt = Convert.ToInt16(ds.Tables[0].Rows[0][MachinesColumnName.MachineType.ToString()]);

                    #region "Long values conversion. On some cases it returned blank resulting in exception"

                    Int64 tfc = 0;
                    Int64.TryParse(Convert.ToString(ds.Tables[0].Rows[0][MachinesColumnName.TotalFiles.ToString()]), out tfc);

                    Int64 tfz = 0;
                    Int64.TryParse(Convert.ToString(ds.Tables[0].Rows[0][MachinesColumnName.TotalFilesSize.ToString()]), out tfz);
                    #endregion

                    string sldt = Convert.ToString(ds.Tables[0].Rows[0][MachinesColumnName.LastBackupDate.ToString()]);
                    DateTime? ldt = (DateTime?)null;
                    if (!string.IsNullOrEmpty(sldt))
                    {
                        ldt = cGlobalSettings.GetDateTimeInGlobalFormat(sldt);
                    }

                    oMachines = new cUserMachines { umi = umi, umn = umn, umt = umt, tfc = tfc, tfz = tfz, ldt = ldt };
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
            return oMachines;
        }

        #region "Current Machine Configuration Key"

        /// <summary>
        /// Reads one column of the current machine's MachineDetails row and converts it to T. The
        /// column name is the enum member's name placed in the SQL text. An empty value or no row
        /// gives false with default(T); a conversion error is logged and also gives false.
        /// </summary>
        public bool GetCurrentMachineValue<T>(MachinesColumnName oColName, out T oRetVal)
        {
            oRetVal = default(T);
            string QueryOut = string.Empty;
            bool rVal = false;
            try
            {
                QueryOut = oSqliteFunc.getScalarString(string.Format("select {0} from {1} Where {2} = {3}", oColName, eSettingDBTable.MachineDetails.ToString(), MachinesColumnName.UserMachineId.ToString(), cGlobalSettings.nUserMachineId));

                if (!string.IsNullOrEmpty(QueryOut))
                {
                    oRetVal = (T)Convert.ChangeType(QueryOut, typeof(T));
                    rVal = true;
                }
                else
                { rVal = false; }
            }
            catch (Exception Ex)
            {
                rVal = false;
                cGlobalSettings.oLogger.WriteLogException("GetCurrentMachineValue", Ex);
            }
            return rVal;
        }

        public void SetCurrentMachineValue<T>(MachinesColumnName oColName, T Value)
        {
            SetCurrentMachineValue<T>(oColName, Value, false);
        }

        /// <summary>
        /// Writes one column of the current machine's row, adding int or long values to the stored
        /// number when IncrementExisting is set. A machine with no row is not inserted; the UPDATE
        /// simply changes nothing.
        /// </summary>
        public void SetCurrentMachineValue<T>(MachinesColumnName oColName, T Value, bool IncrementExisting)
        {
            try
            {
                //--- FROM DB, Read existing value. If type is numeric only, then check if IncrementExisting is enabled
                if (IncrementExisting)
                {
                    string OldValue = string.Empty;
                    if (GetCurrentMachineValue<string>(oColName, out OldValue))
                    {
                        if (!string.IsNullOrEmpty(OldValue))
                        {
                            if (typeof(T) == typeof(long) || typeof(T) == typeof(int))
                            {
                                // Example: TotalFiles stored as "40", Value 5 as long with
                                // IncrementExisting gives 45.
                                Value = (T)Convert.ChangeType(Convert.ToInt64(OldValue) + Convert.ToInt64(Value), typeof(T));
                            }
                        }
                    }
                }
                // Single quotes in the value are doubled for the SQL literal, so a'b is written as
                // 'a''b'; a null value becomes an empty string.
                this.oSqliteFunc.ExecuteQuery(string.Format("Update {0} set {1}='{2}' Where {3} = {4}", eSettingDBTable.MachineDetails.ToString(), oColName, (Convert.ToString(Value) ?? string.Empty).Replace("'", "''"), MachinesColumnName.UserMachineId.ToString(), cGlobalSettings.nUserMachineId));
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
        }

        #endregion

        #region New API for UID and UserID handling
        public string GetUserMachineID()
        {
            string sVal = "";
            GetConfigurationValue<string>(cEnums.eSettingKey.UserMachineID, out sVal);
            return sVal;
        }

        public int GetUserId()
        {
            int sVal = -1;
            GetConfigurationValue<int>(cEnums.eSettingKey.UserID, out sVal);
            return sVal;
        }

        public string GetLastLoginDate()
        {
            string sVal = "";
            GetConfigurationValue<string>(cEnums.eSettingKey.LastLoginDate, out sVal);
            return sVal;
        }

        /// <summary>
        /// A missing or unconvertible UsedSpace reads as 0.
        /// </summary>
        public long GetUsedSpace()
        {
            Int64 sVal = 0;
            GetConfigurationValue<long>(cEnums.eSettingKey.UsedSpace, out sVal);
            return sVal;
        }

        /// <summary>
        /// Remaining space is CurrentSpace minus UsedSpace, with missing values counting as 0.
        /// Example: 1000 and 300 give 700; it goes negative when used space exceeds the total.
        /// </summary>
        public long GetRemainingSpace()
        {
            Int64 TotalUsedSpace = 0;
            Int64 TotalSpace = 0;
            GetConfigurationValue<Int64>(cEnums.eSettingKey.UsedSpace, out TotalUsedSpace);
            GetConfigurationValue<Int64>(cEnums.eSettingKey.CurrentSpace, out TotalSpace);
            return TotalSpace - TotalUsedSpace;
        }

        /// <summary>
        /// The test is remaining minus size greater than -1, which is true when the size fits
        /// exactly. Example: remaining 40 accepts 40 (0 &gt; -1) and rejects 41 (-1 is not greater
        /// than -1).
        /// </summary>
        public bool IsSpaceAvailable(long InputSize)
        {
            return (GetRemainingSpace() - InputSize) > -1;
        }

        #endregion

        /// <summary>
        /// Writes LanguageCode and Language under the Backup subkey of both HKEY_CURRENT_USER and
        /// HKEY_LOCAL_MACHINE, creating the subkeys when missing, then updates the VisibleAgent
        /// subkey only where it already holds a LanguageCode value. Each of the two inner blocks
        /// logs its own failure, so a failed HKEY_LOCAL_MACHINE write still lets the VisibleAgent
        /// update run.
        /// </summary>
        public void SetLanguageInRegistry()
        {
            try
            {
                try
                {
                    // An empty code is stored as en-US, and the field itself is changed to that
                    // value too.
                    if (string.IsNullOrEmpty(_LanguageCode))
                    {
                        _LanguageCode = "en-US";
                    }
                    // Opened writable; a missing key is created so the first save on a machine
                    // also succeeds.
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString(), true);
                    if (rk == null)
                    {
                        rk = Registry.CurrentUser.CreateSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString());
                    }
                    if (rk != null)
                    {
                        rk.SetValue(cEnums.eSettingKey.LanguageCode.ToString(), _LanguageCode, RegistryValueKind.String);

                        rk.SetValue(cEnums.eSettingKey.Language.ToString(), _LanguageID, RegistryValueKind.DWord);
                    }

                    // Writing here needs write access to HKEY_LOCAL_MACHINE; an exception skips
                    // the rest of this block and is only logged.
                    RegistryKey rk1 = Registry.LocalMachine.OpenSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString(), true);
                    if (rk1 == null)
                    {
                        rk1 = Registry.LocalMachine.CreateSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString());
                    }
                    if (rk1 != null)
                    {
                        rk1.SetValue(cEnums.eSettingKey.LanguageCode.ToString(), _LanguageCode, RegistryValueKind.String);

                        rk1.SetValue(cEnums.eSettingKey.Language.ToString(), _LanguageID, RegistryValueKind.DWord);
                    }
                }
                catch (Exception ex) { cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false); }

                try
                {
                    RegistryKey rk2 = Registry.CurrentUser.OpenSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString() + "\\" + cEnums.eRegSubKeysIndependentOfVersion.VisibleAgent.ToString(), true);
                    if (rk2 != null)
                    {
                        // The value name is compared case-insensitively. When no such value
                        // exists, First throws and the catch below logs it, so the subkey stays
                        // unchanged.
                        if (!string.IsNullOrEmpty((from x in rk2.GetValueNames()
                                                   where x.ToLower() == cEnums.eSettingKey.LanguageCode.ToString().ToLower()
                                                   select x).First()))
                        {
                            rk2.SetValue(cEnums.eSettingKey.LanguageCode.ToString(), _LanguageCode, RegistryValueKind.String);
                            rk2.SetValue(cEnums.eSettingKey.Language.ToString(), _LanguageID, RegistryValueKind.DWord);
                        }
                    }
                }
                catch (Exception ex) { cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false); }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Sets LanguageID and LanguageCode from the registry, letting HKEY_CURRENT_USER override
        /// HKEY_LOCAL_MACHINE when the user key has a LanguageCode value. With neither present the
        /// results are code "-1" and ID 0. Example: machine en-US and user de-DE gives de-DE.
        /// </summary>
        public void GetLanguageFromRegistry()
        {
            string LanguageCodeValue = "-1";
            int LanguageIDValue = 0;
            try
            {
                try
                {
                    // The machine values are applied at once and then re-applied at the end,
                    // unless the user key replaces them.
                    RegistryKey rk1 = Registry.LocalMachine.OpenSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString(), false);
                    if (rk1 != null)
                    {
                        LanguageCodeValue = Convert.ToString(rk1.GetValue(cEnums.eSettingKey.LanguageCode.ToString(), string.Empty));
                        LanguageIDValue = Convert.ToInt32(rk1.GetValue(cEnums.eSettingKey.Language.ToString(), 0));
                        LanguageID = LanguageIDValue;
                        LanguageCode = LanguageCodeValue;
                    }
                }
                catch (Exception ex) { cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false); }

                RegistryKey rk2 = Registry.CurrentUser.OpenSubKey(cGlobalSettings.VersionIndependentCommonRootRegKeyNoHive + "\\" + cEnums.eRegSubKeysIndependentOfVersion.Backup.ToString(), false);
                if (rk2 != null)
                {
                    // FirstOrDefault returns null when the value is absent, which IsNullOrEmpty
                    // treats as not present, so the machine values stand.
                    if (!string.IsNullOrEmpty((from x in rk2.GetValueNames()
                                               where x.ToLower() == cEnums.eSettingKey.LanguageCode.ToString().ToLower()
                                               select x).FirstOrDefault()))
                    {
                        LanguageCodeValue = Convert.ToString(rk2.GetValue(cEnums.eSettingKey.LanguageCode.ToString(), string.Empty));
                        LanguageIDValue = Convert.ToInt32(rk2.GetValue(cEnums.eSettingKey.Language.ToString(), 0));
                    }
                }
                // Both properties are assigned from the locals, which hold the user values, else
                // the machine values, else the starting defaults.
                LanguageID = LanguageIDValue;
                LanguageCode = LanguageCodeValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }

        }
        #endregion

        #region "Exclusion Settings Read from DB"

        /// <summary>
        /// Returns a copy of the whole exclusion table with columns renamed to the ExclusionColumn
        /// names, or null when the query gives no table or fails.
        /// </summary>
        public System.Data.DataTable GetDataFromExpandedExclusionTable()
        {
            System.Data.DataTable oDataTable = null;
            DataSet ds = null;

            try
            {
                // The table's E columns are named as ExclusionColumn names them, which is what the readers look up.
                ds = oSqliteFunc.SelectData(String.Format("Select esettingId as Id, EPath as Path, EIncludesub as includeSub, EType as type, EMask as mask from {0}", eSettingDBTable.UserExclusionList.ToString()));
                if (ds.Tables.Count > 0)
                {
                    // Copy keeps the data usable after the DataSet is disposed in the finally
                    // block.
                    oDataTable = ds.Tables[0].Copy();
                }
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("GetDataFromExpandedExclusionTable", Ex);
            }
            finally
            {
                if (ds != null) { ds.Dispose(); }
            }
            return oDataTable;
        }

        /// <summary>
        /// Adds one exclusion row and returns true when insertData does not throw. The unique index
        /// UIX_PATH_IncludeSub rejects a second row with the same EPath and EIncludesub, so the
        /// same path can appear at most twice, once per sub-folder setting.
        /// </summary>
        public bool InsertIntoExpandedExclusionTable(Engine.Utility.ExclusionItem Item)
        {
            Boolean bRtVal = false;

            try
            {

                // Leaving out esettingId lets the primary key be assigned automatically. The four
                // type codes match EPath, EIncludesub, EType and EMask in that order.
                oSqliteFunc.insertData(eSettingDBTable.UserExclusionList.ToString(),
                new string[] { "EPath", "EIncludesub", "EType", "EMask" }, new byte[] { 1, 2, 2, 1 }, new string[] { Item.Path, Item.includeSub.ToString(), Item.type.ToString(), Item.mask });

                bRtVal = true;
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("InsertIntoExpandedExclusionTable", Ex);
            }
            return bRtVal;
        }

        /// <summary>
        /// Deletes every row whose EPath equals the item's path, whatever its includeSub value, so
        /// both rows for a path go together. Only Path is used from the item; a path with no rows
        /// still returns true.
        /// </summary>
        public bool DeleteFromExpandedExclusionTable(Engine.Utility.ExclusionItem Item)
        {
            Boolean bRtVal = false;

            try
            {

                oSqliteFunc.deleteData(eSettingDBTable.UserExclusionList.ToString(),
                "EPath = @EPath", new string[] { "EPath" }, new byte[] { 1 }, new string[] { Item.Path });

                bRtVal = true;
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("DeleteFromExpandedExclusionTable", Ex);
            }
            return bRtVal;
        }

        /// <summary>
        /// Deletes every exclusion row; the table and its unique index remain.
        /// </summary>
        public bool EmptyExpandedExclusionTable()
        {
            Boolean bRtVal = false;

            try
            {
                oSqliteFunc.ExecuteQuery(String.Format("delete from {0}", eSettingDBTable.UserExclusionList.ToString()));
                bRtVal = true;
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("EmptyExpandedExclusionTable", Ex);
            }
            return bRtVal;
        }

        #endregion

        #region "Scheduler Setting"


        /// <summary>
        /// Registers a logon task under _sStartupScheduleName that runs this executable with
        /// strExeName as its argument for the built-in Users group. Any existing task with that
        /// name (compared case-insensitively) is deleted first, so this replaces it. The return
        /// value is that of _objScheduler.CreateSchedule, and the task is registered on the line
        /// after it whatever that returns.
        /// </summary>
        private bool CreateTaskSchedule(string strExeName)
        {
            bool IsSuccess = false;
            try
            {
                var service = new TaskService();

                // Deleting before registering keeps one task with this name.
                if (service.RootFolder.Tasks.Count(a => a.Name.ToLower() == _sStartupScheduleName.ToLower()) > 0)
                {
                    service.RootFolder.DeleteTask(_sStartupScheduleName);
                }

                TaskDefinition td = service.NewTask();
                td.Settings.Priority = ProcessPriorityClass.Normal;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.StopIfGoingOnBatteries = false;

                // The task runs for the group named by GetUserGroups, so it starts at any member's
                // logon rather than for one account.
                td.Principal.GroupId = GetUserGroups();
                td.Principal.LogonType = TaskLogonType.Group;

                // The highest run level and start-when-available settings are applied only when
                // the OS major version is above 5.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                    td.Settings.StartWhenAvailable = true;
                }
                cTaskScheduler.TriggerSettings oTriggerSettings = new cTaskScheduler.TriggerSettings();

                // The logon trigger is added before CreateSchedule sees the definition, alongside
                // whatever that call adds from the default TriggerSettings.
                td.Triggers.Add(Trigger.CreateTrigger(TaskTriggerType.Logon));

                // Application.ExecutablePath is the running program, so the task starts the same
                // executable that registered it.
                td.Actions.Add(
                    new ExecAction(Application.ExecutablePath, strExeName, null));

                IsSuccess = _objScheduler.CreateSchedule(ref oTriggerSettings, ref td);
                service.RootFolder.RegisterTaskDefinition(_sStartupScheduleName, td);
                service.Dispose();
            }
            catch (Exception Ex)
            {
                IsSuccess = false;
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, Ex.ToString()), false);
            }
            return IsSuccess;
        }

        /// <summary>
        /// Translates the built-in Users SID into its local account name, which is
        /// language-dependent (for example BUILTIN\Users on English systems), so the task uses
        /// whatever name the current system gives that group.
        /// </summary>
        public string GetUserGroups()
        {
            return new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid,
                                          null).Translate(typeof(NTAccount)).Value;
        }

        /// <summary>
        /// Registers start at logon, preferring a scheduled task and falling back to a Run value
        /// under HKEY_LOCAL_MACHINE when the task path is unavailable or CreateTaskSchedule returns
        /// false. Both ways pass the argument BackupOnStartup.
        /// </summary>
        public void AddInStartupList()
        {
            try
            {
                bool isSuccess = false;
                string sExeName = "BackupOnStartup";

                // The task path needs the scheduler service and an OS major version above 5;
                // otherwise isSuccess stays false and the registry is used.
                if (_objScheduler.IsSchedulerService() && Environment.OSVersion.Version.Major > 5)
                {
                    isSuccess = CreateTaskSchedule(sExeName);
                }

                if (!isSuccess)
                {
                    RegistryKey rKey = Registry.LocalMachine.CreateSubKey(RegRunKey);
                    if (rKey != null)
                    {
                        // The path is quoted so spaces in it survive, for example "C:\Program
                        // Files\App\app.exe" BackupOnStartup.
                        rKey.SetValue(_sStartupScheduleName, "\"" + Application.ExecutablePath + "\" " + sExeName);
                        rKey.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Removes every startup entry this class may have made: the logon task when the scheduler
        /// service is available, and the Run value under both HKEY_LOCAL_MACHINE and
        /// HKEY_CURRENT_USER. An exception in an earlier step skips the later ones and is only
        /// logged.
        /// </summary>
        public void RemoveFromStartupList()
        {
            try
            {
                if (_objScheduler.IsSchedulerService())
                {
                    var service = new TaskService();

                    if (service.RootFolder.Tasks.Count(a => a.Name.ToLower() == _sStartupScheduleName.ToLower()) > 0)
                    {
                        service.RootFolder.DeleteTask(_sStartupScheduleName);
                    }
                }

                // The value list is checked first so DeleteValue is only called for a name that
                // exists; the name match is case-sensitive.
                RegistryKey remKey = Registry.LocalMachine.OpenSubKey(RegRunKey, true);
                if (remKey != null)
                {
                    string[] keyNames = remKey.GetValueNames();
                    List<string> tempKey = new List<string>(keyNames.Length);
                    tempKey.AddRange(keyNames);
                    if (tempKey.Contains(_sStartupScheduleName))
                    {
                        remKey.DeleteValue(_sStartupScheduleName);
                    }
                    remKey.Close();
                }


                RegistryKey remKeyUser = Registry.CurrentUser.OpenSubKey(RegRunKey, true);
                if (remKeyUser != null)
                {
                    string[] keyNames = remKeyUser.GetValueNames();
                    List<string> tempKey = new List<string>(keyNames.Length);
                    tempKey.AddRange(keyNames);
                    if (tempKey.Contains(_sStartupScheduleName))
                    {
                        remKeyUser.DeleteValue(_sStartupScheduleName);
                    }
                    remKeyUser.Close();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Returns the next run time of the task named by cGlobalSettings.GetSchedulerName as text,
        /// and reports through isEnabled whether it is enabled. A missing task, a task with no next
        /// run (DateTime.MinValue), or an error gives an empty string with isEnabled false.
        /// </summary>
        public string GetSchdeuleNextRun(out bool isEnabled)
        {
            string sNextRun = string.Empty;
            isEnabled = false;
            try
            {

                isEnabled = false;
                using (var service = new TaskService())
                {
                    var taskname = cGlobalSettings.GetSchedulerName().ToLower();

                    // Names are compared in lowercase so a differently cased registration is still
                    // found.
                    if (service.RootFolder.Tasks.Count(a => a.Name.ToLower() == taskname) > 0)
                    {
                        isEnabled = service.RootFolder.Tasks[taskname].Enabled;
                        Task t = service.RootFolder.Tasks[taskname];
                        sNextRun = t.NextRunTime == DateTime.MinValue ? string.Empty : t.NextRunTime.ToString();
                    }

                    service.Dispose();
                }
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException(String.Format("{0} -- GetSchdeuleNextRun ", this), Ex);
            }

            return sNextRun;
        }

        /// <summary>
        /// Reports whether the backup task seems to have missed a run: true only when the task
        /// exists, its first trigger is daily, and the time since its last run exceeds that
        /// trigger's repetition interval. Any other case, including errors, returns false.
        /// </summary>
        public bool IsLastTaskScheduleMissed()
        {
            try
            {

                using (var service = new TaskService())
                {
                    var taskname = cGlobalSettings.GetSchedulerName().ToLower();
                    if (service.RootFolder.Tasks.Count(x => x.Name.ToLower() == taskname) > 0)
                    {
                        var task = service.RootFolder.Tasks[taskname];
                        Boolean IsEnabled = task.Enabled;
                        DateTime LastRunTime = task.LastRunTime;

                        if (task.Definition.Triggers != null && task.Definition.Triggers.Count > 0 && task.Definition.Triggers[0].TriggerType == TaskTriggerType.Daily)
                        {
                            var trigger = task.Definition.Triggers[0];
                            TimeSpan interval = trigger.Repetition.Interval;
                            // A task that has never run reports a last run time at or before
                            // DateTime.MinValue; the trigger's start time is used instead, so a
                            // new task is measured from when it was first due.
                            if (LastRunTime <= DateTime.MinValue)
                            {
                                LastRunTime = trigger.StartBoundary;
                            }

                            // Example: with a 24-hour interval, a last run 30 hours ago returns
                            // true, and one 20 hours ago returns false.
                            if (DateTime.Now - LastRunTime > interval)
                            {
                                return true;
                            }
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException("IsLastTaskScheduleMissed", Ex);
            }

            return false;
        }

        /// <summary>
        /// Enables or disables the backup task and returns true when the task exists and the state
        /// was set. With checkBackupTakenOrNot, enabling also requires a positive nUserMachineId
        /// and a current MachineDetails row whose tfc is not zero; disabling never has this check.
        /// </summary>
        public bool SetScheduleState(bool Enabled, bool checkBackupTakenOrNot)
        {
            bool rVal = false;
            try
            {
                var service = new TaskService();

                if (service.RootFolder.Tasks.Count(x => x.Name.ToLower() == cGlobalSettings.GetSchedulerName().ToLower()) > 0)
                {
                    // This guard blocks enabling the schedule before any files are recorded for
                    // this machine.
                    if (checkBackupTakenOrNot && Enabled)
                    {
                        if (cGlobalSettings.nUserMachineId <= 0)
                        {
                            return false;
                        }
                        else
                        {
                            var currentMac = cGlobalSettings.oScanSettings.GetCurrentMachineSettings();

                            if (currentMac == null || currentMac.tfc == 0)
                            {
                                return false;
                            }
                        }
                    }

                    service.RootFolder.Tasks[cGlobalSettings.GetSchedulerName()].Enabled = Enabled;
                    rVal = true;
                }

                service.Dispose();
            }
            catch (Exception Ex)
            {
                cGlobalSettings.oLogger.WriteLogException(String.Format("{0} -- SetScheduleState ", this), Ex);
            }

            return rVal;
        }

        /// <summary>
        /// Makes sure a daily backup task exists for the selected backup type. ScheduleType 2
        /// returns true at once with nothing changed. A missing task is created for 12:00 and the
        /// schedule settings are saved; an existing disabled task is enabled. Returns true when a
        /// task was created or enabled, false when an enabled task already existed or creation
        /// failed.
        /// </summary>
        public bool CreateAutoSchduleIfNotExists(eBackupSelType nSelectedBackupType)
        {
            bool bRetVal = false;
            try
            {
                string name = cGlobalSettings.GetSchedulerName().ToLower();
                if (cGlobalSettings.oScanSettings.oSchedule.ScheduleType == 2)
                {
                    return true;
                }
                // TimeSpan(12, 0, 0) below turns this into a start time of 12:00.
                int autoStartTime = 12;

                using (var service = new TaskService())
                {
                    if (service.RootFolder.Tasks.Count(x => x.Name.ToLower() == name) == 0)
                    {
                        cTaskScheduler.TriggerSettings oTriggerSettings = new cTaskScheduler.TriggerSettings();
                        cTaskScheduler oTaskSchedule = new cTaskScheduler();
                        // timePicker is a static on cTaskScheduler and is set to one minute before
                        // now; StartTime below is saved from its ticks.
                        cTaskScheduler.timePicker = DateTime.Now.AddMinutes(-1);

                        TaskDefinition td = service.NewTask();
                        td.Settings.Priority = ProcessPriorityClass.Normal;
                        td.Settings.DisallowStartIfOnBatteries = false;
                        td.Settings.StopIfGoingOnBatteries = false;

                        td.RegistrationInfo.Author = Environment.UserName;
                        td.RegistrationInfo.Description = name;
                        // InteractiveToken runs the task only in the session of a logged-on user.
                        td.Principal.LogonType = TaskLogonType.InteractiveToken;

                        if (Environment.OSVersion.Version.Major > 5)
                        {
                            td.Principal.RunLevel = TaskRunLevel.Highest;
                            td.Settings.StartWhenAvailable = true;
                        }

                        TimeSpan ts = new TimeSpan(autoStartTime, 0, 0);
                        
                        oTriggerSettings.b_Daily = true;
                        // The action is added only when CreateSchedule succeeds, and registration
                        // happens after that, so a failed schedule registers nothing.
                        bRetVal = oTaskSchedule.CreateSchedule(ref oTriggerSettings, ref td, ts);

                        if (bRetVal)
                        {
                            string appPath = Application.ExecutablePath;
                            // The arguments become "/s /acuid= " followed by the machine id, for
                            // example "/s /acuid= 42", with a space between the equals sign and
                            // the id.
                            td.Actions.Add(
                                new ExecAction(appPath, String.Format("{0} {1}",
                                                                    "/s /acuid=", cGlobalSettings.nUserMachineId), null));

                            service.RootFolder.RegisterTaskDefinition(name, td);

                            var task = service.RootFolder.Tasks[name];

                            // These values describe the new task in the schedule settings, and
                            // SetSchduleSettings saves them.
                            cGlobalSettings.oScanSettings.oSchedule.ScheduleType = 0;
                            cGlobalSettings.oScanSettings.oSchedule.BackupTypeSmt = (nSelectedBackupType == eBackupSelType.SmartBackupFull);
                            cGlobalSettings.oScanSettings.oSchedule.BackupTypeCustom = (nSelectedBackupType == eBackupSelType.CustomBackup);
                            cGlobalSettings.oScanSettings.oSchedule.RunEvery = 2;
                            cGlobalSettings.oScanSettings.oSchedule.StartTime = cTaskScheduler.timePicker.Ticks;
                            cGlobalSettings.oScanSettings.oSchedule.WeekDays = 0;
                            cGlobalSettings.oRegSettings.SetSchduleSettings();
                        }
                    }
                    else
                    {
                        // An existing task is only enabled, never redefined, so its trigger time
                        // and action stay as registered.
                        Task t = service.RootFolder.Tasks[name];
                        if (!t.Enabled)
                        {
                            t.Enabled = true;
                            bRetVal = true;
                        }
                    }

                    // Runs on every path, including right after creation, which has just set
                    // ScheduleType to 0. Flags are only switched on, never cleared:
                    // SmartBackupPersonal first sets BackupTypeSmt false above, then true here.
                    if (cGlobalSettings.oScanSettings.oSchedule.ScheduleType == 0)
                    {
                        switch (nSelectedBackupType)
                        {
                            case eBackupSelType.SmartBackupFull:
                            case eBackupSelType.SmartBackupPersonal:
                                {
                                    cGlobalSettings.oScanSettings.oSchedule.BackupTypeSmt = true;
                                    break;
                                }
                            case eBackupSelType.CustomBackup:
                                {
                                    cGlobalSettings.oScanSettings.oSchedule.BackupTypeCustom = true;
                                    break;
                                }
                        }
                        cGlobalSettings.oRegSettings.SetSchduleSettings();
                    }
                }
            }
            catch (Exception Ex)
            {
                bRetVal = false;
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, Ex.ToString()), false);
            }

            return bRetVal;
        }

        public bool Create24HourScanSchduleIfNotExists()
        {
            bool bRetVal = false;
            try
            {
                return true;
            }
            catch (Exception Ex)
            {
                bRetVal = false;
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: {0} - Err {1}", this, Ex.ToString()), false);
            }

            return bRetVal;
        }

        #endregion
    }
}
