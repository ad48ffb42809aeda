/*
 * Decides, per event id and outcome, whether a business event gets logged. If it does, an EnBizLog
 * is built from the user, the event and the business data, and is handed to an IBizLogAppender
 * that does the storing. The type parameter T is used only to look up event names in its constant
 * tree. SetConfig can install two separate whitelists, one for successful events and one for
 * failed ones. Until a list is set for an outcome, every event with that outcome is logged.
 * Querying by business data rebuilds the type name and id the same way writing does, so the filter
 * matches the stored values.
 */
namespace TorsaRen.BizStruts.BizLog
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Reflection;

    using TorsaRen.Framework;
    using TorsaRen.Framework.Criterion;
    using TorsaRen.Extend;
    using TorsaRen.Framework.Log;

    /// <summary>
    /// IBizLogMng 接口的 通用实现。
    /// <para>Generic implementation of interface IBizLogMng.</para>
    /// </summary>
    public class BizLogMngImpl<T> : IBizLogMng
        where T : class
    { 
        /// <summary>
        /// 成功事件配置日志
        /// </summary>
        HashSet20<int> BizLogConfig_Successful = null;
        /// <summary>
        /// 失败事件配置日志
        /// </summary>
        HashSet20<int> BizLogConfig_Failure = null;

        /// <summary>
        /// BizLog 的 Appender
        /// </summary>
        public IBizLogAppender Appender { get; private set; }

        /// <summary>
        /// 记录者
        /// </summary>
        public string Recorder { get; private set; }
        /// <summary>
        /// 业务数据Id属性
        /// </summary>
        public string IdPropertyName { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="appender"></param>
        /// <param name="recorder"></param>
        /// <param name="idPropertyName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BizLogMngImpl(IBizLogAppender appender, string recorder, string idPropertyName)
        {
            this.Appender = appender;
            this.Recorder = recorder;
            this.IdPropertyName = idPropertyName;
        }

        /// <summary>
        /// Each call replaces the whole whitelist for one outcome. After it, only the listed ids
        /// are logged for that outcome. An empty list means no event with that outcome is logged
        /// any more.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfig(bool isSuccessfulEvent, IList<int> values)
        {
            if (isSuccessfulEvent)
            {
                this.BizLogConfig_Successful = new HashSet20<int>(values);
            }
            else
            {
                this.BizLogConfig_Failure = new HashSet20<int>(values);
            }
        }

        /// <summary>
        /// 事件 Id 是否开启日志
        /// </summary>
        /// <param name="isSuccessfulEvent"></param>
        /// <param name="eventId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EventIdEnabled(bool isSuccessfulEvent, int eventId)
        {
            // A null set means no configuration, so the event is enabled. Example: with the
            // failure set {5} and no success set, failure 5 gives true, failure 7 gives false, and
            // success 7 gives true.
            if (!isSuccessfulEvent)
            {
                if (this.BizLogConfig_Failure != null)
                    return this.BizLogConfig_Failure.Contains(eventId);
                else
                    return true;
            }
            else
            {
                if (this.BizLogConfig_Successful != null)
                    return this.BizLogConfig_Successful.Contains(eventId);
                else
                    return true;
            }
        }
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="user"></param>
        /// <param name="eventId"></param>
        /// <param name="data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(IUser4Log user, int eventId, object data, bool isSuccessfulEvent, string eventContent)
        {
            // The filter runs before the log is built, so disabled events skip the reflection and
            // the event-name lookup entirely.
            if (EventIdEnabled(isSuccessfulEvent, eventId))
            {
                var log = CreateLog(user, eventId, data, isSuccessfulEvent, eventContent);
                this.Appender.WriteLog(log); 
            }
        }
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="user"></param>
        /// <param name="eventId"></param>
        /// <param name="data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(IUser4Log user, int eventId, object data)
        {
            // The short overload treats the event as successful with no content, so it goes
            // through the success whitelist.
            this.WriteLog(user, eventId, data, true, null);
        }
        /// <summary>
        /// 根据参数创建
        /// </summary> 
        /// <param name="user"></param>
        /// <param name="eventId"></param> 
        /// <param name="data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EnBizLog CreateLog(IUser4Log user, int eventId, object data, bool isSuccessfulEvent, string eventContent)
        { 
            // When user is null, all customer, user and client fields stay null. Only the
            // recorder, time, event and data fields get filled.
            EnBizLog onLine = new EnBizLog();
            // 填充 user data
            if (user != null)
            {
                onLine.CustomerId = user.CustomerId;
                onLine.CustomerKind = user.CustomerKind;
                onLine.CustomerName = user.CustomerName;

                onLine.UserId = user.UserId;
                onLine.UserKind = user.UserKind;
                onLine.UserName = user.UserName;
                onLine.UserLoginId = user.UserLoginId;

                // The four client fields are filled only when the user also implements
                // IUser4LogByNet. Otherwise they stay null.
                if (user is IUser4LogByNet)
                {
                    var user2 = user as IUser4LogByNet;
                    onLine.ClientApp = user2.ClientApp;
                    onLine.ClientIP = user2.ClientIP;
                    onLine.ClientHostName = user2.ClientHostName;
                    onLine.ClientOS = user2.ClientOS;
                }
            }
            // 填充记录者,事件时间,事件Id
            onLine.Recorder = this.Recorder;
            // The time is local time from DateTime.Now, not UTC.
            onLine.BizEventTime = System.DateTime.Now;
            onLine.BizEventId = eventId;
            onLine.IsSuccessfulEvent = isSuccessfulEvent; 
            // 填充事件名称
            var tmpNode = ConstTreeBuilder.GetTreeNode(typeof(T), eventId);
            if (tmpNode != null)
                onLine.BizEventName = tmpNode.Text;
            onLine.BizEventContent = eventContent; 
            // 填充业务数据信息
            if (data != null)
            {
                // Only the short type name is kept, without its namespace. Two classes with the
                // same name in different namespaces therefore share one BizDataType value.
                onLine.BizDataType = data.GetType().Name;
                onLine.BizDataId = GetBizDataId(data);
            }
            return onLine;
        }
        /// <summary>
        /// 查询业务日志
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<EnBizLog> QueryBizLog(WhereList where)
        {
            // The result comes unchanged from the appender, so ordering and empty results depend
            // on which appender was supplied.
            var list = this.Appender.QueryLog(where);
            return list;
        }
        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="values"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteLog(IList<EnBizLog> values)
        {
            this.Appender.DeleteLog(values);
        }
        /// <summary>
        /// 根据业务数据对象查询业务日志
        /// </summary>
        /// <param name="bizData"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<EnBizLog> QueryBizLog_BizData(object bizData)
        {
            // CreateLog is called here only to derive BizDataType and BizDataId exactly as
            // WriteLog does. The user, event id, outcome and content arguments are placeholders
            // whose values go unused.
            var log = CreateLog(null,0,bizData,false,null);
             
            var where = new WhereList();
            where.Add(new WhereNodeString("BizDataType", log.BizDataType));
            where.Add(new WhereNodeString("BizDataId", log.BizDataId));

            // The two conditions are on property names BizDataType and BizDataId. All other log
            // fields are left out of the filter.
            var list = this.Appender.QueryLog(where);

            return list;
        }
        /// <summary>
        /// 业务数据对象获取Id属性值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string GetBizDataId(object data)
        {
            if (data == null) return null;

            // The property is found by its name at run time, on the object's actual type. If the
            // object has no such property, null is returned.
            var pro = data.GetType().GetProperty(this.IdPropertyName);
            if (pro == null) return null;

            // The value is turned into text. For example, an int property holding 42 gives "42",
            // and a null value gives null.
            var value = pro.GetValue(data, null);
            return value == null ? null : value.ToString();
        }
        /// <summary>
        /// 手动
        /// </summary>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLog(EnBizLog value)
        {
            // The log goes straight to the appender. It skips the whitelist check and CreateLog,
            // so the caller must fill every field, including time and recorder.
            this.Appender.WriteLog(value);
        }
    }
}
