/*
 * Carries general application preferences as fields behind plain properties: notifications,
 * bandwidth, start-up launch, power conditions, the backup-age warning, the restore conflict
 * choice and auto-update. The constructor sets starting values in memory only. The two reset
 * methods each write defaults for their own group of fields and then call the shared oRegSettings
 * object to save that group. The general reset and the restore reset touch separate fields, and
 * AutoUpdate is set only by the constructor or its setter.
 */
using System;
using System.Runtime.CompilerServices;
using QuareRel.RightBackupClient;

namespace QuareRel.Engine.Settings
{
    public class cGeneralSettings
    {
        private bool bShowDesktopNotification;

        private bool bUseLowBandwidth;

        private bool bLaunchAppAtStartUp;

        private bool bBackupOnlyWhenPlugged;

        private bool bWarnorNot;

        private int nWarnForBackupAfterDays;

        private int nBackupOnlyWhenBatteryRemains;

        private cClientEnum.RestoreOptions eRestoreOption;

        private bool bNotifyAgainForRestoreOptions;

        private bool bAutoUpdate;

        public bool ShowDesktopNotification
        {
            get
            {
                return this.bShowDesktopNotification;
            }
            set
            {
                this.bShowDesktopNotification = value;
            }
        }

        public bool UseLowBandwidth
        {
            get
            {
                return this.bUseLowBandwidth;
            }
            set
            {
                this.bUseLowBandwidth = value;
            }
        }

        public bool LaunchAppAtStartUp
        {
            get
            {
                return this.bLaunchAppAtStartUp;
            }
            set
            {
                this.bLaunchAppAtStartUp = value;
            }
        }

        public bool BackupOnlyWhenPlugged
        {
            get
            {
                return this.bBackupOnlyWhenPlugged;
            }
            set
            {
                this.bBackupOnlyWhenPlugged = value;
            }
        }

        public bool WarnorNot
        {
            get
            {
                return this.bWarnorNot;
            }
            set
            {
                this.bWarnorNot = value;
            }
        }

        public int WarnForBackupAfterDays
        {
            get
            {
                return this.nWarnForBackupAfterDays;
            }
            set
            {
                this.nWarnForBackupAfterDays = value;
            }
        }

        public int BackupOnlyWhenBatteryRemains
        {
            get
            {
                return this.nBackupOnlyWhenBatteryRemains;
            }
            set
            {
                this.nBackupOnlyWhenBatteryRemains = value;
            }
        }

        public cClientEnum.RestoreOptions RestoreOption
        {
            get
            {
                return this.eRestoreOption;
            }
            set
            {
                this.eRestoreOption = value;
            }
        }

        public bool NotifyAgainForRestoreOptions
        {
            get
            {
                return this.bNotifyAgainForRestoreOptions;
            }
            set
            {
                this.bNotifyAgainForRestoreOptions = value;
            }
        }

        public bool AutoUpdate
        {
            get
            {
                return this.bAutoUpdate;
            }
            set
            {
                this.bAutoUpdate = value;
            }
        }

        /// <summary>
        /// Resets the seven fields of the general group and then saves them. RestoreOption,
        /// NotifyAgainForRestoreOptions and AutoUpdate are left unchanged. Any exception, including
        /// one raised while saving, is only logged, so the fields keep their new in-memory values
        /// even when the save failed, and the caller is not told.
        /// </summary>
        public void SetDefaultValueOfGenSetting()
        {
            try
            {
                this.bShowDesktopNotification = true;
                this.bUseLowBandwidth = false;
                this.bLaunchAppAtStartUp = true;
                this.bBackupOnlyWhenPlugged = false;
                // Goes through the property instead of the field, which has the same effect
                // because the setter only stores the value.
                this.WarnorNot = true;
                this.nWarnForBackupAfterDays = 7;
                this.nBackupOnlyWhenBatteryRemains = 20;
                // Saving runs after every assignment, so the stored group includes all seven reset
                // values.
                cGlobalSettings.oRegSettings.SetGeneralSettings();
            }
            catch (Exception exception)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("ERROR: cGeneralsettings::SetDefaultValueOfGenSetting - {0}", exception.Message), false);
            }
        }

        /// <summary>
        /// Resets the restore conflict choice and its notify-again flag, then saves that group.
        /// There is no try/catch here, so a failure while saving propagates to the caller, unlike
        /// SetDefaultValueOfGenSetting.
        /// </summary>
        public void SetDefaultSettingOrRestoreSettings()
        {
            this.eRestoreOption = cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist;
            this.NotifyAgainForRestoreOptions = true;
            cGlobalSettings.oRegSettings.SetRestoreNotifySettings();
        }

        /// <summary>
        /// Matches the values both reset methods write and also turns AutoUpdate on.
        /// UseLowBandwidth and BackupOnlyWhenPlugged stay false from the bool default, so a new
        /// instance warns after 7 days and requires 20 for the battery value.
        /// </summary>
        public cGeneralSettings()
        {
            this.bShowDesktopNotification = true;
            this.bLaunchAppAtStartUp = true;
            this.bWarnorNot = true;
            this.nWarnForBackupAfterDays = 7;
            this.nBackupOnlyWhenBatteryRemains = 20;
            this.eRestoreOption = cClientEnum.RestoreOptions.RestoreWithNewNameIfOriginalExist;
            this.bNotifyAgainForRestoreOptions = true;
            this.bAutoUpdate = true;
        }
    }
}
