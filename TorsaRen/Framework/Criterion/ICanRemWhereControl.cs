namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 其条件可被备注(保存)的控件
	/// </summary>
	public interface ICanRemWhereControl
	{
		/// <summary>
		/// 获取需备注的条件(无条件时返回null)
		/// </summary>
		IWhereNode GetRemWhereNode();
	}
}
