/*
 * Returns a non-generic IList for a generic list: the list itself if it already is one, otherwise
 * a GIListToIList<T> wrapper.
 */
using System.Collections.Generic;
using System.Collections;
namespace TorsaRen.Extend
{
    public static class GIListToIList
    {
        public static IList GetIList<T>(IList<T> Value) where T : class
        {
            if (Value is IList) return Value as IList;
            return new GIListToIList<T>(Value);
        }
    }
}
