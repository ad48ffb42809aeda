/*
 * Holds one kemubd row as a plain data object: six private fields, each behind a get/set property
 * whose OrmValue attribute gives the matching column name. The accessors store and return values
 * with no checks or conversion, so whatever a caller or the ORM layer assigns is kept as is.
 * NoInlining keeps every accessor a separate method call rather than letting the JIT fold it into
 * callers.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "kemubd")]
	public class EnKemubd
	{
		private int _kemuid;
		private string _kemuname;
		private string _kemuname2;
		/// <summary>
		/// A byte holds only 0 to 255, and casting an int into it keeps the low eight bits, so
		/// (byte)260 stores 4 in unchecked code.
		/// </summary>
		private byte _maxjie;
		private byte _lianpai;
		private int _roomid;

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

		[OrmValue(FieldName = "kemuname", Title = "kemuname")]
		public string kemuname
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _kemuname;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_kemuname = value;
			}
		}

		[OrmValue(FieldName = "kemuname2", Title = "kemuname2")]
		public string kemuname2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _kemuname2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_kemuname2 = value;
			}
		}

		[OrmValue(FieldName = "maxjie", Title = "maxjie")]
		public byte maxjie
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _maxjie;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_maxjie = value;
			}
		}

		[OrmValue(FieldName = "lianpai", Title = "lianpai")]
		public byte lianpai
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _lianpai;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_lianpai = value;
			}
		}

		[OrmValue(FieldName = "roomid", Title = "roomid")]
		public int roomid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _roomid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_roomid = value;
			}
		}

		/// <summary>
		/// The constructor sets nothing, so the ints and bytes start at 0 and both strings start as
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnKemubd()
		{
			
		}
	}
}
