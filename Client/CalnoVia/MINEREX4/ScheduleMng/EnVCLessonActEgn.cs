/*
 * Extends a planned lesson with a scheduled flag and an error flag. Each instance is built by
 * copying the properties of an existing lesson.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ScheduleMng {
    /// <summary>
    /// 计划课程动态项
    /// </summary>
    public class EnVCLessonActEgn : EnVCLessonAct {
        bool jd;
        /// <summary>
        /// 是否已排入课表
        /// </summary>
        public bool IsInSchedule { get => jd; set => jd = value; }

        bool je;
        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool IsError { get => je; internal set => je = value; }

        /// <summary>
        /// 构造
        /// </summary>
        public EnVCLessonActEgn(EnVCLessonAct value) {
            // Both flags start false after the copy. IsError can only be set from inside this
            // assembly.
            TorsaRen.Extend.ExClone.CopyProperty(value, this);
        }

        /// <summary>
        /// MemberwiseClone keeps both flags. Because this method hides the base Clone, a call
        /// through a base-typed reference runs the base version.
        /// </summary>
        public new EnVCLessonActEgn Clone() => this.MemberwiseClone() as EnVCLessonActEgn;
    }
}
