using System;
using System.Diagnostics.CodeAnalysis;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 排序节点
	/// </summary>
    [Serializable]
	public class OrderNode
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public OrderNode()
            : this("")
        {

        }

        /// <summary>
        /// 按照某个属性升序排序
        /// </summary>
        /// <param name="orderProperty"></param>
        public OrderNode(string orderProperty)
            : this(orderProperty, false)
        {
        }

        /// <summary>
        /// 按照某个属性升序、降序排序
        /// </summary>
        /// <param name="orderProperty"></param>
        /// <param name="isDesc"></param>
        public OrderNode(string orderProperty, bool isDesc)
        {
            // The parameterless constructor passes an empty string here, so OrderProperty is never
            // null unless set later.
            OrderProperty = orderProperty;
            // False means ascending, which is also what the single-argument constructor picks.
            IsDesc = isDesc;
        }

		#region  需要排序的属性
		private string FOrderProperty;
		/// <summary>
		/// 需要排序的属性
		/// </summary>
		public string OrderProperty
		{
			get { return FOrderProperty; }
			set { FOrderProperty = value; }
		}
		#endregion

		#region  是否降序
		private bool FIsDesc;
		/// <summary>
		/// 是否降序
		/// </summary>
		public bool IsDesc
		{
			get { return FIsDesc; }
			set { FIsDesc = value; }
		}
		#endregion
	}

}
