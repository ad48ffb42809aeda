/*
 * Static string helpers for splitting text into trimmed or typed lists, joining items with a
 * separator, cutting digit runs or prefixes off a string passed by ref, padding values to a fixed
 * width, null-tolerant wrappers, "{pN}" placeholder formatting and half-width/full-width
 * conversion. The ref-based cutters return the removed piece and leave the rest in the ref
 * argument. The digit cutters and the separator form of SafeCut set that argument to null when
 * nothing remains, so a caller can loop until it is null. A few helpers build on others:
 * SplitAndFormat trims with SafeTrim, and SafeCut relies on SafeSubstring's clamping.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace TorsaRen.Extend
{

    public static class ExString
    {
        //精确分割并返回非空值
        //values:原字符串，形如："asdsada, , asaa, aa,"
        //splitter:分割符
        public static IEnumerable<string> SplitAndFormat(string values, string splitter)
        {
            // A null or empty input yields an empty sequence. Because this is an iterator, nothing
            // is split until the result is enumerated.
            if (!string.IsNullOrEmpty(values))
            {
                //得到字符串集合
                string[] strs = values.Split(new[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in strs)
                {
                    // RemoveEmptyEntries only drops zero-length pieces, so this trim plus the
                    // check below also drops whitespace-only pieces. For example, "asdsada, ,
                    // asaa, aa," split on "," yields "asdsada", "asaa" and "aa".
                    string s = SafeTrim(str);
                    if (!string.IsNullOrEmpty(s))
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// 自定义拼接分隔符格式化字符串
        /// </summary>
        /// <param name="splitter">分隔符</param>
        /// <param name="source">字符串集合</param>
        public static string Join(this string splitter, params string[] source)
        {
            // The cast selects the generic IEnumerable overload rather than this params overload,
            // so the call does not recurse.
            return Join(splitter, (IEnumerable<string>) source);
        }

        /// <summary>
        /// 自定义拼接分隔符格式化字符串
        /// </summary>
        /// <param name="splitter">分隔符</param>
        /// <param name="source">字符串集合</param>
        public static string Join<TSource>(this string splitter, IEnumerable<TSource> source)
        {

            //参数校正
            if (source == null) return null;

            //循环添加格式化字符串
            StringBuilder builder = new StringBuilder();
            foreach (TSource item in source)
            {
                TSource value = item;
                // The separator is skipped while the builder is still empty, not just for the
                // first item. So leading items that print as empty add no separator: joining "",
                // "a" with "," gives "a", not ",a".
                if (builder.Length == 0)
                    builder.Append(value);
                else
                {
                    // An empty or null splitter simply concatenates the items.
                    if (string.IsNullOrEmpty(splitter))
                    {
                        builder.Append(value);
                    }
                    else
                    {
                        builder.Append(splitter).Append(value);
                    }
                }
            }
            //返回格式化字符串
            return builder.ToString();
        }

        /// <summary>
        /// 自定义拼接分隔符格式化字符串
        /// </summary>
        /// <param name="splitter">分隔符</param>
        /// <param name="source">字符串集合</param>
        /// <param name="predicate">格式化表达式</param>
        public static string Join<TSource>(this string splitter, IEnumerable<TSource> source, PKFunc<TSource,string> predicate)
        {

            //参数校正
            if (source == null) return null;

            //循环添加格式化字符串
            StringBuilder builder = new StringBuilder();
            foreach (TSource item in source)
            {
                // Each item is formatted through predicate before the same first-item and
                // separator rule as the overload above is applied. A null result appends nothing.
                string value = predicate(item);
                if (builder.Length == 0)
                    builder.Append(value);
                else
                {
                    if (string.IsNullOrEmpty(splitter))
                    {
                        builder.Append(value);
                    }
                    else
                    {
                        builder.Append(splitter).Append(value);
                    }
                }
            }
            //返回格式化字符串
            return builder.ToString();
        }

        //获取字符串数组
        public static IList<string> TrySplit(this string values, string separator, bool isTrimItems, StringSplitOptions options)
        {

            //参数校正
            if (values == null) return null;
            // Without trimming, the split array itself is returned as the IList.
            string[] temp = values.Split(new string[] { separator }, options);

            //不需要去空格处理
            if (!isTrimItems) return temp;

            // Empty items become null and the others are trimmed. A whitespace-only item therefore
            // becomes "" rather than null.
            IEnumerable<string> list = TelriRio2.Select<string, string>(temp, x => string.IsNullOrEmpty(x) ? null : x.Trim());
            if (options == StringSplitOptions.RemoveEmptyEntries)
            {
                // Both nulls and the "" left by trimming are removed here, so "a, ,b" split on ","
                // gives ["a","b"]. With StringSplitOptions.None, the same input keeps the trimmed
                // "" in the middle.
                list = TelriRio2.Where<string>(list, x => !string.IsNullOrEmpty(x));
            }

            //返回列表集合
            return TelriRio2.ToList<string>(list);
        }

        public static IList<Guid> TrySplitGuid(string values, string separator)
        {

            //参数校正
            if (values == null) return null;

            //用分隔符分割
            string[] _temp = values.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            List<Guid> list = new List<Guid>();

            if (_temp.Length != 0)
            {
                foreach (string s in _temp)
                {
                    // Only results that differ from the Guid.Empty passed as the fallback are
                    // kept, so pieces that do not convert are silently skipped.
                    Guid i = ExConvert.TryToGuid(s, Guid.Empty);
                    if (i != Guid.Empty) list.Add(i);
                }
            }

            //返回列表集合
            return list;
        }

        public static IList<long> TrySplitInt64(string values, string separator)
        {

            //参数校正
            if (values == null) return null;

            //用分隔符分割
            string[] _temp = values.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            List<long> list = new List<long>();

            if (_temp.Length != 0)
            {
                foreach (string s in _temp)
                {
                    long i;
                    // long.TryParse rejects non-numeric and out-of-range pieces, which are
                    // skipped. "1,x,3" gives [1,3].
                    if (long.TryParse(s, out i)) list.Add(i);
                }
            }

            //返回列表集合
            return list;
        }

        public static IList<int> TrySplitInt32(string values, string separator)
        {

            //参数校正
            if (values == null) return null;

            //用分隔符分割
            string[] _temp = values.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            List<int> list = new List<int>();

            if (_temp.Length != 0)
            {
                foreach (string s in _temp)
                {
                    int i;
                    // As in TrySplitInt64, pieces that do not parse into an int, including
                    // overflowing ones, are dropped rather than failing the call.
                    if (int.TryParse(s, out i)) list.Add(i);
                }
            }

            //返回列表集合
            return list;
        }

        /// <summary>
        /// Cuts the run of ASCII digits at the very start of value. "123abc" returns "123" and
        /// leaves "abc"; "123" returns "123" and leaves null.
        /// </summary>
        public static string TryCutNum_Starts(ref string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = null;
                return null;
            }
            int pStart = -1, pEnd = -1;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                // Only '0' to '9' count as digits, and the scan stops at the first other
                // character.
                if (c < '0' || c > '9')
                {
                    break;
                }
                if (pStart < 0)
                    pStart = i;
                pEnd = i;
            }
            // If the first character is not a digit, pStart is still -1. The method then returns
            // null and leaves value unchanged, unlike the empty-input case, which sets value to
            // null.
            if (pStart != 0)
                return null;

            string result = value.Substring(pStart, pEnd - pStart + 1);

            value = pEnd == (value.Length - 1) ? null : value.Substring(pEnd + 1);

            return result;
        }

        /// <summary>
        /// Mirror of TryCutNum_Starts for the end: "abc45" returns "45" and leaves "abc", while
        /// "45" returns "45" and leaves null.
        /// </summary>
        public static string TryCutNum_Ends(ref string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = null;
                return null;
            }
            int pStart = -1, pEnd = -1;
            for (int i = value.Length - 1; i >= 0; i--)
            {
                char c = value[i];
                if (c < '0' || c > '9')
                {
                    break;
                }
                if (pEnd < 0)
                    pEnd = i;
                pStart = i;
            }
            // pEnd is set only when the last character is a digit. Otherwise null is returned and
            // value is left as it was.
            if (pEnd != (value.Length - 1))
                return null;

            string result = value.Substring(pStart, pEnd - pStart + 1);

            value = pStart == 0 ? null : value.Substring(0, pStart);

            return result;
        }

        /// <summary>
        /// Skips leading non-digits and cuts the first digit run. The skipped prefix is dropped:
        /// "ab12cd34" returns "12" and leaves "cd34".
        /// </summary>
        public static string TryCutNum_First(ref string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = null;
                return null;
            }
            int pStart = -1, pEnd = -1;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c < '0' || c > '9')
                {
                    if (pStart >= 0)
                        break;
                    else
                        continue;
                }
                if (pStart < 0)
                    pStart = i;
                pEnd = i;
            }
            // When no digit exists at all, value is set to null as well as the result, which
            // differs from TryCutNum_Starts.
            if (pStart < 0)
            {
                value = null;
                return null;
            }

            string result = value.Substring(pStart, pEnd - pStart + 1);

            value = pEnd == value.Length - 1 ? null : value.Substring(pEnd + 1);

            return result;
        }

        /// <summary>
        /// Scans backwards for the last digit run. Text after it is dropped: "ab12cd" returns "12"
        /// and leaves "ab".
        /// </summary>
        public static string TryCutNum_Last(ref string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = null;
                return null;
            }
            int pStart = -1, pEnd = -1;
            for (int i = value.Length - 1; i >= 0; i--)
            {
                char c = value[i];
                if (c < '0' || c > '9')
                {
                    if (pEnd >= 0)
                        break;
                    else
                        continue;
                }
                if (pEnd < 0)
                    pEnd = i;
                pStart = i;
            }
            if (pEnd < 0)
            {
                value = null;
                return null;
            }

            string result = value.Substring(pStart, pEnd - pStart + 1);

            value = pStart == 0 ? null : value.Substring(0, pStart);

            return result;
        }

        //是否为空串
        public static bool IsEmpty(this string S)
        {
            return string.IsNullOrEmpty(S);
        }

        /////////////////////////////////////替换函数/////////////////////////////////////
        //使用空替换去掉有歧义的空格
        public static string SafeTrim(this string S)
        {
            // Null passes through as null instead of throwing, and the same applies to SafeToLower
            // and SafeToUpper below.
            if (S != null) return S.Trim();
            return null;
        }
        //转化为小写
        public static string SafeToLower(this string S)
        {
            if (S != null) return S.ToLower();
            return null;
        }
        //转化为大写
        public static string SafeToUpper(this string S)
        {
            if (S != null) return S.ToUpper();
            return null;
        }
        //安全的Contains函数,同时处理了null问题
        public static bool SafeContains(string S, string subStr)
        {
            // A null S counts as containing only a null subStr.
            if (S != null) return S.Contains(subStr);
            return subStr == null;
        }

        //到统一标准
        public static string ToUniform(this object Value, int Len)
        {
            return ToUniform(Value, Len, ' ');
        }
        ////到统一标准
        public static string ToUniform(this object Value, int Len, char C)
        {
            // Right-pads with C to at least Len characters. ToUniform(5, 3, '0') gives "500". A
            // longer string is returned whole, and null gives Len fill characters.
            if (Value == null) return new String(C, Len);
            string S = Value.ToString();
            if (S.Length >= Len) return S;
            return S + new String(C, Len - S.Length);
        }
        //到统一标准 强制左移
        public static string ToUniform_LFill_Tough(this object Value, int Len, char C)
        {
            if (Value == null) return new String(C, Len);
            // Prefixes Len fill characters and keeps the last Len characters, so the value is
            // left-padded or cut from the left. 7 with Len 3 and '0' gives "007"; 12345 with Len 3
            // gives "345".
            string S = new String(C, Len) + Value.ToString();
            int Index = S.Length - Len;
            return S.Substring(Index);
        }
        //到统一标准 不强制左移
        public static string ToUniform_LFill(this object Value, int Len, char C)
        {
            if (Value == null) return new String(C, Len);
            string val = Value.ToString(), left = (new String(C, Len) + val);
            // Keeps the last Len characters only when the value is shorter than Len; otherwise it
            // keeps the whole value. 7 with Len 3 and '0' gives "007", but 12345 stays "12345".
            int Index = Len > val.Length ? left.Length - Len : left.Length - val.Length;
            return left.Substring(Index);
        }
        //找到最后一个链接符
        public static string ReplaceLast(string S, string AttachMark, string splicer)
        {
            // Everything after the last AttachMark is replaced by splicer. "a,b,c" with "," and
            // "x" gives "a,b,x". Without a match, AttachMark and splicer are appended.
            int index = S.LastIndexOf(AttachMark);
            if (index >= 0) return S.Substring(0, index) + AttachMark + splicer;
            return S + AttachMark + splicer;
        }
        //如果有符号就不加、否则添加符号
        public static string ReplaceLastUniform(string S, string AttachMark, string splicer)
        {
            AttachMark = AttachMark == null ? "" : AttachMark;
            // Checks whether AttachMark sits directly before the final splicer.Length characters.
            // For "a,b" with "," and "c", index is 1, ',' matches, and the result is "a,c";
            // otherwise ",c" is appended.
            int index = S.Length - AttachMark.Length - splicer.Length;
            if (index >= 0 && S.Substring(index, AttachMark.Length) == AttachMark) return S.Substring(0, index) + AttachMark + splicer;
            return S + AttachMark + splicer;
        }
        //取串
        public static string SafeSubstring(this string S, int startIndex)
        {
            // Passing the full length always reaches the end of the string after the clamping in
            // the overload below.
            return SafeSubstring(S, startIndex, S == null ? 0 : S.Length);
        }
        //取串
        public static string SafeSubstring(this string S, int startIndex, int length)
        {
            // Clamps instead of throwing: null acts as "", a negative start becomes 0, and an
            // over-long length is cut at the end. ("abc", 1, 10) gives "bc" and ("abc", 5, 1)
            // gives "".
            if (S == null) S = "";
            if (startIndex < 0) startIndex = 0;
            if (startIndex >= S.Length) return "";
            if (length < 0) return "";
            if (startIndex + length > S.Length) return S.Substring(startIndex);
            return S.Substring(startIndex, length);
        }

        /// <summary>
        /// Changes the list in place, and each element is replaced by its upper-case form.
        /// </summary>
        public static void StringListToUpper(IList<string> value)
        {
            for (int i = 0; i < value.Count; i++)
                value[i] = value[i].ToUpper();
        }
        public static void StringListToLower(IList<string> value)
        {
            for (int i = 0; i < value.Count; i++)
                value[i] = value[i].ToLower();
        }
        //取串
        public static string SafeCut(ref string S, int Len)
        {
            if (S == null) return null;
            // Removes up to Len characters from the front. S = "abcdef" with Len 2 returns "ab"
            // and leaves "cdef". If Len covers the whole string, S becomes "" rather than null.
            string tmp = SafeSubstring(S, 0, Len);
            S = SafeSubstring(S, tmp.Length, S.Length);
            return tmp;
        }
        //////////在第一个postion之前的所有东西//////////
        public static string SafeCut(ref string strValue, string p)
        {
            // Splits off the text before the first p: "a;b;c" with ";" returns "a" and leaves
            // "b;c". Repeated calls walk the tokens, and the last one sets strValue to null.
            if (strValue == null) return null;
            else if (string.IsNullOrEmpty(strValue))
            {
                // strValue is known to be non-null here, so this is the empty case: it returns ""
                // and marks the input as exhausted with null.
                string yyue = strValue;
                strValue = null;
                return yyue;
            }
            else
            {
                int curIndex = strValue.IndexOf(p);
                if (curIndex < 0)
                {
                    string yyue = strValue;
                    strValue = null;
                    return yyue;
                }
                else
                {
                    string yyue = strValue.Substring(0, curIndex);
                    strValue = strValue.Substring(curIndex + p.Length);
                    return yyue;
                }
            }
        }
        //工作流程引擎中替换掉截取ids中的不可见字符
        public static string WSStringToWinString(string S)
        {
            if (string.IsNullOrEmpty(S)) return S;
            // Removes each occurrence of the opening Reference tag literal and turns each closing
            // tag into "$", so the ids end up separated by "$".
            return S.Replace("<Reference IdentifyProperty=/\"/\">", "").Replace("</Reference>", "$");
        }

        public static string Format(string format, params object[] args)
        {
            if (args == null || args.Length == 0 || string.IsNullOrEmpty(format))
                return format;

            List<KeyValuePair<string, string>> tmpArgs = new List<KeyValuePair<string, string>>();

            for (int i = 0; i < args.Length; i++)
            {
                // Placeholders are "{p0}", "{p1}" and so on, and a null argument becomes "".
                // Format("{p0}-{p1}", "a", null) gives "a-".
                tmpArgs.Add(new KeyValuePair<string, string>("{p" + i + "}", args[i] == null ? "" : args[i].ToString()));
            }

            foreach (KeyValuePair<string, string> kv in tmpArgs)
            {
                // Replacements run in argument order on the growing result, so an argument's text
                // that contains a later placeholder such as "{p2}" is itself replaced.
                format = format.Replace(kv.Key, kv.Value);
            }

            return format;
        }

        #region 前面是汉字转化到全角，后面是英文等转化到全角

        //把半角转全角
        public static string ToHafeCharString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value == null ? null : "";

            // The two strings are parallel tables: a character found in the first is replaced by
            // the character at the same index in the second.
            string HalfWidthFrom = "`~!@#$%^&*+=|\\:_''\"\"<>,.?/[{]}-(;):、。";//需要转化的
            string FullWidthFrom = "·～！@＃￥％…＆※＋＝丨＼：＿‘’“”《》，。？／〔「」〕－（；）：、。";

            StringBuilder builder = new StringBuilder(value);

            for (int i = 0; i < value.Length; i++)
            {
                // IndexOf returns the first match, so a character listed twice in the source table
                // always maps to its first partner.
                int indexHint = HalfWidthFrom.IndexOf(builder[i]);
                if (indexHint >= 0)
                {
                    builder[i] = FullWidthFrom[indexHint];
                }
            }
            return builder.ToString();
        }

        public static string ToHafeCharString2(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value == null ? null : "";

            StringBuilder builder = new StringBuilder(value);

            return builder.ToString();
        }


        /// <summary>
        /// 半角转换为全角
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>处理后的串</returns>
        public static string ChangeStrToSBC(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value == null ? null : "";

            char[] valueArr = value.ToCharArray();

            for (int i = 0; i < valueArr.Length; i++)
            {
                // Encoding.Unicode is little-endian UTF-16, so bArr[0] is the low byte and bArr[1]
                // the high byte of this one char.
                byte[] bArr = System.Text.Encoding.Unicode.GetBytes(valueArr, i, 1);
                if (bArr.Length == 2)
                {
                    // Only chars from U+0000 to U+00FF have a zero high byte, so only they are
                    // remapped. For example, '1' (U+0031) becomes U+FF11.
                    if (bArr[1] == 0)
                    {
                        // Setting the high byte to 0xFF and lowering the low byte by 0x20 maps
                        // U+0041 to U+FF21 and U+0021 to U+FF01.
                        bArr[1] = 255;
                        bArr[0] = unchecked((byte)(bArr[0] - 0x20));
                        valueArr[i] = System.Text.Encoding.Unicode.GetChars(bArr)[0];
                    }
                }
            }

            return new string(valueArr);
        }

        /// <summary>
        /// 全角转换为半角
        /// </summary>
        /// <param name="value">字符串</param>
        /// <returns>处理后的串</returns>
        public static string ChangeStrToDBC(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            char[] valueArr = value.ToCharArray();

            for (int i = 0; i < valueArr.Length; i++)
            {
                // As in ChangeStrToSBC, bArr[1] holds the high byte of the UTF-16 char.
                byte[] bArr = System.Text.Encoding.Unicode.GetBytes(valueArr, i, 1);
                if (bArr.Length == 2)
                {
                    // Only chars in U+FF00 to U+FFFF change. Clearing the high byte and raising
                    // the low byte by 0x20 maps U+FF21 back to U+0041, the reverse of ChangeStrToSBC.
                    if (bArr[1] == 255)
                    {
                        bArr[1] = 0;
                        bArr[0] = unchecked((byte)(bArr[0] + 0x20));
                        valueArr[i] = System.Text.Encoding.Unicode.GetChars(bArr)[0];
                    }
                }
            }

            return new string(valueArr);
        }

        #endregion
    }
}
