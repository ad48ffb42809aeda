using System;

namespace TorsaRen.Framework
{
	/// <summary>
	/// 事务管理器：Begin后Commit或Rollback，再End；Dispose时结束未结束的事务
	/// </summary>
	public interface ITransactionProvider : IDisposable
	{
		bool Begin();

		void Commit();

		void Rollback();

		void End();
	}
}
