/*
 * Declares shared constants and two interfaces whose members map between single chars and strings
 * in both directions, returning lists where one input can yield several results.
 */
using System.Collections.Generic;

namespace TorsaRen.Hzpy
{
	public static class HzPyCommon
	{
		public const char cRemChar = '/';

		public const char cSplitChar = ' ';

		/// <summary>
		/// A relative path written with a backslash separator.
		/// </summary>
		public const string cGBKFileName = "HzpyData\\GBK2312HzPy.txt";

		public const string cUnicodeFileName = "HzpyData\\UnicodeHzPy.txt";
	}

	public interface IHzPyConvert
	{
		bool IsHz(char value);

		IList<char> GetHz(string value);

		/// <summary>
		/// The list return type lets one char map to several strings.
		/// </summary>
		IList<string> GetPy(char value);

		string GetPy(string value);

		string GetPyFstChar(string value, bool includeOther);

		bool IsKnowTheHz(string hz, string firstPy, int minSize);
	}

	public interface IHzPyMapper
	{
		bool IsHz(char hz);

		IList<string> GetPy(char hz);

		IList<char> GetHz(string py);
	}
}
