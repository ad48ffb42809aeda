/*
 * Filter node whose condition is a raw SQL expression string, supplied by the caller together with
 * its own parameter list. GetSqlWhere copies those parameters into the shared paras list and
 * returns the expression text unchanged. The node is enabled only when the trimmed expression is
 * non-empty. There is no in-memory matching: QueryValue always throws.
 */
using System;
using System.Collections.Generic;

using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    ///  表达式式过滤节点
    /// </summary>
    public class WhereNodeExpression : WhereNodeBase
    {
        #region 属性
        private String _Expression;
        /// <summary>
        ///  表达式
        /// </summary>
        public String Expression
        {
            get { return this._Expression; }
            set
            {
                // Trimming stores a whitespace-only expression as empty, which leaves the node
                // disabled.
                this._Expression = value == null ? null : value.Trim();
            }
        }


        private IList<KeyValue<String, Object>> _ParaList;
        /// <summary>
        ///  表达式中的值列表
        /// </summary>
        public IList<KeyValue<String, Object>> ParaList
        {
            get { return this._ParaList; }
            private set { this._ParaList = value; }
        }
        #endregion


        public override Boolean Enabled
        {
            get { return !String.IsNullOrEmpty(this._Expression); }
        }

        public WhereNodeExpression()
        {
            // With no expression yet, the node starts disabled and with an empty parameter list.
            this.ParaList = new List<KeyValue<String, Object>>();
        }

        /// <param name="expression">表达式</param>
        /// <param name="paraList">表达式中的值列表</param>
        public WhereNodeExpression(String expression, params KeyValue<String, Object>[] paraList)
        {
            this.Expression = expression;
            // The params array is copied into a new list, so later edits to the array don't reach
            // the node. An explicit null array makes the List constructor throw
            // ArgumentNullException.
            this.ParaList = new List<KeyValue<String, Object>>(paraList);
        }

        /// <summary>
        /// 获取SqlWhere
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="bindToFieldName"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public override String GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<String, Object>> paras)
        {
            // Enabled is not checked here: parameters are appended and Expression is returned even
            // when it is null or empty.
            if (this.ParaList.Count > 0)
            {
                foreach (KeyValue<String, Object> item in this.ParaList)
                {
                    if (item == null) continue;

                    // Null entries are skipped, and the result of Clone is added rather than the
                    // stored entry.
                    paras.Add(item.Clone());
                }
            }

            return this.Expression;
        }

        /// <summary>
        ///  推导字符串表现形式
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            if (this.Enabled)
            {
                String paraValues = null;
                if (this.ParaList.Count > 0)
                {
                    foreach (KeyValue<String, Object> item in this.ParaList)
                    {
                        if (item == null) continue;
                        // Non-null parameters are joined with single spaces, so entries a and b
                        // give "a b".
                        paraValues = (paraValues == null ? item.ToString() : paraValues + " " + item.ToString());
                    }
                }

                return this.GetToStringDefaultHead() + " " + this.Expression 
                            + (String.IsNullOrEmpty(paraValues) ? "" : " 参数(" + paraValues);
            }

            return GetToString_Disable();
        }

        /// <summary>
        ///  该操作意义不大，请重写
        /// </summary>
        /// <param name="value">待查询的值</param>
        /// <returns></returns>
        public override Boolean QueryValue(Object value)
        {
            // This always throws, so this node can't be used for in-memory filtering.
            throw new NotImplementedException("实例 WhereNodeExpression 类不支持该操作");
        }
    }
}
