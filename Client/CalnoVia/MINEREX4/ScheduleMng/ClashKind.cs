/*
 * Lists the kinds of scheduling clash, each carrying a Chinese display label through its
 * Description attribute.
 */
using System.ComponentModel;

using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public enum ClashKind
    {
        /// <summary>
        /// Invalid is the zero value and so the default, and its label means no clash rather than
        /// an error.
        /// </summary>
        [Description("无冲突")]
        Invalid,
        [Description("教师冲突")]
        Teacher,
        [Description("教学场所冲突")]
        Classroom,
        [Description("违反互斥")]
        Mutex,
        [Description("违反约束")]
        Constraint,
        [Description("违反教师特殊规则")]
        TeacherSpecial,
        [Description("违反科目特殊规则")]
        SubjectSpecial
    }
}
