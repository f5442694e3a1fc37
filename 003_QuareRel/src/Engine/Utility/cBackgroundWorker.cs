using System;
using System.Threading;
using Microsoft.Win32;

namespace QuareRel.Engine.Utility
{


    /// <summary>
    /// Runs one delegate on a new thread and raises TaskCompleted or BackgroundError from that
    /// thread, not the caller's, so UI handlers must marshal back themselves.
    /// </summary>
    public class cBackgroundWorker
    {
        public event EventHandler TaskCompleted;
        public event EventHandler BackgroundError;

        /// <summary>
        /// Manual-reset so that once set, every later Wait returns true at once. It is never reset,
        /// so the instance only signals a first run.
        /// </summary>
        private readonly ManualResetEvent taskFinished;
        private ThreadStart backgroundTask;
        private ParameterizedThreadStart backgroundParamedTask;
        private object[] parameters;
        private Thread backgroundThread;

        /// <summary>
        /// Only one of the two delegate fields is set, depending on the constructor used. The
        /// matching Start overload must be called, or the null delegate throws inside the thread
        /// and is reported through BackgroundError.
        /// </summary>
        public cBackgroundWorker(ThreadStart backgroundTask)
        {
            this.taskFinished = new ManualResetEvent(false);
            this.backgroundTask = backgroundTask;
        }

        public cBackgroundWorker(ParameterizedThreadStart backgroundTask)
        {
            this.taskFinished = new ManualResetEvent(false);
            this.backgroundParamedTask = backgroundTask;
        }

        public void Start()
        {
            // Each call makes a new thread. Calling Start twice runs the task twice and overwrites
            // the stored thread reference.
            this.backgroundThread = new Thread(this.RunTask)
                {
                    Name = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(1652502502 ^ 1652531170)
                };
            this.backgroundThread.Start();
        }

        public void Start(object[] oParams)
        {
            // The array is stored and passed as one object to the task, not spread into separate
            // arguments.
            this.parameters = oParams;
            this.backgroundThread = new Thread(this.RunTaskParam)
                {
                    Name = j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(unchecked(-339050399 - 2130907387) ^ 1825038178)
                };
            this.backgroundThread.Start();
        }

        /// <summary>
        /// TaskCompleted is raised inside the try, so an exception thrown by a completion handler
        /// is also reported through BackgroundError.
        /// </summary>
        private void RunTask()
        {
            try
            {
                this.backgroundTask();
                this.OnTaskCompleted();
            }
            catch (Exception ex)
            {
                this.OnBackgroundError(ex);
            }
            finally
            {
                // Set in finally so that Wait is released whether the task succeeded or failed.
                this.taskFinished.Set();
            }
        }

        private void RunTaskParam()
        {
            try
            {
                this.backgroundParamedTask(this.parameters);
                this.OnTaskCompleted();
            }
            catch (Exception ex)
            {
                this.OnBackgroundError(ex);
            }
            finally
            {
                this.taskFinished.Set();
            }
        }

        private void OnTaskCompleted()
        {
            // Copy-free null check: a handler removed on another thread between the check and the
            // call can still cause a NullReferenceException.
            if (this.TaskCompleted != null)
                this.TaskCompleted(this, EventArgs.Empty);
        }

        private void OnBackgroundError(Exception ex)
        {
            if (this.BackgroundError != null)
                this.BackgroundError(this, new BackgroundWorkerErrorEventArgs(ex));
        }

        /// <summary>
        /// Timeout is in milliseconds, and -1 waits forever. Returns false if the task has not
        /// finished in time.
        /// </summary>
        public bool Wait(int timeout)
        {
            return this.taskFinished.WaitOne(timeout);
        }
    }

    public class BackgroundWorkerErrorEventArgs : EventArgs
    {
        public Exception Error;

        public BackgroundWorkerErrorEventArgs(Exception error)
        {
            this.Error = error;
        }
    }

    /// <summary>
    /// Throttles a named operation to at most about once an hour by keeping the last call time, in
    /// local ticks, under the given registry name.
    /// </summary>
    public static class cFnCallPointTimeCheck
    {
        public static Boolean SetCurrentFnCallTimeStamp(string sFnCallIdentifierRegistry)
        {
            try
            {
                // Local time is used both here and in CanWeCallFn. A clock change in either
                // direction shifts the one-hour window.
                Settings.cGlobalSettings.SetCommonAppDataRegistryValue(sFnCallIdentifierRegistry, DateTime.Now.Ticks, RegistryValueKind.QWord);
                

                return true;
            }
            catch (Exception ex)
            {
                Settings.cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(1394198553 ^ 1394178099), ex);
                return false;
            }
        }

        public static Boolean CanWeCallFn(string sFnCallIdentifierRegistry)
        {
            try
            {
                // A missing value reads as -1, and a value cleared to 0 also counts as never
                // called. Both allow the call.
                Int64 lastCheckedTicks = Convert.ToInt64(Settings.cGlobalSettings.GetCommonAppDataRegistryValue(sFnCallIdentifierRegistry, -1));

                if (lastCheckedTicks <= 0)
                    return true;

                DateTime dtCheckedTime = new DateTime(lastCheckedTicks);

                TimeSpan t = DateTime.Now - dtCheckedTime;

                // Strictly more than one hour. For example, a call stamped 10:00 is allowed again
                // at 10:00:01 past 11:00, but not at exactly 11:00.
                return t.TotalHours > 1;
            }
            catch (Exception ex)
            {
                Settings.cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(~-1057013504 ^ 1056968351), ex);
            }

            // Reached only after an exception, so a failed registry read allows the call rather
            // than blocking it.
            return true;
        }

        public static Boolean ClearLastFnCallTime(string sFnCallIdentifierRegistry)
        {
            try
            {
                // Written as a DWord 0, unlike the QWord stamp. CanWeCallFn converts either kind
                // and treats 0 as "never called".
                Settings.cGlobalSettings.SetCommonAppDataRegistryValue(sFnCallIdentifierRegistry, 0, RegistryValueKind.DWord);
                return true;
            }
            catch (Exception ex)
            {
                Settings.cGlobalSettings.oLogger.WriteLogException(j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(-1068317589 ^ -1068338159), ex);
                return false;
            }
        }
    }
}
