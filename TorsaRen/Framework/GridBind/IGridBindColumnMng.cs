using System.Collections.Generic;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 列表数据绑定列管理器
    /// </summary>
    public interface IGridBindColumnMng
    {
        /// <summary>
        /// 获取默认的映射
        /// </summary>
        IList<GridBindColumnAndPropertyMap> GetDefMaps();

        /// <summary>
        /// 获取业务场景绑定的列集合
        /// </summary>
        IList<GridBindColumnAndPropertyMap> GetColumnAndPropertyMaps(int bizScene);
    }
}
