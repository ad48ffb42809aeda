/*
 * Maps a publictimebd row to a byte and a string, and each property stores and returns its value
 * unchanged.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "publictimebd")]
	public class EnPublictimebd
	{
		/// <summary>
		/// The byte holds 0 to 255, and timestr stays null until it is assigned, since the
		/// constructor sets nothing.
		/// </summary>
		private byte _beforjie;
		private string _timestr;

		[OrmValue(FieldName = "beforjie", Title = "beforjie")]
		public byte beforjie
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _beforjie;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_beforjie = value;
			}
		}

		[OrmValue(FieldName = "timestr", Title = "timestr")]
		public string timestr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _timestr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_timestr = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnPublictimebd()
		{
			
		}
	}
}
