namespace TorsaRen.BizStruts.BizLog
{
    using System;
    using System.Runtime.CompilerServices;

    using TorsaRen.Framework.ORM;

    /// <summary>
    /// 业务日志
    /// </summary>
    [Serializable]
    [OrmEntity(FieldDefaultPrefix = "F")]
    public class EnBizLog
    {
        /// <summary>
        /// 自动Id
        /// </summary>
        [OrmPK]
        public long AutoId { get; set; }

        /// <summary>
        /// 记录者
        /// </summary>
        [OrmValue(Title = "记录者")]
        public string Recorder { get; set; }

        /// <summary>
        /// 客户Id
        /// </summary>
        [OrmValue(Title = "客户Id", Index = true)]
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户类型
        /// </summary>
        [OrmValue(Title = "客户类型")]
        public string CustomerKind { get; set; }
        /// <summary>
        /// 客户名
        /// </summary>
        [OrmValue(Title = "客户名", Size = 200)]
        public string CustomerName { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        [OrmValue(Title = "用户Id")]
        public string UserId { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        [OrmValue(Title = "用户类型")]
        public string UserKind { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        [OrmValue(Title = "用户名", Size = 200)]
        public string UserName { get; set; }
        /// <summary>
        /// 用户登录id
        /// </summary>
        [OrmValue(Title = "用户登录名")]
        public string UserLoginId { get; set; }

        /// <summary>
        /// 事件发生时间
        /// </summary>
        [OrmValue(Title = "事件发生时间", Index = true)]
        public DateTime BizEventTime { get; set; }
        /// <summary>
        /// 客户端
        /// </summary>
        [OrmValue(Title = "客户端", Size = 200)]
        public string ClientApp { get; set; }
        /// <summary>
        /// 客户端IP
        /// </summary>
        [OrmValue(Title = "客户端IP", Size = 50)]
        public string ClientIP { get; set; }
        /// <summary>
        /// 客户端HostName
        /// </summary>
        [OrmValue(Title = "客户端HostName", Size = 50)]
        public string ClientHostName { get; set; }
        /// <summary>
        /// 客户端OS
        /// </summary>
        [OrmValue(Title = "客户端OS", Size = 50)]
        public string ClientOS { get; set; }

        /// <summary>
        /// 是否是成功的事件
        /// </summary>
        [OrmValue(Title = "成功")]
        public bool IsSuccessfulEvent { get; set; }
        /// <summary>
        /// 事件Id
        /// </summary>
        [OrmValue(Title = "事件Id")]
        public int BizEventId { get; set; }
        /// <summary>
        /// 事件名称
        /// </summary>
        [OrmValue(Title = "事件名称")]
        public string BizEventName { get; set; }
        /// <summary>
        /// 事件内容
        /// </summary>
        [OrmValue(Title = "事件内容", ValueKind = OrmValueKind.Memo)]
        public string BizEventContent { get; set; }

        /// <summary>
        /// 相关数据类型
        /// </summary>
        [OrmValue(Title = "业务数据类型")]
        public string BizDataType { get; set; }
        /// <summary>
        /// 相关数据Id
        /// </summary>
        [OrmValue(Title = "业务数据Id")]
        public string BizDataId { get; set; }

        /// <summary>
        /// 复制一份
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnBizLog Clone()
        {
            // The copy is shallow, which is enough here because every field is a string or a value
            // type.
            return this.MemberwiseClone() as EnBizLog;
        }

        /// <summary>
        /// 构造函数
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public EnBizLog()
        {
        }
    }
}
