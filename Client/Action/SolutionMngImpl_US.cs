/*
 * Creates, edits, looks up and removes solutions, and counts their teachers and lesson acts. New
 * and cloned solutions must have a name that no stored solution already has. Deletion, cleanup and
 * cloning are handed to DeleteSolutionBiz, CleanUpSolutionBiz and SolutionCloner, each built on
 * the module's DbHelper. ModifySolution writes a fixed set of fields onto the stored record and
 * archives the solution's lessons when one of three layout fields changed.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Framework.Criterion;
using TorsaRen.Action.Biz;

namespace Action
{
    public partial class SolutionMngImpl
    {
        #region 模块-US


        /// <summary>
        /// 检索单一的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="autoId"></param>
        /// <returns></returns>
        public T Get<T>(long autoId) where T : class, ISlnEntity, new()
        {
            return ThisModule.DbHelper.Get<T>(autoId);
        }


        /// <summary>
        /// 添加方案
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        public KeyText<EnVCSolution> AddSolution(EnVCSolution solution)
        {
            // The name is trimmed before both the empty check and the uniqueness check, so " A "
            // is checked and stored as "A".
            solution.Name = solution.Name.SafeTrim();
            if (string.IsNullOrEmpty(solution.Name)) return new KeyText<EnVCSolution>(null, "请先输入方案名称。");


            var nameWhere = new WhereList();
            nameWhere.Add(new WhereNodeString("Name", solution.Name));
            // Uniqueness is checked by counting rows with an equal Name before the insert; a count
            // above zero returns a null solution with the message.
            var count = ThisModule.DbHelper.GetCount<EnVCSolution>(nameWhere);
            if (count > 0) return new KeyText<EnVCSolution>(null, "输入的名称已被占用，请使用其他名称。");

            solution.SolutionState = SolutionState.AtDesign;
            solution.TimeOfCreate = System.DateTime.Now;
            // Sequence is the creation time written from the year down to ten-thousandths of a
            // second, 18 digits in all, so sorting these strings follows creation order.
            solution.Sequence = System.DateTime.Now.ToString("yyyyMMddHHmmssffff");

            solution.cTime = TimeHelper.GetTime();
            var act = ThisModule.Business.Insert<EnVCSolution>(solution);
            // The solution object comes back only when the insert reports success; otherwise the
            // result carries null and the insert's message.
            return new KeyText<EnVCSolution>(act.Key ? solution : null, act.Value);
        }



        /// <summary>
        /// 删除方案
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        public KeyText<bool> DeleteSolution(EnVCSolution solution)
        {
            DeleteSolutionBiz biz = new DeleteSolutionBiz(ThisModule.DbHelper);
            return biz.Execute(solution);
        }


        /// <summary>
        /// 方案修改
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyText<bool> ModifySolution(EnVCSolution value)
        {
            // The stored record is loaded and only the fields listed below are copied from value.
            // Fields such as SolutionState, Sequence and TimeOfCreate keep their stored values
            // whatever value holds.
            EnVCSolution solution = ThisModule.DbHelper.Get<EnVCSolution>(value.AutoId);

            // A change in recycle mode, active days or section sizes triggers
            // ArchiveSolutionLessons after the save.
            bool _flag = (solution.RecycleMode != value.RecycleMode) ||
                        (solution.ActiveDayArrRv != value.ActiveDayArrRv) ||
                        (solution.SectionSizeArrRv != value.SectionSizeArrRv);


            solution.Name = value.Name;
            solution.RecycleMode = value.RecycleMode;
            solution.ActiveDayArrRv = value.ActiveDayArrRv;
            solution.SectionSizeArrRv = value.SectionSizeArrRv;
            solution.ActiveDays = value.ActiveDays;
            solution.Holidays = value.Holidays;
            solution.Province = value.Province;
            solution.City = value.City;
            solution.Area = value.Area;
            solution.SchoolName = value.SchoolName;
            solution.SchoolJian = value.SchoolJian;
            solution.SpecialModify = value.SpecialModify;
            solution.IsOutSync = value.IsOutSync;
            solution.mTime = TimeHelper.GetTime();
            solution.Style = value.Style;

            ThisModule.Business.Update<EnVCSolution>(solution);

            if (_flag) ThisModule.LessonMng.ArchiveSolutionLessons(solution);
            return new KeyText<bool>(true);
        }

        public KeyText<bool> ModifySolution_TimeOfLastOpen(EnVCSolution value)
        {
            // mTime is set on the object, but the field list passed to Update names only
            // TimeOfLastOpen.
            value.mTime = TimeHelper.GetTime();
            return new KeyText<bool>(ThisModule.Business.Update<EnVCSolution>(value, "TimeOfLastOpen"));
        }


        /// <summary>
        /// 检索单挑记录
        /// </summary>
        /// <param name="solutionId"></param>
        /// <returns></returns>
        public EnVCSolution GetSolution(long solutionId)
        {
            return ThisModule.DbHelper.Get<EnVCSolution>(solutionId);
        }



        public KeyValuePair<int, string> UpSolutionSync()
        {
            // Sets IsOutSync to false with an empty condition list, so this code does not limit
            // the update to one solution; ModifySchedule is where the flag is set to true.
            return ThisModule.DbHelper.Update_Where<EnVCSolution>(new WhereList(), new TorsaRen.Extend.KeyValue<string, object>("IsOutSync", false));
        }


        /// <summary>
        /// 获取满足条件的记录数量
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int GetTeacherCount(WhereList where)
        {
            return ThisModule.DbHelper.GetCount<EnVCTeacher>(where);
        }


        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCSolution> QuerySolution(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCSolution>(where);
        }

        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public IList<EnVCTeacher> QueryTeachers(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCTeacher>(where);
        }


        public int GetActCount(long solutionId)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solutionId));

            return ThisModule.DbHelper.GetCount<EnVCLessonAct>(where);
        }



        /// <summary>
        /// 清理时间、空间属性
        /// </summary>
        /// <param name="solution">针对方案</param>
        /// <returns></returns>
        public IList<string> CleanUpSolution(EnVCSolution solution)
        {
            CleanUpSolutionBiz biz = new CleanUpSolutionBiz(ThisModule.DbHelper);
            return biz.Execute(solution);
        }


        /// <summary>
        /// 复制方案
        /// </summary>
        /// <param name="value"></param>
        /// <param name="newName"></param>
        /// <param name="transient"></param>
        /// <returns></returns>
        public KeyText<EnVCSolution> CloneSolution(EnVCSolution value, string newName, DtScheduleTransient transient)
        {
            // Unlike AddSolution, newName is neither trimmed nor checked for being empty before
            // the uniqueness count.
            var nameWhere = new WhereList();
            nameWhere.Add(new WhereNodeString("Name", newName));
            var count = ThisModule.DbHelper.GetCount<EnVCSolution>(nameWhere);

            if (count > 0) return new KeyText<EnVCSolution>(null, "新方案的名称已被占用，请填入其他创建名称。");

            var cloner = new SolutionCloner(ThisModule.DbHelper);
            return cloner.CloneSolution(value, newName, transient);
        }


        #endregion
    }
}
