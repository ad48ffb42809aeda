/*
 * Keeps only an in-transaction flag, so Begin, Commit, Rollback and End enforce call order without
 * touching any database; Dispose ends a transaction left open.
 */
using System;

namespace TorsaRen.Framework
{
	/// <summary>
	/// 不支持事务机制的事务管理器
	/// </summary>
	public class TransactionProvider_Empty : ITransactionProvider, IDisposable
	{
		private bool InTransaction { get; set; }

		public bool Begin()
		{
			if (InTransaction)
				throw new Exception("已经开启事务");
			InTransaction = true;
			return true;
		}

		public void Commit()
		{
			// Commit and Rollback only check state; the flag stays set until End clears it.
			if (!InTransaction)
				throw new Exception("尚未开启事务");
		}

		public void Rollback()
		{
			if (!InTransaction)
				throw new Exception("尚未开启事务");
		}

		public void End()
		{
			if (!InTransaction)
				throw new Exception("尚未开启事务");
			InTransaction = false;
		}

		#region IDisposable 成员
		public void Dispose()
		{
			if (InTransaction)
				End();
		}
		#endregion
	}
}
