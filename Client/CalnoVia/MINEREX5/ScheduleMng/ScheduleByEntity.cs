/*
 * Holds one entity's scheduling data and turns its flat schedule act list into a matrix with one
 * cell per time. ActListToCellMatrix replaces CellMatrix with a new matrix over every time of the
 * given solution. Each cell starts with an empty atom list, and each schedule act is then routed
 * by its runtime type into the cell for its time. Lesson acts are also flagged as pre-scheduled
 * when PreScheduleList covers their time. ScheduleActList must be set before the conversion runs,
 * while PreScheduleList may be null.
 */
using System;
using System.Collections.Generic;

using TorsaRen;
using System.Collections;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 按单元动作列表数据
    /// </summary>
    public class ScheduleByEntity
    {

        #region 属性Entity,ManagerInfo,IsLocked
        IRootEntity _entity = null;
        public IRootEntity Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }
        string _managerInfo = null;
        public string ManagerInfo
        {
            get { return _managerInfo; }
            set { _managerInfo = value; }
        }
        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        bool _isLocked = false;
        public bool IsLocked
        {
            get { return _isLocked; }
            set { _isLocked = value; }
        }
        #endregion 属性Entity,ManagerInfo,IsLocked

        #region 属性LessonProvider,TaskActList,PreScheduleList,ScheduleActList,CellMatrix
        DataProviderLesson _lssnPrvdr = null;
        public DataProviderLesson LessonProvider
        {
            get { return _lssnPrvdr; }
            set { _lssnPrvdr = value; }
        }
        IList<EnVCLessonAct> _taskActList = null;
        public IList<EnVCLessonAct> TaskActList
        {
            get { return _taskActList; }
            set { _taskActList = value; }
        }
        IList<EnVCPreSchedule> _preScheduleList = null;
        public IList<EnVCPreSchedule> PreScheduleList
        {
            get { return _preScheduleList; }
            set { _preScheduleList = value; }
        }
        /// <summary>
        /// ActListToCellMatrix reads this list, so it must be non-null when that method runs.
        /// </summary>
        IList<ScheduleMng.ISchActDt> _schActList = null;
        /// <summary>
        /// 注意此属性不能修改，否则会同步不到集合属性——应由外部直接修改
        /// </summary>
        public IList<ScheduleMng.ISchActDt> ScheduleActList
        {
            get { return _schActList; }
            set { _schActList = value; }
        }
        VcTimeMatrix<SchCellDt> _cellMatrix = null;
        public VcTimeMatrix<SchCellDt> CellMatrix
        {
            get { return _cellMatrix; }
            set { _cellMatrix = value; }
        }
        DataProviderBaseData _basePrvd = null;
        public CalnoVia.MINEREX.Model.DataProviderBaseData BaseDataProvider
        {
            get { return _basePrvd; }
            set { _basePrvd = value; }
        }
        /// <summary>
        /// 单元动作列表到排课模板列表
        /// </summary>
        public void ActListToCellMatrix(VcSolution solution)
        {
            // The old matrix is dropped on every call, so calling again does not add the same
            // atoms twice.
            this.CellMatrix = new VcTimeMatrix<SchCellDt>(solution);
            foreach (VcTime time in solution.EachTime())
            {
                // Each cell gets an empty atom list up front so the Add calls below never hit a
                // null list.
                this.CellMatrix[time] = new SchCellDt()
                {
                    AtomList = new List<ScheduleMng.ISchAtomDt>()
                };
            }
            foreach (ISchActDt schAct in this.ScheduleActList)
            {
                // Types are checked in this order; an act of any other type is skipped.
                if (schAct is SchAtomDt_Meeting)
                {
                    VcTime time = (schAct as SchAtomDt_Meeting).MtnAct.Time;
                    this.CellMatrix[time].AtomList.Add(schAct as ISchAtomDt);
                }
                else if (schAct is SchAtomDt_EstopRemarks)
                {
                    VcTime time = (schAct as SchAtomDt_EstopRemarks).Time;
                    // A cell holds only one remark, so a later remark act for the same time
                    // overwrites an earlier one.
                    this.CellMatrix[time].EstopRemarks = (schAct as SchAtomDt_EstopRemarks).EstopRemarks;
                }
                else if (schAct is ScheduleMng.ScheActDt_LsnAct)
                {
                    VcTime time = (schAct as ScheActDt_LsnAct).LsnAct.Time;
                    // Index 0 marks the first, or only, period of the lesson act.
                    var item1 = new SchAtomDt_LsnAct(schAct as ScheActDt_LsnAct, 0);
                    //生成预排内容标记
                    EnVCPreSchedule preshed = this.PreScheduleList == null ? null :
                                 this.PreScheduleList.FirstOrDefault(ii => ii.LessonId == item1.LsnAct.LessonId);
                    EnVCPreSchedule preshed2 = null;
                    bool isPreShed = false;
                    // ActTimeList is a ';'-separated list whose entries begin with a time value
                    // and ':'. For example, with time.Value 5, "3:a;5:b" matches on "5:b", while
                    // "15:b" does not, because the entry must start with "5:".
                    if (preshed != null && preshed.ActTimeList.Split(';').Any(ii => ii.StartsWith(time.Value + ":")))
                        isPreShed = true;
                    if (!isPreShed)
                    {
                        // This fallback uses the same time test but matches on GradeLessonId
                        // instead.
                        preshed2 = this.PreScheduleList == null ? null :
                                     this.PreScheduleList.FirstOrDefault(ii => ii.GradeLessonId == item1.LsnAct.Lesson.GradeLessonId);
                        if (preshed2 != null && preshed2.ActTimeList.Split(';').Any(ii => ii.StartsWith(time.Value + ":")))
                            isPreShed = true;
                    }
                    item1.LsnAct.IsPreSchedule = isPreShed;
                    this.CellMatrix[(schAct as ScheduleMng.ScheActDt_LsnAct).LsnAct.TimeValue].AtomList.Add(item1);
                    // A double act fills two consecutive times. The second atom gets index 1, goes
                    // into the cell for the next time, and takes the same pre-schedule flag.
                    if ((schAct as ScheduleMng.ScheActDt_LsnAct).LsnAct.IsDblAct)
                    {
                        time = time.GetNext();
                        var item2 = new ScheduleMng.SchAtomDt_LsnAct(schAct as ScheduleMng.ScheActDt_LsnAct, 1);
                        item2.LsnAct.IsPreSchedule = isPreShed;
                        this.CellMatrix[time].AtomList.Add(item2);
                    }
                }
            }
        }
        #endregion 属性LessonProvider,TaskActList,PreScheduleList,ScheduleActList,CellMatrix
    }
}
