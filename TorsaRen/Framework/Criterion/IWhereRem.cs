using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 一个用户的备注条件
	/// </summary>
	public interface IWhereRem
	{
		IList<WhereRemItem> ListWhereRemItems();

		IList<WhereRemItem> ListWhereRemItems(string key);

		KeyText<bool> Save(WhereRemItem value);

		void Delete(string key, string name);

		KeyText<bool> SetDefault(string key, string name);
	}
}
