namespace TorsaRen.BizStruts.BizLog
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using TorsaRen.Framework.Log;
    using TorsaRen.Framework.Criterion;

    /// <summary>
    /// 空实现。Empty。
    /// <para>所有 Query 类型的方法都会返回空集合。</para>
    /// </summary>
    public class BizLogAppenderImpl_Emp : IBizLogAppender
    {
        /// <summary>
        /// 构造函数 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BizLogAppenderImpl_Emp()
        {
        }

        /// <summary>
        /// [Empty]
        /// </summary>
        /// <param name="log"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(EnBizLog log)
        { 
        }
        /// <summary>
        /// [Empty] 
        /// <para>返回的是 new List&lt;EnBizLog&gt;()</para>
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<EnBizLog> QueryLog(WhereList where)
        {
            // A fresh list is returned on every call, so callers may add to or clear it without
            // affecting later queries; the filter is ignored and the result is never null.
            return new List<EnBizLog>();
        }
        /// <summary>
        /// [Empty]
        /// </summary>
        /// <param name="values"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteLog(IList<EnBizLog> values)
        { 
        }
    } 
}
