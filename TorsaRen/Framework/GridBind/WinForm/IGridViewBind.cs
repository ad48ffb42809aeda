using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.GridBind.WinForm
{
    /// <summary>
    /// GridView资源绑定器接口
    /// </summary>
    /// <typeparam name="T">GridView绑定类型</typeparam>
    public interface IGridViewBind<T> where T : class
    {
        /// <summary>
        /// 获取或设置数据源
        /// </summary>
        IList<T> DataSource { get; }

        /// <summary>
        /// 当前对象
        /// </summary>
        T Current { get; set; }

        /// <summary>
        /// 当前选中对象，如果当前行未选中则返回空
        /// </summary>
        T CurrentSelect { get; }

        /// <summary>
        /// 所在行号
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// 记录数
        /// </summary>
        int Count { get; }

        /// <summary>
        /// 比较器，可以为空
        /// </summary>
        Comparison<T> Comparison { get; set; }

        /// <summary>
        /// 是否仅单行选中
        /// </summary>
        bool IsOnlyOneSelect { get; }

        /// <summary>
        /// 是否拥有选中目标
        /// </summary>
        bool HasSelected { get; }

        /// <summary>
        /// 获取选中的对象
        /// </summary>
        IList<T> SelectedObjects { get; }

        void Binding(IList<T> dataSource);

        void Binding(IList<T> dataSource, string dataSourceName);

        void Refresh();

        void ClearSelection();

        void Add(T Value);

        void Remove(IList<T> Values);

        void RemoveCurrent();
    }
}
