/*
 * Caches the value produced by Getter and calls it again only after at least Life seconds have
 * passed since the last fetch, measured with local DateTime.Now.
 */
using System;

namespace TorsaRen.Trick
{
    public class Buffer<T>
    {
        private FunGetter<T> Getter { get; set; }
        private DateTime lastGet;
        public int Life { get; private set; }
        private T _Value;
        public T Value
        {
            get
            {
                DateTime now = DateTime.Now;
                double timeSpan = (now - lastGet).TotalSeconds;
                if (timeSpan >= Life)
                {
                    //获取新值.
                    _Value = Getter.Invoke();
                    lastGet = now;
                }
                return _Value;
            }
        }

        public Buffer(FunGetter<T> getter, int life)
        {
            Getter = getter;
            Life = life;
            // MinValue makes the first read of Value always fetch.
            lastGet = DateTime.MinValue;
        }
    }
}
