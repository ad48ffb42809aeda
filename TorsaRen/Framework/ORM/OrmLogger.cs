/*
 * Writes ORM diagnostic text (SQL, bound parameters, execution errors and elapsed time) to an
 * optional ISimpleLog. Parameter names and type names come from the IDbDialect. Every method
 * writes nothing when the log is null. LogWriteStart is meant to be paired with LogWriteEnd: the
 * time it returns is passed back so the elapsed milliseconds can be printed.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Framework.Log;

namespace TorsaRen.Framework.ORM
{
    public class OrmLogger 
    {
        protected ISimpleLog Log { get; private set; }
        protected IDbDialect DbDialect { get; private set; }

        public OrmLogger(ISimpleLog log, IDbDialect dbDialect)
        {
            Log = log;
            DbDialect = dbDialect;
        }

        internal void WriteStr(string value)
        {
            if (this.Log != null)
                this.Log.WriteStr(value);
        }

        internal void LogWriteSql(string sql)
        {
            if (this.Log != null)
                this.Log.WriteStr("Sql:\r\n" + sql + "\r\n");
        }

        /// <summary>
        /// 日志记录操作的开始时间，并输出相关调试信息（如SQL、参数等）
        /// </summary>
        internal DateTime LogWriteStart(string sql, IList<KeyValue<string, object>> Params)
        {
            // Returning the current time even without a log lets callers pass the result to
            // LogWriteEnd without checking for a log.
            if (this.Log == null) return DateTime.Now;

            //参数类型
            string s1 = null;
            //参数值
            string s2 = null;
            if (Params != null && Params.Count > 0)
            {
                foreach (var k in Params)
                {
                    // A string passes its length so the dialect can size the type text, and a null
                    // value leaves the parentheses empty.
                    s1 += "\r\n    " + DbDialect.ParaPrefix + k.Key + "(" + (k.Value == null ? null : DbDialect.GetDBDataTypeString(k.Value.GetType(), k.Value is string ? (k.Value as string).Length : 0)) + ")\r\n";
                    string v = null;
                    if (k.Value != null)
                    {
                        // Types are matched exactly. Strings and non-default dates are quoted,
                        // booleans become TRUE or FALSE, and a default DateTime prints as null.
                        // For example, key Id with value 5 and prefix @ gives "@IdValue=5".
                        if (k.Value.GetType() == typeof(string))
                            v = "\'" + k.Value.ToString() + "\'";
                        else if (k.Value.GetType() == typeof(bool))
                            v = (bool)k.Value ? "TRUE" : "FALSE";
                        else if (k.Value.GetType() == typeof(DateTime))
                            if ((DateTime)k.Value == default(DateTime))
                                v = "null";
                            else
                                v = "\'" + k.Value.ToString() + "\'";
                        else
                            v += k.Value.ToString();
                    }
                    s2 += "\r\n    " + DbDialect.ParaPrefix + k.Key + "Value=" + (k.Value == null ? "null" : v) + "\r\n";
                }
            }
            // Output order is the parameter types block, then the SQL, then the parameter values
            // block, then a blank line.
            if (!string.IsNullOrEmpty(s1))
                this.Log.WriteStr(s1);
            this.Log.WriteStr(sql + "\r\n");
            if (!string.IsNullOrEmpty(s2))
                this.Log.WriteStr(s2);
            this.Log.WriteStr("\r\n");

            // The time is taken after writing, so the logging itself is left out of the duration
            // that LogWriteEnd reports.
            return DateTime.Now;
        }

        internal void LogWriteSqlExecuteError<T>(Exception e, string sql)
        {
            if (this.Log != null)
                this.Log.WriteStr("执行SQL发生异常：" + e.Message + "\r\n对象类型：" + typeof(T) + "\r\n" + (string.IsNullOrEmpty(sql) ? null : "SQL文本：" + sql));
        }

        /// <summary>
        /// 日志记录操作的结束时间，并输出相关调试信息（如操作的耗时）
        /// </summary>
        internal void LogWriteEnd(DateTime startTime, string timeRemark)
        {
            // "N0" rounds to whole milliseconds with group separators, so 1234.6 ms prints as
            // 1,235 in a comma culture. A non-empty remark is added in parentheses.
            if (this.Log != null)
                this.Log.WriteStr("执行耗时:" + (DateTime.Now - startTime).TotalMilliseconds.ToString("N0") + " 毫秒" + (string.IsNullOrEmpty(timeRemark) ? "\r\n" : "( 备注：" + timeRemark + " )\r\n"));
        }

    }
}
