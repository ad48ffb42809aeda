/*
 * Carries one PaiOpt row as two byte properties that read and write private fields directly, with
 * column names given by OrmValue.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "PaiOpt")]
	public class EnPaiOpt
	{
		/// <summary>
		/// Both fields are bytes, so each holds 0 to 255 and starts at 0 in a new instance.
		/// </summary>
		private byte _paiItm;
		private byte _itmVar;

		[OrmValue(FieldName = "PaiItm", Title = "PaiItm")]
		public byte PaiItm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _paiItm;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_paiItm = value;
			}
		}

		[OrmValue(FieldName = "ItmVar", Title = "ItmVar")]
		public byte ItmVar
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _itmVar;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_itmVar = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnPaiOpt()
		{
			
		}
	}
}
