/*
 * Grid row that pairs a squad with its head teacher for reassignment. Value holds the squad and
 * the teacher it started with, HeadTeacher holds the current choice, and IsModify reports whether
 * the two differ. The display columns read Squad and HeadTeacher. There is no constructor, so the
 * caller must set all three properties.
 */
using TorsaRen;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng 
{
    public class ViewSetManagerItem_Squad
    {
        public EnVCSquad Squad { get; set; }
        public EnVCTeacher HeadTeacher { get; set; }
        public KeyValue<EnVCSquad ,EnVCTeacher  > Value { get; set; }
        public bool IsModify
        {
            get
            {
                // Null on either side counts as id 0, so a null original with a null choice is
                // unmodified, while an original of AutoId 3 with a choice of AutoId 8 is modified.
                // Value itself must be non-null.
                return (Value.Value == null ? 0 : Value.Value.AutoId) != (HeadTeacher == null ? 0 : HeadTeacher.AutoId);
            }
        }
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                if (this.Squad == null) return null;
                return this.Squad.GradeName;
            }
        }
        [GridBindColumn(Title = "班级")]
        public string SquadName
        {
            get
            {
                if (this.Squad == null) return null;
                return this.Squad.Name;
            }
        }
        [GridBindColumn(Title = "班级序")]
        public string SquadSequence
        {
            get
            {
                if (this.Squad == null) return null;
                return this.Squad.Sequence;
            }
        }
        [GridBindColumn(Title = "班主任")]
        public string HeadTeacherName
        {
            get
            {
                if (HeadTeacher == null) return null;
                return HeadTeacher.Name;
            }
        }
        [GridBindColumn(Title = "教师次序")]
        public string TeacherSequence
        {
            get
            {
                if (HeadTeacher == null) return null;
                return HeadTeacher.Sequence;
            }
        }

    }
}
