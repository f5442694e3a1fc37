/*
 * Waits for internet access by handing the shared cGlobalSettings.InternetCheckTimer a 30000 ms
 * interval and a predicate that is true only when both the OS check and a cInternet HEAD request
 * to the host succeed.
 */
using QuareRel.Engine.Settings;
using System;
using System.Timers;

namespace QuareRel.Engine
{
    public  class cInternetConnection : IDisposable
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            Stop();
            cGlobalSettings.InternetCheckTimer = null;
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (cGlobalSettings.InternetCheckTimer != null)
            {
                cGlobalSettings.InternetCheckTimer.Stop();
            }
        }

        public void WaitUntilConnectedToInternet(string host)
        {
            cInternet connection = null;

            try
            {
                cGlobalSettings.oLogger.WriteLogVerbose("WaitUntilConnectedToInternet Start: {0}", host);

                connection = new cInternet();
                // Stop and Dispose act on this same global timer, so they also affect any other
                // code that uses it.
                cGlobalSettings.
                InternetCheckTimer.RunInInfinteTimer(30000,
                    () =>
                    (
                        cWin32APIs.IsInternetConnected() && connection.IsInternetConnectedUsingHttpWebRequest(host))

                        );
            }
            finally
            {
                connection = null;
                cGlobalSettings.oLogger.WriteLogVerbose("WaitUntilConnectedToInternet End: {0}", host);
            }
        }
    }
}
