using System;
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 列表与Excel文件之间的导入导出。
    /// Plane：一个工作表，一种类型；Heterogeneity：多个工作表，每个工作表一种类型。
    /// </summary>
    public interface IExcelImportExport
    {
        /// <summary>
        /// 生成单类型的空模板
        /// </summary>
        KeyText<bool> CreateTempletPlane<T>(string fileName);

        /// <summary>
        /// 导出单类型的列表
        /// </summary>
        KeyText<bool> ExportPlane<T>(string fileName, IList<T> values, bool withTitle);

        /// <summary>
        /// 导入单类型的列表
        /// </summary>
        KeyText<IList<T>> ImportPlane<T>(string fileName);

        /// <summary>
        /// 生成多类型的空模板，每个类型一个工作表
        /// </summary>
        KeyText<bool> CreateTempletHeterogeneity(string fileName, IList<Type> types);

        /// <summary>
        /// 导出多个列表，每个列表一个工作表
        /// </summary>
        KeyText<bool> ExportHeterogeneity(string fileName, IList<IList> values);

        /// <summary>
        /// 导入多个类型的列表，每个类型一个工作表
        /// </summary>
        KeyText<IList<IList>> ImportHeterogeneity(string fileName, IList<Type> types);

        /// <summary>
        /// 从导入的多个列表中找出元素类型为T的列表，找不到返回null
        /// </summary>
        IList<T> FindTList<T>(IList<IList> lists);
    }
}
