/*
 * Builds an in or not-in test of a Guid field against a list of values. The list comes either from
 * a constructor, which also sets Compare to At, or from CompareValueString, which parses
 * comma-separated text. GetSqlWhere adds one parameter per Guid, each named with a numeric suffix,
 * and joins their placeholders into field in (...) or not in (...), with a fixed answer for an
 * empty list. QueryValue tests list membership in memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// Condition node that matches a Guid column against a set of values, either inclusively (At)
    /// or exclusively (UnAt).
    /// </summary>
    [Serializable]
    public class WhereNodeGuidIn : WhereNodeBase
    {
        #region 获得或设置该节点的值包含关系

        private AtCompare _compare;

        /// <summary>
        /// 获得或设置该节点的可用范围比较关系
        /// </summary>
        public AtCompare Compare
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _compare; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _compare = value; }
        }

        #endregion

        #region 获得或设置该节点的在范围中比较的值

        /// <summary>
        /// 获得或设置该节点的可用项极限值
        /// </summary>
        public List<Guid> CompareValue { get; set; }

        /// <summary>
        /// 可用参数的字符串形式(使用,进行分割)
        /// </summary>
        public string CompareValueString
        {
            // Gives the list as comma-separated text, the form the setter accepts.
            get { return ExString.Join(",", CompareValue); }
            set
            {
                // Assigning replaces the whole list. Null or empty text leaves an empty, non-null
                // list, which still satisfies the non-null part of Enabled.
                this.CompareValue = new List<Guid>();
                if (!String.IsNullOrEmpty(value)) {
                    string[] strSpl = value.Split(new char[] { ',' });
                    foreach (string temp in strSpl) {
                        // Pieces are trimmed and blank ones skipped, so text holding two Guids
                        // plus stray commas or spaces yields two entries. A malformed piece makes
                        // the Guid constructor throw after the earlier pieces have already been
                        // added.
                        string tempV = temp.SafeTrim();
                        if (!String.IsNullOrEmpty(tempV)) {
                            this.CompareValue.Add(new Guid(tempV));
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 是否可用（该节点已经获得绑定字段及查询值）
        /// </summary>
        public override bool Enabled
        {
            // An empty list still counts as enabled; GetSqlWhere then returns its empty-list
            // result.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Compare > AtCompare.Disable && this.CompareValue != null; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeGuidIn()
        {
            //必须进行一次初始化，防止添加节点的时候发生异常
            this.CompareValue = new List<Guid>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeGuidIn(string bind, params Guid[] values)
        {
            this.Bind = bind;
            this.Compare = AtCompare.At;
            // The values are copied into a new list, so later changes to the caller's array or
            // sequence do not reach this node.
            this.CompareValue = new List<Guid>(values);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WhereNodeGuidIn(string bind, IEnumerable<Guid> values)
        {
            this.Bind = bind;
            this.Compare = AtCompare.At;
            this.CompareValue = new List<Guid>(values);
        }

        /// <summary>
        /// 转为字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (this.Enabled) {
                string valueStr = "";
                // Builds a quoted, comma-separated list for display only; the SQL path uses
                // parameters instead.
                foreach (Guid dTemp in CompareValue) { valueStr = (valueStr.IsEmpty() ? "" : valueStr + ",") + "'" + dTemp + "'"; }
                return this.GetToStringDefaultHead() + (Compare == AtCompare.At ? " in (" : " not in (") + valueStr + ")";
            }
            else {
                return this.GetToString_Disable();
            }
        }

        /// <summary>
        /// 获得Sql中的Where语句
        /// </summary>
        /// <param name="dbInfo">使用的数据库的数据库信息</param>
        /// <param name="bindToFieldName">绑定值到字段名的委托;如果为NULL,则直接使用绑定值作为字段名</param>
        /// <param name="paras">参数列表；添加其中的节点的Sql语句中的参数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (Bind.IsEmpty() || !Enabled) { return null; }
            else {
                IdentityInfo DbIdentityInfo = new IdentityInfo(dbInfo, this.Bind, bindToFieldName, paras);

                string valsIdentity = null;
                int paraI = 0;
                // Each Guid gets its own parameter. If ParaName is p and ParaIdentity is @p, three
                // values add p_0, p_1 and p_2 to paras and produce @p_0,@p_1,@p_2.
                foreach (Guid dTemp in CompareValue) {
                    string valIdentity = DbIdentityInfo.ParaIdentity + "_" + paraI;
                    string valName = DbIdentityInfo.ParaName + "_" + paraI;
                    paras.Add(new KeyValue<string, object>(valName, dTemp));
                    valsIdentity = valsIdentity.IsEmpty() ? valIdentity : valsIdentity + "," + valIdentity;
                    paraI++;
                }
                // An empty list stays null here: "in ()" would be invalid SQL, so At becomes the
                // always-false condition 1=0 and UnAt adds no condition, since nothing is excluded.
                if (valsIdentity == null) {
                    return this.Compare == AtCompare.At ? "1=0" : null;
                }
                else {
                    // Any enabled Compare other than At renders as not in.
                    return DbIdentityInfo.FieldName + (Compare == AtCompare.At ? " in (" : " not in (") + valsIdentity + ")";
                }
            }
        }

        /// <summary>
        /// 查询某个值
        /// </summary>
        /// <param name="value">这个值是这个节点使用Bind属性绑定的属性或者字段的值；因为泛型关系,再操作前必须将接收到的类型,转换为当前节点操作的类型(使用非动态加入,需要手动转换;使用动态调用,将自动转换)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool QueryValue(object value)
        {
            // A disabled node accepts every value, just as GetSqlWhere adds no condition for it.
            if (!this.Enabled) { return true; }
            else {
                // Value must be a boxed Guid; null or another type makes the cast throw.
                Guid valueGuid = (Guid)value;
                switch (this.Compare) {
                    // List.Contains scans linearly, so each call costs time proportional to the
                    // list length.
                    case AtCompare.At: return this.CompareValue.Contains(valueGuid);
                    case AtCompare.UnAt: return !this.CompareValue.Contains(valueGuid);
                    default: throw new Exception("没有处理的AtCompare枚举");
                }
            }
        }
    }
}
