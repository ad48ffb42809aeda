/*
 * Lets one thread wait until a set number of workers have each called SetOne, by polling a shared
 * counter until it reaches the total given to the constructor.
 */
using System;
using System.Threading;

namespace Action
{
    public class ThreadHelper
    {
        private int totalThreadCount;

        private int currThreadCount;

        public ThreadHelper(int totalThreadCount)
        {
            Interlocked.Exchange(ref this.totalThreadCount, totalThreadCount);
            Interlocked.Exchange(ref this.currThreadCount, 0);
        }

        public void WaitAll(int overMiniseconds = 0)
        {
            int tick = 0;

            // When the count equals the total, the compare-exchange also resets it to zero, so the
            // helper can be reused.
            while (Interlocked.CompareExchange(ref this.currThreadCount, 0, this.totalThreadCount) != this.totalThreadCount)
            {

                // The limit counts sleep rounds of at least a millisecond each, so the real wait
                // can run longer; zero or less waits without limit.
                if (overMiniseconds > 0 && tick >= overMiniseconds)
                {

                    break;
                }

                tick++;

                Thread.Sleep(1);
            }
        }

        public void SetOne()
        {
            Interlocked.Increment(ref this.currThreadCount);
        }
    }
}
