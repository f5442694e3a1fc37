/*
 * Blocks waiters until Signal has been called as many times as the constructor's total: each
 * Signal decrements the counter atomically, and the call that reaches exactly zero sets the
 * manual-reset event, releasing current and later waiters.
 */
using System;
using System.Threading;

namespace ThreadHelper
{

    public class Countdown : IDisposable
    {
        private readonly ManualResetEvent m_Done;
        private readonly int m_Total;
        private long m_Current;
        public Countdown(int total)
        {
            m_Total = total;
            this.m_Current = total;
            m_Done = new ManualResetEvent(false);
        }

        public void Signal()
        {
            if (Interlocked.Decrement(ref m_Current) == 0)
             {
                 m_Done.Set();
             }
        }

        public void Wait()
        {
            this.m_Done.WaitOne();
        }

        public void Wait(int millisecondsTimeout)
        {
            m_Done.WaitOne(millisecondsTimeout);
        }

        public void Dispose()
        {
            ((IDisposable)this.m_Done).Dispose();
        }
    }
}
