/*
 * Binds a DataGridView to a list of T objects and exposes its current row, selection and contents
 * in terms of those objects. Data set through DataSource goes to the inherited Binding method,
 * ConvertDataSource wraps it in a GridViewBindList, and AfterBind moves to the first row and
 * raises CurrentRowChanged. Position and Current read and drive the CurrencyManager held by
 * topControl's BindingContext for the grid's data source. Add, Remove and Clear edit that bound
 * wrapper list directly, then reposition, adjust row selection and raise countChanged with the new
 * count. Objects are matched by reference or Contains unless a Comparison delegate is set, where a
 * result of zero means equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Framework.GridBind.WinForm
{
    /// <summary>
    /// GridView资源绑定器
    /// </summary>
    /// <typeparam name="T">GridView绑定类型</typeparam>
    public class GridViewBind<T> : GridBindBase<T> , IGridViewBind<T>
        where T : class
    {
        /// <summary>
        /// Row index last announced through CurrentRowChanged, so cell moves within the same row
        /// are not reported again.
        /// </summary>
        private int LastPosition = 0;

        /// <summary>
        /// Uses no config and no exporter, bizScene 0, and takes its columns from the attributes of
        /// T through the full constructor.
        /// </summary>
        public GridViewBind(DataGridView grid)
            : this(grid, null, null, 0, null)
        {
        }

        public GridViewBind(DataGridView grid, IConfig config, IBindToExcel toExcel)
            : this(grid, config, toExcel, 0, null)
        {
        }

        public GridViewBind(DataGridView grid, IConfig config, IBindToExcel toExcel, int bizScene)
            : this(grid, config, toExcel, bizScene, null)
        {
        }

        /// <summary>
        /// Without a column manager, the columns come from the GridBindColumn attributes of T.
        /// </summary>
        public GridViewBind(DataGridView grid, IConfig config, IBindToExcel toExcel, int bizScene, IGridBindColumnMng columnMng)
            : base(grid, config, toExcel, bizScene, columnMng ?? new GridBindColumnMngImplV1<T>())
        {
            // The handler filters every current-cell change down to real row changes by comparing
            // against LastPosition.
            grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
        }

        /// <summary>
        /// 当前位置行发生更改
        /// </summary>
        public event EventHandler CurrentRowChanged;

        /// <summary>
        /// 记录数发生更改，注册时立即以当前记录数通知一次
        /// </summary>
        public event EventHandler<Extend.EventArgs<int>> CountChanged
        {
            // The new handler is invoked at once with a null sender and the current Count before
            // it is attached, so a subscriber learns the starting count immediately; null handlers
            // are ignored.
            add
            {
                if (value != null)
                {
                    value(null, new Extend.EventArgs<int>(Count));
                    countChanged += value;
                }
            }
            remove
            {
                countChanged -= value;
            }
        }

        bool _AllowSort = false;
        /// <summary>
        /// 是否允许排序
        /// </summary>
        public bool AllowSort
        {
            get
            {
                return this._AllowSort;
            }

            set
            {
                // The flag is kept here so ConvertDataSource can copy it into the next wrapper
                // list, and it is also pushed to the list already bound.
                this._AllowSort = value;
                if (grid.DataSource != null)
                    (grid.DataSource as GridViewBindList<T>).AllowSort = value; ;
            }
        }

        /// <summary>
        /// 获取排序接口
        /// </summary>
        protected GridViewBindList<T> BindingList
        {
            // Null when nothing is bound or when the bound object is not a GridViewBindList of T.
            get { return grid.DataSource as GridViewBindList<T>; }
        }

        /// <summary>
        /// 获取或设置数据源
        /// </summary>
        public IList<T> DataSource
        {
            // Null whenever the grid's data source does not implement IList<T>.
            get { return grid.DataSource as IList<T>; }
            set
            {
                Binding(value);
            }
        }

        /// <summary>
        /// 当前对象
        /// </summary>
        public T Current
        {
            get
            {//返回空 如果绑定为空
                // Without topControl there is no BindingContext to supply a CurrencyManager, so
                // the default (null) is returned.
                if (grid.DataSource == null || topControl == null)
                    return default(T);

                CurrencyManager cMgr = (CurrencyManager)topControl.BindingContext[grid.DataSource];
                // Position -1 means the manager has no current row, so null is returned instead of
                // reading Current.
                return (cMgr.Position < 0) ? default(T) : (cMgr.Current as T);
            }
            set
            {
                // Assignment is silently ignored unless something is bound, topControl is set,
                // value is not null and a current item exists.
                if (grid.DataSource != null && topControl != null && value != null && Current != null)
                {
                    CurrencyManager cMgr = (CurrencyManager)topControl.BindingContext[grid.DataSource];
                    for (int i = 0; i < cMgr.List.Count; i++)
                    {
                        // Matching is by reference when Comparison is null, otherwise by
                        // Comparison returning zero; if value matches the item at index 3, the
                        // position simply moves to 3.
                        if ((Comparison == null && (cMgr.List[i] == (object)value)) || (Comparison != null && Comparison(cMgr.List[i] as T, value) == 0))
                        {
                            cMgr.Position = i;
                            return;
                        }
                    }

                    //不存在于绑定内
                    DataSource[DataSource.IndexOf(Current)] = value;

                    // Reached only when no bound item matched; value has taken the current item's
                    // slot in the list, so the grid is redrawn to show it.
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// 当前选中对象，如果当前行未选中则返回空
        /// </summary>
        public T CurrentSelect
        {
            get
            {
                // A current row with nothing selected yields null rather than Current.
                return HasSelected ? Current : null;
            }
        }

        /// <summary>
        /// 所在行号
        /// </summary>
        public int Position
        {
            get
            {
                // Returns -1 when nothing is bound; otherwise topControl is read without a null
                // check.
                if (grid.DataSource == null)
                    return -1;
                else
                {
                    CurrencyManager cMgr =
                     (CurrencyManager)topControl.BindingContext[grid.DataSource];
                    return cMgr.Position;
                }
            }
            set
			{
                // Value is clamped to -1 up to Count - 1: with 5 rows, 9 becomes 4 and -3 becomes
                // -1, and with 0 rows any value becomes -1. Any exception is swallowed, leaving
                // the position unchanged.
                try
				{
                    CurrencyManager cMgr=
                        (CurrencyManager)topControl.BindingContext[grid.DataSource]; 
                    if (value < -1)
                        value = -1;
                    else if (value >= cMgr.Count)
                        value = cMgr.Count - 1;
                    cMgr.Position = value;
                }
                catch
				{

				}
            }
        }

        /// <summary>
        /// 是否选中顶部
        /// </summary>
        public bool TopIsSelected
        {
            get
            {
                // A single selected cell in the first grid row is enough to count as selected.
                if (grid.RowCount == 0)
                    return false;

                foreach (DataGridViewCell cell in grid.Rows[0].Cells)
                {
                    if (cell.Selected)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 是否选中底部
        /// </summary>
        public bool EndIsSelected
        {
            get
            {
                if (grid.RowCount == 0)
                    return false;

                // Same check as TopIsSelected, applied to the last row the grid holds.
                foreach (DataGridViewCell cell in grid.Rows[grid.RowCount - 1].Cells)
                {
                    if (cell.Selected)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 当前选中行是否处于顶部
        /// </summary>
        public bool CurrentIsTop
        {
            get
            {
                // Based on the currency position, not on selection, so it is false when nothing is
                // bound (-1).
                return Position == 0;
            }
        }

        /// <summary>
        /// 当前选中行是否处于底部
        /// </summary>
        public bool CurrentIsEnd
        {
            get
            {
                // For a bound but empty list both sides are -1, so this returns true.
                return DataSource != null && Position == DataSource.Count - 1;
            }
        }

        /// <summary>
        /// 是否仅单行选中 
        /// </summary>
        public bool IsOnlyOneSelect
        {
            get
            {
                if (grid.DataSource == null || topControl == null)
                    return false;

                // In full-row mode only selected rows count; otherwise, with no selected cells, an
                // existing current row counts as the single selected row.
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                    return grid.SelectedRows.Count == 1;
                else if (grid.SelectedCells.Count == 0)
                    return grid.CurrentRow != null;

                DataGridViewRow cRow = null;
                // All selected cells must share one owning row: cells in rows 2 and 2 give true,
                // cells in rows 2 and 5 give false.
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    if (cRow == null)
                        cRow = cell.OwningRow;
                    else if (cRow != cell.OwningRow)
                        return false;
                }
                return cRow != null;
            }
        }

        /// <summary>
        /// 是否拥有选中目标
        /// </summary>
        public bool HasSelected
        {
            get
            {
                if (grid.DataSource == null || topControl == null)
                    return false;

                // Full-row mode counts selected rows; other modes need only one selected cell.
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                    return grid.SelectedRows.Count >= 1;
                return grid.SelectedCells.Count >= 1;
            }
        }

        /// <summary>
        /// 获取选中的Value
        /// 根据选中数的不同有3个不同结果
        /// 选中1行并且选中整行 返回1个值
        /// 未选中整行，可使用ctrl多选 返回n个值
        /// 未选中整行且选中单单元格 返回1个值
        /// </summary>
        public IList<T> SelectedObjects
        {
            get
            {
                IList<DataGridViewRow> rows = new List<DataGridViewRow>();
                // Full-row mode copies the selected rows; other modes collect each owning row of
                // the selected cells once.
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                    grid.SelectedRows.Append(rows);
                else
                {
                    foreach (DataGridViewCell cell in grid.SelectedCells)
                    {
                        if (!rows.Contains(cell.OwningRow))
                            rows.Add(cell.OwningRow);
                    }
                }

                // With no selection the current row is used, so the result holds at least one item
                // whenever a current row exists.
                if (rows.Count == 0 && grid.CurrentRow != null)
                    rows.Add(grid.CurrentRow);

                // Sorted by row index so the result follows grid order, not click order: selecting
                // row 4 then row 1 returns row 1's item first.
                rows = rows.OrderBy((x) => x.Index).ToList();

                //返回客户的集合
                List<T> cus = new List<T>();
                // A row whose bound item is not a T adds a null entry.
                foreach (DataGridViewRow row in rows)
                    cus.Add(row.DataBoundItem as T);
                return cus;
            }
            set
            {
                // Every row's selection is rewritten: a null or empty value clears all rows;
                // otherwise a row is selected only if its item matches by Contains or by
                // Comparison returning zero.
                foreach (DataGridViewRow row in grid.Rows)
                {
                    if (value == null || value.Count == 0)
                        row.Selected = false;
                    else
                    {
                        T vT = row.DataBoundItem as T;
                        if (Comparison == null)
                            row.Selected = value.Contains(vT);
                        else
                        {
                            bool b = false;
                            foreach (T t in value)
                                if (Comparison(t, vT) == 0)
                                {
                                    b = true;
                                    break;
                                }
                            row.Selected = b;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LastPosition is reset to -1 so that moving to row 0 counts as a change; after the
        /// explicit event it is synced to the real position. With an empty list the position is
        /// left as it is, but CurrentRowChanged is still raised.
        /// </summary>
        internal override void AfterBind()
        {
            //绑定之前
            LastPosition = -1;

            //设置位置
            if (grid.DataSource != null && DataSource.Count > 0)
                Position = 0;

            //绑定之后
            if(CurrentRowChanged != null)
                CurrentRowChanged(this, new EventArgs());

            //记录位置
            LastPosition = Position;
        }

        /// <summary>
        /// Runs on every current-cell move, including column moves within one row; only a changed
        /// row index is passed on, with the grid as sender.
        /// </summary>
        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            int pos =Position;
            if (LastPosition != pos)
            {
                if (CurrentRowChanged != null)
                    CurrentRowChanged(sender, e);

                LastPosition = pos;
            }
        }

        protected override object ConvertDataSource(IList<T> dataSource)
        {
            // A fresh wrapper is built on each bind, empty when the input is null, and it carries
            // the current AllowSort so the sort setting survives rebinding.
            return dataSource == null ? new GridViewBindList<T>() { AllowSort = AllowSort } : new GridViewBindList<T>(dataSource) { AllowSort = AllowSort };
        }

        /// <summary>
        /// 获取指定属性名称的列
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public DataGridViewColumn GetColumn(string propertyName)
        {
            // Returns the first column whose DataPropertyName equals the name exactly, or null if
            // there is none.
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if(column.DataPropertyName == propertyName)
                    return column;
            }
            return null;
        }

        /// <summary>
        /// 从起始位置开始查找对象 然后设定为起始行并选中
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int PositionTo(T t)
        {
            // IndexOf uses the list's own equality, not Comparison; an object that is not found
            // gives -1 and clears the position. The returned value is the position after clamping.
            Position = DataSource.IndexOf(t);
            return Position;
        }

        public void SelectedAll()
        {
            // Does nothing in single-select grids.
            if (grid.MultiSelect)
                grid.SelectAll();
        }

        public void ClearSelection()
        {
            grid.ClearSelection();
        }

        /// <summary>
        /// 批量新增选中资源
        /// </summary>
        /// <param name="Values"></param>
        public void SelectedObjectsAdd(IList<T> Values)
        {
            if (Values != null && Values.Count !=0)
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Rows that are already selected are skipped, so the existing selection is
                    // kept and only extended; matching follows the SelectedObjects setter.
                    if (!row.Selected && Values != null && Values.Count !=0)
                    {
                        T vT = row.DataBoundItem as T;

                        if (Comparison == null)
                        {
                            if (Values.Contains(vT))
                                row.Selected = true;
                        }
                        else
                        {
                            foreach (T t in Values)
                            {
                                if (Comparison(t, vT) == 0)
                                {
                                    row.Selected = true;
                                    break;

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // The wrapper is emptied in place; count listeners then receive 0 and the inherited
            // _SelectionChanged is invoked.
            if (BindingList != null)
            {
                BindingList.Clear();
                if(countChanged != null)
                    countChanged(this, new Extend.EventArgs<int>(BindingList.Count));
                _SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 新增资源
        /// </summary>
        /// <param name="Values"></param>
        public void Add(IEnumerable<T> Values)
        {
            if (Values != null)
            {
                // In multi-select grids the old selection is cleared so that only the newly added
                // rows end up selected: adding 2 items to 3 moves the position to 4 and selects
                // rows 3 and 4.
                if (grid.MultiSelect)
                    grid.ClearSelection();

                int count = 0;
                foreach (T v in Values)
                {
                    BindingList.Add(v);
                    count++;
                }
                // The position moves to the last item even when Values is empty, and the count
                // event fires once, after all items are added.
                Position = BindingList.Count - 1;

                if (grid.MultiSelect)
                {
                    for (int i = grid.Rows.Count - count; i < grid.Rows.Count; i++)
                        grid.Rows[i].Selected = true;
                }

                if(countChanged != null)
                    countChanged(this, new Extend.EventArgs<int>(BindingList.Count));
            }
        }

        /// <summary>
        /// 新增资源
        /// </summary>
        /// <param name="Value"></param>
        public void Add(T Value)
        {
            // Moves the position to the new last item; in multi-select grids that row joins the
            // existing selection without clearing it.
            BindingList.Add(Value);
            Position = BindingList.Count - 1;
            if (grid.MultiSelect)
                grid.Rows[grid.Rows.Count - 1].Selected = true;

            if(countChanged != null)
                countChanged(this, new Extend.EventArgs<int>(BindingList.Count));
        }

        /// <summary>
        /// 删除一组资源
        /// </summary>
        /// <param name="Values"></param>
        public void Remove(IList<T> Values)
        {
            if (Values != null && Values.Count != 0)
            {
                // The position is captured before removal and then reduced by the number of
                // values, with clamping done by the Position setter: at row 5, removing 2 gives 3;
                // at row 1, removing 3 gives -2, which is clamped to -1.
                int pos = Position;
                foreach (T v in Values)
                    BindingList.Remove(v);


                //删除数据 再次选定下一条
                this.Position = pos - Values.Count;

                if(countChanged != null)
                    countChanged(this, new Extend.EventArgs<int>(BindingList.Count));

                // The selection-change notice is raised only when the list has become empty.
                if (Count == 0)
                    _SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 删除选中的资源
        /// </summary>
        public void RemoveSelected()
        {
            // This includes the current-row fallback of SelectedObjects, so with no selection the
            // current row is removed.
            Remove(SelectedObjects);
        }

        public void RemoveCurrent()
        {
            // A cell selection that spans several rows is left untouched.
            if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect || IsOnlyOneSelect)
                Remove(SelectedObjects);
        }

        /// <summary>
        /// 删除一个资源
        /// </summary>
        /// <param name="Value"></param>
        public void Remove(T Value)
        {
            // Steps back one row after removal, clamped by the setter; removing while at row 0
            // leaves the position at -1.
            int pos = Position;
            BindingList.Remove(Value);

            //删除数据 再次选定上一条
            this.Position = pos - 1;

            if(countChanged != null)
                countChanged(this, new Extend.EventArgs<int>(BindingList.Count));
        }
    }

}
