/*
 * Marks a field or class with the scene ids it applies to, at most once per target.
 */
namespace TorsaRen.Framework
{
	#region using

	using System;
	#endregion

	/// <summary>
	/// 节点引用场景
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public class ConstTreeSceneAttribute : Attribute
	{
		#region 成员&属性

		/// <summary>
		/// 场景集合
		/// </summary>
		public int[] SceneIds { get; set; }

		#endregion

		#region 方法

		public ConstTreeSceneAttribute Clone()
		{
			// The copy shares the same SceneIds array.
			return this.MemberwiseClone() as ConstTreeSceneAttribute;
		}

		#endregion
	}
}
