/*
 * Compares imported base data (squads, subjects, teachers and classrooms) with a snapshot already
 * loaded from the database, and turns the result into a container of create, update and delete
 * operations. The constructor and SetExisting run the same three steps in order: _Init wraps each
 * incoming row in a merge record, _LoadData flags rows whose name is empty, and ReFirstLoad
 * classifies the remaining rows of each list. The merge lists are public fields that callers read.
 * CountPendingMerges counts the rows that still need attention. BuildContainer converts the
 * actionable rows into keyed entities and adds grade records for squads whose grade is not yet
 * known.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.DB;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport
{
    /// <summary>
    /// Excel数据的加载
    /// </summary>
    internal class ImportSession
    {
        #region 属性字段

        /// <summary>
        /// 临时Excel数据
        /// </summary>
        public BaseDataSnapshot Incoming;

        /// <summary>
        /// 数据库预加载数据
        /// </summary>
        private BaseDataSnapshot _db;

        /// <summary>
        /// 班级合并列表
        /// </summary>
        public IList<EtpSquadMerge> SquadMerges;

        /// <summary>
        /// 科目合并列表
        /// </summary>
        public IList<EtpSubjectMerge> SubjectMerges;

        /// <summary>
        /// 教师合并列表
        /// </summary>
        public IList<EtpTeacherMerge> TeacherMerges;

        /// <summary>
        /// 教室合并列表
        /// </summary>
        public IList<EtpClassroomMerge> ClassroomMerges;

        #endregion 属性字段

        #region 构造ImportSession

        /// <summary>
        /// 构造ImportSession
        /// </summary>
        /// <param name="_excel">临时Excel数据</param>
        /// <param name="__db">数据库预加载数据</param>
        public ImportSession(BaseDataSnapshot _excel, BaseDataSnapshot __db)
        {
            // Both snapshots must carry all four lists. The comparison methods call Count on the
            // database lists and iterate the incoming ones with no further null checks, so a
            // missing list is rejected here with an exception rather than failing partway through
            // classification.
            if (__db == null ||
                __db.Squads == null ||
                __db.Subjects == null ||
                __db.Teachers == null ||
                __db.Classrooms == null ||
                _excel == null ||
                _excel.Squads == null ||
                _excel.Subjects == null ||
                _excel.Teachers == null ||
                _excel.Classrooms == null)
                throw new Exception("导入基础资料：Excel与DB基础数据构建对比数据集失败！");
            // The snapshots are stored before _Init runs, because _Init builds its rows from
            // Incoming and the check methods read _db.
            _db = __db;
            Incoming = _excel;
            // The order matters. _LoadData needs the rows created by _Init, and ReFirstLoad relies
            // on _LoadData having already marked empty-name rows so that it skips them.
            _Init();
            _LoadData();
            ReFirstLoad();
        }

        #endregion 构造ImportSession

        #region 辅助函数

        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init()
        {
            // Fresh list instances are assigned on every call. When SetExisting runs again, any
            // reference a caller kept to an earlier list stops reflecting this session.
            SquadMerges = new List<EtpSquadMerge>();
            SubjectMerges = new List<EtpSubjectMerge>();
            TeacherMerges = new List<EtpTeacherMerge>();
            ClassroomMerges = new List<EtpClassroomMerge>();

            // Each incoming row gets exactly one merge record in the same order, with NewValue set
            // and OldValue left for the check methods to fill. An empty incoming list leaves its
            // merge list empty.
            if (Incoming.Squads != null && Incoming.Squads.Count > 0)
            {
                foreach (var item in Incoming.Squads)
                {
                    SquadMerges.Add(new EtpSquadMerge() { NewValue = item });
                }
            }
            if (Incoming.Subjects != null && Incoming.Subjects.Count > 0)
            {
                foreach (var item in Incoming.Subjects)
                {
                    SubjectMerges.Add(new EtpSubjectMerge() { NewValue = item });
                }
            }
            if (Incoming.Teachers != null && Incoming.Teachers.Count > 0)
            {
                foreach (var item in Incoming.Teachers)
                {
                    TeacherMerges.Add(new EtpTeacherMerge() { NewValue = item });
                }
            }
            if (Incoming.Classrooms != null && Incoming.Classrooms.Count > 0)
            {
                foreach (var item in Incoming.Classrooms)
                {
                    ClassroomMerges.Add(new EtpClassroomMerge() { NewValue = item });
                }
            }
        }

        /// <summary>
        /// 名称为空时标记为数据错误
        /// </summary>
        private void _LoadData()
        {
            // This pass only looks at NewValue.Name. A null name and an empty name are treated
            // alike, so a row with either is marked NewValueIsFail together with a message shown
            // to the user.
            if (SquadMerges != null && SquadMerges.Count > 0)
            {
                foreach (var item in SquadMerges)
                {
                    // Setting MergeResult here takes the row out of the later comparison, because
                    // the check methods only process rows that are still Unknown.
                    if (string.IsNullOrEmpty(item.NewValue.Name))
                    {
                        item.Infomation = "年级名称不能为空！";
                        item.MergeResult = DataMergeResult.NewValueIsFail;
                    }
                }
            }

            if (SubjectMerges != null && SubjectMerges.Count > 0)
            {
                foreach (var item in SubjectMerges)
                {
                    if (string.IsNullOrEmpty(item.NewValue.Name))
                    {
                        item.Infomation = "试题分类名称不能为空！";
                        item.MergeResult = DataMergeResult.NewValueIsFail;
                    }
                }
            }

            if (TeacherMerges != null && TeacherMerges.Count > 0)
            {
                foreach (var item in TeacherMerges)
                {
                    if (string.IsNullOrEmpty(item.NewValue.Name))
                    {
                        item.Infomation = "试题类型名称不能为空！";
                        item.MergeResult = DataMergeResult.NewValueIsFail;
                    }
                }
            }

            if (ClassroomMerges != null && ClassroomMerges.Count > 0)
            {
                foreach (var item in ClassroomMerges)
                {
                    if (string.IsNullOrEmpty(item.NewValue.Name))
                    {
                        item.Infomation = "知识点名称不能为空！";
                        item.MergeResult = DataMergeResult.NewValueIsFail;
                    }
                }
            }
        }

        /// <summary>
        /// 是否为需处理的合并结果
        /// </summary>
        private static bool IsPending(DataMergeResult result)
        {
            // These three states are the ones CountPendingMerges treats as needing attention.
            // ToAdd, ToUpdate and IsSame rows are not counted.
            return result == DataMergeResult.IsDuplicate ||
                   result == DataMergeResult.NewValueIsFail ||
                   result == DataMergeResult.RelationIsFail;
        }

        #endregion 辅助函数

        #region 公开函数

        /// <summary>
        /// 与数据库数据进行对比
        /// </summary>
        private void ReFirstLoad()
        {
            // Each list is classified on its own, and the order of the four calls does not change
            // any result, because no check reads another list's merge rows.
            _CheckSquadAndAlert();
            _CheckSubjectAndAlert();
            _CheckTeacherAndAlert();
            _CheckClassroomAndAlert();
        }

        /// <summary>
        /// 班级对比与提示
        /// </summary>
        private void _CheckSquadAndAlert()
        {
            if (SquadMerges.Count == 0)
                return;
            // The set holds the names already accepted in this pass. The first row with a given
            // name is compared against the database, and every later row with that name becomes
            // IsDuplicate. For example, incoming names A, B, A give A and B compared, and the
            // third row marked IsDuplicate.
            BaseSet20<string> treeSet = new RBTreeSet20<string>();
            foreach (var item in SquadMerges)
            {

                // Rows already flagged by _LoadData keep their state, so they are neither compared
                // nor added to the name set.
                if (item.MergeResult != DataMergeResult.Unknown)
                    continue;

                if (treeSet.Contains(item.NewValue.Name))
                {
                    item.MergeResult = DataMergeResult.IsDuplicate;
                    continue;
                }

                // The name is recorded before the database lookup, so even a name that turns out
                // to be new blocks any later rows that repeat it.
                treeSet.Add(item.NewValue.Name);

                // The existing row is matched only by exact Name. When the database list is empty,
                // the lookup is skipped and the row counts as new.
                item.OldValue = _db.Squads.Count == 0 ? null : TelriRio2.FirstOrDefault(_db.Squads, squad => squad.Name == item.NewValue.Name);
                if (item.OldValue == null)
                {
                    item.MergeResult = DataMergeResult.ToAdd;
                    continue;
                }
                // Each field goes through string.Concat(object), which turns null into an empty
                // string and other values into their ToString text. A null ShortName on one side
                // and an empty one on the other therefore compare as equal, and a numeric Sequence
                // is compared as text.
                if (string.Concat(item.NewValue.GradeName) == string.Concat(item.OldValue.GradeName) &&
                    string.Concat(item.NewValue.Name) == string.Concat(item.OldValue.Name) &&
                    string.Concat(item.NewValue.ShortName) == string.Concat(item.OldValue.ShortName) &&
                    string.Concat(item.NewValue.Sequence) == string.Concat(item.OldValue.Sequence))
                {
                    item.MergeResult = DataMergeResult.IsSame;
                    continue;
                }
                // At least one compared field differs, so this row carries OldValue for
                // BuildSquads to take its AutoId from.
                item.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        /// <summary>
        /// 科目对比与提示
        /// </summary>
        private void _CheckSubjectAndAlert()
        {
            if (SubjectMerges.Count == 0)
                return;

            BaseSet20<string> treeSet = new RBTreeSet20<string>();
            foreach (var item in SubjectMerges)
            {

                if (item.MergeResult != DataMergeResult.Unknown)
                    continue;

                if (treeSet.Contains(item.NewValue.Name))
                {
                    item.MergeResult = DataMergeResult.IsDuplicate;
                    continue;
                }

                treeSet.Add(item.NewValue.Name);

                // The subject check uses the same duplicate-then-lookup steps as the squad check,
                // but compares only Name, ShortName and Sequence.
                item.OldValue = _db.Subjects.Count == 0 ? null : TelriRio2.FirstOrDefault(_db.Subjects, subject => subject.Name == item.NewValue.Name);
                if (item.OldValue == null)
                {
                    item.MergeResult = DataMergeResult.ToAdd;
                    continue;
                }
                // A difference in any of these three fields alone makes the row ToUpdate. Subject
                // fields not listed here are not compared.
                if (string.Concat(item.NewValue.Name) == string.Concat(item.OldValue.Name) &&
                    string.Concat(item.NewValue.ShortName) == string.Concat(item.OldValue.ShortName) &&
                    string.Concat(item.NewValue.Sequence) == string.Concat(item.OldValue.Sequence))
                {
                    item.MergeResult = DataMergeResult.IsSame;
                    continue;
                }
                item.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        /// <summary>
        /// 教师对比与提示
        /// </summary>
        private void _CheckTeacherAndAlert()
        {
            if (TeacherMerges.Count == 0)
                return;

            BaseSet20<string> treeSet = new RBTreeSet20<string>();
            foreach (var item in TeacherMerges)
            {

                if (item.MergeResult != DataMergeResult.Unknown)
                    continue;

                if (treeSet.Contains(item.NewValue.Name))
                {
                    item.MergeResult = DataMergeResult.IsDuplicate;
                    continue;
                }

                treeSet.Add(item.NewValue.Name);

                // Teachers are matched by Name as well. Two teachers with the same name in the
                // import therefore end up as one compared row plus a duplicate.
                item.OldValue = _db.Teachers.Count == 0 ? null : TelriRio2.FirstOrDefault(_db.Teachers, teacher => teacher.Name == item.NewValue.Name);
                if (item.OldValue == null)
                {
                    item.MergeResult = DataMergeResult.ToAdd;
                    continue;
                }
                // MainSubject is compared as plain text, the same way it was read, and no lookup
                // against the subject list takes place.
                if (string.Concat(item.NewValue.Name) == string.Concat(item.OldValue.Name) &&
                    string.Concat(item.NewValue.MainSubject) == string.Concat(item.OldValue.MainSubject) &&
                    string.Concat(item.NewValue.Sequence) == string.Concat(item.OldValue.Sequence))
                {
                    item.MergeResult = DataMergeResult.IsSame;
                    continue;
                }
                item.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        /// <summary>
        /// 教室对比与提示
        /// </summary>
        private void _CheckClassroomAndAlert()
        {
            if (ClassroomMerges.Count == 0)
                return;

            BaseSet20<string> treeSet = new RBTreeSet20<string>();
            foreach (var item in ClassroomMerges)
            {
                if (item.MergeResult != DataMergeResult.Unknown)
                    continue;

                if (treeSet.Contains(item.NewValue.Name))
                {
                    item.MergeResult = DataMergeResult.IsDuplicate;
                    continue;
                }

                treeSet.Add(item.NewValue.Name);

                // Classrooms follow the same matching by exact Name against the database snapshot.
                item.OldValue = _db.Classrooms.Count == 0 ? null : TelriRio2.FirstOrDefault(_db.Classrooms, classroom => classroom.Name == item.NewValue.Name);
                if (item.OldValue == null)
                {
                    item.MergeResult = DataMergeResult.ToAdd;
                    continue;
                }
                // TheTypeText is compared as text here, while BuildClassrooms stores it only as
                // the IsShare flag.
                if (string.Concat(item.NewValue.Name) == string.Concat(item.OldValue.Name) &&
                    string.Concat(item.NewValue.TheTypeText) == string.Concat(item.OldValue.TheTypeText) &&
                    string.Concat(item.NewValue.Sequence) == string.Concat(item.OldValue.Sequence))
                {
                    item.MergeResult = DataMergeResult.IsSame;
                    continue;
                }
                item.MergeResult = DataMergeResult.ToUpdate;
            }
        }

        /// <summary>
        /// 构建合并数据
        /// </summary>
        internal ImportDataContainerBaseData BuildContainer()
        {
            //导入数据容器初始化
            var container = new ImportDataContainerBaseData
            {
                GradeList = new List<KeyValue<DbCrud, EnVCGrade>>(),
                SquadList = new List<KeyValue<DbCrud, EnVCSquad>>(),
                SubjectList = new List<KeyValue<DbCrud, EnVCSubject>>(),
                TeacherList = new List<KeyValue<DbCrud, EnVCTeacher>>(),
                ClassroomList = new List<KeyValue<DbCrud, EnVCClassroom>>()
            };

            //拿加载数据集
            var baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            // Squads are built first, because they are the only entities that add rows to
            // container.GradeList.
            BuildSquads(container, baseData);
            BuildSubjects(container, baseData);
            BuildTeachers(container, baseData);
            BuildClassrooms(container, baseData);

            return container;
        }

        /// <summary>
        /// 统计需处理的合并项数量
        /// </summary>
        internal int CountPendingMerges()
        {
            // The total spans all four lists. For example, two duplicate squads plus one teacher
            // with an empty name give 3. A list that is null adds nothing.
            int num = 0;
            if (SquadMerges != null)
                num += TelriRio2.Count(SquadMerges, item => IsPending(item.MergeResult));
            if (SubjectMerges != null)
                num += TelriRio2.Count(SubjectMerges, item => IsPending(item.MergeResult));
            if (TeacherMerges != null)
                num += TelriRio2.Count(TeacherMerges, item => IsPending(item.MergeResult));
            if (ClassroomMerges != null)
                num += TelriRio2.Count(ClassroomMerges, item => IsPending(item.MergeResult));
            return num;
        }

        /// <summary>
        /// 构建班级
        /// </summary>
        /// <param name="container"></param>
        /// <param name="baseData"></param>
        private void BuildSquads(ImportDataContainerBaseData container, DataProviderBaseData baseData)
        {
            // Tracks the grade names already queued for creation within this container, so each
            // unknown grade is created once, however many squads refer to it.
            BaseSet20<string> treeSet = new RBTreeSet20<string>();
            foreach (var item in SquadMerges)
            {
                // Rows marked IsSame, Unknown or with one of the pending states produce no entity,
                // so they cause no database operation.
                if (item.MergeResult != DataMergeResult.ToAdd &&
                    item.MergeResult != DataMergeResult.ToUpdate &&
                    item.MergeResult != DataMergeResult.ToDelete)
                    continue;

                var kv_entity = new KeyValue<DbCrud, EnVCSquad>()
                {
                    Value = new EnVCSquad()
                    {
                        Name = item.NewValue.Name,
                        ShortName = item.NewValue.ShortName,
                        Sequence = item.NewValue.Sequence
                    }
                };

                // Create entries carry no AutoId. Update and delete entries take it from OldValue,
                // which is set only for rows that were matched against the database.
                if (item.MergeResult == DataMergeResult.ToAdd)
                {
                    kv_entity.Key = DbCrud.Create;
                }
                else if (item.MergeResult == DataMergeResult.ToDelete)
                {
                    kv_entity.Key = DbCrud.Delete;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                else if (item.MergeResult == DataMergeResult.ToUpdate)
                {
                    kv_entity.Key = DbCrud.Update;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }

                // A squad with an empty grade name is still added, but with neither GradeName nor
                // GradeId set.
                if (!string.IsNullOrEmpty(item.NewValue.GradeName))
                {
                    //年级赋值
                    var _grade = baseData.TryGetGrade(item.NewValue.GradeName);
                    // When the grade is not found in the loaded base data, the squad carries only
                    // the grade name, leaving the new grade to be linked by name. Three squads all
                    // naming the same unknown grade produce three squads with that GradeName and a
                    // single Create entry for the grade.
                    if (_grade == null)
                    {
                        kv_entity.Value.GradeName = item.NewValue.GradeName;
                        if (!treeSet.Contains(item.NewValue.GradeName))
                        {
                            //新增的年级
                            container.GradeList.Add(new KeyValue<DbCrud, EnVCGrade>()
                            {
                                Key = DbCrud.Create,
                                Value = new EnVCGrade() { Name = item.NewValue.GradeName }
                            });
                            treeSet.Add(item.NewValue.GradeName);
                        }
                    }
                    else
                        kv_entity.Value.GradeId = _grade.AutoId;
                }
                // The squad is added whether its grade was found, queued for creation or left
                // empty.
                container.SquadList.Add(kv_entity);
            }
        }

        /// <summary>
        /// 构建科目
        /// </summary>
        /// <param name="container"></param>
        /// <param name="baseData"></param>
        private void BuildSubjects(ImportDataContainerBaseData container, DataProviderBaseData baseData)
        {
            // Subjects map field for field onto EnVCSubject, using the same rule for choosing the
            // operation as squads.
            foreach (var item in SubjectMerges)
            {
                if (item.MergeResult != DataMergeResult.ToAdd &&
                    item.MergeResult != DataMergeResult.ToUpdate &&
                    item.MergeResult != DataMergeResult.ToDelete)
                    continue;

                var kv_entity = new KeyValue<DbCrud, EnVCSubject>()
                {
                    Value = new EnVCSubject()
                    {
                        Name = item.NewValue.Name,
                        ShortName = item.NewValue.ShortName,
                        Sequence = item.NewValue.Sequence
                    }
                };

                if (item.MergeResult == DataMergeResult.ToAdd)
                {
                    kv_entity.Key = DbCrud.Create;
                }
                else if (item.MergeResult == DataMergeResult.ToDelete)
                {
                    kv_entity.Key = DbCrud.Delete;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                else if (item.MergeResult == DataMergeResult.ToUpdate)
                {
                    kv_entity.Key = DbCrud.Update;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                container.SubjectList.Add(kv_entity);
            }
        }

        /// <summary>
        /// 构建教师
        /// </summary>
        /// <param name="container"></param>
        /// <param name="baseData"></param>
        private void BuildTeachers(ImportDataContainerBaseData container, DataProviderBaseData baseData)
        {
            // Teachers keep MainSubject as stored text, without resolving it to a subject id.
            foreach (var item in TeacherMerges)
            {
                if (item.MergeResult != DataMergeResult.ToAdd &&
                    item.MergeResult != DataMergeResult.ToUpdate &&
                    item.MergeResult != DataMergeResult.ToDelete)
                    continue;

                var kv_entity = new KeyValue<DbCrud, EnVCTeacher>()
                {
                    Value = new EnVCTeacher()
                    {
                        Name = item.NewValue.Name,
                        MainSubject = item.NewValue.MainSubject,
                        Sequence = item.NewValue.Sequence
                    }
                };

                if (item.MergeResult == DataMergeResult.ToAdd)
                {
                    kv_entity.Key = DbCrud.Create;
                }
                else if (item.MergeResult == DataMergeResult.ToDelete)
                {
                    kv_entity.Key = DbCrud.Delete;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                else if (item.MergeResult == DataMergeResult.ToUpdate)
                {
                    kv_entity.Key = DbCrud.Update;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                container.TeacherList.Add(kv_entity);
            }
        }

        /// <summary>
        /// 构建教室
        /// </summary>
        /// <param name="container"></param>
        /// <param name="baseData"></param>
        private void BuildClassrooms(ImportDataContainerBaseData container, DataProviderBaseData baseData)
        {
            foreach (var item in ClassroomMerges)
            {
                if (item.MergeResult != DataMergeResult.ToAdd &&
                    item.MergeResult != DataMergeResult.ToUpdate &&
                    item.MergeResult != DataMergeResult.ToDelete)
                    continue;

                // IsShare is true only when the imported type text exactly equals the literal. Any
                // other value, including null, stores a classroom that is not shared.
                var kv_entity = new KeyValue<DbCrud, EnVCClassroom>()
                {
                    Value = new EnVCClassroom()
                    {
                        Name = item.NewValue.Name,
                        Sequence = item.NewValue.Sequence,
                        IsShare = item.NewValue.TheTypeText == "共享"
                    }
                };

                if (item.MergeResult == DataMergeResult.ToAdd)
                {
                    kv_entity.Key = DbCrud.Create;
                }
                else if (item.MergeResult == DataMergeResult.ToDelete)
                {
                    kv_entity.Key = DbCrud.Delete;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                else if (item.MergeResult == DataMergeResult.ToUpdate)
                {
                    kv_entity.Key = DbCrud.Update;
                    kv_entity.Value.AutoId = item.OldValue.Value.AutoId;
                }
                container.ClassroomList.Add(kv_entity);
            }
        }

        /// <summary>
        /// 设置数据库预加载数据并重新对比
        /// </summary>
        internal void SetExisting(BaseDataSnapshot existing)
        {
            // The imported rows in Incoming are kept, and only the comparison target changes.
            _db = existing;
            // The rows are rebuilt from the imported data first, so every row is compared again
            // against the new snapshot.
            _Init();
            _LoadData();
            ReFirstLoad();
        }

        #endregion 公开函数
    }
}
