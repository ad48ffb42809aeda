/*
 * Keeps a client-side cache of one solution's lesson data in ClientDataBuf: lessons, grade
 * lessons, lesson categories, meetings, pre-schedules, manager relations, locks and category time
 * cells. Most writes go to the business layer reached through ThisModule.BizLogic, and the cache
 * is patched only when that call reports success. The constructor fills the cache through
 * ReLoadClientDataBuf, so it must finish before any other member runs. Most read methods hand out
 * clones, while the "Buf" variants and GetLessonActs return cached objects themselves. Many writes
 * set IsModified and null LessonActList, so activity data has to be fetched again with
 * ReLoadActList before it is read.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 课程、备课等成员定义。
    /// </summary>
    public class LessonMngImpl
    {
        /// <summary>
        /// Engine that supplies the current Solution, BizLogic, BaseDataMng and RlnAndRuleMng for
        /// every call here. Only the constructor assigns it, and it must be set before
        /// ReLoadClientDataBuf runs, since that reads both Solution and BizLogic.
        /// </summary>
        internal ISolutionEngine ThisModule { get; private set; }
       
        /// <summary>
        /// 客户端的数据缓存区。
        /// </summary>
        public DataContainerLesson ClientDataBuf { get; set; }
        /// <summary>
        /// 是否修改了数据。
        /// </summary>
        public bool IsModified { get; set; }

        #region 班级管理
        /// <summary>
        /// 获取班级管理。
        /// </summary>
        public IList<KeyValue<EnVCSquad, EnVCTeacher>> ListSquadManager()
        {
            // Builds one entry per squad from the base-data squad list, in that list's order. Each
            // entry pairs the squad with its managing teacher, or with null when the squad has no
            // manager, so squads without any relation still appear.
            List<KeyValue<EnVCSquad, EnVCTeacher>> list = new List<KeyValue<EnVCSquad, EnVCTeacher>>();

            // Maps squad identifier to teacher identifier for squad-manager relations only. The
            // ContainsKey test keeps the first relation per squad. For example, cached relations
            // A→5 then A→7 leave A mapped to teacher 5.
            SortedDictionary<EntityIdf, EntityIdf> keyValue = new SortedDictionary<EntityIdf, EntityIdf>();
            foreach (EntityRelation entityRelation in this.ClientDataBuf.EntityManagerList)
                if (entityRelation.Kind == EntityRelationKind.SquadManger && !keyValue.ContainsKey(entityRelation.From))
                    keyValue.Add(entityRelation.From, entityRelation.To);
            foreach (EnVCSquad squad in this.ThisModule.BaseDataMng.GradeAndSquadMng.ListSquad())
            {
                KeyValue<EnVCSquad, EnVCTeacher> item = new KeyValue<EnVCSquad, EnVCTeacher>();
                item.Key = squad;

                // The lookup key is built from the squad the same way SetSquadManager builds the
                // From of each stored relation.
                EntityIdf entityIdf = new EntityIdf(squad);
                if (keyValue.ContainsKey(entityIdf))
                {
                    // A relation stored with a null target, as SetSquadManager keeps for a cleared
                    // squad, gives id 0. Id 0 yields a null teacher without calling GetTeacher.
                    long teacherId = keyValue[entityIdf] == null ? 0 : keyValue[entityIdf].EntityId;
                    item.Value = teacherId == 0 ? null : this.ThisModule.BaseDataMng.TeacherMng.GetTeacher(teacherId);
                }

                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 设置班级管理。
        /// </summary>
        public KeyText<bool> SetSquadManager(IList<KeyValue<EnVCSquad, EnVCTeacher>> Values)
        {
            // 准备参数
            // Squads with no teacher are sent with a null target, so their manager is cleared. In
            // SetClassroomManager and SetResourceManager, such pairs are dropped instead.
            List<EntityRelation> entityRelationList = new List<EntityRelation>();
            // Every submitted pair becomes a relation, so the BizLogic call and the cache both
            // receive the full list, cleared squads included.
            foreach (KeyValue<EnVCSquad, EnVCTeacher> keyValue in Values)
                entityRelationList.Add(new EntityRelation
                {
                    Kind = EntityRelationKind.SquadManger,
                    From = new EntityIdf(keyValue.Key),
                    To = keyValue.Value == null ? null : new EntityIdf(keyValue.Value),
                });
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.SetSquadManger(this.ThisModule.Solution, entityRelationList);
            // On failure the cache and IsModified stay as they were and only the BizLogic result
            // is returned.
            if (result.Key)
            {
                // 修改数据缓存
                foreach (EntityRelation entityRelation in entityRelationList)
                {
                    // For each submitted relation, one old cached relation of the same kind and
                    // squad is removed. All removals run before any addition, so a relation just
                    // added can't be matched and dropped by the removal for a later pair naming
                    // the same squad.
                    int index = this.ClientDataBuf.EntityManagerList.IndexOf
                        (a => 
                            (a.Kind == EntityRelationKind.SquadManger
                            && a.From == entityRelation.From));
                    if (index >= 0)
                        this.ClientDataBuf.EntityManagerList.RemoveAt(index);
                }
                foreach (EntityRelation entityRelation in entityRelationList)
                    this.ClientDataBuf.EntityManagerList.Add(entityRelation);

                this.IsModified = true;
                // Runs after the cache update because InitManagerGroup rebuilds the group from
                // ListSquadManager, which reads the cache.
                InitManagerGroup();
            }
            // 返回
            return result;
        }
        /// <summary>
        /// 初始化班级管理组的成员。
        /// </summary>
        public void InitManagerGroup()
        {
            // The group is rebuilt from the cache as it is when this runs, so it reflects the
            // assignments currently held in the cache.
            IList<KeyValue<EnVCSquad, EnVCTeacher>> list = ListSquadManager();
            // Drops squads without a manager and keeps each teacher once by AutoId. Example:
            // squads A and B managed by teacher 3 and squad C unmanaged give the member list [3].
            List<EnVCTeacher> teacherList = list.Select(a => a.Value).Where(item => item != null).Distinct(item => item.AutoId).ToList();
            // The group is found by its fixed name and the teacher member type. It is created when
            // absent; otherwise its member list is replaced wholesale, so teachers who no longer
            // manage any squad leave the group.
            EnVCGroupOfRule groupOfRule = ThisModule.RlnAndRuleMng.GetGroupOfRule("<班级管理组>", typeof(EnVCTeacher));
            if (groupOfRule == null)
            {
                EnVCGroupOfRuleEx teacherGroupEx = new EnVCGroupOfRuleEx();
                teacherGroupEx.SolutionId = ThisModule.Solution.AutoId;
                teacherGroupEx.Name = "<班级管理组>";
                teacherGroupEx.Members = teacherList.Select(item => new EntityIdf(item)).ToList();
                teacherGroupEx.MemberTypeName = typeof(EnVCTeacher).Name;
                ThisModule.RlnAndRuleMng.AddGroupOfRule(teacherGroupEx);
            }
            else
            {
                // The extended form is fetched by the group's AutoId because the plain group
                // returned by the lookup doesn't carry the member list.
                EnVCGroupOfRuleEx modifyGroupOfRuleEx = ThisModule.RlnAndRuleMng.GetGroupOfRuleEx(groupOfRule.AutoId);
                modifyGroupOfRuleEx.Members.Clear();
                modifyGroupOfRuleEx.Members = teacherList.Select(item => new EntityIdf(item)).ToList();
                ThisModule.RlnAndRuleMng.ModifyGroupOfRule(modifyGroupOfRuleEx);
            }
        }

        /// <summary>
        /// 初始化科目组的成员
        /// </summary>
        public void InitSubjectGroup()
        {
            // Teacher groups whose name equals a subject name are the only ones handled here. Each
            // matching group has its time-rule rows rewritten to the teacher-and-subject member
            // type keyed by that subject's id, and then the group is deleted.
            List<string> subjects = ThisModule.BaseDataMng.SubjectMng.ListSubject().Select(a => a.Name).ToList();
            IList<EnVCGroupOfRule> list = ThisModule.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher));
            list = list.Where(item => subjects.Contains(item.Name)).ToList();
            if (list.Count != 0)
            {
                foreach (EnVCGroupOfRule group in list)
                {
                    // A subject with the group's name is found, because the groups were filtered
                    // to subject names just above. Names are compared exactly, and the first
                    // subject with that name wins.
                    EnVCSubject subject = ThisModule.BaseDataMng.SubjectMng.ListSubject().FirstOrDefault(item => item.Name == group.Name);
                    // Writes straight to the database through DbHelper instead of through a
                    // BizLogic manager method. The filter names only the solution id and the
                    // member type, not the group.
                    ThisModule.BizLogic.RlnAndRuleMng.ThisModule.DbHelper.Update_Where<EnVCEntityTimeAbsRule>(new TorsaRen.Framework.Criterion.WhereList()
                        .Add(new TorsaRen.Framework.Criterion.WhereNodeInt("FSolutionId",group.SolutionId))
                        .Add(new TorsaRen.Framework.Criterion.WhereNodeString("FMemberTypeName","EnVCTeacher")),
                                new KeyValue<string, object>("FMemberTypeName", "EnVCTeacherAndSubject"),
                                new KeyValue<string, object>("FKeyValues", subject.AutoId));
                    ThisModule.RlnAndRuleMng.DeleteGroupOfRule(group);  
                }
            }
        }
        #endregion

        #region 教室管理
        /// <summary>
        /// 获取教室管理。
        /// </summary>
        public IList<KeyValue<EnVCClassroom, EnVCTeacher>> ListClassroomManager()
        {
            // Builds one entry per classroom from the base-data classroom list, paired with its
            // managing teacher or with null.
            List<KeyValue<EnVCClassroom, EnVCTeacher>> list = new List<KeyValue<EnVCClassroom, EnVCTeacher>>();

            // Keeps the first classroom-manager relation per classroom; later relations for the
            // same classroom are ignored.
            SortedDictionary<EntityIdf, EntityIdf> keyValue = new SortedDictionary<EntityIdf, EntityIdf>();
            foreach (EntityRelation entityRelation in this.ClientDataBuf.EntityManagerList)
                if (entityRelation.Kind == EntityRelationKind.ClassroomManger && !keyValue.ContainsKey(entityRelation.From))
                    keyValue.Add(entityRelation.From, entityRelation.To);
            foreach (EnVCClassroom classroom in this.ThisModule.BaseDataMng.AreaAndClassroomMng.ListClassroom())
            {
                KeyValue<EnVCClassroom, EnVCTeacher> item = new KeyValue<EnVCClassroom, EnVCTeacher>();
                item.Key = classroom;

                EntityIdf entityIdf = new EntityIdf(classroom);
                if (keyValue.ContainsKey(entityIdf))
                {
                    // A null relation target or a teacher id of 0 both leave the classroom without
                    // a teacher.
                    long teacherId = keyValue[entityIdf] == null ? 0 : keyValue[entityIdf].EntityId;
                    item.Value = teacherId == 0 ? null : this.ThisModule.BaseDataMng.TeacherMng.GetTeacher(teacherId);
                }

                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 设置教室管理。
        /// </summary>
        public KeyText<bool> SetClassroomManager(IList<KeyValue<EnVCClassroom, EnVCTeacher>> Values)
        {
            // 准备参数
            List<EntityRelation> entityRelationList = new List<EntityRelation>();
            // Pairs missing a classroom or a teacher are not sent, so the BizLogic call receives
            // only complete assignments.
            foreach (KeyValue<EnVCClassroom, EnVCTeacher> keyValue in Values)
                if(keyValue.Key != null && keyValue.Value != null)
                entityRelationList.Add(new EntityRelation
                {
                    Kind = EntityRelationKind.ClassroomManger,
                    From = new EntityIdf(keyValue.Key),
                    To = new EntityIdf(keyValue.Value),
                });
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.SetClassroomManger(this.ThisModule.Solution, entityRelationList);
            if (result.Key)
            {
                // 修改数据缓存
                foreach (EntityRelation entityRelation in entityRelationList)
                {
                    // Only classrooms present in the sent list lose their old cached relation. A
                    // classroom whose pair was dropped for having no teacher keeps whatever
                    // relation the cache already held.
                    int index = this.ClientDataBuf.EntityManagerList.IndexOf
                        (a => 
                            (a.Kind == EntityRelationKind.ClassroomManger
                            && a.From == entityRelation.From));
                    if (index >= 0)
                        this.ClientDataBuf.EntityManagerList.RemoveAt(index);
                }
                foreach (EntityRelation entityRelation in entityRelationList)
                    this.ClientDataBuf.EntityManagerList.Add(entityRelation);

                // Unlike SetSquadManager, no teacher group is rebuilt after classroom managers
                // change.
                this.IsModified = true;
            }
            // 返回
            return result;
        }
        #endregion
        #region 资源管理
        /// <summary>
        /// 获取资源管理。
        /// </summary>
        public IList<KeyValue<EnVCResource, EnVCTeacher>> ListResourceManager()
        {
            List<KeyValue<EnVCResource, EnVCTeacher>> list = new List<KeyValue<EnVCResource, EnVCTeacher>>();

            // Keeps the first resource-manager relation per resource from the cached relation
            // list.
            SortedDictionary<EntityIdf, EntityIdf> keyValue = new SortedDictionary<EntityIdf, EntityIdf>();
            foreach (EntityRelation entityRelation in this.ClientDataBuf.EntityManagerList)
                if (entityRelation.Kind == EntityRelationKind.ResourceManger && !keyValue.ContainsKey(entityRelation.From))
                    keyValue.Add(entityRelation.From, entityRelation.To);
            foreach (EnVCResource resource in this.ThisModule.BaseDataMng.ResourceMng.ListResource())
            {
                KeyValue<EnVCResource, EnVCTeacher> item = new KeyValue<EnVCResource, EnVCTeacher>();
                item.Key = resource;

                EntityIdf entityIdf = new EntityIdf(resource);
                if (keyValue.ContainsKey(entityIdf))
                {
                    // A null relation target or a teacher id of 0 both map to no teacher.
                    long teacherId = keyValue[entityIdf] == null ? 0 : keyValue[entityIdf].EntityId;
                    item.Value = teacherId == 0 ? null : this.ThisModule.BaseDataMng.TeacherMng.GetTeacher(teacherId);
                }

                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 设置资源管理。
        /// </summary>
        public KeyText<bool> SetResourceManager(IList<KeyValue<EnVCResource, EnVCTeacher>> Values)
        {
            // 准备参数
            List<EntityRelation> entityRelationList = new List<EntityRelation>();
            // Pairs missing a resource or a teacher are not sent.
            foreach (KeyValue<EnVCResource, EnVCTeacher> keyValue in Values)
                if (keyValue.Key != null && keyValue.Value != null)
                    entityRelationList.Add(new EntityRelation
                    {
                        Kind = EntityRelationKind.ResourceManger,
                        From = new EntityIdf(keyValue.Key),
                        To = new EntityIdf(keyValue.Value),
                    });
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.SetResourceManger(this.ThisModule.Solution, entityRelationList);
            if (result.Key)
            {
                // 修改数据缓存
                foreach (EntityRelation entityRelation in entityRelationList)
                {
                    // Old cached relations are removed only for resources in the sent list; all
                    // removals finish before the new relations are appended.
                    int index = this.ClientDataBuf.EntityManagerList.IndexOf
                        (a =>
                            (a.Kind == EntityRelationKind.ResourceManger
                            && a.From == entityRelation.From));
                    if (index >= 0)
                        this.ClientDataBuf.EntityManagerList.RemoveAt(index);
                }
                foreach (EntityRelation entityRelation in entityRelationList)
                    this.ClientDataBuf.EntityManagerList.Add(entityRelation);

                this.IsModified = true;
            }
            // 返回
            return result;
        }
        #endregion

        #region 会议-Meeting（维护会议时间列表）
        #region ListMeeting 获取所有会议。
        /// <summary>
        /// 获取所有会议。
        /// </summary>
        /// <returns></returns>
        public IList<EnVCMeetingEx> ListMeeting()
        {
            // Callers get clones, so editing a returned meeting doesn't touch the cache. OrderBy
            // is stable, so meetings with equal Sequence keep their cache order.
            List<EnVCMeetingEx> list = new List<EnVCMeetingEx>();
            foreach (EnVCMeetingEx item in this.ClientDataBuf.MeetingList)
                list.Add(item.Clone());
            return list.OrderBy(a => a.Sequence).ToList();
        }
        #endregion
        #region AddMeeting 添加会议。
        /// <summary>
        /// 添加会议。
        /// </summary>
        public KeyText<EnVCMeetingEx> AddMeeting(EnVCMeetingEx value)
        {
            // 检查参数
            if (value == null || value.AutoId != 0 || value.SolutionId != ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            var value2 = value.Clone();
            // 调用BizLogic处理
            KeyText<EnVCMeetingEx> result = this.ThisModule.BizLogic.MeetingMng.AddMeeting(value);
            // A null Key means BizLogic rejected the meeting; its Text is passed back as is and
            // the cache is left unchanged.
            if (result.Key == null)
                return result;
            // 修改客户端缓存
            this.ClientDataBuf.MeetingList.Add(result.Key);
            // The object returned by BizLogic, not the caller's argument, is what goes into the
            // cache.
            this.IsModified = true;
            // 返回
            return result;
        }
        #endregion
        #region DeleteMeeting 删除会议。
        /// <summary>
        /// 删除会议。
        /// </summary>
        public KeyText<bool> DeleteMeeting(EnVCMeeting value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // Looks the meeting up in the cache before calling BizLogic, so an id the client
            // doesn't know fails with an exception before anything is sent.
            EnVCMeetingEx enVcMeetingEx = this.ClientDataBuf.MeetingList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (enVcMeetingEx == null)
                throw new Exception("客户端与服务器端不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.MeetingMng.DeleteMeeting(value);
            // The cached instance, not the argument, is removed, since the two may be different
            // objects with the same AutoId.
            if (result.Key)
            {
                this.IsModified = true;
                // 修改客户端缓存
                this.ClientDataBuf.MeetingList.Remove(enVcMeetingEx);
            }
            // 返回
            return result;
        }
        #endregion
        #region ModifyMeeting 修改会议。
        /// <summary>
        /// 修改会议。
        /// </summary>
        public KeyText<bool> ModifyMeeting(EnVCMeetingEx value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCMeetingEx enVcMeetingEx = this.ClientDataBuf.MeetingList.First(a => a.AutoId == value.AutoId);
            if (enVcMeetingEx == null)
                throw new Exception("客户端与服务器端不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.MeetingMng.ModifyMeeting(value);
            // The cached meeting is changed only after BizLogic accepts the modification.
            if (result.Key)
            {
                this.IsModified = true;
                // 修改客户端缓存
                value.CopyProperty(enVcMeetingEx);
            }
            // 返回
            return result;
        }
        #endregion
        #region MeetingClashCheck 会议冲突检测。
        /// <summary>
        /// 会议冲突检测。
        /// </summary>
        public static IList<MeetingClash> MeetingClashCheck(IList<EnVCMeetingEx> values)
        {
            // Works only on the list it is given and touches no cache. Each clash names the shared
            // entity, the time, the meeting that hit the taken time as Meeting1, and, after the
            // second pass, an earlier meeting holding that time as Meeting2.
            List<MeetingClash> clashes = new List<MeetingClash>();

            // allJobBuf lists, per involved classroom or teacher, every meeting using it in input
            // order. allTimeBuf holds the times already claimed for that entity.
            var allJobBuf = new SortedDictionary<EntityIdf, IList<EnVCMeetingEx>>();
            var allTimeBuf = new SortedDictionary<EntityIdf, ISet20<VcTime>>();

            foreach (var value in values)
            {
                // Meetings with no times are skipped entirely and never appear in allJobBuf, so
                // they can't be picked as Meeting2.
                if (value.ExTimes == null || value.ExTimes.Count <= 0)
                    continue;
                // A classroom counts only when ClassroomId is positive. Each member id counts as a
                // teacher, and the set keeps a member listed twice from being counted twice.
                HashSet20<EntityIdf> involvedEntity = new HashSet20<EntityIdf>();
                if(value.ClassroomId > 0)
                    involvedEntity.Add(new EntityIdf(typeof(EnVCClassroom),value.ClassroomId));
                if(value.ExMembeies != null && value.ExMembeies.Count > 0)
                {
                    foreach(var item in value.ExMembeies)
                        involvedEntity.Add(new EntityIdf(typeof(EnVCTeacher), item));
                }

                foreach (var entity in involvedEntity)
                {
                    IList<EnVCMeetingEx> jobs;
                    if (allJobBuf.TryGetValue(entity, out jobs))
                    {
                        jobs.Add(value);
                    }
                    else
                    {
                        jobs = new List<EnVCMeetingEx> { value };
                        allJobBuf.Add(entity, jobs);
                    }

                    ISet20<VcTime> allTime;
                    if (!allTimeBuf.TryGetValue(entity, out allTime))
                    {
                        allTime = new HashSet20<VcTime>();
                        allTimeBuf.Add(entity, allTime);
                    }

                    // The first meeting to use a time for an entity claims it, and every later one
                    // produces a clash. Example: M1 and M2 both include teacher 9 at time T. M1
                    // claims T, and M2 yields a clash with Meeting1 M2. A third meeting M3 at T
                    // yields another clash.
                    foreach (VcTime t in value.ExTimes)
                        if (allTime.Contains(t))
                        {
                            clashes.Add(new MeetingClash
                            {
                                Entity = entity,
                                AtTime = t,
                                Meeting1 = value,
                            });
                        }
                        else
                        {
                            allTime.Add(t);
                        }
                }
            }

            // The second pass fills in Meeting2 once all meetings are indexed, so the partner can
            // be any meeting involving the entity.
            if (clashes.Count > 0)
            {
                foreach (var clash in clashes)
                {
                    // The entity is always a key here because each clash was recorded after its
                    // meeting list had been created.
                    var orgData = allJobBuf[clash.Entity];
                    // Takes the first meeting in input order, other than Meeting1, that lists the
                    // time. In the M1/M2/M3 example, both clashes get M1 as Meeting2. When no
                    // other meeting has the time, Meeting2 stays null.
                    foreach (var val in orgData)
                        if (val != clash.Meeting1 && val.ExTimes.Contains(clash.AtTime))
                        {
                            clash.Meeting2 = val;
                            break;
                        }
                }
            }

            return clashes;
        }
        #endregion
        #endregion

        #region 课前准备
        /// <summary>
        /// 按班级和科目获取课前准备。
        /// </summary>
        public EnVCPreSchedule GetPreScheduleByGradeLesson(long gradeLsnId)
        {
            // Id 0 means no grade lesson, so null is returned without searching.
            if (gradeLsnId == 0)
                return null;
            // Returns a clone of the first pre-schedule for that grade lesson, so the caller can't
            // change the cache through it.
            EnVCPreSchedule result = this.ClientDataBuf.PreScheduleList.FirstOrDefault(a => a.GradeLessonId == gradeLsnId);
            return result == null ? null : result.Clone();
        }
        /// <summary>
        /// 按课程获取课前准备。
        /// </summary>
        public EnVCPreSchedule GetPreScheduleByLesson(long lessonId)
        {
            // Id 0 means no lesson, so null is returned without searching.
            if (lessonId == 0)
                return null;
            EnVCPreSchedule result = this.ClientDataBuf.PreScheduleList.FirstOrDefault(a => a.LessonId == lessonId);
            return result == null ? null : result.Clone();
        }
        /// <summary>
        /// 设置课前准备
        /// </summary>
        public KeyText<bool> SetPreSchedule(IList<EnVCPreSchedule> values)
        {
            // 调用BizLogic进行计算。
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.SetPreSchedule(this.ThisModule.Solution.Clone(), values);
            // 修改客户端缓存
            if (result.Key)
            {
                // Entries are matched on both GradeLessonId and LessonId. A new one is added as a
                // clone; an existing one takes only the ActTimeList text from the submitted value.
                foreach (EnVCPreSchedule value in values)
                {
                    EnVCPreSchedule enVCPreSchedule = this.ClientDataBuf.PreScheduleList.FirstOrDefault
                        (a =>
                            (a.GradeLessonId == value.GradeLessonId
                            && a.LessonId == value.LessonId));
                    if (enVCPreSchedule == null)
                        this.ClientDataBuf.PreScheduleList.Add(value.Clone());
                    else
                        enVCPreSchedule.ActTimeList = value.ActTimeList;
                }

                this.IsModified = true;

                // Activity data depends on pre-schedules, so the cached act list is dropped and
                // must be reloaded with ReLoadActList before GetLessonAct or GetLessonActs is
                // used.
                this.ClientDataBuf.LessonActList = null;
            }
            // 返回
            return result;
        }
        #endregion

        #region 课程
        #region AddLesson 添加课程。
        /// <summary>
        /// 添加课程。
        /// </summary>
        public KeyText<EnVCLesson> AddLesson(EnVCLesson value)
        {
            // 检查参数
            if (value == null)
                throw new Exception("错误的参数。");
            // Fills in the default balance group before sequencing and saving, so both the server
            // and the cache see it.
            value.InitDefaultGroupBalance();
            // 维护客户端的索引号
            KeyText<bool> loadSequenceResult = EntityCommonFun.LoadSequence(this.ClientDataBuf.LessonList, value);
            // 调用BizLogic处理
            KeyText<EnVCLesson> result = this.ThisModule.BizLogic.LessonMng.AddLesson(value);
            // 修改客户端缓存
            if (result.Key != null)
            {
                // For a merged lesson, each lesson listed in AssemblageLessonIds gets value.AutoId
                // as its AssemblageId. It is changed in place in the cache and saved through
                // BizLogic one at a time.
                if (value.CombinedKind == LessonCombinedKind.Assemblage)
                {
                    IEnumerable<EnVCLesson> lessons = this.ClientDataBuf.LessonList.Where(a => value.AssemblageLessonIds.Contains(a.AutoId));
                    foreach (EnVCLesson lesson in lessons)
                    {
                        lesson.AssemblageId = value.AutoId;
                        this.ThisModule.BizLogic.LessonMng.ModifyLesson(lesson);
                    }
                }
                else if (value.GradeLessonId == 0)//新添加的普通课程，直接生成了班级课程
                {
                    // A plain lesson with no grade lesson replaces any grade lesson of its squad's
                    // grade and subject. DeleteGradeLesson also drops that grade lesson's member
                    // lessons and pre-schedules from the cache. If the squad or its grade can't be
                    // found, nothing is deleted.
                    EnVCSquad squad = this.ThisModule.BaseDataMng.GradeAndSquadMng.ListSquad().FirstOrDefault(a => a.AutoId == value.Squad1Id);
                    if (squad != null)
                    {
                        EnVCGrade enVCGrade =
                            this.ThisModule.BaseDataMng.GradeAndSquadMng.ListGrade().FirstOrDefault(a => a.AutoId == squad.GradeId);
                        if(enVCGrade != null)
                        {
                            EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.FirstOrDefault
                                (a => a.GradeId == enVCGrade.AutoId && a.SubjectId == value.Subject1Id);
                            if (enVCGradeLesson != null)
                                this.DeleteGradeLesson(enVCGradeLesson);
                        }
                    }
                }
                
                this.IsModified = true;
                // The caller's own object is stored in the cache rather than a copy, so later
                // changes to it through the caller's reference show up in the cache.
                this.ClientDataBuf.LessonList.Add(value);
                this.ClientDataBuf.LessonActList = null;
            }
            // 返回
            return result;
        }
        #endregion
        #region AddLessonList 批量添加课程。
        /// <summary>
        /// 批量添加课程。
        /// </summary>
        public IList<KeyText<EnVCLesson>> AddLessonList(IList<EnVCLesson> values)
        {
            // 检查参数
            if (values == null)
                throw new Exception("错误的参数。");
            // Every item is checked before any is sent, so one bad item throws and none are saved.
            // Lessons already tied to a grade lesson are refused here.
            foreach (EnVCLesson value in values)
                if (value == null || value.AutoId != 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                    throw new Exception("错误的参数。");
                else if (value.GradeLessonId != 0)
                    throw new Exception("错误的参数。");

            List<KeyText<EnVCLesson>> loadSequenceResult = new List<KeyText<EnVCLesson>>();
            // Each lesson is saved separately, and a failure doesn't stop the rest. Unlike
            // AddLesson, no default balance group or sequence is set here.
            foreach (EnVCLesson value in values)
                loadSequenceResult.Add(this.ThisModule.BizLogic.LessonMng.AddLesson(value));

            List<KeyText<EnVCLesson>> result = new List<KeyText<EnVCLesson>>();
            // Results keep the input order. Failed items carry a null Key with the server text,
            // while saved items are cached as the server returned them and handed back as clones.
            foreach (KeyText<EnVCLesson> item in loadSequenceResult)
                if (item.Key == null)
                    result.Add(new KeyText<EnVCLesson>(null, item.Text));
                else
                {
                    this.IsModified = true;
                    this.ClientDataBuf.LessonList.Add(item.Key);
                    this.ClientDataBuf.LessonActList = null;
                    result.Add(new KeyText<EnVCLesson>(item.Key.Clone(), item.Text));
                }

            return result;
        }
        #endregion
        #region DeleteLesson 删除课程。
        /// <summary>
        /// 删除课程。
        /// </summary>
        public KeyText<bool> DeleteLesson(EnVCLesson value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // Works on the cached instance found by AutoId; the argument is used only for its id,
            // its kind and the BizLogic call.
            EnVCLesson enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (enVCLesson == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // A lesson inside a grade lesson can only be removed through the grade lesson. The
            // exception is the merged kind.
            if (enVCLesson.GradeLessonId > 0 && enVCLesson.CombinedKind != LessonCombinedKind.Assemblage)
                throw new Exception("年级课程的时间段下面可以有多个课程，需要从年级课程上才能删除。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.DeleteLesson(value);
            // 修改客户端缓存
            if (result.Key)
            {
                // The merged-lesson branch runs only after the server delete succeeded, and it
                // saves each detached lesson back through BizLogic.
                if (value.CombinedKind == LessonCombinedKind.Assemblage)
                {
                    // Lessons that pointed at the deleted merged lesson are detached. Each one's
                    // balance group is also cleared and then rebuilt with its default.
                    IEnumerable<EnVCLesson> lessons = this.ClientDataBuf.LessonList.Where(a => value.AutoId == a.AssemblageId);
                    foreach (EnVCLesson lesson in lessons)
                    {
                        lesson.AssemblageId = 0;
                        if (value.CombinedKind == LessonCombinedKind.Assemblage)
                        {
                            lesson.GroupForBalance = "";
                            lesson.InitDefaultGroupBalance();
                        }
                        this.ThisModule.BizLogic.LessonMng.ModifyLesson(lesson);
                    }
                }

                this.IsModified = true;
                // Walks backwards so RemoveAt doesn't shift an unchecked entry into the current
                // index; every pre-schedule for this lesson is removed.
                for (int i = this.ClientDataBuf.PreScheduleList.Count - 1; i >= 0; i--)
                {
                    if (this.ClientDataBuf.PreScheduleList[i].LessonId == value.AutoId)
                        this.ClientDataBuf.PreScheduleList.RemoveAt(i);
                }
                this.ClientDataBuf.LessonList.Remove(enVCLesson);
                this.ClientDataBuf.LessonActList = null;
            }
            return result;
        }
        #endregion
        #region ModifyLesson 修改课程。
        /// <summary>
        /// 修改课程。
        /// </summary>
        public KeyText<bool> ModifyLesson(EnVCLesson value, bool updateLessons = true)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCLesson enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (enVCLesson == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // The multi-resource kind and the standard kind count as the same, as in BizLogic's
            // ModifyLesson, so a lesson may switch between them without triggering the
            // combined-kind check.
            LessonCombinedKind value_CombinedKind = value.CombinedKind == LessonCombinedKind.MultiResource ? LessonCombinedKind.Standard : value.CombinedKind;
            LessonCombinedKind dbl_CombinedKind = enVCLesson.CombinedKind == LessonCombinedKind.MultiResource ? LessonCombinedKind.Standard : enVCLesson.CombinedKind;
            // Example: Standard to MultiResource maps both sides to Standard and passes, but
            // Standard to Assemblage throws before anything is sent.
            if (value_CombinedKind != dbl_CombinedKind)
                throw new Exception("修改课程的时候不能改变其合班属性。需要改变合班属性请先删除原来的，然后添加一个符合预期的课程。");
            value.InitDefaultGroupBalance();
            KeyText<bool> loadSequenceResult = EntityCommonFun.LoadSequence(this.ClientDataBuf.LessonList, value);
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.ModifyLesson(value);
            // 修改客户端缓存
            if (result.Key)
            {
                // Old members of the merge are detached and saved first, then the current
                // AssemblageLessonIds are attached and saved. A lesson that stays in the merge is
                // therefore saved twice and ends attached.
                if (value.CombinedKind == LessonCombinedKind.Assemblage)
                {
                    IEnumerable<EnVCLesson> lessons = this.ClientDataBuf.LessonList.Where(a => a.AssemblageId == value.AutoId);
                    foreach (EnVCLesson lesson in lessons)
                    {
                        lesson.AssemblageId = 0;
                        this.ThisModule.BizLogic.LessonMng.ModifyLesson(lesson);
                    }

                    lessons = this.ClientDataBuf.LessonList.Where(a => value.AssemblageLessonIds.Contains(a.AutoId));
                    foreach (EnVCLesson lesson in lessons)
                    {
                        lesson.AssemblageId = value.AutoId;
                        this.ThisModule.BizLogic.LessonMng.ModifyLesson(lesson);
                    }
                }
                else if (value.CombinedKind == LessonCombinedKind.Standard && value.AssemblageId > 0)
                {
                    IEnumerable<EnVCLesson> lessons = this.ClientDataBuf.LessonList.Where(a => value.AutoId == a.AssemblageId);
                    foreach (EnVCLesson lesson in lessons)
                    {
                        lesson.GradeLessonId = value.GradeLessonId;
                        this.ThisModule.BizLogic.LessonMng.ModifyLesson(lesson);
                    }
                }

                this.IsModified = true;
                // Taken before CopyProperty updates the cached lesson, because afterwards the old
                // grade lesson id would be lost.
                long orgGradeLessonId = enVCLesson.GradeLessonId;
                value.CopyProperty(enVCLesson);
                this.ClientDataBuf.LessonActList = null;

                // When a lesson leaves its grade lesson, every lesson of the solution still
                // pointing at that grade lesson is detached directly in the database. The whole
                // cache is then reloaded and the grade lesson deleted. The reload resets
                // IsModified to false, and passing updateLessons as false skips this step.
                if (orgGradeLessonId > 0 && value.GradeLessonId == 0 && updateLessons)
                {
                    this.ThisModule.BizLogic.DbHelper.Update_Where<EnVCLesson>(
                        new TorsaRen.Framework.Criterion.WhereList()
                            .Add(new TorsaRen.Framework.Criterion.WhereNodeInt("FSolutionId", value.SolutionId))
                            .Add(new TorsaRen.Framework.Criterion.WhereNodeInt("FGradeLessonId", orgGradeLessonId)),
                        new KeyValue<String, Object>("FGradeLessonId", 0),
                        new KeyValue<String, Object>("FForStatus", true));
                    this.ReLoadClientDataBuf();
                    EnVCGradeLesson gradeLesson = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == orgGradeLessonId);
                    DeleteGradeLesson(gradeLesson);
                }
            }
            // 返回
            return result;
        }
        #endregion
        #region GetLesson 获取课程。
        /// <summary>
        /// 获取课程。
        /// </summary>
        public EnVCLesson GetLesson(long autoId)
        {
            // Id 0 is treated as no lesson and returns null.
            if (autoId == 0)
                return null;
            EnVCLesson result = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == autoId);
            return result == null ? null : result.Clone();
        }
        #endregion
        #region ListLesson 获取所有课程。
        /// <summary>
        /// 获取所有课程。
        /// </summary>
        public IList<EnVCLesson> ListLesson()
        {
            // Clones in cache order, without sorting.
            List<EnVCLesson> list = new List<EnVCLesson>();
            foreach (EnVCLesson item in this.ClientDataBuf.LessonList)
                list.Add(item.Clone());
            return list;
        }
        /// <summary>
        /// 获取所有年级课程。
        /// </summary>
        public IList<EnVCLesson> ListLesson_GradeLesson()
        {
            // Only lessons attached to a grade lesson, cloned and ordered by Sequence.
            List<EnVCLesson> list = new List<EnVCLesson>();
            foreach (EnVCLesson item in this.ClientDataBuf.LessonList)
                if (item.GradeLessonId > 0)
                    list.Add(item.Clone());
            return list.OrderBy(a => a.Sequence).ToList();
        }
        /// <summary>
        /// 获取所有年级课程缓存。
        /// </summary>
        public IList<EnVCLesson> ListLesson_GradeLessonBuf()
        {
            // Returns the cached objects themselves; changes made to them change the cache without
            // any server call.
            return this.ClientDataBuf.LessonList.Where(a => a.GradeLessonId > 0).ToList();
        }

        /// <summary>
        /// Returns every cached lesson, cloned and ordered by Sequence, with no kind filter
        /// applied.
        /// </summary>
        public IList<EnVCLesson> ListLesson_Atypical()
        {
            List<EnVCLesson> list = new List<EnVCLesson>();
            foreach (EnVCLesson item in this.ClientDataBuf.LessonList)
                list.Add(item.Clone());
            return list.OrderBy(a => a.Sequence).ToList();
        }
        /// <summary>
        /// Sorts by Sequence before filtering on combined kind and returns clones.
        /// </summary>
        public IList<EnVCLesson> ListLesson_Atypical(LessonCombinedKind combinedKind)
        {
            List<EnVCLesson> list = new List<EnVCLesson>();
            foreach (EnVCLesson item in this.ClientDataBuf.LessonList.OrderBy(a => a.Sequence))
                if (item.CombinedKind == combinedKind)
                    list.Add(item.Clone());
            return list;
        }
        /// <summary>
        /// Same filter and order as the overload above, but returns cached objects, so edits go
        /// straight into the cache.
        /// </summary>
        public IList<EnVCLesson> ListLesson_AtypicalBuf(LessonCombinedKind combinedKind)
        {
            List<EnVCLesson> list = new List<EnVCLesson>();
            foreach (EnVCLesson item in this.ClientDataBuf.LessonList.OrderBy(a => a.Sequence))
                if (item.CombinedKind == combinedKind)
                    list.Add(item);
            return list;
        }
        #endregion
        #region ListEntityLock 获取实体的锁定状态列表
        /// <summary>
        /// 获取实体的锁定状态列表
        /// </summary>
        /// <returns></returns>
        public IList<EntityLock> ListEntityLock()
        {
            // Clones each lock so callers can't flip lock states in the cache.
            List<EntityLock> list = new List<EntityLock>();
            foreach (EntityLock item in this.ClientDataBuf.EntityLockList)
                list.Add(item.Clone());
            return list;
        }
        #endregion

        #region AddLessonAndAutoCollapse 添加课程并自动维护年级课程。
        /// <summary>
        /// 添加课程并自动维护年级课程。
        /// </summary>
        public KeyText<bool> AddLessonAndAutoCollapse(EnVCLesson value)
        {
            // Only a standard lesson is tried for collapse. Any other kind, or a failed add,
            // returns the add outcome as a bool with the add's text.
            KeyText<EnVCLesson> addResult = this.AddLesson(value);
            if (addResult.Key == null || addResult.Key.CombinedKind != LessonCombinedKind.Standard)
                return new KeyText<bool>(addResult.Key != null, addResult.Text);
            bool collapseResult = this.AutoCollapseGradeLesson(addResult.Key);
            // Success is reported even when no collapse happened; the message text is set only
            // when a grade lesson was formed.
            return new KeyText<bool>(true, collapseResult ? "由于这个课程没有被合班，自动归档成了年级课程。" : null);
        }
        #endregion
        #region EditLessonAndAutoCollapse 修改课程并自动维护年级课程。
        /// <summary>
        /// 修改课程并自动维护年级课程。
        /// </summary>
        public KeyText<bool> EditLessonAndAutoCollapse(EnVCLesson value)
        {
            // A failed edit, or a lesson whose new kind isn't Standard, returns ModifyLesson's
            // result unchanged.
            KeyText<bool> EditResult = this.ModifyLesson(value);
            if (EditResult.Key== false || value.CombinedKind != LessonCombinedKind.Standard)
                return EditResult;
            bool collapseResult = this.AutoCollapseGradeLesson(value);
            return new KeyText<bool>(true, collapseResult ? "由于这个课程没有被合班，自动归档成了年级课程。" : null);
        }
        /// <summary>
        /// 如果可能，收缩正常课到年级课。
        /// </summary>
        private bool AutoCollapseGradeLesson(EnVCLesson enVCLesson)
        {
            // Swaps in the cached instance so the GradeLessonId set at the end changes the cache.
            // For AddLesson this is the caller's object, which the cache holds.
            enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == enVCLesson.AutoId);
            EnVCSquad enVCSquad = this.ThisModule.BaseDataMng.GetDataProvider().TryGetSquad(enVCLesson.Squad1Id);
            // A squad with grade id 0 has no grade to collapse into.
            if (enVCSquad.GradeId == 0)
                return false;
            // An existing grade lesson for this grade and subject, in any category, blocks the
            // collapse.
            if (this.ClientDataBuf.GradeLessonList.Any(a => a.GradeId == enVCSquad.GradeId && a.SubjectId == enVCLesson.Subject1Id))
                return false;

            List<EnVCSquad> squads = this.ThisModule.BaseDataMng.ClientDataBuf.SquadList.Where(a => a.GradeId == enVCSquad.GradeId).ToList();
            // A grade with a single squad never becomes a grade lesson.
            if (squads.Count == 1)
                return false;
            if (this.ClientDataBuf.GradeLessonList.Any(a => a.LessonCategoryId == enVCLesson.LessonCategoryId && a.GradeId == enVCSquad.GradeId && a.SubjectId == enVCLesson.Subject1Id))
                return false;

            // The new lesson plus one match per other squad form the group. A match must be an
            // uncollapsed standard lesson with the same category, subject, period counts and
            // balance group, where null and empty count as equal. Example: a grade with squads 1
            // to 3 needs such lessons in squads 2 and 3, and one missing squad aborts.
            List<EnVCLesson> lessons = new List<EnVCLesson> { enVCLesson };
            foreach (var squad in squads)
                if (squad.AutoId != enVCLesson.Squad1Id)
                {
                    EnVCLesson lesson = this.ClientDataBuf.LessonList.FirstOrDefault
                        (a => 
                            (a.GradeLessonId == 0
                            && a.CombinedKind == LessonCombinedKind.Standard
                            && a.LessonCategoryId == enVCLesson.LessonCategoryId
                            && a.Squad1Id == squad.AutoId
                            && a.Subject1Id == enVCLesson.Subject1Id
                            && a.LessonActCount == enVCLesson.LessonActCount
                            && a.DblLessonActCount == enVCLesson.DblLessonActCount
                            && (a.GroupForBalance ?? "") == (enVCLesson.GroupForBalance ?? "")));
                    if (lesson == null)
                        return false;
                    lessons.Add(lesson);
                }
            // A null Key from CollapseLesson leaves the cache untouched and reports no collapse.
            var createResult = this.ThisModule.BizLogic.LessonMng.CollapseLesson(this.ThisModule.Solution, lessons);
            if (createResult.Key == null)
                return false;
            // The new grade lesson is cached and members are linked only locally; no per-lesson
            // BizLogic save happens here.
            this.ClientDataBuf.GradeLessonList.Add(createResult.Key);
            foreach (var item in lessons)
                item.GradeLessonId = createResult.Key.AutoId;
            return true;
        }
        #endregion

        #region AddGradeLesson 添加年级课程。
        /// <summary>
        /// 添加年级课程。
        /// </summary>
        public KeyText<EnVCGradeLesson> AddGradeLesson(EnVCGradeLesson value)
        {
            // Delegates to the batch form with one item and returns its single result.
            return this.AddGradeLessonList(new List<EnVCGradeLesson> { value })[0];
        }
        #endregion
        #region AddGradeLessonList 批量添加年级课程。
        /// <summary>
        /// 批量添加年级课程。
        /// </summary>
        public IList<KeyText<EnVCGradeLesson>> AddGradeLessonList(IList<EnVCGradeLesson> values)
        {
            // 检查参数
            if (values == null)
                throw new Exception("错误的参数。");

            // Default balance groups are filled in on every item before any validation runs.
            foreach(EnVCGradeLesson enVCGradeLesson in values)
            {
                enVCGradeLesson.InitDefaultGroupBalance();
            }

            // Each item must be new, belong to this solution, and name a grade and subject found
            // in base data. Those objects are attached to the item, and a nonzero category must
            // exist in the cache. One failing item throws before anything is sent.
            foreach (EnVCGradeLesson value in values)
            {
                if (value == null || value.AutoId != 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                    throw new Exception("错误的参数。");
                EnVCGrade enVCGrade = this.ThisModule.BaseDataMng.GradeAndSquadMng.GetGrade(value.GradeId);
                EnVCSubject enVCSubject = this.ThisModule.BaseDataMng.SubjectMng.GetSubject(value.SubjectId);
                if (enVCGrade == null || enVCSubject == null)
                    throw new Exception("错误的参数。");
                value.Grade = enVCGrade;
                value.Subject = enVCSubject;
                if (value.LessonCategoryId != 0)
                {
                    EnVCLessonCategory enVCLessonCategory =
                        this.ClientDataBuf.LessonCategoryList.FirstOrDefault(a => a.AutoId == value.LessonCategoryId);
                    if (enVCLessonCategory == null)
                        throw new Exception("错误的参数。");
                }
            }

            // 调用BizLogic处理
            List<KeyText<EnVCGradeLessonEx>> loadSequenceResult = new List<KeyText<EnVCGradeLessonEx>>();
            // Each grade lesson is saved on its own, so one failure doesn't stop the others.
            foreach (EnVCGradeLesson value in values)
                loadSequenceResult.Add(this.ThisModule.BizLogic.LessonMng.AddGradeLesson(value));
            // 维护客户端数据索引
            if (loadSequenceResult.Count != values.Count)
            {
                this.ReLoadClientDataBuf();
                return new List<KeyText<EnVCGradeLesson>>();
            }
            // 修改客户端缓存
            this.IsModified = true;
            List<KeyText<EnVCGradeLesson>> result = new List<KeyText<EnVCGradeLesson>>();
            // Results keep input order; failures carry a null Key and the server text.
            foreach (KeyText<EnVCGradeLessonEx> item in loadSequenceResult)
                if (item.Key == null)
                    result.Add(new KeyText<EnVCGradeLesson>(null, item.Text));
                else
                {
                    this.ClientDataBuf.GradeLessonList.Add(item.Key);
                    // ExItems holds lessons produced with the grade lesson. Each is added to the
                    // cache. One flagged IsUpdate is first saved through ModifyLesson, and its old
                    // cached copy is removed so the returned object takes its place.
                    if (item.Key.ExItems != null)
                    {
                        foreach (EnVCLesson current3 in item.Key.ExItems)
                        {
                            if (current3.IsUpdate)
                            {
                                this.ModifyLesson(current3, true);
                                this.ClientDataBuf.LessonList.Remove(this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == current3.AutoId));
                            }
                                this.ClientDataBuf.LessonList.Add(current3);
                        }
                        // Cleared so the cached grade lesson doesn't keep a second copy of lessons
                        // now held in LessonList.
                        item.Key.ExItems = null;
                    }
                    this.ClientDataBuf.LessonActList = null;
                    // A clone is returned so callers don't share the cached instance.
                    result.Add(new KeyText<EnVCGradeLesson>(item.Key.Clone(), item.Text));
                }

            return result;
        }
        #endregion
        #region DeleteGradeLesson 删除年级课程。
        /// <summary>
        /// 删除年级课程。
        /// </summary>
        public KeyText<bool> DeleteGradeLesson(EnVCGradeLesson value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.First(a => a.AutoId == value.AutoId);
            if (enVCGradeLesson == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.DeleteGradeLesson(value);
            // 修改客户端缓存
            if (result.Key)
            {
                // Cascades in the cache: pre-schedules of the grade lesson, then every member
                // lesson, then the grade lesson itself. Both loops run backwards so removals don't
                // skip entries.
                this.IsModified = true;
                this.ClientDataBuf.LessonActList = null;
                for (int i = this.ClientDataBuf.PreScheduleList.Count - 1; i >= 0; i--)
                {
                    if (this.ClientDataBuf.PreScheduleList[i].GradeLessonId == value.AutoId)
                        this.ClientDataBuf.PreScheduleList.RemoveAt(i);
                }
                for(int i = this.ClientDataBuf.LessonList.Count - 1;i >= 0;--i)
                {
                    if(this.ClientDataBuf.LessonList[i].GradeLessonId == value.AutoId)
                        this.ClientDataBuf.LessonList.RemoveAt(i);
                }
                this.ClientDataBuf.GradeLessonList.Remove(enVCGradeLesson);
            }
            return result;
        }
        #endregion
        #region ModifyGradeLesson 修改年级课程。
        /// <summary>
        /// 修改年级课程。
        /// </summary>
        public KeyText<bool> ModifyGradeLesson(EnVCGradeLesson value)
        {
            value.InitDefaultGroupBalance();
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // A nonzero category must already be cached; 0 means no category.
            if (value.LessonCategoryId != 0)
            {
                EnVCLessonCategory enVCLessonCategory =
                    this.ClientDataBuf.LessonCategoryList.FirstOrDefault(a => a.AutoId == value.LessonCategoryId);
                if (enVCLessonCategory == null)
                    throw new Exception("错误的参数。");
            }
            EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.First(a => a.AutoId == value.AutoId);
            if (enVCGradeLesson == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // The grade can't change; every other field may.
            if (enVCGradeLesson.GradeId != value.GradeId)
                throw new Exception("不能改变年级课程的年级属性。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.ModifyGradeLesson(value);
            // 修改客户端缓存
            if (result.Key)
            {
                // Member lessons take the grade lesson's subject, category, period counts, balance
                // group, odd-even setting and remark. Only the member whose AutoId equals
                // value.LessonId also takes the teacher list.
                foreach(EnVCLesson enVCLesson in this.ClientDataBuf.LessonList)
                {
                    if(enVCLesson.GradeLessonId == value.AutoId)
                    {
                        enVCLesson.Subject1Id = value.SubjectId;
                        enVCLesson.LessonCategoryId = value.LessonCategoryId;
                        enVCLesson.LessonActCount = value.LessonActCount;
                        enVCLesson.DblLessonActCount = value.DblLessonActCount;
                        enVCLesson.GroupForBalance = value.GroupForBalance;
                        enVCLesson.OddEvenWeek = value.OddEvenWeek;
                        enVCLesson.Remark = value.Remark;
                        if (enVCLesson.AutoId == value.LessonId)
                            enVCLesson.ExTeacherIdList = value.TeacherIds;
                    }
                }
                this.IsModified = true;
                this.ClientDataBuf.LessonActList = null;
                value.CopyProperty(enVCGradeLesson, "FGradeId");
            }
            // 返回
            return result;
        }
        #endregion
        #region GetGradeLesson 获取年级课程。
        /// <summary>
        /// 获取年级课程。
        /// </summary>
        public EnVCGradeLesson GetGradeLesson(long autoId)
        {
            // Id 0 returns null without searching.
            if (autoId == 0)
                return null;
            EnVCGradeLesson result = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == autoId);
            return result == null ? null : result.Clone();
        }
        #endregion
        #region GetGradeLesson 获取年级课程。
        /// <summary>
        /// 获取年级课程。
        /// </summary>
        public EnVCGradeLesson GetGradeLesson(EnVCLessonCategory lessonCategory, EnVCGrade grade, EnVCSubject subject)
        {
            // A null category stands for category 0. Grade and subject are dereferenced, so both
            // must be non-null.
            long lessonCategoryId = lessonCategory == null ? 0 : lessonCategory.AutoId;

            EnVCGradeLesson result = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a =>  a.LessonCategoryId == lessonCategoryId && 
                        a.GradeId == grade.AutoId && a.SubjectId == subject.AutoId);
            if (result != null)
                return result.Clone();
            return null;
        }
        #endregion

        #region GetGradeLesson 获取年级课程
        /// <summary>
        /// 获取年级课程
        /// </summary>
        /// <returns></returns>
        public EnVCGradeLesson GetGradeLesson(EnVCGrade grade, EnVCSubject subject)
        {
            // Returns null for a missing grade or subject. The category is not compared, so the
            // first grade lesson of any category for that grade and subject is returned.
            if (grade == null || subject == null)
                return null;

            EnVCGradeLesson result = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.GradeId == grade.AutoId && a.SubjectId == subject.AutoId);
            return result == null ? null : result.Clone();
        }
        #endregion

        #region ListGradeLesson 获取所有年级课程。
        /// <summary>
        /// 获取所有年级课程。
        /// </summary>
        public IList<EnVCGradeLesson> ListGradeLesson()
        {
            // Clones in cache order, without sorting.
            List<EnVCGradeLesson> list = new List<EnVCGradeLesson>();
            foreach (EnVCGradeLesson item in this.ClientDataBuf.GradeLessonList)
                list.Add(item.Clone());
            return list;
        }
        #endregion
        #region IsExistGradeLesson 检查是否已经存在指定的年级课程
        public bool IsExistGradeLesson(EnVCGradeLesson value)
        {
            // True when another grade lesson has the same category, grade and subject. A value
            // with AutoId 0 is compared against every cached grade lesson.
            return ClientDataBuf.GradeLessonList.Any(a => a.LessonCategoryId == value.LessonCategoryId && a.GradeId == value.GradeId && a.SubjectId == value.SubjectId && value.AutoId != a.AutoId);
        }
        #endregion
        #region IsExistLesson 检查是否已经存在指定的餐专属课程课
        public bool IsExistLesson(EnVCLesson value)
        {
            // Looks only at single-squad lessons, with the same category, squad and subject and a
            // different id.
            return ClientDataBuf.LessonList.Any(a =>a.LessonCategoryId == value.LessonCategoryId && a.Squad1Id == value.Squad1Id && a.ExSquadIdList.Count == 1 && a.Subject1Id == value.Subject1Id && (value.AutoId != a.AutoId));
        }
        public bool IsExistAssemblageLesson(EnVCLesson value)
        {
            // Looks only at multi-squad lessons that include the value's squad and subject in the
            // same category, with a different id.
            return ClientDataBuf.LessonList.Any(a => a.LessonCategoryId == value.LessonCategoryId && a.ExSquadIdList.Contains(value.Squad1Id) && a.ExSquadIdList.Count > 1 && a.ExSubjectIdList.Contains(value.Subject1Id) && (value.AutoId != a.AutoId));
        }
        #endregion
        #region LessonSetResource 设置课程资源。
        /// <summary>
        /// 批量设置课程资源。
        /// </summary>
        public KeyText<bool> LessonSetResource(IList<EnVCLesson> values)
        {
            // 修改数据
            if (values == null)
                throw new Exception("错误的参数。");
            // Collects only lessons whose teachers, classroom or resource differ from the cache,
            // so unchanged items cause no server call.
            List<EnVCLesson> lessons = new List<EnVCLesson>();
            for (int i = 0; i < values.Count; i++)
            {
                EnVCLesson value = values[i];
                if (value == null || value.AutoId == 0 || value.SolutionId != ThisModule.Solution.AutoId)
                    throw new Exception("错误的参数。");
                EnVCLesson enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
                if (enVCLesson == null)
                    throw new Exception("错误的参数。");
                // Teacher lists are compared as space-joined text, so order matters. Example:
                // [1,2] against [2,1] counts as a change.
                if (string.Join(" ", (from a in enVCLesson.ExTeacherIdList select a.ToString()).ToArray()) != string.Join(" ", (from a in value.ExTeacherIdList select a.ToString()).ToArray())
                    || enVCLesson.Classroom1Id != value.Classroom1Id || enVCLesson.Resource1Id != value.Resource1Id)
                    if (enVCLesson.AssemblageId > 0)
                    {
                        // For a member of a merge, the submitted lesson is sent whole, together
                        // with a clone of the merged parent. The parent's teacher, classroom and
                        // resource lists are rebuilt as the union over its siblings and the new
                        // value.
                        lessons.Add(value);
                        // 获取合班课程，以便维护客户端缓存中的 Ex_ 变量
                        List<EnVCLesson> lessons2 = this.ClientDataBuf.LessonList.Where(a => a.AssemblageId == value.AssemblageId && a.AutoId != enVCLesson.AutoId).ToList();
                        EnVCLesson parent = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AssemblageId);
                        lessons2.Add(value);
                        if (parent != null)
                        {
                            parent = parent.Clone();
                            // Example: a sibling with teachers [4] and the value with teachers
                            // [5,4] give the parent [4,5].
                            parent.ExTeacherIdList = lessons2.SelectAny(a => a.ExTeacherIdList).Distinct().ToList();
                            parent.ExClassroomIdList = lessons2.SelectAny(a => a.ExClassroomIdList).Distinct().ToList();
                            parent.ExResourceIdList = lessons2.SelectAny(a => a.ExResourceIdList).Distinct().ToList();
                            lessons.Add(parent);
                        }
                    }
                    else
                    {
                        // For other lessons, only the teacher list, classroom and resource from
                        // the value are copied onto a clone of the cached lesson, and that clone
                        // is sent.
                        EnVCLesson cloneLesson = enVCLesson.Clone();
                        cloneLesson.ExTeacherIdList = value.ExTeacherIdList;
                        cloneLesson.Classroom1Id = value.Classroom1Id;
                        cloneLesson.Resource1Id = value.Resource1Id;
                        lessons.Add(cloneLesson);
                    }
            }

            // 调用BizLogic处理
            if (lessons.Count > 0)
            {
                // The cache is reloaded whether or not every save succeeded, because
                // ModifyLessonList may stop midway with earlier saves kept. IsModified is set
                // after the reload, since the reload clears it.
                KeyText<bool> updateResult = ModifyLessonList(lessons);
                ReLoadClientDataBuf();
                this.IsModified = true;
                return updateResult;
            }
            // Nothing changed, so success is returned without contacting the server.
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// Saves in order and returns the first failing result at once. Earlier saves stay in
        /// place, later items aren't sent, and the cache is not touched.
        /// </summary>
        public KeyText<bool> ModifyLessonList(IList<EnVCLesson> values)
        {
            KeyText<bool> result;
            foreach (EnVCLesson value in values)
            {
                KeyText<bool> saveResult = this.ThisModule.BizLogic.LessonMng.ModifyLesson(value);
                if (!saveResult.Key)
                {
                    result = saveResult;
                    return result;
                }
            }
            result = new KeyText<bool>(true);
            return result;
        }
        /// <summary>
        /// 单个设置课程资源。
        /// </summary>
        public KeyText<bool> LessonSetResource(EnVCLesson value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // Only a standard lesson whose grade lesson id matches its cached copy is accepted.
            // The grade lesson must exist and agree on category and both period counts.
            EnVCLesson ex_Lesson = ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (ex_Lesson == null || ex_Lesson.GradeLessonId != value.GradeLessonId || value.CombinedKind != LessonCombinedKind.Standard)
                throw new Exception("错误的参数。");
            EnVCGradeLesson ex_GradeLesson = ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == value.GradeLessonId);
            if (ex_GradeLesson == null || value.LessonCategoryId != ex_GradeLesson.LessonCategoryId || value.LessonActCount != ex_GradeLesson.LessonActCount || value.DblLessonActCount != ex_GradeLesson.DblLessonActCount)
                throw new Exception("错误的参数。");
            // 更新到服务器
            EnVCLesson lessonClone = ex_Lesson.Clone();
            // Only Teacher1Id, Classroom1Id and Resource1Id are taken from the argument. The clone
            // keeps every other cached field, so other edits in the argument are ignored.
            lessonClone.Teacher1Id = value.Teacher1Id;
            lessonClone.Classroom1Id = value.Classroom1Id;
            lessonClone.Resource1Id = value.Resource1Id;
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.ModifyLesson(lessonClone);
            if (result.Key)
            {
                this.IsModified = true;
                ex_Lesson.Teacher1Id = value.Teacher1Id;
                ex_Lesson.Classroom1Id = value.Classroom1Id;
                ex_Lesson.Resource1Id = value.Resource1Id;
                this.ClientDataBuf.LessonActList = null;
            }
            return result;
        }
        #endregion

        #region ListGradeLesson_Sort 获取年级课程（按年级+科目进行排序）。
        /// <summary>
        /// 获取年级课程（按年级+科目进行排序）。
        /// </summary>
        public IList<EnVCGradeLesson> ListGradeLesson_Sort(EnVCGrade grade)
        {
            // Builds a sort key from three pieces, each rendered by ToUniform(40): category
            // sequence (forty spaces when there is no category), grade sequence and subject
            // sequence. A null grade includes every grade lesson.
            List<KeyValuePair<EnVCGradeLesson, string>> list = new List<KeyValuePair<EnVCGradeLesson, string>>();
            foreach (EnVCGradeLesson item in this.ClientDataBuf.GradeLessonList)
                if (grade == null || item.GradeId == grade.AutoId)
                {
                    String sortText = item.LessonCategoryId == 0 ? new String(' ', 40) : this.GetLessonCategory(item.LessonCategoryId).Sequence.ToUniform(40);
                    sortText += this.ThisModule.BaseDataMng.GradeAndSquadMng.GetGrade(item.GradeId).Sequence.ToUniform(40);
                    sortText += this.ThisModule.BaseDataMng.SubjectMng.GetSubject(item.SubjectId).Sequence.ToUniform(40);
                    list.Add(new KeyValuePair<EnVCGradeLesson, string>(item.Clone(), sortText));
                }

            // Sorts by the combined key as a string and returns clones.
            return list.OrderBy(a => a.Value).Select(a => a.Key).ToList();
        }
        #endregion
        #region ExpandGradeLesson  将年级课程收缩到正常课。
        /// <summary>
        /// 将年级课程收缩到正常课。
        /// </summary>
        public KeyText<bool> ExpandGradeLesson(EnVCGradeLesson value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // The grade lesson must be cached before the server is asked to expand it.
            EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (enVCGradeLesson == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.ExpandGradeLesson(value);
            // 修改客户端缓存
            if (result.Key == false)
                return result;

            this.IsModified = true;
            this.ClientDataBuf.LessonActList = null;
            // Members are detached in the cache and their ids kept, so the grade lesson's
            // pre-schedule can be handed down to each of them.
            HashSet20<long> ids = new HashSet20<long>();
            for (int i = this.ClientDataBuf.LessonList.Count - 1; i >= 0; i--)
                if (this.ClientDataBuf.LessonList[i].GradeLessonId == value.AutoId)
                {
                    this.ClientDataBuf.LessonList[i].GradeLessonId = 0;
                    ids.Add(this.ClientDataBuf.LessonList[i].AutoId);
                }
            this.ClientDataBuf.GradeLessonList.Remove(enVCGradeLesson);

            // 维护课前准备
            int orgIndex = this.ClientDataBuf.PreScheduleList.IndexOf(a => a.GradeLessonId == value.AutoId);
            if (orgIndex < 0)
                return result;
            string text = this.ClientDataBuf.PreScheduleList[orgIndex].ActTimeList;
            this.ClientDataBuf.PreScheduleList.RemoveAt(orgIndex);
            if (string.IsNullOrEmpty(text))
                return result;
            // Each former member gets the grade-level times. A member without its own pre-schedule
            // gets a new entry, and one with its own has the grade text put in front. Example:
            // grade times "A" and member times "B" give "A,B".
            foreach (var id in ids)
            {
                EnVCPreSchedule preSchedule = this.ClientDataBuf.PreScheduleList.FirstOrDefault(a => a.LessonId == id);
                if (preSchedule == null)
                    this.ClientDataBuf.PreScheduleList.Add(new EnVCPreSchedule { ActTimeList = text, LessonId = id, SolutionId = ThisModule.Solution.AutoId });
                else
                    preSchedule.ActTimeList = text + "," + preSchedule.ActTimeList;
            }

            return result;
        }
        #endregion
        #region EditGradeStandardDetailAndAutoExpand 修改年级课程标准（若已明细到班级课程则自动收缩并修改年级课程标准）。
        /// <summary>
        /// 修改年级课程标准（若已明细到班级课程则自动收缩并修改年级课程标准）。
        /// </summary>
        public KeyText<bool> EditGradeStandardDetailAndAutoExpand(EnVCLesson value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // The lesson must be cached and belong to a grade lesson; otherwise the client is
            // treated as out of sync.
            EnVCLesson enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == value.AutoId);
            if (enVCLesson == null || enVCLesson.GradeLessonId == 0)
                throw new Exception("客户端与服务端的数据不同步。");
            EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == enVCLesson.GradeLessonId);
            // When category, squad, subject, counts and balance group all match and the kind is
            // standard, only teacher, classroom or resource can differ. That is handled by the
            // single LessonSetResource without breaking the grade lesson.
            if (value.CombinedKind == LessonCombinedKind.Standard
                && value.LessonCategoryId == enVCLesson.LessonCategoryId
                && value.Squad1Id == enVCLesson.Squad1Id
                && value.Subject1Id == enVCLesson.Subject1Id
                && value.LessonActCount == enVCLesson.LessonActCount
                && value.DblLessonActCount == enVCLesson.DblLessonActCount
                && (value.GroupForBalance ?? "") == (enVCLesson.GroupForBalance ?? ""))//加上班级课程的教师、教室、资源的设定。
            {
                return this.LessonSetResource(value);//因为当等价于修改班级课程中的教师、教室、资源，所以直接调用此方法
            }

            // 收缩年级课程
            KeyText<bool> expandResult = this.ExpandGradeLesson(enVCGradeLesson);
            if (expandResult.Key == false)
                return expandResult;
            // 修改课程
            value.GradeLessonId = 0;
            // The cached lesson was already detached by the expand, so ModifyLesson sees no former
            // grade lesson and skips its own database detach and grade-lesson delete.
            KeyText<bool> result = this.ModifyLesson(value);
            return result.Key ? new KeyText<bool>(true, "当前课程的班级已经拥有独立的课程，无需重复设置，但教师、教室和资源可以安排。") : result;
        }
        #endregion
        #region DeleteGradeStandardDetailsAndAutoExpand 删除年级课程标准（删除年级课程及其引用的所有班级课程）。
        /// <summary>
        /// 删除年级课程标准（删除年级课程及其引用的所有班级课程）。
        /// </summary>
        public KeyText<bool> DeleteGradeStandardDetailsAndAutoExpand(IList<EnVCLesson> values)
        {
            // 检查参数
            if (values == null)
                throw new Exception("错误的参数。");
            // Entries in the caller's list are replaced by the cached instances, so the caller
            // sees its list changed. A repeated lesson, or one not in a grade lesson, throws
            // before anything is deleted.
            HashSet20<long> lessonIds = new HashSet20<long>();
            HashSet20<long> gradeLessonIds = new HashSet20<long>();
            for (int i = 0; i < values.Count; i++)
            {
                EnVCLesson enVCLesson = this.ClientDataBuf.LessonList.FirstOrDefault(a => a.AutoId == values[i].AutoId);
                if (enVCLesson == null || enVCLesson.GradeLessonId == 0)
                    throw new Exception("客户端与服务端的数据不同步。");
                if (lessonIds.Contains(enVCLesson.AutoId))
                    throw new Exception("重复指定相同课程。");
                values[i] = enVCLesson;
                lessonIds.Add(enVCLesson.AutoId);
                gradeLessonIds.Add(enVCLesson.GradeLessonId);
            }
            // 收缩到年级课程
            bool isDeleted = false;
            // Each affected grade lesson is handled separately. If every member was listed, the
            // grade lesson is deleted, and its members go with it. Otherwise it is expanded and
            // only the listed lessons are deleted. Example: three squads with two listed leave the
            // third as a standalone lesson.
            foreach (var gradeLessonId in gradeLessonIds)
            {
                EnVCGradeLesson enVCGradeLesson = this.ClientDataBuf.GradeLessonList.FirstOrDefault(a => a.AutoId == gradeLessonId);
                List<EnVCLesson> expandLessons = values.Where(a => a.GradeLessonId == gradeLessonId).ToList();
                List<EnVCLesson> allLessons = this.ClientDataBuf.LessonList.Where(a => a.GradeLessonId == gradeLessonId).ToList();
                //当课程显示的数量和该年级课程关联课程数量相等 直接删除
                if (expandLessons.Count == allLessons.Count)
                {
                    KeyText<bool> deleteResult = this.DeleteGradeLesson(enVCGradeLesson);
                    if (deleteResult.Key == false)
                        return deleteResult;
                    else
                        continue;
                }
                else
                //当课程显示的数量和该年级课程下的数量不相等 收缩年级课程  删除班级课表
                {
                    //收缩
                    isDeleted = true;
                    // Expanding first clears GradeLessonId on the cached lessons, which the list
                    // now holds, so DeleteLesson no longer refuses them as grade-lesson members.
                    KeyText<bool> expandResult = this.ExpandGradeLesson(enVCGradeLesson);
                    if (expandResult.Key == false)
                        return expandResult;
                    foreach (EnVCLesson enVCLesson in expandLessons)
                    {
                        KeyText<bool> deleteResult = this.DeleteLesson(enVCLesson);
                        if (deleteResult.Key == false)
                            return deleteResult;
                    }
                }

            }
            // The first failure returns at once, and grade lessons handled before it stay changed.
            // The message is added only when some squads kept their lessons.
            return isDeleted ? new KeyText<bool>(true, "已近删除的课程，所在年级其他班级依然存在。") : new KeyText<bool>(true);
        }
        #endregion
        #endregion


        #region 课程类型
        #region AddLessonCategory 添加课程类型。
        /// <summary>
        /// 添加课程类型。
        /// </summary>
        public KeyText<EnVCLessonCategory> AddLessonCategory(EnVCLessonCategory value)
        {
            // 检查参数
            if (value == null || value.AutoId != 0 || value.SolutionId != ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // 维护客户端的索引号
            KeyText<bool> loadSequenceResult = EntityCommonFun.LoadSequence(this.ClientDataBuf.LessonCategoryList, value);
            // A sequencing failure returns before anything is sent to the server.
            if (loadSequenceResult.Key == false)
                return new KeyText<EnVCLessonCategory>(null, loadSequenceResult.Text);
            // 调用BizLogic处理
            KeyText<EnVCLessonCategory> result = this.ThisModule.BizLogic.LessonMng.AddLessonCategory(value);
            // 修改客户端缓存
            if (result.Key != null)
            {
                this.IsModified = true;
                this.ClientDataBuf.LessonActList = null;
                this.ClientDataBuf.LessonCategoryList.Add(result.Key);
            }
            // A clone of the server's category is returned while the original is cached.
            return new KeyText<EnVCLessonCategory>(result.Key == null ? null : result.Key.Clone(), result.Text);
        }
        #endregion
        #region DeleteLessonCategory 删除课程类型。
        /// <summary>
        /// 删除课程类型。
        /// </summary>
        public KeyText<bool> DeleteLessonCategory(EnVCLessonCategory value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCLessonCategory enVCLessonCategory = this.ClientDataBuf.LessonCategoryList.First(a => a.AutoId == value.AutoId);
            if (enVCLessonCategory == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.DeleteLessonCategory(value);
            // 修改客户端缓存
            if (result.Key)
            {
                // Deleting a category also drops every cached lesson and grade lesson in it,
                // walking backwards so removals don't skip entries.
                this.IsModified = true;
                this.ClientDataBuf.LessonActList = null;
                for (int i = this.ClientDataBuf.LessonList.Count - 1; i >= 0; i--)
                {
                    if (this.ClientDataBuf.LessonList[i].LessonCategoryId == value.AutoId)
                        this.ClientDataBuf.LessonList.RemoveAt(i);
                }
                for (int i = this.ClientDataBuf.GradeLessonList.Count - 1; i >= 0; i--)
                {
                    if (this.ClientDataBuf.GradeLessonList[i].LessonCategoryId == value.AutoId)
                        this.ClientDataBuf.GradeLessonList.RemoveAt(i);
                }
                this.ClientDataBuf.LessonCategoryList.Remove(enVCLessonCategory);
            }
            return result;
        }
        #endregion
        #region ModifyLessonCategory 修改课程类型。
        /// <summary>
        /// 修改课程类型。
        /// </summary>
        public KeyText<bool> ModifyLessonCategory(EnVCLessonCategory value)
        {
            // 检查参数
            if (value == null || value.AutoId == 0 || value.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCLessonCategory enVCLessonCategory = this.ClientDataBuf.LessonCategoryList.First(a => a.AutoId == value.AutoId);
            if (enVCLessonCategory == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // 维护客户端的索引号
            KeyText<bool> loadSequenceResult = EntityCommonFun.LoadSequence(this.ClientDataBuf.LessonCategoryList, value);
            // A sequencing failure returns that result before the server is called.
            if (loadSequenceResult.Key == false)
                return loadSequenceResult;
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.ModifyLessonCategory(value);
            // 修改客户端缓存
            if (result.Key)
            {
                this.IsModified = true;
                value.CopyProperty(enVCLessonCategory);
            }
            return result;
        }
        #endregion
        #region IsExistLessonCategory 检查是否已经存在指定的课程类型。
        /// <summary>
        /// 检查是否已经存在指定的课程类型。
        /// </summary>
        public bool IsExistLessonCategory(EnVCLessonCategory value)
        {
            // The argument's name is lowercased and trimmed, while cached names are only
            // lowercased. Example: " Math " matches a cached "math" but not "math ". The category
            // itself is excluded by AutoId.
            string valueName = value.Name.SafeToLower().SafeTrim();
            return this.ClientDataBuf.LessonCategoryList.Any(a => a.Name.SafeToLower() == valueName && a.AutoId != value.AutoId);
        }
        #endregion
        #region GetLessonCategory 获取课程类型。
        /// <summary>
        /// 获取课程类型。
        /// </summary>
        public EnVCLessonCategory GetLessonCategory(long autoId)
        {
            if (autoId == 0)
                return null;
            EnVCLessonCategory result = this.ClientDataBuf.LessonCategoryList.FirstOrDefault(a => a.AutoId == autoId);
            return result == null ? null : result.Clone();
        }
        /// <summary>
        /// 获取课程类型。
        /// </summary>
        public EnVCLessonCategory GetLessonCategory(String name)
        {
            // A null or blank name returns null; matching ignores case.
            name = name.SafeToLower().SafeTrim();
            if (string.IsNullOrEmpty(name))
                return null;
            EnVCLessonCategory result = this.ClientDataBuf.LessonCategoryList.FirstOrDefault(a => a.Name.SafeToLower() == name);
            return result == null ? null : result.Clone();
        }
        #endregion
        #region ListLessonCategory 获取所有课程类型。
        /// <summary>
        /// 获取所有课程类型。
        /// </summary>
        public IList<EnVCLessonCategory> ListLessonCategory()
        {
            List<EnVCLessonCategory> list = new List<EnVCLessonCategory>();
            foreach (EnVCLessonCategory item in this.ClientDataBuf.LessonCategoryList)
                list.Add(item.Clone());
            // Clones ordered by Sequence.
            return list.OrderBy(a => a.Sequence).ToList();
        }
        #endregion

        #region SetLessonCategoryTimeCell 设置
        public KeyText<bool> SetLessonCategoryTimeCell(EnVCLessonCategory LessonCategory, IList<VcTime> values)
        {
            // 检查参数
            if (LessonCategory == null || LessonCategory.AutoId == 0 || LessonCategory.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            EnVCLessonCategory LCategory = this.ClientDataBuf.LessonCategoryList.First(a => a.AutoId == LessonCategory.AutoId);
            if (LCategory == null)
                throw new Exception("客户端与服务端的数据不同步。");
            // 调用BizLogic处理
            KeyText<bool> result = this.ThisModule.BizLogic.LessonMng.SetLessonCategoryTimeCell(LessonCategory, values);
            // 修改客户端缓存
            if (result.Key)
            {
                this.IsModified = true;

                // The cache entry is found by the category's identifier, or created with the
                // category time kind. Values are copied into a new list so later changes by the
                // caller don't reach the cache, and null stores null.
                EntityIdf entityIdf = new EntityIdf(LessonCategory);
                EntityTimes entityTimes = this.ClientDataBuf.LsnCtgyTimesList.FirstOrDefault(a => a.Entity == entityIdf);
                if (entityTimes == null)
                {
                    entityTimes = new EntityTimes
                    {
                        Entity = entityIdf,
                        Kind = EntityTimeCellKind.LsnCategoryTime,
                    };
                    this.ClientDataBuf.LsnCtgyTimesList.Add(entityTimes);
                }
                entityTimes.Values = values == null ? null : new List<VcTime>(values);
            }
            // 返回
            return new KeyText<bool>(true);
        }
        #endregion

        #region GetLessonCategoryTimeCell 获取课程类型表的时间格状态
        /// <summary>
        /// 获取课程类型表的时间格状态
        /// </summary>
        /// <returns></returns>
        public IList<VcTime> GetLessonCategoryTimeCell(EnVCLessonCategory LessonCategory)
        {
            // 检查参数
            if (LessonCategory == null || LessonCategory.AutoId == 0 || LessonCategory.SolutionId != this.ThisModule.Solution.AutoId)
                throw new Exception("错误的参数。");
            // 获取服务端数据
            EntityIdf entityIdf = new EntityIdf(LessonCategory);
            // Returns a copy of the stored times, or null when there is no entry or no values.
            EntityTimes entityTimes = this.ClientDataBuf.LsnCtgyTimesList.FirstOrDefault(a => a.Entity == entityIdf);
            return (entityTimes != null && entityTimes.Values != null) ? new List<VcTime>(entityTimes.Values) : null;
        }
        #endregion
        #endregion

        #region 构造存取函数
        /// <summary>
        /// ThisModule is assigned before the reload because the reload reads both Solution and
        /// BizLogic from it.
        /// </summary>
        public LessonMngImpl(ISolutionEngine thisModule)
        {
            this.ThisModule = thisModule;
            this.ReLoadClientDataBuf();
        }
        #endregion

        #region 定义辅助函数
        public DataProviderLesson GetDataProvider()
        {
            // Built afresh from the current ClientDataBuf on each call.
            return new DataProviderLesson(this.ClientDataBuf, true);
        }

        /// <summary>
        /// 检查存取函数并加载客户端数据的局部方案缓存。
        /// </summary>
        public void ReLoadClientDataBuf(Boolean IsAdJust = false)
        {
            // Replaces the whole container, so lists obtained earlier from ClientDataBuf, or "Buf"
            // results, still refer to the old data. IsModified is reset to false afterwards.
            this.ClientDataBuf = this.ThisModule.BizLogic.DataPacketBuilder.GetLessonData(this.ThisModule.Solution.AutoId, IsAdJust);
            this.ReLoadEntityTimes();
            this.IsModified = false;
        }
        #endregion

        #region 更新方法
        /// <summary>
        /// 不重新加载数据，只是重新加载和客户端Solution相关的EntityTimes
        /// </summary>
        private void ReLoadEntityTimes()
        {
            // Drops category time cells the solution doesn't enable. The walk runs backwards so
            // RemoveAt doesn't skip entries, and entries without values are left alone.
            VcSolution solution = new VcSolution(this.ThisModule.Solution);
            foreach (EntityTimes entityTimes in this.ClientDataBuf.LsnCtgyTimesList)
            {
                if (entityTimes.Values == null)
                    continue;
                for (int i = entityTimes.Values.Count - 1; i >= 0; i--)
                    if (solution.TimeIsEnabled(entityTimes.Values[i], false) == false)
                        entityTimes.Values.RemoveAt(i);
            }
        }

        /// <summary>
        /// 获取课程实例。
        /// </summary>
        public EnVCLessonAct GetAct(long actId)
        {
            // Queries the data builder on every call instead of reading the cached act list, so it
            // works even while that list is null.
            return this.ThisModule.BizLogic.DataPacketBuilder.ListLessonAct(this.ThisModule.Solution.AutoId).FirstOrDefault(item => item.AutoId == actId);
        }

        /// <summary>
        /// 获取指定课程的所有实例。
        /// </summary>
        public IList<EnVCLessonAct> GetLessonAct(long lessonId)
        {
            // Needs LessonActList to be loaded; methods that null it must be followed by
            // ReLoadActList before this is called.
            return new List<EnVCLessonAct>(this.ClientDataBuf.LessonActList.Where(item => item.LessonId == lessonId));
        }
        /// <summary>
        /// 获取所有课程实例。
        /// </summary>
        public IList<EnVCLessonAct> GetLessonActs()
        {
            // Returns the cached list itself, which is null after any change that clears it.
            return this.ClientDataBuf.LessonActList;
        }

        /// <summary>
        /// 重新加载活动 ActList 数据。
        /// </summary>
        public void ReLoadActList()
        {
            // Refills the cached act list from the data builder, then trims category time cells
            // the solution doesn't enable.
            IList<EnVCLessonAct> acts = this.ThisModule.BizLogic.DataPacketBuilder.ListLessonAct(this.ThisModule.Solution.AutoId);
            // 客户端维护字段
            this.ClientDataBuf.LessonActList = acts.ToList();
            this.ReLoadEntityTimes();
        }
        /// <summary>
        /// 应用SolutionEngine计算出来的临时结果。
        /// </summary>
        public KeyText<bool> SetScheduleTransient(DtScheduleTransient transient)
        {
            // Cached locks take IsLocked from the matching transient entry. Each match is nulled
            // in the caller's list, so the next loop adds only unmatched entries, and only those
            // that are locked, as clones.
            if (transient.EntityLockList != null)
            {
                foreach (EntityLock item in this.ClientDataBuf.EntityLockList)
                {
                    int index = transient.EntityLockList.IndexOf(a => a != null && a.Entity == item.Entity);
                    if (index >= 0)
                    {
                        item.IsLocked = transient.EntityLockList[index].IsLocked;
                        transient.EntityLockList[index] = null;
                    }
                }
                foreach (EntityLock item in transient.EntityLockList)
                    if (item != null && item.IsLocked)
                        this.ClientDataBuf.EntityLockList.Add(item.Clone());
            }
            if (transient.ActList != null)
            {
                // Transient acts are keyed by AutoId. Only acts already in the cached list get
                // their lock and time updated, and transient acts not in the cache are ignored.
                // The cached act list must be loaded when ActList is given.
                SortedDictionary<long, EnVCLessonAct> cache = transient.ActList.ToSortedDictionary(a => a.AutoId);
                foreach (EnVCLessonAct item in this.ClientDataBuf.LessonActList)
                {
                    EnVCLessonAct act;
                    if (cache.TryGetValue(item.AutoId, out act))
                    {
                        item.IsLocked = act.IsLocked;
                        item.TimeValue = act.TimeValue;
                    }
                }
            }
            // Success is returned in every case that gets this far, and IsModified is left as it
            // was.
            return new KeyText<bool>(true);
        }
        #endregion
    }
}
