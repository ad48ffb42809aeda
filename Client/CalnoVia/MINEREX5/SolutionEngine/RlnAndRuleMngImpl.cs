/*
 * Keeps a client-side buffer of one scheduling solution's rules and group relations, and routes
 * every edit through the business-logic layer before patching that buffer. The constructor loads
 * ClientDataBuf from ThisModule.BizLogic.DataPacketBuilder and then drops every stored time the
 * solution does not enable; ReLoadClientDataBuf repeats this on demand. Most Set/Add/Modify/Delete
 * methods call the matching ThisModule.BizLogic.RlnAndRuleMng operation first, change
 * ClientDataBuf only when the returned KeyText reports success, and then raise IsModified. Most
 * reads answer from the buffer and return copies, while the special-rule lists are read from the
 * database through DbHelper. The different group kinds share GroupMemberRelationList and
 * AtypicalGroupTimeList, keyed by each group's EntityIdf.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using Model = CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// Owns ClientDataBuf and IsModified for a single ISolutionEngine. Every cached lookup finds
    /// its entry by comparing an EntityIdf, or an AutoId, against the entries in a buffer list.
    /// </summary>
    public class RlnAndRuleMngImpl
    {
        /// <summary>
        /// Binds the manager to one solution module and fills the buffer at once, so the instance
        /// is ready for reads as soon as construction returns.
        /// </summary>
        public RlnAndRuleMngImpl(ISolutionEngine thisModule)
        {
            ThisModule = thisModule;
            // ThisModule must be assigned before this call, because ReLoadClientDataBuf reads
            // ThisModule.BizLogic and ThisModule.Solution.
            this.ReLoadClientDataBuf();
        }

        #region 定义

        /// <summary>
        /// Supplies the current Solution, whose AutoId scopes every check and query here, and
        /// BizLogic, through which every persistent change goes.
        /// </summary>
        internal ISolutionEngine ThisModule { get; private set; }
        /// <summary>
        /// Only ReLoadClientDataBuf replaces this instance; every other method changes its lists in
        /// place. A DataProviderRlnAndRule created before a reload was built over the earlier
        /// instance.
        /// </summary>
        internal DataContainerRlnAndRule ClientDataBuf { get; private set; }
        /// <summary>
        /// Set to true after each successful local buffer change and cleared only by
        /// ReLoadClientDataBuf. The special-rule and screening-rule methods never set it.
        /// </summary>
        public bool IsModified { get; set; }

        #endregion 定义

        #region 约束

        public DataProviderRlnAndRule GetDataProvider()
        {
            // Builds a new provider on each call, over whatever ClientDataBuf is current at that
            // moment.
            return new DataProviderRlnAndRule(ClientDataBuf, true);
        }

        #region 教职实体的其他约束
        /// <summary>
        /// Stamps the entity with the current solution's id as a side effect. It throws when
        /// VcAbsRuleLogic says the entity's type takes no such rules. Otherwise it returns a new
        /// list of the values stored in the matching EntityAbsRules entry. It returns null both
        /// when there is no entry and when the entry's Values is null.
        /// </summary>
        public IList<Model.VcTimeAbsRule> GetEntityRule(Model.ISlnEntity entity)
        {
            entity.SolutionId = ThisModule.Solution.AutoId;
            if (entity.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");
            if (!VcAbsRuleLogic.IsContainAbsRule(entity)) throw new Exception("实体类型不支持对象约束设置：" + entity.GetType().Name);

            // This identity is the key compared against each EntityAbsRuleList entry's Entity.
            Model.EntityIdf entityIdf = new EntityIdf(entity);
            Model.EntityAbsRules item = TelriRio2.FirstOrDefault(ClientDataBuf.EntityAbsRuleList, o => o.Entity == entityIdf);
            if (item != null && item.Values != null)
                return new List<VcTimeAbsRule>(item.Values);
            else
                return null;
        }

        /// <summary>
        /// Returns success without calling the backend when TimeAbsRuleListEquals finds the new
        /// list equal to the buffered one, which may be null. Otherwise it persists through
        /// BizLogic. Only on success does it add or update the buffered entry with a copy of
        /// values, so later changes to the caller's list do not reach the buffer.
        /// </summary>
        public KeyText<bool> SetEntityRule(Model.ISlnEntity entity, IList<Model.VcTimeAbsRule> values)
        {
            entity.SolutionId = ThisModule.Solution.AutoId;
            if (entity.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");
            if (!VcAbsRuleLogic.IsContainAbsRule(entity)) throw new Exception("实体类型不支持对象约束设置：" + entity.GetType().Name);
            // Because of this shortcut, a no-op edit leaves IsModified unchanged.
            if (VcAbsRuleLogic.TimeAbsRuleListEquals(GetEntityRule(entity), values, ThisModule.Solution)) return new KeyText<bool>(true);

            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.SetEntityRule(new Model.EntityIdf(entity), values);
            // On failure the buffer and IsModified stay as they were, and the caller receives the
            // backend's KeyText unchanged.
            if (ret.Key)
            {
                EntityIdf entityIdf = new EntityIdf(entity);
                EntityAbsRules item = TelriRio2.FirstOrDefault(ClientDataBuf.EntityAbsRuleList, o => o.Entity == entityIdf);
                if (item == null)
                    ClientDataBuf.EntityAbsRuleList.Add(new EntityAbsRules() { Entity = entityIdf, Values = new List<VcTimeAbsRule>(values) });
                else
                    item.Values = new List<VcTimeAbsRule>(values);
                this.IsModified = true;
            }
            return ret;
        }
        #endregion

        #region 老师特殊约束
        /// <summary>
        /// Special rules are not patched in the buffer. After the backend call,
        /// ClientDataBuf.ReloadSpecialRule runs whatever ret reports, and IsModified is not
        /// touched. The other add, modify and delete methods for teacher and subject special rules
        /// follow the same pattern.
        /// </summary>
        public KeyText<bool> AddTeacherSpecialRule(Data.Rule.EnVCTeacherSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.AddTeacherSpecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        public KeyText<bool> AddSubjectSpecialRule(Data.Rule.EnVCSubjectSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.AddSubjectSpecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        public KeyText<bool> ModifyTeacherSoecialRule(Data.Rule.EnVCTeacherSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyTeacherSoecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        public KeyText<bool> ModifySubjectSoecialRule(Data.Rule.EnVCSubjectSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.ModifySubjectSoecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        public KeyText<bool> DeleteTeacherSpecialRule(Data.Rule.EnVCTeacherSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteTeacherSpecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        public KeyText<bool> DeleteSubjectSpecialRule(Data.Rule.EnVCSubjectSpecialRule value)
        {
            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteSubjectSpecialRule(value);
            ClientDataBuf.ReloadSpecialRule();
            return ret;
        }

        /// <summary>
        /// Reads from the database through DbHelper rather than from ClientDataBuf. It keeps only
        /// rows whose SolutionId equals the current solution's AutoId.
        /// </summary>
        public IList<Data.Rule.EnVCTeacherSpecialRule> ListTeacherSpecialRule()
        {
            IList<Data.Rule.EnVCTeacherSpecialRule> ret = ThisModule.BizLogic.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRule>(
                new WhereList { new WhereNodeInt("SolutionId", ThisModule.Solution.AutoId) });

            // One extra query per rule fills ExTeacherIds from the detail rows linked by RuleId;
            // with N rules this issues N + 1 queries.
            foreach (var item in ret)
            {
                // Overwrites ExTeacherIds with the TeacherId of each detail row whose RuleId
                // equals this rule's AutoId.
                item.ExTeacherIds = TelriRio2.ToList(TelriRio2.Select(ThisModule.BizLogic.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRuleDetails>(new WhereList { new WhereNodeInt("RuleId", item.AutoId) }), detail => detail.TeacherId));
            }

            return ret;
        }

        /// <summary>
        /// Subject special rules have no detail rows to attach, so this takes a single query.
        /// </summary>
        public IList<Data.Rule.EnVCSubjectSpecialRule> ListSubjectSpecialRule()
        {
            return ThisModule.BizLogic.DbHelper.Query<Data.Rule.EnVCSubjectSpecialRule>(
                new WhereList { new WhereNodeInt("SolutionId", ThisModule.Solution.AutoId) });
        }

        /// <summary>
        /// Screening-rule edits go straight to the backend. Unlike the other special rules, nothing
        /// in ClientDataBuf is reloaded or patched afterwards, and IsModified stays as it was.
        /// </summary>
        public KeyText<bool> AddScreeningTeacherSpecialRule(Data.Rule.EnVCTeacherScreeningSpecialRule value)
        {
            return ThisModule.BizLogic.RlnAndRuleMng.AddScreeningTeacherSpecialRule(value);
        }

        public KeyText<bool> ModifyScreeningTeacherSoecialRule(Data.Rule.EnVCTeacherScreeningSpecialRule value)
        {
            return ThisModule.BizLogic.RlnAndRuleMng.ModifyScreeningTeacherSoecialRule(value);
        }

        public KeyText<bool> DeleteScreeningTeacherSpecialRule(Data.Rule.EnVCTeacherScreeningSpecialRule value)
        {
            return ThisModule.BizLogic.RlnAndRuleMng.DeleteScreeningTeacherSpecialRule(value);
        }

        public IList<Data.Rule.EnVCTeacherScreeningSpecialRule> ListScreeningTeacherSpecialRule()
        {
            IList<Data.Rule.EnVCTeacherScreeningSpecialRule> ret = ThisModule.BizLogic.DbHelper.Query<Data.Rule.EnVCTeacherScreeningSpecialRule>(
                new WhereList { new WhereNodeInt("SolutionId", ThisModule.Solution.AutoId) });

            // Fills ExTeacherIds the same way ListTeacherSpecialRule does: one detail query per
            // screening rule.
            foreach (var item in ret)
            {
                item.ExTeacherIds = TelriRio2.ToList(TelriRio2.Select(ThisModule.BizLogic.DbHelper.Query<Data.Rule.EnVCTeacherScreeningSpecialRuleDetails>(new WhereList { new WhereNodeInt("RuleId", item.AutoId) }), detail => detail.TeacherId));
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// 设置规则——年级班主任安排时间限制，规则类型：否定
        /// 用于处理班主任安排时间段的限制
        /// </summary>
        /// <value>课时</value>
        public IList<Model.VcTimeAbsRule> GetSquadManagerRules(Model.EnVCGrade grade)
        {
            // Unlike GetEntityRule, this does not stamp the grade; it checks the grade's
            // SolutionId as given, and a mismatch throws. The result is a copy of the grade's
            // SquadManagerRuleList values, or null when there is no entry or its Values is null.
            if (grade.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");
            EntityIdf entityIdf = new EntityIdf(grade);

            EntityAbsRules item = TelriRio2.FirstOrDefault(ClientDataBuf.SquadManagerRuleList, o => o.Entity == entityIdf);
            if (item != null && item.Values != null)
                return new List<VcTimeAbsRule>(item.Values);
            else
                return null;
        }

        /// <summary>
        /// Mirrors SetEntityRule over SquadManagerRuleList. It rejects a grade from another
        /// solution, skips the backend when the lists compare equal, and adds or updates a copy of
        /// values only after a successful backend call.
        /// </summary>
        public KeyText<bool> SetSquadManagerRules(Model.EnVCGrade grade, IList<Model.VcTimeAbsRule> values)
        {
            if (grade.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");
            if (VcAbsRuleLogic.TimeAbsRuleListEquals(GetSquadManagerRules(grade), values, ThisModule.Solution))
                return new KeyText<bool>(true);

            KeyText<bool> ret = ThisModule.BizLogic.RlnAndRuleMng.SetSquadManagerRules(grade, values);
            if (ret.Key)
            {
                EntityIdf entityIdf = new EntityIdf(grade);
                EntityAbsRules item = TelriRio2.FirstOrDefault(ClientDataBuf.SquadManagerRuleList, o => o.Entity == entityIdf);
                if (item == null)
                    ClientDataBuf.SquadManagerRuleList.Add(new EntityAbsRules() { Entity = entityIdf, Values = new List<VcTimeAbsRule>(values) });
                else
                    item.Values = new List<VcTimeAbsRule>(values);
                this.IsModified = true;
            }
            return ret;
        }

        /// <summary>
        /// 设置规则——双课节上课时间，规则类型：肯定
        /// 用于处理双课节的时间，也就是课程递退时一次跨多个课时
        /// </summary>
        /// <value>课时</value>
        public IList<Model.VcTime> GetDoubleLessonStartTime()
        {
            // A null buffer value means no start times are stored. Otherwise the caller gets a
            // copy, so changes to it do not touch ClientDataBuf.
            if (this.ClientDataBuf.DblLsnStartTimes == null) return null;
            List<VcTime> values = new List<VcTime>(this.ClientDataBuf.DblLsnStartTimes);
            return values;
        }

        /// <summary>
        /// Sends the whole list together with the current Solution. On success it replaces the
        /// buffered list with a copy. There is no equality shortcut, so an unchanged list still
        /// reaches the backend and sets IsModified.
        /// </summary>
        public KeyText<bool> SetDoubleLessonStartTime(IList<Model.VcTime> values)
        {
            KeyText<bool> ret = this.ThisModule.BizLogic.RlnAndRuleMng.SetDoubleLessonStartTime(ThisModule.Solution, values);
            if (ret.Key)
            {
                this.ClientDataBuf.DblLsnStartTimes = new List<VcTime>(values);
                this.IsModified = true;
            }
            return ret;
        }

        /// <summary>
        /// 班主任固定上课时间
        /// </summary>
        /// <value>课时</value>
        public IList<VcTime> GetHeadTeacherFixedAct(Model.EnVCGrade grade)
        {
            // There is no SolutionId check here: the grade is looked up only by its EntityIdf in
            // SquadMangerFixedTimeList. The result is a copy, or null.
            EntityIdf entityIdf = new EntityIdf(grade);
            EntityTimes item = TelriRio2.FirstOrDefault(ClientDataBuf.SquadMangerFixedTimeList, o => o.Entity == entityIdf);
            if (item != null && item.Values != null)
                return new List<VcTime>(item.Values);
            else
                return null;
        }

        /// <summary>
        /// Persists first, then adds or updates the grade's entry. A null values is stored as null
        /// rather than copied, and GetHeadTeacherFixedAct then returns null for that grade.
        /// </summary>
        public KeyText<bool> SetHeadTeacherFixedAct(Model.EnVCGrade grade, IList<VcTime> values)
        {
            KeyText<bool> ret = this.ThisModule.BizLogic.RlnAndRuleMng.SetHeadTeacherFixedAct(grade, values);
            if (ret.Key)
            {
                EntityIdf entityIdf = new EntityIdf(grade);
                EntityTimes item = TelriRio2.FirstOrDefault(ClientDataBuf.SquadMangerFixedTimeList, o => o.Entity == entityIdf);
                if (item == null)
                {
                    // New entries are created with the kind SquadManagerFixedTime; existing entries
                    // keep their kind and only get their values replaced.
                    item = new EntityTimes() { Entity = entityIdf, Kind = EntityTimeCellKind.SquadManagerFixedTime };
                    ClientDataBuf.SquadMangerFixedTimeList.Add(item);
                }
                item.Values = values == null ? null : new List<VcTime>(values);
                this.IsModified = true;
            }
            return ret;
        }

        #region 规则组
        /// <summary>
        /// A null memberType returns every group. Otherwise the type is first mapped through
        /// EntityIdf.GetProtogenesisType, and only groups whose MemberTypeName equals that type's
        /// Name are kept. The matches are cloned and ordered by Sequence; for example, groups with
        /// Sequence 3, 1 and 2 come back as 1, 2, 3.
        /// </summary>
        public IList<EnVCGroupOfRule> ListGroupOfRule(Type memberType)
        {
            var list = new List<EnVCGroupOfRule>();
            string memberTypeName = memberType == null ? null : EntityIdf.GetProtogenesisType(memberType).Name;

            foreach (var item in ClientDataBuf.GroupOfRuleList)
            {
                if (memberTypeName == null || item.MemberTypeName == memberTypeName)
                    list.Add(item.Clone());
            }

            return TelriRio2.ToList(TelriRio2.OrderBy(list, entity => entity.Sequence));
        }

        /// <summary>
        /// Asks the backend, not the buffer. IsExistGroupOfRule, by contrast, checks names only
        /// against ClientDataBuf.
        /// </summary>
        public bool ExistGroupOfRule(EnVCGroupOfRuleEx value)
        {
            return ThisModule.BizLogic.RlnAndRuleMng.ExistGroupOfRule(value).Key;
        }

        /// <summary>
        /// The backend receives a Clone of value, while the buffer is filled from the original
        /// value's Rules and Members. On success, the entity returned by the backend is cached, not
        /// value. Its EntityIdf becomes the key of a new EntityAbsRules entry and the From of one
        /// GroupMember relation per member, each relation holding its own Clone of that identity.
        /// </summary>
        public KeyText<EnVCGroupOfRule> AddGroupOfRule(EnVCGroupOfRuleEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.AddGroupOfRule(value2);
            // Failure here is signalled by a null Key rather than a false flag, so the buffer
            // updates below run only for a group the backend created.
            if (ret.Key == null) return ret;

            ClientDataBuf.GroupOfRuleList.Add(ret.Key);
            IsModified = true;

            var entityIdf = new EntityIdf(ret.Key);
            ClientDataBuf.EntityAbsRuleList.Add(new EntityAbsRules { Entity = entityIdf, Values = value.Rules == null ? null : new List<VcTimeAbsRule>(value.Rules) });
            if (value.Members != null)
            {
                foreach (var item in value.Members)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = item.Clone() });
                }
            }

            return ret;
        }

        /// <summary>
        /// After the backend succeeds, this removes every trace of the group from the buffer. It
        /// removes the group's EntityAbsRules entry, then each relation whose From is the group,
        /// and last the cached group row. TelriRio2.First is used to find that row, so the group is
        /// expected to be in GroupOfRuleList.
        /// </summary>
        public KeyText<bool> DeleteGroupOfRule(EnVCGroupOfRule value)
        {
            var ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteGroupOfRule(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfRuleList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.EntityAbsRuleList, o => o.Entity == entityIdf);
            if (item != null)
                ClientDataBuf.EntityAbsRuleList.Remove(item);

            // Walks backwards so that RemoveAt does not shift items not yet visited. With
            // relations [A, B, C], where A and C start at this group, i=2 removes C, i=1 keeps B
            // and i=0 removes A, leaving [B].
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }

            ClientDataBuf.GroupOfRuleList.Remove(entity);
            IsModified = true;
            return ret;
        }

        /// <summary>
        /// Replaces the group's buffered data. The rule entry is added or updated with a copy of
        /// value.Rules, and null stays null. All of the group's relations are dropped and rebuilt
        /// from value.Members, so a null Members leaves the group with none. Unlike AddGroupOfRule,
        /// value itself goes to the backend, not a clone.
        /// </summary>
        public KeyText<bool> ModifyGroupOfRule(EnVCGroupOfRuleEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfRule(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfRuleList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.EntityAbsRuleList, o => o.Entity == entityIdf);
            if (item == null)
            {
                item = new EntityAbsRules { Entity = entityIdf };
                ClientDataBuf.EntityAbsRuleList.Add(item);
            }
            item.Values = value.Rules == null ? null : new List<VcTimeAbsRule>(value.Rules);
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }
            if (value.Members != null)
            {
                foreach (var member in value.Members)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = member.Clone() });
                }
            }

            // Updates the cached instance in place rather than swapping in value, so
            // GroupOfRuleList keeps the same object at the same position.
            ExClone.CopyProperty(value, entity, new string[0]);
            IsModified = true;
            return ret;
        }

        /// <summary>
        /// A case-insensitive duplicate-name test over the buffered groups of every member type. It
        /// ignores the group with value's own AutoId, so keeping a group's current name is not a
        /// clash. Example: value named " Math " with AutoId 5 becomes "math"; a cached group named
        /// "MATH" with AutoId 7 makes the result true, but the same name on AutoId 5 does not. Only
        /// value's name is trimmed.
        /// </summary>
        public bool IsExistGroupOfRule(EnVCGroupOfRule value)
        {
            string name = TorsaRen.Extend.ExString.SafeTrim(TorsaRen.Extend.ExString.SafeToLower(value.Name));
            return TelriRio2.Any(ClientDataBuf.GroupOfRuleList, o => TorsaRen.Extend.ExString.SafeToLower(o.Name) == name && o.AutoId != value.AutoId);
        }

        /// <summary>
        /// Returns a Clone() of the cached group, or null when no group has that id.
        /// </summary>
        public EnVCGroupOfRule GetGroupOfRule(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfRuleList, o => o.AutoId == id);
            if (ret != null) return ret.Clone();
            return null;
        }

        /// <summary>
        /// The name is lowered and trimmed first, and a name that is null or empty after that
        /// returns null. memberType must not be null. It is matched by its own Name, without the
        /// GetProtogenesisType mapping that ListGroupOfRule applies.
        /// </summary>
        public EnVCGroupOfRule GetGroupOfRule(string groupName, Type memberType)
        {
            groupName = TorsaRen.Extend.ExString.SafeTrim(TorsaRen.Extend.ExString.SafeToLower(groupName));
            if (string.IsNullOrEmpty(groupName)) return null;

            var item = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfRuleList, o => o.MemberTypeName == memberType.Name && TorsaRen.Extend.ExString.SafeToLower(o.Name) == groupName);
            return item == null ? null : item.Clone();
        }

        /// <summary>
        /// Builds the extended view from three buffer lists: the group row, its EntityAbsRules
        /// entry and each relation whose From is the group. Rules is assigned only when that entry
        /// exists and has values. Each relation's To is cloned into Members in relation-list order,
        /// and Members is an empty list for a group with no relations.
        /// </summary>
        public EnVCGroupOfRuleEx GetGroupOfRuleEx(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfRuleList, o => o.AutoId == id);
            if (ret == null) return null;

            var ret2 = new EnVCGroupOfRuleEx(ret) { Members = new List<EntityIdf>() };
            var entityIdf = new EntityIdf(ret2);
            var item2 = TelriRio2.FirstOrDefault(ClientDataBuf.EntityAbsRuleList, o => o.Entity == entityIdf);
            if (item2 != null && item2.Values != null)
                ret2.Rules = new List<VcTimeAbsRule>(item2.Values);
            foreach (var item in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                ret2.Members.Add(item.To.Clone());
            }
            return ret2;
        }
        #endregion 规则组

        #region 周课时顺序
        /// <summary>
        /// Lesson-series groups keep no side data in the buffer, so reads and edits here touch only
        /// GroupOfLsnSeriesList.
        /// </summary>
        public EnVCGroupOfLsnSeries GetGroupOfLsnSeries(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfLsnSeriesList, o => o.AutoId == id);
            if (ret == null) return null;
            return ret.Clone();
        }

        public IList<EnVCGroupOfLsnSeries> ListGroupOfLsnSeries()
        {
            return TelriRio2.ToList(TelriRio2.Select(ClientDataBuf.GroupOfLsnSeriesList, entity => entity.Clone()));
        }

        /// <summary>
        /// A non-null ret.Key means success. The entity the backend returns is the one cached, not
        /// value.
        /// </summary>
        public KeyText<EnVCGroupOfLsnSeries> AddGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.AddGroupOfLsnSeries(value);
            if (ret.Key != null)
            {
                ClientDataBuf.GroupOfLsnSeriesList.Add(ret.Key);
                IsModified = true;
            }
            return ret;
        }

        /// <summary>
        /// Checks the solution, deletes through the backend, and removes the cached row only when
        /// ret.Key is true.
        /// </summary>
        public KeyText<bool> DeleteGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteGroupOfLsnSeries(value);
            if (ret.Key)
            {
                var entity = TelriRio2.First(ClientDataBuf.GroupOfLsnSeriesList, o => o.AutoId == value.AutoId);
                ClientDataBuf.GroupOfLsnSeriesList.Remove(entity);
                IsModified = true;
            }
            return ret;
        }

        /// <summary>
        /// After a successful backend call, updates the cached row in place from value.
        /// </summary>
        public KeyText<bool> ModifyGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfLsnSeries(value);
            if (ret.Key)
            {
                var entity = TelriRio2.First(ClientDataBuf.GroupOfLsnSeriesList, o => o.AutoId == value.AutoId);
                ExClone.CopyProperty(value, entity, new string[0]);
                IsModified = true;
            }
            return ret;
        }
        #endregion 周课时顺序

        #region 教职异类的组
        /// <summary>
        /// Joins the cached group with its AtypicalGroupTime entry and its member relations. Each
        /// member identity is resolved through EntityCommonFun.GetEntityFromIdf and then cast with
        /// as. A target that does not resolve to an EnVCTeacher therefore appears as a null element
        /// in ExMembers.
        /// </summary>
        public EnVCGroupOfTchMutexEx GetGroupOfTchMutex(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfTchMutexList, o => o.AutoId == id);
            if (ret == null) return null;

            var ret2 = new EnVCGroupOfTchMutexEx(ret) { ExMembers = new List<EnVCTeacher>() };
            var entityIdf = new EntityIdf(ret2);
            // Only time entries of kind AtypicalGroupTime count as the group's ExTimes.
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf && o.Kind == EntityTimeCellKind.AtypicalGroupTime);
            if (item != null && item.Values != null)
                ret2.ExTimes = new List<VcTime>(item.Values);
            foreach (var item2 in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                ret2.ExMembers.Add(EntityCommonFun.GetEntityFromIdf(ThisModule, item2.To) as EnVCTeacher);
            }
            return ret2;
        }

        /// <summary>
        /// Clones every cached mutex group; no member or time data is attached.
        /// </summary>
        public IList<EnVCGroupOfTchMutex> ListGroupOfTchMutex()
        {
            return TelriRio2.ToList(TelriRio2.Select(ClientDataBuf.GroupOfTchMutexList, entity => entity.Clone()));
        }

        /// <summary>
        /// Follows the same flow as AddGroupOfRule, with two differences. The group's times go into
        /// AtypicalGroupTimeList with kind AtypicalGroupTime. The members are teacher objects, each
        /// turned into a new EntityIdf rather than cloned.
        /// </summary>
        public KeyText<EnVCGroupOfTchMutex> AddGroupOfTchMutex(EnVCGroupOfTchMutexEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.AddGroupOfTchMutex(value2);
            if (ret.Key == null) return ret;

            ClientDataBuf.GroupOfTchMutexList.Add(ret.Key);
            IsModified = true;

            var entityIdf = new EntityIdf(ret.Key);
            ClientDataBuf.AtypicalGroupTimeList.Add(new EntityTimes { Kind = EntityTimeCellKind.AtypicalGroupTime, Entity = entityIdf, Values = value.ExTimes == null ? null : new List<VcTime>(value.ExTimes) });
            if (value.ExMembers != null)
            {
                foreach (var item in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = new EntityIdf(item) });
                }
            }

            return ret;
        }

        /// <summary>
        /// The time entry is found by identity alone, without the Kind filter used in
        /// GetGroupOfTchMutex, and only the first match is removed. The group's relations and its
        /// cached row are then removed as well.
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchMutex(EnVCGroupOfTchMutex value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteGroupOfTchMutex(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchMutexList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf);
            if (item != null)
                ClientDataBuf.AtypicalGroupTimeList.Remove(item);

            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }

            ClientDataBuf.GroupOfTchMutexList.Remove(entity);
            IsModified = true;
            return ret;
        }

        /// <summary>
        /// value is cloned before going to the backend. On success, the buffered time entry is
        /// created with kind AtypicalGroupTime if it is missing, and its values are replaced. The
        /// relations from the group are rebuilt from ExMembers, and the cached row is updated in
        /// place.
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchMutex(EnVCGroupOfTchMutexEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfTchMutex(value2);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchMutexList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf);
            if (item == null)
            {
                item = new EntityTimes { Kind = EntityTimeCellKind.AtypicalGroupTime, Entity = entityIdf };
                ClientDataBuf.AtypicalGroupTimeList.Add(item);
            }
            item.Values = value.ExTimes == null ? null : new List<VcTime>(value.ExTimes);
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }
            if (value.ExMembers != null)
            {
                foreach (var member in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = new EntityIdf(member) });
                }
            }

            ExClone.CopyProperty(value, entity, new string[0]);
            IsModified = true;
            return ret;
        }
        #endregion


        #region 教职活动风格的组
        /// <summary>
        /// Style groups keep no time entry. Only member relations are joined, each resolved to an
        /// EnVCTeacher, or to null, as in GetGroupOfTchMutex.
        /// </summary>
        public EnVCGroupOfTchStyleEx GetGroupOfTchStyle(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfTchStyleList, o => o.AutoId == id);
            if (ret == null) return null;

            var ret2 = new EnVCGroupOfTchStyleEx(ret) { ExMembers = new List<EnVCTeacher>() };
            var entityIdf = new EntityIdf(ret2);
            foreach (var item2 in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                ret2.ExMembers.Add(EntityCommonFun.GetEntityFromIdf(ThisModule, item2.To) as EnVCTeacher);
            }
            return ret2;
        }

        public IList<EnVCGroupOfTchStyle> ListGroupOfTchStyle()
        {
            return TelriRio2.ToList(TelriRio2.Select(ClientDataBuf.GroupOfTchStyleList, entity => entity.Clone()));
        }

        /// <summary>
        /// Before linking the new group's members, removes every relation from a group with the
        /// same EntityTypeName as this one whose To is one of those teachers. This takes each
        /// listed teacher out of any other style group in the buffer. Example: teacher T is linked
        /// to style group 1; adding group 2 with T removes 1→T and adds 2→T. A null ExMembers skips
        /// both steps.
        /// </summary>
        public KeyText<EnVCGroupOfTchStyle> AddGroupOfTchStyle(EnVCGroupOfTchStyleEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.AddGroupOfTchStyle(value2);
            if (ret.Key == null) return ret;
            ClientDataBuf.GroupOfTchStyleList.Add(ret.Key);
            IsModified = true;

            if (value.ExMembers != null)
            {
                var entityId = new EntityIdf(ret.Key);
                for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
                {
                    var entityRelation = ClientDataBuf.GroupMemberRelationList[i];
                    if (entityRelation.From.EntityTypeName == entityId.EntityTypeName && TelriRio2.Any(value.ExMembers, enVCTeacher => entityRelation.To == new EntityIdf(enVCTeacher)))
                        ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
                }
                foreach (var item in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityId.Clone(), To = new EntityIdf(item) });
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes the group's relations and its cached row. Style groups have no time entry to
        /// clean up.
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchStyle(EnVCGroupOfTchStyle value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteGroupOfTchStyle(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchStyleList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }

            ClientDataBuf.GroupOfTchStyleList.Remove(entity);
            IsModified = true;
            return ret;
        }

        /// <summary>
        /// Drops the relations that start at this group, plus relations from any group of the same
        /// type that point to one of the new members. It then links each member to this group.
        /// Among groups of this type in the buffer, each listed teacher ends up linked only to this
        /// group. Unlike the Add method, value goes to the backend without being cloned.
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchStyle(EnVCGroupOfTchStyleEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfTchStyle(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchStyleList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var entityRelation = ClientDataBuf.GroupMemberRelationList[i];
                if (entityRelation.From == entityIdf || (value.ExMembers != null && entityRelation.From.EntityTypeName == entityIdf.EntityTypeName && TelriRio2.Any(value.ExMembers, enVCTeacher => entityRelation.To == new EntityIdf(enVCTeacher))))
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }
            if (value.ExMembers != null)
            {
                foreach (var member in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = new EntityIdf(member) });
                }
            }

            // Updates the cached row in place only after the relations are settled, matching the
            // other Modify methods.
            ExClone.CopyProperty(value, entity, new string[0]);
            IsModified = true;
            return ret;
        }
        #endregion

        #region 教职活动累计平均间隔风格限制的组
        /// <summary>
        /// Has the same shape as GetGroupOfTchMutex. The group's AtypicalGroupTime entry fills
        /// ExTimes, and member relations are resolved to teachers, with null for any that do not
        /// resolve to one.
        /// </summary>
        public EnVCGroupOfTchActSumSmoothEx GetGroupOfTchActSumSmooth(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfTchActSumSmoothList, o => o.AutoId == id);
            if (ret == null) return null;

            var ret2 = new EnVCGroupOfTchActSumSmoothEx(ret) { ExMembers = new List<EnVCTeacher>() };
            var entityIdf = new EntityIdf(ret2);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf && o.Kind == EntityTimeCellKind.AtypicalGroupTime);
            if (item != null && item.Values != null)
                ret2.ExTimes = new List<VcTime>(item.Values);
            foreach (var item2 in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                ret2.ExMembers.Add(EntityCommonFun.GetEntityFromIdf(ThisModule, item2.To) as EnVCTeacher);
            }
            return ret2;
        }

        public IList<EnVCGroupOfTchActSumSmooth> ListGroupOfTchActSumSmooth()
        {
            return TelriRio2.ToList(TelriRio2.Select(ClientDataBuf.GroupOfTchActSumSmoothList, entity => entity.Clone()));
        }

        /// <summary>
        /// Mirrors AddGroupOfTchMutex over GroupOfTchActSumSmoothList. It shares
        /// AtypicalGroupTimeList and GroupMemberRelationList with the mutex groups, and entries are
        /// kept apart only by each group's EntityIdf.
        /// </summary>
        public KeyText<EnVCGroupOfTchActSumSmooth> AddGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.AddGroupOfTchActSumSmooth(value2);
            if (ret.Key == null) return ret;

            ClientDataBuf.GroupOfTchActSumSmoothList.Add(ret.Key);
            IsModified = true;

            var entityIdf = new EntityIdf(ret.Key);
            ClientDataBuf.AtypicalGroupTimeList.Add(new EntityTimes { Kind = EntityTimeCellKind.AtypicalGroupTime, Entity = entityIdf, Values = value.ExTimes == null ? null : new List<VcTime>(value.ExTimes) });
            if (value.ExMembers != null)
            {
                foreach (var item in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = new EntityIdf(item) });
                }
            }

            return ret;
        }

        /// <summary>
        /// Cleans up as DeleteGroupOfTchMutex does: the first time entry with this identity, every
        /// relation from the group, and then the cached row.
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmooth value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var ret = ThisModule.BizLogic.RlnAndRuleMng.DeleteGroupOfTchActSumSmooth(value);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchActSumSmoothList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf);
            if (item != null)
                ClientDataBuf.AtypicalGroupTimeList.Remove(item);

            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }

            ClientDataBuf.GroupOfTchActSumSmoothList.Remove(entity);
            IsModified = true;
            return ret;
        }

        /// <summary>
        /// Clones value for the backend. It then adds or updates the time entry, rebuilds the
        /// member relations from ExMembers, and updates the cached row in place, as
        /// ModifyGroupOfTchMutex does.
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value)
        {
            if (value.SolutionId != ThisModule.Solution.AutoId) throw new Exception("实体实例与方案对象不匹配。");

            var value2 = value.Clone();
            var ret = ThisModule.BizLogic.RlnAndRuleMng.ModifyGroupOfTchActSumSmooth(value2);
            if (!ret.Key) return ret;

            var entity = TelriRio2.First(ClientDataBuf.GroupOfTchActSumSmoothList, o => o.AutoId == value.AutoId);
            var entityIdf = new EntityIdf(value);
            var item = TelriRio2.FirstOrDefault(ClientDataBuf.AtypicalGroupTimeList, o => o.Entity == entityIdf);
            if (item == null)
            {
                item = new EntityTimes { Kind = EntityTimeCellKind.AtypicalGroupTime, Entity = entityIdf };
                ClientDataBuf.AtypicalGroupTimeList.Add(item);
            }
            item.Values = value.ExTimes == null ? null : new List<VcTime>(value.ExTimes);
            for (int i = ClientDataBuf.GroupMemberRelationList.Count - 1; i >= 0; i--)
            {
                var rel = ClientDataBuf.GroupMemberRelationList[i];
                if (rel.From == entityIdf)
                    ClientDataBuf.GroupMemberRelationList.RemoveAt(i);
            }
            if (value.ExMembers != null)
            {
                foreach (var member in value.ExMembers)
                {
                    ClientDataBuf.GroupMemberRelationList.Add(new EntityRelation { Kind = EntityRelationKind.GroupMember, From = entityIdf.Clone(), To = new EntityIdf(member) });
                }
            }

            ExClone.CopyProperty(value, entity, new string[0]);
            IsModified = true;
            return ret;
        }
        #endregion

        /// <summary>
        /// Replaces the whole ClientDataBuf instance with fresh data from DataPacketBuilder for the
        /// current solution's AutoId. It prunes that data and only then clears IsModified. The
        /// result is cast to DataContainerRlnAndRule, so any other returned type makes the cast
        /// throw an InvalidCastException.
        /// </summary>
        public void ReLoadClientDataBuf()
        {
            ClientDataBuf = (DataContainerRlnAndRule)ThisModule.BizLogic.DataPacketBuilder.GetRuleValueData(ThisModule.Solution.AutoId);
            this.ReplaceVcTimeByVcSolution();
            this.IsModified = false;
        }

        /// <summary>
        /// Builds a VcSolution from the current Solution and uses it to prune, in place, every
        /// time-bearing list in the buffer. These are the group times, double-lesson start times,
        /// entity and combined-entity rules, squad-manager rules and fixed times. The surviving
        /// lists keep their original order.
        /// </summary>
        private void ReplaceVcTimeByVcSolution()
        {
            VcSolution solution = new VcSolution(ThisModule.Solution);
            foreach (var item in ClientDataBuf.AtypicalGroupTimeList)
            {
                DeleteVcTimeNotExists(solution, item.Values);
            }
            DeleteVcTimeNotExists(solution, ClientDataBuf.DblLsnStartTimes);
            foreach (var item in ClientDataBuf.EntityAbsRuleList)
            {
                DeleteVcTimeNotExists(solution, item.Values);
            }
            foreach (var item in ClientDataBuf.EntityCombAbsRuleList)
            {
                DeleteVcTimeNotExists(solution, item.Values);
            }
            foreach (var item in ClientDataBuf.SquadManagerRuleList)
            {
                DeleteVcTimeNotExists(solution, item.Values);
            }
            foreach (var item in ClientDataBuf.SquadMangerFixedTimeList)
            {
                DeleteVcTimeNotExists(solution, item.Values);
            }
        }

        /// <summary>
        /// Iterates from the end so that RemoveAt never skips an element. For [t0, t1, t2] with
        /// only t1 not enabled, i=2 keeps t2, i=1 removes t1 and i=0 keeps t0, leaving [t0, t2]. A
        /// null list is left as it is.
        /// </summary>
        private void DeleteVcTimeNotExists(VcSolution vcSolution, IList<VcTime> ilist)
        {
            if (ilist == null) return;
            for (int i = ilist.Count - 1; i >= 0; i--)
                if (!vcSolution.TimeIsEnabled(ilist[i], false))
                    ilist.RemoveAt(i);
        }

        /// <summary>
        /// Applies the same pruning to rule lists, judging each rule by its TimeValue. The whole
        /// rule is removed when its time is not enabled.
        /// </summary>
        private void DeleteVcTimeNotExists(VcSolution vcSolution, IList<VcTimeAbsRule> ilist)
        {
            if (ilist == null) return;
            for (int i = ilist.Count - 1; i >= 0; i--)
                if (!vcSolution.TimeIsEnabled(ilist[i].TimeValue, false))
                    ilist.RemoveAt(i);
        }

        #endregion

        #region 本地缓冲区查询支持

        /// <summary>
        /// Treats every member of the group as a lesson. Each relation target's EntityId is passed
        /// to ThisModule.LessonMng.GetLesson, and whatever comes back is added in relation-list
        /// order.
        /// </summary>
        internal IList<EnVCLesson> GetGroupOfRuleMembers(EnVCGroupOfRule enVCGroupOfRule)
        {
            var entityIdf = new EntityIdf(enVCGroupOfRule);
            var list = new List<EnVCLesson>();
            foreach (var item in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                list.Add(ThisModule.LessonMng.GetLesson(item.To.EntityId));
            }
            return list;
        }

        /// <summary>
        /// Returns the stored target identities themselves, not clones, and skips any that are null
        /// or whose HasValue is false. A caller that changes one of them changes the buffer.
        /// </summary>
        internal IList<EntityIdf> _ListEntityIdfOfGroupOfRule(EnVCGroupOfRule enVCGroupOfRule)
        {
            var entityIdf = new EntityIdf(enVCGroupOfRule);
            var list = new List<EntityIdf>();
            foreach (var item in TelriRio2.Where(ClientDataBuf.GroupMemberRelationList, o => o.From == entityIdf))
            {
                if (item.To != null && item.To.HasValue)
                    list.Add(item.To);
            }
            return list;
        }

        #endregion 本地缓冲区查询支持

        #region 视图

        /// <summary>
        /// Wraps only the cached row: ExMembers starts empty and no relations are read. An unknown
        /// id returns null.
        /// </summary>
        internal EnVCGroupOfViewEx GetGroupOfView(long id)
        {
            var ret = TelriRio2.FirstOrDefault(ClientDataBuf.GroupOfViewList, o => o.AutoId == id);
            if (ret == null) return null;

            var ret2 = new EnVCGroupOfViewEx(ret) { ExMembers = new List<EntityIdf>() };
            return ret2;
        }
        #endregion 视图
    }
}
