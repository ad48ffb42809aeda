using System.Collections.Generic;
using System.Text;

namespace TorsaRen.Hzpy
{
	/// <summary>
	/// 汉字拼音转换：在一个拼音映射表之上取整串的拼音、首字母及按首字母匹配汉字
	/// </summary>
	public class HzPyConvertImpl : IHzPyConvert
	{
		private IHzPyMapper Mapper;

		public HzPyConvertImpl(IHzPyMapper mapper)
		{
			this.Mapper = mapper;
		}

		public bool IsHz(char value) => Mapper.IsHz(value);

		public IList<char> GetHz(string value) => Mapper.GetHz(value);

		public IList<string> GetPy(char value) => Mapper.GetPy(value);

		/// <summary>
		/// Each Hanzi gives its first reading; any other character is kept as it is.
		/// </summary>
		public string GetPy(string value)
		{
			if (value == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				IList<string> pys = Mapper.GetPy(c);
				if (pys != null && pys.Count > 0) sb.Append(pys[0]);
				else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// The first letter of each Hanzi's first reading; other characters only when includeOther.
		/// </summary>
		public string GetPyFstChar(string value, bool includeOther)
		{
			if (value == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				IList<string> pys = Mapper.GetPy(c);
				if (pys != null && pys.Count > 0 && pys[0].Length > 0) sb.Append(pys[0][0]);
				else if (includeOther) sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// True when firstPy, at least minSize long, gives the first letters (any reading) of
		/// consecutive characters of hz; a character that is no Hanzi matches itself.
		/// </summary>
		public bool IsKnowTheHz(string hz, string firstPy, int minSize)
		{
			if (hz == null || firstPy == null || firstPy.Length < minSize || firstPy.Length == 0) return false;
			firstPy = firstPy.ToLower();
			hz = hz.ToLower();
			for (int start = 0; start + firstPy.Length <= hz.Length; start++)
			{
				int i = 0;
				while (i < firstPy.Length && IsFirstChar(hz[start + i], firstPy[i])) i++;
				if (i == firstPy.Length) return true;
			}
			return false;
		}

		private bool IsFirstChar(char hz, char py)
		{
			if (hz == py) return true;
			IList<string> pys = Mapper.GetPy(hz);
			if (pys == null) return false;
			foreach (string s in pys)
				if (s.Length > 0 && s[0] == py) return true;
			return false;
		}
	}
}
