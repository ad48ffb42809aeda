namespace TorsaRen.Extend
{
	/// <summary>
	/// 值类，通过至少两个值类型来对应一个左边的事件处理中是两个参数的事件处理，用作事件参数。
	/// </summary>
	/// <typeparam name="T0">第一个值的类型</typeparam>
	/// <typeparam name="T1">第二个值的类型</typeparam>
	public class Values<T0, T1>
	{
		/// <summary>
		/// 获取或设置第一个值的类型
		/// </summary>
		public T0 V0 { get; set; }
		/// <summary>
		/// 获取或设置第二个值类型类型
		/// </summary>
		public T1 V1 { get; set; }
	}

	/// <summary>
	/// 值类，通过至少两个值类型来对应一个左边的事件处理中是两个参数的事件处理，用作事件参数。
	/// </summary>
	/// <typeparam name="T0">第一个值的类型</typeparam>
	/// <typeparam name="T1">第二个值的类型</typeparam>
	/// <typeparam name="T2">第三个值的类型</typeparam>
	public class Values<T0, T1, T2>
	{
		/// <summary>
		/// 获取或设置第一个值的类型
		/// </summary>
		public T0 V0 { get; set; }
		/// <summary>
		/// 获取或设置第二个值类型类型
		/// </summary>
		public T1 V1 { get; set; }
		/// <summary>
		/// 获取或设置第三个值类型类型
		/// </summary>
		public T2 V2 { get; set; }
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="t0"></param>
		/// <param name="t1"></param>
		/// <param name="t2"></param>
		public Values(T0 t0, T1 t1, T2 t2) { V0 = t0; V1 = t1; V2 = t2; }
		/// <summary>
		/// 构造函数
		/// </summary>
		public Values() { }
	}

	/// <summary>
	/// 值类，通过至少两个值类型来对应一个左边的事件处理中是两个参数的事件处理，用作事件参数。
	/// </summary>
	/// <typeparam name="T0">第一个值的类型</typeparam>
	/// <typeparam name="T1">第二个值的类型</typeparam>
	/// <typeparam name="T2">第三个值的类型</typeparam>
	/// <typeparam name="T3">第四个值的类型</typeparam>
	public class Values<T0, T1, T2, T3>
	{
		/// <summary>
		/// 获取或设置第一个值的类型
		/// </summary>
		public T0 V0 { get; set; }
		/// <summary>
		/// 获取或设置第二个值类型类型
		/// </summary>
		public T1 V1 { get; set; }
		/// <summary>
		/// 获取或设置第三个值类型类型
		/// </summary>
		public T2 V2 { get; set; }
		/// <summary>
		/// 获取或设置第四个值类型类型
		/// </summary>
		public T3 V3 { get; set; }
	}
}
