/*
 * Maps a kemujieshu row onto three int properties, each a direct read and write of a private field
 * whose column is named in OrmValue.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "kemujieshu")]
	public class EnKemujieshu
	{
		private int _kemuid;
		private int _banid;
		private int _jieshu;

		[OrmValue(FieldName = "kemuid", Title = "kemuid")]
		public int kemuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _kemuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_kemuid = value;
			}
		}

		[OrmValue(FieldName = "banid", Title = "banid")]
		public int banid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _banid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_banid = value;
			}
		}

		[OrmValue(FieldName = "jieshu", Title = "jieshu")]
		public int jieshu
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _jieshu;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_jieshu = value;
			}
		}

		/// <summary>
		/// All three fields stay at 0, so an instance that has not been filled in reads as kemuid
		/// 0, banid 0 and jieshu 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnKemujieshu()
		{
			
		}
	}
}
