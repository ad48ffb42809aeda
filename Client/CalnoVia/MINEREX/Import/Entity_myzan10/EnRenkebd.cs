/*
 * Holds one renkebd row as six int properties, each a direct read and write of a private field
 * whose column is named by OrmValue. Some column names match those in EnKemujieshu and
 * EnPaiOptDay, such as banid, keid and jieshu, with BanId and KeId capitalised in EnPaiOptDay. The
 * class itself holds no reference to those types.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "renkebd")]
	public class EnRenkebd
	{
		/// <summary>
		/// These are plain ints with no range checks, so negative values and 0 are stored as given.
		/// </summary>
		private int _difid;
		private int _teaid;
		private int _banid;
		private int _keid;
		private int _jieshu;
		private int _heban;

		[OrmValue(FieldName = "difid", Title = "difid")]
		public int difid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _difid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_difid = value;
			}
		}

		[OrmValue(FieldName = "teaid", Title = "teaid")]
		public int teaid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _teaid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_teaid = value;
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

		[OrmValue(FieldName = "keid", Title = "keid")]
		public int keid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _keid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_keid = value;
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

		[OrmValue(FieldName = "heban", Title = "heban")]
		public int heban
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _heban;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_heban = value;
			}
		}

		/// <summary>
		/// Every field starts at 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnRenkebd()
		{
			
		}
	}
}
