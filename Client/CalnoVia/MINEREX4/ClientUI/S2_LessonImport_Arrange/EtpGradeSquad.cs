/*
 * Holds one class row read from or written to a sheet named by ExcelSheet, with each string
 * property tied to a column title through ExcelColumn. Order and Value carry no column attribute,
 * so they are set by code rather than taken from a column. EtpGradeSquadMerge wraps two of these
 * to show differences.
 */
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    [ExcelSheet(Name = "年级班级")]
    public class EtpGradeSquad
    {
        /// <summary>
        /// Row number; not a sheet column, and EtpGradeSquadMerge takes its Order only from the new
        /// side's copy of this.
        /// </summary>
        private int order;
        /// <summary>
        /// The model squad linked to this row; not mapped to any column.
        /// </summary>
        private CalnoVia.MINEREX.Model.EnVCSquad value;
        private string gradeName;
        private string squadName;
        private string squadShortName;
        private string sequence;
        private string squadHeadTeacher;

        public int Order
        {
            get
            {
              return order;
            }
            set
            {
              order = value;
            }
        }

        public CalnoVia.MINEREX.Model.EnVCSquad Value
        {
            get
            {
              return this.value;
            }
            set
            {
              this.value = value;
            }
        }

        [ExcelColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
              return gradeName;
            }
            set
            {
              gradeName = value;
            }
        }

        [ExcelColumn(Title = "班级全称")]
        public string SquadName
        {
            get
            {
              return squadName;
            }
            set
            {
              squadName = value;
            }
        }

        [ExcelColumn(Title = "班级简称")]
        public string SquadShortName
        {
            get
            {
              return squadShortName;
            }
            set
            {
              squadShortName = value;
            }
        }

        /// <summary>
        /// The order number is kept as a string, so comparisons elsewhere are by text, not by
        /// number.
        /// </summary>
        [ExcelColumn(Title = "排序号")]
        public string Sequence
        {
            get
            {
              return sequence;
            }
            set
            {
              sequence = value;
            }
        }

        [ExcelColumn(Title = "班主任")]
        public string SquadHeadTeacher
        {
            get
            {
              return squadHeadTeacher;
            }
            set
            {
              squadHeadTeacher = value;
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy of the same runtime type, so the cast always
        /// succeeds; the copy shares the same Value object while its string and int fields can be
        /// reassigned independently.
        /// </summary>
        public EtpGradeSquad Clone()
        {
            return MemberwiseClone() as EtpGradeSquad;
        }
    }
}
