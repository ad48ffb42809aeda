/*
 * Builds the same two-way pinyin lookup as the other mappers, but keeps the character-to-pinyin
 * side in an array indexed directly by char code, so that lookup needs no hashing. The pinyin side
 * is a sorted dictionary. Both query methods return copies of the stored lists, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen;
using TorsaRen.Extend;

namespace TorsaRen.Hzpy
{
	/// <summary>
	/// 极速汉语拼音转换(空间换取时间)
	/// </summary>
	public class HzPyMapperImpl_Array : IHzPyMapper
	{
		/// <summary>
		/// 汉字=>拼音映射表
		/// </summary>
		protected List<string>[] HanziToPinyinTable;
		/// <summary>
		/// 拼音=>Unicode双字节汉字映射表
		/// </summary>
		protected SortedDictionary<string, IList<char>> PinyinToHanzi;
		/// <summary>地构造函数</summary>
		/// <param name="codeFileName">拼音编码文本文件路径</param>
		public HzPyMapperImpl_Array(string codeFileName)
		{
			// There is one slot per char code. Slots stay null for characters that never appear in
			// the file.
			HanziToPinyinTable = new List<string>[65535];
			PinyinToHanzi = new SortedDictionary<string, IList<char>>();
			SortedDictionary<string, string> PyDic = new SortedDictionary<string, string>();
			foreach (string i in codeFileName.EachTextFileLine())
			{
				string x = i.SafeTrim();
				if (string.IsNullOrEmpty(x))
					continue;
				if (x.Length >= 2 && x[0] == '/' && x[1] == '/') //是注释行
					continue;
				char hz = x[0];//是正文行
				IList<string> pys = x.Substring(1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// The slot is created even when the line has no pinyin, which leaves an empty
				// list. IsHz then returns false for that character, while GetPy returns an empty
				// list instead of null.
				if (HanziToPinyinTable[hz] == null)
					HanziToPinyinTable[hz] = new List<string>();
				foreach (string py in pys)
				{
					//核对汉字=>拼音
					string np = py.ToLower();
					//核对拼音=>汉字
					IList<char> hzs;
					string npc;
					if (PinyinToHanzi.TryGetValue(np, out hzs))
					{
						// PyDic maps each lowercased pinyin to the first string instance stored
						// for it. The array lists therefore hold that same instance as the key,
						// rather than a new string from each line.
						npc = PyDic[np];
						if (!hzs.Contains(hz))
							hzs.Add(hz);
					}
					else
					{
						hzs = new List<char>();
						hzs.Add(hz);
						npc = np;
						PyDic.Add(np, npc);
						PinyinToHanzi.Add(npc, hzs);
					}
					if (!HanziToPinyinTable[hz].Contains(npc))
						HanziToPinyinTable[hz].Add(npc);
				}
			}
		}
		/// <summary>判断是否是汉字</summary>
		/// <param name="value">要判定的汉字,char 类型</param>
		/// <returns></returns>
		public bool IsHz(char value)
		{
			if (HanziToPinyinTable[value] != null)
				return HanziToPinyinTable[value].Count > 0;
			return false;
		}
		/// <summary>由汉字返回其拼音</summary>
		/// <param name="hz">需要拼音的字符</param>
		/// <returns>该字符的拼音集</returns>
		public IList<string> GetPy(char hz)
		{
			List<string> a = HanziToPinyinTable[hz];
			if (a != null)
				return new List<string>(a);
			return null;
		}
		/// <summary>由拼音返回汉字(如果该拼音不包含汉字或不存在，则返回null)</summary>
		/// <param name="py">需要汉字的拼音</param>
		/// <returns>该拼音的包含汉字集</returns>
		public IList<char> GetHz(string py)
		{
			// Blank or null input returns null before any lookup. Otherwise the input is trimmed
			// and lowercased, so " Zhong " finds the "zhong" entry.
			py = py.SafeTrim();
			if (string.IsNullOrEmpty(py))
				return null;
			py = py.ToLower();
			IList<char> t;
			if (!PinyinToHanzi.TryGetValue(py, out t))
				return null;
			return t == null ? new List<char>() : new List<char>(t);
		}
	}
}
