using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 视图对象接口
    /// </summary>
    public interface IViewEntity
    {
        /// <summary>
        /// 对象值
        /// </summary>
        ISlnEntity Value { get; }

        /// <summary>
        /// 类别文本
        /// </summary>
        [GridBindColumn(Title = "类别")]
        string TheTypeText { get; }

        /// <summary>
        /// 名称
        /// </summary>
        [GridBindColumn(Title = "名称", Width = 150)]
        string Name { get;  }

        #region 次序相关

        /// <summary>
        /// 次序码
        /// </summary>
        [GridBindColumn(Title = "次序")]
        string Sequence { get; set; }

        #endregion
    }
}
