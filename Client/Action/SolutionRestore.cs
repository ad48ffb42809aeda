/*
 * Copies a saved scheduling solution snapshot (RestoreObject) into a brand-new solution through
 * the ORM helper, inserting its rows again under new keys. CloneSolution inserts the solution row
 * first. It then calls the base-data, teaching-activity, rule and exam copiers in that order,
 * because each later group looks up keys that an earlier group recorded. The shared Maps
 * dictionary links each snapshot entity (type plus old id) to the id the database gave its copy.
 * GetTeacherId reads it to rewrite foreign keys and gives 0 for anything unmapped. Temporary
 * schedule data, when given, overrides lesson-act times and decides which entity locks are carried
 * over.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;
using Data.Restore;
using Data.Exam;
using Data.Rule;
using Data;
using TorsaRen.Extend;

namespace Action
{
	/// <summary>
	/// 方案还原
	/// </summary>
    public class SolutionRestore
    {
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dbHelper">指定的ORM数据库助手</param>
        public SolutionRestore(ORMDbHelperImpl dbHelper)
        {
			//初始化字段
			this.fr = dbHelper;
        }

		//字段
		#region
		private readonly ORMDbHelperImpl fr;
		/// <summary>
		/// Backing field for Maps. It is replaced with a fresh dictionary at the start of every
		/// CloneSolution call, so mappings never carry over from one clone to the next.
		/// </summary>
		private IDictionary<EntityIdf, long> fs;
		#endregion

		//属性
		#region
		private ORMDbHelperImpl DbHelper
			{ [System.Runtime.CompilerServices.MethodImpl
			(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return fr; } }
		/// <summary>
		/// Old-to-new key table for the clone in progress, keyed by entity type name and snapshot
		/// id. Adding the same key twice makes the dictionary throw, so a snapshot that lists one
		/// entity twice stops the clone with an exception.
		/// </summary>
		private IDictionary<EntityIdf, long> Maps
		{
			[System.Runtime.CompilerServices.MethodImpl
			(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return fs; }
			[System.Runtime.CompilerServices.MethodImpl
			(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { fs = value; }
		}
		/// <summary>
		/// 还原对象
		/// </summary>
		public SolutionRestoreObject RestoreObject
		{
			// Snapshot to copy from. CloneSolution reads it without a null check, so it must be
			// set first. Most of its entities are reused as the inserted rows, so after a clone
			// they carry the new solution's AutoId and SolutionId.
			[System.Runtime.CompilerServices.MethodImpl
			(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return ft; }
			[System.Runtime.CompilerServices.MethodImpl
			(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { ft = value; }
		}
		/// <summary>
		/// Backing field for RestoreObject.
		/// </summary>
		private SolutionRestoreObject ft;
		#endregion

        //方法
        #region
		/// <summary>
		/// 克隆方案
		/// </summary>
		/// <param name="newName">新方案名</param>
		/// <param name="transient">临时信息</param>
		/// <returns></returns>
        public KeyText<EnVCSolution> CloneSolution(string newName,DtScheduleTransient transient)
        {
			// Starts each clone with an empty map, so ids recorded by an earlier clone cannot be
			// picked up by this one.
			Maps = new SortedDictionary<EntityIdf, long>();
			EnVCSolution oldSolution = RestoreObject.Solution;
			EnVCSolution newSolution = oldSolution.Clone();
			newSolution.Name = newName;
			newSolution.TimeOfCreate = DateTime.Now;
			// Open and save times are cleared so the copy looks as if it was never opened or
			// saved; its creation time is now.
			newSolution.TimeOfLastOpen = default(DateTime);
			newSolution.TimeOfLastSave = default(DateTime);
			// Sequence gets the current wall-clock time as text, for example "14:05:09" at 2:05:09
			// PM.
			newSolution.Sequence = DateTime.Now.ToString("HH:mm:ss");
			newSolution.cTime = TimeHelper.GetTime();
			// Add returns a success flag (Key) and a message (Value). After it succeeds,
			// newSolution.AutoId is read as the new row's id, and every child row below takes it
			// as its SolutionId.
			var r = DbHelper.Add(newSolution);
			// On failure nothing else is inserted, and the caller gets a null solution together
			// with the helper's message.
			if (!r.Key)
				return new KeyText<EnVCSolution>(null,r.Value);

			//新增EnVCSolutionCfg
			foreach (var cfg in RestoreObject.SolutionCfgs)
			{
				// Zeroing AutoId lets the insert assign a fresh id instead of reusing the
				// snapshot's. Config rows are not added to the map, since nothing looks them up.
				cfg.AutoId = 0;
				cfg.SolutionId = newSolution.AutoId;
				cfg.cTime = TimeHelper.GetTime();
				DbHelper.Add(cfg);
			}

			// Registers the old solution too, so a generic reference of solution type can also be
			// remapped when it is named by type name and id.
			Maps.Add(new EntityIdf(oldSolution), newSolution.AutoId);

			// The order matters. Grades, squads, subjects, teachers, classrooms and resources must
			// be mapped before lessons and exams refer to them. Grade lessons must be mapped
			// before rules link lesson series. If the calls were swapped, those references would
			// become 0, and the rows using them would be dropped or left with empty slots.
			CloneBaseMsg(oldSolution, newSolution);
			CloneLesonActs(oldSolution, newSolution,transient);
			CloneRules(oldSolution, newSolution);
			CloneExams(oldSolution, newSolution);

			// The results of the child inserts are not checked, and rows with unresolved
			// references are skipped silently. Success here means only that the solution row
			// itself was added.
			return new KeyText<EnVCSolution>(newSolution);
        }
        #endregion

		//方法
		#region
		/// <summary>
		/// 克隆考试模型
		/// </summary>
		/// <param name="oldSolution">旧方案</param>
		/// <param name="newSolution">新方案</param>
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CloneExams(EnVCSolution oldSolution,EnVCSolution newSolution)
		{
			//EnVCExamination
			foreach (EnVCExamination item in RestoreObject.Examinations)
			{
				// The key is taken before AutoId is zeroed, so it holds the snapshot id that later
				// rows use to refer to this exam. Exams are always inserted; the child rows below
				// are dropped when their exam cannot be resolved.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCExamScreening
			foreach (EnVCExamScreening item in RestoreObject.ExamScreenings)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Remaps the snapshot exam id through the map. An id of 0, or an exam missing from
				// the map, yields 0; the screening is then neither inserted nor mapped.
				item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId=item.ExamId }));
				if (item.ExamId > 0)
				{
					DbHelper.Add(item);
					Maps.Add(key, item.AutoId);
				}
			}

			//EnVCExamRoom
			foreach (EnVCExamRoom item in RestoreObject.ExamRooms)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Rooms follow the same rule as screenings. They are mapped here because exam
				// subject acts further down look up RoomId.
				item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
				if (item.ExamId > 0)
				{
					DbHelper.Add(item);
					Maps.Add(key, item.AutoId);
				}
			}

			//EnVCExamSubject
			foreach (EnVCExamSubject item in RestoreObject.ExamSubjects)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
				// ScreeningId resolves only because screenings were inserted and mapped earlier in
				// this method.
				item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
				item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
				item.SquadId = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.SquadId }));
				// All four references must resolve. For example, a subject row whose squad is not
				// in the map gets SquadId 0 and is neither inserted nor mapped.
				if (item.ExamId > 0&&item.ScreeningId>0&&item.SubjectId>0&&item.SquadId>0)
				{
					DbHelper.Add(item);
					Maps.Add(key, item.AutoId);
				}
			}

			//EnVCScreeningBanTeacher
			foreach (EnVCScreeningBanTeacher item in RestoreObject.ScreeningBanTeachers)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
				item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
				// A ban row needs both its exam and its screening, or it is dropped.
				if (item.ExamId > 0 && item.ScreeningId > 0)
				{
					DbHelper.Add(item);
					Maps.Add(key, item.AutoId);
				}
			}

			//EnVCExamSubjectAct
			foreach (EnVCExamSubjectAct item in RestoreObject.ExamSubjectActs)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
				item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
				item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
				item.SquadId = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.SquadId }));
				// RoomId resolves against the rooms mapped earlier in this method. A room that was
				// skipped there leaves 0 here.
				item.RoomId = GetTeacherId(new EntityIdf(new EnVCExamRoom() { AutoId = item.RoomId }));
				item.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
				item.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
				item.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
				item.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
				item.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
				item.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
				item.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
				// Room and teacher slots may be 0 and the act is still inserted; only exam,
				// screening, subject and squad are required. For example, an act whose Teacher3Id
				// names a teacher absent from the map is kept with Teacher3Id 0.
				if (item.ExamId > 0 && item.ScreeningId > 0 && item.SubjectId > 0 && item.SquadId > 0)
				{
					DbHelper.Add(item);
					Maps.Add(key, item.AutoId);
				}
			}
		}

		/// <summary>
		/// 克隆约束
		/// </summary>
		/// <param name="oldSolution">旧方案</param>
		/// <param name="newSolution">新方案</param>
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CloneRules(EnVCSolution oldSolution, EnVCSolution newSolution)
		{
			foreach (EnVCGroupOfLsnSeries item in RestoreObject.GroupOfLsnSeriess)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Grade lessons were mapped by CloneLesonActs, which runs before this method.
				// Unlike exam rows, a series group is inserted even when either grade lesson id
				// comes back 0.
				item.GradeLesson1Id = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLesson1Id }));
				item.GradeLesson2Id = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLesson2Id }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCGroupOfRule
			foreach (EnVCGroupOfRule item in RestoreObject.GroupOfRules)
			{
				// This group table and the ones after it copy unchanged apart from key, solution
				// and time. They are mapped so that relations and rules naming them by type name
				// can be remapped.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCGroupOfTchActSumSmooth
			foreach (EnVCGroupOfTchActSumSmooth item in RestoreObject.GroupOfTchActSumSmooths)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCGroupOfTchMutex
			foreach (EnVCGroupOfTchMutex item in RestoreObject.GroupOfTchMutexs)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCGroupOfTchStyle
			foreach (EnVCGroupOfTchStyle item in RestoreObject.GroupOfTchStyles)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCGroupOfView
			foreach (EnVCGroupOfView item in RestoreObject.GroupOfViews)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCEntityRelation
			foreach (EnVCEntityRelation item in RestoreObject.EntityRelations)
			{
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// A relation names each endpoint by type name and id, so one map serves any entity
				// type. Only entities already in the map at this point resolve; any other endpoint
				// becomes 0, and the relation is skipped and not mapped.
				item.FromEntityId = GetTeacherId(new EntityIdf() { EntityTypeName=item.FromEntityTypeName,EntityId=item.FromEntityId});
				item.ToEntityId = GetTeacherId(new EntityIdf() { EntityTypeName = item.ToEntityTypeName, EntityId = item.ToEntityId });
				if(item.FromEntityId > 0&&item.ToEntityId > 0)
				{
					item.cTime = TimeHelper.GetTime();
					DbHelper.Add(item);
				}
			}

			//EnVCEntityTimeAbsRule复制
			foreach (var item in RestoreObject.EntityTimeAbsRules)
			{
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Time rules resolve their entity the same way, by the row's own type name, and
				// are skipped when it comes back 0.
				item.EntityId = GetTeacherId(new EntityIdf() { EntityTypeName = item.EntityTypeName, EntityId = item.EntityId });
				if(item.EntityId > 0)
				{
					item.cTime = TimeHelper.GetTime();
					DbHelper.Add(item);
				}
			}

			//EnVCTeacherSpecialRule复制
			foreach (EnVCTeacherSpecialRule item in RestoreObject.TeacherSpecialRules)
			{
				// Special rules are mapped before their details are processed, so each detail's
				// RuleId can resolve.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			foreach (EnVCTeacherSpecialRuleDetails item in RestoreObject.TeacherSpecialRuleDetailss)
			{
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.RuleId = GetTeacherId(new EntityIdf(new EnVCTeacherSpecialRule() { AutoId = item.RuleId }));
				item.TeacherId = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.TeacherId }));
				// A detail needs both its rule and its teacher to resolve; otherwise it is
				// dropped.
				if (item.RuleId > 0 && item.TeacherId > 0) DbHelper.Add(item);
			}

		}

		/// <summary>
		/// 克隆教学活动
		/// </summary>
		/// <param name="oldSolution">旧方案</param>
		/// <param name="newSolution">新方案</param>
		/// <param name="dtScheduleTransient">临时信息</param>
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CloneLesonActs(EnVCSolution oldSolution, EnVCSolution newSolution,DtScheduleTransient dtScheduleTransient)
		{
			//先添加教学活动分类
			foreach(EnVCLessonCategory item in RestoreObject.LessonCategorys)
			{
				// Categories come first because grade lessons and lessons look up
				// LessonCategoryId.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//然后添加班级教学活动表
			foreach(EnVCGradeLesson item in RestoreObject.GradeLessons)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Category, grade and subject ids that do not resolve become 0, but the grade
				// lesson is still inserted and mapped.
				item.LessonCategoryId = GetTeacherId(new EntityIdf(new EnVCLessonCategory() { AutoId = item.LessonCategoryId }));
				item.GradeId = GetTeacherId(new EntityIdf(new EnVCGrade() { AutoId = item.GradeId }));
				item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}

			//EnVCLesson
			foreach (EnVCLesson item in RestoreObject.Lessons)
			{
				EntityIdf key = new EntityIdf(item);
				// Lessons are built as new objects rather than reused. Only the fields named here
				// carry over, together with the remapped ids below. The key was taken from the
				// snapshot lesson, so it maps the old id to the new row.
				EnVCLesson lesson = new EnVCLesson() 
				{ 
					SolutionId=newSolution.AutoId,ActTimeList=item.ActTimeList,
					DblLessonActCount=item.DblLessonActCount,CombinedKind=item.CombinedKind,
					GroupForBalance=item.GroupForBalance,LessonActCount=item.LessonActCount,
					LessonAlias=item.LessonAlias,Remark=item.Remark,Sequence=item.Sequence
				};
				lesson.LessonCategoryId = GetTeacherId(new EntityIdf(new EnVCLessonCategory() { AutoId = item.LessonCategoryId }));
				lesson.GradeLessonId = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLessonId }));
				// Each combined kind remaps only the slots it uses. For example, Standard fills slot 1
				// only, and OddEvenWeek fills two squads and two subject slots. A kind not listed
				// here leaves all squad, subject, teacher, classroom and resource slots empty.
				switch(item.CombinedKind)
				{
					case LessonCombinedKind.Standard:
						lesson.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
						lesson.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
						lesson.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
						lesson.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
						lesson.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
						break;
					// MultiResource keeps one squad and one subject but remaps up to twelve
					// teachers and six classrooms and resources.
					case LessonCombinedKind.MultiResource:
						lesson.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
						lesson.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
						lesson.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
						lesson.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
						lesson.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
						lesson.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
						lesson.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
						lesson.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
						lesson.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
						lesson.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
						lesson.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
						lesson.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
						lesson.Teacher11Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher11Id }));
						lesson.Teacher12Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher12Id }));
						lesson.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
						lesson.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
						lesson.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
						lesson.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
						lesson.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
						lesson.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
						lesson.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
						lesson.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
						lesson.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
						lesson.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
						lesson.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
						lesson.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
						break;
					// Assemblage joins up to twelve squads under one subject, with the same
					// teacher, classroom and resource slots as MultiResource.
					case LessonCombinedKind.Assemblage:
						lesson.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
						lesson.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
						lesson.Squad3Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad3Id }));
						lesson.Squad4Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad4Id }));
						lesson.Squad5Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad5Id }));
						lesson.Squad6Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad6Id }));
						lesson.Squad7Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad7Id }));
						lesson.Squad8Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad8Id }));
						lesson.Squad9Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad9Id }));
						lesson.Squad10Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad10Id }));
						lesson.Squad11Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad11Id }));
						lesson.Squad12Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad12Id }));
						lesson.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
						lesson.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
						lesson.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
						lesson.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
						lesson.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
						lesson.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
						lesson.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
						lesson.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
						lesson.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
						lesson.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
						lesson.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
						lesson.Teacher11Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher11Id }));
						lesson.Teacher12Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher12Id }));
						lesson.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
						lesson.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
						lesson.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
						lesson.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
						lesson.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
						lesson.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
						lesson.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
						lesson.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
						lesson.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
						lesson.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
						lesson.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
						lesson.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
						break;
					case LessonCombinedKind.Selective:
					case LessonCombinedKind.Delamination:
						lesson.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
						lesson.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
						lesson.Squad3Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad3Id }));
						lesson.Squad4Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad4Id }));
						lesson.Squad5Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad5Id }));
						lesson.Squad6Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad6Id }));
						lesson.Squad7Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad7Id }));
						lesson.Squad8Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad8Id }));
						lesson.Squad9Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad9Id }));
						lesson.Squad10Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad10Id }));
						lesson.Squad11Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad11Id }));
						lesson.Squad12Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad12Id }));
						// For Selective and Delamination, a subject slot that is 0 is treated as
						// unused. The teacher, classroom and resource of that slot are then left
						// empty as well, whatever the snapshot held.
						if (item.Subject1Id > 0)
						{
							lesson.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
							lesson.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
							lesson.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
							lesson.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
						}
						if (item.Subject2Id > 0)
						{
							lesson.Subject2Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject2Id }));
							lesson.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
							lesson.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
							lesson.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
						}
						if (item.Subject3Id > 0)
						{
							lesson.Subject3Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject3Id }));
							lesson.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
							lesson.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
							lesson.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
						}
						if (item.Subject4Id > 0)
						{
							lesson.Subject4Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject4Id }));
							lesson.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
							lesson.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
							lesson.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
						}
						if (item.Subject5Id > 0)
						{
							lesson.Subject5Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject5Id }));
							lesson.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
							lesson.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
							lesson.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
						}
						if (item.Subject6Id > 0)
						{
							lesson.Subject6Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject6Id }));
							lesson.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
							lesson.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
							lesson.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
						}
						break;
					case LessonCombinedKind.OddEvenWeek:
						lesson.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
						lesson.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
						if (item.Subject1Id > 0)
						{
							lesson.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
							lesson.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
							lesson.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
							lesson.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
						}
						if (item.Subject2Id > 0)
						{
							lesson.Subject2Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject2Id }));
							lesson.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
							lesson.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
							lesson.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
						}
						break;
				}
				lesson.cTime = TimeHelper.GetTime();
				DbHelper.Add(lesson);
				// Mapped by the old lesson key, so pre-schedules and lesson acts below can resolve
				// LessonId.
				Maps.Add(key, lesson.AutoId);
			}

			foreach (EnVCPreSchedule pre in RestoreObject.PreSchedules)
			{
				pre.AutoId = 0;
				pre.SolutionId = newSolution.AutoId;
				// A reference of 0 stays 0 without a lookup. A nonzero one missing from the map
				// also becomes 0, yet the pre-schedule is inserted either way.
				pre.GradeLessonId = pre.GradeLessonId == 0 ? 0 : GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = pre.GradeLessonId }));
				pre.LessonId = pre.LessonId == 0 ? 0 : GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = pre.LessonId }));
				pre.cTime = TimeHelper.GetTime();
				DbHelper.Add(pre);
			}

			// Temporary locks keyed by entity. This stays null when there is no temporary data or
			// no lock list; every snapshot lock that resolves is then copied as it is.
			SortedDictionary<EntityIdf, EntityLock> entityLocks = null;
			if (dtScheduleTransient?.EntityLockList != null)
				entityLocks = dtScheduleTransient.EntityLockList.ToSortedDictionary(item => item.Entity);

			//限制框
			foreach (EnVCEntityLock item in RestoreObject.EntityLocks)
			{
				// The key must be built from the snapshot id before EntityId is overwritten. It
				// serves both the map lookup and the match against the temporary locks.
				EntityIdf key = new EntityIdf() { EntityTypeName=item.EntityTypeName,EntityId=item.EntityId };
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.EntityId = GetTeacherId(key);
				// Locks on entities that did not resolve are dropped.
				if (item.EntityId == 0) continue;
				if (entityLocks == null)
				{
					item.cTime = TimeHelper.GetTime();
					DbHelper.Add(item);
				}
				else
				{
					//临时信息中没有的限制直接复制
					if (!entityLocks.ContainsKey(key))
                    {
						// The temporary data knows nothing of this lock, so the snapshot's lock is
						// kept.
						item.cTime = TimeHelper.GetTime();
						DbHelper.Add(item);
					}
                    else
                    {
						//仍被限制的，要复制
						if (entityLocks[key].IsLocked)
                        {
							// Cleared here so the follow-up pass over the temporary locks does not
							// add this entity a second time. A lock that the temporary data holds
							// as unlocked is not copied at all.
							entityLocks[key].IsLocked = false;
							item.cTime = TimeHelper.GetTime();
							DbHelper.Add(item);
						}
                    }
				}
			}
			//临时信息中仍被限制、尚未复制的限制，补充复制
			if(entityLocks!=null)
            {
				// Adds locks found only in the temporary data. Example: the snapshot locks A, B
				// and C, and the temporary data has A locked, C unlocked and D locked. A and B are
				// copied above, C is dropped, and D is added here.
				foreach(EntityLock item in entityLocks.Values)
                {
					if(item.IsLocked)
                    {
						EnVCEntityLock copy = new EnVCEntityLock() { SolutionId = newSolution.AutoId, EntityTypeName = item.Entity.EntityTypeName };
						EntityIdf key = new EntityIdf() { EntityTypeName = item.Entity.EntityTypeName, EntityId = item.Entity.EntityId };
						// Temporary locks still have to resolve through the map, which holds only
						// snapshot entities. One whose entity is absent from the map gets 0 and is
						// skipped.
						copy.EntityId = GetTeacherId(key);
						if(copy.EntityId > 0)
                        {
							copy.cTime = TimeHelper.GetTime();
							DbHelper.Add(copy);
						}

					}
				}
            }

			//方案中所有活动
			SortedDictionary<long, EnVCLessonAct> dicActs = null;
			// Temporary acts keyed by their snapshot AutoId, to match the acts below before those
			// are given new ids.
			if (dtScheduleTransient?.ActList != null)
				dicActs = dtScheduleTransient.ActList.ToSortedDictionary(item => item.AutoId);

			//各个教学活动
			foreach (EnVCLessonAct item in RestoreObject.LessonActs)
			{
				// The old id is kept before zeroing so the act can be matched with its temporary
				// counterpart, whose TimeValue then replaces the snapshot's. Acts are inserted
				// even when LessonId does not resolve, and they are not mapped.
				long oid = item.AutoId;
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.LessonId = GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = item.LessonId }));
				if (dicActs != null && dicActs.ContainsKey(oid)) item.TimeValue = dicActs[oid].TimeValue;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
			}

			//会议
			foreach (EnVCMeeting item in RestoreObject.Meetings)
			{
				// Meetings are mapped so that their acts and teachers below can resolve MeetingId.
				var key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.ClassroomId = GetTeacherId(new EntityIdf(new EnVCClassroom { AutoId = item.ClassroomId }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//会议活动
			foreach (EnVCMeetingAct item in RestoreObject.MeetingActs)
			{
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				// Meeting acts and meeting teachers are inserted even when their ids resolve to 0.
				item.MeetingId = GetTeacherId(new EntityIdf(new EnVCMeeting { AutoId = item.MeetingId }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
			}
			//会议老师
			foreach (EnVCMeetingTeacher item in RestoreObject.MeetingTeachers)
			{
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.MeetingId = GetTeacherId(new EntityIdf(new EnVCMeeting { AutoId = item.MeetingId }));
				item.TeacherId = GetTeacherId(new EntityIdf(new EnVCTeacher { AutoId = item.TeacherId }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
			}
		}

		/// <summary>
		/// 克隆基础信息
		/// </summary>
		/// <param name="oldSolution">旧方案</param>
		/// <param name="newSolution">新方案</param>
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CloneBaseMsg(EnVCSolution oldSolution, EnVCSolution newSolution)
		{
			//EnVCGrade
			foreach(EnVCGrade item in RestoreObject.Grades)
			{
				// Base tables depend on nothing outside this method, which is why they are copied
				// first. Grades come before squads, and areas before classrooms, because of
				// GradeId and AreaId.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCSquad
			foreach (EnVCSquad item in RestoreObject.Squads)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.GradeId = GetTeacherId(new EntityIdf(new EnVCGrade { AutoId = item.GradeId}));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCSubject
			foreach (EnVCSubject item in RestoreObject.Subjects)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCTeacher
			foreach (EnVCTeacher item in RestoreObject.Teachers)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCArea
			foreach (EnVCArea item in RestoreObject.Areas)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCClassroom
			foreach (EnVCClassroom item in RestoreObject.Classrooms)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.AreaId = GetTeacherId(new EntityIdf( new EnVCArea { AutoId = item.AreaId }));
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCResource
			foreach (EnVCResource item in RestoreObject.Resources)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				item.cTime = TimeHelper.GetTime();
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCClassTime
			foreach (var item in RestoreObject.ClassTimes)
			{
				// Class times and public times are mapped as well, so relations, time rules and
				// locks that name these types can resolve.
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
			//EnVCPublicTime
			foreach (var item in RestoreObject.PublicTimes)
			{
				EntityIdf key = new EntityIdf(item);
				item.AutoId = 0;
				item.SolutionId = newSolution.AutoId;
				DbHelper.Add(item);
				Maps.Add(key, item.AutoId);
			}
		}

		/// <summary>
		/// 获取新方案的主键
		/// </summary>
		/// <param name="entityIdf"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private long GetTeacherId(EntityIdf entityIdf)
		{
			// Resolves a snapshot reference of any entity type, not only teachers, to its new id.
			// A null key or an id of 0 means no reference and returns 0 without a lookup.
			if (entityIdf == null || entityIdf.EntityId == 0) return 0;
			long result = 0;
			// TryGetValue leaves result at 0 when the key is missing, so 0 is the single answer
			// for both "no reference" and "not copied". Example: a squad with snapshot id 12
			// copied as id 57 gives 57, while an id 13 that was never copied gives 0.
			Maps.TryGetValue(entityIdf, out result);
			return result;
		}
		#endregion
	}
}
