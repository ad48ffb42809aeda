/*
 * A counter-backed gate. AddCount and Reset change the pending count under a lock. Signal lowers
 * the count and opens the ManualResetEvent when it reaches zero, and WaitOne blocks until the
 * event is open. Reset is the only call that closes the event again, so it must run before each
 * new countdown round.
 */
using System;
using System.Threading;

namespace CalnoVia.MINEREX.Model
{
    public class CountdownEvent
    {
        private int Count;
        ManualResetEvent CallEvent = new ManualResetEvent(false);
        private object locker = new object();
        public void AddCount()
        {
            lock (locker)
            {
                Count++;
            }
        }
        public void Signal()
        {
            lock (locker)
            {
                // Extra Signal calls push Count below zero, after which it never equals zero again
                // until Reset.
                Count--;
                if (Count == 0)
                {
                    CallEvent.Set();
                }
            }
        }
        public void Reset(int count)
        {
            lock (locker)
            {
                // Negative counts are rejected before any state changes.
                if (count < 0) { throw new Exception("count必须大于等于0"); }
                this.Count = count;
                CallEvent.Reset();
            }

        }
        public void WaitOne()
        {
            // With nothing pending, the event is opened and the call returns without blocking.
            if (Count == 0)
            {
                CallEvent.Set();
                return;
            }
            CallEvent.WaitOne();
        }
        public void WaitOne(int millisecondsTimeout)
        {
            if (Count == 0)
            {
                CallEvent.Set();
                return;
            }
            // The wait's result is discarded, so the caller cannot tell a timeout from a finished
            // countdown.
            CallEvent.WaitOne(millisecondsTimeout);
        }
    }
}
