/*
 * Turns a list of OrderNode items into an SQL ORDER BY clause, resolving each property name to a
 * column through the caller's binding delegate.
 */
using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 排序构造器，服务于OrmEntity的TRemCriterion。
	/// </summary>
	public static class OrderBuild
	{
		#region  吧Order转换为sql语句的<oder by>部
		/// <summary>
		/// 吧Order转换为sql语句的<oder by>部
		/// </summary>
        /// <param name="bindToFieldInfo">转换属性到字段信息的委托</param>
		/// <param name="order">排序对象</param>
		/// <returns>吧Order转换为sql语句的orderby部。(无排序时返回null)</returns>
		public static string GetSqlOrder(DlgBindToFieldInfo bindToFieldInfo, IList<OrderNode> order)
		{
			if (order == null || order.Count == 0)
				return null;

			string result = null;
			foreach (OrderNode orderNode in order)
			{
				string sortField = bindToFieldInfo(orderNode.OrderProperty).FieldFullName;
				// A comma is added only when something precedes it. For example, (Name, asc) and
				// (Age, desc) bound to S.FName and S.FAge give "S.FName,S.FAge DESC".
				result = (string.IsNullOrEmpty(result) ? null : result + ",") + sortField + (orderNode.IsDesc ? " DESC" : "");
			}
            return " ORDER BY " + result;
		}
		#endregion
	}
}
