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
        #region  EntityWeight

        /// <summary>
        /// 更新所有权重
        /// </summary>
        /// <param name="list"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public KeyValuePair<int, string> DeleteAndUpdateAllWeight(IList<Data.Exam.EnVCEntityWeight> list, WhereList where)
        {
            //先删除之前的所有权重
            var count = ThisModule.DbHelper.Delete_Where<Data.Exam.EnVCEntityWeight>(where);


            //新增所有权重
            return ThisModule.DbHelper.Add_List<Data.Exam.EnVCEntityWeight>(list);
        }


        #endregion
    }
}
