using System;
using System.Diagnostics;

namespace PhotoOrganizer
{
    /// <summary>
    /// The elapsed time of a stopwatch as text, for the progress labels and the log.
    /// </summary>
    public static class TimeSpanExtensionMethods
    {
        /// <summary>
        /// "hh:mm:ss" (hours go past 24 rather than into days).
        /// </summary>
        public static string GetTimeSpanEx(this Stopwatch oStopwatch)
        {
            TimeSpan ts = oStopwatch.Elapsed;
            return string.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
        }

        /// <summary>
        /// "d.hh:mm:ss.fff".
        /// </summary>
        public static string GetTimeSpanWithDays(this Stopwatch oStopwatch)
        {
            return oStopwatch.Elapsed.ToString(@"d\.hh\:mm\:ss\.fff");
        }
    }
}
