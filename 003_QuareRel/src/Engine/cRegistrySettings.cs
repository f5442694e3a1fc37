/*
 * Moves the app's registration, schedule, general, restore, multi-location and exclusion settings
 * between the objects reachable from cGlobalSettings and the registry, and reads, writes or
 * deletes a few standalone values. Each of the six Set…Settings methods reads the current
 * in-memory fields and writes each one twice, first through the common-app-data setter and then
 * through the user-app-data setter. Each of the five Load…Settings methods reads only through the
 * common-app-data getter and stores the result back into the same objects, so the common copy is
 * the one that gets reloaded. All eleven of these methods return at once when
 * cGlobalSettings.nUserMachineId is zero or negative. The single-value getters, setters and
 * deleters do not check that id. SetTime turns a DateTime into the raw bytes of a
 * SYSTEMTIME-shaped struct.
 */
using System;
using System.Linq;
using System.Timers;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using QuareRel;
using QuareRel.Engine;
using QuareRel.Engine.Settings;
using PhotoOrganizerCore;
using cGlobalSettings = QuareRel.Engine.Settings.cGlobalSettings;
using cCommonDefines = QuareRel.Engine.cRegistrySettings;

namespace QuareRel.Engine
{
    public class cRegistrySettings
    {
        /// <summary>
        /// Each string constant is a registry value name. Changing one makes every reader and
        /// writer here use a different value, and data already stored under the old name is no
        /// longer read.
        /// </summary>
        public const string REGSTR_TOOL_HANDLE = "TOOLHWND";
        public const string REGSTR_PBKEY = "PbKey";
        public const string REGSTR_OLDASP_KEY = "RegisteredPass";
        public const string REGSTR_OLDASP_UNAME = "RegisteredUser";
        public const string REGSTR_OLDASP_REGDATE = "RegisterDate";
        public const string REGSTR_PHONENO = "TELNO";
        public const string REGSTR_SILENT_ENALBELD = "issilent";
        public const string REGSTR_PHONE_NO_ENABLED = "isphone";
        public const string REGSTR_VALUE_MACHINE_UNIQUE_ID = "MachineUniqueId";
        public const string REGSTR_VALUE_MACHINE_DETAIL_INFO = "MachineDetailedInfo";
        public const string REGSTR_INVITE_NAG_COUNT = "invite_nag_count";
        public const string REGSTR_INVITE_NAG_DATE = "invite_nag_date";
        public const string REGSTR_TRIALEXPIREDTASKBAR_NAG_COUNT = "trialtaskbar_nag_count";
        public const string REGSTR_TRIALSPACEFULLTASKBAR_NAG_COUNT = "trialspacetaskbar_nag_count";
        public const string REGSTR_TRIALEXPIREDNAGDONOTSHOW = "trialtaskbar_nag_donotshow";
        public const string REGSTR_KEY = "Key";
        public const string REGSTR_EXPIRED = "Expired";
        public const string REGSTR_REGVER = "REGVER";
        public const string REGSTR_REGVER_UINS = "REGVER-UNINSTALL";
        public const string REGSTR_MAXFIXLIMIT = "MaxFixLimit";
        public const string REGSTR_INSTALLEDPATH = "InstalledPath";
        public const string REGSTR_APP_BUYNOW_URL = "BuyNowURL";
        public const string REGSTR_APP_RENEWNOW_URL = "RenewNowURL";
        public const string REGSTR_APP_FORGOTPASSWORD = "forgotpwdURL";
        public const string REGSTR_APP_CONTROLPANEL_URL = "CplURL";
        public const string REGSTR_APP_FEEDBACK_URL = "feedbackurl";
        public const string REGSTR_APP_SETUP_NAME = "setup_name";
        public const string REGSTR_APP_UTM_SRC = "utm_source";
        public const string REGSTR_APP_UTM_CAMPAIGN = "utm_campaign";
        public const string REGSTR_APP_UTM_MEDIUM = "utm_medium";
        public const string REGSTR_APP_UTM_AFFILIATEID = "affiliateid";
        public const string REGSTR_APP_X_AT = "x-at";
        public const string REGSTR_APP_UTM_CID = "utm_cid";
        public const string REGSTR_APP_UTM_CONTENT = "utm_content";
        public const string REGSTR_APP_SUPPORT_PHONE = "G_SUPPORT_PHONE_NUM";
        public const string REGSTR_AFTER_INSTALL_URL = "afterInstallUrl";
        public const string REGSTR_BC_MONITOR_SHOW = "showbcmonitor";
        public const string REGSTR_BC_MONITOR_LAST_SHOW = "showbcmlastshow";
        public const string REGSTR_BC_NAG_INC_DISPLAYED = "bcincnaglastshown";
        public const string REGSTR_LAST_SMT_SCAN_TIME = "lastsmtscantime";
        public const string REGSTR_TOTAL_SELECTED_SIZE = "totalselectedsize";
        public const string REGSTR_HTTP_AUTODETECT_IE_SETTINGS = "autodetectie";
        public const string REGSTR_HTTP_USE_PROXY = "useproxy";
        public const string REGSTR_HTTP_ADDRESS = "httpaddress";
        public const string REGSTR_HTTP_PORT = "port";
        public const string REGSTR_HTTP_USE_AUTHENTICATION = "useauth";
        public const string REGSTR_HTTP_AUTH_UNAME = "authuname";
        public const string REGSTR_HTTP_AUTH_PWD = "authpwd";
        public const string REGSTR_RESTORETYPE = "gen_RestoreOverwriteExisting";
        public const string REGSTR_RESTORETYPE_NOTIFY_AGAIN = "gen_RestoreNotifyAgain";
        public const string REGSTR_MULTILOACTION_NOTIFY_AGAIN = "multilocnotifyagain";
        public const string REGSTR_GEN_SHOWDESKTOP_NOTIFICATION = "gen_showdesktopnotifation";
        public const string REGSTR_GEN_USE_LOW_BANDWIDTH = "gen_lowbandwidth";
        public const string REGSTR_GEN_AUTOLAUNCH = "gen_autolaunch";
        public const string REGSTR_GEN_BACKUP_PLUGGEDIN = "gen_backupwhenpluggedin";
        public const string REGSTR_GEN_WARNORNOT = "gen_warnornot";
        public const string REGSTR_GEN_BACKUPIFBATTERYREMAINS = "gen_backupwhenbattaryremains";
        public const string REGSTR_GEN_WARN_AFTER_DAYS = "gen_warnafterdays";
        public const string REGSTR_SCHEDULE_TYPE = "scheduletype";
        public const string REGSTR_SCHEDULE_BACKUP_TYPE = "schedulebktype";
        public const string REGSTR_SCHEDULE_BACKUP_TYPE_SMT = "schedulebktypeSmt";
        public const string REGSTR_SCHEDULE_BACKUP_TYPE_CUST = "schedulebktypeCust";
        public const string REGSTR_SCHEDULE_RUNEVERY = "schedulerunevery";
        public const string REGSTR_SCHEDULE_STARTTIME = "schedulestarttime";
        public const string REGSTR_SCHEDULE_WEEKDAYS = "scheduleweekdays";
        public const string REGSTR_AUTOEXCLUDE = "autoexclude";
        public const string REGSTR_SKIP_HIDDEN_FILES = "skiphiddenfiles";
        /// <summary>
        /// Backing store for TOOLHWND. It lives only on this instance and is not written to the
        /// registry by any method here.
        /// </summary>
        private uint TOOLHWND_VALUE;
        public const string REGSTR_DEP_ON_SPC_DOCK = "DepOnSPCDock";
        public const string REGSTR_DEP_ON_SPC_DOCK_PlanId = "planid";

        /// <summary>
        /// Plain get and set with no validation. Any uint is accepted, including zero.
        /// </summary>
        public uint TOOLHWND
        {
            get
            {
                return TOOLHWND_VALUE;
            }
            set
            {
                TOOLHWND_VALUE = value;
            }
        }

        /// <summary>
        /// Persists the licence state from cGlobalSettings.cRegDetails, plus
        /// Application.StartupPath as the install path. The bools IsExpired and IsRegistered become
        /// DWORDs through Convert.ToInt32, so true becomes 1 and false becomes 0.
        /// </summary>
        public void SetRegistartionSettings()
        {
            try
            {
                // With no valid machine id, nothing is written and the registry keeps whatever it
                // held before.
                if (cGlobalSettings.nUserMachineId <= 0)
                    return;

                // All common-app-data writes come before the user-app-data writes. If one common
                // write throws, the rest of the block is skipped, and the user copy is left
                // untouched.
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_KEY, cGlobalSettings.cRegDetails.Key, RegistryValueKind.String);
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_EXPIRED, Convert.ToInt32(cGlobalSettings.cRegDetails.IsExpired), RegistryValueKind.DWord);
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_REGVER, Convert.ToInt32(cGlobalSettings.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                // REGVER and the uninstaller's REGVER-UNINSTALL always receive the same
                // IsRegistered value. The two only differ if something outside this method changes
                // one of them.
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_REGVER_UINS, Convert.ToInt32(cGlobalSettings.cRegDetails.IsRegistered), RegistryValueKind.DWord);//for uninstaller
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_MAXFIXLIMIT, cGlobalSettings.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);

                // StartupPath is the folder of the running executable, so the value reflects
                // wherever the app was launched from at the time of the call.
                cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_INSTALLEDPATH, Application.StartupPath, RegistryValueKind.String);

                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_KEY, cGlobalSettings.cRegDetails.Key, RegistryValueKind.String);
                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_EXPIRED, Convert.ToInt32(cGlobalSettings.cRegDetails.IsExpired), RegistryValueKind.DWord);
                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_REGVER, Convert.ToInt32(cGlobalSettings.cRegDetails.IsRegistered), RegistryValueKind.DWord);
                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_REGVER_UINS, Convert.ToInt32(cGlobalSettings.cRegDetails.IsRegistered), RegistryValueKind.DWord);//for uninstaller
                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_MAXFIXLIMIT, cGlobalSettings.cRegDetails.TrialCleanItemCount, RegistryValueKind.DWord);

                cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_INSTALLEDPATH, Application.StartupPath, RegistryValueKind.String);

            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, and the exception is swallowed, so the caller cannot
                // tell whether any of the values were written.
                cGlobalSettings.oLogger.WriteLog(string.Format("{0}: Error occured while Setting Registration details to registry. Details: \n{1}", this, ex.Message), false);
            }
        }

        /// <summary>
        /// Writes the seven schedule fields to both stores. Unlike SetRegistartionSettings, it has
        /// no try/catch, so a failed write propagates to the caller and skips every write after it.
        /// </summary>
        public void SetSchduleSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_TYPE, cGlobalSettings.oScanSettings.oSchedule.ScheduleType, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE, cGlobalSettings.oScanSettings.oSchedule.BackupType, RegistryValueKind.DWord);
            // The two bool flags are stored as 1 or 0. LoadSchduleSettings turns them back into
            // true only when the stored value is exactly 1.
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_SMT, cGlobalSettings.oScanSettings.oSchedule.BackupTypeSmt ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_CUST, cGlobalSettings.oScanSettings.oSchedule.BackupTypeCustom ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_RUNEVERY, cGlobalSettings.oScanSettings.oSchedule.RunEvery, RegistryValueKind.DWord);
            // StartTime is written as a QWORD while its neighbours are DWORDs, which matches the
            // Convert.ToInt64 used when it is loaded.
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_STARTTIME, cGlobalSettings.oScanSettings.oSchedule.StartTime, RegistryValueKind.QWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_WEEKDAYS, cGlobalSettings.oScanSettings.oSchedule.WeekDays, RegistryValueKind.DWord);

            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_TYPE, cGlobalSettings.oScanSettings.oSchedule.ScheduleType, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE, cGlobalSettings.oScanSettings.oSchedule.BackupType, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_SMT, cGlobalSettings.oScanSettings.oSchedule.BackupTypeSmt ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_CUST, cGlobalSettings.oScanSettings.oSchedule.BackupTypeCustom ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_RUNEVERY, cGlobalSettings.oScanSettings.oSchedule.RunEvery, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_STARTTIME, cGlobalSettings.oScanSettings.oSchedule.StartTime, RegistryValueKind.QWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_WEEKDAYS, cGlobalSettings.oScanSettings.oSchedule.WeekDays, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Writes the seven general options to both stores. BackupOnlyWhenBatteryRemains and
        /// WarnForBackupAfterDays go in as numbers, and the five bools go in as 1 or 0.
        /// </summary>
        public void SetGeneralSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUPIFBATTERYREMAINS, cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenBatteryRemains, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUP_PLUGGEDIN, cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenPlugged ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARNORNOT, cGlobalSettings.oScanSettings.oGeneral.WarnorNot ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARN_AFTER_DAYS, cGlobalSettings.oScanSettings.oGeneral.WarnForBackupAfterDays, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_SHOWDESKTOP_NOTIFICATION, cGlobalSettings.oScanSettings.oGeneral.ShowDesktopNotification ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_USE_LOW_BANDWIDTH, cGlobalSettings.oScanSettings.oGeneral.UseLowBandwidth ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_AUTOLAUNCH, cGlobalSettings.oScanSettings.oGeneral.LaunchAppAtStartUp ? 1 : 0, RegistryValueKind.DWord);

            // The user-store sequence writes WarnForBackupAfterDays last rather than fourth. Only
            // the order differs; the same seven values end up in both stores.
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUPIFBATTERYREMAINS, cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenBatteryRemains, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUP_PLUGGEDIN, cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenPlugged ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARNORNOT, cGlobalSettings.oScanSettings.oGeneral.WarnorNot ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_SHOWDESKTOP_NOTIFICATION, cGlobalSettings.oScanSettings.oGeneral.ShowDesktopNotification ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_USE_LOW_BANDWIDTH, cGlobalSettings.oScanSettings.oGeneral.UseLowBandwidth ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_AUTOLAUNCH, cGlobalSettings.oScanSettings.oGeneral.LaunchAppAtStartUp ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARN_AFTER_DAYS, cGlobalSettings.oScanSettings.oGeneral.WarnForBackupAfterDays, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Stores the restore option as its enum's integer value, plus whether to ask again.
        /// LoadRestoreNotifySettings casts the integer straight back to the enum.
        /// </summary>
        public void SetRestoreNotifySettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE, (int)cGlobalSettings.oScanSettings.oGeneral.RestoreOption, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE_NOTIFY_AGAIN, cGlobalSettings.oScanSettings.oGeneral.NotifyAgainForRestoreOptions ? 1 : 0, RegistryValueKind.DWord);

            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE, (int)cGlobalSettings.oScanSettings.oGeneral.RestoreOption, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE_NOTIFY_AGAIN, cGlobalSettings.oScanSettings.oGeneral.NotifyAgainForRestoreOptions ? 1 : 0, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Mirrors the single multi-location prompt flag into both stores as 1 or 0.
        /// </summary>
        public void SetMultiLocNotifySettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_MULTILOACTION_NOTIFY_AGAIN, cGlobalSettings.oScanSettings.MuliLocationNotify ? 1 : 0, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_MULTILOACTION_NOTIFY_AGAIN, cGlobalSettings.oScanSettings.MuliLocationNotify ? 1 : 0, RegistryValueKind.DWord);
        }

        /// <summary>
        /// EnableAutoExclude and SkipHiddenFile are written as-is rather than through a ?:
        /// conversion. LoadExclusionSettings reads them back as Int16, so the stored numbers need
        /// to fit that range.
        /// </summary>
        public void SetExclusionSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_AUTOEXCLUDE, cGlobalSettings.oScanSettings.oExcludeFile.EnableAutoExclude, RegistryValueKind.DWord);
            cGlobalSettings.SetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SKIP_HIDDEN_FILES, cGlobalSettings.oScanSettings.oExcludeFile.SkipHiddenFile, RegistryValueKind.DWord);

            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_AUTOEXCLUDE, cGlobalSettings.oScanSettings.oExcludeFile.EnableAutoExclude, RegistryValueKind.DWord);
            cGlobalSettings.SetUserAppDataRegistryValue(cCommonDefines.REGSTR_SKIP_HIDDEN_FILES, cGlobalSettings.oScanSettings.oExcludeFile.SkipHiddenFile, RegistryValueKind.DWord);
        }

        /// <summary>
        /// The enum member RestoreWithNewNameIfOriginalExist is handed to the getter as its default
        /// value. Convert.ToInt32 accepts either a stored integer or that boxed enum and yields the
        /// number that is cast back.
        /// </summary>
        public void LoadRestoreNotifySettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.oScanSettings.oGeneral.RestoreOption = (cClientEnum.RestoreOptions)Convert.ToInt32(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE, cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist));
            // The default argument of 1 corresponds to true. Any stored value other than 1, such
            // as 0 or 2, reads as false.
            cGlobalSettings.oScanSettings.oGeneral.NotifyAgainForRestoreOptions = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_RESTORETYPE_NOTIFY_AGAIN, 1)) == 1) ? true : false;
        }

        /// <summary>
        /// Defaults handed to the getter are 0 for type, backup type and the two flags, 0 for start
        /// time and weekdays, and 2 for RunEvery. There is no try/catch here, so a stored value
        /// outside Int16's range makes Convert.ToInt16 throw to the caller, and the fields after it
        /// keep their old values.
        /// </summary>
        public void LoadSchduleSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.oScanSettings.oSchedule.ScheduleType = Convert.ToInt32(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_TYPE, 0));
            cGlobalSettings.oScanSettings.oSchedule.BackupType = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE, 0));
            cGlobalSettings.oScanSettings.oSchedule.BackupTypeSmt = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_SMT, 0)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oSchedule.BackupTypeCustom = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_BACKUP_TYPE_CUST, 0)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oSchedule.RunEvery = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_RUNEVERY, 2));
            // Read back as Int64 to match the QWORD written by SetSchduleSettings.
            cGlobalSettings.oScanSettings.oSchedule.StartTime = Convert.ToInt64(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_STARTTIME, 0));
            cGlobalSettings.oScanSettings.oSchedule.WeekDays = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SCHEDULE_WEEKDAYS, 0));
        }

        /// <summary>
        /// Defaults handed to the getter are 20 for the battery threshold, 7 for the warning days,
        /// 1 (true) for warn, desktop notification and autolaunch, and 0 (false) for plugged-in and
        /// low bandwidth.
        /// </summary>
        public void LoadGeneralSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            // Unlike the other fields here, the battery threshold goes through Convert.ToInt32, so
            // it is not limited to the Int16 range.
            cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenBatteryRemains = Convert.ToInt32(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUPIFBATTERYREMAINS, 20));
            cGlobalSettings.oScanSettings.oGeneral.BackupOnlyWhenPlugged = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_BACKUP_PLUGGEDIN, 0)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oGeneral.WarnorNot = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARNORNOT, 1)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oGeneral.WarnForBackupAfterDays = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_WARN_AFTER_DAYS, 7));
            cGlobalSettings.oScanSettings.oGeneral.ShowDesktopNotification = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_SHOWDESKTOP_NOTIFICATION, 1)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oGeneral.UseLowBandwidth = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_USE_LOW_BANDWIDTH, 0)) == 1) ? true : false;
            cGlobalSettings.oScanSettings.oGeneral.LaunchAppAtStartUp = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_GEN_AUTOLAUNCH, 1)) == 1) ? true : false;
        }

        /// <summary>
        /// Both exclusion values default to 1 and are kept as numbers rather than turned into
        /// bools.
        /// </summary>
        public void LoadExclusionSettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.oScanSettings.oExcludeFile.SkipHiddenFile = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_SKIP_HIDDEN_FILES, 1));
            cGlobalSettings.oScanSettings.oExcludeFile.EnableAutoExclude = Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_AUTOEXCLUDE, 1));
        }

        /// <summary>
        /// The default of 1 makes the prompt flag true when the getter returns its default.
        /// </summary>
        public void LoadMultiLocNotifySettings()
        {
            if (cGlobalSettings.nUserMachineId <= 0)
                return;

            cGlobalSettings.oScanSettings.MuliLocationNotify = (Convert.ToInt16(cGlobalSettings.GetCommonAppDataRegistryValue(cCommonDefines.REGSTR_MULTILOACTION_NOTIFY_AGAIN, 1)) == 1) ? true : false;
        }

        /// <summary>
        /// Goes through the Root variant of the common setter, a separate method from the one the
        /// other settings use. nVal is stored unchanged, and GetSilentScan treats only 1 as
        /// enabled.
        /// </summary>
        public void SetSilentScan(int nVal)
        {
            cGlobalSettings.SetCommonAppDataRootRegistryValue(REGSTR_SILENT_ENALBELD, nVal, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Converts whatever comes back to a string and then parses it. Null, text or a non-integer
        /// leaves nValue at 0, which returns false, and only a parsed 1 returns true.
        /// </summary>
        public bool GetSilentScan()
        {
            int nValue = 0;

            try
            {
                int.TryParse(Convert.ToString(cGlobalSettings.GetCommonAppDataRootRegistryValue(REGSTR_SILENT_ENALBELD, 0)), out nValue);

                return (nValue == 1);
            }
            catch (Exception ex)
            {
                // An exception is logged and falls through to the final return false, so failure
                // looks the same as disabled.
                cGlobalSettings.oLogger.WriteLogException("Error occured while getting silent scan settings", ex);
            }
            return false;
        }

        /// <summary>
        /// Stored as a QWORD so that sizes above the DWORD range fit. Unlike the settings methods,
        /// this does not check nUserMachineId.
        /// </summary>
        public void SetTotalSpaceSelected(long nValue)
        {
            cGlobalSettings.SetCommonAppDataRegistryValue(REGSTR_TOTAL_SELECTED_SIZE, nValue, RegistryValueKind.QWord);
        }

        /// <summary>
        /// Reads through the common-app-data getter with 0 as the default argument. If
        /// Convert.ToInt64 throws, nTotalValue is still 0 when the method returns.
        /// </summary>
        public long GetTotalSpaceSelected()
        {
            long nTotalValue = 0;

            try
            {
                nTotalValue = Convert.ToInt64(cGlobalSettings.GetCommonAppDataRegistryValue(REGSTR_TOTAL_SELECTED_SIZE, 0));

                return nTotalValue;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error occured while getting total space selected value", ex);
            }
            return nTotalValue;
        }

        /// <summary>
        /// The time is kept as a caller-formatted string. Nothing here parses or validates it.
        /// </summary>
        public void SetLastSmartScanTime(string sVal)
        {
            cGlobalSettings.SetCommonAppDataRegistryValue(REGSTR_LAST_SMT_SCAN_TIME, sVal, RegistryValueKind.String);
        }

        /// <summary>
        /// Returns the stored string, or string.Empty when the read or conversion throws, because
        /// sLastScanTime is only replaced after Convert.ToString succeeds.
        /// </summary>
        public string GetLastSmartScanTime()
        {
            string sLastScanTime = string.Empty;

            try
            {
                sLastScanTime = Convert.ToString(cGlobalSettings.GetCommonAppDataRegistryValue(REGSTR_LAST_SMT_SCAN_TIME, string.Empty));

                return sLastScanTime;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Error occured while getting Last smart scan time", ex);
            }
            return sLastScanTime;
        }

        /// <summary>
        /// Deletes from the settings key itself by passing an empty subkey to the overload below.
        /// </summary>
        public void DeleteUserAppdataRegistryValue(string value)
        {
            DeleteUserAppdataRegistryValue(string.Empty, value);
        }

		/// <summary>
		/// Builds the path under HKEY_CURRENT_USER from the version-independent key. For example,
		/// sSubKey "A" turns the base path P into P\A, while null or empty keeps P.
		/// </summary>
		public void DeleteUserAppdataRegistryValue(string sSubKey, string value)
		{
            try
			{
				string regKeyPath = cGlobalSettings.VersionIndependentCommonRegKeyNoHive;

				if(!string.IsNullOrEmpty(sSubKey))
                    regKeyPath += @"\" + sSubKey;

				// Returns null when the key does not exist, in which case nothing is deleted and
				// no error is logged.
				RegistryKey rg = Registry.CurrentUser.OpenSubKey(regKeyPath, true); //to open for writing true should be passed
				if(null != rg)
				{
					// Passing false for throwOnMissingValue means a value that is already absent
					// is ignored rather than raising ArgumentException.
					rg.DeleteValue(value, false);
					rg.Close();
				}
			}
			catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0}: Error occured while deleting Registry settings from registry - {1}", this, ex.Message), false);
			}
		}

		/// <summary>
		/// Deletes from the settings key itself under HKEY_LOCAL_MACHINE by passing an empty subkey
		/// to the overload below.
		/// </summary>
		public void DeleteCommonAppdataRegistryValue(string value)
		{
            DeleteCommonAppdataRegistryValue(string.Empty, value);
		}

        /// <summary>
        /// Same path building as the user-store overload, but opened under HKEY_LOCAL_MACHINE.
        /// Writing there usually needs elevated rights, and any resulting exception is logged with
        /// its message and swallowed.
        /// </summary>
        public void DeleteCommonAppdataRegistryValue(string sSubKey, string value)
		{
            try
			{
				string regKeyPath = cGlobalSettings.VersionIndependentCommonRegKeyNoHive;

				if(!string.IsNullOrEmpty(sSubKey))
                    regKeyPath += @"\" + sSubKey;

				// Opening with writable set to true is what allows DeleteValue. A read-only handle
				// would make DeleteValue throw.
				RegistryKey rg = Registry.LocalMachine.OpenSubKey(regKeyPath,true); //to open for writing true should be passed

				if(null != rg)
				{
					rg.DeleteValue(value, false);
					rg.Close();
				}
			}
			catch(Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("{0}: Error occured while deleting Registry settings from registry - {1}", this, ex.Message), false);
			}
		}

        /// <summary>
        /// Copies dt's calendar fields, unchanged, into the struct and returns its bytes without
        /// changing the clock. DateTime.Kind is ignored, so a local dt produces local field values.
        /// </summary>
        public byte[] SetTime(DateTime dt)
        {
            DateTime newTime = dt;
            STime st = new STime();
            // GetSystemTime fills the struct with the current UTC time, but every field is then
            // overwritten from dt, so the result depends only on dt.
            GetSystemTime(ref st);
            st.wYear = (ushort)newTime.Year;
            st.wMonth = (ushort)newTime.Month;
            // DayOfWeek is cast from its enum value, so Sunday gives 0 and Saturday gives 6,
            // matching SYSTEMTIME's numbering.
            st.wDayOfWeek = (ushort)newTime.DayOfWeek;
            st.wDay = (ushort)newTime.Day;
            st.wHour = (ushort)newTime.Hour;
            st.wMinute = (ushort)newTime.Minute;
            st.wSecond = (ushort)newTime.Second;
            st.wMilliseconds = (ushort)newTime.Millisecond;

            return getStructBytes(st);
        }

        /// <summary>
        /// Marshals the struct into unmanaged memory and copies it out byte by byte. With eight
        /// ushort fields, Marshal.SizeOf gives 16, and the bytes follow the field order in the
        /// machine's native byte order.
        /// </summary>
        private byte[] getStructBytes(STime structTime)
        {
            byte[] buffer;
            int iLen;
            IntPtr ptr;

            iLen = Marshal.SizeOf(structTime);
            buffer = new byte[iLen];
            ptr = Marshal.AllocHGlobal(iLen);
            // The struct holds only ushorts, so there is nothing to release in the freshly
            // allocated block before it is overwritten.
            Marshal.StructureToPtr(structTime, ptr, true);
            Marshal.Copy(ptr, buffer, 0, iLen);
            // Freeing happens only after Marshal.Copy has filled the managed buffer, which keeps
            // the returned array independent of the unmanaged block.
            Marshal.FreeHGlobal(ptr);

            return buffer;
        }

        [DllImport("kernel32.dll", EntryPoint = "GetSystemTime", SetLastError = true)]
        private static extern void GetSystemTime(ref STime stime);

        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime", SetLastError = true)]
        private static extern bool SetSystemTime(ref STime stime);

        /// <summary>
        /// Field order and types must stay exactly as they are, because both the kernel32 imports
        /// and getStructBytes depend on this sequential SYSTEMTIME layout of eight 16-bit fields.
        /// </summary>
        private struct STime
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }
    }
}
