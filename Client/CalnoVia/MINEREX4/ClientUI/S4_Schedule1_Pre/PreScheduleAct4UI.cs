/*
 * Extends an ActTime slot with the grade lesson and lesson placed in it and a parent-act flag.
 * Each lesson's id reads as 0 when that lesson is absent, and ToString joins these values with the
 * time and the double-act state into one line of text.
 */
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
	using StringTable;

	public class PreScheduleAct4UI: ActTime
	{
		private EnVCGradeLesson gradeLesson;
		private EnVCLesson lesson;
		private bool isParentAct;
		public EnVCGradeLesson GradeLesson
		{
			get
			{
				return this.gradeLesson;
			}
			set
			{
				this.gradeLesson = value;
			}
		}
		public EnVCLesson Lesson
		{
			get
			{
				return this.lesson;
			}
			set
			{
				this.lesson = value;
			}
		}
		public long GradeLessonId
		{
			get
			{
				long result;
				if (this.GradeLesson != null)
				{
					result = this.GradeLesson.AutoId;
				}
				else
				{
					result = 0L;
				}
				return result;
			}
		}
		public long LessonId
		{
			get
			{
				long result;
				if (this.Lesson != null)
				{
					result = this.Lesson.AutoId;
				}
				else
				{
					result = 0L;
				}
				return result;
			}
		}
		public bool IsParentAct
		{
			get
			{
				return this.isParentAct;
			}
			set
			{
				this.isParentAct = value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PreScheduleAct4UI()
		{
		}
		/// <summary>
		/// Only Time and Length are taken from actTime; GradeLesson, Lesson and IsParentAct start
		/// unset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PreScheduleAct4UI(ActTime actTime)
		{
			base.Time = actTime.Time;
			base.Length = actTime.Length;
		}
		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares the same GradeLesson and Lesson objects
		/// with the original.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PreScheduleAct4UI Clone()
		{
			return base.MemberwiseClone() as PreScheduleAct4UI;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Null segments concatenate as empty, so an absent lesson or a false IsParentAct just
			// drops its part. Time must be set, since its Value is read directly.
			return ((this.GradeLesson != null) ? (StringTable.Get(47608) + this.GradeLesson.AutoId) : null) + ((this.Lesson != null) ? (StringTable.Get(47622) + this.Lesson.AutoId) : null) + (this.IsParentAct ? StringTable.Get(47638) : null) + StringTable.Get(7374) + base.Time.Value.ToString() + StringTable.Get(47656) + (base.IsDblAct ? StringTable.Get(450) : StringTable.Get(29826));
		}
	}
}
