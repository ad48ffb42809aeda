/*
 * Loads a text file whose data lines hold a character followed by space-separated pinyin, and
 * builds two dictionaries from it in one pass of the constructor: one maps pinyin to characters
 * and the other maps characters to pinyin. The lookup methods read these dictionaries and return
 * copies of the stored lists, or null when the key is absent.
 */
using System;
using System.Collections.Generic;
using TorsaRen;
using TorsaRen.Extend;

namespace TorsaRen.Hzpy
{
	/// <summary>
	/// 极速汉语拼音转换
	/// </summary>
	public class HzPyMapperImpl : IHzPyMapper
	{
		/// <summary>
		/// 拼音=>汉字映射表
		/// </summary>
		protected IDictionary<string, IList<char>> PinyinToHanzi;
		/// <summary>
		/// 汉字=>拼音映射表
		/// </summary>
		protected IDictionary<char, IList<string>> HanziToPinyin;
		/// <summary>
		/// 地构造函数
		/// </summary>
		/// <param name="codeFileName">拼音编码文本文件路径</param>
		public HzPyMapperImpl(string codeFileName)
		{
			PinyinToHanzi = new Dictionary<string, IList<char>>();
			HanziToPinyin = new Dictionary<char, IList<string>>();
			foreach (string i in codeFileName.EachTextFileLine())
			{
				string x = i.SafeTrim();
				if (string.IsNullOrEmpty(x))
					continue;
				// Lines that start with // are skipped. Every other nonblank line is data, and its
				// first character is taken as the hanzi.
				if (x.Length >= 2 && x[0] == '/' && x[1] == '/') //是注释行
					continue;
				char hz = x[0];//是正文行
				var pys = x.Substring(1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string py in pys)
				{
					// Pinyin is lowercased so that "ZHONG" and "zhong" share one key. With the
					// line 中 zhong ZHONG, both lists end up with one entry each, because the
					// IndexOf checks drop the repeat.
					string np = py.ToLower();
					//核对拼音=>汉字
					IList<char> hzs;
					if (PinyinToHanzi.TryGetValue(np, out hzs))
					{
						if (hzs.IndexOf(hz) < 0)
							hzs.Add(hz);
					}
					else
						PinyinToHanzi.Add(np, new List<char> { hz });
					//核对汉字=>拼音
					IList<string> pys2;
					if (HanziToPinyin.TryGetValue(hz, out pys2))
					{
						if (pys2.IndexOf(np) < 0)
							pys2.Add(np);
					}
					else
						HanziToPinyin.Add(hz, new List<string> { np });
				}
			}
		}
		/// <summary>判断是否是汉字</summary>
		/// <param name="hz">要判定的汉字,char 类型</param>
		/// <returns></returns>
		public bool IsHz(char hz) => HanziToPinyin.ContainsKey(hz);
		/// <summary>
		/// 由汉字返回其拼音
		/// </summary>
		/// <param name="hz">需要拼音的字符</param>
		/// <returns>该字符的拼音集</returns>
		public IList<string> GetPy(char hz)
		{
			IList<string> pys;
			if (HanziToPinyin.TryGetValue(hz, out pys))
			{
				// A copy is returned, so a caller that edits the result cannot change the shared
				// table.
				List<string> a = new List<string>(pys);
				return a;
			}
			return null;
		}
		/// <summary>
		/// 由拼音返回汉字(如果该拼音不包含汉字或不存在，则返回null)
		/// </summary>
		/// <param name="py">需要汉字的拼音</param>
		/// <returns>该拼音的包含汉字集</returns>
		public IList<char> GetHz(string py)
		{
			IList<char> hzs;
			if (PinyinToHanzi.TryGetValue(py.SafeToLower(), out hzs))
			{
				List<char> a = new List<char>(hzs);
				return a;
			}
			return null;
		}
	}
}
