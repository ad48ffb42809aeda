/*
 * Keeps a meeting and its two sets of child rows, participant teachers and meeting times, in the
 * store through the module's Business and DbHelper objects. Add and modify first check that every
 * listed teacher belongs to the meeting's SolutionId, and they stop without writing if one does
 * not. Modify matches the stored child rows against the new lists position by position. It then
 * rewrites the meeting row only when its properties compare unequal. Delete removes both child
 * sets before the meeting row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 功能名称：MeetingMngImpl<para />
    /// 功能描述：执行会议管理的逻辑业务<para />
    /// 模块坐标：数据层[11]-业务控制核心服务层[XXXXX]<para />
    /// 备注：此类可扩展
    /// </summary>
    public class MeetingMngImpl
    {
        /// <summary>
        /// Owning module, which supplies the Business writer and the DbHelper used for every read
        /// and delete here.
        /// </summary>
        private readonly BizLogicImpl thisModule;
        public MeetingMngImpl(BizLogicImpl thisModule)
        {
            this.thisModule = thisModule;
        }
        #region 其他属性、方法
        internal BizLogicImpl ThisModule
        {
            get { return this.thisModule; }
        }
        #endregion

        #region 会议 增删改
        /// <summary>
        /// 添加会议
        /// </summary>
        public KeyText<EnVCMeetingEx> AddMeeting(EnVCMeetingEx value)
        {
            // Validation runs before any insert, so a rejected meeting leaves no rows; the failure
            // text is passed back with a null payload.
            var state = CheckMemberInSolution(value);
            if (!state.Key)
                return new KeyText<EnVCMeetingEx>(null, state.Text);

            // The meeting row is inserted first; the child rows below read value.AutoId after this
            // call to link to it.
            ThisModule.Business.Insert(value);//添加主表

            //添加子表
            if (value.ExMembeies!=null&&value.ExMembeies.Count > 0)
            {
                // Adds one EnVCMeetingTeacher row per listed id; duplicate ids in the list produce
                // duplicate rows.
                foreach (var mid in value.ExMembeies)
                {
                    ThisModule.Business.Insert(new EnVCMeetingTeacher()
                    {
                        SolutionId = value.SolutionId,
                        MeetingId = value.AutoId,
                        TeacherId = mid,
                        cTime = Data.TimeHelper.GetTime(),
                    });
                }
            }
            // Each VcTime contributes only its Value to a new EnVCMeetingAct row.
            if (value.ExTimes!=null&&value.ExTimes.Count>0)
            {
                foreach (var tm in value.ExTimes)
                {
                    ThisModule.Business.Insert(new EnVCMeetingAct()
                    {
                        SolutionId = value.SolutionId,
                        MeetingId = value.AutoId,
                        TimeValue = tm.Value,
                        cTime = Data.TimeHelper.GetTime(),
                    });
                }
            }
            return new KeyText<EnVCMeetingEx>(value);
        }

        /// <summary>
        /// 对会议的参与者进行检查，在本届ID中
        /// </summary>
        private KeyText<bool> CheckMemberInSolution(EnVCMeetingEx enVCMeetingEx)
        {
            //查询本届可用教师
            if (enVCMeetingEx.ExMembeies != null &&
                enVCMeetingEx.ExMembeies.Count > 0)
            {
                // Loads only the teachers of this SolutionId, so an id from another solution fails
                // the check.
                var teachers = ThisModule.DbHelper
                    .Query_Property<EnVCTeacher>(new WhereList(
                    new WhereNodeInt(nameof(EnVCTeacher.SolutionId), enVCMeetingEx.SolutionId)),
                    null, nameof(EnVCTeacher.AutoId));
                var teacherSet = teachers.ToHashSet(tea => tea.AutoId);
                // A null or empty member list skips the query and passes; the first id not in the
                // set ends the check with a failure.
                foreach (var item in enVCMeetingEx.ExMembeies)
                {
                    if (!teacherSet.Contains(item))
                    {
                        return new KeyText<bool>(false, "会议中包含不可用教师！");
                    }
                }
            }
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 删除会议
        /// </summary>
        public KeyText<bool> DeleteMeeting(EnVCMeeting value)
        {
            // One filter on SolutionId and MeetingId serves both child tables below.
            var w = new WhereList(new WhereNodeInt(nameof(EnVCMeetingTeacher.SolutionId), value.SolutionId),
                new WhereNodeInt(nameof(EnVCMeetingTeacher.MeetingId), value.AutoId));

            // Child rows are removed before the meeting row, so no child row outlives its meeting.
            ThisModule.DbHelper.Delete_Where<EnVCMeetingAct>(w);//删除会议时间
            ThisModule.DbHelper.Delete_Where<EnVCMeetingTeacher>(w);//删除会议参与者

            ThisModule.DbHelper.Delete(value);//删除会议
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 更新会议
        /// </summary>
        public KeyText<bool> ModifyMeeting(EnVCMeetingEx value)
        {
            // On failure the check's own result, with its message, is returned and nothing is
            // written.
            var state = CheckMemberInSolution(value);
            if (!state.Key)
                return state;

            // Stored meeting row, compared with the incoming value at the end.
            var s = ThisModule.DbHelper.Get<EnVCMeeting>(value.AutoId);
            var w = new WhereList(new WhereNodeInt(nameof(EnVCMeetingTeacher.SolutionId), value.SolutionId),
                new WhereNodeInt(nameof(EnVCMeetingTeacher.MeetingId), value.AutoId));
            var oldMems = ThisModule.DbHelper.Query<EnVCMeetingTeacher>(w);
            // A null member list counts as empty, so every stored participant row is deleted.
            var newMems = value.ExMembeies == null ?
                new List<long>() : value.ExMembeies;
            // Rows are paired by list position, not by teacher id. For example, with stored
            // teachers 3, 5, 7 and a new list of 5, 9: index 0 updates 3 to 5, index 1 updates 5
            // to 9, and index 2 deletes the row holding 7, which leaves 5, 9.
            for (int i = 0; i < Math.Max(oldMems.Count, newMems.Count); i++)//会议参与者
            {
                if (i >= oldMems.Count)
                    ThisModule.Business.Insert(new EnVCMeetingTeacher()
                    {
                        SolutionId = value.SolutionId,
                        MeetingId = value.AutoId,
                        TeacherId = newMems[i],
                        cTime = Data.TimeHelper.GetTime(),
                    });
                else if (i >= newMems.Count)
                    ThisModule.DbHelper.Delete(oldMems[i]);
                else
                {
                    // Positions that already match are left untouched, so their mTime is kept.
                    if (oldMems[i].TeacherId != newMems[i])
                    {
                        oldMems[i].TeacherId = newMems[i];
                        oldMems[i].mTime = Data.TimeHelper.GetTime();
                        // Only the TeacherId column is named in the update.
                        ThisModule.Business.Update(oldMems[i],
                    nameof(EnVCMeetingTeacher.TeacherId));
                    }
                }
            }

            // Times are queried again with the same filter and matched by position just as
            // teachers are; a null ExTimes deletes every stored time.
            var oldTms = ThisModule.DbHelper.Query<EnVCMeetingAct>(w);
            var newTms = value.ExTimes == null ?
                new List<VcTime>() : value.ExTimes;
            for (int i = 0; i < Math.Max(oldTms.Count, newTms.Count); i++)
            {
                if (i >= oldTms.Count)
                    ThisModule.Business.Insert(new EnVCMeetingAct()
                    {
                        SolutionId = value.SolutionId,
                        MeetingId = value.AutoId,
                        TimeValue = newTms[i].Value,
                        cTime = Data.TimeHelper.GetTime(),
                    });
                else if (i >= newTms.Count)
                    ThisModule.DbHelper.Delete(oldTms[i]);
                else
                {
                    if (oldTms[i].TimeValue != newTms[i].Value)
                    {
                        oldTms[i].TimeValue = newTms[i].Value;
                        oldTms[i].mTime = Data.TimeHelper.GetTime();
                        ThisModule.Business.Update(oldTms[i],
                        nameof(EnVCMeetingAct.TimeValue));
                    }
                }
            }

            // The meeting row is copied and saved only when CompProperty reports a difference; an
            // unchanged meeting gets no write and keeps its mTime.
            if (!ExClone.CompProperty(value, s))
            {
                ExClone.CopyProperty(value, s);
                s.mTime = Data.TimeHelper.GetTime();
                ThisModule.Business.Update(s);
            }
            // Success is reported whether or not any row changed.
            return new KeyText<bool>(true);
        }
        #endregion
    }
}
