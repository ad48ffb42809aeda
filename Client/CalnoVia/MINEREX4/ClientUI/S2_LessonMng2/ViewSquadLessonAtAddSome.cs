/*
 * A display row for one grade, squad and subject, holding its lesson count, consecutive-lesson
 * count, daily balance group and an error message. The name columns read through the Grade, Squad
 * and Subject objects, and GridBindColumn sets each column's grid title.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
	#region 临时视图obj

	public class ViewSquadLessonAtAddSome
	{
		public ViewSquadLessonAtAddSome()
		{
		}

		public EnVCGrade Grade { get; set; }
		public EnVCSquad Squad { get; set; }
		public EnVCSubject Subject { get; set; }
		[GridBindColumn(Title = "年级")]
		public string GradeName { get { return this.Grade.Name; } }
		[GridBindColumn(Title = "班级")]
		public string SquadName { get { return this.Squad.Name; } }
		[GridBindColumn(Title = "科目名称")]
		public string SubjectName { get { return this.Subject.Name; } }
		[GridBindColumn(Title = "科目简称")]
		public string SubjectShortName { get { return this.Subject.ShortName; } }
		[GridBindColumn(Title = "科目次序")]
		public string SubjectSequence { get { return this.Subject.Sequence; } }
		[GridBindColumn(Title = "课节数")]
		public int LessonActCount { get; set; }
		[GridBindColumn(Title = "连堂次数")]
		public int DblLessonActCount { get; set; }
		[GridBindColumn(Title = "日课时均匀组")]
		public string GroupForBalance { get; set; }
		[GridBindColumn(Title = "错误信息")]
		public string ErrInfo { get; set; }
	}
	#endregion
}
