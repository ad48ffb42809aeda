/*
 * Declares converters from service-side types S to client-side types T, for single values, enums,
 * arrays and lists. CollectionKind classifies types by how they would be converted as collections.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.WSModelConvert
{
    /// <summary>
    /// 用于转换WebServices返回结果至客户端
    /// </summary>
    public interface IWSModelConverter
    {
        T ConvertEnum<S, T>(S source) where S : struct where T : struct;
        T Convert<S,T>(S source);
        T[] ToArray<S, T>(IEnumerable<S> source);
        List<T> ToList<S, T>(IEnumerable<S> source);
    }

    internal enum CollectionKind
    {
        Invalid,//非法类型
        Other,//不需要特殊转换
        Array,//不仅包括数组，因IEumerable统一支持
        IList,
    }
}
