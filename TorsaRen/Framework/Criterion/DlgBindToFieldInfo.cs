namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 绑定名(属性名)到字段信息的转换
	/// </summary>
	public delegate FieldInfo DlgBindToFieldInfo(string bind);
}
