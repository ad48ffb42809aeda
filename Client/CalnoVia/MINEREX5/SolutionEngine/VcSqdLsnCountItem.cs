using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 教学计划中各班课时统计的实体
    /// 统计教学计划中每个班中各个课别设置的标准课时数
    /// </summary>
    public class VcSqdLsnCountItem : IReSequenceEntity
    {
        /// <summary>
        /// Left null until assigned; every derived category column below then reads null rather
        /// than throwing.
        /// </summary>
        private EnVCLessonCategory m_LessonCategory;
        /// <summary>
        /// 公共课:课别
        /// </summary>
        public EnVCLessonCategory LessonCategory
        {
            get { return m_LessonCategory; }
            set { m_LessonCategory = value; }
        }

        /// <summary>
        /// Left null until assigned; AutoId and the grade, name and sequence columns then all read
        /// null.
        /// </summary>
        private EnVCSquad m_Squad;
        /// <summary>
        /// 公共课:班级
        /// </summary>
        public EnVCSquad Squad
        {
            get { return m_Squad; }
            set { m_Squad = value; }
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
        /// The row key comes from the class, so two rows for the same class under different lesson
        /// categories share one AutoId.
        /// </summary>
        public string AutoId
        {
            get 
            {
                if (this.Squad != null)
                    return this.Squad.AutoId.ToString();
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
        /// 课别的次序
        /// </summary>
        [GridBindColumn(Title="课别次序")]
        public string LessonCategorySequence
        {
            // Returned as a string, so a grid that sorts on this column compares text and not
            // numbers.
            get
            {
                if (this.LessonCategory != null)
                    return this.LessonCategory.Sequence;
                else
                    return null;
            }
        }

        /// <summary>
        /// 年级专业
        /// </summary>
        [ExcelColumn(Title = "年级专业")]
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                if (this.Squad != null)
                    return this.Squad.GradeName;
                else
                    return null;
            }
        }

        /// <summary>
        /// 班级
        /// </summary>
        [ExcelColumn(Title = "班级名称")]
        [GridBindColumn(Title = "班级名称")]
        public string SquadName
        {
            get
            {
                if (this.Squad != null)
                    return this.Squad.Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// 班的次序
        /// </summary>
        [GridBindColumn(Title = "班级次序")]
        public string SquadSequence
        {
            // Also a string, so sorting on it is textual as well.
            get
            {
                if (this.Squad != null)
                    return this.Squad.Sequence;
                else
                    return null;
            }
        }        

        /// <summary>
        /// The lesson counts are float so that a half lesson can be stored, for example 0.5 for a
        /// session held every other week.
        /// </summary>
        private float m_CommonCount;
        /// <summary>
        /// 正课节数
        /// </summary>
        [ExcelColumn(Title = "正课节数")]
        [GridBindColumn(Title = "正课节数")]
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
        [ExcelColumn(Title = "早自习节数")]
        [GridBindColumn(Title = "早自习节数")]
        public float MorningCount
        {
            get { return m_MorningCount; }
            set { m_MorningCount = value; }
        }

        private float m_NightCount;
        /// <summary>
        ///晚自习节数
        /// </summary>
        [ExcelColumn(Title = "晚自习节数")]
        [GridBindColumn(Title = "晚自习节数")]
        public float NightCount
        {
            get { return m_NightCount; }
            set { m_NightCount = value; }
        }

        /// <summary>
        ///已排课时
        /// </summary>
        [ExcelColumn(Title = "已排课时")]
        [GridBindColumn(Title = "已排课时")]
        public float ActCount
        {
            // Derived on every read and never stored, so it always matches the four counts and has
            // no setter. For example, 20 regular + 2 noon + 3 morning + 5 evening gives 30.
            get
            {
                return CommonCount + NightCount + MorningCount + NoonCount;
            }

        }


        /// <summary>
        /// Set independently of ActCount and never checked against it here, so the two can differ
        /// and both appear side by side in the grid and export.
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
