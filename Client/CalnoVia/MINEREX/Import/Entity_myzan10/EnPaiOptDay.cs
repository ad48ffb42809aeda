/*
 * Holds one PaiOptDay row as a byte, a short and four ints, each behind a get/set property whose
 * OrmValue attribute names its column. The field layout is the same as EnPaiOptJie's, except that
 * the first column here is theDay instead of theJie, so code that handles both types has to read
 * the right first property.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "PaiOptDay")]
	public class EnPaiOptDay
	{
		/// <summary>
		/// A byte holds 0 to 255 and starts at 0.
		/// </summary>
		private byte _theDay;
		/// <summary>
		/// A short spans -32768 to 32767, so casting an int such as 40000 stores -25536 in
		/// unchecked code.
		/// </summary>
		private short _theNum;
		private int _optId;
		private int _banId;
		private int _keId;
		private int _teaId;

		[OrmValue(FieldName = "theDay", Title = "theDay")]
		public byte theDay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _theDay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_theDay = value;
			}
		}

		[OrmValue(FieldName = "theNum", Title = "theNum")]
		public short theNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _theNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_theNum = value;
			}
		}

		[OrmValue(FieldName = "OptId", Title = "OptId")]
		public int OptId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _optId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_optId = value;
			}
		}

		[OrmValue(FieldName = "BanId", Title = "BanId")]
		public int BanId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _banId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_banId = value;
			}
		}

		[OrmValue(FieldName = "KeId", Title = "KeId")]
		public int KeId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _keId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_keId = value;
			}
		}

		[OrmValue(FieldName = "TeaId", Title = "TeaId")]
		public int TeaId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _teaId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_teaId = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnPaiOptDay()
		{
			
		}
	}
}
