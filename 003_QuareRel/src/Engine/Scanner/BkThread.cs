using System;
using System.Collections.Generic;
using System.Threading;

namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// One named background thread that runs the calls queued to it, in order; WaitForCompleted
    /// blocks until every queued call has run and ends the thread.
    /// </summary>
    public class BkThread
    {
        private readonly Queue<Action> oQueue = new Queue<Action>();
        private readonly Thread oThread;
        private bool bCompleting;

        public BkThread(string sName)
        {
            oThread = new Thread(Run) { Name = sName, IsBackground = true };
            oThread.Start();
        }

        public void InvokeFn(Action oFn)
        {
            lock (oQueue)
            {
                oQueue.Enqueue(oFn);
                Monitor.Pulse(oQueue);
            }
        }

        public void WaitForCompleted()
        {
            lock (oQueue)
            {
                bCompleting = true;
                Monitor.Pulse(oQueue);
            }
            oThread.Join();
        }

        private void Run()
        {
            while (true)
            {
                Action oFn;
                lock (oQueue)
                {
                    while (oQueue.Count == 0 && !bCompleting)
                        Monitor.Wait(oQueue);
                    if (oQueue.Count == 0)
                        return;
                    oFn = oQueue.Dequeue();
                }
                try
                {
                    oFn();
                }
                catch (Exception)
                {
                    // a failed call must not stop the calls queued after it
                }
            }
        }
    }
}
