/*
 * Holds four fixed strings and maps between each string and its zero-based position.
 */
using System.Runtime.CompilerServices;

namespace TorsaRen.Framework
{
    public static class StringEnum
    {
        static string[] _Values;
        public static string[] Values
        {
            // Returns a copy, so callers cannot change the stored array.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Values.Clone() as string[]; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetIndex(string text)
        {
            // Matching uses ordinal string equality, so an unknown or null text gives -1.
            for (var i = 0; i < Values.Length; i++)
                if (Values[i] == text)
                    return i;
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetValue(int idx)
        {
            // An index outside 0 to 3 gives null rather than throwing.
            if (idx < 0 || idx >= Values.Length)
                return null;
            return Values[idx];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StringEnum()
        {
            _Values = new[] {
                "1总部"
                , "2校内,业务表"
                , "3本地"
                , "4本地,业务表"
            };
        }
    }
}
