/*
 * Models one row of the odd/even-week special timetable sheet and the grid row that compares an
 * old and a new copy of it during a merge. EtpOddEvenWeekLsn gets its values by matching each
 * ExcelColumn title to a header cell. Its Order and Value properties have no such attribute, so
 * they are not filled from the sheet. EtpOddEvenWeekLsnMerge holds an OldValue/NewValue pair and a
 * DataMergeResult. Its GridBindColumn properties turn each field into one display string. At least
 * one of OldValue and NewValue must be set, and the Order column reads NewValue only.
 */
using System.Windows.Forms;

using TorsaRen.Framework;
using TorsaRen.Framework.GridBind;
using TorsaRen.Excel;
using TorsaRen.Extend;

using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    ///=====================================================
    /// 课表生成步骤设置：特殊课表1
    /// 列名定义
    /// 文件格式：带表头行
    ///=====================================================
    [ExcelSheet(Name = "特殊课_单双周")]
    public class EtpOddEvenWeekLsn
    {
        //行号
        public int Order { get; set; }

        //备课待处理
        public EnVCLesson Value { get; set; }

        //课节数
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        //连堂次数
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        //班级1全称
        [ExcelColumn(Title = "班级1全称")]
        public string Squad1Name { get; set; }

        //班级2全称
        [ExcelColumn(Title = "班级2全称")]
        public string Squad2Name { get; set; }

        //科目A
        [ExcelColumn(Title = "科目A")]
        public string SubjectAName { get; set; }

        //教师A
        [ExcelColumn(Title = "教师A")]
        public string TeacherAName { get; set; }

        //教学场所A
        [ExcelColumn(Title = "教学场所A")]
        public string ClassroomAName { get; set; }

        //科目B
        [ExcelColumn(Title = "科目B")]
        public string SubjectBName { get; set; }

        //教师B
        [ExcelColumn(Title = "教师B")]
        public string TeacherBName { get; set; }

        //教学场所B
        [ExcelColumn(Title = "教学场所B")]
        public string ClassroomBName { get; set; }

        //浅复制
        public EtpOddEvenWeekLsn Clone()
        {
            // MemberwiseClone makes a shallow copy. The ints and the immutable strings can be
            // changed on the copy without touching the original. The Value lesson object is shared
            // by both, so changing its members shows through both rows.
            return MemberwiseClone() as EtpOddEvenWeekLsn;
        }
    }

    ///=====================================================
    /// 课表生成步骤设置：特殊课表1
    /// 列名定义
    /// 文件格式：带表头行
    ///=====================================================
    public class EtpOddEvenWeekLsnMerge
    {
        //行号
        [GridBindColumn(Title = "行号")]
        public string Order { get { return NewValue.Order.ToString().ToUniform_LFill(6, ' '); } }

        //旧数据
        public EtpOddEvenWeekLsn OldValue { get; set; }

        //新数据
        public EtpOddEvenWeekLsn NewValue { get; set; }

        //备课
        public EnVCLesson Value { get; set; }

        //合并操作
        public DataMergeResult MergeResult { get; set; }

        //合并操作
        [GridBindColumn(Title = "操作")]
        public string MergeResultText { get { return MergeResult.GetDescription(); } }

        //信息
        [GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }

        //课节数
        [GridBindColumn(Title = "课节数")]
        public string LessonActCount
        {
            // Compares the ints directly, so no null handling is needed. For example, old 4 and
            // new 6 gives "4-->6". Old 4 and new 4 gives "4". An added row with only NewValue 5
            // gives "5", and a removed row with only OldValue 3 gives "3".
            get
            {
                // The first else belongs to the inner if and handles the equal case. The else-if
                // belongs to the outer if and handles a missing side. When NewValue is null,
                // OldValue is read with no check, so it must be set.
                if (NewValue != null && OldValue != null)
                    if (OldValue.LessonActCount != NewValue.LessonActCount)
                        return OldValue.LessonActCount + "-->" + NewValue.LessonActCount;
                    else
                        return OldValue.LessonActCount.ToString();
                else if (NewValue == null)
                    return OldValue.LessonActCount.ToString();
                else
                    return NewValue.LessonActCount.ToString();
            }
        }

        //连堂次数
        [GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount
        {
            // Follows the same rules as LessonActCount. For example, old 1 and new 2 gives
            // "1-->2".
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.DblLessonActCount != NewValue.DblLessonActCount)
                        return OldValue.DblLessonActCount + "-->" + NewValue.DblLessonActCount;
                    else
                        return OldValue.DblLessonActCount.ToString();
                else if (NewValue == null)
                    return OldValue.DblLessonActCount.ToString();
                else
                    return NewValue.DblLessonActCount.ToString();
            }
        }

        //班级1全称
        [GridBindColumn(Title = "班级1全称")]
        public string Squad1Name
        {
            // Appending "" turns a null name into an empty string before comparing. Null and ""
            // therefore count as equal and show no arrow, and the old value, which may be null, is
            // returned.
            get
            {
                // The comparison is an ordinal string equality, so "A" and "a" differ and give
                // "A-->a". When both sides differ and one is null, the null side prints as empty,
                // as in "A-->".
                if (NewValue != null && OldValue != null)
                    if (OldValue.Squad1Name + "" != NewValue.Squad1Name + "")
                        return OldValue.Squad1Name + "-->" + NewValue.Squad1Name;
                    else
                        return OldValue.Squad1Name;
                else if (NewValue == null)
                    return OldValue.Squad1Name;
                else
                    return NewValue.Squad1Name;
            }
        }

        //班级2全称
        [GridBindColumn(Title = "班级2全称")]
        public string Squad2Name
        {
            // Uses the same compare-and-arrow rule as Squad1Name, applied to the second class.
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.Squad2Name + "" != NewValue.Squad2Name + "")
                        return OldValue.Squad2Name + "-->" + NewValue.Squad2Name;
                    else
                        return OldValue.Squad2Name;
                else if (NewValue == null)
                    return OldValue.Squad2Name;
                else
                    return NewValue.Squad2Name;
            }
        }

        //科目A
        [GridBindColumn(Title = "科目A")]
        public string SubjectAName
        {
            // Applies the same rule to subject A. A change from "X" to "Y" shows as "X-->Y".
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.SubjectAName + "" != NewValue.SubjectAName + "")
                        return OldValue.SubjectAName + "-->" + NewValue.SubjectAName;
                    else
                        return OldValue.SubjectAName;
                else if (NewValue == null)
                    return OldValue.SubjectAName;
                else
                    return NewValue.SubjectAName;
            }
        }

        //教师A
        [GridBindColumn(Title = "教师A")]
        public string TeacherAName
        {
            // Applies the same rule to the teacher of subject A.
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.TeacherAName + "" != NewValue.TeacherAName + "")
                        return OldValue.TeacherAName + "-->" + NewValue.TeacherAName;
                    else
                        return OldValue.TeacherAName;
                else if (NewValue == null)
                    return OldValue.TeacherAName;
                else
                    return NewValue.TeacherAName;
            }
        }

        //教学场所A
        [GridBindColumn(Title = "教学场所A")]
        public string ClassroomAName
        {
            // Applies the same rule to the classroom of subject A.
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.ClassroomAName + "" != NewValue.ClassroomAName + "")
                        return OldValue.ClassroomAName + "-->" + NewValue.ClassroomAName;
                    else
                        return OldValue.ClassroomAName;
                else if (NewValue == null)
                    return OldValue.ClassroomAName;
                else
                    return NewValue.ClassroomAName;
            }
        }

        //科目B
        [GridBindColumn(Title = "科目B")]
        public string SubjectBName
        {
            // Applies the same rule to subject B. Its A and B fields are compared on their own, so
            // a swap of A and B shows arrows in both columns.
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.SubjectBName + "" != NewValue.SubjectBName + "")
                        return OldValue.SubjectBName + "-->" + NewValue.SubjectBName;
                    else
                        return OldValue.SubjectBName;
                else if (NewValue == null)
                    return OldValue.SubjectBName;
                else
                    return NewValue.SubjectBName;
            }
        }

        //教师B
        [GridBindColumn(Title = "教师B")]
        public string TeacherBName
        {
            // Applies the same rule to the teacher of subject B.
            get
            {
                if (NewValue != null && OldValue != null)
                    if (OldValue.TeacherBName + "" != NewValue.TeacherBName + "")
                        return OldValue.TeacherBName + "-->" + NewValue.TeacherBName;
                    else
                        return OldValue.TeacherBName;
                else if (NewValue == null)
                    return OldValue.TeacherBName;
                else
                    return NewValue.TeacherBName;
            }
        }

        //教学场所B
        [GridBindColumn(Title = "教学场所B")]
        public string ClassroomBName
        {
            // Applies the same rule to the classroom of subject B, the last compared column.
            get
            {
                // Like every getter here, this one needs OldValue when NewValue is null. With
                // neither set, it would dereference a null OldValue.
                if (NewValue != null && OldValue != null)
                    if (OldValue.ClassroomBName + "" != NewValue.ClassroomBName + "")
                        return OldValue.ClassroomBName + "-->" + NewValue.ClassroomBName;
                    else
                        return OldValue.ClassroomBName;
                else if (NewValue == null)
                    return OldValue.ClassroomBName;
                else
                    return NewValue.ClassroomBName;
            }
        }
    }
}
