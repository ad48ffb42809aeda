using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 教学计划中各个教师课时统计的实体
    /// 统计指定教学计划中每个教师在每个班中的课时量
    /// </summary>
    public class VcTchLsnCountItem : IReSequenceEntity
    {
        /// <summary>
        /// Left null until assigned; the category name and sequence columns then read null.
        /// </summary>
        private EnVCLessonCategory m_LessonCategory;
        /// <summary>
        /// 课别
        /// </summary>
        public EnVCLessonCategory LessonCategory
        {
            get { return m_LessonCategory; }
            set { m_LessonCategory = value; }
        }

        /// <summary>
        /// Left null until assigned; AutoId, name, group and sequence then all read null instead of
        /// throwing.
        /// </summary>
        private EnVCTeacher m_Teacher;
        /// <summary>
        /// 教师
        /// </summary>
        public EnVCTeacher Teacher
        {
            get { return m_Teacher; }
            set { m_Teacher = value; }
        }

        private int m_Sequence;
        /// <summary>
        /// 序号
        /// </summary>
        [ExcelColumn(Title = "序号")]
        [GridBindColumn(Title = "序号")]
        public int ReSequence
        {
            get { return m_Sequence; }
            set { m_Sequence = value; }
        }

        /// <summary>
        /// The row key comes from the teacher, so one teacher listed under several lesson
        /// categories repeats the same AutoId.
        /// </summary>
        public string AutoId 
        {
            get 
            {
                if (this.Teacher != null)
                    return this.Teacher.AutoId.ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// 课别
        /// </summary>
        [GridBindColumn(Title="课别")]
        public string LessonCategoryName
        {
            get
            {
                if (this.LessonCategory != null)
                    return this.LessonCategory.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// 课别次序
        /// </summary>
        [GridBindColumn(Title="课别次序")]
        public string LessonCategorySequence
        {
            // A string, so a grid sort on it is textual; "10" comes before "9".
            get
            {
                if (this.LessonCategory != null)
                    return this.LessonCategory.Sequence;
                else
                    return null;
            }
        }

        /// <summary>
        /// 教师
        /// </summary>
        [ExcelColumn(Title = "教师名称")]
        [GridBindColumn(Title = "教师名称")]
        public string TeacherName
        {
            get
            {
                if (this.Teacher != null)
                    return this.Teacher.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// 学科组
        /// </summary>
        [GridBindColumn(Title="学科组")]
        [ExcelColumn(Title = "学科组")]
        public string TeacherGroup
        {
            // Passes the teacher's group names through unchanged, so the text shown depends on how
            // EnVCTeacher builds it.
            get
            {
                if (this.Teacher != null)
                    return this.Teacher.GroupNames;
                else
                    return null;
            }
        }

        /// <summary>
        /// 教师次序
        /// </summary>
        [GridBindColumn(Title="教师次序")]
        public string TeacherSequence
        {
            // Also a string and sorted as text, like the category sequence.
            get
            {
                if (this.Teacher != null)
                    return this.Teacher.Sequence;
                else
                    return null;
            }
        }

        /// <summary>
        /// Counts are float so that fractional lessons such as 0.5 can be held.
        /// </summary>
        private float m_CommonCount;
        /// <summary>
        /// 正课节数
        /// </summary>
        [GridBindColumn(Title="正课节数")]
        [ExcelColumn(Title = "正课节数")]
        public float CommonCount
        {
            get { return m_CommonCount; }
            set { m_CommonCount = value; }
        }

        private float m_NoonCount;
        /// <summary>
        ///午读节数
        /// </summary>
        [ExcelColumn(Title = "午读节数")]
        [GridBindColumn(Title = "午读节数")]
        public float NoonCount
        {
            get { return m_NoonCount; }
            set { m_NoonCount = value; }
        }

        private float m_MorningCount;
        /// <summary>
        ///早自习节数
        /// </summary>
        [GridBindColumn(Title = "早自习节数")]
        [ExcelColumn(Title = "早自习节数")]
        public float MorningCount
        {
            get { return m_MorningCount; }
            set { m_MorningCount = value; }
        }

        private float m_NightCount;
        /// <summary>
        ///晚自习节数
        /// </summary>
        [GridBindColumn(Title = "晚自习节数")]
        [ExcelColumn(Title = "晚自习节数")]
        public float NightCount
        {
            get { return m_NightCount; }
            set { m_NightCount = value; }
        }

        /// <summary>
        ///已排课时
        /// </summary>
        [GridBindColumn(Title = "已排课时")]
        [ExcelColumn(Title = "已排课时")]
        public float ActCount
        {
            // Recomputed on each read from the four counts. For example, 16 + 4 + 2 + 1 gives 23.
            // It has no setter, so exports always agree with the counts.
            get
            {
                return CommonCount + NightCount + MorningCount + NoonCount;
            }

        }

        /// <summary>
        /// Stored separately and not tied to ActCount, so a difference between the two is shown as
        /// it is.
        /// </summary>
        private float m_LessonCount;
        /// <summary>
        /// 周课时总数
        /// </summary>
        [ExcelColumn(Title = "周课时总数")]
        [GridBindColumn(Title = "周课时总数")]
        public float LessonCount
        {
            get { return m_LessonCount; }
            set { m_LessonCount = value; }
        }
    }
}
