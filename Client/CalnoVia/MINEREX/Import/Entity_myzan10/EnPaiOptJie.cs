/*
 * Holds one PaiOptJie row as a byte, a short and four ints behind get/set properties whose
 * OrmValue attributes name the columns. Apart from theJie in place of theDay, it matches
 * EnPaiOptDay field for field, including the column names OptId, BanId, KeId and TeaId.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "PaiOptJie")]
	public class EnPaiOptJie
	{
		/// <summary>
		/// The byte range is 0 to 255, and (byte)256 stores 0 in unchecked code, so an out-of-range
		/// value wraps around.
		/// </summary>
		private byte _theJie;
		/// <summary>
		/// A short holds -32768 to 32767, a wider range than the byte beside it, and 32767 + 1 cast
		/// back to short gives -32768.
		/// </summary>
		private short _theNum;
		private int _optId;
		private int _banId;
		private int _keId;
		private int _teaId;

		[OrmValue(FieldName = "theJie", Title = "theJie")]
		public byte theJie
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _theJie;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_theJie = value;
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

		/// <summary>
		/// All six fields start at 0 until they are assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnPaiOptJie()
		{
			
		}
	}
}
