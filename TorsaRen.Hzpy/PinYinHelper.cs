using System;

namespace TorsaRen.Hzpy
{
	/// <summary>
	/// 取名称的拼音首字母（拼音数据取自 HzPyCommon.cGBKFileName）
	/// </summary>
	public static class PinYinHelper
	{
		private static IHzPyConvert convert;

		/// <summary>
		/// The upper-case first letters of the name's Hanzi; null when the name gives none or the
		/// data file can't be read.
		/// </summary>
		public static string GetFirtChart(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			try
			{
				if (convert == null) convert = new HzPyConvertImpl(new HzPyMapperImpl(HzPyCommon.cGBKFileName));
			}
			catch (Exception)
			{
				return null;
			}
			string s = convert.GetPyFstChar(name, false);
			return string.IsNullOrEmpty(s) ? null : s.ToUpper();
		}
	}
}
