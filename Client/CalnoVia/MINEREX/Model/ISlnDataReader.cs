using System.Collections;
using System.Collections.Generic;
using Data;
using Data.Rule;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案数据. 读源
    /// </summary>
    public interface ISlnDataReader
    {
        #region 元信息

        /// <summary>
        /// 取解决方案
        /// </summary>
        EnVCSolution Solution { get; }

        #endregion

        #region 配置信息

        /// <summary>
        /// 取配置. 列表
        /// </summary>   
        IList<EnVCSolutionCfg> ListConfig();

        #endregion

        #region 基础数据

        /// <summary>
        /// 取区域, 列表(不重载)
        /// </summary>
        /// <returns>区域列表</returns>
        IList<EnVCArea> ListArea();
        /// <summary>
        /// 取年级, 列表(不重载)
        /// </summary>
        /// <returns>年级列表</returns>
        IList<EnVCGrade> ListGrade();
        /// <summary>
        /// 取班级, 列表(不重载)
        /// </summary>
        /// <returns>班级列表</returns>
        IList<EnVCSquad> ListSquad();
        /// <summary>
        /// 取学科, 列表(不重载)
        /// </summary>
        /// <returns>学科列表</returns>
        IList<EnVCSubject> ListSubject();
        /// <summary>
        /// 取教学设备, 列表(不重载)
        /// </summary>
        /// <returns>设备列表</returns>
        IList<EnVCResource> ListResource();
        /// <summary>
        /// 取教师, 列表(不重载)
        /// </summary>
        /// <returns>教师列表</returns>
        IList<EnVCTeacher> ListTeacher();
        /// <summary>
        /// 取教学场所, 列表(不重载)
        /// </summary>
        /// <returns>教学场所列表</returns>
        IList<EnVCClassroom> ListClassroom();

        /// <summary>
        /// 取课别, 列表(不重载)
        /// </summary>
        /// <returns>课别列表</returns>
        IList<EnVCLessonCategory> ListLessonCategory();

        #endregion

        #region 课务活动

        /// <summary>
        /// 课务安排. 临时调课表
        /// </summary>
        IList<EnVCTempChangeAct> ListTempChangeAct();

        /// <summary>
        /// 课务安排. 自定义课务约束
        /// </summary>
        IList<EnVCCustomAct> ListCustomAct();

        /// <summary>
        /// 课务安排. 年级多课
        /// </summary>
        IList<EnVCGradeLesson> ListGradeLesson();

        /// <summary>
        /// 课务安排. 课表
        /// </summary>
        IList<EnVCLesson> ListLesson();

        /// <summary>
        /// 课务安排. 预定
        /// </summary>
        IList<EnVCPreSchedule> ListPreSchedule();

        /// <summary>
        /// 课务安排. 排课对象锁定
        /// </summary>
        IList<EntityLock> ListEntityLock();
        /// <summary>
        /// 课务安排. 课别与参课对象
        /// </summary>
        IList<EnVCLessonAct> ListLessonAct();

        /// <summary>
        /// 课务安排. 教研活动表
        /// </summary>
        IList<EnVCMeeting> ListMeeting();

        /// <summary>
        /// 课务安排. 教研活动参加表
        /// </summary>
        IList<EnVCMeetingAct> ListMeetingAct();
        /// <summary>
        /// 课务安排. 教研活动教师表
        /// </summary>
        IList<EnVCMeetingTeacher> ListMeetingTeacher();

        #endregion

        #region 规则

        /// <summary>
        /// 规则组
        /// </summary>
        IList<EnVCGroupOfRule> ListGroupOfRule();
        /// <summary>
        /// 一课系列
        /// </summary>
        IList<EnVCGroupOfLsnSeries> LisGroupOfLsnSeries();
        /// <summary>
        /// 科目. 配平
        /// </summary>
        IList<EnVCGroupOfTchActSumSmooth> ListGroupOfTchActSumSmooth();
        /// <summary>
        /// 科目. 互斥
        /// </summary>
        IList<EnVCGroupOfTchMutex> ListGroupOfTchMutex();
        /// <summary>
        /// 课务风格
        /// </summary>
        IList<EnVCGroupOfTchStyle> ListGroupOfTchStyle();
        /// <summary>
        /// 排课视图
        /// </summary>
        IList<EnVCGroupOfView> ListGroupOfView();
        /// <summary>
        /// 规则. 实体关系
        /// </summary>
        IList<EntityRelation> ListEntityRelation(params EntityRelationKind[] kinds);

        /// <summary>
        /// 规则. 规则元1
        /// </summary>
        IList<EntityAbsRules> ListEntityAbsRule();

        /// <summary>
        /// 规则. 组合规则
        /// </summary>
        IList<EntityCombAbsRule> ListEntityCombAbsRule();

        /// <summary>
        /// 规则. 班主任规则
        /// </summary>
        IList<EntityAbsRules> ListSquadManagerAbsRule();

        /// <summary>
        /// 规则. 时间相关
        /// </summary>
        IList<EntityTimes> ListEntityTime(params EntityTimeCellKind[] kinds);

        /// <summary>
        /// 特殊规则-教师
        /// </summary>
        IList<EnVCTeacherSpecialRule> ListTeacherSpecialRules();


        /// <summary>
        /// 特殊规则-科目
        /// </summary>
        IList<EnVCSubjectSpecialRule> ListSubjectSpecialRule();

        #endregion
    }//end class;
}
