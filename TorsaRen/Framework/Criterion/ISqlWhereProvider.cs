using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 提供Sql查询条件
	/// </summary>
	public interface ISqlWhereProvider
	{
		/// <summary>
		/// 获取Sql查询条件(无条件时返回null)；参数加入paras
		/// </summary>
		string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras);
	}
}
