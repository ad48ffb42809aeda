using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace TorsaRen.Framework.GridBind.WinForm
{
    /// <summary>
    /// GridView绑定列表，AllowSort为真时支持点击列头排序
    /// </summary>
    /// <typeparam name="T">列表元素类型</typeparam>
    public class GridViewBindList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        /// <summary>
        /// 是否允许排序
        /// </summary>
        public bool AllowSort { get; set; }

        public GridViewBindList()
        {
        }

        /// <summary>
        /// Wraps the given list, so adding and removing go through to it.
        /// </summary>
        public GridViewBindList(IList<T> list)
            : base(list)
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return AllowSort; }
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = new List<T>(this.Items);
            int sign = direction == ListSortDirection.Ascending ? 1 : -1;
            items.Sort(delegate(T x, T y)
            {
                object vx = prop.GetValue(x);
                object vy = prop.GetValue(y);
                // Values that cannot compare themselves are ordered by their text.
                if (vx != null && vy != null && !(vx is IComparable))
                {
                    vx = vx.ToString();
                    vy = vy.ToString();
                }
                return sign * Comparer.Default.Compare(vx, vy);
            });
            for (int i = 0; i < items.Count; i++)
                this.Items[i] = items[i];

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
