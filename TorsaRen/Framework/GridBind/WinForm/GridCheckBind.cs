/*
 * Shows a list of T in a WinForms DataGridView with a boolean check column, plus select-all, clear
 * and focused-row selection. On binding, ConvertDataSource builds a runtime type once, carrying a
 * bool check property and a property holding the original item. It wraps every item in one
 * instance of that type, copying T's read-write public properties, and fills a GridViewBindList of
 * that type. The selection members read and write the check property on the grid's bound list and
 * then call Refresh. GridCheckBindColumnMng wraps another column manager so that data columns are
 * read-only and the check column comes first.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Framework.GridBind.WinForm
{
    /// <summary>
    /// 底层实现列表带状态列绑定功能，并且带有全选相关功能
    /// 包装的列表除开指定的状态字段和具备业务意义的属性字段外，其他字段应该设置为可读
    /// 外部应该尽量使用包装结果实例的属性状态字段的设置
    /// 查询其他属性值应尽量使用Select返回值匿名对象
    /// 查询相同类型字段应尽量查询ValuePropertyName
    /// 用法示例：
    /// <code>
    /// GridCheckBind(_binds).GridBind(grdList,V_Base_DataDictionaryAttrBiz.BizScene.Def);
    /// grdList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    /// 
    /// _selectedBinds = GridCheckBind(_binds);
    /// _selectedBinds.SelectedAll();
    /// _selectedBinds.SelectedObjects;
    /// 
    /// 
    /// //验证
    /// GridCheckBindColumnMng _binds = new GridCheckBindColumnMng(GridBindManager(V_Base_DataDictionaryAttrBiz.BizScene.Def),
    /// 	V_Base_DataDictionaryAttrPropertyName.Selected);
    /// 
    /// GridCheckBind<V_Base_DataDictionaryAttr> _selectedBinds;
    /// GridCheckBind(_binds).GridBind(grdList,V_Base_DataDictionaryAttrBiz.BizScene.Def);
    /// _selectedBinds = GridCheckBind(_binds);
    /// _selectedBinds.SelectedAll();
    /// _selectedBinds.SelectedObjects;
    /// 
    /// //原代码
    /// List<V_Base_DataDictionaryAttr> lst;
    /// lst = (from v in d.V_Base_DataDictionaryAttrs
    /// 	   where v.IDs == _ids
    /// 	   select v.Clone() as V_Base_DataDictionaryAttr).ToList();
    /// 
    /// lst.ForEach(l =&gt; l.Def = true);
    /// GridBind(grdList, lst, V_Base_DataDictionaryAttrBiz.BizScene.Def);
    /// GridBindManager(V_Base_DataDictionaryAttrBiz.BizScene.Def).DisableColumn(
    /// 	mngColumns, V_Base_DataDictionaryAttrPropertyName.Def);
    /// grdList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    /// grdList.SufUpdateFormatForColAttr();
    /// </code>
    /// </summary>
    /// <typeparam name="T">列表元素类型</typeparam>
    public class GridCheckBind<T> : GridBindBase<T> where T : class, new()
    {
        /// <summary>
        /// 缺省的状态列名称
        /// </summary>
        public const string DefCheckedPropertyName = "GridCheckBindChecked";

        /// <summary>
        /// 缺省的值字段名称
        /// </summary>
        public const string DefValuePropertyName = "GridCheckBindValue";

        /// <summary>
        /// Chains with business scene 0 and null manager and names, so the defaults below apply.
        /// </summary>
        public GridCheckBind(DataGridView grid, IConfig config, IBindToExcel toExcel)
            : this(grid, config, toExcel, 0, null, null, null)
        {
        }

        /// <summary>
        /// Without a column manager, the columns come from the GridBindColumn attributes of T;
        /// the status column is put in front of them.
        /// </summary>
        public GridCheckBind(DataGridView grid, IConfig config, IBindToExcel toExcel, int bizScene, IGridBindColumnMng columnMng, string checkedPropertyName, string valuePropertyName)
            : base(grid, config, toExcel, bizScene, new GridCheckBindColumnMng(columnMng ?? new GridBindColumnMngImplV1<T>(), checkedPropertyName ?? DefCheckedPropertyName))
        {
            // Uses the same fallback as the one passed to GridCheckBindColumnMng, so the check
            // column maps to the property that BuildCheckType creates.
            this.CheckedPropertyName = checkedPropertyName ?? DefCheckedPropertyName;
            this.ValuePropertyName = valuePropertyName ?? DefValuePropertyName;
        }

        /// <summary>
        /// 状态列名称
        /// </summary>
        protected string CheckedPropertyName;

        /// <summary>
        /// 储存用于绑定的类型类型
        /// </summary>
        Type CheckedItemType
        {
            // Null until the first ConvertDataSource call, then reused for every later binding.
            get;
            set;
        }

        /// <summary>
        /// 储存用于绑定的类的状态属性访问器
        /// </summary>
        PropertyInfo CheckedPropertyInfo
        {
            // Null before the first binding; until then GetChecked returns false and SetChecked
            // does nothing.
            get;
            set;
        }

        /// <summary>
        /// 值字段名称
        /// </summary>
        protected string ValuePropertyName;

        /// <summary>
        /// 储存用于绑定的类的值属性访问器
        /// </summary>
        PropertyInfo ValuePropertyInfo
        {
            // Null before the first binding; until then GetValue returns null.
            get;
            set;
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public new IList<T> DataSource
        {
            get
            {
                // Returns null, not an empty list, when nothing is bound.
                if (grid.DataSource == null)
                    return null;

                // The list holds the original items stored in the value property, not the wrapper
                // copies the grid shows.
                List<T> lst = new List<T>();
                foreach (object item in grid.DataSource as IList)
                    lst.Add(GetValue(item));

                return lst;
            }
            set
            {
                Binding(value);
            }
        }

        /// <summary>
        /// 获取选中的实体
        /// </summary>
        public IList<T> SelectedObjects
        {
            get
            {
                // Items are returned in grid order, and the list is empty rather than null when
                // nothing is bound or checked.
                List<T> lst = new List<T>();
                if (grid.DataSource != null)
                    foreach (object item in grid.DataSource as IList)
                        if (GetChecked(item))
                            lst.Add(GetValue(item));

                return lst;
            }
            set
            {
                // Does nothing when no source is bound, so a selection set before binding is lost.
                if (grid.DataSource != null)
                {
                    foreach (object item in grid.DataSource as IList)
                    {
                        // The original item is compared, not the wrapper.
                        T v = GetValue(item);
                        bool exist = false;
                        // A null value clears every row; for example, rows A, B, C with value {B}
                        // leave only B checked.
                        if (value != null)
                            foreach (T each in value)
                                if ((Comparison == null && each == v)
                                    || (Comparison != null && Comparison(each, v) == 0))
                                {
                                    exist = true;
                                    break;
                                }

                        SetChecked(item, exist);
                    }
                    // Called once after all rows are set, not per row.
                    Refresh();
                }
            }
        }

        /// <summary>
        /// 当前实体
        /// </summary>
        public T Current
        {
            get
            {
                if (grid.DataSource == null || topControl == null)
                    return null;

                // Looks up the CurrencyManager that topControl's BindingContext keeps for this
                // source, which tracks the grid's current row.
                CurrencyManager cm = (CurrencyManager)topControl.BindingContext[grid.DataSource];
                // Position is negative when the list is empty or has no current row.
                object obj = cm.Position >= 0 ? cm.Current : null;
                if (obj == null)
                    return null;

                // Returns the original item of the current row; ValuePropertyInfo is not
                // null-checked here.
                return (T)ValuePropertyInfo.GetValue(obj, null);
            }
        }

        /// <summary>
        /// 当前选择状态
        /// </summary>
        public bool CurrentSelected
        {
            get
            {
                if (grid.DataSource == null || topControl == null)
                    return false;

                CurrencyManager cm = (CurrencyManager)topControl.BindingContext[grid.DataSource];
                object obj = cm.Position >= 0 ? cm.Current : null;
                // Gives false when there is no current row.
                return obj != null && (bool)CheckedPropertyInfo.GetValue(obj, null);
            }
            set
            {
                if (grid.DataSource != null && topControl != null)
                {
                    CurrencyManager cm = (CurrencyManager)topControl.BindingContext[grid.DataSource];
                    object obj = cm.Position >= 0 ? cm.Current : null;
                    if (obj != null)
                    {
                        // Writes the wrapper's check property directly, then refreshes so the
                        // checkbox cell repaints.
                        CheckedPropertyInfo.SetValue(obj, value, null);
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 将原数据类型转换为带有状态属性的类型
        /// </summary>
        protected override object ConvertDataSource(IList<T> dataSource)
        {
            //构造一个带有状态属性的类型
            if (CheckedItemType == null)
            {
                // The type and both accessors are looked up by name on the built type, so the
                // names cannot change after the first binding.
                CheckedItemType = BuildCheckType();
                CheckedPropertyInfo = CheckedItemType.GetProperty(CheckedPropertyName);
                ValuePropertyInfo = CheckedItemType.GetProperty(ValuePropertyName);
            }

            Type genListType = typeof(GridViewBindList<>);
            // The element type exists only at run time, so the generic list is closed and created
            // through reflection.
            object gridList = Activator.CreateInstance(genListType.MakeGenericType(new Type[] { CheckedItemType }));

            //获取列表添加方法
            MethodInfo mi = gridList.GetType().GetMethod("Add", new Type[] { CheckedItemType });

            // A null source yields an empty list, not null.
            if (dataSource != null)
                foreach (T item in dataSource)
                {
                    //实例化状态类
                    ConstructorInfo ci = CheckedItemType.GetConstructor(Type.EmptyTypes);
                    // Each item gets its own new wrapper with the check property at its default.
                    object checkObj = ci.Invoke(null);

                    //设置值
                    ValuePropertyInfo.SetValue(checkObj, item, null);

                    //复制属性
                    CopyProperty(item, checkObj as T);

                    //添加到列表
                    mi.Invoke(gridList, new object[] { checkObj });
                }

            // The grid shows copied property values, while the original item stays reachable
            // through the value property.
            return gridList;
        }

        /// <summary>
        /// 动态构建绑定类型
        /// </summary>
        /// <returns></returns>
        protected Type BuildCheckType()
        {
            //构造类型名称
            string name = typeof(T).Name + "_" + CheckedPropertyName;

            //获取带绑定成员信息
            List<KeyValue<string, Type>> members = new List<KeyValue<string, Type>>();
            // Example: for T named Order with default names, the type is named
            // Order_GridCheckBindChecked, with a bool GridCheckBindChecked and an Order
            // GridCheckBindValue.
            members.Add(new KeyValue<string, Type>(CheckedPropertyName, typeof(bool)));
            members.Add(new KeyValue<string, Type>(ValuePropertyName, typeof(T)));

            //动态构建类型
            Type type;
            type = TypeExtend.Build<T>(name, members, new Type[0]);

            return type;
        }

        /// <summary>
        /// 属性复制器
        /// 将源类型的属性值完整复制到目标类型
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        private void CopyProperty(T s, T t)
        {
            // Only public instance properties declared readable and writable on T are copied;
            // others keep the wrapper's defaults.
            foreach (PropertyInfo pi in typeof(T).GetProperties(
                BindingFlags.Public | BindingFlags.Instance))
            {
                if (pi.CanRead && pi.CanWrite)
                {
                    object val = pi.GetValue(s, null);
                    pi.SetValue(t, val, null);
                }
            }
        }

        /// <summary>
        /// 获取某个实例状态
        /// </summary>
        private bool GetChecked(object item)
        {
            // Guards calls made before the first binding.
            if (CheckedPropertyInfo != null)
                return (bool)CheckedPropertyInfo.GetValue(item, null);

            return false;
        }

        /// <summary>
        /// 设置某个实例状态
        /// </summary>
        private void SetChecked(object item, bool value)
        {
            if (CheckedPropertyInfo != null)
                CheckedPropertyInfo.SetValue(item, value, null);
        }

        /// <summary>
        /// 获取某个实例值
        /// </summary>
        private T GetValue(object item)
        {
            // Returns default(T), which is null for a class, when nothing has been bound yet.
            if (ValuePropertyInfo == null)
                return default(T);

            return (T)ValuePropertyInfo.GetValue(item, null);
        }

        /// <summary>
        /// 全选
        /// </summary>
        public void SelectedAll()
        {
            // Checks every row of the bound list, including rows not visible on screen.
            if (grid.DataSource != null)
            {
                foreach (object item in grid.DataSource as IList)
                    SetChecked(item, true);

                Refresh();
            }
        }

        /// <summary>
        /// 全选获得焦点的结果
        /// </summary>
        public void SelectedAllFocused()
        {
            if (grid.DataSource != null)
            {
                IList<DataGridViewRow> rows = new List<DataGridViewRow>();
                // In full-row mode the selected rows are used directly.
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                    grid.SelectedRows.Append(rows);
                else
                {
                    // Otherwise the rows owning selected cells are collected without duplicates,
                    // so a row with several selected cells is added once.
                    foreach (DataGridViewCell item in grid.SelectedCells)
                        if (!rows.Contains(item.OwningRow))
                            rows.Add(item.OwningRow);
                }

                // With no selection, the current row alone is checked.
                if (rows.Count == 0 && grid.CurrentRow != null)
                    rows.Add(grid.CurrentRow);

                foreach (DataGridViewRow item in rows)
                    SetChecked(item.DataBoundItem, true);

                Refresh();
            }
        }

        /// <summary>
        /// 全部清空
        /// </summary>
        public void ClearAll()
        {
            if (grid.DataSource != null)
            {
                // Unchecks every row and leaves the bound items otherwise unchanged.
                foreach (object item in grid.DataSource as IList)
                    SetChecked(item, false);

                Refresh();
            }
        }

        /// <summary>
        /// 默认对比器
        /// </summary>
        protected int DefComparison(T x, T y)
        {
            // Gives 0 only for the same reference and -1 otherwise, so it can only tell equality
            // and not ordering.
            if (x == y)
                return 0;
            else
                return -1;
        }
    }
    #region class GridCheckBindColumnMng
    /// <summary>
    /// 带CheckStatus的列映射管理器
    /// </summary>
    public class GridCheckBindColumnMng : IGridBindColumnMng
    {
        /// <summary>
        /// 当前实际的包装器
        /// </summary>
        private IGridBindColumnMng Mnger 
        {
            // The wrapped manager; every map comes from it.
            get;
            set;
        }

        /// <summary>
        /// 储存用于绑定的类的状态属性名称
        /// </summary>
        string CheckedPropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// 生成带状态管理器
        /// </summary>
        /// <param name="mnger">基础管理器</param>
        /// <param name="checkedPropertyName">状态列名称</param>
        public GridCheckBindColumnMng(IGridBindColumnMng mnger, string checkedPropertyName)
        {
            Mnger = mnger;
            CheckedPropertyName = checkedPropertyName;
        }

        #region IGridBindColumnAndPropertyMap Members
        /// <summary>
        /// 获取默认的映射
        /// </summary>
        public IList<GridBindColumnAndPropertyMap> GetDefMaps()
        {
            // Passed through unchanged, without the read-only rule or the check column.
            return Mnger.GetDefMaps();
        }

        /// <summary>
        /// 获取绑定的列集合
        /// </summary>
        /// <param name="bizScene"></param>
        /// <returns></returns>
        public IList<GridBindColumnAndPropertyMap> GetColumnAndPropertyMaps(int bizScene)
        {
            List<GridBindColumnAndPropertyMap> lst = new List<GridBindColumnAndPropertyMap>();

            // Falls back to the default maps when the scene has none.
            IList<GridBindColumnAndPropertyMap> maps = Mnger.GetColumnAndPropertyMaps(bizScene);

            if (maps == null)
                maps = Mnger.GetDefMaps();

            //处理限制
            foreach (GridBindColumnAndPropertyMap item in maps)
            {
                // Each map is cloned before ReadOnly is set, and every data column becomes
                // read-only.
                GridBindColumnAndPropertyMap map = item.Clone();
                map.ColumnAttribute.ReadOnly = true;
                lst.Add(map);
            }

            //添加状态列
            lst.Insert(0, new GridBindColumnAndPropertyMap()
            {
                PropertyName = CheckedPropertyName,//状态属性名称
                ColumnAttribute = new GridBindColumnAttribute()
                {
                    Title = "复选框",
                    Sequence = int.MinValue
                }
            });
            // The check map is at index 0 with Sequence int.MinValue, so it sorts ahead of the
            // others; with no data maps it is the only column.
            return lst;
        }
        #endregion IGridBindColumnAndPropertyMap Members
    }
    #endregion class GridCheckBindColumnMng
}
