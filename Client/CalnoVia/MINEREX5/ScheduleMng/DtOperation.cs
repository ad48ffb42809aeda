/*
 * Describes one schedule edit as a list of lesson moves and renders it as text, with one line per
 * DtOperationItem giving the lesson, act id, single or double period, and its source and target
 * times.
 */
using System.Collections.Generic;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class DtOperation
    {
        public IList<DtOperationItem> Details { get; set; }

        public override string ToString()
        {
            // A null or empty list yields a fixed message saying the schedule matches the previous
            // plan; otherwise ret starts null so the first item gets no leading newline.
            if (Details == null || Details.Count == 0)
                return "和上一次的排课方案是一样的！";

            string ret = null;
            foreach (DtOperationItem item in Details)
                ret += (string.IsNullOrEmpty(ret) ? null : "\n") + item;
            return ret;
        }
    }

    public class DtOperationItem
    {
        public EnVCLessonAct Act { get; set; }

        public VcTime From { get; set; }

        public VcTime To { get; set; }

        public override string ToString()
        {
            return string.Concat(new object[] { "课程", Act.LessonId
                        , "时间", Act.AutoId, '[', (Act.IsDblAct ? "双" : "单"), "课时]"
                        , "由", From
                        , "调至", To });
        }
    }
}
