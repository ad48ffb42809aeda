using System.Collections.Generic;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 获取GridBindColumnCombobox所标记的列所绑定的Items
    /// </summary>
    public delegate IList<string> dlgGetComboboxColumnItems(GridBindColumnComboboxAttribute combobox);

    /// <summary>
    /// 获取GridBindColumnLookup所标记的列所绑定的DataSource
    /// </summary>
    public delegate object dlgGetLookupColumnDataSource(GridBindColumnLookupAttribute lookup);
}
