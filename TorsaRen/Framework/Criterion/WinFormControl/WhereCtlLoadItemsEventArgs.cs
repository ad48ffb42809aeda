using System;
using System.Collections.Generic;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.Framework.Criterion.WinFormControl
{
    /// <summary>
    /// WhereCtlLoadItems的事件参数
    /// </summary>
    /// <typeparam name="TVal">Key的数据类型</typeparam>
    public class WhereCtlLoadItemsEventArgs<TVal> : EventArgs
        where TVal : IComparable<TVal>
    {
        /// <summary>
        /// 值
        /// </summary>
        public IList<KeyText<TVal>> Value { get; set; }
    }
}
