/*
 * Pairs values of two types by keeping two queues in step: each Enqueue adds to both and each
 * Dequeue removes from both, so the nth T1 always comes out with the nth T2.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class DoubleQueue<T1, T2> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DoubleQueue() {

            T1Queue = new Queue<T1>();
            T2Queue = new Queue<T2>();

        }

        private Queue<T1> T1Queue;
        private Queue<T2> T2Queue;

        /// <summary>
        /// Only the T1 queue is counted; the two lengths stay equal because no member changes one
        /// queue without the other.
        /// </summary>
        public int Count {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return T1Queue.Count; }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Enqueue(T1 t1, T2 t2) {

            T1Queue.Enqueue(t1);
            T2Queue.Enqueue(t2);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dequeue(out T1 t1, out T2 t2) {

            // On an empty queue this first Dequeue throws InvalidOperationException before either
            // queue changes.
            t1 = T1Queue.Dequeue();
            t2 = T2Queue.Dequeue();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {

            T1Queue.Clear();
            T2Queue.Clear();

        }

    }

}
