using System;
using System.Diagnostics;

namespace PhotoOrganizer
{
    /// <summary>
    /// A stopwatch that also keeps the clock times it was started and stopped at, for the history rows
    /// (StartAt, EndAt); GetTimeSpanEx gives its running time for the labels.
    /// </summary>
    public class cStopWatch : Stopwatch
    {
        public DateTime StartAt { get; private set; }
        public DateTime EndAt { get; private set; }

        public new void Start()
        {
            StartAt = DateTime.Now;
            EndAt = StartAt;
            base.Start();
        }

        public new void Stop()
        {
            base.Stop();
            EndAt = DateTime.Now;
        }
    }
}
