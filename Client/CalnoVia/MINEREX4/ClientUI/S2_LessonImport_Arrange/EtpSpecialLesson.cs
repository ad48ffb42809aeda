/*
 * Defines row types for two special-lesson sheets, plus a row that compares an imported squad
 * special lesson with an existing one. EtpSpecialLesson_OddEvenWeek and EtpSpecialLesson_Squad tie
 * their ExcelColumn properties to sheet columns by title. Each also keeps a row Order and an
 * EnVCLesson Value, neither of which has a column attribute. EtpSpecialLesson_SquadMerge pairs a
 * NewValue and an OldValue of EtpSpecialLesson_Squad with a MergeResult. Apart from Infomation,
 * every grid column it shows is computed each time it is read from that pair, so it holds no
 * copied field values of its own.
 */
using TorsaRen.Excel;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// 特殊课（单双周）
    /// </summary>
    [ExcelSheet(Name = "特殊课_单双周_仅导出")]
    public class EtpSpecialLesson_OddEvenWeek
    {
        /// <summary>
        /// Row position kept outside the titled columns, since it carries no ExcelColumn attribute.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Model lesson this row is tied to; like Order it has no column title, and Clone shares
        /// this reference rather than copying the lesson.
        /// </summary>
        public CalnoVia.MINEREX.Model.EnVCLesson Value { get; set; }

        /// <summary>
        /// 总节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连排次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 主班级的名称
        /// </summary>
        [ExcelColumn(Title = "班级1全称")]
        public string Squad1Name { get; set; }

        /// <summary>
        /// 次班级的名称
        /// </summary>
        [ExcelColumn(Title = "班级2全称")]
        public string Squad2Name { get; set; }

        /// <summary>
        /// 科目A
        /// </summary>
        [ExcelColumn(Title = "科目A")]
        public string SubjectAName { get; set; }

        /// <summary>
        /// 老师A
        /// </summary>
        [ExcelColumn(Title = "教师A")]
        public string TeacherAName { get; set; }

        /// <summary>
        /// 教学场所（教室）
        /// </summary>
        [ExcelColumn(Title = "教学场所A")]
        public string ClassroomAName { get; set; }

        /// <summary>
        /// 科目B
        /// </summary>
        [ExcelColumn(Title = "科目B")]
        public string SubjectBName { get; set; }

        /// <summary>
        /// 老师B
        /// </summary>
        [ExcelColumn(Title = "教师B")]
        public string TeacherBName { get; set; }

        /// <summary>
        /// 教学场所（教室）
        /// </summary>
        [ExcelColumn(Title = "教学场所B")]
        public string ClassroomBName { get; set; }

        /// <summary>
        /// 克隆一个实体对象
        /// </summary>
        /// <returns></returns>
        public EtpSpecialLesson_OddEvenWeek Clone()
        {
            // MemberwiseClone copies each property value, so counts, names and Order are
            // independent afterwards, but Value still points to the same EnVCLesson object; the as
            // cast does not yield null here because MemberwiseClone returns an object of this same
            // runtime type.
            return this.MemberwiseClone() as EtpSpecialLesson_OddEvenWeek;
        }
    }

    /// <summary>
    /// 班级特殊课
    /// </summary>
    [ExcelSheet(Name = "班级特殊课")]
    public class EtpSpecialLesson_Squad
    {
        /// <summary>
        /// Row position; EtpSpecialLesson_SquadMerge.Order displays this number taken from its
        /// NewValue only.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Linked model lesson, not part of the titled sheet columns.
        /// </summary>
        public CalnoVia.MINEREX.Model.EnVCLesson Value { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        [ExcelColumn(Title = "班级全称")]
        public string SquadName { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 总节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连排次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 按每个班级设定的日课时均匀组
        /// </summary>
        [ExcelColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }

        /// <summary>
        /// 老师名称,如果只有一个讲授老师，那么这里是名称，如果有多个讲授老师，那么为空
        /// </summary>
        [ExcelColumn(Title = "教师")]
        public string TeacherName { get; set; }

        /// <summary>
        /// 教学场所（教室）
        /// </summary>
        [ExcelColumn(Title = "教学场所")]
        public string ClassroomName { get; set; }

        /// <summary>
        /// 克隆一个实体对象
        /// </summary>
        /// <returns></returns>
        public EtpSpecialLesson_Squad Clone()
        {
            // Shallow copy as in the odd/even-week row: the original and the clone share one
            // EnVCLesson in Value, so changes made to that lesson show through both.
            return this.MemberwiseClone() as EtpSpecialLesson_Squad;
        }
    }

    /// <summary>
    /// 班级特殊课
    /// </summary>
    public class EtpSpecialLesson_SquadMerge
    {
        /// <summary>
        /// 新值
        /// </summary>
        public EtpSpecialLesson_Squad NewValue { get; set; }

        /// <summary>
        /// 旧值
        /// </summary>
        public EtpSpecialLesson_Squad OldValue { get; set; }

        /// <summary>
        /// 合并结果
        /// </summary>
        public CalnoVia.MINEREX.Model.DataMergeResult MergeResult { get; set; }

        /// <summary>
        /// 行号
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                // Only the new row supplies a row number: when NewValue is null the column returns
                // null even if OldValue is set; otherwise the integer is turned into text and
                // passed through ToUniform_LFill with 6 and a space.
                if (NewValue != null)
                {
                    return NewValue.Order.ToString().ToUniform_LFill(6, ' ');
                }
                return null;
            }
        }

        /// <summary>
        /// 合并结果说明
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get
            {
                // Text is whatever GetDescription returns for the current MergeResult; nothing is
                // cached, so assigning a new MergeResult changes this column on the next read.
                return MergeResult.GetDescription();
            }
        }

        /// <summary>
        /// 合并结果的附加信息
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }

        #region Value1
        /// <summary>
        /// 班级名称
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "班级全称")]
        public string SquadName
        {
            get
            {
                // When both sides exist the column shows either the one shared value or an old→new
                // pair; when only one exists its value is shown as is, preferring NewValue. At
                // least one of the two must be set, because with NewValue null the getter reads
                // OldValue directly.
                if (NewValue != null && OldValue != null)
                {
                    // Null and empty text count as equal here: old null with new "" shows the old
                    // value (null), while old "Class 1" and new "Class 2" gives "Class 1→Class 2".
                    if ((OldValue.SquadName ?? "") != (NewValue.SquadName ?? ""))
                        return OldValue.SquadName + "→" + NewValue.SquadName;
                    else
                        return OldValue.SquadName;
                }
                else
                    return NewValue == null ? OldValue.SquadName : NewValue.SquadName;
            }
        }

        /// <summary>
        /// 科目名称
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Same rule for the subject, so a subject renamed from "Math" to "Physics"
                    // shows as "Math→Physics".
                    if ((OldValue.SubjectName ?? "") != (NewValue.SubjectName ?? ""))
                        return OldValue.SubjectName + "→" + NewValue.SubjectName;
                    else
                        return OldValue.SubjectName;
                }
                else
                    return NewValue == null ? OldValue.SubjectName : NewValue.SubjectName;
            }
        }

        /// <summary>
        /// 总节数
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "课节数")]
        public string LessonActCount
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Counts are compared as integers with no null handling needed: old 4 and new
                    // 6 give "4→6", while equal counts give a single number such as "4".
                    if (OldValue.LessonActCount != NewValue.LessonActCount)
                        return OldValue.LessonActCount + "→" + NewValue.LessonActCount;
                    else
                        return OldValue.LessonActCount.ToString();
                }
                else
                    return NewValue == null ? OldValue.LessonActCount.ToString() : NewValue.LessonActCount.ToString();
            }
        }

        /// <summary>
        /// 连堂次数
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Double-lesson counts follow the same rule, so old 1 and new 2 give "1→2".
                    if (OldValue.DblLessonActCount != NewValue.DblLessonActCount)
                        return OldValue.DblLessonActCount + "→" + NewValue.DblLessonActCount;
                    else
                        return OldValue.DblLessonActCount.ToString();
                }
                else
                    return NewValue == null ? OldValue.DblLessonActCount.ToString() : NewValue.DblLessonActCount.ToString();
            }
        }



        /// <summary>
        /// 按每个班级设定的日课时均匀组
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "课时平均组")]
        public string GroupForBalance
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Because only the comparison maps null to empty, an old group "G1" with a
                    // null new group shows "G1→", since the null right side concatenates as empty
                    // text.
                    if ((OldValue.GroupForBalance ?? "") != (NewValue.GroupForBalance ?? ""))
                        return OldValue.GroupForBalance + "→" + NewValue.GroupForBalance;
                    else
                        return OldValue.GroupForBalance;
                }
                else
                    return NewValue == null ? OldValue.GroupForBalance : NewValue.GroupForBalance;
            }
        }

        /// <summary>
        /// 老师名称,如果只有一个讲授老师，那么这里是名称，如果有多个讲授老师，那么为空
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // An empty old name and a new name "Name" differ, so the column shows "→Name",
                    // with nothing before the arrow.
                    if ((OldValue.TeacherName ?? "") != (NewValue.TeacherName ?? ""))
                        return OldValue.TeacherName + "→" + NewValue.TeacherName;
                    else
                        return OldValue.TeacherName;
                }
                else
                    return NewValue == null ? OldValue.TeacherName : NewValue.TeacherName;
            }
        }

        /// <summary>
        /// 教学场所（教室）
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "教学场所")]
        public string ClassroomName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Classroom uses the same comparison; when the two sides match, including a
                    // null-versus-empty pair, only OldValue.ClassroomName is shown.
                    if ((OldValue.ClassroomName ?? "") != (NewValue.ClassroomName ?? ""))
                        return OldValue.ClassroomName + "→" + NewValue.ClassroomName;
                    else
                        return OldValue.ClassroomName;
                }
                else
                    return NewValue == null ? OldValue.ClassroomName : NewValue.ClassroomName;
            }
        }
        #endregion
    }
}
