/*
 * Stores and reads class time slots per solution; a slot is identified by the pair of SolutionId
 * and TimeValue.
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



        //新增、修改时间
        public KeyText<bool> SetClassTime(List<EnVCClassTime> values)
        {
            foreach (var entity in values)
            {
                var where = new WhereList();
                where.Add(new WhereNodeInt("SolutionId", entity.SolutionId));
                where.Add(new WhereNodeInt("TimeValue", entity.TimeValue));

                var list = ThisModule.DbHelper.Query<EnVCClassTime>(where);
                var senTime = list.FirstOrDefault();

                // An existing slot keeps its row, and only BeginTime, EndTime and Name are copied
                // into it. With no match the incoming entity is added as given, and when several
                // stored rows share the pair only the first one is updated.
                if (senTime != null)
                {
                    senTime.BeginTime = entity.BeginTime;
                    senTime.EndTime = entity.EndTime;
                    senTime.Name = entity.Name;

                    ThisModule.DbHelper.Update(senTime);
                }
                else
                {
                    ThisModule.DbHelper.Add(entity);
                }
            }
            return new KeyText<bool>(true);
        }



        //获取当前所有时段
        public IList<EnVCClassTime> GetClassTimes(EnVCSolution solution)
        {
            // Returns every slot stored for the solution, with no ordering applied here.
            var where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solution.AutoId));

            return ThisModule.DbHelper.Query<EnVCClassTime>(where);
        }



    }
}
