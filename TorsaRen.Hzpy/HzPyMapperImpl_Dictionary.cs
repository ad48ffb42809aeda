/*
 * Stores each distinct pinyin once in an indexed list and records, for each character, the indexes
 * of its pinyin, alongside a pinyin-to-characters dictionary. The constructor cuts each data line
 * into pieces and passes every nonblank piece to LinkHzPy, which assigns the indexes and fills
 * both sides. GetPy turns the indexes back into strings.
 */
using System;
using System.Collections.Generic;
using TorsaRen;
using TorsaRen.Extend;

namespace TorsaRen.Hzpy
{
	//第二种实现
	public class HzPyMapperImpl_Dictionary : IHzPyMapper
	{
		/// <summary>
		/// 拼音列表
		/// </summary>
		private IList<string> PyList;
		private IDictionary<string, int> PyToIdx;
		protected IDictionary<string, IList<char>> PinyinToHanzi;
		protected IDictionary<char, IList<int>> HanziToIndexes;
		public HzPyMapperImpl_Dictionary(string codeFileName)
		{
			PyList = new List<string>();
			PyToIdx = new Dictionary<string, int>();
			PinyinToHanzi = new Dictionary<string, IList<char>>();
			HanziToIndexes = new Dictionary<char, IList<int>>();
			foreach (string i in codeFileName.EachTextFileLine())
			{
				string x = i.SafeTrim();
				if (string.IsNullOrEmpty(x))
					continue;
				if (x.Length >= 2 && x[0] == '/' && x[1] == '/') //是注释行
					continue;
				char hz = x[0];//是正文行
				x = x.Substring(1);
				IList<int> pys;
				// The character entry is added before any pinyin is parsed, so a line with no
				// pinyin still makes IsHz return true, while GetPy returns an empty list.
				if (!HanziToIndexes.TryGetValue(hz, out pys))
				{
					pys = new List<int>();
					HanziToIndexes.Add(hz, pys);
				}
				do
				{
					string np = ExString.SafeCut(ref x, 32);
					np = np.SafeTrim();
					if (!string.IsNullOrEmpty(np))
						LinkHzPy(hz, np, pys);
				}
				while (!string.IsNullOrEmpty(x));
			}
		}
		private void LinkHzPy(char hz, string pyStr, IList<int> pyIdxList)
		{
			pyStr = pyStr.ToLower();
			//核对汉字=>拼音
			int id;
			IList<char> hzs;
			// A new pinyin gets the next index: for example, the third distinct pinyin becomes 2,
			// and GetPy later resolves it through PyList[2].
			if (!PyToIdx.TryGetValue(pyStr, out id))
			{
				PyList.Add(pyStr);
				id = PyList.Count - 1;
				PyToIdx.Add(pyStr, id);
				hzs = new List<char>();
				PinyinToHanzi.Add(pyStr, hzs);
			}
			else
				hzs = PinyinToHanzi[pyStr];
			// If the character is already listed under this pinyin, its index was added earlier.
			// Returning here keeps the character's index list free of repeats.
			foreach (char ch in hzs)
				if(ch==hz)
					return;
			hzs.Add(hz);
			pyIdxList.Add(id);
		}
		public bool IsHz(char value) => HanziToIndexes.ContainsKey(value);
		public IList<string> GetPy(char hz)
		{
			IList<int> pys;
			if (!HanziToIndexes.TryGetValue(hz, out pys))
				return null;
			else
			{
				IList<string> list = new List<string>();
				foreach (int i in pys)
					if (list.IndexOf(PyList[i]) < 0)
						list.Add(PyList[i]);
				return list;
			}
		}
		public IList<char> GetHz(string py)
		{
			py = py.SafeTrim();
			if (string.IsNullOrEmpty(py))
				return null;
			py = py.ToLower();
			IList<char> r;
			if (!PinyinToHanzi.TryGetValue(py, out r))
				return null;
			return new List<char>(r);
		}
	}
}
