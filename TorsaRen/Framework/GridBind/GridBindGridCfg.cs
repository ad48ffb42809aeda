using System.Collections.Generic;
using System.Text;
using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 表格配置，按显示顺序存放各列的配置
    /// </summary>
    public class GridBindGridCfg : List<GridBindColumnCfg>
    {
        private short _frozen;
        /// <summary>
        /// 冻结的列数
        /// </summary>
        public short Frozen
        {
            get { return _frozen; }
            set { _frozen = value; }
        }

        /// <summary>
        /// Saved form: the frozen count as a fixed-length number string, then each column's
        /// ValueStr, separated by ";".
        /// </summary>
        public string ValueStr
        {
            get
            {
                StringBuilder builder = new StringBuilder(ExTrimnessIntStr.ToString(this.Frozen));
                foreach (GridBindColumnCfg col in this)
                    builder.Append(';').Append(col.ValueStr);
                return builder.ToString();
            }
        }
    }
}
