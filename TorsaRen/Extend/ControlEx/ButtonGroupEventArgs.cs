using System;

namespace TorsaRen.Extend.ControlEx
{
	/// <summary>
	/// 具体处理按钮组的事件参数类，用作按钮组事件参数。
	/// </summary>
	public class ButtonGroupEventArgs : EventArgs<string>
	{

	}
}
