/*
 * Uses the Task Scheduler managed library to read the status of the Windows "Schedule" service,
 * delete a root-folder task by name, and add triggers to a task definition. ApplySchedule ties
 * these together. It fills a one-time TriggerSettings for a time some minutes from now and copies
 * that time into the static timePicker. It then builds a task definition that runs the application
 * with the given parameters, has CreateSchedule add the trigger, and registers the task under a
 * fixed name with a trailing underscore. The static timePicker is shared state: daily and weekly
 * triggers take their start from it, so it must be set before CreateSchedule builds those kinds.
 * Failures are logged and returned as false rather than thrown.
 */
using System;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using QuareRel.Engine.Settings;
using System.ServiceProcess;
namespace QuareRel.Engine
{
    public class cTaskScheduler
    {
        /// <summary>
        /// Start time shared by every instance. CreateSchedule reads it for daily and weekly
        /// triggers, and ApplySchedule overwrites it with its one-time date. If nothing assigns it
        /// first, those triggers start at DateTime's default value.
        /// </summary>
        public static DateTime
            timePicker;

        /// <summary>
        /// Queries the service named Schedule. If the lookup or the status read throws, the error
        /// is logged and Stopped is returned, so callers cannot tell a missing service from a
        /// stopped one.
        /// </summary>
        public static ServiceControllerStatus GetSchedulerServiceStatus()
        {
            ServiceControllerStatus enumStatus = ServiceControllerStatus.Stopped;

            try
            {
                var ctr = new ServiceController("Schedule");
                enumStatus = ctr.Status;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(String.Format(@"Failed to determine scheduler service status {0}", ex.Message), false);
            }

            return enumStatus;
        }

        public cTaskScheduler()
        {

        }

        /// <summary>
        /// Delete a named schedule on this PC
        /// </summary>
        /// <param name="strTaskName">Name of schedule to delete</param>
        /// <returns>True if deleted ok, false if failed</returns>
        public bool DeleteSchedule(string strTaskName)
        {
            // Starts true, so a name that matches no task also returns true; only an exception
            // turns it false.
            bool bRetVal = true;
            try
            {
                using (TaskService ts = new TaskService())
                {

                    TaskCollection tc = ts.RootFolder.Tasks;
                    // Only root-folder tasks are scanned, and names are compared with exact,
                    // case-sensitive string equality.
                    foreach (Task task in tc)
                    {

                        if (task.Name == strTaskName)
                        {
                            // Stops at the first match, so the collection is not enumerated
                            // further after the delete.
                            ts.RootFolder.DeleteTask(strTaskName);
                            break;
                        }
                    }
                    // The collection is disposed explicitly because the using block covers only
                    // the TaskService.
                    tc.Dispose();
                    tc = null;
                }

            }
            catch (Exception ex)
            {
                bRetVal = false;
                cGlobalSettings.oLogger.WriteLog(String.Format(@"Delete Schedule failed {0}", ex.Message), false);
            }
            return bRetVal;
        }
        /// <summary>
        /// Create a schedule
        /// </summary>
        /// <param name="oTriggerSettings">Trigger settings, e.g daily,weekly - times etc</param>
        /// <param name="oTaskDefinition">TaskDefinition to set trigger settings in and register schedule</param>
        /// <returns>True if successful otherwise false</returns>
        public bool CreateSchedule(ref TriggerSettings oTriggerSettings, ref TaskDefinition oTaskDefinition)
        {
            // Delegates with no repetition interval.
            return CreateSchedule(ref oTriggerSettings, ref oTaskDefinition, null);
        }
        /// <summary>
        /// Adds at most one trigger to oTaskDefinition, taken from the first flag set in the order
        /// daily, once, weekly. The monthly and no-task flags, or no flag at all, add nothing and
        /// still return true. The definition is changed but not registered, so the caller must
        /// register it. Neither ref parameter is reassigned here.
        /// </summary>
        public bool CreateSchedule(ref TriggerSettings oTriggerSettings, ref TaskDefinition oTaskDefinition, TimeSpan? tmRepetitionInterval)
        {
            bool bRetVal = true;
            try
            {

                if (oTriggerSettings.b_Daily == true)
                {
                    using (DailyTrigger d = new DailyTrigger())
                    {
                        try
                        {

                            // The daily start comes from the static timePicker, not from
                            // oTriggerSettings.
                            d.StartBoundary = cTaskScheduler.timePicker;

                            if (tmRepetitionInterval != null)
                            {
                                // The interval is rounded to whole minutes by Convert.ToInt32 on
                                // TotalMinutes, which rounds halves to even. For example, 150
                                // seconds is 2.5 minutes and becomes 2, while 90 seconds is 1.5
                                // minutes and also becomes 2.
                                d.Repetition.Interval = TimeSpan.FromMinutes(Convert.ToInt32(tmRepetitionInterval.Value.TotalMinutes));
                                // A 24-hour duration keeps the repetition going through the whole
                                // day after each daily start.
                                d.Repetition.Duration = TimeSpan.FromHours(24);
                            }
                            oTaskDefinition.Triggers.Add(d);

                        }
                        catch (System.Exception ex)
                        {
                            // This inner catch logs and reports the failure while the using block
                            // still disposes the trigger.
                            bRetVal = false;
                            cGlobalSettings.oLogger.WriteLog(String.Format(@"cTaskScheduler::CreateSchedule {0}", ex.Message), false);
                        }
                    }
                }
                else if (oTriggerSettings.b_Once == true)
                {
                    // Major version 5 or lower takes the DailyTrigger path, and later versions use
                    // a TimeTrigger. On this path the one-time date becomes the start of a daily
                    // trigger, and the Active flag is not applied.
                    if (Environment.OSVersion.Version.Major <= 5)
                    {
                        using (DailyTrigger d = new DailyTrigger())
                        {
                            // Add a new trigger 
                            d.StartBoundary = oTriggerSettings.OneTimeOnly.Date;

                            d.Repetition.Duration = TimeSpan.FromHours(24);

                            if (tmRepetitionInterval != null)
                            {
                                // Unlike the daily branch, the interval is passed through without
                                // rounding to minutes.
                                d.Repetition.Interval = (TimeSpan)tmRepetitionInterval;

                            }
                            oTaskDefinition.Triggers.Add(d);

                        }
                    }
                    else
                    {
                        using (TimeTrigger t = new TimeTrigger())
                        {
                            // Enabled follows the Active flag, so an inactive one-time setting
                            // still adds its trigger, but disabled.
                            t.Enabled = oTriggerSettings.OneTimeOnly.Active;

                            // Here the start comes from OneTimeOnly.Date, not from timePicker.
                            t.StartBoundary = oTriggerSettings.OneTimeOnly.Date;
                            if (tmRepetitionInterval != null)
                            {
                                t.Repetition.Interval = (TimeSpan)tmRepetitionInterval;
                            }
                            t.Repetition.Duration = TimeSpan.FromHours(24);
                            // Add a new trigger 
                            oTaskDefinition.Triggers.Add(t);
                        }
                    }
                }

                else if (oTriggerSettings.b_Weekly == true)
                {
                    using (WeeklyTrigger w = new WeeklyTrigger())
                    {
                        // Add a new trigger 
                        w.StartBoundary = cTaskScheduler.timePicker;

                        // iWeekCount is cast directly to the library's DaysOfTheWeek flags, so it
                        // must hold a combination of those flag values. The default of 0 selects
                        // no day, and the Weekly bool array is not read here.
                        w.DaysOfWeek = (DaysOfTheWeek)oTriggerSettings.iWeekCount;

                        oTaskDefinition.Triggers.Add(w);
                    }
                }
            }

            catch (System.Exception ex)
            {
                // Exceptions from the once and weekly branches, which have no inner catch, are
                // logged here and give false.
                cGlobalSettings.oLogger.WriteLog(String.Format(@"Failed to setup the schedule and event triggers [cTaskScheduler::CreateSchedule]{0}", ex.Message), false);
                bRetVal = false;

            }
            return bRetVal;
        }


        /// <summary>
        /// Registers a one time schedule that starts the application after the given delay
        /// </summary>
        /// <param name="iPostponeMins">Minutes from now when the schedule runs</param>
        /// <param name="Params">Command line parameters for the application</param>
        /// <returns>True if the schedule was registered, otherwise false</returns>
        public bool ApplySchedule(int iPostponeMins, string Params)
        {
            try
            {
                // A second instance does the trigger work. CreateSchedule uses no instance state,
                // only the static timePicker, so either instance behaves the same.
                cTaskScheduler oTaskScheduler = new cTaskScheduler();

                TriggerSettings oTriggerSettings = new TriggerSettings();


                // The run time is now plus iPostponeMins; zero gives the current minute and a
                // negative value gives a time in the past.
                DateTime tm = DateTime.Now.AddMinutes(iPostponeMins);

                // Round-tripping through short date and short time strings, then
                // Convert.ToDateTime in the same current culture, drops anything finer than the
                // short time pattern shows. With a pattern of hours and minutes, 14:37:52 becomes
                // 14:37:00.
                string strDateOnly = tm.ToShortDateString();
                string dateTime = tm.ToShortTimeString();

                // With b_Daily left false and b_Once true, CreateSchedule takes the once branch.
                oTriggerSettings.b_Once = true;

                TriggerSettingsOneTimeOnly sOneTimeOnly = new TriggerSettingsOneTimeOnly();

                sOneTimeOnly.Active = true;

                sOneTimeOnly.Date = Convert.ToDateTime(strDateOnly + @" " + dateTime);

                // The values are copied into the OneTimeOnly object TriggerSettings already
                // created, rather than replacing it with sOneTimeOnly.
                oTriggerSettings.OneTimeOnly.Date = sOneTimeOnly.Date;
                oTriggerSettings.OneTimeOnly.Active = sOneTimeOnly.Active;

                // Sets the shared start time to the same run time.
                timePicker = sOneTimeOnly.Date;

                TaskService taskService = new TaskService();

                TaskDefinition oTaskDefinition = taskService.NewTask();

                // The task runs in the logged-on user's interactive session.
                oTaskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;

                // RunLevel and StartWhenAvailable are set only for major versions above 5.
                // StartWhenAvailable lets a run whose scheduled time was missed start as soon as
                // possible afterwards.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    oTaskDefinition.Principal.RunLevel = TaskRunLevel.Highest;
                    oTaskDefinition.Settings.StartWhenAvailable = true;
                }

                oTaskDefinition.RegistrationInfo.Description = @"Keep the backup client on the correct schedule.";

                // The action starts G_APP_NAME with Params as its command-line arguments.
                oTaskDefinition.Actions.Add(new ExecAction(cGlobalSettings.G_APP_NAME, Params));

                oTaskScheduler.CreateSchedule(ref oTriggerSettings, ref oTaskDefinition);

                // The name is the startup schedule name plus an underscore, so DeleteSchedule must
                // receive the same suffixed name to remove this task.
                taskService.RootFolder.RegisterTaskDefinition(cGlobalSettings.BACKUP_STARTUP_SCHEDULE_NAME + @"_", oTaskDefinition);
                return true;
            }

            catch (System.Exception ex)
            {
                // Any failure, including registration, logs the instance, message and delay and
                // returns false.
                cGlobalSettings.oLogger.WriteLog(String.Format(@"Unable to add a schedule {0}-{1}-{2}", this, ex.Message, iPostponeMins), false);

                return false;
            }
        }

        /// <summary>
        /// True only when the Schedule service reports Running. A failed query counts as not
        /// running because GetSchedulerServiceStatus falls back to Stopped.
        /// </summary>
        public bool IsSchedulerService()
        {
            return (GetSchedulerServiceStatus() == ServiceControllerStatus.Running);
        }

        /// <summary>
        /// Weekly schedule stuff
        /// </summary>
        public class TriggerSettingsWeekly
        {
            /// <summary>
            /// Seven flags, one per day, allocated by the constructor; CreateSchedule does not read
            /// them.
            /// </summary>
            bool[] _bDaysOfWeek;

            public bool[] DaysOfWeek
            {
                get { return _bDaysOfWeek; }
                set
                {
                    _bDaysOfWeek = value;
                }
            }

            public TriggerSettingsWeekly()
            {


                _bDaysOfWeek = new bool[7];
            }
        }

        /// <summary>
        /// One time settings
        /// </summary>
        public class TriggerSettingsOneTimeOnly
        {
            /// <summary>
            /// Absolute date and time of the single run; its time part is used as well as the date.
            /// </summary>
            DateTime _tmDate;

            public DateTime Date
            {
                get { return _tmDate; }
                set
                {
                    _tmDate = value;
                }
            }
            
            /// <summary>
            /// Drives the TimeTrigger's Enabled flag on newer systems; the older DailyTrigger path
            /// ignores it.
            /// </summary>
            bool _blnActive;

            public bool Active
            {
                get { return _blnActive; }
                set 
                {
                    _blnActive = value;
                }
            }

            public TriggerSettingsOneTimeOnly()
            {
            }
        }

        /// <summary>
        /// Daily settings
        /// </summary>
        public class TriggerSettingsDaily
        {
          

            /// <summary>
            /// CreateSchedule does not read this interval.
            /// </summary>
            ushort _sInterval;

            /// <summary>
            /// How many days between each task
            /// </summary>
            public ushort Interval
            {
                get { return _sInterval; }
                set
                {
                    _sInterval = value;

                    if (_sInterval < 0)
                    {
                        _sInterval = 0;
                    }
                }
            }

            public TriggerSettingsDaily()
            {

                
            }
        }

        /// <summary>
        /// Trigger settings stuff
        /// </summary>
        public class TriggerSettings
        {
            /// <summary>
            /// The flags are independent booleans, and nothing stops several from being true. In
            /// that case CreateSchedule honours only the first in its daily, once, weekly order.
            /// </summary>
            bool _bOnce;

            /// <summary>
            /// Run once only
            /// </summary>
            public bool b_Once
            {
                get { return _bOnce; }
                set { _bOnce = value; }
            }

            bool _bDaily;

            /// <summary>
            /// Run every day
            /// </summary>
            public bool b_Daily
            {
                get { return _bDaily; }
                set { _bDaily = value; }
            }

            bool _bWeekly;

            /// <summary>
            /// Run weekly
            /// </summary>
            public bool b_Weekly
            {
                get { return _bWeekly; }
                set { _bWeekly = value; }
            }

            /// <summary>
            /// Monthly and NoTask are stored, but CreateSchedule adds no trigger for them.
            /// </summary>
            bool _bMonthly;

            /// <summary>
            /// Run every Month
            /// </summary>
            public bool b_Monthly
            {
                get { return _bMonthly; }
                set { _bMonthly = value; }
            }


            bool _bNoTask;
            /// <summary>
            /// No schedule will take place, for schedule on 
            /// startup only.
            /// </summary>
            public bool b_NoTask
            {
                get { return _bNoTask; }
                set { _bNoTask = value; }
            }

            /// <summary>
            /// Cast to DaysOfTheWeek in CreateSchedule; the constructor's 0 means no days.
            /// </summary>
            int _iWeekCount;
            /// <summary>
            /// Days of the week flags used by the weekly trigger
            /// </summary>
            public int iWeekCount
            {
                get { return _iWeekCount; }
                set { _iWeekCount = value; }
            }

            TriggerSettingsOneTimeOnly _sOneTimeOnly;

            public TriggerSettingsOneTimeOnly OneTimeOnly
            {
                get { return _sOneTimeOnly; }
                set { _sOneTimeOnly = value; }
            }

            TriggerSettingsDaily _sDaily;

            public TriggerSettingsDaily Daily
            {
                get { return _sDaily; }
                set { _sDaily = value; }
            }

            TriggerSettingsWeekly _sWeekly;

            public TriggerSettingsWeekly Weekly
            {
                get { return _sWeekly; }
                set { _sWeekly = value; }
            }


            /// <summary>
            /// Creates all three sub-settings, so OneTimeOnly, Daily and Weekly are non-null unless
            /// a caller sets them to null. ApplySchedule relies on OneTimeOnly existing when it
            /// copies the date in.
            /// </summary>
            public TriggerSettings()
            {
                _sOneTimeOnly = new TriggerSettingsOneTimeOnly();
                _sDaily = new TriggerSettingsDaily();
                _sWeekly = new TriggerSettingsWeekly();
                _iWeekCount = 0;
            }
        }
    }

}
