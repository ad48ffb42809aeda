/*
 * Condition node that tests a boolean property for true or false, in SQL or in memory.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
	[Serializable]
	public class WhereNodeBoolean : WhereNodeBase
	{
		public override bool Enabled
		{
			// Any Compare value of zero or below disables the node.
			get { return Compare > 0; }
		}

		public BooleanCompare Compare
		{
			get;
			set;
		}
		#region Construct

		public WhereNodeBoolean()
		{
		}

		public WhereNodeBoolean(string bind, bool value)
		{
			Bind = bind;
			Compare = value ? BooleanCompare.IsTrue : BooleanCompare.IsFalse;
		}

		#endregion

		public override string ToString()
		{
			if (Enabled)
				return GetToStringDefaultHead() + (Compare == BooleanCompare.IsTrue ? " = true" : " = false");
			else
				return GetToString_Disable();
		}

		public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName,
			IList<KeyValue<string, object>> paras)
		{
			if (string.IsNullOrEmpty(Bind) || !Enabled) return null;

			// Only FieldName is used here. No parameter is added to paras, because the value is
			// written into the SQL text.
			var identityInfo = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);

			var dbKind = dbInfo.Kind;
			if (dbKind == DbKind.MicrosoftSqlServer)
			{

				return Compare == BooleanCompare.IsTrue
								? identityInfo.FieldName + "=1"
								: identityInfo.FieldName + "=0";
			}
			else//OracleClient和可能的其它数据库
			{
				// Other dialects use the field itself as the predicate, or its negation.
				return Compare == BooleanCompare.IsTrue
								? identityInfo.FieldName
								: "NOT " + identityInfo.FieldName;
			}
		}

		public override bool QueryValue(object value)
		{
			// A disabled node accepts every value.
			if (!Enabled)
				return true;

			// Unboxing needs a non-null bool, so a null or non-bool value throws.
			var b = (bool)value;
			switch (Compare)
			{
				case BooleanCompare.IsTrue: return b;
				case BooleanCompare.IsFalse: return !b;
				// Reached only by enabled Compare values other than IsTrue and IsFalse.
				default: throw new Exception("外部编程时的参数错误值");
			}
		}
	}
}
