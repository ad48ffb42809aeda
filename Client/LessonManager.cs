using System.Collections.Generic;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX.Model;

/// <summary>
/// 处理课时相关的业务逻辑 - 挂在于课表管理中心，这个在外部中心调用的时候，需要提供一个课表管理中心的实例
/// </summary>
class LessonManager
{
    /// <summary>
    /// 年级课程
    /// </summary>
    public EnVCGradeLesson GradeLesson { get; set; }
    /// <summary>
    /// 课程
    /// </summary>
    public EnVCLesson Lesson { get; set; }
    /// <summary>
    /// 分解课类型的课程时间表
    /// </summary>
    public IList<EnVCLessonAct> GetLessonActs() { return lessonacts; }
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="acts">课程动作列表</param>
    public void SetLessonActs(IList<EnVCLessonAct> acts) { lessonacts = acts; }
    /// <summary>
    /// 当前迭代课程动作
    /// </summary>
    public EnVCLessonAct CurrentAct { get; set; }
    /// <summary>
    /// 课表管理中心
    /// </summary>
    public ScheduleMngImplV4 DataPower { get; set; }
    /// <summary>
    /// 所有课程的计算工作列表
    /// </summary>
    public IList<ISlnEntity> EachEntitys { get; set; }
    /// <summary>
    /// 构造函数
    /// </summary>
    public LessonManager()
    {
        // The act list starts empty, so GetLessonActs never returns null for a new manager.
        SetLessonActs(new List<EnVCLessonAct>());
        // The work list starts empty for the same reason.
        EachEntitys = new List<ISlnEntity>();
        // Every manager owns its own checker, bound back to this instance, so GetChecker always
        // has a value after construction.
        SetChecker(new LessonChecker(this));
    }
    /// <summary>
    /// 读取课程冲突检查的实例
    /// </summary>
    public LessonChecker GetChecker() { return lessonchecker; }
    /// <summary>
    /// 设置课程冲突检查的实例
    /// </summary>
    /// <param name="checker">冲突检查对象</param>
    public void SetChecker(LessonChecker checker) { lessonchecker = checker; }

    #region === fields ===

    // 课程动作时间表
    private IList<EnVCLessonAct> lessonacts;
    // 冲突检查对象
    private LessonChecker lessonchecker;

    #endregion
}
