/*
 * Defines one row of an Excel help sheet: the attributes map the two text properties to titled
 * columns on a named sheet, and the static method builds the fixed rows for that sheet.
 */
using TorsaRen.Excel;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 使用帮助
    /// </summary>
    [ExcelSheet(Name = "帮助信息")] // Sheet名称
    public class EtpHelp
    {
        /// <summary>
        /// 列名称
        /// </summary>
        [ExcelColumn(Title = "列")] // 列名称
        public string ColumnName { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [ExcelColumn(Title = "说明")] // 列名称
        public string Text { get; set; }

        /// <summary>
        /// 获取单双满课号
        /// </summary>
        public static IList<EtpHelp> GetOddEvenWeekLsnHelp()
        {
            // Each call builds a new list holding exactly one help row.
            return new List<EtpHelp>() 
            { 
                new EtpHelp() { ColumnName = "单周、双周符号", Text = "1、2َ课连排中‘ồ’代表单周，‚₂،₄’代表双周。" } 
            };
        }
    }
}
