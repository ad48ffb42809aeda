namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 方案子对象(或下级). 接口
    /// </summary>
    public interface ISlnEntity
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

        #endregion 属性

    }
}
