/*
 * Maintains custom act rows, plus temporary change acts and entity weights, through direct
 * DbHelper calls. Custom acts point to a solution by SolutionId, to a lesson by LessionId and to a
 * squad by Squad1Id, and the bulk delete helpers each remove rows by one of these columns.
 * InitCustomer rebuilds the table when one AutoId occurs on more than one row. Each add and delete
 * method reports true once its DbHelper call returns.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Framework.Criterion;

namespace Action
{
    public partial class SolutionMngImpl
    {
        /// <summary>
        /// 去除重复号的记录
        /// 
        /// </summary>
        public void InitCustomer()
        {
            var oldItems = ThisModule.DbHelper.Query<EnVCCustomAct>(new WhereList());

            // Rows are grouped by AutoId, and the table is rebuilt only when some group has more
            // than one row; the first row of each group is kept. Example: rows with AutoIds 5, 5
            // and 7 are all deleted, then one row 5 and row 7 are added back.
            if (oldItems.GroupBy(p => p.AutoId).Any(p => p.Value.Count > 1))
            {
                var newItems = oldItems.GroupBy(p => p.AutoId).Select(p => p.Value.First()).ToList();
                ThisModule.DbHelper.Delete_Where<EnVCCustomAct>(new WhereList());
                ThisModule.DbHelper.Add_List<EnVCCustomAct>(newItems);
            }
        }

        public KeyText<bool> AddTempChangeAct(EnVCTempChangeAct value)
        {
            ThisModule.DbHelper.Add<EnVCTempChangeAct>(value);

            return new KeyText<bool>(true);
        }
        public KeyText<bool> DeleteTempChangeAct(EnVCTempChangeAct value)
        {
            ThisModule.DbHelper.Delete<EnVCTempChangeAct>(value);

            return new KeyText<bool>(true);
        }


        public IList<Data.Exam.EnVCEntityWeight> QueryAllWeight(WhereList where)
        {
            return ThisModule.DbHelper.Query<Data.Exam.EnVCEntityWeight>(where);
        }

        public KeyText<bool> AddCustomAct(EnVCCustomAct value)
        {
            ThisModule.DbHelper.Add<EnVCCustomAct>(value);

            return new KeyText<bool>(true);
        }
        public KeyText<bool> DeleteCustomAct(EnVCCustomAct value)
        {
            ThisModule.DbHelper.Delete<EnVCCustomAct>(value);

            return new KeyText<bool>(true);
        }


        public KeyText<bool> DeleteAllCustomAct(long solutionId)
        {
            var where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solutionId));

            ThisModule.DbHelper.Delete_Where<EnVCCustomAct>(where);

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// The ids are compared with LessionId, not with each custom act's own AutoId.
        /// </summary>
        public KeyText<bool> DeleteCustomActs(List<long> actids)
        {
            var where = new WhereList();

            where.Add(new WhereNodeIntIn("LessionId", actids));


            ThisModule.DbHelper.Delete_Where<EnVCCustomAct>(where);

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Only Squad1Id is matched, because the condition names no other squad column.
        /// </summary>
        public KeyText<bool> DeleteCustomActsBySquad(List<long> squadids)
        {
            var where = new WhereList();

            where.Add(new WhereNodeIntIn(nameof(EnVCCustomAct.Squad1Id), squadids));

            ThisModule.DbHelper.Delete_Where<EnVCCustomAct>(where);

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// The ids are matched against LessionId.
        /// </summary>
        public KeyText<bool> DeleteCustomActsByLesson(List<long> lessonids)
        {
            var where = new WhereList();

            where.Add(new WhereNodeIntIn(nameof(EnVCCustomAct.LessionId), lessonids));

            ThisModule.DbHelper.Delete_Where<EnVCCustomAct>(where);

            return new KeyText<bool>(true);
        }

        public List<EnVCCustomAct> GetCustomActs(long solutionId)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solutionId));

            // The same SolutionId condition filters both the lesson query and the custom act
            // query.
            var lessons = ThisModule.DbHelper.Query<EnVCLesson>(where).Select(p => p.AutoId).ToList();

            // Custom acts whose LessionId is not among this solution's lesson ids are dropped,
            // even when their SolutionId matches.
            var list = ThisModule.DbHelper.Query<EnVCCustomAct>(where).Where(p => lessons.Contains(p.LessionId)).ToList();


            return list;
        }


        public EnVCCustomAct GetCustomAct(long actId)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("LessionId", actId));

            // actId is matched against LessionId, and only the first matching row is taken.
            return ThisModule.DbHelper.Query<EnVCCustomAct>(where).FirstOrDefault();
        }

    }
}
