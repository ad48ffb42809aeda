/*
 * Numbers the effectiveness states 0 through 4, so 0 is the default.
 */
namespace Data
{
    /// <summary>
    /// 计划调课生效状态
    /// </summary>
    public  enum EffectiveStatus
    {
        未生效 = 0,
        生效中 = 1,
        过期失效 = 2,
        课表已修改_失效 = 3,
        已设置代课_失效 = 4,
    }
}
