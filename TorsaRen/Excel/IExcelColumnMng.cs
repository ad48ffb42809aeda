using System;
using System.Collections.Generic;

namespace TorsaRen.Excel
{
    /// <summary>
    /// Excel列与属性对应管理
    /// </summary>
    public interface IExcelColumnMng
    {
        IList<ExcelColumnAndPropertyMap> ListClmPropertyMap(Type type);
    }
}
