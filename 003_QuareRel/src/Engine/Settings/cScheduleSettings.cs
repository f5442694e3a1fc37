/*
 * Holds schedule choices as plain numbers and flags: schedule type, backup type, an interval, a
 * start time stored as a long, a weekday value and two backup-kind flags. The properties store
 * whatever they are given, with no range checks, so what each number means is left to the callers.
 */
namespace QuareRel.Engine.Settings
{
    public class cScheduleSettings
    {
        private int nScheduleType;

        private int nBackupType;

        private bool bBackupTypeCustom;

        private bool bBackupTypeSmt;

        private int nRunEvery;

        private long nStartTime;

        private int nWeekDays;

        public int BackupType
        {
            get
            {
                return this.nBackupType;
            }
            set
            {
                this.nBackupType = value;
            }
        }

        public bool BackupTypeCustom
        {
            get
            {
                return this.bBackupTypeCustom;
            }
            set
            {
                this.bBackupTypeCustom = value;
            }
        }

        public bool BackupTypeSmt
        {
            get
            {
                return this.bBackupTypeSmt;
            }
            set
            {
                this.bBackupTypeSmt = value;
            }
        }

        public int RunEvery
        {
            get
            {
                return this.nRunEvery;
            }
            set
            {
                this.nRunEvery = value;
            }
        }

        public int ScheduleType
        {
            get
            {
                return this.nScheduleType;
            }
            set
            {
                this.nScheduleType = value;
            }
        }

        public long StartTime
        {
            get
            {
                return this.nStartTime;
            }
            set
            {
                this.nStartTime = value;
            }
        }

        public int WeekDays
        {
            get
            {
                return this.nWeekDays;
            }
            set
            {
                this.nWeekDays = value;
            }
        }

        /// <summary>
        /// Only ScheduleType is set here, and every other field keeps its CLR default. A new
        /// instance therefore differs from one after SetDefaultValue: ScheduleType is 2 instead of
        /// 0, BackupType is 0 instead of -1, RunEvery is 0 instead of 2, and BackupTypeSmt is false
        /// instead of true.
        /// </summary>
        public cScheduleSettings()
        {
            this.nScheduleType = 2;
        }

        /// <summary>
        /// Overwrites every field through its property, so any schedule already loaded into this
        /// instance is discarded. BackupType is set to -1 rather than left at 0.
        /// </summary>
        public void SetDefaultValue()
        {
            this.ScheduleType = 0;
            this.BackupType = -1;
            this.RunEvery = 2;
            this.StartTime = (long)0;
            this.WeekDays = 0;
            this.BackupTypeCustom = false;
            this.BackupTypeSmt = true;
        }
    }
}
