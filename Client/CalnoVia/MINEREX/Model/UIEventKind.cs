/*
 * Names the global UI event kinds, each with an EnumExtension number equal to its integer value, 0
 * through 8. Unlike the sibling enums, no member carries a Description attribute.
 */
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 全局UI事件类型
    /// </summary>
    public enum UIEventKind
    {
        [EnumExtension(0)]NowSolutionChanged = 0,
        [EnumExtension(1)]NowSolutionNameChanged = 1,
        [EnumExtension(2)]NowSolutionScheduleChanged = 2,
        [EnumExtension(3)]BaseDataChanged = 3,
        [EnumExtension(4)]LessonChanged = 4,          
        [EnumExtension(5)]RuleChanged = 5,
        [EnumExtension(6)]ScheduleChanged = 6,
        [EnumExtension(7)]ScheduleIsModifiedChanged = 7,
        [EnumExtension(8)]ViewStyleChanged = 8
    }
}
