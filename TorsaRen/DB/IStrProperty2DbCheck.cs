using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// 检查实体中字符串属性对应目标数据库的约束
    /// </summary>
    public interface IStrProperty2DbCheck
    {
        void StringPropertyAutoCut<T>(T value);

        void StringPropertyAutoCut<T>(T value, string[] properties);

        void StringPropertyAutoCut<T>(IList<T> values);

        void StringPropertyAutoCut<T>(IList<T> values, string[] properties);

        KeyText<bool> StringPropertyCheck<T>(T value, string[] properties);

        KeyText<bool> StringPropertyCheck<T>(T value);
    }
}
