/*
 * Extends the meeting entity with in-memory lists of time slots and member ids, which carry no ORM
 * or JSON attributes. A copy constructor fills the inherited fields from a plain meeting. Clone
 * duplicates the lists so the clone can be edited apart from its source.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 带时间集合扩展类
    /// </summary>
    [Serializable]
    public class EnVCMeetingEx : EnVCMeeting
    {
        public List<VcTime> ExTimes { get; set; }

        public List<long> ExMembeies { get; set; }
        /// <summary>
        /// 活动对象
        /// </summary>
        public EnVCMeetingEx()
        { 
        }

        /// <summary>
        /// The constructor's own code does not assign ExTimes or ExMembeies.
        /// </summary>
        public EnVCMeetingEx(EnVCMeeting value)
        {
            value.CopyProperty<EnVCMeeting, EnVCMeetingEx>(this, new string[] { "Times", "Membeies" });
        }

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public EnVCMeetingEx Clone()
        {
            // This method hides the base Clone. Called through an EnVCMeeting reference, the base
            // version runs instead, and that copy shares both lists with the source.
            EnVCMeetingEx ex = MemberwiseClone() as EnVCMeetingEx;
            // A null list stays null in the clone. A non-null list is copied into a new List, so
            // adding or removing items in the clone leaves this instance unchanged.
            if (this.ExTimes != null)
                ex.ExTimes = new List<VcTime>(this.ExTimes);
            if (this.ExMembeies != null)
                ex.ExMembeies = new List<long>(this.ExMembeies);
            return ex;
        }
    }
}
