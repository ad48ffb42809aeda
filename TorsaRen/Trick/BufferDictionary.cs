/*
 * Caches values produced by a supplied getter, keyed by Key, and treats each entry as stale once
 * Life seconds have passed since it was stored. The indexer is the loading path: a missing or
 * stale key calls the getter and stores the result with the current time, otherwise the cached
 * value is returned. TryGet only reads the cache and never calls the getter, while Update stores a
 * caller-supplied value and restarts its life. Entries are never removed, so stale ones stay in
 * the dictionary until they are replaced.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Trick
{
    /// <summary>
    /// 缓冲字典表(主要用于转换)
    /// </summary>
    /// <typeparam name="Key"></typeparam>
    /// <typeparam name="Value"></typeparam>
    public class BufferDictionary<Key, Value>
    {
        /// <summary>
        /// 获取数据的方法
        /// </summary>
        private FunGetter<Key, Value> Getter { get; set; }
        /// <summary>
        /// 生存时间单位sec
        /// </summary>
        public int Life { get; private set; }
        /// <summary>
        /// ValueSet is a struct, so reading it out of the dictionary gives a copy; that is why
        /// every refresh assigns a whole new ValueSet to the key instead of changing fields in
        /// place.
        /// </summary>
        struct ValueSet
        {
           /// <summary>
           /// lastGet is the time the value was stored, not the time of the last read, so returning
           /// a fresh value does not extend the entry's life.
           /// </summary>
           public DateTime lastGet;
           public Value value;
        }
        /// <summary>
        /// 值列表(key值列表)
        /// </summary>
        IDictionary<Key, ValueSet> _ValueList;
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Value this[Key key]
        {
            get
            {
                DateTime now = DateTime.Now;
                if (!_ValueList.ContainsKey(key))
                {
                    Value newValue = Getter(key);
                    // The key is checked again after the getter returns so that, if it was added
                    // during that call, the entry is overwritten instead of Add throwing on a
                    // duplicate key.
                    if (_ValueList.ContainsKey(key))
                        _ValueList[key] = new ValueSet { value = newValue, lastGet = DateTime.Now };
                    else
                        _ValueList.Add(key, new ValueSet { value = newValue, lastGet = DateTime.Now });
                    return newValue;
                }
                else
                {
                    ValueSet values = _ValueList[key];
                    var offset = (now - values.lastGet).TotalSeconds;
                    // Example with Life = 60: a value stored at t=0 is still returned at t=59, but
                    // at t=60 the offset 60 is not below Life and the getter runs again; a Life of
                    // 0 or less makes every read reload.
                    if (offset >= Life)
                    {
                        Value newValue = Getter(key);
                        _ValueList[key] = new ValueSet { value = newValue, lastGet = DateTime.Now };
                        return newValue;
                    }
                    else
                    {
                        return values.value;
                    }
                }
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="getter"></param>
        /// <param name="life"></param>
        public BufferDictionary(FunGetter<Key, Value> getter, int life)
        {
            _ValueList = new Dictionary<Key, ValueSet>();
            Getter = getter;
            Life = life;
        }
        /// <summary>
        /// 尝试获取
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGet(Key key, out Value value)
        {
            ValueSet values;
            if (_ValueList.TryGetValue(key, out values))
            {
                DateTime now = DateTime.Now;
                var offset = (now - values.lastGet).TotalSeconds;
                // Same ">= Life" rule as the indexer, so an expired entry reports false here even
                // though it is still stored.
                if (offset >= Life)
                {
                    value = default(Value);
                    return false;
                }
                else
                {
                    value = values.value;
                    return true;
                }
            }
            else
            {
                value = default(Value);
                return false;
            }
        }
        /// <summary>
        /// 更新值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Update(Key key, Value value)
        {
            if (_ValueList.ContainsKey(key))
            {
                _ValueList[key] = new ValueSet { value = value, lastGet = DateTime.Now };
                return;
            }
            _ValueList.Add(key, new ValueSet { value = value, lastGet = DateTime.Now });
        }
    }
}
