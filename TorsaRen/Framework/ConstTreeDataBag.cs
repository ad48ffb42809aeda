namespace TorsaRen.Framework
{
	#region using

	using System;
	using System.Collections.Generic;

	using TorsaRen.Framework;

	#endregion

	/// <summary>
	/// 常量集的数据包
	/// </summary>
	internal class ConstTreeDataBag
	{
		#region 成员&属性


		/// <summary>
		/// 常量集原始类型
		/// </summary>
		public Type ConstTreeType { get; set; }

		/// <summary>
		/// 常量集的树
		/// </summary>
		public ConstTreeNode Root { get; set; }

		/// <summary>
		/// 以叶子[常量MemberInfo.MetadataToken作为Key ]为主 的常量集顶点Dictionary
		/// </summary>
		public IDictionary<int, ConstTreeNode> DescriptionDict_Leaf { get; set; }

		/// <summary>
		/// 以节点[常量集类型]为主 的常量集顶点Dictionary
		/// </summary>
		public IDictionary<Type, ConstTreeNode> DescriptionDict_Branch { get; set; }

		#endregion
	}
}
