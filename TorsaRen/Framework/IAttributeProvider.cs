using System;
using System.Reflection;

namespace TorsaRen.Framework
{
    /// <summary>
    /// 由属性上的特性提供列信息，不能提供时返回null
    /// </summary>
    public interface IAttributeProvider<T> where T : Attribute
    {
        T Provide(PropertyInfo propertyInfo, Attribute attribute);
    }
}
