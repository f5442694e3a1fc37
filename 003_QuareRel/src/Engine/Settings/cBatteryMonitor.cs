/*
 * Polls battery charge once a minute while the machine runs on battery, and passes power changes
 * on to subscribers through two events. The constructor creates the timer and calls InitMonitor,
 * which hooks the tick handler and starts polling only if mains power is absent at that moment.
 * After that, SystemEvents_PowerModeChanged, which a caller feeds with power broadcasts, turns
 * polling on when the machine goes to battery and off when it returns to mains. Each tick runs
 * OnBatteryMonitorCallback, which reports the current percentage through
 * OnBatteryChargeStatusChanged.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.ServiceProcess;

namespace QuareRel.Engine.Settings
{
    /// <summary>
    /// To monitor battery status. 
    /// </summary>
    public class cBatteryMonitor
    {
        /// <summary>
        /// Receives the remaining charge as a whole percent (0 to 100 for a normal reading) and the
        /// broadcast that caused the report; timer ticks always pass ResumeAutomatic.
        /// </summary>
        public delegate void BatteryChangeDelegate(int nBatteryPercentageRemaining, PowerBroadcastStatus mode);
        public delegate void BatteryPluggedState(bool bIsBatteryPluggedIn);
        public event BatteryChangeDelegate OnBatteryChargeStatusChanged;
        /// <summary>
        /// Raised with false when power goes to battery and with true when mains power returns.
        /// </summary>
        public event BatteryPluggedState GetBatteryPluggedState;

        public System.Timers.Timer TimerBatteryMonitor;
        private PowerStatus powerStatus;
        private object _SyncObject;

        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Nulling the timer means StartMonitor, StopMonitor and InitMonitor must not be
                // called after Dispose.
                if (TimerBatteryMonitor is not null)
                {
                    TimerBatteryMonitor.Dispose();
                    TimerBatteryMonitor = null;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLog(string.Format("Class cBatteryMonitor, function Dispose(). {0}", ex.Message), false);
            }
        }

        /// <summary>
        /// If not run on power battery, start monitor to check power status.
        /// </summary>
        public void InitMonitor()
        {
            try
            {
                // The constructor calls this once; every call adds another Elapsed handler, so a
                // second call would make each tick report twice.
                this.TimerBatteryMonitor.Enabled = false;
                this.TimerBatteryMonitor.Interval = 60000;  //call every minute
                this.TimerBatteryMonitor.Elapsed += OnTimerElapsed;

                // On mains power the timer is left disabled here, and only a later
                // PowerStatusChange to Offline starts it.
                if (SystemInformation.PowerStatus.PowerLineStatus is PowerLineStatus.Offline)
                {
                    StartWatching();
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("Class cBatteryMonitor, function InitMonitor().", ex);
            }
        }

        /// <summary>
        /// Proxy function to call callback function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            OnBatteryMonitorCallback();
        }

        /// <summary>
        /// Function to stop timer used to monitor battery status
        /// </summary>
        public void StopMonitor()
        {
            // Setting Enabled and calling Stop do the same thing on System.Timers.Timer, so either
            // line alone stops the ticks.
            TimerBatteryMonitor.Enabled = false;
            TimerBatteryMonitor.Stop();
        }

        /// <summary>
        /// Start a monitor used to monitor battery status
        /// </summary>
        public void StartMonitor()
        {
            TimerBatteryMonitor.Enabled = true;
            TimerBatteryMonitor.Start();
        }

        /// <summary>
        /// Constuctor
        /// </summary>
        public cBatteryMonitor() : this(0)
        {
        }

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="oMinimumBatteryLimit"></param>
        public cBatteryMonitor(int oMinimumBatteryLimit)
        {
            // The timer is created before InitMonitor runs, because InitMonitor configures this
            // instance directly.
            TimerBatteryMonitor = new System.Timers.Timer();
            _SyncObject = new object();
            try
            {
                InitMonitor();
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("New instance of cBatteryMonitor", ex);
            }
        }

        /// <summary>
        /// Return battery percentage remaining
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private int GetBatteryLifePercent(float value)
        {
            // BatteryLifePercent is a fraction, so 0.42 becomes 42; the cast truncates, so 0.999
            // gives 99 rather than 100.
            return (int)(value * 100);
        }

        /// <summary>
        /// Fucntion used to detect computer/laptop current power state
        /// </summary>
        /// <param name="powerStatus"></param>
        public void SystemEvents_PowerModeChanged(PowerBroadcastStatus powerStatus)
        {
            try
            {
                switch (powerStatus)
                {
                    // Suspend, the resume broadcasts and BatteryLow only forward the current
                    // charge; other broadcast values reach no case and are ignored.
                    case PowerBroadcastStatus.Suspend:
                    case PowerBroadcastStatus.ResumeAutomatic:
                    case PowerBroadcastStatus.ResumeCritical:
                    case PowerBroadcastStatus.ResumeSuspend:
                    case PowerBroadcastStatus.BatteryLow:
                        if (OnBatteryChargeStatusChanged is not null)
                        {
                            OnBatteryChargeStatusChanged(GetBatteryLifePercent(SystemInformation.PowerStatus.BatteryLifePercent), powerStatus);
                        }
                        break;
                    case PowerBroadcastStatus.PowerStatusChange:
                        // A PowerStatusChange broadcast does not say which way power went, so the
                        // current line status is read again to decide.
                        switch (SystemInformation.PowerStatus.PowerLineStatus)
                        {
                            case PowerLineStatus.Offline://this is battery mode
                                // Going to battery starts polling so that the charge keeps being
                                // reported each minute.
                                StartWatching();
                                if (GetBatteryPluggedState is not null)
                                {
                                    // The verbose log entry is written only when the event has a
                                    // subscriber.
                                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("cBatteryMonitor: " + this + " . Power status is: {0}", SystemInformation.PowerStatus.PowerLineStatus), false);
                                    GetBatteryPluggedState(false);
                                }
                                break;
                            case PowerLineStatus.Online://this is power plug mode

                                // Stops polling on mains power and reports true to
                                // GetBatteryPluggedState.
                                StopMonitor();
                                if (GetBatteryPluggedState is not null)
                                {
                                    cGlobalSettings.oLogger.WriteLogVerbose(string.Format("cBatteryMonitor: " + this + " . Power status changed to : {0}", SystemInformation.PowerStatus.PowerLineStatus), false);
                                    GetBatteryPluggedState(true);
                                }
                                break;
                            // An unknown line status changes no polling state and only forwards
                            // the charge with the PowerStatusChange value.
                            case PowerLineStatus.Unknown:
                            default:
                                if (OnBatteryChargeStatusChanged is not null)
                                {
                                    OnBatteryChargeStatusChanged(GetBatteryLifePercent(SystemInformation.PowerStatus.BatteryLifePercent), powerStatus);
                                }
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cBatteryMonitor: SystemEvents_PowerModeChanged(), fucntion called when power mode changes.", ex);
            }
        }

        /// <summary>
        /// Start timer to monitor battery
        /// </summary>
        private void StartWatching()
        {
            try
            {
                // Keeps a snapshot of the status that was read when polling began.
                this.powerStatus = SystemInformation.PowerStatus;
                this.TimerBatteryMonitor.Enabled = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cBatteryMonitor: SystemEvents_PowerModeChanged(), fucntion called when power mode changes.", ex);
            }
        }

        /// <summary>
        /// Callback called by Timer to monitor battery status
        /// </summary>
        public void OnBatteryMonitorCallback()
        {
            try
            {
                // System.Timers.Timer can raise Elapsed on several thread-pool threads at once, so
                // the lock makes overlapping ticks report one after another.
                lock (_SyncObject)
                {
                    PowerStatus batteryPowerStatus = SystemInformation.PowerStatus;

                    if (OnBatteryChargeStatusChanged is not null)
                    {
                        OnBatteryChargeStatusChanged(this.GetBatteryLifePercent(batteryPowerStatus.BatteryLifePercent), PowerBroadcastStatus.ResumeAutomatic);
                    }
                    this.powerStatus = batteryPowerStatus;
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cBatteryMonitor: OnBatteryMonitor() " + this, ex);
            }
        }

        /// <summary>
        /// Returns true only if the system status could be read; the out values are set to false
        /// and 100 before the try, so a caller still gets those defaults on failure. Any line
        /// status other than Online, Unknown included, counts as not running on power.
        /// </summary>
        public bool GetCurrentPowerStatus(out bool isRunningOnPower, out int BattaryRemaining)
        {
            isRunningOnPower = false;
            BattaryRemaining = 100;
            bool retVal = false;
            try
            {
                PowerStatus batteryPowerStatus = SystemInformation.PowerStatus;
                isRunningOnPower = (batteryPowerStatus.PowerLineStatus == PowerLineStatus.Online) ? true : false;
                BattaryRemaining = GetBatteryLifePercent(batteryPowerStatus.BatteryLifePercent);
                retVal = true;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("cBatteryMonitor: GetCurrentPowerStatus() " + this, ex);
            }
            return retVal;
        }
    }
}
