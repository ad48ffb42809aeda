/*
 * Wraps scheduling entities into display objects for grids and tooltips. ViewLessonAct takes a
 * lesson arrangement, builds a ViewLesson from its lesson, copies that view's values onto itself,
 * then fills a single/double marker and a time text. ViewLessonActAtSchedule exposes a schedule
 * entry's lesson fields through read-only properties that fall back to null or an empty string
 * when no lesson is attached. ViewLessonActRuleSource turns either a rule source item or a clash
 * source item into source, value and name columns. Some constructors read
 * VC4WinFmApp.SolutionEngine, so a solution must be loaded before they run.
 */
using System;
using System.Data.SqlTypes;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using TorsaRen.Framework.GridBind;
using TorsaRen;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI
{
	/// <summary>
	/// 课时安排的展示
	/// </summary>
	public class ViewLessonAct : ISlnEntity	
	{
		/// <summary>
		/// 课时安排
		/// </summary>
		public EnVCLessonActEgn Value { get; private set; }

		/// <summary>
		/// 班级课时
		/// </summary>
		public ViewLesson SquadLesson { get; private set; }

		#region 展现字段
		/// <summary>
		/// Filled by the constructor as "连" or "单", followed by the combined-kind description
		/// unless the lesson is Standard; a double arrangement of a Standard lesson gives just "连".
		/// </summary>
		[GridBindColumn(Title = "特殊", Sequence = 50)]
		public string IsExceptionTxt { get; set; }
		
		/// <summary>
		/// 科目名称，不同科目用 / 隔开
		/// </summary>
		[GridBindColumn(Title = "科目名称", Sequence = 60)]
		public string SubjectNames { get; set; }

		/// <summary>
		/// 科目次序
		/// </summary>
		[GridBindColumn(Title = "科目次序", Sequence = 90)]
		public string SubjectSequence { get; set; }
		/// <summary>
		/// 科目简称，不同科目用 / 隔开
		/// </summary>
		public string SubjectShortNames { get; set; }
		
		/// <summary>
		/// 班级名称，不同班级用 / 隔开
		/// </summary>
		[GridBindColumn(Title = "班级名称", Sequence = 120)]
		public string SquadNames { get; set; }
		
		/// <summary>
		/// 年级名称
		/// </summary>
		[GridBindColumn(Title = "年级名称", Sequence = 120)]
		public string GradeName { get; set; }
		/// <summary>
		/// 班级简称，不同班级用 / 隔开
		/// </summary>
		public string SquadShortNames { get; set; }
		
		/// <summary>
		/// 教师，不同教师用 / 隔开
		/// </summary>
		[GridBindColumn(Title = "教师", Sequence = 140)]
		public string TeacherNames { get; set; }
		
		/// <summary>
		/// 教学场所，不同场所用 / 隔开
		/// </summary>
		[GridBindColumn(Title = "教学场所", Sequence = 150)]
		public string ClassroomNames { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
		[GridBindColumn(Title = "备注", Sequence = 160)]
		public string Remark { get; set; }
		#endregion
		#region ISlnEntity
		/// <summary>
		/// Null unless the arrangement is in the schedule with a nonzero TimeValue; otherwise
		/// formatted against the solution's active days.
		/// </summary>
		[GridBindColumn(Title = "时间", Sequence = 80)]
		public string TimeTxt { get; set; }
		#endregion
		/// <summary>
		/// Both interface ids read and write straight through to Value, which the constructor
		/// always sets.
		/// </summary>
		long ISlnEntity.AutoId
		{
			get { return Value.AutoId; }
			set { Value.AutoId = value; }
		}

		long ISlnEntity.SolutionId
		{
			get { return Value.SolutionId; }
			set { Value.SolutionId = value; }
		}

		public ViewLessonAct(DataProviderBaseData baseDataCnt, EnVCLessonActEgn lsnAct)
		{
			Value = lsnAct;
			// The lesson view is built first because the next line copies from it.
			SquadLesson = ViewBuilder.BuilderViewLesson(Value.Lesson, null, 0);
			// These two lines run after the copy, so the copy cannot overwrite the marker or the
			// time text.
			ExClone.CopyProperty<ViewLesson, ViewLessonAct>(SquadLesson, this);
			IsExceptionTxt = (Value.IsDblAct ? "连" : "单") + (lsnAct.Lesson.CombinedKind == LessonCombinedKind.Standard ? "" : lsnAct.Lesson.CombinedKind.GetDescription());
			TimeTxt = Value.IsInSchedule && Value.TimeValue != 0 ? Value.Time.ToString(VC4WinFmApp.SolutionEngine.Solution.ActiveDays) : null;
		}

		/// <summary>
		/// Joins five display fields with tabs; a null field adds nothing to the concatenation.
		/// </summary>
		public override string ToString()
		{
			return IsExceptionTxt + "\t" + SquadNames + "\t" + TeacherNames + "\t" + ClassroomNames + "\t" + Remark;
		}

		/// <summary>
		/// Standard lessons get no tooltip; other kinds list squads, teachers, classrooms and
		/// remark on separate lines.
		/// </summary>
		public string GetToolTipText()
		{
			if (Value.Lesson.CombinedKind == LessonCombinedKind.Standard)
				return null;
			return SquadNames + Environment.NewLine + TeacherNames + Environment.NewLine + ClassroomNames + Environment.NewLine + Remark;
		}
	}

	/// <summary>
	/// 在课表中展示
	/// </summary>
	public class ViewLessonActAtSchedule
	{
		/// <summary>
		/// 课时安排
		/// </summary>
		public EnVCLessonAct Value { get; private set; }

		/// <summary>
		/// 课程
		/// </summary>
		public ViewLesson Lesson { get; private set; }

		#region 属性
		
		/// <summary>
		/// Lesson-backed text properties return null when Lesson is null, so a parameterless
		/// instance shows blank cells.
		/// </summary>
		public string LessonCategoryName
		{
			get { return Lesson != null ? Lesson.LessonCategoryName : null; }
		}

		public string LessonCategoryScript
		{
			get { return Lesson != null ? Lesson.LessonCategoryScript : null; }
		}

		[GridBindColumn(Title = "课务构成")]
		public string CombinedKind
		{
			get { return Lesson != null ? Lesson.CombinedKind : null; }
		}

		[GridBindColumn(Title = "班级名称")]
		public string SquadNames
		{
			get { return Lesson != null ? Lesson.SquadNames : null; }
		}

		[GridBindColumn(Title = "科目名称")]
		public string SubjectNames
		{
			get { return Lesson != null ? Lesson.SubjectNames : null; }
		}
		
		[GridBindColumn(Title = "教师")]
		public string TeacherNames
		{
			get { return Lesson != null ? Lesson.TeacherNames : null; }
		}

		[GridBindColumn(Title = "连堂")]
		public string IsDblAct
		{
			// Shows "连堂" only for a double arrangement; single arrangements and a missing Value
			// give null.
			get { return (Value != null) && Value.IsDblAct ? "连堂" : null; }
		}

		/// <summary>
		/// Unlike the properties above, these three return an empty string rather than null when
		/// Lesson is null.
		/// </summary>
		[GridBindColumn(Title = "教学场所")]
		public string Classrooms
		{
			get { return Lesson == null ? "" : Lesson.ClassroomNames; }
		}
		[GridBindColumn(Title = "日均匀课时组")]
		public string GroupForBalance
		{
			get { return Lesson == null ? "" : Lesson.GroupForBalance; }
		}
		[GridBindColumn(Title = "单双周")]
		public string OddEvenWeekStr
		{
			get { return Lesson == null ? "" : Lesson.OddEvenWeek.GetDescription(); }
		}
		#endregion
		
		/// <summary>
		/// Leaves Value and Lesson null; the properties above handle that case.
		/// </summary>
		public ViewLessonActAtSchedule()
		{
			;
		}

		/// <summary>
		/// Stores both references as given, without cloning or lookup.
		/// </summary>
		public ViewLessonActAtSchedule(EnVCLessonAct value, ViewLesson viewLsn)
		{
			Value = value;
			Lesson = viewLsn;
		}

		/// <summary>
		/// Keeps a clone of the arrangement, then looks its lesson up by LessonId in the current
		/// solution's lesson provider before building the view.
		/// </summary>
		public ViewLessonActAtSchedule(EnVCLessonAct lsnAct)
		{
			Value = lsnAct.Clone();
			var viewLsn = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(lsnAct.LessonId);
			Lesson=ViewBuilder.BuilderViewLesson(viewLsn,null, 0);
		}

		/// <summary>
		/// Reads Lesson without a null check, so it needs an instance built with a lesson.
		/// </summary>
		public string GetToolTipText()
		{
			return Lesson.LessonCategory + Environment.NewLine + Lesson.CombinedKind + Environment.NewLine + Lesson.SquadNames + Environment.NewLine + Lesson.SubjectNames + Environment.NewLine + Lesson.TeacherNames;
		}
	}

	/// <summary>
	/// 课时安排引起的规则或者冲突来源
	/// </summary>
	public class ViewLessonActRuleSource:IReSequenceEntity
	{
		/// <summary>
		/// Each constructor sets only one of these two items; the other stays null.
		/// </summary>
		public VcLsnActRuleSourceItem RuleItem { get; private set; }
		public VcLsnActClashSourceItem ClashItem { get; private set; }
		#region 属性

		[GridBindColumn(Title = "来源", Sequence = 10)]
		public string Source { get; set; }

		[GridBindColumn(Title = "值", Sequence = 20)]
		public string Value { get; set; }

		[GridBindColumn(Title = "名称", Sequence = 30)]
		public string Name { get; set; }
	
		[GridBindColumn(Title = "排序号", Sequence = 50)]
		public string Sequence { get; set; }

		/// <summary>
		/// Not assigned in this class.
		/// </summary>
		public int ReSequence { get; set; }

		#endregion

		/// <summary>
		/// Name comes from the first matching type test: IViewEntity uses its own Name, lessons and
		/// grade lessons go through ViewBuilder, and a double-period start error gets a fixed text.
		/// Any other entity type leaves Name null.
		/// </summary>
		public ViewLessonActRuleSource(VcLsnActRuleSourceItem ruleItem)
		{
			RuleItem = ruleItem;
			Source = AbsRuleCommon.GetAbsRuleEntityTypeName(RuleItem.RuleEntity) + "规则";
			Value = RuleItem.Rule.GetDescription();
			Sequence = ruleItem.Sequence;
			if (ruleItem.RuleEntity is IViewEntity)
			{
				var tmpvalue = ruleItem.RuleEntity as IViewEntity;
				Name = tmpvalue.Name;
			}
			else if (ruleItem.RuleEntity is EnVCLesson || ruleItem.RuleEntity is EnVCGradeLesson)
			{
				ViewEntity tmpvalue = ViewBuilder.GetViewEntity(ruleItem.RuleEntity);
				Name = tmpvalue.Name;
			}
			else if (ruleItem.RuleEntity is DblLsnStartTimeError)
			{
				Name = "连堂课起始节次不正确";
			}
		}

		/// <summary>
		/// Source is the fixed text "冲突"; Name stays null when the clash has no entity.
		/// </summary>
		public ViewLessonActRuleSource(VcLsnActClashSourceItem clashItem)
		{
			ClashItem = clashItem;
			Source = "冲突";
			Value = ClashItem.ClashKind.GetDescription();
			if (ClashItem.ClashEntity != null)
			{
				ViewEntity tmpvalue = ViewBuilder.GetViewEntity(ClashItem.ClashEntity);
				Name = tmpvalue.Name;
			}
		}
	}
}
