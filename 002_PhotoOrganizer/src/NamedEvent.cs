using System;
using System.Threading;

namespace PhotoOrganizer
{
    /// <summary>
    /// A named event that another process (the backup service) can open under the same name, to see that a backup
    /// or a restore runs. Where the system has no named events (Mono), it is an event of this process only.
    /// </summary>
    public class NamedEvent
    {
        private readonly EventWaitHandle m_oEvent;

        public NamedEvent(eEvents eEvent) : this(eEvent.ToString(), true)
        {
        }

        public NamedEvent(string sName, bool bManualReset)
        {
            EventResetMode eMode = bManualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset;
            try
            {
                m_oEvent = new EventWaitHandle(false, eMode, sName);
            }
            catch (Exception)
            {
                m_oEvent = new EventWaitHandle(false, eMode);
            }
        }

        public bool Set()
        {
            return m_oEvent.Set();
        }

        public bool Reset()
        {
            return m_oEvent.Reset();
        }

        /// <summary>
        /// Waits until the event is set.
        /// </summary>
        public bool WaitInfinite()
        {
            return m_oEvent.WaitOne(Timeout.Infinite);
        }
    }
}
