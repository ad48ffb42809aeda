/*
 * Holds the entity locks and lesson acts used during a scheduling run, and can produce an
 * independent copy of both lists.
 */
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// schedule() 确保 运算过程非序列化
    /// 不会影响 方案
    /// </summary>
    [Serializable]
    public class DtScheduleTransient
    {
        public List<EntityLock> EntityLockList { get; set; }

        public List<EnVCLessonAct> ActList { get; set; }

        /// <summary>
        /// A null list stays null in the copy. A non-null list becomes a new list of per-item
        /// clones, so changes to the copy's lists leave the source lists unchanged.
        /// </summary>
        public DtScheduleTransient Clone()
        {
            var result = new DtScheduleTransient();
            if (EntityLockList != null) 
            {
                result.EntityLockList = new List<EntityLock>();
                foreach(var item in EntityLockList)
                    result.EntityLockList.Add(item.Clone());
            }
            if (ActList != null)
            {
                result.ActList = new List<EnVCLessonAct>();
                foreach(var item in ActList)
                    result.ActList.Add(item.Clone());
            }
            return result;
        }
    }
}
