/*
 * Holds the PrintSetting row as twelve properties, with strings for names, paper and text and
 * numbers for sizes, each reading and writing its own private field. Each OrmValue attribute pairs
 * a column name with a Title. For the font properties, the property name and Title both lack the
 * leading F of the column name: the column is FontName1 while the property is ontName1. A search
 * for FontName1 therefore finds only the attribute string and not the property.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
	[OrmEntity(TableName = "PrintSetting")]
	public class EnPrintSetting
	{
		/// <summary>
		/// The backing field keeps the F spelling, unlike the property that exposes it.
		/// </summary>
		private string _fontName1;
		/// <summary>
		/// Unlike the other three size fields, this one is a short. It holds -32768 to 32767, and
		/// an int above that range has to be cast, so (short)33000 stores -32536 in unchecked code.
		/// </summary>
		private short _fontSize1;
		private string _fontName2;
		private int _fontSize2;
		private string _paper;
		private string _timeHead;
		private string _bottomText;
		private string _fontNameAll1;
		private int _fontSizeAll1;
		private string _fontNameAll2;
		private int _fontSizeAll2;
		private string _paperAll;

		/// <summary>
		/// Here FieldName and Title differ: the column is FontName1 while the Title and property
		/// are ontName1. Renaming the property alone leaves the column string in the attribute
		/// unchanged.
		/// </summary>
		[OrmValue(FieldName = "FontName1", Title = "ontName1")]
		public string ontName1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontName1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontName1 = value;
			}
		}

		[OrmValue(FieldName = "FontSize1", Title = "ontSize1")]
		public short ontSize1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontSize1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontSize1 = value;
			}
		}

		[OrmValue(FieldName = "FontName2", Title = "ontName2")]
		public string ontName2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontName2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontName2 = value;
			}
		}

		[OrmValue(FieldName = "FontSize2", Title = "ontSize2")]
		public int ontSize2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontSize2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontSize2 = value;
			}
		}

		[OrmValue(FieldName = "Paper", Title = "Paper")]
		public string Paper
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _paper;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_paper = value;
			}
		}

		[OrmValue(FieldName = "TimeHead", Title = "TimeHead")]
		public string TimeHead
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _timeHead;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_timeHead = value;
			}
		}

		[OrmValue(FieldName = "BottomText", Title = "BottomText")]
		public string BottomText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _bottomText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_bottomText = value;
			}
		}

		/// <summary>
		/// The All-suffixed group repeats the name and size pairs of the first group, but here both
		/// sizes are int.
		/// </summary>
		[OrmValue(FieldName = "FontNameAll1", Title = "ontNameAll1")]
		public string ontNameAll1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontNameAll1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontNameAll1 = value;
			}
		}

		[OrmValue(FieldName = "FontSizeAll1", Title = "ontSizeAll1")]
		public int ontSizeAll1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontSizeAll1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontSizeAll1 = value;
			}
		}

		[OrmValue(FieldName = "FontNameAll2", Title = "ontNameAll2")]
		public string ontNameAll2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontNameAll2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontNameAll2 = value;
			}
		}

		[OrmValue(FieldName = "FontSizeAll2", Title = "ontSizeAll2")]
		public int ontSizeAll2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fontSizeAll2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fontSizeAll2 = value;
			}
		}

		[OrmValue(FieldName = "PaperAll", Title = "PaperAll")]
		public string PaperAll
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _paperAll;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_paperAll = value;
			}
		}

		/// <summary>
		/// All strings start as null and all sizes at 0 until they are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EnPrintSetting()
		{
			
		}
	}
}
