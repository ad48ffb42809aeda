/*
 * Creates, changes and deletes scheduling constraints: teacher and subject special-time rules,
 * screening rules, several kinds of group (relation/rule, linked lessons, teacher conflict,
 * teacher style, smoothing), and time-cell settings for grades, solutions and entities. All reads
 * and writes go through the BizLogicImpl module passed to the constructor, using its DbHelper,
 * Business, TimeAndRlnMng, BaseData and transaction provider. The multi-row rule writes (a rule
 * plus its per-teacher detail rows) are issued between Begin and Commit of one transaction, and
 * any exception rolls back and comes back as a false result carrying the exception message. Group
 * methods first write the group row, and only if that succeeds do they write its time cells and
 * member relations through TimeAndRlnMng. Failures are reported as KeyText results with a message,
 * not as exceptions.
 */
using System;
using System.Collections.Generic;
using Data;
using Data.Rule;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Action.Biz;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 关系与规则管理实现
    /// </summary>
    public class RlnAndRuleMngImpl
    {
        /// <summary>
        /// The module this class works through. It is set once in the constructor and read only
        /// through ThisModule, so every method in the class shares the same DbHelper, Business and
        /// TimeAndRlnMng.
        /// </summary>
        private readonly BizLogicImpl du;

        //构造函数
        #region public RlnAndRuleMngImpl(BizLogicImpl thisModule);

        /// <param name="thisModule">课表、课件的业务逻辑类中实现</param>
        public RlnAndRuleMngImpl(BizLogicImpl thisModule)
        {
            // No null check is made here, so a null module only fails later, on the first
            // ThisModule access in any method.
            this.du = thisModule;
        }

        #endregion

        //属性
        #region public BizLogicImpl ThisModule { get; }

        /// <summary>
        /// 课表、课件的业务逻辑类中实现
        /// </summary>
        public BizLogicImpl ThisModule
        {
            get { return du; }
        }

        #endregion

        //课程、教师规则
        #region public KeyText<bool> AddTeacherSpecialRule(EnVCTeacherSpecialRule value);

        /// <summary>
        /// 添加教师专用时间
        /// </summary>
        public KeyText<bool> AddTeacherSpecialRule(EnVCTeacherSpecialRule value)
        {
            // Teacher ids are resolved against the teacher table before any write, so an id in
            // ExTeacherIds with no matching teacher row gets no detail row. For example,
            // ExTeacherIds {3, 5, 9} where teacher 9 does not exist yields two detail rows.
            IList<EnVCTeacher> listTeacher = ThisModule.DbHelper.Query<EnVCTeacher>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("AutoId", value.ExTeacherIds)));
            // The detail rows are built before the transaction starts, but RuleId is left unset
            // because the rule has not been inserted yet.
            List<EnVCTeacherSpecialRuleDetails> details = new List<EnVCTeacherSpecialRuleDetails>();
            foreach (EnVCTeacher teacher in listTeacher)
                details.Add(new EnVCTeacherSpecialRuleDetails() { SolutionId = value.SolutionId, TeacherId = teacher.AutoId });
            // The rule row and its detail rows are written inside one transaction. Commit runs
            // only if every insert returns without throwing.
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The loop below reads value.AutoId after this insert, so it relies on the
                    // insert giving the new rule its id.
                    ThisModule.Business.Insert<EnVCTeacherSpecialRule>(value);
                    foreach (EnVCTeacherSpecialRuleDetails detail in details)
                    {
                        // Each detail is linked to the rule just inserted. This must come after
                        // the rule insert, because AutoId is only known once the rule row exists.
                        detail.RuleId = value.AutoId;
                        ThisModule.Business.Insert<EnVCTeacherSpecialRuleDetails>(detail);
                    }
                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    // Any exception from an insert rolls the transaction back. The failure is
                    // returned as a false result with the exception message instead of being
                    // thrown.
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion

        #region public KeyText<bool> AddSubjectSpecialRule(EnVCSubjectSpecialRule value);

        /// <summary>
        /// 添加课程专用时间
        /// </summary>
        public KeyText<bool> AddSubjectSpecialRule(EnVCSubjectSpecialRule value)
        {
            // Subject rules have no detail rows, so this is a single insert with no transaction.
            // The insert's own result is not checked, and the method reports true whenever no
            // exception is thrown.
            ThisModule.Business.Insert<EnVCSubjectSpecialRule>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> ModifyTeacherSoecialRule(EnVCTeacherSpecialRule value);

        /// <summary>
        /// 修改教师专用时间
        /// </summary>
        public KeyText<bool> ModifyTeacherSoecialRule(EnVCTeacherSpecialRule value)
        {
            // Looks up the stored rule by AutoId. An empty result returns the not-found message
            // before anything is written.
            IList<EnVCTeacherSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCTeacherSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定余课时间对象");

            EnVCTeacherSpecialRule rule = listSpecialRule[0];
            // A rule's Type cannot change through this method. A value whose Type differs from the
            // stored row is rejected before any write.
            if (rule.Type != value.Type)
                return new KeyText<bool>(false, "不支持修改余课时间的类型");


            // Loads the rule's current detail rows by RuleId. They are read before the transaction
            // so they can all be deleted and replaced inside it.
            IList<EnVCTeacherSpecialRuleDetails> details = ThisModule.DbHelper.Query<EnVCTeacherSpecialRuleDetails>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("RuleId", value.AutoId)));
            IList<EnVCTeacher> listTeacher = ThisModule.DbHelper.Query<EnVCTeacher>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("AutoId", value.ExTeacherIds)));
            // The new detail list is rebuilt from ExTeacherIds in the same way as when adding. For
            // example, stored teachers {3, 5} and new ids {5, 8} lead to both old rows being
            // deleted and new rows for 5 and 8 being inserted, not a diff.
            List<EnVCTeacherSpecialRuleDetails> Newdetails = new List<EnVCTeacherSpecialRuleDetails>();
            foreach (EnVCTeacher teacher in listTeacher)
                Newdetails.Add(new EnVCTeacherSpecialRuleDetails() { SolutionId = value.SolutionId, TeacherId = teacher.AutoId });
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The rule row is updated first. The old details are then removed and the new
                    // ones inserted in the same transaction, so a failure in any step rolls back
                    // all of them.
                    ThisModule.Business.Update<EnVCTeacherSpecialRule>(value);

                    // The old details are deleted row by row through DbHelper rather than
                    // Business.
                    foreach (EnVCTeacherSpecialRuleDetails detail in details)
                        ThisModule.DbHelper.Delete<EnVCTeacherSpecialRuleDetails>(detail);

                    // RuleId is set from value.AutoId, which is the id of the existing rule
                    // checked above.
                    foreach (EnVCTeacherSpecialRuleDetails detail in Newdetails)
                    {
                        detail.RuleId = value.AutoId;
                        ThisModule.Business.Insert<EnVCTeacherSpecialRuleDetails>(detail);
                    }

                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion

        #region public KeyText<bool> ModifySubjectSoecialRule(EnVCSubjectSpecialRule value);

        /// <summary>
        /// 修改课程专用时间
        /// </summary>
        public KeyText<bool> ModifySubjectSoecialRule(EnVCSubjectSpecialRule value)
        {
            // Same existence check as for teacher rules, using the subject rule table.
            IList<EnVCSubjectSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCSubjectSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定余课时间对象");
            EnVCSubjectSpecialRule rule = listSpecialRule[0];
            // As with teacher rules, a change of Type is refused.
            if (rule.Type != value.Type)
                return new KeyText<bool>(false, "不支持修改余课时间的类型");
            // There are no detail rows to replace, so the update runs on its own with no
            // transaction. The method returns true whenever the update does not throw.
            ThisModule.Business.Update<EnVCSubjectSpecialRule>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region 删除课程和教师架构
        /// <summary>
        /// 删除教师专用时间
        /// </summary>
        public KeyText<bool> DeleteTeacherSpecialRule(EnVCTeacherSpecialRule value)
        {
            // The existence check uses value.AutoId. The delete below is also made with the
            // passed-in value, not with the row found here.
            IList<EnVCTeacherSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCTeacherSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定余课时间对象");
            // Collects every detail row that points at this rule, so they can be deleted in the
            // same transaction as the rule.
            IList<EnVCTeacherSpecialRuleDetails> details =
               ThisModule.DbHelper.Query<EnVCTeacherSpecialRuleDetails>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("RuleId", value.AutoId)));
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The rule row is deleted before its details. If any later detail delete
                    // throws, the rollback restores the rule as well.
                    ThisModule.DbHelper.Delete<EnVCTeacherSpecialRule>(value);
                    foreach (EnVCTeacherSpecialRuleDetails detail in details)
                        ThisModule.DbHelper.Delete<EnVCTeacherSpecialRuleDetails>(detail);
                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }
        #endregion
        #region public KeyText<bool> DeleteSubjectSpecialRule(EnVCSubjectSpecialRule value);

        /// <summary>
        /// 删除课程专用时间
        /// </summary>
        public KeyText<bool> DeleteSubjectSpecialRule(EnVCSubjectSpecialRule value)
        {
            // Rejects a delete whose AutoId has no stored row. Otherwise the subject rule is
            // deleted directly with no transaction, as it has no detail rows.
            IList<EnVCSubjectSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCSubjectSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定余课时间对象");

            // The delete's own result is not checked. True is returned whenever no exception is
            // thrown.
            ThisModule.DbHelper.Delete<EnVCSubjectSpecialRule>(value);
            return new KeyText<bool>(true);
        }

        #endregion
        //筛选规则
        #region public KeyText<bool> AddScreeningTeacherSpecialRule(EnVCTeacherScreeningSpecialRule value);

        /// <summary>
        /// 新增筛选教师专用时间
        /// </summary>
        public KeyText<bool> AddScreeningTeacherSpecialRule(EnVCTeacherScreeningSpecialRule value)
        {
            // Screening rules follow the same shape as teacher special rules, using their own rule
            // and detail tables. Unknown teacher ids are dropped here in the same way.
            IList<EnVCTeacher> listTeacher = ThisModule.DbHelper.Query<EnVCTeacher>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("AutoId", value.ExTeacherIds)));
            List<EnVCTeacherScreeningSpecialRuleDetails> details = new List<EnVCTeacherScreeningSpecialRuleDetails>();
            foreach (EnVCTeacher teacher in listTeacher)
                details.Add(new EnVCTeacherScreeningSpecialRuleDetails() { SolutionId = value.SolutionId, TeacherId = teacher.AutoId });
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The screening rule row is inserted first, and its AutoId is then copied into
                    // each detail inside the same transaction.
                    ThisModule.Business.Insert<EnVCTeacherScreeningSpecialRule>(value);
                    foreach (EnVCTeacherScreeningSpecialRuleDetails detail in details)
                    {
                        detail.RuleId = value.AutoId;
                        ThisModule.Business.Insert<EnVCTeacherScreeningSpecialRuleDetails>(detail);
                    }
                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion

        #region public KeyText<bool> ModifyScreeningTeacherSoecialRule(EnVCTeacherScreeningSpecialRule value);

        /// <summary>
        /// 修改筛选教师专用时间
        /// </summary>
        public KeyText<bool> ModifyScreeningTeacherSoecialRule(EnVCTeacherScreeningSpecialRule value)
        {
            // Checks that the screening rule exists before anything else.
            IList<EnVCTeacherScreeningSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCTeacherScreeningSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定余课时间对象");

            EnVCTeacherScreeningSpecialRule rule = listSpecialRule[0];
            // The stored Type must equal the incoming Type, otherwise nothing is changed.
            if (rule.Type != value.Type)
                return new KeyText<bool>(false, "不支持修改余课时间的类型");

            
            // The old details are matched on both RuleId and SolutionId, so only rows with this
            // rule's id and value.SolutionId are deleted and replaced below.
            IList<EnVCTeacherScreeningSpecialRuleDetails> details = ThisModule.DbHelper.Query<EnVCTeacherScreeningSpecialRuleDetails>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("RuleId", value.AutoId), new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId)));
            IList<EnVCTeacher> listTeacher = ThisModule.DbHelper.Query<EnVCTeacher>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("AutoId", value.ExTeacherIds)));
            List<EnVCTeacherScreeningSpecialRuleDetails> Newdetails = new List<EnVCTeacherScreeningSpecialRuleDetails>();
            foreach (EnVCTeacher teacher in listTeacher)
                Newdetails.Add(new EnVCTeacherScreeningSpecialRuleDetails() { SolutionId = value.SolutionId, TeacherId = teacher.AutoId });
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The update, the deletion of the matched old details and the insert of the
                    // rebuilt details all run in one transaction, and any exception rolls all of
                    // them back.
                    ThisModule.Business.Update<EnVCTeacherScreeningSpecialRule>(value);

                    foreach (EnVCTeacherScreeningSpecialRuleDetails detail in details)
                        ThisModule.DbHelper.Delete<EnVCTeacherScreeningSpecialRuleDetails>(detail);

                    foreach (EnVCTeacherScreeningSpecialRuleDetails detail in Newdetails)
                    {
                        detail.RuleId = value.AutoId;
                        ThisModule.Business.Insert<EnVCTeacherScreeningSpecialRuleDetails>(detail);
                    }

                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }

        #endregion


        #region 删除筛选教师架构
        /// <summary>
        /// 删除筛选教师专用时间
        /// </summary>
        public KeyText<bool> DeleteScreeningTeacherSpecialRule(EnVCTeacherScreeningSpecialRule value)
        {
            // A missing screening rule returns its own not-found message before any query for
            // details.
            IList<EnVCTeacherScreeningSpecialRule> listSpecialRule = ThisModule.DbHelper.Query<EnVCTeacherScreeningSpecialRule>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)));
            if (listSpecialRule == null || listSpecialRule.Count == 0)
                return new KeyText<bool>(false, "找不到指定筛选时间对象");
            // Details are matched by RuleId alone. All of them are removed together with the rule.
            IList<EnVCTeacherScreeningSpecialRuleDetails> details =
               ThisModule.DbHelper.Query<EnVCTeacherScreeningSpecialRuleDetails>(new TorsaRen.Framework.Criterion.WhereList(new TorsaRen.Framework.Criterion.WhereNodeIntIn("RuleId", value.AutoId)));
            using (TorsaRen.Framework.ITransactionProvider trans = ThisModule.GetTransactionProvider())
            {
                trans.Begin();
                try
                {
                    // The rule is deleted before its details, inside the transaction, so a failure
                    // part way through leaves both in place.
                    ThisModule.DbHelper.Delete<EnVCTeacherScreeningSpecialRule>(value);
                    foreach (EnVCTeacherScreeningSpecialRuleDetails detail in details)
                        ThisModule.DbHelper.Delete<EnVCTeacherScreeningSpecialRuleDetails>(detail);
                    trans.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    return new KeyText<bool>(false, ex.Message);
                }
            }
        }
        #endregion

        //关系管理

        #region public KeyText<EnVCGroupOfRule> AddGroupOfRule(EnVCGroupOfRuleEx value);

        /// <summary>
        /// 新增关系组
        /// </summary>
        public KeyText<EnVCGroupOfRule> AddGroupOfRule(EnVCGroupOfRuleEx value)
        {
            // Only member types that VcAbsRuleLogic accepts as rule groups may be added. Any other
            // MemberTypeName is rejected with that type name in the message.
            if (!VcAbsRuleLogic.IsContainAbsRuleGroup(value.MemberTypeName))
                return new KeyText<EnVCGroupOfRule>(null, "不允许增加关系/规则组：" + value.MemberTypeName);
            // The name check runs only when the module's base data turns it on. With it off, blank
            // or duplicate names are not checked here.
            if (ThisModule.BaseData.IsCheckName)
            {
                // ExistGroupOfRule trims value.Name in place. The trimmed name is what gets copied
                // into the stored row below.
                KeyText<bool> existResult = ExistGroupOfRule(value);
                if (!existResult.Key)
                    return new KeyText<EnVCGroupOfRule>(null, existResult.Text);
            }
            // The group row is stored as a plain EnVCGroupOfRule, with the shared properties
            // copied from the extended input. Rules and Members are saved separately below.
            EnVCGroupOfRule temp = new EnVCGroupOfRule();
            value.CopyProperty<EnVCGroupOfRuleEx, EnVCGroupOfRule>(temp);
            temp.cTime = TimeHelper.GetTime();
            // The insert result's Key tells whether the row was written, and its Value is passed
            // on as the result text.
            var addResult = ThisModule.Business.Insert<EnVCGroupOfRule>(temp);
            // Time rules and member relations are written only when the insert succeeded, so a
            // failed insert leaves no orphan cells or relations. These two calls are not in a
            // transaction with the insert.
            if (addResult.Key)
            {
                // The group's rules are stored as AbsRule time cells keyed by the new row's
                // identity. DeleteGroupOfRule removes the same kind.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(temp), EntityTimeCellKind.AbsRule, value.Rules);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember, false, value.Members);
            }

            // On success the caller gets the stored temp object, not the extended input. On
            // failure it gets null with the insert's message.
            return new KeyText<EnVCGroupOfRule>(addResult.Key ? temp : null, addResult.Value);
        }

        #endregion

        #region public KeyText<bool> ExistGroupOfRule(EnVCGroupOfRuleEx enVCGroupOfRuleEx);

        /// <summary>
        /// 检查同一方案中同类成员的关系组名称是否已被使用
        /// </summary>
        public KeyText<bool> ExistGroupOfRule(EnVCGroupOfRuleEx enVCGroupOfRuleEx)
        {
            // The name is trimmed in place on the caller's object, so callers see the trimmed name
            // afterwards.
            enVCGroupOfRuleEx.Name = enVCGroupOfRuleEx.Name.SafeTrim();
            if (string.IsNullOrEmpty(enVCGroupOfRuleEx.Name))
                return new KeyText<bool>(false, "名称不可为空");
            // Names only have to be unique within one solution and one member type. The same name
            // under another MemberTypeName or another solution is accepted.
            TorsaRen.Framework.Criterion.WhereList whereList = new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", enVCGroupOfRuleEx.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeString("MemberTypeName", enVCGroupOfRuleEx.MemberTypeName),
                new TorsaRen.Framework.Criterion.WhereNodeString("Name", enVCGroupOfRuleEx.Name));
            // For an existing group (AutoId > 0) its own row is left out of the match, so saving
            // without renaming does not count as a clash. For example, editing group 12 named "A"
            // ignores row 12 but still finds another "A" in the same solution and type.
            if (enVCGroupOfRuleEx.AutoId > 0)
                whereList.Add(new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", enVCGroupOfRuleEx.AutoId) { Compare = TorsaRen.Framework.Criterion.ValueCompare.UnEqual });
            // Only the first match is used. One clash is enough to reject the name.
            EnVCGroupOfRule exist = ThisModule.DbHelper.Query<EnVCGroupOfRule>(whereList).FirstOrDefault();
            if (exist != null)
            {
                // The id of the clashing group is written into HelperId, so the caller can find
                // which group already has the name.
                enVCGroupOfRuleEx.HelperId = exist.AutoId;
                return new KeyText<bool>(false, "名称已存在");
            }
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> DeleteGroupOfRule(EnVCGroupOfRule value);

        /// <summary>
        /// 删除关系组
        /// </summary>
        public KeyText<bool> DeleteGroupOfRule(EnVCGroupOfRule value)
        {
            // Removes every GroupMember relation whose From side is this group, matched on
            // solution, kind, the group's type name and its id.
            ThisModule.DbHelper.Delete_Where<EnVCEntityRelation>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.Kind), (int)EntityRelationKind.GroupMember),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityRelation.FromEntityTypeName), typeof(EnVCGroupOfRule).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.FromEntityId), value.AutoId)));

            // Removes the AbsRule time cells stored for this group. The kind and type name must
            // match those used by SetEntityRule in Add and Modify, or the cells would stay behind.
            ThisModule.DbHelper.Delete_Where<EnVCEntityTimeAbsRule>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityTimeAbsRule.Kind), (int)EntityTimeCellKind.AbsRule),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName), typeof(EnVCGroupOfRule).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt("EntityId", value.AutoId)));

            // The group row itself is deleted last, after its relations and time cells. These
            // steps are not in a transaction.
            ThisModule.DbHelper.Delete<EnVCGroupOfRule>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> ModifyGroupOfRule(EnVCGroupOfRuleEx value);

        /// <summary>
        /// 修改关系组
        /// </summary>
        public KeyText<bool> ModifyGroupOfRule(EnVCGroupOfRuleEx value)
        {
            // Loads the stored group by AutoId so its member type can be compared with the
            // incoming one.
            EnVCGroupOfRule dbData = ThisModule.DbHelper.Get<EnVCGroupOfRule>(value.AutoId);
            // A group's member type is fixed once it has been created, and a change is refused
            // with the new type name in the message.
            if (dbData.MemberTypeName != value.MemberTypeName)
                return new KeyText<bool>(false, "不准许修改成员对象类型：" + value.MemberTypeName);
            // The same optional name check as in AddGroupOfRule. Here AutoId is set, so the
            // group's own row is excluded from the clash search.
            if (ThisModule.BaseData.IsCheckName)
            {
                KeyText<bool> existResult = ExistGroupOfRule(value);
                if (!existResult.Key)
                    return existResult;
            }
            // As in Add, a plain group object is built from the extended input, with mTime stamped
            // instead of cTime.
            EnVCGroupOfRule temp = new EnVCGroupOfRule();
            value.CopyProperty<EnVCGroupOfRuleEx, EnVCGroupOfRule>(temp);
            temp.mTime = TimeHelper.GetTime();
            var modifyResult = ThisModule.Business.Update<EnVCGroupOfRule>(temp);

            // Rules and members are replaced only after a successful update. Here the identity
            // comes from value rather than from temp, using the same AutoId.
            if (modifyResult.Key)
            {
                // SetEntityRule gets the full new rule list for the group. The group's rules are
                // taken from value.Rules on each modify.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(value), EntityTimeCellKind.AbsRule, value.Rules);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(value), EntityRelationKind.GroupMember, false, value.Members);
            }

            // The update result is wrapped as is, so its Key and text reach the caller unchanged.
            return new KeyText<bool>(modifyResult);
        }

        #endregion

        #region public KeyText<EnVCGroupOfLsnSeries> AddGroupOfLsnSeries(EnVCGroupOfLsnSeries value);

        /// <summary>
        /// 新增联排课时
        /// </summary>
        public KeyText<EnVCGroupOfLsnSeries> AddGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            // The name is trimmed before the checks below, and the trimmed form is the one stored.
            value.Name = value.Name.SafeTrim();
            // The checks run in order and the first failure wins. For example, ids (0, 5) fail on
            // zero, (5, 5) fail on being the same, and only then is a blank name caught.
            if (value.GradeLesson1Id == 0 || value.GradeLesson2Id == 0)
                return new KeyText<EnVCGroupOfLsnSeries>(null, "联排课程CourseId不可为零");
            else if (value.GradeLesson1Id == value.GradeLesson2Id)
                return new KeyText<EnVCGroupOfLsnSeries>(null, "联排课程CourseId不能相同");
            else if (string.IsNullOrEmpty(value.Name))
                return new KeyText<EnVCGroupOfLsnSeries>(null, "名称不可为空");
            else
            {
                // Both grade lessons are loaded by id. A missing one stops the add, and two
                // lessons from different grades cannot be linked.
                EnVCGradeLesson gradeLesson1 = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.GradeLesson1Id);
                EnVCGradeLesson gradeLesson2 = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.GradeLesson2Id);
                if (gradeLesson1 == null || gradeLesson2 == null)
                    return new KeyText<EnVCGroupOfLsnSeries>(null, "找不到指定CourseId的年级课程");
                else if (gradeLesson1.GradeId != gradeLesson2.GradeId)
                    return new KeyText<EnVCGroupOfLsnSeries>(null, "联排课程的年级Id必须相同");
                else
                {
                    // cTime is stamped on the caller's object, which is inserted directly with no
                    // copy.
                    value.cTime = TimeHelper.GetTime();
                    var addResult = ThisModule.Business.Insert<EnVCGroupOfLsnSeries>(value);
                    // On success the same input object is returned, on failure null with the
                    // insert's message.
                    return new KeyText<EnVCGroupOfLsnSeries>(addResult.Key ? value : null, addResult.Value);
                }
            }
        }

        /// <summary>
        /// 删除联排课时
        /// </summary>
        public KeyText<bool> DeleteGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            // The DbHelper delete result is wrapped as the returned value. No related rows are
            // touched here.
            return new KeyText<bool>(ThisModule.DbHelper.Delete<EnVCGroupOfLsnSeries>(value));
        }
        /// <summary>
        /// 修改联排课时
        /// </summary>
        public KeyText<bool> ModifyGroupOfLsnSeries(EnVCGroupOfLsnSeries value)
        {
            // Modify repeats Add's validation in the same order: nonzero ids, different ids, a
            // non-blank name, both lessons existing and the same grade.
            value.Name = value.Name.SafeTrim();
            if (value.GradeLesson1Id == 0 || value.GradeLesson2Id == 0)
                return new KeyText<bool>(false, "联排课程CourseId不可为零");
            else if (value.GradeLesson1Id == value.GradeLesson2Id)
                return new KeyText<bool>(false, "联排课程CourseId不能相同");
            else if (string.IsNullOrEmpty(value.Name))
                return new KeyText<bool>(false, "名称不可为空");
            else
            {
                // Lessons are reloaded on every modify, so a changed id pair is checked against
                // the current grade data.
                EnVCGradeLesson gradeLesson1 = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.GradeLesson1Id);
                EnVCGradeLesson gradeLesson2 = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.GradeLesson2Id);
                if (gradeLesson1 == null || gradeLesson2 == null)
                    return new KeyText<bool>(false, "找不到指定CourseId的年级课程");
                else if (gradeLesson1.GradeId != gradeLesson2.GradeId)
                    return new KeyText<bool>(false, "联排课程的年级Id必须相同");
                else
                {
                    value.mTime = TimeHelper.GetTime();
                    var modifyResult = ThisModule.Business.Update<EnVCGroupOfLsnSeries>(value);
                    // Key and text from the update are copied into a new bool result.
                    return new KeyText<bool>(modifyResult.Key, modifyResult.Value);
                }
            }
        }

        #endregion

        //不兼容组
        #region public KeyText<EnVCGroupOfTchMutex> AddGroupOfTchMutex(EnVCGroupOfTchMutexEx value);

        /// <summary>
        /// 新增教师冲突组
        /// </summary>
        public KeyText<EnVCGroupOfTchMutex> AddGroupOfTchMutex(EnVCGroupOfTchMutexEx value)
        {
            // Only a blank name is rejected. No uniqueness check is made for conflict groups.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<EnVCGroupOfTchMutex>(null, "名称不可为空");
            // Only the properties shared with the plain type are stored in the group row. ExTimes
            // and ExMembers are written separately after the insert.
            EnVCGroupOfTchMutex temp = new EnVCGroupOfTchMutex();
            value.CopyProperty<EnVCGroupOfTchMutexEx, EnVCGroupOfTchMutex>(temp);
            temp.cTime = TimeHelper.GetTime();
            // Times and members below are written only if this insert reports success.
            var addResult = ThisModule.Business.Insert<EnVCGroupOfTchMutex>(temp);
            if (addResult.Key)
            {
                // ExTimes are saved as AtypicalGroupTime cells for this group, and ExMembers as GroupMember
                // relations. A null ExMembers list is passed on as null rather than as an empty
                // list.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(temp), EntityTimeCellKind.AtypicalGroupTime, value.ExTimes);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    false, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            // The returned object is the stored temp copy on success, or null with the insert's
            // text on failure.
            return new KeyText<EnVCGroupOfTchMutex>(addResult.Key ? temp : null, addResult.Value);
        }

        #endregion

        #region public KeyText<bool> DeleteGroupOfTchMutex(EnVCGroupOfTchMutex value);

        /// <summary>
        /// 删除教师冲突组
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchMutex(EnVCGroupOfTchMutex value)
        {
            // Clears the conflict group's member relations, matched on its own type name and id.
            ThisModule.DbHelper.Delete_Where<EnVCEntityRelation>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.Kind), (int)EntityRelationKind.GroupMember),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityRelation.FromEntityTypeName), typeof(EnVCGroupOfTchMutex).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.FromEntityId), value.AutoId)));

            // Clears the group's AtypicalGroupTime cells, the kind written by AddGroupOfTchMutex
            // and ModifyGroupOfTchMutex.
            ThisModule.DbHelper.Delete_Where<EnVCEntityTimeAbsRule>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityTimeAbsRule.Kind), (int)EntityTimeCellKind.AtypicalGroupTime),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName), typeof(EnVCGroupOfTchMutex).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt("EntityId", value.AutoId)));

            ThisModule.DbHelper.Delete<EnVCGroupOfTchMutex>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> ModifyGroupOfTchMutex(EnVCGroupOfTchMutexEx value);

        /// <summary>
        /// 修改教师冲突组
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchMutex(EnVCGroupOfTchMutexEx value)
        {
            // Modify checks only for a blank name, the same as Add.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<bool>(false, "名称不可为空");
            EnVCGroupOfTchMutex temp = new EnVCGroupOfTchMutex();
            // The update is made with a plain copy stamped with mTime. Times and members are
            // replaced through TimeAndRlnMng only after it succeeds.
            value.CopyProperty<EnVCGroupOfTchMutexEx, EnVCGroupOfTchMutex>(temp);
            temp.mTime = TimeHelper.GetTime();
            var modifyResult = ThisModule.Business.Update<EnVCGroupOfTchMutex>(temp);
            if (modifyResult.Key)
            {
                // The group's time cells are rewritten from ExTimes using the same
                // AtypicalGroupTime kind as Add.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(temp), EntityTimeCellKind.AtypicalGroupTime, value.ExTimes);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    false, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            return new KeyText<bool>(modifyResult);
        }

        #endregion

        #region public KeyText<EnVCGroupOfTchStyle> AddGroupOfTchStyle(EnVCGroupOfTchStyleEx value);

        /// <summary>
        /// 新增教师风格组
        /// </summary>
        public KeyText<EnVCGroupOfTchStyle> AddGroupOfTchStyle(EnVCGroupOfTchStyleEx value)
        {
            // Teacher-style groups are validated in the same way as conflict groups, by a
            // non-blank trimmed name only.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<EnVCGroupOfTchStyle>(null, "名称不可为空");
            EnVCGroupOfTchStyle temp = new EnVCGroupOfTchStyle();
            value.CopyProperty<EnVCGroupOfTchStyleEx, EnVCGroupOfTchStyle>(temp);
            temp.cTime = TimeHelper.GetTime();
            var addResult = ThisModule.Business.Insert<EnVCGroupOfTchStyle>(temp);
            if (addResult.Key)
            {
                // Style groups store members only, with no time cells, and pass true as
                // SetRelation's third argument where the conflict and smoothing groups pass false.
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    true, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            return new KeyText<EnVCGroupOfTchStyle>(addResult.Key ? temp : null, addResult.Value);
        }

        #endregion

        #region public KeyText<bool> DeleteGroupOfTchStyle(EnVCGroupOfTchStyle value);

        /// <summary>
        /// 删除教师风格组
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchStyle(EnVCGroupOfTchStyle value)
        {
            // Only member relations are removed for a style group, which fits Add and Modify
            // writing no time cells for it.
            ThisModule.DbHelper.Delete_Where<EnVCEntityRelation>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.Kind), (int)EntityRelationKind.GroupMember),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityRelation.FromEntityTypeName), typeof(EnVCGroupOfTchStyle).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.FromEntityId), value.AutoId)));

            // The style group row is deleted after its relations, with no transaction, and true is
            // returned whenever no exception is thrown.
            ThisModule.DbHelper.Delete<EnVCGroupOfTchStyle>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> ModifyGroupOfTchStyle(EnVCGroupOfTchStyleEx value)

        /// <summary>
        /// 修改教师风格组
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchStyle(EnVCGroupOfTchStyleEx value)
        {
            // Same blank-name check as AddGroupOfTchStyle.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<bool>(false, "名称不可为空");
            EnVCGroupOfTchStyle temp = new EnVCGroupOfTchStyle();
            value.CopyProperty<EnVCGroupOfTchStyleEx, EnVCGroupOfTchStyle>(temp);
            temp.mTime = TimeHelper.GetTime();
            var modifyResult = ThisModule.Business.Update<EnVCGroupOfTchStyle>(temp);
            if (modifyResult.Key)
            {
                // Members are rewritten only after a successful update, with the same true
                // argument used in Add.
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    true, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            return new KeyText<bool>(modifyResult);
        }

        /// <summary>
        /// 设为默认的教师风格组
        /// </summary>		
        public KeyText<bool> SetDefaultOfTchStyle(EnVCGroupOfTchStyle value)
        {
            // First clears IsDefault on every other default style group in the same solution.
            // Doing this before setting the new default leaves group value.AutoId as the
            // solution's only default, if that group exists. For example, in solution 4 with group
            // 2 as default, setting group 7 clears 2 and then marks 7.
            ThisModule.DbHelper.Update_Where<EnVCGroupOfTchStyle>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId) { Compare = TorsaRen.Framework.Criterion.ValueCompare.UnEqual },
                new TorsaRen.Framework.Criterion.WhereNodeBoolean("IsDefault", true)),
                new TorsaRen.Extend.KeyValue<string, object>("IsDefault", false));
            // Then marks the chosen group as default, matched on both solution and id, so an id
            // from another solution is not changed.
            ThisModule.DbHelper.Update_Where<EnVCGroupOfTchStyle>(new TorsaRen.Framework.Criterion.WhereList(
               new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
               new TorsaRen.Framework.Criterion.WhereNodeInt("AutoId", value.AutoId)),
               new TorsaRen.Extend.KeyValue<string, object>("IsDefault", true));
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<EnVCGroupOfTchActSumSmooth> AddGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value);

        /// <summary>
        /// 新增教师调班总量平滑组
        /// </summary>
        public KeyText<EnVCGroupOfTchActSumSmooth> AddGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value)
        {
            // Smoothing groups use the same blank-name check as the other teacher groups.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<EnVCGroupOfTchActSumSmooth>(null, "名称不可为空");
            // As with conflict groups, the stored row is a plain copy of the extended input, with
            // cTime set.
            EnVCGroupOfTchActSumSmooth temp = new EnVCGroupOfTchActSumSmooth();
            value.CopyProperty<EnVCGroupOfTchActSumSmoothEx, EnVCGroupOfTchActSumSmooth>(temp);
            temp.cTime = TimeHelper.GetTime();
            var addResult = ThisModule.Business.Insert<EnVCGroupOfTchActSumSmooth>(temp);
            if (addResult.Key)
            {
                // Smoothing groups store times and members the same way as teacher-conflict
                // groups: AtypicalGroupTime cells plus GroupMember relations with false.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(temp), EntityTimeCellKind.AtypicalGroupTime, value.ExTimes);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    false, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            // Returns the stored copy on success, or null with the insert's text.
            return new KeyText<EnVCGroupOfTchActSumSmooth>(addResult.Key ? temp : null, addResult.Value);
        }

        #endregion

        #region public KeyText<bool> DeleteGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmooth value);

        /// <summary>
        /// 删除教师调班总量平滑组
        /// </summary>
        public KeyText<bool> DeleteGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmooth value)
        {
            // Removes the smoothing group's member relations, matched on its own type name.
            ThisModule.DbHelper.Delete_Where<EnVCEntityRelation>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.Kind), (int)EntityRelationKind.GroupMember),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityRelation.FromEntityTypeName), typeof(EnVCGroupOfTchActSumSmooth).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityRelation.FromEntityId), value.AutoId)));

            // Removes its AtypicalGroupTime cells. The kind must stay the same as the one written
            // in Add and Modify.
            ThisModule.DbHelper.Delete_Where<EnVCEntityTimeAbsRule>(new TorsaRen.Framework.Criterion.WhereList(
                new TorsaRen.Framework.Criterion.WhereNodeInt("SolutionId", value.SolutionId),
                new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCEntityTimeAbsRule.Kind), (int)EntityTimeCellKind.AtypicalGroupTime),
                new TorsaRen.Framework.Criterion.WhereNodeString(nameof(EnVCEntityTimeAbsRule.EntityTypeName), typeof(EnVCGroupOfTchActSumSmooth).Name),
                new TorsaRen.Framework.Criterion.WhereNodeInt("EntityId", value.AutoId)));

            ThisModule.DbHelper.Delete<EnVCGroupOfTchActSumSmooth>(value);
            return new KeyText<bool>(true);
        }

        #endregion

        #region public KeyText<bool> ModifyGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value)

        /// <summary>
        /// 修改教师调班总量平滑组
        /// </summary>
        public KeyText<bool> ModifyGroupOfTchActSumSmooth(EnVCGroupOfTchActSumSmoothEx value)
        {
            // Modify repeats Add's name check and then updates a fresh copy stamped with mTime.
            value.Name = value.Name.SafeTrim();
            if (string.IsNullOrEmpty(value.Name))
                return new KeyText<bool>(false, "名称不可为空");
            EnVCGroupOfTchActSumSmooth temp = new EnVCGroupOfTchActSumSmooth();
            value.CopyProperty<EnVCGroupOfTchActSumSmoothEx, EnVCGroupOfTchActSumSmooth>(temp);
            temp.mTime = TimeHelper.GetTime();
            var modifyResult = ThisModule.Business.Update<EnVCGroupOfTchActSumSmooth>(temp);
            if (modifyResult.Key)
            {
                // Time cells and members are replaced after a successful update, in the same way
                // as Add.
                ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(temp), EntityTimeCellKind.AtypicalGroupTime, value.ExTimes);
                ThisModule.TimeAndRlnMng.SetRelation(new EntityIdf(temp), EntityRelationKind.GroupMember,
                    false, value.ExMembers?.Select(n => new EntityIdf(n))?.ToList());
            }
            return new KeyText<bool>(modifyResult);
        }

        #endregion

        #region 年级固定课时

        #region public KeyText<bool> SetHeadTeacherFixedAct(EnVCGrade grade, IList<VcTime> values);

        /// <summary>
        /// 设置年级上排时间（班主任可上排课时时间）
        /// </summary>
        public KeyText<bool> SetHeadTeacherFixedAct(EnVCGrade grade, IList<VcTime> values)
        {
            // Any earlier SquadManagerFixedTime cells of the grade are handled by
            // TimeAndRlnMng.SetEntityRule. Its result is returned unchanged.
            return ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(grade), EntityTimeCellKind.SquadManagerFixedTime, values);
        }

        #endregion

        #region public KeyText<bool> SetDoubleLessonStartTime(EnVCSolution solution, IList<VcTime> values);
        /// <summary>
        /// 设置排课方案的续节起始节次时间（在这些时间的课时，在排课时标记为连续节次的起始课间）
        /// </summary>
        public KeyText<bool> SetDoubleLessonStartTime(EnVCSolution solution, IList<VcTime> values)
        {
            // Stores the solution's start-time cells under the DblLsnStartTime kind, keyed by the
            // solution's identity, and returns TimeAndRlnMng's result.
            return ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(solution), EntityTimeCellKind.DblLsnStartTime, values);
        }
        #endregion

        #endregion

        #region 固定时间

        /// <summary>
        /// 实体元素的规则
        /// </summary>
        public KeyText<bool> SetEntityRule(EntityIdf entity, IList<VcTimeAbsRule> values)
        {
            // All entity rules set through here use the AbsRule kind, whatever the type of the
            // entity.
            return ThisModule.TimeAndRlnMng.SetEntityRule(entity, EntityTimeCellKind.AbsRule, values);
        }

        #endregion

        #region 小负责人设置

        /// <summary>
        /// 小班长、大队委时间设置。注：只能通过 VcGetPropertyKind.HeadTeacher|VcGetPropertyKind.BaseData|VcGetPropertyKind.TimeRules 取得的年级才能调用本方法
        /// </summary>
        public KeyText<bool> SetSquadManagerRules(EnVCGrade grade, IList<VcTimeAbsRule> values)
        {
            // The grade's identity, from EntityIdf, is the key. As the summary says, the grade should
            // come from a query that loaded its head-teacher, base-data and time-rule properties.
            return ThisModule.TimeAndRlnMng.SetEntityRule(new EntityIdf(grade), EntityTimeCellKind.SquadManagerAbsRule, values);
        }

        #endregion
        #region 删除课时

        /// <summary>
        /// 删除排课课时及绑定课时、关系组及成员
        /// </summary>
        internal void DeleteLessons(ISlnEntity islnEntity)
        {
            // Lesson deletion is handed to DeleteLessonBiz, built on the module's DbHelper. This
            // method adds no checks of its own.
            DeleteLessonBiz deleteLessonBiz = new DeleteLessonBiz(ThisModule.DbHelper);
            // Execute receives the solution entity as given. The method returns nothing, so a
            // caller sees a failure only if Execute throws.
            deleteLessonBiz.Execute(islnEntity);
        }


        #endregion
    }
}
