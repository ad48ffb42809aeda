/*
 * Event argument types that carry one value of type T; the two-parameter form also carries a
 * Result of type R that anyone holding the arguments can set. Both are plain holders with no
 * checks.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class EventArgs<T> : System.EventArgs {

        /// <summary>
        /// Leaves Value at default(T), such as null for a reference type or 0 for int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventArgs() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventArgs(T t) {

            Value = t;

        }

        private T value;

        public T Value {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.value = value; }

        }

    }

    public class EventArgs<T, R> : System.EventArgs {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventArgs() {
        }

        /// <summary>
        /// No constructor sets Result; it stays default(R) until assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventArgs(T t) {

            Value = t;

        }

        private T value;

        public T Value {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.value = value; }

        }

        private R result;

        public R Result {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return result; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.result = value; }

        }

    }

}
