namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 根组织结构接口
    /// 成员可担当根组织
    /// 
    /// </summary>
    public interface IRootEntity:ISlnEntity
    {
        #region 对象属性

        /// <summary>
        /// 代码: GlobalId
        /// 指命名空间: SolutionId
        /// 解决方案ID。1.新增对象时自动设置; 2.硬编码
        /// </summary>
        long AutoId { get; set; }
        /// <summary>
        ///  解决方案ID
        /// </summary>
        long SolutionId { get; set; }
        /// <summary>
        /// 外部系统ID
        /// </summary>
        string OutAppId { get; }

        /// <summary>
        /// 名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 次序码
        /// </summary>
        string Sequence { get; set; }

        /// <summary>
        /// 文本描述. 类型
        /// </summary>
        string TheTypeText { get; }

        #endregion 属性

    }//end class;
}
