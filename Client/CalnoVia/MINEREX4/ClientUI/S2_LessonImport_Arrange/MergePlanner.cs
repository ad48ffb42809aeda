/*
 * Compares imported squads, grade lessons, unitary lessons and per-squad special lessons with
 * existing data and turns the result into create, update and delete lists for the database. The
 * constructor wraps every imported row in a merge object and flags rows with missing names or bad
 * counts. It then reconciles each list so that each row gets a DataMergeResult and, when matched,
 * an OldValue. The four merge lists are the shared state: the reconcile methods write them, while
 * CountPendingMerges, the two Build methods and GetSquadTeacherPairs only read them and resolve
 * records by name through the application's data provider.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.DB;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
	/// <summary>
	/// Each instance holds the analysis for one import. The constructor runs the whole analysis, so
	/// the merge lists are complete as soon as it returns.
	/// </summary>
	internal class MergePlanner
	{
		/// <summary>
		/// The merges' NewValue entries are the very row objects held in these lists. The in-place
		/// edits made during reconciliation (a grade name filled in, counts and balance group
		/// copied from a grade lesson, a group preserved from the existing record) are therefore
		/// also seen by anyone who reads SourceData afterwards. ReconcileUnitaryLessons also
		/// searches these lists directly, including rows that failed validation or were duplicates.
		/// </summary>
		public LessonImportData SourceData;

		/// <summary>
		/// The records that imported rows are compared with. Each lookup takes the first record
		/// that matches by name, so if two records share a key, only the first can ever become an
		/// OldValue. Rebind swaps this reference without touching SourceData or the merge lists.
		/// </summary>
		private LessonImportData existingData;

		/// <summary>
		/// Set once by the constructor. When true, existing grade lessons and special lessons that
		/// no imported row matched get their own ToDelete merge rows. Existing squads and unitary
		/// lessons are never queued for deletion, whatever this flag says.
		/// </summary>
		private bool removeMissing;

		/// <summary>
		/// Holds one merge per imported row, in source order, created by InitializeMerges. Only the
		/// grade lesson and special lesson lists can grow later, through deletion rows inserted at
		/// the front that carry an OldValue but no NewValue.
		/// </summary>
		private IList<EtpGradeSquadMerge> squadMerges;

		private IList<EtpGradeLessonMerge> gradeLessonMerges;

		private IList<EtpUnitaryLessonMerge> unitaryLessonMerges;

		private IList<EtpSpecialLesson_SquadMerge> specialLessonMerges;

		public IList<EtpGradeSquadMerge> GetSquadMerges()
		{
			return this.squadMerges;
		}

		/// <summary>
		/// The setters replace a list wholesale. The reconcile methods and BuildBaseDataContainer
		/// read Count or enumerate without a null check, whereas CountPendingMerges, the three Add
		/// methods and GetSquadTeacherPairs skip a null list.
		/// </summary>
		public void SetSquadMerges(IList<EtpGradeSquadMerge> merges)
		{
			this.squadMerges = merges;
		}

		public IList<EtpGradeLessonMerge> GetGradeLessonMerges()
		{
			return this.gradeLessonMerges;
		}

		public void SetGradeLessonMerges(IList<EtpGradeLessonMerge> merges)
		{
			this.gradeLessonMerges = merges;
		}

		public IList<EtpUnitaryLessonMerge> GetUnitaryLessonMerges()
		{
			return this.unitaryLessonMerges;
		}

		public void SetUnitaryLessonMerges(IList<EtpUnitaryLessonMerge> merges)
		{
			this.unitaryLessonMerges = merges;
		}

		public IList<EtpSpecialLesson_SquadMerge> GetSpecialLessonMerges()
		{
			return this.specialLessonMerges;
		}

		public void SetSpecialLessonMerges(IList<EtpSpecialLesson_SquadMerge> merges)
		{
			this.specialLessonMerges = merges;
		}

		/// <summary>
		/// The count covers rows the user must look at: duplicates and property or relation errors.
		/// </summary>
		internal int CountPendingMerges()
		{
			// Sums the same three results over the four lists, and a null list adds nothing. For
			// example, two squads with the same name (the second IsDuplicate), one grade lesson
			// without a subject and one unitary lesson whose squad is unknown give 3. Rows marked
			// IsEmpty, IsSame or any To result are not counted.
			int num = 0;
			bool flag = this.GetSquadMerges() != null;
			if (flag)
			{
				num += TelriRio2.Count(this.GetSquadMerges(), delegate(EtpGradeSquadMerge merge)
				{
					return merge.MergeResult == DataMergeResult.IsDuplicate || merge.MergeResult == DataMergeResult.NewValueIsFail || merge.MergeResult == DataMergeResult.RelationIsFail;
				});
			}
			bool flag2 = this.GetGradeLessonMerges() != null;
			if (flag2)
			{
				num += TelriRio2.Count(this.GetGradeLessonMerges(), delegate(EtpGradeLessonMerge merge)
				{
					return merge.MergeResult == DataMergeResult.IsDuplicate || merge.MergeResult == DataMergeResult.NewValueIsFail || merge.MergeResult == DataMergeResult.RelationIsFail;
				});
			}
			bool flag3 = this.GetUnitaryLessonMerges() != null;
			if (flag3)
			{
				num += TelriRio2.Count(this.GetUnitaryLessonMerges(), delegate(EtpUnitaryLessonMerge merge)
				{
					return merge.MergeResult == DataMergeResult.IsDuplicate || merge.MergeResult == DataMergeResult.NewValueIsFail || merge.MergeResult == DataMergeResult.RelationIsFail;
				});
			}
			bool flag4 = this.GetSpecialLessonMerges() != null;
			if (flag4)
			{
				num += TelriRio2.Count(this.GetSpecialLessonMerges(), delegate(EtpSpecialLesson_SquadMerge merge)
				{
					return merge.MergeResult == DataMergeResult.IsDuplicate || merge.MergeResult == DataMergeResult.NewValueIsFail || merge.MergeResult == DataMergeResult.RelationIsFail;
				});
			}
			return num;
		}

		/// <summary>
		/// removeMissing is kept in a field for every later reconcile. preserveGroups is used only
		/// for this first reconcile and has to be passed again to Rebind or Reconcile. The null
		/// check throws before any field is assigned.
		/// </summary>
		public MergePlanner(LessonImportData sourceData, LessonImportData existing, bool removeMissing, bool preserveGroups)
		{
			// Every source and existing list must be non-null. Later steps read Count and
			// enumerate them without checking.
			bool flag = existing == null || existing.GetGradeSquads() == null || existing.GetGradeLessons() == null || existing.GetUnitaryLessons() == null || existing.GetSquadSpecialLessons() == null || sourceData == null || sourceData.GetGradeSquads() == null || sourceData.GetGradeLessons() == null || sourceData.GetUnitaryLessons() == null || sourceData.GetSquadSpecialLessons() == null;
			if (flag)
			{
				throw new Exception("云端数据为空！");
			}
			this.existingData = existing;
			this.SourceData = sourceData;
			this.removeMissing = removeMissing;
			// The order matters. Rows are wrapped first, validated so that bad rows are no longer
			// None, and only then reconciled, since reconciliation touches only None rows.
			this.InitializeMerges();
			this.ValidateMerges();
			this.Reconcile(preserveGroups);
		}

		/// <summary>
		/// Creates four fresh lists, replacing any earlier ones, and gives each merge only a
		/// NewValue. OldValue stays unset until a reconcile step finds an existing match, and the
		/// later steps act only on rows whose result is still Unknown.
		/// </summary>
		private void InitializeMerges()
		{
			this.SetSquadMerges(new List<EtpGradeSquadMerge>());
			this.SetGradeLessonMerges(new List<EtpGradeLessonMerge>());
			this.SetUnitaryLessonMerges(new List<EtpUnitaryLessonMerge>());
			this.SetSpecialLessonMerges(new List<EtpSpecialLesson_SquadMerge>());
			// The constructor has already ruled out null source lists, so this check only skips
			// empty input. An empty source list leaves its merge list empty, not null.
			bool flag = this.SourceData.GetGradeSquads() != null && this.SourceData.GetGradeSquads().Count > 0;
			if (flag)
			{
				foreach (EtpGradeSquad etpGradeSquad in this.SourceData.GetGradeSquads())
				{
					this.GetSquadMerges().Add(new EtpGradeSquadMerge
					{
						NewValue = etpGradeSquad
					});
				}
			}
			bool flag2 = this.SourceData.GetGradeLessons() != null && this.SourceData.GetGradeLessons().Count > 0;
			if (flag2)
			{
				foreach (EtpGradeLesson etpGradeLesson in this.SourceData.GetGradeLessons())
				{
					this.GetGradeLessonMerges().Add(new EtpGradeLessonMerge
					{
						NewValue = etpGradeLesson
					});
				}
			}
			bool flag3 = this.SourceData.GetUnitaryLessons() != null && this.SourceData.GetUnitaryLessons().Count > 0;
			if (flag3)
			{
				foreach (EtpUnitaryLesson etpUnitaryLesson in this.SourceData.GetUnitaryLessons())
				{
					this.GetUnitaryLessonMerges().Add(new EtpUnitaryLessonMerge
					{
						NewValue = etpUnitaryLesson
					});
				}
			}
			bool flag4 = this.SourceData.GetSquadSpecialLessons() != null && this.SourceData.GetSquadSpecialLessons().Count > 0;
			if (flag4)
			{
				foreach (EtpSpecialLesson_Squad etpSpecialLesson_Squad in this.SourceData.GetSquadSpecialLessons())
				{
					this.GetSpecialLessonMerges().Add(new EtpSpecialLesson_SquadMerge
					{
						NewValue = etpSpecialLesson_Squad
					});
				}
			}
		}

		/// <summary>
		/// Checks each row in turn and stops at its first failure, so a row carries at most one
		/// message together with NewValueIsFail. Squad rows need only a squad name. Unitary rows
		/// need squad and subject names but get no count check, because their counts are later
		/// replaced by the grade lesson's counts. Grade and special lessons also have their counts
		/// checked.
		/// </summary>
		private void ValidateMerges()
		{
			bool flag = this.GetSquadMerges() != null && this.GetSquadMerges().Count > 0;
			if (flag)
			{
				foreach (EtpGradeSquadMerge etpGradeSquadMerge in this.GetSquadMerges())
				{
					// string.IsNullOrEmpty treats null and empty text alike, but a name made only
					// of spaces passes and is later matched exactly as it stands.
					bool flag2 = string.IsNullOrEmpty(etpGradeSquadMerge.NewValue.SquadName);
					if (flag2)
					{
						etpGradeSquadMerge.Infomation = "班级名称不能为空";
						etpGradeSquadMerge.MergeResult = DataMergeResult.NewValueIsFail;
					}
				}
			}
			bool flag3 = this.GetGradeLessonMerges() != null && this.GetGradeLessonMerges().Count > 0;
			if (flag3)
			{
				foreach (EtpGradeLessonMerge etpGradeLessonMerge in this.GetGradeLessonMerges())
				{
					bool flag4 = string.IsNullOrEmpty(etpGradeLessonMerge.NewValue.GradeName);
					if (flag4)
					{
						etpGradeLessonMerge.Infomation = "年级名称不能为空";
						etpGradeLessonMerge.MergeResult = DataMergeResult.NewValueIsFail;
					}
					else
					{
						bool flag5 = string.IsNullOrEmpty(etpGradeLessonMerge.NewValue.SubjectName);
						if (flag5)
						{
							etpGradeLessonMerge.Infomation = "科目名称不能为空";
							etpGradeLessonMerge.MergeResult = DataMergeResult.NewValueIsFail;
						}
						else
						{
							// The double-lesson count must fit inside the lesson count: for
							// example, 6 lessons allow at most 3 doubles. Only the upper bound of
							// 60 is checked, not a negative value.
							bool flag6 = etpGradeLessonMerge.NewValue.DblLessonActCount * 2 > etpGradeLessonMerge.NewValue.LessonActCount || etpGradeLessonMerge.NewValue.LessonActCount > 60;
							// For example, 4 doubles with 7 lessons gives 8 > 7 and fails, 30
							// doubles with 60 lessons passes, and 61 lessons fails whatever the
							// doubles.
							if (flag6)
							{
								etpGradeLessonMerge.Infomation = "课时数、双排课次数应在0~60范围内";
								etpGradeLessonMerge.MergeResult = DataMergeResult.NewValueIsFail;
							}
						}
					}
				}
			}
			bool flag7 = this.GetUnitaryLessonMerges() != null && this.GetUnitaryLessonMerges().Count > 0;
			if (flag7)
			{
				foreach (EtpUnitaryLessonMerge etpUnitaryLessonMerge in this.GetUnitaryLessonMerges())
				{
					bool flag8 = string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.SquadName);
					if (flag8)
					{
						etpUnitaryLessonMerge.Infomation = "班级名称不能为空";
						etpUnitaryLessonMerge.MergeResult = DataMergeResult.NewValueIsFail;
					}
					else
					{
						bool flag9 = string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.SubjectName);
						if (flag9)
						{
							etpUnitaryLessonMerge.Infomation = "科目名称不能为空";
							etpUnitaryLessonMerge.MergeResult = DataMergeResult.NewValueIsFail;
						}
					}
				}
			}
			bool flag10 = this.GetSpecialLessonMerges() != null && this.GetSpecialLessonMerges().Count > 0;
			if (flag10)
			{
				foreach (EtpSpecialLesson_SquadMerge etpSpecialLesson_SquadMerge in this.GetSpecialLessonMerges())
				{
					bool flag11 = string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.SquadName);
					if (flag11)
					{
						etpSpecialLesson_SquadMerge.Infomation = "班级名称不能为空";
						etpSpecialLesson_SquadMerge.MergeResult = DataMergeResult.NewValueIsFail;
					}
					else
					{
						bool flag12 = string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.SubjectName);
						if (flag12)
						{
							etpSpecialLesson_SquadMerge.Infomation = "科目名称不能为空";
							etpSpecialLesson_SquadMerge.MergeResult = DataMergeResult.NewValueIsFail;
						}
						else
						{
							// This is the same count rule as for grade lessons. For example, 2
							// doubles with 3 lessons gives 4 > 3, so the row fails before any
							// existing special lesson is looked at.
							bool flag13 = etpSpecialLesson_SquadMerge.NewValue.DblLessonActCount * 2 > etpSpecialLesson_SquadMerge.NewValue.LessonActCount || etpSpecialLesson_SquadMerge.NewValue.LessonActCount > 60;
							if (flag13)
							{
								etpSpecialLesson_SquadMerge.Infomation = "课时数、双排课次数应在0~60范围内";
								etpSpecialLesson_SquadMerge.MergeResult = DataMergeResult.NewValueIsFail;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This swaps in fresh existing data and reconciles again without rebuilding the merges.
		/// Rows already given a result keep it, and only rows still None are re-evaluated.
		/// </summary>
		internal void Rebind(LessonImportData data, bool preserveGroups)
		{
			// The first reconcile gives every Unknown row a final result, so this call changes no
			// imported row, and preserveGroups, which is read only on Unknown paths, has no effect
			// here. Its visible effect is the removeMissing pass against the new data. Deletion
			// rows queued earlier keep their OldValue, whose AutoId then counts as matched, so the
			// same existing record is not queued twice.
			this.existingData = data;
			this.Reconcile(preserveGroups);
		}

		internal void Reconcile(bool preserveGroups)
		{
			// Each step fills only its own merge list, and ReconcileUnitaryLessons reads the raw
			// SourceData and existingData lists rather than the results written before it. The
			// order still matters: with preserveGroups set, ReconcileGradeLessons overwrites
			// GroupForBalance on imported grade lessons, and the unitary step then copies that
			// preserved group.
			this.ReconcileSquads();
			this.ReconcileGradeLessons(preserveGroups);
			this.ReconcileUnitaryLessons(preserveGroups);
			// Unitary lessons look up squads and grade lessons from both sources. This reads the
			// input lists themselves, not the merge results.
			this.ReconcileSpecialLessons();
		}

		/// <summary>
		/// Keys squads by SquadName alone. The first valid row with a given name is compared with
		/// the first existing squad of that name. Any later valid row with the same name becomes
		/// IsDuplicate and gets no OldValue. Empty names never reach this point, because
		/// ValidateMerges has already marked them NewValueIsFail.
		/// </summary>
		private void ReconcileSquads()
		{
			bool flag = this.GetSquadMerges().Count == 0;
			if (!flag)
			{
				// A fresh set is built on each call. Rows resolved in an earlier reconcile are
				// skipped, so they do not occupy their names here.
				RBTreeSet20<string> setMergeSquadName = new RBTreeSet20<string>();
				using (IEnumerator<EtpGradeSquadMerge> enumerator = this.GetSquadMerges().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						EtpGradeSquadMerge squadMerge = enumerator.Current;
						// Rows already flagged by ValidateMerges are skipped, so an invalid row
						// never takes a name slot and a later valid row with the same name is not
						// marked Duplicate.
						bool flag2 = squadMerge.MergeResult == DataMergeResult.Unknown;
						if (flag2)
						{
							bool flag3 = setMergeSquadName.Contains(squadMerge.NewValue.SquadName);
							if (flag3)
							{
								squadMerge.MergeResult = DataMergeResult.IsDuplicate;
							}
							else
							{
								setMergeSquadName.Add(squadMerge.NewValue.SquadName);
								EtpGradeSquad baseValue;
								if (this.existingData.GetGradeSquads().Count == 0)
								{
									baseValue = null;
								}
								else
								{
									baseValue = TelriRio2.FirstOrDefault(this.existingData.GetGradeSquads(), (EtpGradeSquad squad) => squad.SquadName == squadMerge.NewValue.SquadName);
								}
								squadMerge.OldValue = baseValue;
								bool flag4 = squadMerge.OldValue == null;
								if (flag4)
								{
									squadMerge.MergeResult = DataMergeResult.ToAdd;
								}
								else
								{
									// The four fields are compared with null taken as empty text,
									// so a null short name on one side and an empty one on the
									// other count as equal. GradeName is compared by name only;
									// whether that grade exists is settled later by
									// BuildBaseDataContainer. A head teacher change on its own
									// yields ToUpdate.
									bool flag5 = (squadMerge.NewValue.GradeName ?? "") == (squadMerge.OldValue.GradeName ?? "") && (squadMerge.NewValue.SquadShortName ?? "") == (squadMerge.OldValue.SquadShortName ?? "") && (squadMerge.NewValue.Sequence ?? "") == (squadMerge.OldValue.Sequence ?? "") && (squadMerge.NewValue.SquadHeadTeacher ?? "") == (squadMerge.OldValue.SquadHeadTeacher ?? "");
									if (flag5)
									{
										squadMerge.MergeResult = DataMergeResult.IsSame;
									}
									else
									{
										squadMerge.MergeResult = DataMergeResult.ToUpdate;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keys grade lessons by grade and subject name. The first valid row for a key is matched
		/// against existing grade lessons on both names and gets IsEmpty, ToAdd, IsSame, ToDelete
		/// or ToUpdate. Later rows with the same key become IsDuplicate. With removeMissing,
		/// existing grade lessons left unmatched are then queued as deletions.
		/// </summary>
		private void ReconcileGradeLessons(bool preserveGroups)
		{
			// Even with no imported grade lessons, the method carries on when removeMissing is
			// set, so that every existing grade lesson can be marked for deletion.
			bool flag = this.GetGradeLessonMerges().Count == 0 && !this.removeMissing;
			if (!flag)
			{
				bool flag2 = this.GetGradeLessonMerges().Count != 0;
				if (flag2)
				{
					RBTreeSet20<string> setMergeSquadName = new RBTreeSet20<string>();
					using (IEnumerator<EtpGradeLessonMerge> enumerator = this.GetGradeLessonMerges().GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							EtpGradeLessonMerge lessonMerge = enumerator.Current;
							bool flag3 = lessonMerge.MergeResult == DataMergeResult.Unknown;
							if (flag3)
							{
								// The key is the grade name and subject name joined with nothing
								// between them. For example, "G1"+"Math" and "G1M"+"ath" give the
								// same key and would count as duplicates.
								string key = lessonMerge.NewValue.GradeName + "" + lessonMerge.NewValue.SubjectName;
								bool flag4 = setMergeSquadName.Contains(key);
								if (flag4)
								{
									lessonMerge.MergeResult = DataMergeResult.IsDuplicate;
								}
								else
								{
									setMergeSquadName.Add(key);
									EtpGradeLesson baseValue;
									if (this.existingData.GetGradeLessons().Count == 0)
									{
										baseValue = null;
									}
									else
									{
										// String == is ordinal and case-sensitive, so an existing
										// "Math" does not match an imported "math", and the
										// imported row is treated as new.
										baseValue = TelriRio2.FirstOrDefault(this.existingData.GetGradeLessons(), (EtpGradeLesson lesson) => lesson.GradeName == lessonMerge.NewValue.GradeName && lesson.SubjectName == lessonMerge.NewValue.SubjectName);
									}
									lessonMerge.OldValue = baseValue;
									bool flag5 = lessonMerge.OldValue == null;
									if (flag5)
									{
										// An imported zero count with no existing record has
										// nothing to create, so it is ignored rather than created.
										bool flag6 = lessonMerge.NewValue.LessonActCount == 0;
										if (flag6)
										{
											lessonMerge.MergeResult = DataMergeResult.IsEmpty;
										}
										else
										{
											lessonMerge.MergeResult = DataMergeResult.ToAdd;
										}
									}
									else
									{
										// With preserveGroups set, the existing balance group is
										// copied over the imported one before the comparison. A
										// group difference alone then never marks the row as
										// changed.
										bool flag7 = preserveGroups;
										if (flag7)
										{
											// This writes into the imported row itself, the same
											// object held by SourceData. The preserved group
											// therefore also reaches the unitary lessons that copy
											// their group from this grade lesson.
											lessonMerge.NewValue.GroupForBalance = lessonMerge.OldValue.GroupForBalance;
										}
										// Worked case: the existing lesson has 4 lessons with 1
										// double, and the import has 4 with 2 doubles, with the
										// same names and group. The counts differ and the new
										// count is not zero, so the row becomes ToUpdate. With an
										// imported count of 0 instead, it becomes ToDelete.
										bool flag8 = (lessonMerge.NewValue.GradeName ?? "") == (lessonMerge.OldValue.GradeName ?? "") && (lessonMerge.NewValue.SubjectName ?? "") == (lessonMerge.OldValue.SubjectName ?? "") && (lessonMerge.NewValue.GroupForBalance ?? "") == (lessonMerge.OldValue.GroupForBalance ?? "") && lessonMerge.NewValue.LessonActCount == lessonMerge.OldValue.LessonActCount && lessonMerge.NewValue.DblLessonActCount == lessonMerge.OldValue.DblLessonActCount;
										if (flag8)
										{
											lessonMerge.MergeResult = DataMergeResult.IsSame;
										}
										else
										{
											// A changed row whose new count is zero becomes a
											// delete of the existing record.
											bool flag9 = lessonMerge.NewValue.LessonActCount == 0;
											if (flag9)
											{
												lessonMerge.MergeResult = DataMergeResult.ToDelete;
											}
											else
											{
												lessonMerge.MergeResult = DataMergeResult.ToUpdate;
											}
										}
									}
								}
							}
						}
					}
				}
				bool flag10 = this.removeMissing && this.existingData.GetGradeLessons().Count > 0;
				if (flag10)
				{
					// Collects the AutoId of every OldValue in the list, whatever its result, so
					// IsSame, ToUpdate and ToDelete rows and deletion rows from an earlier
					// reconcile all count as matched. Example: existing lessons have ids 5 and 7,
					// and the import matches only id 5, so one ToDelete row for id 7 is added.
					RBTreeSet20<long> setExistsKeys = new RBTreeSet20<long>();
					foreach (EtpGradeLessonMerge etpGradeLessonMerge in this.GetGradeLessonMerges())
					{
						bool flag11 = etpGradeLessonMerge.OldValue != null;
						if (flag11)
						{
							setExistsKeys.Add(etpGradeLessonMerge.OldValue.Value.AutoId);
						}
					}
					foreach (EtpGradeLesson etpGradeLesson in this.existingData.GetGradeLessons())
					{
						// Existing grade lessons that no import row matched are prepended as
						// deletions. Deletions added earlier here also sit at the front of the
						// list.
						bool flag13 = !setExistsKeys.Contains(etpGradeLesson.Value.AutoId);
						if (flag13)
						{
							EtpGradeLessonMerge item = new EtpGradeLessonMerge
							{
								OldValue = etpGradeLesson,
								MergeResult = DataMergeResult.ToDelete
							};
							// Inserting at index 0 is possible because the loop enumerates
							// existingData, not the merge list. Each insert pushes the previous
							// one back, so unmatched existing rows B then C end up at the front as
							// C, B, ahead of all imported rows.
							this.GetGradeLessonMerges().Insert(0, item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Keys unitary lessons by squad and subject name. For each first valid row it finds the
		/// squad, checks or fills in the grade name, and finds the grade lesson for that grade and
		/// subject. It then takes that lesson's counts and group and compares the row with the
		/// existing unitary lesson. No path gives ToAdd or ToDelete, and a row with no existing
		/// unitary lesson keeps a null OldValue.
		/// </summary>
		private void ReconcileUnitaryLessons(bool preserveGroups)
		{
			bool flag = this.GetUnitaryLessonMerges().Count == 0;
			if (!flag)
			{
				RBTreeSet20<string> setMergeSquadName = new RBTreeSet20<string>();
				using (IEnumerator<EtpUnitaryLessonMerge> enumerator = this.GetUnitaryLessonMerges().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						EtpUnitaryLessonMerge unitaryMerge = enumerator.Current;
						bool flag2 = unitaryMerge.MergeResult == DataMergeResult.Unknown;
						if (flag2)
						{
							// This uses the same separator-free join as for grade lessons, so
							// squad "A1" with subject "Bx" and squad "A1B" with subject "x" share
							// one key.
							string key = unitaryMerge.NewValue.SquadName + "" + unitaryMerge.NewValue.SubjectName;
							bool flag3 = setMergeSquadName.Contains(key);
							if (flag3)
							{
								unitaryMerge.MergeResult = DataMergeResult.IsDuplicate;
							}
							else
							{
								setMergeSquadName.Add(key);
								EtpGradeSquad etpGradeSquad;
								// Searches the raw imported squads, so a squad whose own merge
								// failed validation or was a duplicate is still found here.
								if (this.SourceData.GetGradeSquads().Count == 0)
								{
									etpGradeSquad = null;
								}
								else
								{
									// The squad is looked up in the imported squads first and then
									// in the existing ones. A squad introduced by this same import
									// therefore resolves its grade.
									etpGradeSquad = TelriRio2.FirstOrDefault(this.SourceData.GetGradeSquads(), (EtpGradeSquad squad) => squad.SquadName == unitaryMerge.SquadName);
								}
								EtpGradeSquad etpGradeSquad2 = etpGradeSquad;
								bool flag4 = etpGradeSquad2 == null && this.existingData.GetGradeSquads().Count > 0;
								if (flag4)
								{
									etpGradeSquad2 = TelriRio2.FirstOrDefault(this.existingData.GetGradeSquads(), (EtpGradeSquad squad) => squad.SquadName == unitaryMerge.SquadName);
								}
								// With no matching squad in either source, the row fails with a
								// relation message, and the grade, grade lesson and
								// existing-lesson steps below are all skipped.
								bool flag5 = etpGradeSquad2 == null;
								if (flag5)
								{
									unitaryMerge.MergeResult = DataMergeResult.RelationIsFail;
									unitaryMerge.Infomation = "班级对应的年级无法识别";
								}
								else
								{
									bool flag6 = string.IsNullOrEmpty(unitaryMerge.NewValue.GradeName);
									if (flag6)
									{
										// The filled-in grade name is written into the imported
										// row and is then used to find the grade lesson below.
										unitaryMerge.NewValue.GradeName = etpGradeSquad2.GradeName;
									}
									else
									{
										// A non-empty imported grade name must equal the squad's
										// grade; a blank one is filled in from the squad instead.
										bool flag7 = (unitaryMerge.NewValue.GradeName ?? "") != etpGradeSquad2.GradeName;
										// Example: the import says grade G2 while the squad
										// belongs to G3. The row becomes RelationIsFail, and
										// continue leaves its counts and group untouched.
										if (flag7)
										{
											unitaryMerge.MergeResult = DataMergeResult.RelationIsFail;
											unitaryMerge.Infomation = "导入年级与班级所属的年级不一致";
											continue;
										}
									}
									EtpGradeLesson etpGradeLesson;
									if (this.SourceData.GetGradeLessons().Count == 0)
									{
										etpGradeLesson = null;
									}
									else
									{
										// The grade lesson is resolved from the imported rows
										// before the existing ones, so its counts and group take
										// precedence.
										etpGradeLesson = TelriRio2.FirstOrDefault(this.SourceData.GetGradeLessons(), (EtpGradeLesson lesson) => lesson.GradeName == unitaryMerge.NewValue.GradeName && lesson.SubjectName == unitaryMerge.NewValue.SubjectName);
									}
									EtpGradeLesson etpGradeLesson2 = etpGradeLesson;
									bool flag8 = etpGradeLesson2 == null && this.existingData.GetGradeLessons().Count > 0;
									if (flag8)
									{
										// Because the raw imported grade lessons are searched
										// first, one whose merge was IsEmpty or failed can still
										// supply the counts. Example: the grade lesson is imported
										// with 0 lessons and the unitary lesson with 3. The
										// unitary counts become 0, and the row ends as IsEmpty.
										etpGradeLesson2 = TelriRio2.FirstOrDefault(this.existingData.GetGradeLessons(), (EtpGradeLesson lesson) => lesson.GradeName == unitaryMerge.NewValue.GradeName && lesson.SubjectName == unitaryMerge.NewValue.SubjectName);
									}
									bool flag9 = etpGradeLesson2 == null;
									if (flag9)
									{
										unitaryMerge.MergeResult = DataMergeResult.RelationIsFail;
										unitaryMerge.Infomation = "联合班班级对应的年级科目无法识别";
									}
									else
									{
										// The per-class counts are always forced to the grade
										// lesson's counts. The message is recorded only when
										// preserveGroups is off.
										bool flag10 = unitaryMerge.NewValue.LessonActCount != etpGradeLesson2.LessonActCount || unitaryMerge.NewValue.DblLessonActCount != etpGradeLesson2.DblLessonActCount;
										// Example: the import has 5 lessons and 1 double, against
										// a grade lesson of 4 and 2. The row now holds 4 and 2,
										// and with preserveGroups off it also carries the mismatch
										// message. Its result is still decided below, and the
										// message alone does not make CountPendingMerges count it.
										if (flag10)
										{
											unitaryMerge.NewValue.LessonActCount = etpGradeLesson2.LessonActCount;
											unitaryMerge.NewValue.DblLessonActCount = etpGradeLesson2.DblLessonActCount;
											bool flag11 = !preserveGroups;
											if (flag11)
											{
												unitaryMerge.Infomation = "导入联合班课时数与年级科目的课时数、双排课数不一致，忽略此值";
											}
										}
										// Copied unconditionally, so the written unitary lesson
										// always takes its balance group from the grade lesson
										// found above, whatever the import said.
										unitaryMerge.NewValue.GroupForBalance = etpGradeLesson2.GroupForBalance;
										EtpUnitaryLesson baseValue;
										if (this.existingData.GetUnitaryLessons().Count == 0)
										{
											baseValue = null;
										}
										else
										{
											baseValue = TelriRio2.FirstOrDefault(this.existingData.GetUnitaryLessons(), (EtpUnitaryLesson unitary) => unitary.SquadName == unitaryMerge.NewValue.SquadName && unitary.SubjectName == unitaryMerge.NewValue.SubjectName);
										}
										EtpUnitaryLesson etpUnitaryLesson = baseValue;
										// The zero check runs after the counts are overwritten, so
										// this tests the grade lesson's count, not the imported
										// one.
										bool flag12 = unitaryMerge.NewValue.LessonActCount == 0;
										// A zero count here leaves OldValue unset even when an
										// existing unitary lesson was found, because OldValue is
										// assigned only in the branch below.
										if (flag12)
										{
											unitaryMerge.MergeResult = DataMergeResult.IsEmpty;
										}
										else
										{
											// With no existing lesson the row is still marked
											// EqualButNeedImprot, not New. AddUnitaryLessons then
											// keys it by grade, squad and subject ids instead of
											// an existing lesson.
											bool flag13 = etpUnitaryLesson == null;
											if (flag13)
											{
												unitaryMerge.MergeResult = DataMergeResult.ToUpdate;
											}
											else
											{
												// OldValue is set only here. AddUnitaryLessons
												// chooses where the ids come from according to
												// whether it is null.
												unitaryMerge.OldValue = etpUnitaryLesson;
												// Only teacher and classroom are compared, because
												// the counts and group were already taken from the
												// grade lesson.
												bool flag14 = (unitaryMerge.NewValue.TeacherName ?? "") == (unitaryMerge.OldValue.TeacherName ?? "") && (unitaryMerge.NewValue.ClassroomName ?? "") == (unitaryMerge.OldValue.ClassroomName ?? "");
												if (flag14)
												{
													unitaryMerge.MergeResult = DataMergeResult.IsSame;
												}
												else
												{
													unitaryMerge.MergeResult = DataMergeResult.ToUpdate;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Special lessons have no duplicate check, and an existing record stays searchable after
		/// it has been matched. Two identical imported rows can therefore both take the same
		/// existing record as OldValue. Possible results are IsSame, ToUpdate, ToDelete, IsEmpty
		/// and ToAdd, plus deletion rows when removeMissing is set.
		/// </summary>
		private void ReconcileSpecialLessons()
		{
			// This set collects the AutoIds of existing special lessons that were matched. Because
			// it holds only matched or already queued lessons, an empty import with removeMissing
			// set deletes every existing special lesson.
			RBTreeSet20<long> setExistsKeys = new RBTreeSet20<long>();
			bool flag = this.GetSpecialLessonMerges().Count != 0;
			if (flag)
			{
				using (IEnumerator<EtpSpecialLesson_SquadMerge> enumerator = this.GetSpecialLessonMerges().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						EtpSpecialLesson_SquadMerge specialMerge = enumerator.Current;
						// Only Unknown rows are tried, so rows that failed validation never claim
						// an existing record.
						bool flag2 = specialMerge.MergeResult == DataMergeResult.Unknown;
						if (flag2)
						{
							EtpSpecialLesson_Squad etpSpecialLesson_Squad;
							if (this.existingData.GetSquadSpecialLessons().Count == 0)
							{
								etpSpecialLesson_Squad = null;
							}
							else
							{
								// Special lessons are matched in three passes, each looser than
								// the last: first on squad, subject, count and teacher, then on
								// squad, subject and count, then on squad and subject. A row
								// matched in an earlier pass is no longer None, so a later, looser
								// pass cannot claim it.
								etpSpecialLesson_Squad = TelriRio2.FirstOrDefault(this.existingData.GetSquadSpecialLessons(), (EtpSpecialLesson_Squad special) => special.SquadName == specialMerge.NewValue.SquadName && special.SubjectName == specialMerge.NewValue.SubjectName && special.LessonActCount == specialMerge.NewValue.LessonActCount && special.TeacherName == specialMerge.NewValue.TeacherName);
							}
							EtpSpecialLesson_Squad etpSpecialLesson_Squad2 = etpSpecialLesson_Squad;
							bool flag3 = etpSpecialLesson_Squad2 != null;
							if (flag3)
							{
								specialMerge.OldValue = etpSpecialLesson_Squad2;
								// The matched AutoId is recorded at once, so the removeMissing
								// pass below will not queue this record for deletion.
								setExistsKeys.Add(etpSpecialLesson_Squad2.Value.AutoId);
								// Squad, subject, count and teacher have already matched, so only
								// group, doubles and classroom are compared. The classroom uses
								// plain ==, so null on one side and empty text on the other count
								// as a change.
								bool flag4 = (specialMerge.NewValue.GroupForBalance ?? "") == (specialMerge.OldValue.GroupForBalance ?? "") && specialMerge.NewValue.DblLessonActCount == etpSpecialLesson_Squad2.DblLessonActCount && specialMerge.NewValue.ClassroomName == etpSpecialLesson_Squad2.ClassroomName;
								if (flag4)
								{
									specialMerge.MergeResult = DataMergeResult.IsSame;
								}
								else
								{
									specialMerge.MergeResult = DataMergeResult.ToUpdate;
								}
							}
						}
					}
				}
				using (IEnumerator<EtpSpecialLesson_SquadMerge> enumerator2 = this.GetSpecialLessonMerges().GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						EtpSpecialLesson_SquadMerge specialMerge = enumerator2.Current;
						bool flag5 = specialMerge.MergeResult == DataMergeResult.Unknown;
						if (flag5)
						{
							EtpSpecialLesson_Squad etpSpecialLesson_Squad;
							if (this.existingData.GetSquadSpecialLessons().Count == 0)
							{
								etpSpecialLesson_Squad = null;
							}
							else
							{
								// Example: the existing record has a null teacher and the import
								// has an empty teacher. The first pass's plain == fails, but this
								// pass matches, and its null-as-empty teacher comparison can still
								// give IsSame.
								etpSpecialLesson_Squad = TelriRio2.FirstOrDefault(this.existingData.GetSquadSpecialLessons(), (EtpSpecialLesson_Squad special) => special.SquadName == specialMerge.NewValue.SquadName && special.SubjectName == specialMerge.NewValue.SubjectName && special.LessonActCount == specialMerge.NewValue.LessonActCount);
							}
							EtpSpecialLesson_Squad etpSpecialLesson_Squad3 = etpSpecialLesson_Squad;
							bool flag6 = etpSpecialLesson_Squad3 != null;
							if (flag6)
							{
								specialMerge.OldValue = etpSpecialLesson_Squad3;
								setExistsKeys.Add(etpSpecialLesson_Squad3.Value.AutoId);
								bool flag7 = (specialMerge.NewValue.TeacherName ?? "") == (etpSpecialLesson_Squad3.TeacherName ?? "") && (specialMerge.NewValue.GroupForBalance ?? "") == (specialMerge.OldValue.GroupForBalance ?? "") && specialMerge.NewValue.DblLessonActCount == etpSpecialLesson_Squad3.DblLessonActCount && specialMerge.NewValue.ClassroomName == etpSpecialLesson_Squad3.ClassroomName;
								if (flag7)
								{
									specialMerge.MergeResult = DataMergeResult.IsSame;
								}
								else
								{
									specialMerge.MergeResult = DataMergeResult.ToUpdate;
								}
							}
						}
					}
				}
				using (IEnumerator<EtpSpecialLesson_SquadMerge> enumerator3 = this.GetSpecialLessonMerges().GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						EtpSpecialLesson_SquadMerge specialMerge = enumerator3.Current;
						bool flag8 = specialMerge.MergeResult == DataMergeResult.Unknown;
						if (flag8)
						{
							EtpSpecialLesson_Squad etpSpecialLesson_Squad;
							if (this.existingData.GetSquadSpecialLessons().Count == 0)
							{
								etpSpecialLesson_Squad = null;
							}
							else
							{
								// This last pass is the only one that compares LessonActCount. A
								// zero count here becomes NeedDelete instead of an update.
								etpSpecialLesson_Squad = TelriRio2.FirstOrDefault(this.existingData.GetSquadSpecialLessons(), (EtpSpecialLesson_Squad special) => special.SquadName == specialMerge.NewValue.SquadName && special.SubjectName == specialMerge.NewValue.SubjectName);
							}
							EtpSpecialLesson_Squad etpSpecialLesson_Squad4 = etpSpecialLesson_Squad;
							bool flag9 = etpSpecialLesson_Squad4 != null;
							if (flag9)
							{
								specialMerge.OldValue = etpSpecialLesson_Squad4;
								setExistsKeys.Add(etpSpecialLesson_Squad4.Value.AutoId);
								// Here the counts may differ. Example: the existing record has 4
								// lessons; an imported 2 gives ToUpdate, and an imported 0 gives
								// ToDelete of the existing record. Teacher and classroom use plain
								// ==, unlike the group.
								bool flag10 = specialMerge.NewValue.LessonActCount == etpSpecialLesson_Squad4.LessonActCount && specialMerge.NewValue.DblLessonActCount == etpSpecialLesson_Squad4.DblLessonActCount && (specialMerge.NewValue.GroupForBalance ?? "") == (specialMerge.OldValue.GroupForBalance ?? "") && specialMerge.NewValue.TeacherName == etpSpecialLesson_Squad4.TeacherName && specialMerge.NewValue.ClassroomName == etpSpecialLesson_Squad4.ClassroomName;
								if (flag10)
								{
									specialMerge.MergeResult = DataMergeResult.IsSame;
								}
								else
								{
									bool flag11 = specialMerge.NewValue.LessonActCount == 0;
									if (flag11)
									{
										specialMerge.MergeResult = DataMergeResult.ToDelete;
									}
									else
									{
										specialMerge.MergeResult = DataMergeResult.ToUpdate;
									}
								}
							}
						}
					}
				}
				// Rows still None here have no existing counterpart in any pass. A zero count
				// means there is nothing to create, so the row is ignored.
				foreach (EtpSpecialLesson_SquadMerge etpSpecialLesson_SquadMerge in this.GetSpecialLessonMerges())
				{
					bool flag12 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.Unknown;
					if (flag12)
					{
						bool flag13 = etpSpecialLesson_SquadMerge.NewValue.LessonActCount == 0;
						if (flag13)
						{
							etpSpecialLesson_SquadMerge.MergeResult = DataMergeResult.IsEmpty;
						}
						else
						{
							etpSpecialLesson_SquadMerge.MergeResult = DataMergeResult.ToAdd;
						}
					}
				}
			}
			bool flag14 = this.removeMissing && this.existingData.GetSquadSpecialLessons().Count > 0;
			if (flag14)
			{
				// Existing special lessons that no pass matched are queued for deletion, but only
				// when removeMissing is set. They are inserted at index 0, so deletions come
				// before the imported rows. Rows matched or queued by an earlier reconcile count
				// as matched, as for grade lessons.
				foreach (EtpSpecialLesson_SquadMerge etpSpecialLesson_SquadMerge2 in this.GetSpecialLessonMerges())
				{
					// Adds AutoIds from every OldValue in the list. This also covers deletion rows
					// from an earlier reconcile, which the three passes above did not record in
					// this set.
					bool flag16 = etpSpecialLesson_SquadMerge2.OldValue != null;
					if (flag16)
					{
						setExistsKeys.Add(etpSpecialLesson_SquadMerge2.OldValue.Value.AutoId);
					}
				}
				foreach (EtpSpecialLesson_Squad etpSpecialLesson_Squad5 in this.existingData.GetSquadSpecialLessons())
				{
					bool flag15 = !setExistsKeys.Contains(etpSpecialLesson_Squad5.Value.AutoId);
					if (flag15)
					{
						EtpSpecialLesson_SquadMerge item = new EtpSpecialLesson_SquadMerge
						{
							OldValue = etpSpecialLesson_Squad5,
							MergeResult = DataMergeResult.ToDelete
						};
						// As for grade lessons, unmatched existing rows end up at the front in
						// reverse order of existingData.
						this.GetSpecialLessonMerges().Insert(0, item);
					}
				}
			}
		}

		/// <summary>
		/// This builds create and update sets for base records from rows marked New or
		/// EqualButNeedImprot. Each name set makes sure a grade, squad, subject, teacher or
		/// classroom is queued for creation only once per build.
		/// </summary>
		internal ImportDataContainerBaseData BuildBaseDataContainer()
		{
			ImportDataContainerBaseData importDataContainerBaseData = new ImportDataContainerBaseData
			{
				GradeList = new List<KeyValue<DbCrud, EnVCGrade>>(),
				SquadList = new List<KeyValue<DbCrud, EnVCSquad>>(),
				SubjectList = new List<KeyValue<DbCrud, EnVCSubject>>(),
				TeacherList = new List<KeyValue<DbCrud, EnVCTeacher>>(),
				ClassroomList = new List<KeyValue<DbCrud, EnVCClassroom>>()
			};
			// The provider answers name lookups only for records already stored, and anything it
			// does not know is queued here for creation. setSquads and setTeachers are shared
			// across the loops below, so a squad or teacher queued by one loop is not queued again
			// by a later one.
			DataProviderBaseData dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
			RBTreeSet20<string> setGrades = new RBTreeSet20<string>();
			RBTreeSet20<string> setSquads = new RBTreeSet20<string>();
			RBTreeSet20<string> setTeachers = new RBTreeSet20<string>();
			foreach (EtpGradeSquadMerge etpGradeSquadMerge in this.GetSquadMerges())
			{
				bool flag = etpGradeSquadMerge.MergeResult == DataMergeResult.ToAdd || etpGradeSquadMerge.MergeResult == DataMergeResult.ToUpdate;
				if (flag)
				{
					// Name, short name and sequence come from the import for both creates and
					// updates. Key is set below to Create for ToAdd, or to Update with the
					// existing AutoId for a ToUpdate squad whose own fields changed.
					KeyValue<DbCrud, EnVCSquad> keyValue = new KeyValue<DbCrud, EnVCSquad>
					{
						Value = new EnVCSquad
						{
							Name = etpGradeSquadMerge.NewValue.SquadName,
							ShortName = etpGradeSquadMerge.NewValue.SquadShortName,
							Sequence = etpGradeSquadMerge.NewValue.Sequence
						}
					};
					bool flag4 = false;
					bool flag2 = etpGradeSquadMerge.MergeResult == DataMergeResult.ToAdd;
					if (flag2)
					{
						keyValue.Key = DbCrud.Create;
						// Only created squads enter setSquads. The special lesson loop later
						// checks this set so that it does not queue the same squad a second time.
						setSquads.Add(etpGradeSquadMerge.NewValue.SquadName);
					}
					else
					{
						bool flag3 = etpGradeSquadMerge.MergeResult != DataMergeResult.ToUpdate;
						if (!flag3)
						{
							// A squad can be EqualButNeedImprot because only its head teacher
							// changed. In that case no squad update is emitted, since head
							// teachers are applied separately through GetSquadTeacherPairs; a new
							// head teacher is still queued for creation below.
							flag4 = (etpGradeSquadMerge.NewValue.GradeName ?? "") == (etpGradeSquadMerge.OldValue.GradeName ?? "") && (etpGradeSquadMerge.NewValue.SquadName ?? "") == (etpGradeSquadMerge.OldValue.SquadName ?? "") && (etpGradeSquadMerge.NewValue.SquadShortName ?? "") == (etpGradeSquadMerge.OldValue.SquadShortName ?? "") && (etpGradeSquadMerge.NewValue.Sequence ?? "") == (etpGradeSquadMerge.OldValue.Sequence ?? "");
							if (!flag4)
							{
								keyValue.Key = DbCrud.Update;
								keyValue.Value.AutoId = etpGradeSquadMerge.OldValue.Value.AutoId;
							}
						}
					}
					bool flag5 = etpGradeSquadMerge.MergeResult == DataMergeResult.ToAdd || etpGradeSquadMerge.MergeResult == DataMergeResult.ToUpdate;
					if (flag5)
					{
						bool flag6 = !string.IsNullOrEmpty(etpGradeSquadMerge.NewValue.GradeName);
						if (flag6)
						{
							// A grade the provider does not know is referenced by name and queued
							// once for creation; a known grade is referenced by its id.
							EnVCGrade enVCGrade = dataProviderBaseData.TryGetGrade(etpGradeSquadMerge.NewValue.GradeName);
							bool flag7 = enVCGrade == null;
							if (flag7)
							{
								// Example: two new squads belong to a grade G7 that the provider
								// does not know. Both carry GradeName G7, and only one G7 grade
								// Create is queued.
								keyValue.Value.GradeName = etpGradeSquadMerge.NewValue.GradeName;
								bool flag8 = !setGrades.Contains(etpGradeSquadMerge.NewValue.GradeName);
								if (flag8)
								{
									KeyValue<DbCrud, EnVCGrade> item = new KeyValue<DbCrud, EnVCGrade>
									{
										Key = DbCrud.Create,
										Value = new EnVCGrade
										{
											Name = etpGradeSquadMerge.NewValue.GradeName
										}
									};
									setGrades.Add(etpGradeSquadMerge.NewValue.GradeName);
									importDataContainerBaseData.GradeList.Add(item);
								}
							}
							else
							{
								// A known grade is linked by id, and GradeName is left unset in
								// that case.
								keyValue.Value.GradeId = enVCGrade.AutoId;
							}
						}
					}
					bool flag9 = etpGradeSquadMerge.MergeResult == DataMergeResult.ToAdd || etpGradeSquadMerge.MergeResult == DataMergeResult.ToUpdate;
					if (flag9)
					{
						bool flag10 = string.IsNullOrEmpty(etpGradeSquadMerge.NewValue.SquadHeadTeacher);
						if (!flag10)
						{
							// A teacher the provider already knows is skipped by the lookup.
							// Because setTeachers is shared with the lesson loops, a head teacher
							// who also teaches a lesson is queued only once.
							bool flag11 = dataProviderBaseData.TryGetTeacher(etpGradeSquadMerge.NewValue.SquadHeadTeacher) == null && !setTeachers.Contains(etpGradeSquadMerge.NewValue.SquadHeadTeacher);
							if (flag11)
							{
								KeyValue<DbCrud, EnVCTeacher> item2 = new KeyValue<DbCrud, EnVCTeacher>
								{
									Key = DbCrud.Create,
									Value = new EnVCTeacher
									{
										Name = etpGradeSquadMerge.NewValue.SquadHeadTeacher
									}
								};
								setTeachers.Add(etpGradeSquadMerge.NewValue.SquadHeadTeacher);
								importDataContainerBaseData.TeacherList.Add(item2);
							}
						}
					}
					if (!flag4)
					{
						importDataContainerBaseData.SquadList.Add(keyValue);
					}
				}
			}
			RBTreeSet20<string> setMergeSubjects = new RBTreeSet20<string>();
			foreach (EtpGradeLessonMerge etpGradeLessonMerge in this.GetGradeLessonMerges())
			{
				// Subjects are queued only from grade lessons and special lessons, not from
				// unitary lessons. ToDelete, IsEmpty and failed grade lessons add nothing.
				bool flag12 = (etpGradeLessonMerge.MergeResult == DataMergeResult.ToAdd || etpGradeLessonMerge.MergeResult == DataMergeResult.ToUpdate) && dataProviderBaseData.TryGetSubject(etpGradeLessonMerge.NewValue.SubjectName) == null && !setMergeSubjects.Contains(etpGradeLessonMerge.NewValue.SubjectName);
				if (flag12)
				{
					KeyValue<DbCrud, EnVCSubject> item3 = new KeyValue<DbCrud, EnVCSubject>
					{
						Key = DbCrud.Create,
						Value = new EnVCSubject
						{
							Name = etpGradeLessonMerge.NewValue.SubjectName
						}
					};
					setMergeSubjects.Add(etpGradeLessonMerge.NewValue.SubjectName);
					importDataContainerBaseData.SubjectList.Add(item3);
				}
			}
			RBTreeSet20<string> setMergeRooms = new RBTreeSet20<string>();
			foreach (EtpUnitaryLessonMerge etpUnitaryLessonMerge in this.GetUnitaryLessonMerges())
			{
				bool flag13 = etpUnitaryLessonMerge.MergeResult == DataMergeResult.ToAdd || etpUnitaryLessonMerge.MergeResult == DataMergeResult.ToUpdate;
				if (flag13)
				{
					// Unitary rows reach this point only as ToUpdate, since reconcile never marks
					// them ToAdd. Their non-empty, unknown teacher and classroom names are queued
					// once each.
					bool flag14 = !string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.TeacherName) && dataProviderBaseData.TryGetTeacher(etpUnitaryLessonMerge.NewValue.TeacherName) == null && !setTeachers.Contains(etpUnitaryLessonMerge.NewValue.TeacherName);
					if (flag14)
					{
						KeyValue<DbCrud, EnVCTeacher> item4 = new KeyValue<DbCrud, EnVCTeacher>
						{
							Key = DbCrud.Create,
							Value = new EnVCTeacher
							{
								Name = etpUnitaryLessonMerge.NewValue.TeacherName
							}
						};
						setTeachers.Add(etpUnitaryLessonMerge.NewValue.TeacherName);
						importDataContainerBaseData.TeacherList.Add(item4);
					}
					bool flag15 = !string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.ClassroomName) && dataProviderBaseData.TryGetClassroom(etpUnitaryLessonMerge.NewValue.ClassroomName) == null && !setMergeRooms.Contains(etpUnitaryLessonMerge.NewValue.ClassroomName);
					if (flag15)
					{
						KeyValue<DbCrud, EnVCClassroom> item5 = new KeyValue<DbCrud, EnVCClassroom>
						{
							Key = DbCrud.Create,
							Value = new EnVCClassroom
							{
								Name = etpUnitaryLessonMerge.NewValue.ClassroomName
							}
						};
						setMergeRooms.Add(etpUnitaryLessonMerge.NewValue.ClassroomName);
						importDataContainerBaseData.ClassroomList.Add(item5);
					}
				}
			}
			// Special lessons can add all four kinds of base record. Their squad and subject names
			// are never empty here, because only rows that passed ValidateMerges can become ToAdd
			// or ToUpdate.
			foreach (EtpSpecialLesson_SquadMerge etpSpecialLesson_SquadMerge in this.GetSpecialLessonMerges())
			{
				bool flag16 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToAdd || etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToUpdate;
				if (flag16)
				{
					// Special lessons may name a squad missing from both the provider and this
					// import; such a squad is created with only its name.
					bool flag17 = dataProviderBaseData.TryGetSquad(etpSpecialLesson_SquadMerge.NewValue.SquadName) == null && !setSquads.Contains(etpSpecialLesson_SquadMerge.NewValue.SquadName);
					if (flag17)
					{
						KeyValue<DbCrud, EnVCSquad> item6 = new KeyValue<DbCrud, EnVCSquad>
						{
							Key = DbCrud.Create,
							Value = new EnVCSquad
							{
								Name = etpSpecialLesson_SquadMerge.NewValue.SquadName
							}
						};
						setSquads.Add(etpSpecialLesson_SquadMerge.NewValue.SquadName);
						importDataContainerBaseData.SquadList.Add(item6);
					}
					bool flag18 = dataProviderBaseData.TryGetSubject(etpSpecialLesson_SquadMerge.NewValue.SubjectName) == null && !setMergeSubjects.Contains(etpSpecialLesson_SquadMerge.NewValue.SubjectName);
					bool flag19 = flag18;
					if (flag19)
					{
						KeyValue<DbCrud, EnVCSubject> item7 = new KeyValue<DbCrud, EnVCSubject>
						{
							Key = DbCrud.Create,
							Value = new EnVCSubject
							{
								Name = etpSpecialLesson_SquadMerge.NewValue.SubjectName
							}
						};
						setMergeSubjects.Add(etpSpecialLesson_SquadMerge.NewValue.SubjectName);
						importDataContainerBaseData.SubjectList.Add(item7);
					}
					bool flag20 = !string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.TeacherName) && dataProviderBaseData.TryGetTeacher(etpSpecialLesson_SquadMerge.NewValue.TeacherName) == null && !setTeachers.Contains(etpSpecialLesson_SquadMerge.NewValue.TeacherName);
					if (flag20)
					{
						KeyValue<DbCrud, EnVCTeacher> item8 = new KeyValue<DbCrud, EnVCTeacher>
						{
							Key = DbCrud.Create,
							Value = new EnVCTeacher
							{
								Name = etpSpecialLesson_SquadMerge.NewValue.TeacherName
							}
						};
						setTeachers.Add(etpSpecialLesson_SquadMerge.NewValue.TeacherName);
						importDataContainerBaseData.TeacherList.Add(item8);
					}
					bool flag21 = !string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.ClassroomName) && dataProviderBaseData.TryGetClassroom(etpSpecialLesson_SquadMerge.NewValue.ClassroomName) == null && !setMergeRooms.Contains(etpSpecialLesson_SquadMerge.NewValue.ClassroomName);
					if (flag21)
					{
						KeyValue<DbCrud, EnVCClassroom> item9 = new KeyValue<DbCrud, EnVCClassroom>
						{
							Key = DbCrud.Create,
							Value = new EnVCClassroom
							{
								Name = etpSpecialLesson_SquadMerge.NewValue.ClassroomName
							}
						};
						setMergeRooms.Add(etpSpecialLesson_SquadMerge.NewValue.ClassroomName);
						importDataContainerBaseData.ClassroomList.Add(item9);
					}
				}
			}
			return importDataContainerBaseData;
		}

		/// <summary>
		/// The base records built above must already be saved, because this resolves grade,
		/// subject, squad, teacher and classroom ids through the provider.
		/// </summary>
		internal ImportDataContainerLsnArrange BuildLessonDataContainer()
		{
			// The three Add steps write separate lists, and each reads only its own merge list, so
			// their order does not change the output. The provider is fetched once and shared by
			// all three.
			ImportDataContainerLsnArrange importDataContainerLsnArrange = new ImportDataContainerLsnArrange
			{
				GradeLessonList = new List<KeyValue<DbCrud, EnVCGradeLesson>>(),
				InheritLessonList = new List<KeyValue<DbCrud, EnVCLesson>>(),
				SpecialLsnList = new List<KeyValue<DbCrud, EnVCLesson>>()
			};
			DataProviderBaseData dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
			this.AddGradeLessons(importDataContainerLsnArrange, dataProviderBaseData);
			this.AddUnitaryLessons(importDataContainerLsnArrange, dataProviderBaseData);
			this.AddSpecialLessons(importDataContainerLsnArrange, dataProviderBaseData);
			return importDataContainerLsnArrange;
		}

		/// <summary>
		/// Emits a Create, Update or Delete for each qualifying row. Creates resolve grade and
		/// subject ids by name, while updates and deletes reuse the ids stored on the existing
		/// record and need no provider lookup.
		/// </summary>
		private void AddGradeLessons(ImportDataContainerLsnArrange container, DataProviderBaseData baseData)
		{
			bool flag = this.GetGradeLessonMerges() == null || this.GetGradeLessonMerges().Count == 0;
			if (!flag)
			{
				foreach (EtpGradeLessonMerge etpGradeLessonMerge in this.GetGradeLessonMerges())
				{
					bool flag2 = etpGradeLessonMerge.MergeResult != DataMergeResult.ToAdd && etpGradeLessonMerge.MergeResult != DataMergeResult.ToDelete && etpGradeLessonMerge.MergeResult != DataMergeResult.ToUpdate;
					// IsSame, IsEmpty, IsDuplicate and failed rows produce nothing.
					if (!flag2)
					{
						KeyValue<DbCrud, EnVCGradeLesson> keyValue = new KeyValue<DbCrud, EnVCGradeLesson>
						{
							Value = new EnVCGradeLesson()
						};
						// Deletion rows added by removeMissing have no NewValue, so their counts
						// and group stay at the defaults. A ToDelete row that comes from an
						// imported zero count carries that zero instead.
						bool flag3 = etpGradeLessonMerge.NewValue != null;
						if (flag3)
						{
							keyValue.Value.LessonActCount = etpGradeLessonMerge.NewValue.LessonActCount;
							keyValue.Value.DblLessonActCount = etpGradeLessonMerge.NewValue.DblLessonActCount;
							keyValue.Value.GroupForBalance = etpGradeLessonMerge.NewValue.GroupForBalance;
						}
						bool flag4 = etpGradeLessonMerge.MergeResult == DataMergeResult.ToAdd;
						if (flag4)
						{
							keyValue.Key = DbCrud.Create;
							EnVCGrade enVCGrade = baseData.TryGetGrade(etpGradeLessonMerge.NewValue.GradeName);
							EnVCSubject enVCSubject = baseData.TryGetSubject(etpGradeLessonMerge.NewValue.SubjectName);
							bool flag5 = enVCGrade == null || enVCSubject == null;
							if (flag5)
							{
								// A new grade lesson whose grade or subject is still unknown to
								// the provider is dropped without any message.
								continue;
							}
							keyValue.Value.GradeId = enVCGrade.AutoId;
							keyValue.Value.SubjectId = enVCSubject.AutoId;
						}
						else
						{
							bool flag6 = etpGradeLessonMerge.MergeResult == DataMergeResult.ToDelete;
							if (flag6)
							{
								keyValue.Key = DbCrud.Delete;
								keyValue.Value.AutoId = etpGradeLessonMerge.OldValue.Value.AutoId;
								keyValue.Value.GradeId = etpGradeLessonMerge.OldValue.Value.GradeId;
								keyValue.Value.SubjectId = etpGradeLessonMerge.OldValue.Value.SubjectId;
							}
							else
							{
								bool flag7 = etpGradeLessonMerge.MergeResult == DataMergeResult.ToUpdate;
								if (flag7)
								{
									keyValue.Key = DbCrud.Update;
									keyValue.Value.AutoId = etpGradeLessonMerge.OldValue.Value.AutoId;
									keyValue.Value.GradeId = etpGradeLessonMerge.OldValue.Value.GradeId;
									keyValue.Value.SubjectId = etpGradeLessonMerge.OldValue.Value.SubjectId;
								}
							}
						}
						container.GradeLessonList.Add(keyValue);
					}
				}
			}
		}

		/// <summary>
		/// Rows with an OldValue reuse its grade lesson, squad and subject ids. Other ToUpdate rows
		/// are identified by grade, squad and subject ids resolved by name and sent as RefGradeId,
		/// Squad1Id and Subject1Id.
		/// </summary>
		private void AddUnitaryLessons(ImportDataContainerLsnArrange container, DataProviderBaseData baseData)
		{
			bool flag = this.GetUnitaryLessonMerges() == null || this.GetUnitaryLessonMerges().Count == 0;
			if (!flag)
			{
				foreach (EtpUnitaryLessonMerge etpUnitaryLessonMerge in this.GetUnitaryLessonMerges())
				{
					// Only EqualButNeedImprot rows are written, and always as Update; unitary rows
					// are never created or deleted here.
					bool flag2 = etpUnitaryLessonMerge.MergeResult != DataMergeResult.ToUpdate;
					if (!flag2)
					{
						KeyValue<DbCrud, EnVCLesson> keyValue = new KeyValue<DbCrud, EnVCLesson>
						{
							Key = DbCrud.Update,
							Value = new EnVCLesson
							{
								CombinedKind = LessonCombinedKind.Standard,
								DblLessonActCount = etpUnitaryLessonMerge.NewValue.DblLessonActCount,
								LessonActCount = etpUnitaryLessonMerge.NewValue.LessonActCount,
								GroupForBalance = etpUnitaryLessonMerge.NewValue.GroupForBalance
							}
						};
						// Teacher and classroom are looked up by name. The lookup finds those
						// queued by BuildBaseDataContainer only after they have been saved.
						EnVCTeacher enVCTeacher = string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.TeacherName) ? null : baseData.TryGetTeacher(etpUnitaryLessonMerge.NewValue.TeacherName);
						EnVCClassroom enVCClassroom = string.IsNullOrEmpty(etpUnitaryLessonMerge.NewValue.ClassroomName) ? null : baseData.TryGetClassroom(etpUnitaryLessonMerge.NewValue.ClassroomName);
						// An empty or unknown teacher or classroom is written as id 0.
						keyValue.Value.Teacher1Id = ((enVCTeacher == null) ? 0L : enVCTeacher.AutoId);
						keyValue.Value.Classroom1Id = ((enVCClassroom == null) ? 0L : enVCClassroom.AutoId);
						bool flag4 = etpUnitaryLessonMerge.OldValue == null;
						if (flag4)
						{
							EnVCGrade enVCGrade = baseData.TryGetGrade(etpUnitaryLessonMerge.NewValue.GradeName);
							EnVCSquad enVCSquad = baseData.TryGetSquad(etpUnitaryLessonMerge.NewValue.SquadName);
							EnVCSubject enVCSubject = baseData.TryGetSubject(etpUnitaryLessonMerge.NewValue.SubjectName);
							// For a lesson that does not exist yet, it is located by grade, squad
							// and subject ids; when any of them cannot be resolved, the row is
							// skipped.
							bool flag5 = enVCGrade == null || enVCSquad == null || enVCSubject == null;
							if (flag5)
							{
								continue;
							}
							keyValue.Value.RefGradeId = enVCGrade.AutoId;
							keyValue.Value.Squad1Id = enVCSquad.AutoId;
							keyValue.Value.Subject1Id = enVCSubject.AutoId;
						}
						else
						{
							keyValue.Value.GradeLessonId = etpUnitaryLessonMerge.OldValue.Value.GradeLessonId;
							keyValue.Value.Squad1Id = etpUnitaryLessonMerge.OldValue.Value.Squad1Id;
							keyValue.Value.Subject1Id = etpUnitaryLessonMerge.OldValue.Value.Subject1Id;
						}
						container.InheritLessonList.Add(keyValue);
					}
				}
			}
		}

		/// <summary>
		/// Creates and updates resolve squad and subject ids by name and set teacher and classroom
		/// ids, using 0 for none. Deletes take the AutoId, squad id and subject id from the
		/// existing record.
		/// </summary>
		private void AddSpecialLessons(ImportDataContainerLsnArrange container, DataProviderBaseData baseData)
		{
			bool flag = this.GetSpecialLessonMerges() == null || this.GetSpecialLessonMerges().Count == 0;
			if (!flag)
			{
				foreach (EtpSpecialLesson_SquadMerge etpSpecialLesson_SquadMerge in this.GetSpecialLessonMerges())
				{
					bool flag2 = etpSpecialLesson_SquadMerge.MergeResult != DataMergeResult.ToAdd && etpSpecialLesson_SquadMerge.MergeResult != DataMergeResult.ToDelete && etpSpecialLesson_SquadMerge.MergeResult != DataMergeResult.ToUpdate;
					if (!flag2)
					{
						KeyValue<DbCrud, EnVCLesson> keyValue = new KeyValue<DbCrud, EnVCLesson>
						{
							Value = new EnVCLesson
							{
								CombinedKind = LessonCombinedKind.Standard
							}
						};
						// Deletion rows queued by removeMissing have no NewValue, so their counts
						// and group are left at their defaults.
						bool flag9 = etpSpecialLesson_SquadMerge.NewValue != null;
						if (flag9)
						{
							keyValue.Value.DblLessonActCount = etpSpecialLesson_SquadMerge.NewValue.DblLessonActCount;
							keyValue.Value.LessonActCount = etpSpecialLesson_SquadMerge.NewValue.LessonActCount;
							keyValue.Value.GroupForBalance = etpSpecialLesson_SquadMerge.NewValue.GroupForBalance;
						}
						bool flag3 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToAdd || etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToUpdate;
						if (flag3)
						{
							EnVCSquad enVCSquad = baseData.TryGetSquad(etpSpecialLesson_SquadMerge.NewValue.SquadName);
							EnVCSubject enVCSubject = baseData.TryGetSubject(etpSpecialLesson_SquadMerge.NewValue.SubjectName);
							bool flag4 = enVCSquad == null || enVCSubject == null;
							if (flag4)
							{
								// A new or changed special lesson whose squad or subject cannot be
								// resolved is skipped. Delete rows do not reach this check.
								continue;
							}
							keyValue.Value.Squad1Id = enVCSquad.AutoId;
							keyValue.Value.Subject1Id = enVCSubject.AutoId;
						}
						bool flag5 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToAdd || etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToUpdate;
						if (flag5)
						{
							EnVCTeacher enVCTeacher = string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.TeacherName) ? null : baseData.TryGetTeacher(etpSpecialLesson_SquadMerge.NewValue.TeacherName);
							EnVCClassroom enVCClassroom = string.IsNullOrEmpty(etpSpecialLesson_SquadMerge.NewValue.ClassroomName) ? null : baseData.TryGetClassroom(etpSpecialLesson_SquadMerge.NewValue.ClassroomName);
							keyValue.Value.Teacher1Id = ((enVCTeacher == null) ? 0L : enVCTeacher.AutoId);
							keyValue.Value.Classroom1Id = ((enVCClassroom == null) ? 0L : enVCClassroom.AutoId);
						}
						// A Create sends no AutoId; the counts, squad, subject, teacher and
						// classroom set above describe the new lesson.
						bool flag6 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToAdd;
						if (flag6)
						{
							keyValue.Key = DbCrud.Create;
						}
						else
						{
							bool flag7 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToDelete;
							if (flag7)
							{
								keyValue.Key = DbCrud.Delete;
								keyValue.Value.AutoId = etpSpecialLesson_SquadMerge.OldValue.Value.AutoId;
								keyValue.Value.Squad1Id = etpSpecialLesson_SquadMerge.OldValue.Value.Squad1Id;
								keyValue.Value.Subject1Id = etpSpecialLesson_SquadMerge.OldValue.Value.Subject1Id;
							}
							else
							{
								bool flag8 = etpSpecialLesson_SquadMerge.MergeResult == DataMergeResult.ToUpdate;
								if (flag8)
								{
									keyValue.Key = DbCrud.Update;
									// An update keeps the squad and subject ids resolved by name
									// above, not the existing record's ids, unlike the delete
									// branch.
									keyValue.Value.AutoId = etpSpecialLesson_SquadMerge.OldValue.Value.AutoId;
								}
							}
						}
						container.SpecialLsnList.Add(keyValue);
					}
				}
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when there are no squad merges; otherwise it returns a
		/// list that may be empty. Example: squad A changes its head teacher from X to Y. If the
		/// provider knows squad A, the pair (A, Y) is returned, with Y null when no teacher of that
		/// name is stored.
		/// </summary>
		internal IList<KeyValue<EnVCSquad, EnVCTeacher>> GetSquadTeacherPairs()
		{
			bool flag = this.GetSquadMerges() == null || this.GetSquadMerges().Count == 0;
			IList<KeyValue<EnVCSquad, EnVCTeacher>> result;
			if (flag)
			{
				result = null;
			}
			else
			{
				List<KeyValue<EnVCSquad, EnVCTeacher>> list = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
				DataProviderBaseData dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
				foreach (EtpGradeSquadMerge etpGradeSquadMerge in this.GetSquadMerges())
				{
					// A pair is returned only for new or changed squads whose head teacher differs
					// from the existing value, or that had no existing value. A teacher that is
					// not found is passed as null, so a blank name clears the head teacher.
					bool flag2 = (etpGradeSquadMerge.MergeResult == DataMergeResult.ToAdd || etpGradeSquadMerge.MergeResult == DataMergeResult.ToUpdate) && (etpGradeSquadMerge.OldValue == null || !((etpGradeSquadMerge.NewValue.SquadHeadTeacher ?? "") == (etpGradeSquadMerge.OldValue.SquadHeadTeacher ?? "")));
					if (flag2)
					{
						// A squad the provider cannot find yields no pair, so a squad that has not
						// been saved gets no head teacher pair.
						EnVCSquad enVCSquad = string.IsNullOrEmpty(etpGradeSquadMerge.NewValue.SquadName) ? null : dataProviderBaseData.TryGetSquad(etpGradeSquadMerge.NewValue.SquadName);
						EnVCTeacher teacher = string.IsNullOrEmpty(etpGradeSquadMerge.NewValue.SquadHeadTeacher) ? null : dataProviderBaseData.TryGetTeacher(etpGradeSquadMerge.NewValue.SquadHeadTeacher);
						bool flag3 = enVCSquad != null;
						if (flag3)
						{
							list.Add(new KeyValue<EnVCSquad, EnVCTeacher>(enVCSquad, teacher));
						}
					}
				}
				result = list;
			}
			return result;
		}
	}
}
