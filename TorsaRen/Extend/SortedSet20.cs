using System.Collections.Generic;

namespace TorsaRen.Extend
{
	/// <summary>
	/// 经过排序的Obj集合类,兼容C# 2.0
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class SortedSet20<T> : BaseSet20<T>
	{
		/// <summary>
		/// 经过排序的Obj集合类初始构造函数
		/// </summary>
		public SortedSet20() : base() { Values = new SortedList<T,bool>(); }
		/// <summary>
		/// 经过排序的Obj集合类初始构造函数
		/// </summary>
		/// <param name="values"></param>
		public SortedSet20(IEnumerable<T> values) : this()
		{
			// A null sequence leaves the set empty rather than throwing; each value goes through
			// Add, so duplicates are handled by the base set's rules.
			if (values == null) return;
			foreach (T value in values) this.Add(value);
		}
	}
}
