using System;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 教师查询事件参数：名称（或拼音）及要匹配的主科目
    /// </summary>
    public class QueryEventArgs2 : EventArgs
    {
        private EnVCSubject _MatchSubject;

        /// <summary>
        /// 名称或拼音
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 设置要匹配的主科目，null 表示不限科目
        /// </summary>
        public void SetMatchSubject(EnVCSubject subject)
        {
            _MatchSubject = subject;
        }

        /// <summary>
        /// 要匹配的主科目
        /// </summary>
        public EnVCSubject GetSubject()
        {
            return _MatchSubject;
        }
    }
}
