using CalnoVia.MINEREX.Model;
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 打开课表参数
    /// </summary>
    public class RefScheduleArgs : EventArgs
    {
        private EnVCLessonAct lessonAct;
        private VcTime vcTime;

        /// <summary>
        /// 要打开课表的实体
        /// </summary>
        public IList<IRootEntity> Value { get; set; }

        /// <summary>
        /// 定位的课时
        /// </summary>
        public EnVCLessonAct GetLessonAct()
        {
            return this.lessonAct;
        }

        public void SetLessonAct(EnVCLessonAct value)
        {
            this.lessonAct = value;
        }

        /// <summary>
        /// 定位的时间
        /// </summary>
        public VcTime GetVcTime()
        {
            return this.vcTime;
        }

        public void SetVcTime(VcTime value)
        {
            this.vcTime = value;
        }
    }
}
