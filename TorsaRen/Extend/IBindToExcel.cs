using System.Data;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 将表格数据导出到Excel文件
    /// </summary>
    public interface IBindToExcel
    {
        /// <summary>
        /// 一个DataTable导出为一个工作表
        /// </summary>
        KeyText<bool> DataTableToExcel(DataTable table, string fileName);

        /// <summary>
        /// DataSet的每个DataTable导出为一个工作表
        /// </summary>
        KeyText<bool> DataSetToExcel(DataSet dataSet, string fileName);
    }
}
