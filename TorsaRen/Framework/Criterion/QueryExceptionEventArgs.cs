using System;

using TorsaRen.Extend;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// 查询异常时间参数
	/// </summary>
   public class QueryExceptionEventArgs : EventArgs<Exception>
	{
	}
}
