namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 查询条件节点
	/// </summary>
	public interface IWhereNode : ISqlWhereProvider
	{
		/// <summary>
		/// 绑定的属性名
		/// </summary>
		string Bind { get; }

		/// <summary>
		/// 是否可用
		/// </summary>
		bool Enabled { get; }

		IWhereNode Clone();

		/// <summary>
		/// 判断某个值是否满足本条件
		/// </summary>
		bool QueryValue(object value);
	}
}
