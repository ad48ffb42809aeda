using System;


namespace TorsaRen.Trick
{
    /// <summary>
    /// 延迟调用
    /// </summary>
    public delegate T FunGetter<T>();
    /// <summary>
    /// Deferred lookup that takes a key and returns its value.
    /// </summary>
    public delegate Value FunGetter<Key, Value>(Key k);
    /// <summary>
    /// 通过此委托对数据进行比较，若相等返回真
    /// </summary>
    public delegate Boolean FunEquals<T>(T a, T b);
}
