/*
 * Holds more reading methods of the same reader, mostly returning rule and group rows for the
 * current solution. Several methods build their own SolutionId condition from the stored id
 * instead of using Where, sort on the grouping columns, and fold consecutive rows with the same
 * key into one object with a list of values. QueryAbsRulesByKind, ListEntityTime and
 * ListEntityCombAbsRule all work this way, and each relies on the ORDER BY to place equal keys
 * next to each other. ListTeacherSpecialRules runs one extra query per rule to attach teacher ids.
 */
using CalnoVia.MINEREX.Model;
using Data.Rule;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using System.Collections;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class SolutionDataReaderImpl : ISlnDataReader
    {
        /// <summary>返回会议列表</summary>
        public IList<EnVCMeeting> ListMeeting()
        {
            // The meeting, meeting act and meeting teacher lists are plain queries on the
            // SolutionId condition.
            return this.DbHelper.Query<EnVCMeeting>(Where);
           
        }

        /// <summary>返回会议日程权限列表</summary>
        public IList<EnVCMeetingAct> ListMeetingAct()
        {
            return this.DbHelper.Query<EnVCMeetingAct>(Where);
            
        }

        /// <summary>返回会议老师权限列表</summary>
        public IList<EnVCMeetingTeacher> ListMeetingTeacher()
        {
            return this.DbHelper.Query<EnVCMeetingTeacher>(Where);
            
        }

        /// <summary>返回系列授课规则组列表</summary>
        public IList<EnVCGroupOfLsnSeries> LisGroupOfLsnSeries()
        {
            return this.DbHelper.Query<EnVCGroupOfLsnSeries>(Where);
        }

        /// <summary>返回规则组数据列表</summary>
        public IList<EnVCGroupOfRule> ListGroupOfRule()
        {
            return this.DbHelper.Query<EnVCGroupOfRule>(Where);
        }

        /// <summary>返回教师工作量组数据列表</summary>
        public IList<EnVCGroupOfTchActSumSmooth> ListGroupOfTchActSumSmooth()
        {
            return this.DbHelper.Query<EnVCGroupOfTchActSumSmooth>(Where);
        }

        /// <summary>返回教师互斥组数据列表</summary>
        public IList<EnVCGroupOfTchMutex> ListGroupOfTchMutex()
        {
            return this.DbHelper.Query<EnVCGroupOfTchMutex>(Where);
        }

        /// <summary>返回教学倾向规则组数据列表</summary>
        public IList<EnVCGroupOfTchStyle> ListGroupOfTchStyle()
        {
            return this.DbHelper.Query<EnVCGroupOfTchStyle>(Where);
        }

        /// <summary>返回班级管理权限列表</summary>
        public IList<EnVCGroupOfView> ListGroupOfView()
        {
             return this.DbHelper.Query<EnVCGroupOfView>(Where);
        }

        public IList<EnVCTeacherSpecialRule> ListTeacherSpecialRules()
        {
            // Filters on the stored solutionId directly, so it still works when the constructor
            // left Where null.
            IList<EnVCTeacherSpecialRule> rules = DbHelper.Query<EnVCTeacherSpecialRule>(new WhereList()
            {new WhereNodeInt("SolutionId", SolutionId)});

            // Runs one detail query per rule, so three rules cost four queries in total.
            // ExTeacherIds is replaced, not added to.
            foreach (var rule in rules)
            {
                rule.ExTeacherIds = DbHelper.Query<EnVCTeacherSpecialRuleDetails>(new WhereList()
                {
                    new WhereNodeInt("RuleId", rule.AutoId)
                }).Select(detail => detail.TeacherId).ToList();
            }

            return rules;
        }

        public IList<EnVCSubjectSpecialRule> ListSubjectSpecialRule()
        {
            // Uses the same explicit SolutionId filter as above; no detail rows are loaded.
            IList<EnVCSubjectSpecialRule> rules = DbHelper.Query<EnVCSubjectSpecialRule>(new WhereList()
            {
                new WhereNodeInt("SolutionId", SolutionId)
            });
            return rules;

        }

        /// <summary>
        /// Rows must carry this solution's id and have a Kind among kinds; each enum value is cast
        /// to long for the IN condition. A call to ListEntityRelation() with no arguments binds to
        /// the parameterless overload below, not to this one.
        /// </summary>
        public IList<EntityRelation> ListEntityRelation(params EntityRelationKind[] kinds)
        {
            // Sorted by Kind, then by source type and source id, so the relations of one source
            // entity come out together.
            var lst = this.DbHelper.Query<EnVCEntityRelation>(new WhereList()
            {
                new WhereNodeInt(nameof(EnVCEntityRelation.SolutionId), SolutionId),
                new WhereNodeIntIn(nameof(EnVCEntityRelation.Kind), kinds.Select(ii => (long)ii))
            }, new List<OrderNode>() {
                new OrderNode(nameof(EnVCEntityRelation.Kind)),
                new OrderNode(nameof(EnVCEntityRelation.FromEntityTypeName)),
                new OrderNode(nameof(EnVCEntityRelation.FromEntityId))
            });
            var entityRelations = new List<EntityRelation>();
            foreach (var item in lst)
            {
                // Both ends get the row's SolutionId, and the list keeps the query order.
                entityRelations.Add(new EntityRelation()
                {
                    Kind = item.Kind,
                    From = new EntityIdf() { SolutionId = item.SolutionId, EntityTypeName = item.FromEntityTypeName, EntityId = item.FromEntityId },
                    To = new EntityIdf() { SolutionId = item.SolutionId, EntityTypeName = item.ToEntityTypeName, EntityId = item.ToEntityId }
                });
            }
            return entityRelations;
            
        }
        #region 权限规则

        /// <summary>
        /// 返回班级晚自习规则
        /// </summary>
        public IList<EntityAbsRules> ListSquadManagerAbsRule()
        {
            // Evening self-study rules are stored as SquadManagerAbsRule rows and grouped per
            // entity.
            return QueryAbsRulesByKind(EntityTimeCellKind.SquadManagerAbsRule);
        }

        /// <summary>返回时间控制权限列表</summary>
        public IList<EntityAbsRules> ListEntityAbsRule()
        {
            // Uses the same grouping as ListSquadManagerAbsRule, but for AbsRule rows.
            return QueryAbsRulesByKind(EntityTimeCellKind.AbsRule);
        }

        /// <summary>返回组触发规则列表</summary>
        public IList<EntityCombAbsRule> ListEntityCombAbsRule()
        {
            // Sorted on all four key columns so that rows for the same entity pair sit next to
            // each other; the fold below depends on that.
            IList<EnVCEntityCombTimeAbsRule> lst = this.DbHelper.Query<EnVCEntityCombTimeAbsRule>(new WhereList()
            {
                new WhereNodeInt("SolutionId", SolutionId)
            }, new List<OrderNode>()
            {
               new OrderNode(nameof(EnVCEntityCombTimeAbsRule.Entity1TypeName)),
               new OrderNode(nameof(EnVCEntityCombTimeAbsRule.Entity1Id)),
               new OrderNode(nameof(EnVCEntityCombTimeAbsRule.Entity2TypeName)),
               new OrderNode(nameof(EnVCEntityCombTimeAbsRule.Entity2Id))
            });
            var entityCombAbsRules = new List<EntityCombAbsRule>();
            EntityCombAbsRule entityAbsRule = null;
            foreach (var item in lst)
            {
                // When the key changes, the finished group is stored and a new one begins. For
                // example, rows (A1,B2,t1), (A1,B2,t2), (A1,B3,t3) give two groups: A1–B2 with two
                // values and A1–B3 with one.
                if (entityAbsRule != null)
                {
                    if (entityAbsRule.Entity1.EntityTypeName != item.Entity1TypeName
                        || entityAbsRule.Entity1.EntityId != item.Entity1Id
                        || entityAbsRule.Entity2.EntityTypeName != item.Entity2TypeName
                        || entityAbsRule.Entity2.EntityId != item.Entity2Id)
                    {
                        entityCombAbsRules.Add(entityAbsRule);
                        entityAbsRule = null;
                    }
                }
                // The new group's entity identifiers take this reader's SolutionId, not a value
                // from the row.
                if (entityAbsRule == null)
                    entityAbsRule = new EntityCombAbsRule() { Entity1 = new EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = item.Entity1TypeName, EntityId = item.Entity1Id }, Entity2 = new EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = item.Entity2TypeName, EntityId = item.Entity2Id }, Values = new List<VcTimeAbsRule>() };
                entityAbsRule.Values.Add(new VcTimeAbsRule() { TimeValue = item.TimeValue, RuleValue = item.RuleValue, Remark = item.Remark });
            }
            // The last group is added only here, after the loop; without this step it would be
            // lost. An empty query gives an empty list.
            if (entityAbsRule != null)
                entityCombAbsRules.Add(entityAbsRule);
            return entityCombAbsRules;
        }

        /// <summary>返回时间倾向性数据列表</summary>
        public IList<EntityTimes> ListEntityTime(params EntityTimeCellKind[] kinds)
        {
            // Kind leads both the sort and the key, so one entity with two kinds yields two
            // EntityTimes objects.
            IList<EnVCEntityTimeAbsRule> lsts = this.DbHelper.Query<EnVCEntityTimeAbsRule>(new WhereList()
            {
                new WhereNodeInt(nameof(EnVCEntityTimeAbsRule.SolutionId),SolutionId),
                new WhereNodeIntIn(nameof(EnVCEntityTimeAbsRule.Kind),kinds.Select(ii=>(long)ii)) },
                new List<OrderNode>(){
                        new OrderNode(nameof(EnVCEntityTimeAbsRule.Kind)),
                        new OrderNode(nameof(EnVCEntityTimeAbsRule.EntityTypeName)),
                        new OrderNode(nameof(EnVCEntityTimeAbsRule.EntityId))
                    });
            var entityTimes = new List<EntityTimes>();
            EntityTimes entityTime = null;
            foreach (var item in lsts)
            {
                if (entityTime != null)
                {
                    if (entityTime.Kind != item.Kind
                        || entityTime.Entity.EntityTypeName != item.EntityTypeName
                        || entityTime.Entity.EntityId != item.EntityId)
                    {
                        entityTimes.Add(entityTime);
                        entityTime = null;
                    }
                }
                if (entityTime == null) entityTime = new EntityTimes() { Kind = item.Kind, Entity = new EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = item.EntityTypeName, EntityId = item.EntityId }, Values = new List<VcTime>() };
                // Values hold the row's Time directly. The rule folds instead copy TimeValue,
                // RuleValue and Remark into a new object.
                entityTime.Values.Add(item.Time);
            }
            // Adds the final group, which the loop never stores.
            if (entityTime != null)
                entityTimes.Add(entityTime);
            return entityTimes;
        }

        /// <summary>
        ///返回时间倾向性数据列表
        /// </summary>
        public IList<EnVCEntityTimeAbsRule> ListEntityTimeAbsRule()
        {
            // Returns every row of this solution, of any Kind, without grouping.
            IList<EnVCEntityTimeAbsRule> EntityTimeAbsRules = this.DbHelper.Query<EnVCEntityTimeAbsRule>(Where);
            return EntityTimeAbsRules;
           
        }

        /// <summary>返回实体关系数据列表</summary>
        public IList<EnVCEntityRelation> ListEntityRelation()
        {
            // Returns raw relation rows of every kind, unsorted and unconverted.
            return this.DbHelper.Query<EnVCEntityRelation>(Where);
        }

        #endregion 权限规则
        #region Rule触发化
        /// <summary>
        /// Shared by ListSquadManagerAbsRule and ListEntityAbsRule. It keeps one Kind, sorts by
        /// entity type and id, and folds consecutive rows of the same entity into one
        /// EntityAbsRules with one value per row.
        /// </summary>
        internal IList<EntityAbsRules> QueryAbsRulesByKind(EntityTimeCellKind kind)
        {
            IList<EnVCEntityTimeAbsRule> lsts = this.DbHelper.Query<EnVCEntityTimeAbsRule>(new WhereList()
            {
                new WhereNodeInt(nameof(EnVCEntityTimeAbsRule.SolutionId),SolutionId),
                new WhereNodeInt(nameof(EnVCEntityTimeAbsRule.Kind),kind),
            }, new List<OrderNode>(){
                        new OrderNode(nameof(EnVCEntityTimeAbsRule.EntityTypeName)),
                        new OrderNode(nameof(EnVCEntityTimeAbsRule.EntityId))
                    });
            var entityTimes = new List<EntityAbsRules>();
            EntityAbsRules entityTime = null;
            foreach (var item in lsts)
            {
                if (entityTime != null)
                {
                    // The query fixes Kind, so only the type and id form the key here.
                    if (entityTime.Entity.EntityTypeName != item.EntityTypeName
                        || entityTime.Entity.EntityId != item.EntityId)
                    {
                        entityTimes.Add(entityTime);
                        entityTime = null;
                    }
                }
                if (entityTime == null) entityTime = new EntityAbsRules() { Entity = new EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = item.EntityTypeName, EntityId = item.EntityId }, Values = new List<VcTimeAbsRule>() };
                entityTime.Values.Add(new VcTimeAbsRule() { TimeValue = item.TimeValue, RuleValue = item.RuleValue, Remark = item.Remark });
            }
            // Adds the final group; an empty result adds nothing.
            if (entityTime != null)
                entityTimes.Add(entityTime);
            return entityTimes;
        }

        #endregion Rule触发化


    }
}
