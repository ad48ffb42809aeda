using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 备注条件的存储提供者
	/// </summary>
	public interface IWhereRemProvider
	{
		IList<WhereRemItem> ListWhereRemItems(string userId);

		IList<WhereRemItem> ListWhereRemItems(string userId, string key);

		KeyText<bool> Save(string userId, WhereRemItem value);

		void Delete(string userId, string key, string name);

		KeyText<bool> SetDefault(string userId, string key, string name);

		IWhereRem GetWhereRem(string userId);

		void ClearWhereRem(string userId);
	}
}
