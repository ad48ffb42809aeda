/*
 * Base for condition nodes that can both render a SQL WHERE fragment and test an in-memory value.
 * Subclasses supply Enabled, GetSqlWhere and QueryValue, and this class adds the Bind name,
 * shallow cloning, ToString helpers and IdentityInfo.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
	public abstract class WhereNodeBase : IWhereNode, ISqlWhereProvider
	{
		public abstract bool Enabled { get; }
		public abstract string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras);
		public abstract bool QueryValue(object value);

		#region IWhereNode Members

		/// <summary>
		/// 绑定的名字，请勿用NHibernate中字段与属性的绑定名字来代指。
		/// 请使用类属性名字。
		/// </summary>
		public string Bind
		{
			get;
			set;
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so reference-type members are shared with the
		/// original.
		/// </summary>
		public virtual IWhereNode Clone()
		{
			return MemberwiseClone() as IWhereNode;
		}

		#endregion

        protected const string NameInfoSplit = ": ";

        protected const string BugCodePrefix = "程序错误：";

        protected static class ErrorString
        {
            public const string DisableString = "无法解析的比较方法：";
        }

		#region ToString

		protected string GetToStringDefaultHead()
		{
			return GetType().Name + NameInfoSplit + Bind;
		}

		protected string GetToString_Disable()
		{
			return GetToStringDefaultHead() + ". (不可用)";
		}

		#endregion

		/// <summary>
		/// Resolves a bind name to a field name and a parameter name for one SQL fragment.
		/// </summary>
		protected class IdentityInfo
		{
			public bool IsDefaultEqsDBNull { get; set; }

			public string FieldName { get; set; }

			public string ParaName { get; set; }

			public string ParaIdentity { get; set; }

			public IdentityInfo(IDbDialect dbInfo, string bind, DlgBindToFieldInfo bindToFieldInfo, IList<KeyValue<string, object>> paras)
			{
				// Without a mapping delegate, the bind name is used directly as the field name and
				// IsDefaultEqsDBNull is false.
				var fieldInfo = bindToFieldInfo == null//请注意判断在这里
					? new TorsaRen.Framework.Criterion.FieldInfo { FieldFullName = bind, IsDefaultEqsDBNull = false }
					: bindToFieldInfo(bind);

				IsDefaultEqsDBNull = fieldInfo.IsDefaultEqsDBNull;
				FieldName = fieldInfo.FieldFullName;
				// The suffix is the current parameter count: for bind "Order.Date" and three
				// existing parameters this gives "Order_Date_3". Names stay distinct only if a
				// parameter is added before the next IdentityInfo is built.
				ParaName = FieldName.Replace(".", "_") + "_" + paras.Count;
				ParaIdentity = dbInfo.ParaPrefix + ParaName;
			}
		}
	}
}
