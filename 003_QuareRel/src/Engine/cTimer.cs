using System;
using System.Threading;
using System.Timers;
using QuareRel.Engine.Settings;



namespace QuareRel.Engine
{
    /// <summary>
    /// Runs a callback on a System.Timers.Timer and blocks the caller until the work completes, is
    /// cancelled, or fails too often.
    /// </summary>
    public class cTimer : IDisposable
    {
        public string Name;

        private ManualResetEvent _mEventStopThread;

        private System.Timers.Timer _oTimer;
        
        /// <summary>
        /// Elapsed callbacks take this lock without waiting. A tick that fires while the previous
        /// one is still running is skipped, not queued.
        /// </summary>
        public ReaderWriterLockSlim TimerLock;

        
        public bool bIsStopped;

        public cTimer(string _Name)
        {
            Name = String.Empty;
            
            Name = _Name;

            TimerLock = new ReaderWriterLockSlim();

            _mEventStopThread = new ManualResetEvent(false);
        }

        public void Reset()
        {
            // Clears the stop state so the instance can be run again after Stop.
            bIsStopped = false;

            if (_mEventStopThread == null)
            {
                _mEventStopThread = new ManualResetEvent(false);
            }

            _mEventStopThread.Reset();
        }

        public void Dispose()
        {
            // Only drops references. The timer, lock and event are not disposed here. Calling Stop
            // or RunInInfinteTimer after this fails with a null reference.
            TimerLock = null;

            _oTimer = null;

            _mEventStopThread = null;
        }

        /// <summary>
        /// Sets the stop flag, disables the timer and releases the thread waiting in
        /// RunInInfinteTimer. Calling it more than once is harmless.
        /// </summary>
        public void Stop()
        {
            bIsStopped = true;

            if (_oTimer != null)
            {
                _oTimer.Enabled = false;

                _oTimer.Stop();
            }

            if (_mEventStopThread != null)
            {
                _mEventStopThread.Set();
            }
        }
        public void RunInInfinteTimer(double Interval, Func<bool> action)
        {
            RunInInfinteTimer(Interval, action, null, 0, 0, 0);
        }
        /// <summary>
        /// Executes the specified method in a timer
        /// action will be called every {Interval} milliseconds, it returns true once its work is complete
        /// which stops the timer
        /// The calling thread is held until the timer stops, either via Stop, a cancellation request
        /// or the break condition
        /// Parameters:
        /// 
        /// Interval:                           indicates when our function will be called
        /// action:                             the actual method that we want to execute
        /// 
        /// breakIfConditionFails:              optional method checked around each call, if it returns true the timer stops
        /// 
        /// ExtendedIntervalAfterFailedCalls:   Say you want to call method every 3 seconds but after a certain failures it should run
        ///                                     every 5 minutes
        ///                                     <See Description of nFailedCallsToExtendInterval/>
        /// 
        /// nFailedCallsToExtendInterval:       number of failed calls after which ExtendedIntervalAfterFailedCalls is used
        /// 
        /// </summary>
        /// <param name="Interval"></param>
        /// <param name="breakIfConditionFails"></param>
        /// <param name="action"></param>
        public void RunInInfinteTimer(double                             Interval,
                                      Func<bool>          action,
                                      Func<bool>          breakIfConditionFails,
                                      double ExtendedIntervalAfterFailedCalls,   
                                      int                nFailedCallsToExtendInterval,
                                      int StopTimerAfterFailedCalls)
        {
            try
            {
                // Number of failed calls so far
                int nFailedCallSequenceAccessor = 0;

                bIsStopped = false;

                Reset();

                // Checks whether the timer has to stop
                var doEvents = new Func<bool>(() =>
                {
                    if (cGlobalSettings.IsCancellationRequested(false)
                        || bIsStopped
                        || (breakIfConditionFails != null && breakIfConditionFails())
                        || (StopTimerAfterFailedCalls > 0 && nFailedCallSequenceAccessor >= StopTimerAfterFailedCalls))
                    {
                        cGlobalSettings.oLogger.WriteLogVerbose(@"Timer for {0} with interval {1} stopped after {2} failed calls",
                                                                new object[] { action.Method.Name, Interval.ToString(), nFailedCallSequenceAccessor });
                        Stop();
                        return true;
                    }
                    return false;
                });
                // Created with Enabled already true, so it can tick before the handler is
                // attached. Such a tick has no handler and does nothing.
                var t = new System.Timers.Timer() { Interval = Interval, Enabled = true };
                using (_oTimer = t)
                {

                    _oTimer.Elapsed += (sender, e) =>
                    {
                        // A zero timeout means overlapping ticks return at once instead of piling
                        // up threads.
                        if (!TimerLock.TryEnterWriteLock(0))
                        {
                            return;
                        }
                        try
                        {
                            cGlobalSettings.oLogger.WriteLogVerbose(@"Timer for {0} with interval {1} elapsed, failed calls {2}",
                                                                    new object[] { action.Method.Name, Interval.ToString(), nFailedCallSequenceAccessor });

                            if (doEvents())
                            {
                                return;
                            }

                            if (action())
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(@"Timer for {0} with interval {1} completed after {2} failed calls",
                                                                        new object[] { action.Method.Name, Interval.ToString(), nFailedCallSequenceAccessor });
                                Stop();
                                return;
                            }

                            // The count never resets, so it totals all failures, not only
                            // consecutive ones.
                            nFailedCallSequenceAccessor++;

                            if (doEvents())
                            {
                                return;
                            }

                            // Uses an exact match, so the interval is extended only once, when the
                            // count reaches the limit. A limit of 0 disables this.
                            if (nFailedCallsToExtendInterval > 0 && nFailedCallsToExtendInterval == nFailedCallSequenceAccessor)
                            {
                                cGlobalSettings.oLogger.WriteLogVerbose(@"Timer for {0} with interval {1} failed {2} times, limit {3}, extending interval to {4}",
                                                                        new object[] { action.Method.Name, Interval.ToString(), nFailedCallSequenceAccessor, nFailedCallsToExtendInterval, ExtendedIntervalAfterFailedCalls });
                                _oTimer.Interval = ExtendedIntervalAfterFailedCalls;
                            }
                        }
                        finally
                        {
                            // Always released, even when action throws, so later ticks can still
                            // enter.
                            ExtensionMethods.SafeExitWriteLock(TimerLock);
                        }
                    };

                    _oTimer.Start();

                    // Hold the thread until the timer stops via Stop
                    _mEventStopThread.WaitOne();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from timer setup or the wait is logged here and not rethrown.
                cGlobalSettings.oLogger.WriteLogException(@"Failed to run the Run in infinite timer.", ex);
            }
        }
    }

}
