namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 编辑一个查询条件节点的控件
	/// </summary>
	public interface IWhereControl
	{
		IWhereNode Value { get; set; }
	}
}
