/*
 * Event data for a condition tree node: a code value and display text, plus a Cancel flag that
 * handlers may set. Each is a plain get/set field.
 */
using System;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 查询条件节点的Code事件参数
	/// </summary>
	public class WhereCodeEventArgsTree : EventArgs
	{
		#region  是否取消订阅
		private bool FCancel;
		/// <summary >
		/// 是否取消订阅
		/// </summary >
		public bool Cancel
		{
			get { return FCancel; }
			set { FCancel = value; }
		}
		#endregion

		#region  代码值
		private string FCode;
		/// <summary >
		/// 代码值
		/// </summary >
		public string Code
		{
			get { return FCode; }
			set { FCode = value; }
		}
		#endregion

		#region  节点显示的Text
		private string FText;
		/// <summary >
		/// 节点显示的Text
		/// </summary >
		public string Text
		{
			get { return FText; }
			set { FText = value; }
		}
		#endregion
	}
}
