/*
 * Binds an IList<T> to a WinForms DataGridView and shapes its columns from the per-scene
 * column/property maps that IGridBindColumnMng returns for BizScene. Binding hands the list
 * through the overridable ConvertDataSource to grid.DataSource, keeps the scroll position, and
 * raises the count and selection notifications. When the grid then reports a Reset binding
 * completion, InitColumns rebuilds the columns: it removes unbound ones, swaps mapped combobox and
 * lookup properties for combobox columns, and applies titles, widths, formats, alignment and
 * order. Column layouts pass between the grid and GridBindGridCfg through GetGridCfgFromNowGrid
 * and SetGridCfg, and SaveConfig stores them in IConfig under the key built by GetGridKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;
using TorsaRen.DB;

namespace TorsaRen.Framework.GridBind.WinForm {
    /// <summary>
    /// T is the row type of the bound list; OrderBy, OrderByDescending and
    /// RefreshLookupAnComboboxColumn read grid.DataSource back as IList&lt;T&gt;.
    /// </summary>
    public class GridBindBase<T> where T : class {
        /// <summary>
        /// 客户端grid配置项，用于保存grid的字段显示配置项，组名 GridCustomCfg
        /// </summary>
        protected const string GridCustomSection = "GridCustomCfg";

        /// <summary>
        /// grid所在的顶层控件
        /// </summary>
        protected System.Windows.Forms.Control topControl;

        /// <summary>
        /// 已绑定的grid
        /// </summary>
        protected System.Windows.Forms.DataGridView grid;

        /// <summary>
        /// Cache for GetGridKey. It is filled on first use and then reused, except while
        /// DataSourceKey is non-empty, when it is rebuilt on every call.
        /// </summary>
        private string gridKey;

        /// <summary>
        /// 行数变化通知 
        /// </summary>
        protected EventHandler<EventArgs<int>> countChanged;

        /// <summary>
        /// selectionChanged触发事件。
        /// </summary>
        public event EventHandler SelectionChanged;


        /// <summary>
        /// Menu items created by the Init*PupMenu methods. They stay null when the menu already had
        /// an item with the same text, which is why PupMenuOpening checks them for null.
        /// </summary>
        private ToolStripSeparator gmTs2;
        private ToolStripMenuItem gmExportToExcel;
        private ToolStripSeparator gmTs0;
        private ToolStripMenuItem gmCustomClm;
        private ToolStripSeparator gmTs1;


        /// <summary>
        /// 取得或者配置项管理接口
        /// </summary>
        protected TorsaRen.Framework.Config.IConfig Config { get; private set; }

        /// <summary>
        /// 取得或者Excel导出器接口
        /// </summary>
        protected IBindToExcel ToExcel { get; private set; }

        /// <summary>
        /// 当前的BizScene。
        /// </summary>
        protected int BizScene { get; private set; }

        /// <summary>
        /// 列管理器
        /// </summary>
        protected IGridBindColumnMng ColumnMng { get; private set; }

        /// <summary>
        /// 从服务器端读取的Grid的缺省配置
        /// </summary>
        protected GridBindGridCfg DefaultGridCfg { get; set; }
        /// <summary>
        /// 用于获取GridBindColumnCombobox所标记的列所绑定的Items。
        /// </summary>
        public dlgGetComboboxColumnItems GetComboboxColumnItems { get; set; }
        /// <summary>
        /// 用于获取GridBindColumnLookup所标记的列所绑定的DataSource。
        /// </summary>
        public dlgGetLookupColumnDataSource GetLookupColumnDataSource { get; set; }

        /// <summary>
        /// 当前绑定的数据的名称，用于绑定数据后生成的grid的自定义配置的Key，可以为空，但同一个bizScene 的DataSourceName或者同为空，或者不同为空。
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// 当前绑定的数据的名称，用于绑定数据后生成的grid的自定义配置的Key，可以为空，但同一个bizScene 的DataSourceName或者同为空，或者不同为空。
        /// </summary>
        public string DataSourceKey { get; private set; }

        /// <summary>
        /// 得到当前数据绑定源中的数据记录，如果取不到返回0，没有数据返回0。
        /// </summary>
        virtual public int Count {
            // Only an IList data source can be counted, so a null DataSource (before the first
            // Binding) or a ConvertDataSource result that is not an IList gives 0.
            get {
                if (grid.DataSource is IList)
                    return ((IList)grid.DataSource).Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 比较器，可以为空表示不排序
        /// </summary>
        public Comparison<T> Comparison { get; set; }

        /// <summary>
        /// 此值用于特殊情况的修正，当存储的xml和配置表中容器的字段无法一一对应上时，用户可以在创建goToSee后，加载数据前，在这个值中进行数据匹配，其他情况请不要使用。
        /// </summary>
        public GridBindGridCfg gridCfgInit { get; set; }

        /// <summary>
        /// The fields are assigned before the columnMng null check, so the exception for a missing
        /// column manager is thrown after they are set. The custom-columns menu is added before the
        /// export item, so export appears below it.
        /// </summary>
        public GridBindBase(System.Windows.Forms.DataGridView grid, IConfig config, IBindToExcel toExcel, int bizScene, IGridBindColumnMng columnMng) {
            this.grid = grid;
            this.Config = config;
            this.ToExcel = toExcel;
            this.ColumnMng = columnMng;
            this.BizScene = bizScene;
            if (columnMng == null)
                throw new Exception("列管理器-IGridBindColumnMng不能为空。");
            // Binding.Refresh later looks up the CurrencyManager in this control's BindingContext.
            this.topControl = grid.GetTopControl();
            //首先绑定，以后才能在数据绑定后设置。
            grid.DataError += new DataGridViewDataErrorEventHandler(GridDataError);
            // Binding does not call InitColumns directly; the columns are rebuilt only through
            // this handler.
            grid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(GridDataBindingComplete);
            InitCustomPupMenu();
            // Without an exporter there is no export menu item. The public ExportToExcel still
            // calls ToExcel directly.
            if (toExcel != null)
                InitExportToExcelPupMenu();
        }

        /// <summary>
        /// 得到grid在配置文件中唯一的标识符
        /// </summary>
        /// <returns></returns>
        protected string GetGridKey() {
            // A non-empty DataSourceKey can change between bindings, so the cached key is dropped
            // and rebuilt each time. Without a key, the first result is kept even if control names
            // change later.
            if (!string.IsNullOrEmpty(DataSourceKey))
                gridKey = null;

            if (string.IsNullOrEmpty(gridKey)) {
                // 名称加上类名称，防止不同的grid的控件名称相同
                gridKey = typeof(T).Name;
                // Walks from the grid up through every parent. For example, T=Order with grid
                // "dgv" in panel "pnl" on form "MainFm" gives "Order.dgv.pnl.MainFm".
                Control top = grid;
                do {
                    gridKey += "." + top.Name;
                    top = top.Parent;
                } while (top != null);
                // The key is prepended with no separator: DataSourceKey "K1" turns the example
                // into "K1Order.dgv.pnl.MainFm".
                if (!string.IsNullOrEmpty(DataSourceKey))
                    gridKey = DataSourceKey + gridKey;
                // 此综合字段太长，取最前面150个字符
                if (gridKey.Length > 150)
                    gridKey = (gridKey.GetHashCode().ToString() + gridKey).Substring(0, 150);
            }
            // Keys longer than 150 characters start with the full string's hash code before
            // truncation. Two long keys that share their first 150 characters can still differ
            // through the hash prefix.
            return gridKey;
        }

        /// <summary>
        /// 初始化字段的列 
        /// </summary>
        private void InitColumns() {
            // When the maps are null or empty, the grid's columns are left exactly as binding
            // produced them.
            IList<GridBindColumnAndPropertyMap> ets = ColumnMng.GetColumnAndPropertyMaps(BizScene);
            if(ets != null && ets.Count != 0) {
                // 去除没有数据绑定的列
                for(int i = grid.Columns.Count - 1; i >= 0; i--) {
                    // The loop runs backwards so that RemoveAt does not shift the columns still to
                    // be visited. Any column without a DataPropertyName is dropped here.
                    if(string.IsNullOrEmpty(grid.Columns[i].DataPropertyName))
                        grid.Columns.RemoveAt(i);
                }

                // 所有的属性在缺省状态下都不显示。
                // Only the columns named after their property, as the binding generates them; the
                // designer's own columns keep the layout it gave them.
                foreach(DataGridViewColumn clm in grid.Columns)
                    if(clm.Name == clm.DataPropertyName)
                        clm.Visible = false;

                // The position of a map in the list becomes the column's DisplayIndex. Generated
                // columns with no map stay hidden from the step above, and maps whose property has
                // no column are skipped.
                for(int i = 0; i < ets.Count; i++) {
                    GridBindColumnAndPropertyMap etm = ets[i];
                    DataGridViewColumn clm = grid.Columns[etm.PropertyName];
                    if(clm != null) {
                        if(etm.ColumnAttribute is GridBindColumnComboboxAttribute
                            || etm.ColumnAttribute is GridBindColumnLookupAttribute) {
                            // The index is captured before removal so that the combobox column
                            // replaces the original in the same slot. Its Name is copied after
                            // insertion, and clm is repointed so the settings below apply to the
                            // new column.
                            int index = grid.Columns.IndexOf(clm);
                            DataGridViewComboBoxColumn cbxClm = new DataGridViewComboBoxColumn();
                            cbxClm.DataPropertyName = etm.PropertyName;
                            cbxClm.Visible = false;
                            if(etm.ColumnAttribute is GridBindColumnLookupAttribute
                                && GetLookupColumnDataSource != null) {
                                GridBindColumnLookupAttribute lookup = etm.ColumnAttribute as GridBindColumnLookupAttribute;
                                cbxClm.DisplayMember = lookup.DisplayMember;
                                cbxClm.ValueMember = lookup.ValueMember;
                                try {
                                    // Any exception from the delegate is rethrown with the
                                    // property name prefixed. Only its message is kept.
                                    cbxClm.DataSource = GetLookupColumnDataSource(lookup.Clone());
                                }
                                catch(Exception ex) {
                                    throw new Exception("配置文件属性“" + lookup.PropertyName + ex.Message);
                                }
                            }
                            // Items listed on the attribute take precedence. The
                            // GetComboboxColumnItems delegate is asked only when the attribute's
                            // Items is null or empty, and a null result leaves the items
                            // unchanged.
                            if(etm.ColumnAttribute is GridBindColumnComboboxAttribute) {
                                GridBindColumnComboboxAttribute combobox = etm.ColumnAttribute as GridBindColumnComboboxAttribute;
                                if(combobox.Items != null && combobox.Items.Length != 0) {
                                    cbxClm.Items.Clear();
                                    foreach(string clmItem in combobox.Items) {
                                        cbxClm.Items.Add(clmItem);
                                    }
                                }
                                else if(GetComboboxColumnItems != null) {
                                    IList<string> items;
                                    try {
                                        items = GetComboboxColumnItems(combobox.Clone());
                                    }
                                    catch(Exception ex) {
                                        throw new Exception("配置文件属性“" + combobox.PropertyName + ex.Message);
                                    }
                                    if(items != null) {
                                        cbxClm.Items.Clear();
                                        foreach(string clmItem in items) {
                                            cbxClm.Items.Add(clmItem);
                                        }
                                    }
                                }
                            }
                            grid.Columns.RemoveAt(index);
                            grid.Columns.Insert(index, cbxClm);
                            cbxClm.Name = clm.Name;
                            clm = cbxClm;
                        }
                        clm.HeaderText = etm.ColumnAttribute.Title;
                        // The attribute can only turn ReadOnly on, never clear it.
                        clm.ReadOnly = clm.ReadOnly || etm.ColumnAttribute.ReadOnly;
                        // A width is applied only when it is positive. AutoSizeMode is set to None
                        // first, because otherwise auto-sizing would override the fixed width.
                        if(etm.ColumnAttribute.Width > 0) {
                            clm.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            clm.Width = etm.ColumnAttribute.Width;
                        }
                        if(!string.IsNullOrEmpty(etm.ColumnAttribute.FormatString))
                            clm.DefaultCellStyle.Format = etm.ColumnAttribute.FormatString;
                        // Any other alignment value leaves the cell style's existing alignment
                        // untouched.
                        switch(etm.ColumnAttribute.Alignment) {
                            case GridBindColumnAlignment.Left:
                                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                break;
                            case GridBindColumnAlignment.Middle:
                                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                break;
                            case GridBindColumnAlignment.Right:
                                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            default:
                                break;
                        }

                        // Every mapped column is shown, sortable by header click, and ordered by
                        // its map position, even if the designer had hidden it.
                        clm.Visible = true;
                        clm.DisplayIndex = i;
                        clm.SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新下拉框中的列表list
        /// </summary>
        public void RefreshLookupAnComboboxColumn() {
            // Binding null and then rebinding the same list, name and key causes another Reset
            // completion. That makes InitColumns rebuild the combobox and lookup columns and query
            // both delegates again. Clearing DefaultGridCfg drops the cached server default.
            DefaultGridCfg = null;
            string nameBafore = DataSourceName;
            string keyBefore = DataSourceKey;
            IList<T> sourceBefore = grid.DataSource as IList<T>;
            Binding((IList<T>)null);
            Binding(sourceBefore, nameBafore, keyBefore);
        }

        /// <summary>
        /// 配置Grid。
        /// </summary>
        /// <param name="gridCfg"></param>
        protected void SetGridCfg(GridBindGridCfg gridCfg) {
            // With no saved layout, only the display order is reset from the map order; visibility
            // and width stay as they are.
            if(gridCfg == null || gridCfg.Count == 0) {
                IList<GridBindColumnAndPropertyMap> ets = ColumnMng.GetColumnAndPropertyMaps(BizScene);
                if(ets == null || ets.Count <= 0)
                    return;
                for(int i = 0; i < ets.Count; i++) {
                    DataGridViewColumn clm = grid.Columns[ets[i].PropertyName];
                    if(clm != null)
                        clm.DisplayIndex = i;
                }
                return;
            }
            // The dictionary is keyed by DataPropertyName, so two columns bound to the same
            // property (or two with empty names) make Add throw. All frozen flags are cleared
            // first so only the configuration decides them.
            Dictionary<string, DataGridViewColumn> clms = new Dictionary<string, DataGridViewColumn>();
            foreach(DataGridViewColumn clm in grid.Columns) {
                clms.Add(clm.DataPropertyName, clm);
                clm.Frozen = false;
            }

            // Only visible columns receive consecutive display indices; hidden ones keep their
            // previous index.
            int disIdx = 0;
            short frozen = gridCfg.Frozen;
            int widthCount = 0;
            foreach(GridBindColumnCfg col in gridCfg) {
                DataGridViewColumn clm;
                if(clms.TryGetValue(col.DataPropertyName, out clm)) {
                    clm.Visible = col.Visible;
                    clm.Width = col.Width;
                    if(col.Visible) {
                        clm.DisplayIndex = disIdx;
                        disIdx++;
                    }
                    // The counter drops only for entries that matched a column, so the first
                    // Frozen matched entries in configuration order are frozen. For example,
                    // Frozen=2 with entries A,B,C freezes A and B. Hidden entries still use up the
                    // count. Columns absent from the configuration stay unfrozen with their
                    // visibility unchanged.
                    clm.Frozen = frozen > 0;
                    frozen--;
                    if(clm.Frozen)
                        widthCount += clm.Width;
                }
            }
            // 如果冻结列的宽度已经超过了Grid的一定比例, 比如70%, 则对冻结列的宽度进行调整.
            if(widthCount > grid.Width * 0.7) {
                double rate = grid.Width * 0.7 / widthCount;
                foreach(DataGridViewColumn clm in grid.Columns)
                    if(clm.Frozen) {
                        int w = (int)(clm.Width * rate);
                        clm.Width = w > 10 ? w : 10;
                    }
            }
        }


        /// <summary>
        /// 从当前grid上得到grid的GridBindGridCfg
        /// </summary>
        /// <returns></returns>
        protected GridBindGridCfg GetGridCfgFromNowGrid() {
            // Builds a snapshot that GetGridCfgFromNowGrid's callers can hand back to SetGridCfg:
            // the dialog edits it, and SaveConfig serialises it through ValueStr.
            GridBindGridCfg gridCfg = new GridBindGridCfg();
            // 我们筛选出在DataPropertyName中指定的所有的列，其他的列我们不输出。
            IList<DataGridViewColumn> clms = new List<DataGridViewColumn>();
            foreach(DataGridViewColumn clm in grid.Columns) {
                // The maps are fetched again for each column. When there are none, every column is
                // included; otherwise only columns bound to a mapped property are.
                IList<GridBindColumnAndPropertyMap> cmaps = ColumnMng.GetColumnAndPropertyMaps(BizScene);
                if(cmaps == null || cmaps.Count == 0) {
                    clms.Add(clm);
                }
                else {
                    foreach(GridBindColumnAndPropertyMap cmap in cmaps) {
                        if(cmap.PropertyName == clm.DataPropertyName) {
                            clms.Add(clm);
                            break;
                        }
                    }
                }
            }
            // 根据显示的顺序排列
            clms.Sort(CompDispIdx);

            // Frozen columns always sit at the left of the display order, so counting them after
            // sorting matches SetGridCfg's rule of freezing the first Frozen entries.
            int frozen = 0;
            foreach(DataGridViewColumn clm in clms) {
                GridBindColumnCfg col = new GridBindColumnCfg();
                col.Visible = clm.Visible;
                if(clm.Frozen)
                    frozen++;
                // The width is stored as a short, so it must fit in 16 bits.
                col.Width = (short)clm.Width;
                col.DataPropertyName = clm.DataPropertyName;
                col.HeaderText = clm.HeaderText;
                gridCfg.Add(col);
            }
            gridCfg.Frozen = (short)frozen;
            return gridCfg;
        }

        /// <summary>
        /// 根据顺序的比较
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int CompDispIdx(DataGridViewColumn x, DataGridViewColumn y) {
            // Display indices are small and non-negative, so the subtraction cannot overflow.
            return x.DisplayIndex - y.DisplayIndex;
        }

        /// <summary>
        /// Item-level notifications such as ItemChanged do not rebuild the columns; only a Reset
        /// does.
        /// </summary>
        private void GridDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            // The columns exist only when binding completes, which for a grid not yet shown is
            // after Binding has returned.
            if(e.ListChangedType == ListChangedType.Reset)
                InitColumns();
        }

        private void GridDataError(object sender, DataGridViewDataErrorEventArgs e) {
            // An IndexOutOfRangeException thrown from CurrencyManager.PositionChanged produces the
            // binding message. Any other error committing a cell's value shows its own message, as
            // the grid's default dialog would, unless the form's own handler has cancelled it after
            // showing its message; errors formatting a value for display stay silent.
            if(!e.Cancel && e.Exception is IndexOutOfRangeException) {
                // The stack of the exception itself is searched, so this detects where the error
                // was thrown, not where it is handled.
                StackTrace trace = new StackTrace(e.Exception);
                for(int i = 0; i < trace.FrameCount; i++) {
                    MethodBase method = trace.GetFrame(i).GetMethod();
                    Type type = method.DeclaringType;
                    if(type == typeof(CurrencyManager) && method.Name == "PositionChanged") {
                        // Both placeholders use this binder's runtime type name, not
                        // typeof(T).Name.
                        string mes = @"grid绑定的列表属性 “" + GetType().Name
                            + @"”和grid绑定的列表属性不匹配，从 bindSourceName 到 配置类型“" + GetType().Name
                            + @"”之间，没有正确的转换。";
                        ExUI.ShowErrInfo(mes);
                        return;
                    }
                }
            }
            // Context is a flags value, so the Commit bit is tested with a bitwise AND.
            if(!e.Cancel && (e.Context & DataGridViewDataErrorContexts.Commit) != 0)
                ExUI.ShowErrInfo(e.Exception.Message);
        }

        /// <summary>
        /// 得到当前grid的所有列连接在一起。
        /// </summary>
        /// <returns></returns>
        private string GetColumnsText() {
            // Joins the column names with commas, for example "Id,Name,Qty". It returns null when
            // the grid has no columns.
            string tmp = null;
            foreach(DataGridViewColumn clm in grid.Columns) {
                tmp = (string.IsNullOrEmpty(tmp) ? "" : tmp + ",") + clm.Name;
            }
            return tmp;
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="dataSource"></param>
        public void Binding(IList<T> dataSource) {
            // A null key differs from any non-empty current DataSourceKey, so this overload also
            // drops DefaultGridCfg in that case.
            Binding(dataSource, null, null);
        }
        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceName">数据源的名称</param>
        public void Binding(IList<T> dataSource, string dataSourceName) {
            Binding(dataSource, dataSourceName, null);
        }

        /// <summary>
        /// Relays the grid's SelectionChanged to subscribers with the original sender. Binding
        /// calls it once itself with this binder as the sender.
        /// </summary>
        protected void _SelectionChanged(object sender, EventArgs e) {
            if(this.SelectionChanged != null)
                this.SelectionChanged(sender, e);
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceName">数据源的名称</param>
        public void Binding(IList<T> dataSource, string dataSourceName, string dataSourceKey) {
            // Unhooked while the data source is replaced, so selection changes caused by rebinding
            // are not relayed one by one. The removal before the add keeps exactly one
            // subscription across repeated Binding calls.
            grid.SelectionChanged -= _SelectionChanged;
            this.DataSourceName = dataSourceName;
            // DefaultGridCfg is cleared only when the key actually changes; a new name alone keeps
            // it.
            if (this.DataSourceKey != dataSourceKey) {
                this.DataSourceKey = dataSourceKey;
                this.DefaultGridCfg = null;
            }
            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, which leaves idx at 0.
            int idx = 0;
            // 干掉Grid 原有的数据并重新绑定
            if (grid.FirstDisplayedScrollingRowIndex >= 0)
                idx = grid.FirstDisplayedScrollingRowIndex; 
            grid.DataSource = ConvertDataSource(dataSource);
            // Example: if row 40 was at the top and the new list has 100 rows, the grid scrolls
            // back to row 40. If it has 30 rows, the grid stays at the top.
            if (grid.Rows.Count > idx)
                grid.FirstDisplayedScrollingRowIndex = grid.Rows[idx].Index;
            // The count is reported after DataSource is assigned, so it reflects the new list (0
            // for null).
            if (countChanged != null)
                countChanged(this, new EventArgs<int>(this.Count));
            AfterBind();

            // After the hook runs, subscribers get exactly one notification for the whole
            // rebinding.
            grid.SelectionChanged += _SelectionChanged;
            _SelectionChanged(this, new EventArgs());
        }

        /// <summary> 
        /// 用于BelongLoadData中的类，可以用此函数破坏BelongLoadData的配置能力。
        /// </summary>
        virtual internal void AfterBind() {

        }


        /// <summary>
        /// 刷新显示，主要是刷新下拉框中的列表。
        /// </summary>
        public void Refresh() {
            // Does nothing while unbound. Unlike InitColumns, it asks GetComboboxColumnItems
            // whenever that delegate is set, even for attributes that list their own items.
            if (grid.DataSource != null) {
                IList<GridBindColumnAndPropertyMap> ets = ColumnMng.GetColumnAndPropertyMaps(BizScene);
                if(ets != null && ets.Count > 0) {
                    for(int i = 0; i < ets.Count; i++) {
                        GridBindColumnAndPropertyMap etm = ets[i];
                        if(etm.ColumnAttribute is GridBindColumnComboboxAttribute
                            || etm.ColumnAttribute is GridBindColumnLookupAttribute) {
                            // Expects the combobox column that InitColumns put in place of the
                            // property's column.
                            DataGridViewComboBoxColumn cbxClm = grid.Columns[etm.PropertyName] as DataGridViewComboBoxColumn;
                            if(etm.ColumnAttribute is GridBindColumnLookupAttribute
                                && GetLookupColumnDataSource != null) {
                                GridBindColumnLookupAttribute lookup = etm.ColumnAttribute as GridBindColumnLookupAttribute;
                                try {
                                    cbxClm.DataSource = GetLookupColumnDataSource(lookup.Clone());
                                }
                                catch(Exception ex) {
                                    throw new Exception("配置文件属性“" + lookup.PropertyName + ex.Message);
                                }
                            }
                            if(etm.ColumnAttribute is GridBindColumnComboboxAttribute
                                && GetComboboxColumnItems != null) {
                                GridBindColumnComboboxAttribute combobox = etm.ColumnAttribute as GridBindColumnComboboxAttribute;
                                IList<string> items;
                                try {
                                    items = GetComboboxColumnItems(combobox.Clone());
                                }
                                catch(Exception ex) {
                                    throw new Exception("配置文件属性“" + combobox.PropertyName + ex.Message);
                                }
                                if(items != null) {
                                    cbxClm.Items.Clear();
                                    foreach(string clmItem in items) {
                                        cbxClm.Items.Add(clmItem);
                                    }
                                }
                            }
                        }
                    }
                }

                int clmIdx = -1;
                int rowIdx = -1;

                // A single selected cell is remembered only in CellSelect or RowHeaderSelect mode.
                // Other modes or multiple selections are not restored.
                if ((this.grid.SelectionMode == DataGridViewSelectionMode.CellSelect) ||
                    (this.grid.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)) {
                    if (this.grid.SelectedCells.Count == 1) {
                        clmIdx = this.grid.SelectedCells[0].ColumnIndex;
                        rowIdx = this.grid.SelectedCells[0].RowIndex;
                    }
                }

                // The CurrencyManager is looked up by the same data source object in the top
                // control's BindingContext.
                CurrencyManager cm = (CurrencyManager)this.topControl.BindingContext[grid.DataSource];

                // 以下语句能够刷新grid内容，但会使所有的cell失去选中状态.
                cm.Refresh();

                // The bounds are checked again because the refresh may have shrunk the rows or
                // columns.
                if (rowIdx >= 0 && rowIdx < grid.Rows.Count && clmIdx >= 0 && clmIdx < grid.Columns.Count) {
                    foreach (DataGridViewCell cell in grid.SelectedCells)
                        cell.Selected = false;
                    // Setting CurrentCell to a cell in a hidden row or column throws, so the cell
                    // is then only marked selected.
                    grid.Rows[rowIdx].Cells[clmIdx].Selected = true;
                    // 设置焦点
                    if (grid.Columns[clmIdx].Visible && grid.Rows[rowIdx].Visible)
                        grid.CurrentCell = grid.Rows[rowIdx].Cells[clmIdx];
                }
            }
        }

        /// <summary>
        /// Returns the list unchanged. Count, Refresh and the sort methods rely on the result still
        /// being an IList (or IList&lt;T&gt;).
        /// </summary>
        virtual protected object ConvertDataSource(IList<T> dataSource) {
            return dataSource;
        }

        /// <summary>
        /// 初始化 导出到excel的方法
        /// </summary>
        private void InitExportToExcelPupMenu() {
            // An existing item with the same text, such as one added by another binder sharing the
            // menu, stops a second export item from being added.
            ContextMenuStrip pm = GetPupMenu();
            foreach(ToolStripItem item in pm.Items) {
                if(item != null && item.Text == "保存结果到Excel")
                    return;
            }
            // The separator is added only when the menu already has items, so a new menu does not
            // start with one.
            if(pm.Items.Count > 0) {
                gmTs2 = new ToolStripSeparator();
                pm.Items.Add(gmTs2);
            }

            gmExportToExcel = new ToolStripMenuItem();
            pm.Items.Add(gmExportToExcel);

            gmExportToExcel.Text = "保存结果到Excel";
            gmExportToExcel.Click += gmExportToExcel_Click;
        }

        /// <summary>
        /// 从grid 中获取 pupMenu 对象
        /// </summary>
        /// <returns></returns>
        private ContextMenuStrip GetPupMenu() {
            // Reuses the grid's menu or creates and attaches one. Removing before adding leaves a
            // single Opening subscription, even though both Init methods call this.
            ContextMenuStrip pm;
            if (grid.ContextMenuStrip != null)
                pm = grid.ContextMenuStrip;
            else {
                pm = new ContextMenuStrip();
                grid.ContextMenuStrip = pm;
            }
            pm.Opening -= PupMenuOpening;
            pm.Opening += PupMenuOpening;
            return pm;
        }

        /// <summary>
        /// Both items are disabled until a data source is bound.
        /// </summary>
        private void PupMenuOpening(object sender, CancelEventArgs e) {
            if(gmCustomClm != null)
                gmCustomClm.Enabled = grid.DataSource != null;
            if(gmExportToExcel != null)
                gmExportToExcel.Enabled = grid.DataSource != null;
        }

        /// <summary>
        /// 初始化 显示列 保存到插件菜单
        /// </summary>
        private void InitCustomPupMenu() {
            ContextMenuStrip pm = GetPupMenu();

            // Any of the three texts counts as the custom menu already being present. Only the
            // custom-columns item is created below.
            foreach(ToolStripItem item in pm.Items) {
                if(item != null) {
                    if(item.Text == "自定义显示列")
                        return;
                    if(item.Text == "保存本次配置")
                        return;
                    if(item.Text == "清除自定义配置")
                        return;
                }
            }
            if(pm.Items.Count > 0) {
                gmTs0 = new ToolStripSeparator();
                pm.Items.Add(gmTs0);
            }

            gmCustomClm = new ToolStripMenuItem();
            gmTs1 = new ToolStripSeparator();

            gmCustomClm.Text = "自定义显示列";
            gmCustomClm.Click += gmCustomClm_Click;
            pm.Items.Add(gmTs1);
            pm.Items.Add(gmCustomClm);
        }

        /// <summary>
        /// 自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gmCustomClm_Click(object sender, EventArgs e) {
            // TopMost is turned off while the modal dialog is shown so it cannot be covered, and
            // finally restores it even if the dialog throws.
            Form fm = grid.GetControlParentForm();
            bool isTopMost = fm.TopMost;
            if(isTopMost)
                fm.TopMost = false;
            try {

                ColumnCustomFm columnCustomFm = new ColumnCustomFm();
                // The dialog edits a snapshot of the current layout, which is applied to the grid
                // only on OK.
                columnCustomFm.Value = GetGridCfgFromNowGrid();
                if(columnCustomFm.ShowDialog() == DialogResult.OK)
                    SetGridCfg(columnCustomFm.Value);
            }
            finally {
                if(isTopMost)
                    fm.TopMost = true;
            }
        }

        /// <summary>
        /// 保存自定义配置
        /// </summary>
        /// <returns></returns>
        public bool SaveConfig() {
            // Returns false without an IConfig; otherwise it returns the result of WriteString.
            // The section is GridCustomSection and the key comes from GetGridKey.
            if (this.Config == null)
                return false;
            GridBindGridCfg gridCfg = GetGridCfgFromNowGrid();
            bool ret = Config.WriteString(GridCustomSection, GetGridKey(), gridCfg.ValueStr, null);
            return ret;
        }

        private void gmSave_Click(object sender, EventArgs e) {
            bool ret = SaveConfig();
            ExUI.ShowInfo("保存 " + (ret ? "成功" : "失败"));
        }

        /// <summary>
        /// Clears the saved layout by writing an empty string, then reapplies DefaultGridCfg. When
        /// that is null, SetGridCfg only restores the map order.
        /// </summary>
        private void gmClear_Click(object sender, EventArgs e) {
            Config.WriteString(GridCustomSection, GetGridKey(), "", null);
            SetGridCfg(DefaultGridCfg);
            ExUI.ShowInfo("清除 成功。");
        }

        /// <summary>
        /// 导出到Excel，如果文件名为空，则打开一个窗体由用户选择路径名称。
        /// </summary>
        /// <param name="fileName">文件名称，可以为空</param>
        /// <returns>true成功，false表示失败或者用户取消。</returns>
        public KeyText<bool> ExportToExcel(string fileName) {
            // The suggested file name is DataSourceName plus ".xlsx", for example "Orders.xlsx",
            // or empty when there is no name.
            if (string.IsNullOrEmpty(fileName))
                fileName = ExFileDialog.GetSaveFileName(DlgStyleNames.ExportToExcel, 
                    string.IsNullOrEmpty(DataSourceName) ? "" : DataSourceName + ".xlsx", "");
            // An empty name, for example after cancelling the dialog, returns Key=false with null
            // Text.
            if(string.IsNullOrEmpty(fileName))
                return new KeyText<bool>(false, null);
            // The export works on a DataTable built from the grid, not on the bound list directly.
            DataTable tbl = ExGridView.ToDataTable(grid);
            KeyText<bool> ret = ToExcel.DataTableToExcel(tbl, fileName);
            return ret;
        }

        /// <summary>
        /// 导出到Excel
        /// </summary>
        private void gmExportToExcel_Click(object sender, EventArgs e) {
            // Only success is reported; a false Key produces no message here.
            KeyText<bool> ret = ExportToExcel(null);
            if(ret.Key)
                ExUI.ShowInfo("导出成功：" + ret.Text);
        }

        /// <summary>
        /// 在内存中对表格的内容进行排序，因为是在内存中，因此速度很快。 
        /// </summary>
        /// <typeparam name="TKey">键值的类型</typeparam>
        /// <param name="keySelector">取键值的函数</param>
        public void OrderBy<TKey>(PKFunc<T, TKey> keySelector) {
            // Sorts into a temporary list, then writes the items back by index. The same list
            // instance stays bound, and Refresh redraws it and restores the selected cell.
            // Example: [3,1,2] keyed by value becomes [1,2,3]. The data source must be an
            // IList<T>.
            if(grid.DataSource != null) {
                List<T> tmp = new List<T>();
                foreach(T item in new OrderedEnumerable<T, TKey>(grid.DataSource as IList<T>, keySelector, null, false)
                    .Each()) {
                    tmp.Add(item);
                }
                for(int i = 0; i < tmp.Count; i++) {
                    (grid.DataSource as IList<T>)[i] = tmp[i];
                }
                Refresh();
            }
        }

        /// <summary>
        /// 在内存中对表格的内容进行排序，因为是在内存中，因此速度很快。 
        /// </summary>
        /// <typeparam name="TKey">键值的类型</typeparam>
        /// <param name="keySelector">取键值的函数</param>
        public void OrderByDescending<TKey>(PKFunc<T, TKey> keySelector) {
            // Same as OrderBy, except that the fourth OrderedEnumerable argument is true instead
            // of false.
            if(grid.DataSource != null) {
                List<T> tmp = new List<T>();
                foreach(T item in new OrderedEnumerable<T, TKey>(grid.DataSource as IList<T>, keySelector, null, true)
                    .Each()) {
                    tmp.Add(item);
                }
                for(int i = 0; i < tmp.Count; i++) {
                    (grid.DataSource as IList<T>)[i] = tmp[i];
                }
                Refresh();
            }
        }
    }
}
