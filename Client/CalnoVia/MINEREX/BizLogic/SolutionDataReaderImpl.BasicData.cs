/*
 * Reads one scheduling solution's data through an ORM helper. The constructor loads the solution
 * row by id and, if it is found, builds a SolutionId condition that most List methods pass to
 * DbHelper.Query. Most methods return the queried rows unchanged. A few reshape them: lock rows
 * become EntityLock objects, and temporary change acts are filtered against the static
 * BeginTime/EndTime window that all instances share. ListLessonAct also deletes rows before
 * reading again. Set the static window before using ListTempChangeAct, TempId or CanTempChange,
 * because they read it on every call.
 */
using CalnoVia.MINEREX.Model;
using Data;
using Data.Rule;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 各表的ORM处理类
    /// </summary>
    public partial class SolutionDataReaderImpl : ISlnDataReader
    {
        #region 属性

        /// <summary>设置日期</summary>
        public static DateTime BeginTime, EndTime;

        /// <summary>
        /// Builds a key from the shared window: two yyyyMMdd stamps joined by a hyphen, always 17
        /// characters. CanTempChange compares acts against this key, so changing BeginTime or
        /// EndTime changes which acts match.
        /// </summary>
        public static string TempId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => BeginTime.ToString("yyyyMMdd") + "-" + EndTime.ToString("yyyyMMdd");
        }

        /// <summary>
        /// A null act, or one whose AutoId is 0, returns true without reading the window. Any other
        /// act passes only if its TempId equals the current TempId exactly (ordinal string
        /// equality).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CanTempChange(EnVCTempChangeAct act) => act == null || act.AutoId == 0
                                                                       ? true : TempId.Equals(act.TempId);

        private readonly ORMDbHelperImpl dbHelper;
        private readonly long solutionId;

        /// <summary>返回ORM数据库访问代理</summary>
        public ORMDbHelperImpl DbHelper { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => dbHelper; }

        /// <summary>获取当前操作方案ID</summary>
        private long SolutionId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => solutionId; }

        /// <summary>
        /// Holds the single SolutionId condition. It stays null when the constructor finds no
        /// solution, and every method that passes Where hands that null on to Query.
        /// </summary>
        private readonly WhereList whereList;

        /// <summary>获取查询数据用的条件</summary>
        private WhereList Where { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => whereList; }

        private readonly EnVCSolution solution;

        /// <summary>正在操作的方案</summary>
        public EnVCSolution Solution { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => solution; }

        #endregion 属性

        #region 构造 SolutionDataReaderImpl

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SolutionDataReaderImpl(ORMDbHelperImpl DbHelper, long solutionId)
        {
            // The helper must be stored before the Get call, because Get is reached through the
            // DbHelper property, which reads this field.
            dbHelper = DbHelper;
            this.solutionId = solutionId;
            solution = this.DbHelper.Get<EnVCSolution>(solutionId);
            // The condition list is built only when the solution row exists. solutionId is kept
            // either way, so methods that build their own SolutionId filter still work.
            if (Solution != null)
            {
                var where = new WhereList();
                where.Add(new WhereNodeInt("SolutionId", solutionId));
                whereList = where;
            }
        }

        #endregion 构造 SolutionDataReaderImpl

        #region 同解决方案级的操作 SolutionDataReaderImpl

        /// <summary>查询所有参数配置数据</summary>
        public IList<EnVCSolutionCfg> ListConfig()
        {
            // Runs the same query as ListSolutionCfg.
            return this.DbHelper.Query<EnVCSolutionCfg>(Where);
        }

        #endregion 同解决方案级的操作 SolutionDataReaderImpl

        #region 改课模块操作 SolutionDataReaderImpl

        /// <summary>返回系统的方案列表数据</summary>
        public IList<EnVCSolution> ListSolution(long AutoId)
        {
            // Filters on the solution table's AutoId only, so the result holds the rows with that
            // key whichever solution this reader holds.
            return this.DbHelper.Query<EnVCSolution>(new
              WhereList { new WhereNodeInt(nameof(EnVCSolution.AutoId), AutoId) });
        }
        /// <summary>返回系统的方案改课操作列表数据</summary>
        public IList<EnVCTempChangeAct> ListTempChangeAct()
        {
            // Starts from every change act of this solution. The filter below then keeps only acts
            // with a nonzero TimeNewValue whose date range touches the shared window.
            IList<EnVCTempChangeAct> list = DbHelper.Query<EnVCTempChangeAct>(Where);

            //加载临时调课数据
            list = list.Where(item => item.TimeNewValue != 0
               && (
            (item.BeginTime.Date >= SolutionDataReaderImpl.BeginTime.Date && item.BeginTime.Date <= SolutionDataReaderImpl.EndTime.Date)
           || (item.EndTime.Date >= SolutionDataReaderImpl.BeginTime.Date && item.EndTime.Date <= SolutionDataReaderImpl.EndTime.Date)
           || (item.BeginTime.Date <= SolutionDataReaderImpl.BeginTime.Date && item.EndTime.Date >= SolutionDataReaderImpl.EndTime.Date)
))
                .ToList();
            // A lazy query over the filtered list. The loop below enumerates it while list is only
            // read, never resized.
            var tempChanges = list.Where(item => item.Type == TempActType.代课);
            // Each 代课 entry is paired with another entry for the same TempId and ActId. If
            // that entry is 临时调课, the new entry takes the origin's TimeNewValue and both
            // sides are linked. Only the first match found is used.
            foreach (var item in tempChanges)
            {
                var originTempAct = list.FirstOrDefault(ii => ii.TempId == item.TempId && item.ActId == ii.ActId
                && item.AutoId != ii.AutoId
                );
                if (originTempAct != null && item.Type == TempActType.代课 && originTempAct.Type == TempActType.临时调课)
                {
                    // Overwrites the 代课 act's TimeNewValue in memory only; nothing in this method
                    // writes it back.
                    item.TimeNewValue = originTempAct.TimeNewValue;
                    originTempAct.LinkTempAct = item;
                    item.LinkTempAct = originTempAct;
                }
            }

            // The returned entries carry the links set in the loop.
            return list;
        }

        /// <summary>返回系统的方案自定义操作列表数据</summary>
        public IList<EnVCCustomAct> ListCustomAct()
        {
            return this.DbHelper.Query<EnVCCustomAct>(this.Where);
        }

        /// <summary>返回实体组合与实体间的时间属性规则</summary>
        public IList<EnVCEntityCombTimeAbsRule> ListEntityCombTimeAbsRule()
        {
            // Passes no condition list instead of Where, so the SolutionId condition used by the
            // other methods is not applied. ListEntityCombAbsRule builds the sorted, grouped form
            // for this solution.
            return this.DbHelper.Query<EnVCEntityCombTimeAbsRule>(null);
        }

        #endregion 改课模块操作 SolutionDataReaderImpl

        #region 解决方案

        /// <summary>返回系统的配置数据项</summary>
        public IList<EnVCSolutionCfg> ListSolutionCfg()
        {
            // Runs the same query as ListConfig.
            return this.DbHelper.Query<EnVCSolutionCfg>(Where);
        }

        #endregion 解决方案

        #region 精细调课

        /// <summary>返回区段数据列表</summary>
        public IList<EnVCArea> ListArea()
        {
            // This and the following List methods each return every row of their table that
            // matches the SolutionId condition.
            return dbHelper.Query<EnVCArea>(Where);
        }

        /// <summary>返回年级数据列表</summary>
        public IList<EnVCGrade> ListGrade()
        {
            return this.DbHelper.Query<EnVCGrade>(Where);
        }

        /// <summary>返回班级数据列表</summary>
        public IList<EnVCSquad> ListSquad()
        {
            return this.DbHelper.Query<EnVCSquad>(Where);
        }

        /// <summary>返回学科数据列表</summary>
        public IList<EnVCSubject> ListSubject()
        {
            return this.DbHelper.Query<EnVCSubject>(Where);
        }

        /// <summary>返回教材数据列表</summary>
        public IList<EnVCResource> ListResource()
        {
            return this.DbHelper.Query<EnVCResource>(Where);
        }

        /// <summary>返回教师数据列表</summary>
        public IList<EnVCTeacher> ListTeacher()
        {
            return this.DbHelper.Query<EnVCTeacher>(Where);
        }

        /// <summary>返回场室数据列表</summary>
        public IList<EnVCClassroom> ListClassroom()
        {
            return this.DbHelper.Query<EnVCClassroom>(Where);
        }

        /// <summary>返回课程类别数据列表</summary>
        public IList<EnVCLessonCategory> ListLessonCategory()
        {
            return this.DbHelper.Query<EnVCLessonCategory>(Where);
        }

        /// <summary>返回班级课程列表</summary>
        public IList<EnVCGradeLesson> ListGradeLesson()
        {
            return this.DbHelper.Query<EnVCGradeLesson>(Where);
        }

        /// <summary>返回课程数据列表</summary>
        public IList<EnVCLesson> ListLesson()
        {
            return this.DbHelper.Query<EnVCLesson>(Where);
        }

        /// <summary>返回预排日程列表</summary>
        public IList<EnVCPreSchedule> ListPreSchedule()
        {
            return this.DbHelper.Query<EnVCPreSchedule>(Where);
        }

        /// <summary>返回实体名称锁数据列表</summary>
        public IList<EntityLock> ListEntityLock()
        {
            // Each lock row becomes an EntityLock with IsLocked set to true, so the result never
            // holds an unlocked entry. Only the type name and id are copied.
            var lst = this.DbHelper.Query<EnVCEntityLock>(Where);
            var items = new List<EntityLock>();
            foreach (var item in lst)
            {
                items.Add(new EntityLock() { IsLocked = true, Entity = new EntityIdf() { EntityTypeName = item.EntityTypeName, EntityId = item.EntityId } });
            }

            return items;
            
        }

        /// <summary>返回复制课集合</summary>
        public IList<EnVCLessonAct> ListLessonAct()
        {
            IList<EnVCLessonAct> lessonActs = this.DbHelper.Query<EnVCLessonAct>(Where);

            // Collects rows whose LessonId or AutoId is 0 so they can be deleted.
            var listnull = lessonActs.Where(item => item.LessonId == 0 || item.AutoId == 0).ToList();

            // The delete runs only when such rows exist.
            if (listnull.Count > 0)
                DbHelper.Delete_List(listnull);

            // Queries again instead of filtering in memory, so the result shows what the database
            // holds after the delete.
            return DbHelper.Query<EnVCLessonAct>(Where);
        }

        #endregion 精细调课

        #region ListGroups

        public IList<EnVCSolutionSnapshot> ListEnVCSolutionSnapshot()
        {
            return this.DbHelper.Query<EnVCSolutionSnapshot>(Where);
        }

        /// <summary>
        /// T alone chooses the table; the call returns the T rows that match the SolutionId
        /// condition.
        /// </summary>
        public IList<T> Load<T>(T obj) where T : class, new()
        {
            return this.DbHelper.Query<T>(Where);
        }

        #endregion ListGroups
    }
}
