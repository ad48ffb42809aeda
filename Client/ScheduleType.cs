/// <summary>
/// 排课类型 
/// </summary>
enum ScheduleType
{
    /// <summary>
    /// Values are explicit (0 to 2) so stored or passed integers keep their mode.
    /// </summary>
    排课 = 0,
    排课并优化 = 1,  
    优化 = 2         
}
