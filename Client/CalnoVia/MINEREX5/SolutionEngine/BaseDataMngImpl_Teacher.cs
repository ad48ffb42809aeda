/*
 * Keeps the client-side teacher buffer (Parent.ClientDataBuf.TeacherList) in step with the
 * business-logic store. Each add, delete or modify calls BizLogic first and touches the buffer and
 * Parent.IsModified only when that call reports success. Adding or modifying a teacher also brings
 * group-of-rule memberships in line with the comma-separated GroupNames. Reads work from the
 * buffer alone, match names case-insensitively and hand out Clone() results, except
 * ListTeacherBuf. The job-status filter is shared by QueryTeacher and ListTeacher.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// Teacher operations built on the parent's buffer and modules; holds no state of its own
    /// besides Parent.
    /// </summary>
    public class BaseDataMngImpl_Teacher
    {
        /// <summary>
        /// Owner whose ClientDataBuf, ThisModule, SubjectMng and IsModified every method here reads
        /// or writes.
        /// </summary>
        internal BaseDataMngImpl Parent { get; private set; }

        public BaseDataMngImpl_Teacher(BaseDataMngImpl parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// A new teacher must arrive with AutoId 0; a null or non-zero id throws rather than
        /// returning a failed result.
        /// </summary>
        public KeyText<EnVCTeacher> AddTeacher(EnVCTeacher value)
        {
            if (value == null || value.AutoId != 0) throw new Exception("data invalid");
            var existTeacher = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.TeacherList, value);
            // A false Key from the sequence validation stops the add before anything is written,
            // passing its Text through with a null entity.
            if (!existTeacher.Key) return new KeyText<EnVCTeacher>(null, existTeacher.Text);

            var result = Parent.ThisModule.BizLogic.BaseData.AddTeacher(value);
            // Only a non-null entity from the store is buffered, so a failed add leaves the buffer
            // and IsModified untouched.
            if (result.Key != null)
            {
                Parent.IsModified = true;
                Parent.ClientDataBuf.TeacherList.Add(result.Key);
            }

            // 创建教研组规则并加入该老师到此教研组
            if (result.Key != null && !string.IsNullOrEmpty(value.GroupNames))
            {
                // Distinct runs before Trim, so "A, A" keeps both entries, which trim to the same
                // name. The second pass then finds the rule already holding the teacher and adds
                // nothing.
                List<string> gns = value.GroupNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                gns = gns.Distinct().ToList();
                foreach (var gn in gns)
                {
                    var gn2 = gn.Trim();
                    var gur = new EnVCGroupOfRuleEx()
                    {
                        SolutionId = value.SolutionId,
                        MemberTypeName = EntityIdf.GetProtogenesisType(value.GetType()).Name,
                        Name = gn2
                    };     // 对类型Teacher进行分组的规则
                    // The lookup runs before the empty-name check. Its outcome is read from
                    // existGur.Key together with gur.HelperId, which the branch below expects to
                    // be positive when a matching rule was found.
                    var existGur = Parent.ThisModule.BizLogic.RlnAndRuleMng.ExistGroupOfRule(gur);
                    if (!string.IsNullOrEmpty(gn2))
                    {
                        // A false Key with a positive HelperId loads the rule by that id and
                        // appends the teacher only if no member already has its EntityId. Any
                        // other outcome creates a new rule whose only member is this teacher.
                        if (!existGur.Key && gur.HelperId > 0) // 根据HelperId确定唯一性
                        {
                            // 已经存在相同的分组规则
                            var existGur2 = Parent.ThisModule.RlnAndRuleMng.GetGroupOfRuleEx(gur.HelperId);
                            if (existGur2.Members.Count(item => item.EntityId == value.AutoId) == 0)
                            {
                                existGur2.Members.Add(new EntityIdf(value));
                                Parent.ThisModule.RlnAndRuleMng.ModifyGroupOfRule(existGur2);
                            }
                        }
                        else
                        {
                            gur.Members = new List<EntityIdf>() { new EntityIdf(value) };
                            Parent.ThisModule.RlnAndRuleMng.AddGroupOfRule(gur);
                        }
                    }
                }
            }
            // The clone of the stored entity goes back to the caller, not the instance that was
            // just put into the buffer.
            return new KeyText<EnVCTeacher>(result.Key == null ? null : result.Key.Clone(), result.Text);
        }

        /// <summary>
        /// Every item is checked for null and AutoId 0 before anything is written, so one bad item
        /// throws and nothing is added.
        /// </summary>
        public KeyText<bool> AddTeacherList(IList<EnVCTeacher> values)
        {
            if (values == null) throw new Exception("data invalid");
            foreach (EnVCTeacher item in values)
            {
                if (item == null || item.AutoId != 0) throw new Exception("data invalid");
            }

            var existTeacher = EntityCommonFun.ValidateAndLoadSequences(Parent.ClientDataBuf.TeacherList, values);
            if (!existTeacher.Key) return existTeacher;

            var results = new List<KeyText<EnVCTeacher>>();
            foreach (EnVCTeacher item in values)
            {
                results.Add(Parent.ThisModule.BizLogic.BaseData.AddTeacher(item));
            }

            // On a count mismatch the buffer is reloaded from the store and marked modified, since
            // some adds may already have gone through.
            if (results.Count != values.Count)
            {
                Parent.ReLoadClientDataBuf();
                Parent.IsModified = true;
                return new KeyText<bool>(false, "数据长度不匹配");
            }

            var addTeachers = 0;
            KeyText<EnVCTeacher> failPrompt = null;
            foreach (var result in results)
            {
                // Success here requires a positive AutoId as well as a non-null entity, which is
                // stricter than the single AddTeacher.
                if (result.Key != null && result.Key.AutoId > 0)
                {
                    Parent.IsModified = true;
                    Parent.ClientDataBuf.TeacherList.Add(result.Key);
                    addTeachers++;
                }
                else
                {
                    failPrompt = result;
                }
            }
            // Partial success still returns true. For example, 3 values with 2 stored gives
            // "需要添加3，成功添加2". Only zero successes returns false, carrying the last failure's text.
            var r = new KeyText<bool>(true, "需要添加"+values.Count+"，成功添加"+addTeachers);
            if (addTeachers == 0) r = new KeyText<bool>(false, failPrompt == null ? "数据长度不匹配" : failPrompt.Text);
            return r;
        }

        public KeyText<bool> DeleteTeacher(EnVCTeacher value)
        {
            // Deletion needs a stored teacher, i.e. a non-zero AutoId.
            if (value == null || value.AutoId == 0) throw new Exception("data invalid");
            // The buffered instance is looked up by AutoId so that this exact object can be
            // removed once the store confirms the delete.
            var enVCTeacher = Parent.ClientDataBuf.TeacherList.First(teacher => teacher.AutoId == value.AutoId);
            if (enVCTeacher == null) throw new Exception("根据AutoId未找到bufTeacher");
            var result = Parent.ThisModule.BizLogic.BaseData.DeleteTeacher(value);
            if (result.Key)
            {
                Parent.IsModified = true;
                Parent.ClientDataBuf.TeacherList.Remove(enVCTeacher);
            }
            return result;
        }

        public KeyText<bool> ModifyTeacher(EnVCTeacher value)
        {
            var enVCTeacher = value;
            if (enVCTeacher == null || enVCTeacher.AutoId == 0) throw new Exception("data invalid");
            // result is the buffered instance that receives the new values, not the outcome of the
            // store call.
            var result = Parent.ClientDataBuf.TeacherList.First(teacher => teacher.AutoId == enVCTeacher.AutoId);
            if (result == null) throw new Exception("根据AutoId未找到bufTeacher");
            var existTeacher = EntityCommonFun.ValidateAndLoadSequence(Parent.ClientDataBuf.TeacherList, enVCTeacher);
            if (!existTeacher.Key) return new KeyText<bool>(false, existTeacher.Text);
            KeyText<bool> r = Parent.ThisModule.BizLogic.BaseData.ModifyTeacher(enVCTeacher);

            // 关联关系转移
            if (r.Key)
            {
                Parent.IsModified = true;
                // Copies the incoming teacher's properties onto the buffered instance, so existing
                // references to it see the change.
                ExClone.CopyProperty(enVCTeacher, result, new string[0]);
                
                // 关联关系转移
                var relations = Parent.ThisModule.BizLogic.DbHelper.Query<EnVCEntityRelation>(new WhereList() { new WhereNodeInt("SolutionId", value.SolutionId), new WhereNodeString("ToEntityTypeName", typeof(EnVCTeacher).Name), new WhereNodeInt("ToEntityId", value.AutoId) });
                if (!string.IsNullOrEmpty(value.GroupNames))
                {
                    List<string> gns = value.GroupNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    gns = gns.Distinct().ToList();
                    // Collects the ids of rules named in GroupNames, including rules that already
                    // held the teacher, so those memberships are kept in the pruning pass below.
                    List<long> idsOfFormdedRules = new List<long>();
                    foreach (var gn in gns)
                    {
                        var gn2 = gn.Trim();
                        var gur = new EnVCGroupOfRuleEx()
                        {
                            SolutionId = value.SolutionId,
                            MemberTypeName = EntityIdf.GetProtogenesisType(value.GetType()).Name,
                            Name = gn2
                        };     // 对类型Teacher进行分组的规则
                        var existGur = Parent.ThisModule.BizLogic.RlnAndRuleMng.ExistGroupOfRule(gur);
                        if (!string.IsNullOrEmpty(gn2))
                        {
                            if (!existGur.Key && gur.HelperId > 0) // 根据HelperId确定唯一性
                            {
                                // 已经存在相同的分组规则
                                var existGur2 = Parent.ThisModule.RlnAndRuleMng.GetGroupOfRuleEx(gur.HelperId);
                                if (existGur2.Members.Count(item => item.EntityId == value.AutoId) == 0)
                                {
                                    existGur2.Members.Add(new EntityIdf(value));
                                    Parent.ThisModule.RlnAndRuleMng.ModifyGroupOfRule(existGur2);
                                    idsOfFormdedRules.Add(existGur2.AutoId);
                                }
                                else
                                {
                                    idsOfFormdedRules.Add(existGur2.AutoId);
                                }
                            }
                            else
                            {
                                gur.Members = new List<EntityIdf>() { new EntityIdf(value) };
                                var se = Parent.ThisModule.RlnAndRuleMng.AddGroupOfRule(gur).Key;
                                // A rule whose creation returns no entity is not recorded, so an
                                // older relation to a rule of that name could still be pruned.
                                if (se != null) idsOfFormdedRules.Add(se.AutoId);
                            }
                        }
                    }
                    // Removes the teacher from every related rule not named in GroupNames.
                    // Example: with GroupNames "A,B" and relations to A and C, only C loses the
                    // teacher. Only the first matching member is removed here.
                    foreach (var relation in relations)
                    {
                        if (!idsOfFormdedRules.Contains(relation.FromEntityId))
                        {
                            var gur = Parent.ThisModule.RlnAndRuleMng.GetGroupOfRuleEx(relation.FromEntityId);
                            if (gur != null&&gur.Members.Count(item => item.EntityId == value.AutoId) > 0)
                            {
                                if (gur.Members.FirstOrDefault(item => item.EntityId == value.AutoId) != null)
                                {
                                    gur.Members.Remove(gur.Members.FirstOrDefault(item => item.EntityId == value.AutoId));
                                    Parent.ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfRule(gur);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With GroupNames empty the teacher leaves every related rule, and all
                    // matching members are removed, not just the first.
                    foreach (var relation in relations)
                    {
                        var gur = Parent.ThisModule.RlnAndRuleMng.GetGroupOfRuleEx(relation.FromEntityId);
                        if (gur != null && gur.Members.Count(item => item.EntityId == value.AutoId) >= 1)
                        {
                            var delmembers = gur.Members.Where(item => item.EntityId == value.AutoId).ToList();
                            if (delmembers.Count > 0)
                            {
                                foreach (var delmember in delmembers)
                                    gur.Members.Remove(delmember);
                                Parent.ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfRule(gur);
                            }
                        }
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// value must not be null. Its trimmed, lower-cased name is compared with each buffered
        /// name, lower-cased but untrimmed, and a teacher with the same AutoId is excluded, so a
        /// record never clashes with itself.
        /// </summary>
        public bool IsExistTeacher(EnVCTeacher value)
        {
            var bufTeacher = value;
            string lower = ExString.SafeTrim(ExString.SafeToLower(bufTeacher.Name));
            return Parent.ClientDataBuf.TeacherList.Any(teacher => ExString.SafeToLower(teacher.Name) == lower && teacher.AutoId != bufTeacher.AutoId);
        }

        public EnVCTeacher GetTeacher(long autoId)
        {
            // Id 0 is treated as no teacher and returns null without searching.
            if (autoId == 0) return null;
            EnVCTeacher first = Parent.ClientDataBuf.TeacherList.FirstOrDefault(teacher => teacher.AutoId == autoId);
            return first == null ? null : first.Clone();
        }

        public EnVCTeacher GetTeacher(string name)
        {
            // The query is lower-cased and trimmed, but buffered names are only lower-cased, so a
            // stored name with surrounding spaces is not found.
            name = ExString.SafeTrim(ExString.SafeToLower(name));
            if (string.IsNullOrEmpty(name)) return null;
            EnVCTeacher first = Parent.ClientDataBuf.TeacherList.FirstOrDefault(teacher => ExString.SafeToLower(teacher.Name) == name);
            return first == null ? null : first.Clone();
        }

        /// <summary>
        /// 根据姓名或姓名拼音简写查找指定科目的可教班级的教师 赵、zhao、zh
        /// </summary>
        /// <param name="nameOrPy">姓名或姓名拼音简写，不区分大小写，不处理简体字繁体字</param>
        /// <param name="mainSubject">教师科目过滤</param>
        /// <param name="teacherType">教师工作性质</param>
        public IList<EnVCTeacher> QueryTeacher(string nameOrPy, EnVCSubject mainSubject, Data.Common.TeacherType teacherType = Data.Common.TeacherType.All)
        {
            // A subject with a positive id is swapped for the subject manager's copy. If that
            // lookup yields null, the subject filter is skipped altogether.
            if (mainSubject != null && mainSubject.AutoId > 0)
                mainSubject = Parent.SubjectMng.GetSubject(mainSubject.AutoId);

            nameOrPy = ExString.SafeTrim(ExString.SafeToLower(nameOrPy));
            List<EnVCTeacher> teachersTemp = Parent.ClientDataBuf.TeacherList;
            // Status filtering: All drops teachers with InJobStatus 1 unless some lesson's
            // ExTeacherIdList names them, InJob keeps only InJobStatus 0, and other values keep
            // everyone.
            if (teacherType == Data.Common.TeacherType.All)
            {
                // For All, departed teachers (InJobStatus 1) are hidden unless some lesson
                // still lists them in ExTeacherIdList.
                List<long> hasLessonTeachers = Parent.ThisModule.LessonMng.ListLesson().SelectAny(item => item.ExTeacherIdList).ToList();
                List<long> outJob = teachersTemp.Where(item => item.InJobStatus == 1).Select(item => item.AutoId).Where(item => !hasLessonTeachers.Contains(item)).ToList();
                teachersTemp = teachersTemp.Where(item => !outJob.Contains(item.AutoId)).ToList();
            }
            else if (teacherType == Data.Common.TeacherType.InJob)
                teachersTemp = teachersTemp.Where(item => item.InJobStatus == 0).ToList();

            List<EnVCTeacher> teacherList = new List<EnVCTeacher>();
            if (mainSubject != null)
            {
                // The subject match is a substring test, so "math" matches a MainSubject of
                // "math,physics". A subject whose name is empty matches no teacher and leaves the
                // result empty.
                string msName = ExString.SafeToLower(ExString.SafeTrim(mainSubject.Name));
                foreach (var item in teachersTemp)
                {
                    string mainSub = ExString.SafeToLower(ExString.SafeTrim(item.MainSubject));
                    if (!string.IsNullOrEmpty(mainSub) && !string.IsNullOrEmpty(msName) && mainSub.Contains(msName))
                        teacherList.Add(item);
                }
                teachersTemp = teacherList;
            }

            List<EnVCTeacher> teacherList2 = new List<EnVCTeacher>();
            foreach (var item in teachersTemp)
            {
                // An empty query after trimming returns every teacher that survived the filters.
                if (string.IsNullOrEmpty(nameOrPy))
                {
                    teacherList2.Add(item.Clone());
                    continue;
                }

                string itemName = ExString.SafeTrim(ExString.SafeToLower(item.Name));
                // A teacher with no name never matches a non-empty query. Otherwise either a
                // substring hit or a positive check from HzPyConvert, when one is set, admits the
                // teacher.
                if (!string.IsNullOrEmpty(itemName))
                    if (itemName.Contains(nameOrPy) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(itemName, nameOrPy, 1)))
                        teacherList2.Add(item.Clone());
            }
            // Results are clones ordered by Sequence, so callers can edit them without touching
            // the buffer.
            return teacherList2.OrderBy(teacher => teacher.Sequence).ToList();
        }

        /// <summary>
        /// The default argument is the enum's zero value, and it takes whichever branch below that
        /// value matches.
        /// </summary>
        public IList<EnVCTeacher> ListTeacher(Data.Common.TeacherType teacherType = default(Data.Common.TeacherType))
        {
            // Clones everything before filtering, so the buffer is never reordered or trimmed.
            List<EnVCTeacher> list = new List<EnVCTeacher>();
            foreach (EnVCTeacher item in Parent.ClientDataBuf.TeacherList)
            {
                list.Add(item.Clone());
            }
            // 所有老师，有课表课程项目课程绑定的教师或不离职的教师
            // 在职老师，排除离职老师
            if (teacherType == Data.Common.TeacherType.All)
            {
                List<long> hasLessonTeachers = Parent.ThisModule.LessonMng.ListLesson().SelectAny(item => item.ExTeacherIdList).ToList();
                List<long> outJob = list.Where(item => item.InJobStatus == 1).Select(item => item.AutoId).Where(item => !hasLessonTeachers.Contains(item)).ToList();
                list = list.Where(item => !outJob.Contains(item.AutoId)).ToList();
            }
            else if (teacherType == Data.Common.TeacherType.InJob)
                list = list.Where(item => item.InJobStatus == 0).ToList();

            return list.OrderBy(teacher => teacher.Sequence).ToList();
        }

        /// <summary>
        /// Returns the buffer list itself rather than copies, so any change a caller makes to it
        /// changes the buffer directly.
        /// </summary>
        public IList<EnVCTeacher> ListTeacherBuf()
        {
            return Parent.ClientDataBuf.TeacherList;
        }
    }
}
