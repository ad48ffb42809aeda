using System;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 名称查询参数
    /// </summary>
    public class QueryEventArgs : EventArgs
    {
        /// <summary>
        /// 查询的名称
        /// </summary>
        public string Name { get; set; }
    }
}
