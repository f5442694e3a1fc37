/*
 * Checks for internet access in two stages: a system-level connectivity query through cWin32APIs,
 * then an HTTP HEAD request to the given host in which only a 200 OK reply counts.
 * WaitUntilConnectedToInternet blocks the calling thread on a ManualResetEvent while a 30-second
 * timer repeats both checks. Stop sets that event, either from the timer handler once connected or
 * cancelled, or from outside through Stop or Dispose. The event and timer fields are shared
 * between the waiting call and the handler, so one instance should run one wait at a time.
 */
using QuareRel.Engine.Settings;
using System;
using System.Net;
using System.Threading;
using System.Timers;

namespace QuareRel.Engine
{
    public class cInternet: IDisposable
    {
        private ManualResetEvent _internetEvent;
        private System.Timers.Timer _checkForInternetTimer;

        public static bool IsInternetConnected(string host)
        {
            try
            {
                // The OS query runs first so no request is sent when the machine reports no
                // connection.
                if (!cWin32APIs.IsInternetConnected())
                {
                    return false;
                }

                var connection = new cInternet();

                if (!connection.IsInternetConnectedUsingHttpWebRequest(host))
                {
                    return false;
                }

                return true;
            }
            finally
            {
            }
        }

        public bool IsInternetConnectedUsingHttpWebRequest(string host)
        {
            HttpWebRequest req = null;
            HttpWebResponse resp = null;

            try
            {
                // Cancellation is checked here and again just before sending, so a cancel
                // requested in between skips the blocking GetResponse call.
                if (cGlobalSettings.IsCancellationRequested())
                {
                    return false;
                }

                using ((req = WebRequest.Create(host) as HttpWebRequest) as IDisposable)
                {
                    try
                    {
                        req.Proxy = cGlobalSettings.oScanSettings.FetchProxySettings();
                        // HEAD fetches headers only, and KeepAlive false closes the connection
                        // after this one-off probe instead of keeping it pooled.
                        req.Method = "HEAD";
                        req.KeepAlive = false;

                            //if it is already cancelled no poiint in waiting!
                            if (cGlobalSettings.IsCancellationRequested())
                            {
                                return false;
                            }

                            // GetResponse throws WebException for error status codes and network
                            // failures, which the catch below turns into false; a success status
                            // other than 200, such as 204, falls through to return false.
                            using (resp = (HttpWebResponse)req.GetResponse())
                            {
                                 try
                                 {
                                     if (req.HaveResponse &&
                                         resp.StatusCode == HttpStatusCode.OK)
                                     {
                                         return true;
                                     }
                                 }
                                 finally
                                 {
                                     resp.Close();
                                 }
                             }
                         }
                    finally
                    {
                                     req.Abort();               
                    }
                }
 
                return false;
           }
            catch(WebException wex)
            {
                cGlobalSettings.oLogger.WriteLogException("WaitUntilConnectedToInternet", wex);
                return false;
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("WaitUntilConnectedToInternet", ex);
                return false;
            }
            finally
            {
                // Abort and Close are repeated in their own empty catches so nothing escapes from
                // them, including the NullReferenceException when req was never created because of
                // the early cancellation return.
                try
                {
                    req.Abort();
                    req = null;
                }
                catch (Exception)
                {

                }
                try
                {
                    if (resp != null)
                    {
                        resp.Close();
                    }

                    resp = null;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Stop releases any thread blocked in WaitUntilConnectedToInternet before the
            // references are dropped.
            Stop();
            _checkForInternetTimer = null;
            _internetEvent = null;
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (_checkForInternetTimer != null)
            {
                _checkForInternetTimer.Enabled = false;
                _checkForInternetTimer.Stop();
            }
            
            if (_internetEvent != null)
            {
                // Setting the manual-reset event wakes the WaitOne call in
                // WaitUntilConnectedToInternet, and the event stays signaled afterwards.
                _internetEvent.Set();
            }
        }

        public void WaitUntilConnectedToInternet(string host)
        {
            try
            {
                using (_internetEvent = new ManualResetEvent(false))
                {
                    // System.Timers.Timer raises its first Elapsed only after a full interval, so
                    // the first check happens about 30 seconds after the call, and the handler
                    // runs on a thread-pool thread.
                    using (_checkForInternetTimer = new System.Timers.Timer()
                    {
                        Interval = (double)(30 * 1000), // every 30 seconds send http head request to the host.
                        Enabled = true
                    })
                    {
                        _checkForInternetTimer.Elapsed += new ElapsedEventHandler((sender, e) =>
                        {
                            try
                            {
                                //only one check runs at a time
                                cGlobalSettings.LockCheckInternet.EnterWriteLock();

                                // The wait ends on cancellation as well as on a successful check,
                                // and both return the same way; the OS query short-circuits the
                                // HTTP probe while offline.
                                if ((cGlobalSettings.IsCancellationRequested() || (cWin32APIs.IsInternetConnected() &&
                                        IsInternetConnectedUsingHttpWebRequest(host))))
                                {
                                    Stop();
                                }
                            }
                            finally
                            {
                                cGlobalSettings.LockCheckInternet.SafeExitWriteLock();
                            }
                        });
                        _checkForInternetTimer.Start();
                        // Blocks until Stop sets the event; leaving the using blocks then disposes
                        // the timer and the event.
                        _internetEvent.WaitOne();
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobalSettings.oLogger.WriteLogException("WaitUntilConnectedToInternet", ex);
            }
            finally
            {
                // Cleared so that a later Stop call skips setting the already disposed event.
                _internetEvent = null;
            }
         }
    }
}
