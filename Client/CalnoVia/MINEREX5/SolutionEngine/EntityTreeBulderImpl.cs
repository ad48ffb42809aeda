/*
 * Builds the trees of lessons, grade lessons, squads, subjects, teachers, classrooms, resources
 * and exam rooms that callers show in selection lists, schedule lists, rule lists and data export.
 * Every entity is read through the managers reachable from ThisModule. Each builder returns an
 * EntityTreeNode whose child nodes are categories, grades, areas or rule groups, and whose
 * MemberList holds EntityIdf references. The EntityTreeTarget decides filtering: ScheduleList and
 * Export keep only entities some lesson uses and tag squads and teachers with their current
 * manager, while AbsRuleMngSltMember keeps rule groups that other targets hide or drop. The squad,
 * subject and teacher builders record ids already placed in groups, so a trailing "[所有]" node
 * gathers the rest, and the composite builders at the end stack several single-kind trees under
 * one root.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

using Data.Common;
using Data.Exam;
using TorsaRen.Extend;


namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 实体树生成器之实现类
    /// </summary>
    public class EntityTreeBulderImpl
    {
        /// <summary>
        /// Holds the engine whose lesson, base-data and rule managers every builder reads. The
        /// constructor sets it, and nothing in this class changes it afterwards.
        /// </summary>
        internal ISolutionEngine ThisModule { get; private set; }

        /// <summary>
        /// 课程：年级/副科|课程名称
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileLessonTree()
        {
            // Lessons are first bucketed by lesson category. A lesson with LessonCategoryId 0, or
            // whose category lookup returns null, goes into a bucket keyed by an EntityIdf named
            // "[所有]".
            EntityTreeNode root = new EntityTreeNode() { Name = "单科课程", Nodes = new List<EntityTreeNode>() };
            SortedDictionary<EntityIdf, IList<EnVCLesson>> dicLesson = new SortedDictionary<EntityIdf, IList<EnVCLesson>>();
            foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
            {
                // LessonCategoryId 0 means no category, so no lookup is made for it.
                EnVCLessonCategory category = (lesson.LessonCategoryId == 0 ? null : this.ThisModule.LessonMng.GetLessonCategory(lesson.LessonCategoryId));
                EntityIdf categoryEntityIdf = (category != null ? new EntityIdf(category) : new EntityIdf { Name = "[所有]" });
                // Appends to an existing bucket or starts a new one-element list. Each bucket is
                // later turned into one category subtree by _buileLessonTree.
                if (dicLesson.ContainsKey(categoryEntityIdf))
                    dicLesson[categoryEntityIdf].Add(lesson);
                else
                    dicLesson.Add(categoryEntityIdf, new List<EnVCLesson> { lesson });
            }
            foreach (var item in dicLesson)
                root.Nodes.Add(_buileLessonTree(item.Key, item.Value));
            // With a single bucket the category level is dropped and the root takes that
            // category's grade nodes directly. With two or more, the category nodes are ordered by
            // Sequence, so categories with Sequence "2" and "1" end up as the "1" node first.
            if (root.Nodes.Count == 1)   //如果只有1课程类,则不显示课程类
                root.Nodes = root.Nodes[0].Nodes;
            else
                root.Nodes = root.Nodes.OrderBy(x => x.Sequence).ToList();
            return root;
        }

        /// <summary>
        /// 课程：[分类]年级/副科|课程名称
        /// </summary>
        /// <param name="categoryEntityIdf"></param>
        /// <param name="lessonList"></param>
        /// <returns></returns>
        private EntityTreeNode _buileLessonTree(EntityIdf categoryEntityIdf, IList<EnVCLesson> lessonList)
        {
            // The returned node stands for one category and copies its name and sequence. Its
            // children are built below from the two-level map.
            EntityTreeNode retNode = new EntityTreeNode
            {
                Name = categoryEntityIdf.Name
                ,
                Sequence = categoryEntityIdf.Sequence
                ,
                Nodes = new List<EntityTreeNode>()
            };

            // Maps each (grade, subject label) pair to its lessons. Lessons without a grade lesson
            // or grade fall under a "[所有]" grade key.
            DoubleKeyRBTree<EntityIdf, EntityIdf, IList<EnVCLesson>> subjectLessonDict = new DoubleKeyRBTree<EntityIdf, EntityIdf, IList<EnVCLesson>>();
            foreach (var lesson in lessonList)
            {
                // GradeLessonId 0 means no grade lesson. A missing grade lesson also leaves grade
                // null, which selects the "[所有]" fallback on the next lines.
                EnVCGradeLesson gradeLesson = (lesson.GradeLessonId == 0 ? null : this.ThisModule.LessonMng.GetGradeLesson(lesson.GradeLessonId));
                EnVCGrade grade = (gradeLesson == null ? null : this.ThisModule.BaseDataMng.GradeAndSquadMng.GetGrade(gradeLesson.GradeId));
                EntityIdf gradeEntityIdf = (grade != null ? new EntityIdf(grade) : new EntityIdf { Name = "[所有]" });
                // Selective lessons get no subject lookup. They are labelled by their
                // LessonAlias, so lessons with the same alias share one subject node.
                EnVCSubject subject = (lesson.CombinedKind == LessonCombinedKind.Selective ? null : this.ThisModule.BaseDataMng.SubjectMng.GetSubject(lesson.Subject1Id));
                // A non-selective lesson whose subject lookup returns null is also labelled by its
                // LessonAlias.
                EntityIdf subjectEntityIdf = (subject != null ? new EntityIdf(subject) : new EntityIdf { Name = lesson.LessonAlias });
                if (subjectLessonDict.ContainsKey(gradeEntityIdf, subjectEntityIdf))
                    subjectLessonDict[gradeEntityIdf, subjectEntityIdf].Add(lesson);
                else
                    subjectLessonDict.Add(gradeEntityIdf, subjectEntityIdf, new List<EnVCLesson> { lesson });
            }
            // Each0 walks the map by its first key, the grade, and each item's Value yields
            // subject keys with their lesson lists. So subjectNode here is a grade node, and its
            // children are subject nodes.
            foreach (var subjectLessonItem in subjectLessonDict.Each0())
            {
                EntityTreeNode subjectNode = new EntityTreeNode
                {
                    Name = subjectLessonItem.Key.Name
                    ,
                    Sequence = subjectLessonItem.Key.Sequence
                    ,
                    Nodes = new List<EntityTreeNode>()
                };

                foreach (var lessonItem in subjectLessonItem.Value)
                {
                    // Leaf node for one subject label within the grade. Its MemberList gets one
                    // EntityIdf per lesson sharing this grade and label.
                    EntityTreeNode lessonNode = new EntityTreeNode
                    {
                        Name = lessonItem.Key.Name
                        ,
                        Sequence = lessonItem.Key.Sequence
                        ,
                        MemberList = new List<EntityIdf>()
                    };
                    foreach (var lesson in lessonItem.Value)
                        lessonNode.MemberList.Add(new EntityIdf(lesson));
                    subjectNode.Nodes.Add(lessonNode);
                }

                // Subject nodes within a grade are ordered by Sequence. OrderBy is stable, so
                // equal sequences keep the map's iteration order.
                subjectNode.Nodes = subjectNode.Nodes.OrderBy(x => x.Sequence).ToList();


                retNode.Nodes.Add(subjectNode);
            }
            // Grade nodes within the category are ordered the same way before the category node is
            // returned.
            retNode.Nodes = retNode.Nodes.OrderBy(x => x.Sequence).ToList();

            return retNode;
        }

        /// <summary>
        /// 年级课程：课程类/课程名称|年级名称
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileGradeLessonTree()
        {
            // Grade lessons are grouped by (lesson category, grade). The category falls back to
            // "[所有]" as in BuileLessonTree, while the grade key is built straight from GetGrade
            // for the grade lesson's GradeId.
            EntityTreeNode root = new EntityTreeNode() { Name = "年级课程", Nodes = new List<EntityTreeNode>() };
            DoubleKeyRBTree<EntityIdf, EntityIdf, IList<EnVCGradeLesson>> dicSubjectGrade = new DoubleKeyRBTree<EntityIdf, EntityIdf, IList<EnVCGradeLesson>>();
            foreach (var gradeLesson in this.ThisModule.LessonMng.ListGradeLesson())
            {
                EnVCLessonCategory category = (gradeLesson.LessonCategoryId == 0 ? null : this.ThisModule.LessonMng.GetLessonCategory(gradeLesson.LessonCategoryId));
                EntityIdf categoryEntityIdf = (category != null ? new EntityIdf(category) : new EntityIdf { Name = "[所有]" });
                EntityIdf gradeEntityIdf = new EntityIdf(this.ThisModule.BaseDataMng.GradeAndSquadMng.GetGrade(gradeLesson.GradeId));
                if (dicSubjectGrade.ContainsKey(categoryEntityIdf, gradeEntityIdf))
                    dicSubjectGrade[categoryEntityIdf, gradeEntityIdf].Add(gradeLesson);
                else
                    dicSubjectGrade.Add(categoryEntityIdf, gradeEntityIdf, new List<EnVCGradeLesson> { gradeLesson });
            }
            // Outer items are categories, the first key. Each yields grade keys with their grade
            // lessons, so the tree is category, then grade, then grade-lesson members.
            foreach (var subjectGradeItem in dicSubjectGrade.Each0())
            {
                EntityTreeNode subjectNode = new EntityTreeNode
                {
                    Name = subjectGradeItem.Key.Name
                    ,
                    Sequence = subjectGradeItem.Key.Sequence
                    ,
                    Nodes = new List<EntityTreeNode>()
                };
                foreach (var gradeLessonItem in subjectGradeItem.Value)
                {
                    EntityTreeNode gradeLessonNode = new EntityTreeNode
                    {
                        Name = gradeLessonItem.Key.Name
                        ,
                        Sequence = gradeLessonItem.Key.Sequence
                        ,
                        MemberList = new List<EntityIdf>()
                    };

                    // Each member points at the grade lesson but carries its subject's name and
                    // sequence. The leaf therefore shows subject names, and the following sort
                    // orders members by subject sequence.
                    foreach (var gradeLesson in gradeLessonItem.Value)
                    {
                        var subject = this.ThisModule.BaseDataMng.SubjectMng.GetSubject(gradeLesson.SubjectId);
                        gradeLessonNode.MemberList.Add(new EntityIdf(gradeLesson) { Name = subject.Name, Sequence = subject.Sequence});
                    }
                    gradeLessonNode.MemberList = gradeLessonNode.MemberList.OrderBy(x => x.Sequence).ToList();
                    subjectNode.Nodes.Add(gradeLessonNode);
                }
                // Grade nodes inside a category are ordered by Sequence before the category node
                // is added.
                subjectNode.Nodes = subjectNode.Nodes.OrderBy(x => x.Sequence).ToList();
                root.Nodes.Add(subjectNode);
            }
            // As in BuileLessonTree, a single category is collapsed so the root lists its grade
            // nodes directly. Several categories are sorted by Sequence.
            if (root.Nodes.Count == 1)   //如果只有1课程类,则不显示课程类
                root.Nodes = root.Nodes[0].Nodes;
            else
                root.Nodes = root.Nodes.OrderBy(x => x.Sequence).ToList();

            return root;
        }

        /// <summary>
        /// Stores the engine used by all builders. Every builder dereferences ThisModule, so it
        /// must be given a non-null engine.
        /// </summary>
        public EntityTreeBulderImpl(ISolutionEngine thisModule)
        {
            this.ThisModule = thisModule;
        }


        /// <summary>
        /// 班级：班级类/班级
        /// </summary>
        /// <param name="target"></param>
        /// <param name="squadIds"></param>
        /// <returns></returns>
        public EntityTreeNode BuileSquadTree(EntityTreeTarget target, List<long> squadIds = null)
        {
            EntityTreeNode root = new EntityTreeNode() { Name = "班级/小组", Nodes = new List<EntityTreeNode>() };
            // The set of squad ids allowed into the tree. Null means no filtering, and every later
            // check treats null as "allow all".
            ISet20<long> hadDefSquads = null;
            // For ScheduleList and Export, the filter is the set of squads that appear in any lesson. An
            // uncombined lesson adds Squad1Id, and a combined one adds every squad it lists.
            if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
            {
                // Being a set, it stores a squad used by many lessons only once.
                hadDefSquads = new RBTreeSet20<long>();
                foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
                    if (lesson.CombinedKind == LessonCombinedKind.Standard)
                        hadDefSquads.Add(lesson.Squad1Id);
                    else
                        foreach (var squadId in lesson.EachSquadId())
                            hadDefSquads.Add(squadId);
                // Intersects the lesson squads with the caller's squadIds, so squadIds can narrow
                // the list but never add a squad that no lesson uses. Example: lessons use squads
                // {1,2,3} and squadIds is [2,5], so only squad 2 remains.
                if ((squadIds != null) && (squadIds.Count > 0))
                {
                    List<long> lessonSquadId = hadDefSquads.Where(item => squadIds.Contains(item)).Select(item => item).ToList();
                    hadDefSquads = new RBTreeSet20<long>();
                    foreach (long squadId in lessonSquadId)
                    {
                        hadDefSquads.Add(squadId);
                    }
                }
            }
            // For the other targets, a non-empty squadIds becomes the filter as is. A null or
            // empty list leaves hadDefSquads null, so every squad is shown.
            if ((hadDefSquads == null) && (squadIds != null) && (squadIds.Count > 0))
            {
                hadDefSquads = new RBTreeSet20<long>();

                foreach (var squadId in squadIds)
                    hadDefSquads.Add(squadId);
            }
            // Records every squad placed under a grade or a rule group. The final "[所有]" node
            // takes only squads missing from this set.
            ISet20<long> hadBindSquads = new RBTreeSet20<long>();
            //班级类
            foreach (var grade in this.ThisModule.BaseDataMng.GradeAndSquadMng.ListGrade())
            {
                // The grade node is created lazily on the first squad that passes the filter, so
                // grades with no shown squads get no node. ListSquad is scanned once per grade.
                EntityTreeNode gradeNode = null;
                foreach (var squad in this.ThisModule.BaseDataMng.GradeAndSquadMng.ListSquad())
                {
                    if (squad.GradeId == grade.AutoId)
                    {
                        if ((hadDefSquads == null) || (hadDefSquads.Contains(squad.AutoId)))
                        {
                            if (gradeNode == null)
                            {
                                gradeNode = new EntityTreeNode()
                                {
                                    Value = new EntityIdf(grade)
                                    ,
                                    Name = grade.Name
                                    ,
                                    MemberList = new List<EntityIdf>()
                                };
                                root.Nodes.Add(gradeNode);
                            }
                            // A squad bound under its grade is left out of "[所有]", but it can
                            // still appear again as a member of a rule group below.
                            hadBindSquads.Add(squad.AutoId);

                            EntityIdf entityIdf = new EntityIdf(squad);

                            // Only the ScheduleList and Export trees show the current manager, appended to
                            // the name as "[当前:name]". The name change lives only in this
                            // EntityIdf.
                            if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
                            {
                                var mgr = this.ThisModule.LessonMng.GetDataProvider().TryGetManagerByEntity(entityIdf, ThisModule.BaseDataMng.GetDataProvider());
                                if (mgr != null)
                                {
                                    entityIdf.Name = entityIdf.Name + "[当前:" + mgr.Name + "]";
                                }
                            }
                            // For targets other than ScheduleList and Export, the squad's own name
                            // is used unchanged.
                            gradeNode.MemberList.Add(entityIdf);
                        }
                    }
                }
            }
            // Rule groups for EnVCSquad become extra top-level nodes after the grade nodes. Their
            // Value points at the group, as grade nodes point at their grade.
            foreach (var item in this.ThisModule.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCSquad)))
            {
                // Rule groups flagged IsInvalidAtSltAndOutput are skipped everywhere except the
                // AbsRuleMngSltMember target.
                if ((target == EntityTreeTarget.AbsRuleMngSltMember) || (!item.IsInvalidAtSltAndOutput))
                {
                    EntityTreeNode mixningNode = new EntityTreeNode()
                    {
                        Value = new EntityIdf(item)
                        ,
                        Name = item.Name
                        ,
                        MemberList = new List<EntityIdf>()
                    };
                    var idfList = this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item);
                    // A group with no members at all is skipped for every target, including
                    // AbsRuleMngSltMember. Only groups emptied by the filter get the
                    // AbsRuleMngSltMember exception.
                    if (idfList.Count != 0)
                    {
                        foreach (var entityIdf in this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item))
                        {
                            if ((hadDefSquads == null) || (hadDefSquads.Contains(entityIdf.EntityId)))
                            {
                                // Binding happens before the manager lookup, so any squad shown in
                                // a group is excluded from "[所有]".
                                hadBindSquads.Add(entityIdf.EntityId);

                                if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
                                {
                                    var mgr = this.ThisModule.LessonMng.GetDataProvider().TryGetManagerByEntity(entityIdf, ThisModule.BaseDataMng.GetDataProvider());
                                    if (mgr != null)
                                    {
                                        // For group members the tagged name goes onto the entity
                                        // fetched from the base-data provider, and a new EntityIdf
                                        // is built from that entity.
                                        var entity = ThisModule.BaseDataMng.GetDataProvider().GetEntity(entityIdf);
                                        entity.Name = entity.Name + "[当前:" + mgr.Name + "]";
                                        mixningNode.MemberList.Add(new EntityIdf(entity));
                                    }
                                    else
                                        mixningNode.MemberList.Add(entityIdf);

                                }
                                else
                                {
                                    mixningNode.MemberList.Add(entityIdf);
                                }

                            }
                        }
                        // For AbsRuleMngSltMember, a group is kept even when the filter removed all its
                        // members. Other targets drop such a group.
                        if ((target == EntityTreeTarget.AbsRuleMngSltMember) || (mixningNode.MemberList.Count > 0))
                        {
                            // GetEntity resolves members back to entities, keeps non-empty names
                            // such as the tagged ones, and orders them by entity Sequence.
                            mixningNode.MemberList = this.GetEntity(mixningNode.MemberList);
                            root.Nodes.Add(mixningNode);
                        }
                    }
                }
            }
            // Catch-all node for squads that pass the filter but sit in no grade node or shown
            // rule group. It is omitted when empty.
            EntityTreeNode squadNode = new EntityTreeNode()
            {
                Name = "[所有]"
                ,
                MemberList = new List<EntityIdf>()
            };
            foreach (var squad in this.ThisModule.BaseDataMng.GradeAndSquadMng.ListSquad())
            {
                if ((hadDefSquads == null) || (hadDefSquads.Contains(squad.AutoId)))
                {
                    // Every filtered squad of a listed grade was bound above, so this keeps only
                    // squads whose GradeId matches no grade from ListGrade and that belong to no
                    // shown rule group.
                    if (!hadBindSquads.Contains(squad.AutoId))
                    {
                        EntityIdf entityIdf = new EntityIdf(squad);
                        if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
                        {
                            var mgr = this.ThisModule.LessonMng.GetDataProvider().TryGetManagerByEntity(entityIdf, ThisModule.BaseDataMng.GetDataProvider());
                            if (mgr != null)
                            {
                                entityIdf.Name = entityIdf.Name + "[当前:" + mgr.Name + "]";
                            }
                        }
                        squadNode.MemberList.Add(entityIdf);
                    }
                }
            }
            if (squadNode.MemberList.Count > 0)
                root.Nodes.Add(squadNode);
            return root;
        }

        /// <summary>
        /// 获取EntityIdf 列表
        /// </summary>
        /// <param name="ilist"></param>
        /// <returns></returns>
        private IList<EntityIdf> GetEntity(IList<EntityIdf> ilist)
        {
            // Each EntityIdf is resolved to its base-data entity by comparing EntityTypeName with
            // the simple name of one of five entity types. Ids of other types, and ids the Try
            // lookups do not find, are dropped from the result.
            List<IRootEntity> list = new List<IRootEntity>();
            DataProviderBaseData baseDataProvider = ThisModule.BaseDataMng.GetDataProvider();
            foreach (EntityIdf item in ilist)
            {
                IRootEntity ir = null;
                if (item.EntityTypeName == typeof(EnVCSquad).Name)
                {
                    ir = baseDataProvider.TryGetSquad(item.EntityId);
                }
                else if (item.EntityTypeName == typeof(EnVCTeacher).Name)
                {
                    ir = baseDataProvider.TryGetTeacher(item.EntityId);
                }
                else if (item.EntityTypeName == typeof(EnVCSubject).Name)
                {
                    ir = baseDataProvider.TryGetSubject(item.EntityId);
                }
                else if (item.EntityTypeName == typeof(EnVCClassroom).Name)
                {
                    ir = baseDataProvider.TryGetClassroom(item.EntityId);
                }
                else if (item.EntityTypeName == typeof(EnVCResource).Name)
                {
                    ir = baseDataProvider.TryGetResource(item.EntityId);
                }

                if ( ir != null)
                {
                    // A non-empty Name on the incoming EntityIdf, such as one carrying a
                    // "[当前:...]" tag, is copied onto the resolved entity before it is wrapped
                    // again. An empty name keeps the entity's own.
                    if (!string.IsNullOrEmpty(item.Name))
                    {
                        ir.Name = item.Name;
                    }
                    list.Add(ir);
                }
            }
            // Members come back sorted by the entities' Sequence rather than in group order, as
            // freshly built EntityIdf values.
            return  list.OrderBy(x => x.Sequence).Select(x => new EntityIdf(x)).ToList();
        }

        /// <summary>
        /// 学科：分类/学科
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public EntityTreeNode BuileSubjectTree(EntityTreeTarget target)
        {
            EntityTreeNode root = new EntityTreeNode() { Name = "学科", Nodes = new List<EntityTreeNode>() };
            ISet20<long> hadDefSubjects = null;
            // For ScheduleList and Export, the filter holds the subjects used by any lesson. Other
            // targets leave it null and show every subject.
            if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
            {
                hadDefSubjects = new RBTreeSet20<long>();
                foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
                {
                    // Selective and delamination lessons can cover several subjects, so all of them
                    // count. Every other kind counts only Subject1Id.
                    if ((lesson.CombinedKind == LessonCombinedKind.Delamination) || (lesson.CombinedKind == LessonCombinedKind.Selective))
                        foreach (var subjectId in lesson.EachSubjectId())
                            hadDefSubjects.Add(subjectId);
                    else
                        hadDefSubjects.Add(lesson.Subject1Id);
                }
            }
            // Records subjects placed in a shown rule group. The "[所有]" node below lists only
            // subjects missing from this set.
            ISet20<long> hadBindSubjects = new RBTreeSet20<long>();
            // Each EnVCSubject rule group becomes a top-level node, subject to the
            // IsInvalidAtSltAndOutput rule shared with the squad tree.
            foreach (var item in this.ThisModule.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCSubject)))
            {
                if ((target == EntityTreeTarget.AbsRuleMngSltMember) || (!item.IsInvalidAtSltAndOutput))
                {
                    EntityTreeNode mixningNode = new EntityTreeNode()
                    {
                        Value = new EntityIdf(item)
                        ,
                        Name = item.Name
                        ,
                        MemberList = new List<EntityIdf>()
                    };
                    var idfList = this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item);
                    // Groups with no members at all are skipped for every target.
                    if (idfList.Count != 0)
                    {
                        foreach (var entityIdf in this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item))
                        {
                            if ((hadDefSubjects == null) || (hadDefSubjects.Contains(entityIdf.EntityId)))
                            {
                                hadBindSubjects.Add(entityIdf.EntityId);
                                mixningNode.MemberList.Add(entityIdf);
                            }
                        }
                        // As for squads, AbsRuleMngSltMember keeps groups emptied by the filter and other
                        // targets drop them.
                        if ((target == EntityTreeTarget.AbsRuleMngSltMember) || (mixningNode.MemberList.Count > 0))
                        {
                            mixningNode.MemberList = this.GetEntity(mixningNode.MemberList);
                            root.Nodes.Add(mixningNode);
                        }
                    }
                }
            }
            // Catch-all for filtered subjects in no shown group. Example: lessons use subjects 1,
            // 2 and 3 and one group holds 2, so "[所有]" lists 1 and 3. It is omitted when empty.
            EntityTreeNode subjectNode = new EntityTreeNode()
            {
                Name = "[所有]"
                ,
                MemberList = new List<EntityIdf>()
            };
            foreach (var item in this.ThisModule.BaseDataMng.SubjectMng.ListSubject())
            {
                if ((hadDefSubjects == null) || (hadDefSubjects.Contains(item.AutoId)))
                {
                    if (!hadBindSubjects.Contains(item.AutoId))
                        subjectNode.MemberList.Add(new EntityIdf(item));
                }
            }
            if (subjectNode.MemberList.Count > 0)
                root.Nodes.Add(subjectNode);
            return root;
        }

        /// <summary>
        /// 教师：分类/教师
        /// 行政类/行政人员
        /// 教研员/学科教师
        /// 备课老师/授课教师
        /// </summary>
        /// <param name="target"></param>
        /// <param name="teacherType"></param>
        /// <returns></returns>
        public EntityTreeNode BuileTeacherTree(EntityTreeTarget target, TeacherType teacherType = TeacherType.HasLesson)
        {
            // 多情况，根据全名载入老师列表
            return target == EntityTreeTarget.AbsRuleMngList ? TeacherTreeInFullName(teacherType) : TeacherTreeInGeneral(target, teacherType);
        }

        #region ..教师树（旧版）

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="entityTreeTarget"></param>
        /// <param name="teacherType"></param>
        /// <returns></returns>
        private EntityTreeNode TeacherTreeInGeneral(EntityTreeTarget entityTreeTarget, TeacherType teacherType)
        {
            EntityTreeNode root = new EntityTreeNode() { Name = "教师", Nodes = new List<EntityTreeNode>() };
            ISet20<long> hadDefTeachers = null;
            // For ScheduleList and Export, the filter holds lesson teachers. An uncombined lesson
            // adds Teacher1Id only when it is positive, and a combined one adds every id from
            // EachTeacherId.
            if ((entityTreeTarget == EntityTreeTarget.ScheduleList) || (entityTreeTarget == EntityTreeTarget.Export))
            {
                hadDefTeachers = new RBTreeSet20<long>();
                foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
                    if (lesson.CombinedKind == LessonCombinedKind.Standard)
                    {
                        if (lesson.Teacher1Id > 0)
                            hadDefTeachers.Add(lesson.Teacher1Id);
                    }
                    else
                        foreach (var teacherId in lesson.EachTeacherId())
                            hadDefTeachers.Add(teacherId);
            }
            // Only teachers placed in rule groups are recorded here. The 行政人员 and subject nodes
            // below do not add to it.
            ISet20<long> hadBindTeachers = new RBTreeSet20<long>();
            foreach (var item in this.ThisModule.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher)))
            {
                // Invalid-flagged groups are shown only for AbsRuleMngSltMember, as in the squad
                // and subject trees.
                if ((entityTreeTarget == EntityTreeTarget.AbsRuleMngSltMember) || (!item.IsInvalidAtSltAndOutput))
                {
                    EntityTreeNode mixningNode = new EntityTreeNode()
                    {
                        Value = new EntityIdf(item)
                        ,
                        Name = item.Name
                        ,
                        MemberList = new List<EntityIdf>()
                    };
                    // Groups with no members at all are skipped for every target.
                    var idfList = this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item);
                    if (idfList.Count != 0)
                    {
                        foreach (var entityIdf in this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item))
                        {
                            if ((hadDefTeachers == null) || (hadDefTeachers.Contains(entityIdf.EntityId)))
                            {
                                hadBindTeachers.Add(entityIdf.EntityId);

                                if ((entityTreeTarget == EntityTreeTarget.ScheduleList) || (entityTreeTarget == EntityTreeTarget.Export))
                                {
                                    // TryGetManagerOfList can return several managers, and all
                                    // their names are joined with commas into one tag. Example:
                                    // managers A and B give "name[当前:A,B]".
                                    var idflist = this.ThisModule.LessonMng.GetDataProvider().TryGetManagerOfList(entityIdf, ThisModule.BaseDataMng.GetDataProvider());
                                    if ((idflist != null) && (idflist.Count > 0))
                                    {
                                        var entity =
                                        ThisModule.BaseDataMng.GetDataProvider().GetEntity(entityIdf);
                                        entity.Name = entity.Name + "[当前:" + string.Join(",", (from m in idflist select m.Name).ToArray())
                                            + "]";
                                        mixningNode.MemberList.Add(new EntityIdf(entity));
                                    }
                                    else
                                        mixningNode.MemberList.Add(entityIdf);

                                }
                                else
                                {
                                    mixningNode.MemberList.Add(entityIdf);
                                }
                            }
                        }
                        // AbsRuleMngSltMember keeps groups emptied by the filter, and other
                        // targets drop them. Kept members are re-resolved and sorted by GetEntity.
                        if ((entityTreeTarget == EntityTreeTarget.AbsRuleMngSltMember) || (mixningNode.MemberList.Count > 0))
                        {
                            mixningNode.MemberList = this.GetEntity(mixningNode.MemberList);
                            root.Nodes.Add(mixningNode);
                        }
                    }
                }
            }

            #region 行政人员

            // The 行政人员 node lists classroom managers, then resource managers, each tagged with the
            // classroom or resource name in brackets. It is built for every target except
            // AbsRuleMngSltMember and is omitted when empty.
            if (entityTreeTarget != EntityTreeTarget.AbsRuleMngSltMember)
            {
                EntityTreeNode mixningNode = new EntityTreeNode()
                {
                    Name = "行政人员"
                    ,
                    MemberList = new List<EntityIdf>()
                };

                foreach (var classAndManager in ThisModule.LessonMng.ListClassroomManager())
                {
                    // A null Value means the classroom has no manager, so it is skipped. A teacher
                    // who manages two places appears twice, once per place, and is not bound, so
                    // it can also show under "[所有]".
                    if (classAndManager.Value != null && (hadDefTeachers == null || hadDefTeachers.Contains(classAndManager.Value.AutoId)))
                    {
                        var teacherEntityIdf = new EntityIdf(classAndManager.Value);
                        teacherEntityIdf.Name = teacherEntityIdf.Name + "[" + classAndManager.Key.Name + "]";
                        mixningNode.MemberList.Add(teacherEntityIdf);
                    }
                }

                foreach (var resourceAndManager in ThisModule.LessonMng.ListResourceManager())
                {
                    if (resourceAndManager.Value != null && (hadDefTeachers == null || hadDefTeachers.Contains(resourceAndManager.Value.AutoId)))
                    {
                        var teacherEntityIdf = new EntityIdf(resourceAndManager.Value);
                        teacherEntityIdf.Name = teacherEntityIdf.Name + "[" + resourceAndManager.Key.Name + "]";
                        mixningNode.MemberList.Add(teacherEntityIdf);
                    }
                }

                if (mixningNode.MemberList.Count > 0)
                {
                    root.Nodes.Add(mixningNode);
                }
            }

            #endregion

            #region 课程
            //根据课程加入

            if (entityTreeTarget != EntityTreeTarget.AbsRuleMngSltMember)
            {
                // Maps each subject id to the set of teachers who teach it in some lesson, and
                // each entry becomes one subject node.
                Dictionary<long, HashSet20<long>> dictSbjtoTs = new Dictionary<long, HashSet20<long>>();

                foreach (var enVCLesson in this.ThisModule.LessonMng.ListLesson())
                {
                    // An uncombined lesson with a positive Teacher1Id pairs it with Subject1Id. A
                    // combined lesson pairs every subject it lists with every teacher it lists, so
                    // subjects {S1,S2} and teachers {T1,T2} put both teachers under both subjects.
                    if (enVCLesson.CombinedKind == LessonCombinedKind.Standard)
                    {
                        if (enVCLesson.Teacher1Id > 0)
                        {
                            HashSet20<long> sbj;
                            if (!dictSbjtoTs.TryGetValue(enVCLesson.Subject1Id, out sbj))
                            {
                                sbj = new HashSet20<long>();
                                dictSbjtoTs.Add(enVCLesson.Subject1Id, sbj);
                            }

                            sbj.Add(enVCLesson.Teacher1Id);
                        }
                    }
                    else
                    {
                        // A combined lesson that lists subjects but no teachers still creates the
                        // subject entry, which yields a subject node with no members.
                        foreach (var sbjid in enVCLesson.EachSubjectId())
                        {
                            HashSet20<long> sbj;
                            if (!dictSbjtoTs.TryGetValue(sbjid, out sbj))
                            {
                                sbj = new HashSet20<long>();
                                dictSbjtoTs.Add(sbjid, sbj);
                            }
                            foreach (var ti in enVCLesson.EachTeacherId())
                            {
                                sbj.Add(ti);
                            }
                        }
                    }
                }

                //加入
                var mixningNodeList = new List<EntityTreeNode>();
                // Subject nodes are not filtered by hadDefTeachers and not recorded in
                // hadBindTeachers, so their teachers can also show in a rule group and in "[所有]".
                foreach (var sbjt in dictSbjtoTs)
                {
                    var sbj = ThisModule.BaseDataMng.SubjectMng.GetSubject(sbjt.Key);
                    EntityTreeNode mixningNode = new EntityTreeNode()
                    {
                        Name = sbj.Name,
                        Sequence = sbj.Sequence,
                        Value = new EntityIdf(sbj),
                        MemberList = new List<EntityIdf>()
                    };
                    foreach (long ti in sbjt.Value)
                    {
                        var tea = new EntityIdf(ThisModule.BaseDataMng.TeacherMng.GetTeacher(ti));

                        // These members get the manager tag for every target that reaches this
                        // section, not only ScheduleList and Export.
                        var idflist = this.ThisModule.LessonMng.GetDataProvider().TryGetManagerOfList(tea, ThisModule.BaseDataMng.GetDataProvider());
                        if ((idflist != null) && (idflist.Count > 0))
                        {
                            tea.Name = tea.Name + "[当前:" + string.Join(",", (from m in idflist select m.Name).ToArray())
                                + "]";
                        }

                        mixningNode.MemberList.Add(tea);
                    }
                    // Teachers inside a subject node are ordered by Sequence, and the subject
                    // nodes themselves are added in subject Sequence order below.
                    mixningNode.MemberList = mixningNode.MemberList.OrderBy(x => x.Sequence).ToList();

                    mixningNodeList.Add(mixningNode);
                }
                foreach (var mixningNode in mixningNodeList.OrderBy(x => x.Sequence))
                {
                    root.Nodes.Add(mixningNode);
                }

            }
            #endregion

            // Catch-all for filtered teachers in no shown rule group, drawn from
            // ListTeacher(TeacherType.All). It is omitted when empty.
            EntityTreeNode teacherNode = new EntityTreeNode()
            {
                Name = "[所有]"
                ,
                MemberList = new List<EntityIdf>()
            };
            foreach (var teacher in this.ThisModule.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All))
            {
                if ((hadDefTeachers == null) || (hadDefTeachers.Contains(teacher.AutoId)))
                {
                    if (!hadBindTeachers.Contains(teacher.AutoId))
                    {
                        EntityIdf entityIdf = new EntityIdf(teacher);

                        teacherNode.MemberList.Add(entityIdf);
                    }
                }
            }
            if (teacherNode.MemberList.Count > 0)
                root.Nodes.Add(teacherNode);

            #region...离职教师标识

            {
                //准备构造器
                var convictLizhi = (from m in this.ThisModule.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(m => m.InJobStatus == 1) select m.AutoId).ToList();
                // convictLizhi holds the ids of teachers whose InJobStatus is 1. convictHadLesson
                // holds the ids found in the lessons' ExTeacherIdList values.
                var convictHadLesson = (from m in this.ThisModule.LessonMng.ListLesson().SelectAny(m => m.ExTeacherIdList) select m).ToList();

                // When both lists are non-empty they are split. With status-1 ids {4,7} and lesson
                // ids {7,9}, convictLizhi becomes {4} and convictHadLesson {7}, so lesson ids not
                // marked status 1 drop out. If either list is empty, convictHadLesson is cleared
                // and convictLizhi keeps every status-1 id.
                if (convictLizhi.Count > 0 && convictHadLesson.Count > 0)
                {
                    // This Where is only run by the ToList after convictHadLesson has been
                    // reassigned. The result is the same, because the new list keeps every
                    // status-1 id that the old one had.
                    var convictLizhiUnNom = convictLizhi.Where(m => !convictHadLesson.Contains(m));
                    convictHadLesson = convictLizhi.Where(m => convictHadLesson.Contains(m)).ToList();

                    convictLizhi = convictLizhiUnNom.ToList();
                }
                else
                    convictHadLesson.Clear();

                //全面筛选

                if (convictLizhi.Count > 0 || convictHadLesson.Count > 0)
                {

                    // Every top-level node's members are checked. For any teacherType other than
                    // All, teachers in convictLizhi are removed outright.
                    foreach (var item in root.Nodes)
                    {
                        if (teacherType != TeacherType.All)
                        {
                            // Removal runs over a ToList copy, because MemberList cannot change
                            // while it is being enumerated.
                            var baseRemoveList = item.MemberList.Where(ii => convictLizhi.Contains(ii.EntityId)).ToList();
                            foreach (var item2 in baseRemoveList)
                                item.MemberList.Remove(item2);
                        }

                        // Resigned teachers with lessons are removed for InJob. For every
                        // other type they stay, with "<离职>" appended to their name. The ToList
                        // copy allows removal while iterating.
                        foreach (var ii in item.MemberList.Where(ii => convictHadLesson.Contains(ii.EntityId)).ToList())
                        {
                            if (teacherType == TeacherType.InJob)
                                item.MemberList.Remove(ii);
                            else
                                ii.Name += "<离职>";
                        }
                    }
                }
            }

            #endregion

            return root;
        }

        /// <summary>
        /// 老师停用、离职、授课列表
        /// </summary>
        /// <param name="teacherType"></param>
        /// <returns></returns>
        private EntityTreeNode TeacherTreeInFullName(TeacherType teacherType)
        {
            // Builds the teacher tree for AbsRuleMngList. It applies no lesson filter and no
            // manager tags, and gathers teachers from rule groups, meetings and main subjects.
            var result = new EntityTreeNode { Name = "教师" };
            result.Nodes = new List<EntityTreeNode>();
            // Records teachers placed in groups, meeting nodes and subject nodes. "[所有]" takes
            // only the rest.
            ISet20<long> hadBindTeachers = new RBTreeSet20<long>();

            // 行政类/行政人员

            EntityTreeNode mixningNode = null;

            // Members arrive group by group, and one node stays open until a member from a group
            // with a different name arrives. So consecutive groups with the same name merge into
            // one node that keeps the first group's Value.
            foreach (var item in this.ThisModule.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher)))
            {
                // Invalid rule groups are always skipped here. This tree has no AbsRuleMngSltMember
                // exception.
                if (!item.IsInvalidAtSltAndOutput)
                {
                    var idfList = this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item);

                    // A group with no members adds nothing and does not close the open node.
                    if (idfList.Count != 0)
                    {
                        foreach (var entityIdf in this.ThisModule.RlnAndRuleMng._ListEntityIdfOfGroupOfRule(item))
                        {
                            hadBindTeachers.Add(entityIdf.EntityId);

                            if (mixningNode == null)
                            {
                                mixningNode = new EntityTreeNode
                                {
                                    Value = new EntityIdf(item),
                                    Name = item.Name,
                                    MemberList = new List<EntityIdf>()
                                };
                            }
                            else if (mixningNode.Name != item.Name)
                            {
                                // Closing a node re-resolves its members through GetEntity, which
                                // sorts them by entity Sequence.
                                mixningNode.MemberList = GetEntity(mixningNode.MemberList);
                                result.Nodes.Add(mixningNode);

                                mixningNode = new EntityTreeNode
                                {
                                    Value = new EntityIdf(item),
                                    Name = item.Name,
                                    MemberList = new List<EntityIdf>()
                                };
                            }

                            mixningNode.MemberList.Add(entityIdf);
                        }
                    }
                }
            }

            // Flushes the last open group node, which the loop never closes itself.
            if (mixningNode != null)
            {
                mixningNode.MemberList = GetEntity(mixningNode.MemberList);
                result.Nodes.Add(mixningNode);
            }

            #region 会议成员

            {
                foreach (var enVCMeetingEx in this.ThisModule.LessonMng.ListMeeting())
                {
                    // A meeting becomes a node when it is not flagged IsInvalidAtSltAndOutput and
                    // lists at least one id in ExMembeies.
                    if (!enVCMeetingEx.IsInvalidAtSltAndOutput && enVCMeetingEx.ExMembeies != null && enVCMeetingEx.ExMembeies.Count > 0)
                    {
                        mixningNode = new EntityTreeNode { Value = new EntityIdf(enVCMeetingEx), Name = enVCMeetingEx.Name, MemberList = new List<EntityIdf>() };

                        foreach (var ii in enVCMeetingEx.ExMembeies)
                        {
                            // Meeting members are bound, so they leave "[所有]". Their EntityIdf is
                            // built from the teacher type and id alone.
                            hadBindTeachers.Add(ii);
                            mixningNode.MemberList.Add(new EntityIdf(typeof(EnVCTeacher), ii));
                        }

                        if (mixningNode.MemberList.Count > 0)
                        {
                            // Meeting members are ordered by Sequence before the node is added.
                            mixningNode.MemberList = mixningNode.MemberList.OrderBy(x => x.Sequence).ToList();
                            result.Nodes.Add(mixningNode);
                        }
                    }
                }
            }

            #endregion

            #region 课程

            // 根据主教学科加入
            {
                // Each subject lists every teacher whose MainSubject text contains the subject's
                // name, under "学科老师 - " plus that name.
                foreach (var itemSubject in ThisModule.BaseDataMng.SubjectMng.ListSubject())
                {
                    var sbjtTs = new List<EnVCTeacher>();

                    foreach (var item in ThisModule.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All))
                    {
                        // This is a substring test, so one teacher can land under several
                        // subjects. For example, MainSubject "AB" matches subjects named "A" and
                        // "B".
                        if (!string.IsNullOrEmpty(item.MainSubject) && item.MainSubject.Contains(itemSubject.Name))
                        {
                            hadBindTeachers.Add(item.AutoId);
                            sbjtTs.Add(item);
                        }
                    }

                    if (sbjtTs.Count > 0)
                    {
                        //加入

                        EntityTreeNode mixningNode2 = new EntityTreeNode
                        {
                            Name = "学科老师 - " + itemSubject.Name,
                            MemberList = new List<EntityIdf>()
                        };

                        foreach (var tii in sbjtTs)
                        {
                            mixningNode2.MemberList.Add(new EntityIdf(tii));
                        }
                        result.Nodes.Add(mixningNode2);
                    }
                }
            }
            #endregion

            {
                // Catch-all for teachers in no group, meeting or subject node. It is omitted when
                // empty.
                EntityTreeNode teacherNode = new EntityTreeNode
                {
                    Name = "[所有]"
                    ,
                    MemberList = new List<EntityIdf>()
                };
                foreach (var teacher in this.ThisModule.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All))
                {
                    if (!hadBindTeachers.Contains(teacher.AutoId))
                    {
                        EntityIdf entityIdf = new EntityIdf(teacher);

                        teacherNode.MemberList.Add(entityIdf);
                    }
                }
                if (teacherNode.MemberList.Count > 0)
                    result.Nodes.Add(teacherNode);
            }


            #region 离职教师标识

            {
                //准备构造器
                var convictLizhi = (from m in this.ThisModule.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(m => m.InJobStatus == 1) select m.AutoId).ToList();
                // The same split of convictLizhi and convictHadLesson as in TeacherTreeInGeneral,
                // applied to this tree's nodes.
                var convictHadLesson = (from m in this.ThisModule.LessonMng.ListLesson().SelectAny(m => m.ExTeacherIdList) select m).ToList();

                if (convictLizhi.Count > 0 && convictHadLesson.Count > 0)
                {
                    var convictLizhiUnNom = convictLizhi.Where(m => !convictHadLesson.Contains(m));
                    convictHadLesson = convictLizhi.Where(m => convictHadLesson.Contains(m)).ToList();

                    convictLizhi = convictLizhiUnNom.ToList();
                }
                else
                    convictHadLesson.Clear();

                //全面筛选

                if (convictLizhi.Count > 0 || convictHadLesson.Count > 0)
                {

                    // For types other than All, convictLizhi members are removed. Then
                    // convictHadLesson members are removed for InJob, or get "<离职>" appended for
                    // any other type.
                    foreach (var item in result.Nodes)
                    {
                        if (teacherType != TeacherType.All)
                        {
                            var baseRemoveList = item.MemberList.Where(ii => convictLizhi.Contains(ii.EntityId)).ToList();
                            foreach (var item2 in baseRemoveList)
                                item.MemberList.Remove(item2);
                        }

                        foreach (var ii in item.MemberList.Where(ii => convictHadLesson.Contains(ii.EntityId)).ToList())
                        {
                            if (teacherType == TeacherType.InJob)
                                item.MemberList.Remove(ii);
                            else
                                ii.Name += "<离职>";
                        }
                    }
                }
            }

            #endregion

            return result;
        }

        #endregion

        /// <summary>
        /// 教学场所：分类/教学场所
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public EntityTreeNode BuileClassroomTree(EntityTreeTarget target)
        {
            EntityTreeNode root = new EntityTreeNode() { Name = "教学场所", Nodes = new List<EntityTreeNode>() };
            ISet20<long> hadDefClassroom = null;
            // For ScheduleList and Export, only classrooms used by a lesson are listed. An uncombined lesson
            // adds Classroom1Id only when it is positive.
            if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
            {
                // For ScheduleList and Export, only classrooms used by a lesson are kept. A
                // combined lesson adds every id from EachClassroomId.
                hadDefClassroom = new RBTreeSet20<long>();
                foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
                    if (lesson.CombinedKind == LessonCombinedKind.Standard)
                    {
                        if (lesson.Classroom1Id > 0)
                            hadDefClassroom.Add(lesson.Classroom1Id);
                    }
                    else
                        foreach (var classroomId in lesson.EachClassroomId())
                            hadDefClassroom.Add(classroomId);
            }
            List<EntityTreeNode> lstClassroom = new List<EntityTreeNode>();
            foreach (var classroom in this.ThisModule.BaseDataMng.AreaAndClassroomMng.ListClassroom())
            {
                // This condition holds only for Export, so only the export tree skips shared
                // classrooms. ScheduleList and the other targets keep them.
                if (target != EntityTreeTarget.ScheduleList && target == EntityTreeTarget.Export && classroom.IsShare)
                    continue;

                if ((hadDefClassroom == null) || (hadDefClassroom.Contains(classroom.AutoId)))
                {
                    // Classrooms are grouped into one node per area. An existing node is found by
                    // its SimpleName, otherwise a new node named after AreaName is added.
                    EntityTreeNode classroomNode = lstClassroom.FirstOrDefault(item => item.SimpleName == classroom.AreaName);
                    if (classroomNode == null)
                    {
                        classroomNode = new EntityTreeNode
                        {
                            Name = classroom.AreaName,
                            MemberList = new List<EntityIdf>()
                        };
                        lstClassroom.Add(classroomNode);
                    }
                    classroomNode.MemberList.Add(new EntityIdf(classroom));
                }
            }
            // Each area node takes its Sequence from the area looked up by name. A node whose area
            // is not found keeps its default Sequence.
            foreach (var item in lstClassroom)
            {
                EnVCArea area = this.ThisModule.BaseDataMng.AreaAndClassroomMng.GetArea(item.Name);
                if (area != null)
                    item.Sequence = area.Sequence;
            }
            // Area nodes with a Sequence come first, ordered by it. Sequence is a string here, so
            // "10" sorts before "9".
            lstClassroom = lstClassroom.OrderBy(x => x.Sequence).ToList();
            foreach (var item in lstClassroom)
            {
                if (!string.IsNullOrEmpty(item.Sequence))
                    root.Nodes.Add(item);
            }
            EntityTreeNode otherNode = null;
            // Area nodes without a Sequence follow in name order. The one whose SimpleName is
            // empty is held back to be added last.
            lstClassroom = lstClassroom.OrderBy(x => x.Name).ToList();
            foreach (var item in lstClassroom)
            {
                if (string.IsNullOrEmpty(item.Sequence))
                {
                    if (string.IsNullOrEmpty(item.SimpleName))
                        otherNode = item;
                    else
                        root.Nodes.Add(item);
                }
            }
            if (otherNode != null)
            {
                // The held-back node is renamed "[默认]", or "[所有]" when it holds as many classrooms
                // as ListClassroom returns, for example 12 of 12.
                otherNode.Name = "[默认]";
                if (otherNode.MemberList.Count == this.ThisModule.BaseDataMng.AreaAndClassroomMng.ListClassroom().Count)
                    otherNode.Name = "[所有]";
                root.Nodes.Add(otherNode);
            }
            return root;
        }

        /// <summary>
        /// 资源：资源
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public EntityTreeNode BuileResourceTree(EntityTreeTarget target)
        {
            // Resources form one flat MemberList on the root, with no child nodes.
            EntityTreeNode root = new EntityTreeNode() { Name = "教学资源", MemberList = new List<EntityIdf>() };
            ISet20<long> hadDefResource = null;
            // For ScheduleList and Export, only resources used by a lesson are kept. An uncombined
            // lesson adds Resource1Id only when it is positive.
            if ((target == EntityTreeTarget.ScheduleList) || (target == EntityTreeTarget.Export))
            {
                hadDefResource = new RBTreeSet20<long>();
                foreach (var lesson in this.ThisModule.LessonMng.ListLesson())
                    if (lesson.CombinedKind == LessonCombinedKind.Standard)
                    {
                        if (lesson.Resource1Id > 0)
                            hadDefResource.Add(lesson.Resource1Id);
                    }
                    else
                        foreach (var resourceId in lesson.EachResourceId())
                            hadDefResource.Add(resourceId);
            }
            foreach (var resource in this.ThisModule.BaseDataMng.ResourceMng.ListResource())
            {
                // As with classrooms, this holds only for Export, so only the export tree skips
                // shared resources.
                if (target != EntityTreeTarget.ScheduleList && target == EntityTreeTarget.Export && resource.IsShare)
                    continue;

                if ((hadDefResource == null) || (hadDefResource.Contains(resource.AutoId)))
                {
                    root.MemberList.Add(new EntityIdf(resource));
                }
            }
            return root;
        }

        /// <summary>
        /// 数据导出/导入专用
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForExport()
        {
            // The export root stacks the squad, teacher and classroom trees built for Export. No
            // subject tree is included.
            EntityTreeNode root = new EntityTreeNode
            {
                Name = "数据导出根节点"
                ,
                Nodes = new List<EntityTreeNode>()
            };
            root.Nodes.Add(this.BuileSquadTree(EntityTreeTarget.Export));
            root.Nodes.Add(this.BuileTeacherTree(EntityTreeTarget.Export));
            root.Nodes.Add(this.BuileClassroomTree(EntityTreeTarget.Export));
            return root;
        }

        /// <summary>
        /// 排课列表专用
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForScheduleList()
        {
            // The schedule-list root stacks squad, teacher, subject and classroom trees, each
            // filtered to what the lessons use.
            EntityTreeNode root = new EntityTreeNode {
                Name = "排课列表专用"
                ,
                Nodes = new List<EntityTreeNode>()
            };
            root.Nodes.Add(this.BuileSquadTree(EntityTreeTarget.ScheduleList));
            root.Nodes.Add(this.BuileTeacherTree(EntityTreeTarget.ScheduleList));
            root.Nodes.Add(this.BuileSubjectTree(EntityTreeTarget.ScheduleList));
            root.Nodes.Add(this.BuileClassroomTree(EntityTreeTarget.ScheduleList));
            return root;
        }

        /// <summary>
        /// 班级：班级类/班级
        /// </summary>
        /// <param name="squadIds"></param>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForSquadList(List<long> squadIds = null)
        {
            // AbsRuleMngSltMember keeps empty and invalid-flagged squad groups and adds no manager
            // tags. A non-empty squadIds becomes the filter as is.
            return this.BuileSquadTree(EntityTreeTarget.AbsRuleMngSltMember, squadIds);
        }

        /// <summary>
        /// 教师：分类/教师
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForTeacherList()
        {
            // For AbsRuleMngSltMember, TeacherTreeInGeneral skips the 行政人员 and subject nodes and
            // applies no lesson filter. With HasLesson, convictLizhi teachers are removed and
            // convictHadLesson teachers get "<离职>" appended.
            return this.BuileTeacherTree(EntityTreeTarget.AbsRuleMngSltMember, TeacherType.HasLesson);
        }

        /// <summary>
        /// 考场列表
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForExamRoomList()
        {
            // Exam rooms go into the MemberList of a single "考场" child node, and the root's own
            // MemberList stays empty.
            EntityTreeNode root = new EntityTreeNode
            {
                Name = "考场"
                ,
                Nodes = new List<EntityTreeNode>()
                ,
                MemberList = new List<EntityIdf>()
            };
            EntityTreeNode mixningNode = new EntityTreeNode
            {
                Name = "考场"
                ,
                Nodes = new List<EntityTreeNode>()
                ,
                MemberList = new List<EntityIdf>()
            };

            var lst = ThisModule.BaseDataMng.ExaminationMng.ExamRooms(false);

            foreach (var room in lst)
            {
                mixningNode.MemberList.Add(new EntityIdf(room));
            }

            root.Nodes.Add(mixningNode);
            return root;
        }

        /// <summary>
        /// 教学场所：分类/教学场所
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForClassroomList()
        {
            // AbsRuleMngSltMember applies no lesson filter and keeps shared classrooms.
            return this.BuileClassroomTree(EntityTreeTarget.AbsRuleMngSltMember);
        }

        /// <summary>
        /// 学科：分类/学科
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForSubjectList()
        {
            // AbsRuleMngSltMember shows every subject and keeps empty or invalid-flagged subject
            // groups.
            return this.BuileSubjectTree(EntityTreeTarget.AbsRuleMngSltMember);
        }


        /// <summary>
        /// 排点专用
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForProSchedule()
        {
            // Same as the schedule-list tree minus the subject tree. The root carries the same
            // name "排课列表专用".
            EntityTreeNode root = new EntityTreeNode
            {
                Name = "排课列表专用"
                ,
                Nodes = new List<EntityTreeNode>()
            };
            root.Nodes.Add(this.BuileSquadTree(EntityTreeTarget.ScheduleList));
            root.Nodes.Add(this.BuileTeacherTree(EntityTreeTarget.ScheduleList));
            root.Nodes.Add(this.BuileClassroomTree(EntityTreeTarget.ScheduleList));
            return root;
        }

        /// <summary>
        /// 规则列表专用
        /// </summary>
        /// <returns></returns>
        public EntityTreeNode BuileTreeForAbsRuleList()
        {
            // The rule-list root stacks the squad, subject, teacher and classroom trees, all built
            // for AbsRuleMngSltMember, so no tree is filtered by lessons.
            EntityTreeNode root = new EntityTreeNode
            {
                Name = "规则列表专用"
                ,
                Nodes = new List<EntityTreeNode>()
            };
            root.Nodes.Add(this.BuileSquadTree(EntityTreeTarget.AbsRuleMngSltMember));
            root.Nodes.Add(this.BuileSubjectTree(EntityTreeTarget.AbsRuleMngSltMember));
            root.Nodes.Add(this.BuileTeacherTree(EntityTreeTarget.AbsRuleMngSltMember));
            root.Nodes.Add(this.BuileClassroomTree(EntityTreeTarget.AbsRuleMngSltMember));
            return root;
        }
    }
}
