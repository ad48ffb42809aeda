/*
 * Indexes relation and rule data once, in the constructor: absence rules per entity, rule groups
 * by id, group-to-member and member-to-group relations, and a matrix of times at which a double
 * lesson may start. The steps must stay in order, because the relation loop resolves groups
 * through TryGetGroupOfRule and so depends on GroupOfRuleDict being filled first. The
 * squad-manager lookups do not use an index; they scan the Data lists on every call.
 */
using System.Collections.Generic;

using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    public class DataProviderRlnAndRule
    {
        //关联与规则 数据生成器
        public DataProviderRlnAndRule(DataContainerRlnAndRule dataContainer, bool cloneEntity)
        {
            // When cloneEntity is true, the provider reads from a cloned container instead of the
            // caller's.
            this.Data = cloneEntity
                ? dataContainer.Clone()
                : dataContainer;

            //实体的不在上课时间集
            Entity2AbsRulesListDict = new SortedDictionary<EntityIdf, IList<VcTimeAbsRule>>();
            if (Data.EntityAbsRuleList != null)
            {
                foreach (var ear in Data.EntityAbsRuleList)
                {
                    // The first entry for an entity wins, and the stored value is that entry's own
                    // Values list.
                    if (!Entity2AbsRulesListDict.ContainsKey(ear.Entity))
                        Entity2AbsRulesListDict.Add(ear.Entity, ear.Values);
                }
            }

            //分组集合
            GroupOfRuleDict = (Data.GroupOfRuleList == null)
                ? new SortedDictionary<long, EnVCGroupOfRule>()
                : Data.GroupOfRuleList.ToSortedDictionary(x => x.AutoId);

            //实体与分组的关系
            Entity2GroupOfRuleListDict = new SortedDictionary<EntityIdf, IList<EnVCGroupOfRule>>();
            GroupId2EntityListDict = new Dictionary<long, IList<EntityIdf>>();
            if (Data.GroupMemberRelationList != null)
            {
                foreach (var fr in Data.GroupMemberRelationList)
                {
                    // Only relations whose From type name matches EnVCGroupOfRule count. A
                    // relation whose group id does not resolve is skipped.
                    if (fr.From.EntityTypeName == typeof(EnVCGroupOfRule).Name)
                    {
                        var group = TryGetGroupOfRule(fr.From.EntityId);
                        if (group != null)
                        {
                            IList<EntityIdf> memberListOfGroup;
                            if (!GroupId2EntityListDict.TryGetValue(group.AutoId, out memberListOfGroup))
                            {
                                memberListOfGroup = new List<EntityIdf>();
                                GroupId2EntityListDict.Add(group.AutoId, memberListOfGroup);
                            }
                            memberListOfGroup.Add(fr.To);

                            IList<EnVCGroupOfRule> groupListOfMember;
                            if (!Entity2GroupOfRuleListDict.TryGetValue(fr.To, out groupListOfMember))
                            {
                                groupListOfMember = new List<EnVCGroupOfRule>();
                                Entity2GroupOfRuleListDict.Add(fr.To, groupListOfMember);
                            }
                            groupListOfMember.Add(group);
                        }
                    }
                }

                // Rebuilds the member-to-group index with each member's groups ordered by
                // Sequence. This runs only when GroupMemberRelationList is non-null.
                var dict = new SortedDictionary<EntityIdf, IList<EnVCGroupOfRule>>();
                foreach (var x in Entity2GroupOfRuleListDict)
                    dict.Add(x.Key, x.Value.OrderBy(y => y.Sequence).ToList());
                Entity2GroupOfRuleListDict = dict;
            }

            //可以双联课开始的时间
            DblLsnStartTimeMatrix = new VcTimeMatrix<bool>(null);
            // Only the listed times are set to true. If no start times are given, the loop below
            // sets every time in the matrix to true, so an empty list means a double lesson may
            // start anywhere.
            var flagHasAllowed = false;
            if (Data.DblLsnStartTimes != null && Data.DblLsnStartTimes.Count > 0)
            {
                foreach (var dlst in Data.DblLsnStartTimes)
                {
                    DblLsnStartTimeMatrix[dlst] = true;
                    flagHasAllowed = true;
                }
            }
            if (!flagHasAllowed)
            {
                foreach (var r in DblLsnStartTimeMatrix)
                    DblLsnStartTimeMatrix[r.Time] = true;
            }
        }

        public DataContainerRlnAndRule Data { get; private set; }

        // 分组相关
        #region
        private IDictionary<long, EnVCGroupOfRule> GroupOfRuleDict { get; set; }
        public EnVCGroupOfRule TryGetGroupOfRule(long id)
        {
            EnVCGroupOfRule result = null;
            GroupOfRuleDict.TryGetValue(id, out result);
            return result;
        }
        #endregion

        // 不上课 相关
        #region
        private IDictionary<EntityIdf, IList<VcTimeAbsRule>> Entity2AbsRulesListDict { get; set; }
        public IList<VcTimeAbsRule> TryGetAbsRulesListByEntity(EntityIdf entity)
        {
            IList<VcTimeAbsRule> result;
            Entity2AbsRulesListDict.TryGetValue(entity, out result);
            return result;
        }
        #endregion

        // 分组 与 实体 相关
        #region
        private IDictionary<long, IList<EntityIdf>> GroupId2EntityListDict { get; set; }
        public IList<EntityIdf> TryGetMemberListByGroupOfRuleId(long groupId)
        {
            IList<EntityIdf> result = null;
            GroupId2EntityListDict.TryGetValue(groupId, out result);
            return result;
        }

        private IDictionary<EntityIdf, IList<EnVCGroupOfRule>> Entity2GroupOfRuleListDict { get; set; }
        public IList<EnVCGroupOfRule> TryGetGroupOfRuleListByEntity(EntityIdf entity)
        {
            IList<EnVCGroupOfRule> result;
            Entity2GroupOfRuleListDict.TryGetValue(entity, out result);
            return result;
        }
        #endregion

        // 班干部值周 相关
        #region
        public IList<VcTimeAbsRule> TryGetSquadManagerRulesListByGradeId(long gradeId)
        {
            if (Data.SquadManagerRuleList == null || Data.SquadManagerRuleList.Count == 0)
                return null;

            // Matches on Entity.EntityId alone, and returns the Values of the first matching grade
            // entry, or null when none matches.
            var result = Data.SquadManagerRuleList.FirstOrDefault(x => x.Entity.EntityId == gradeId);

            return result == null ? null : result.Values;
        }
        public IList<VcTime> TryGetSquadManagerFixedTimeListByGradeId(long gradeId)
        {
            if (Data.SquadMangerFixedTimeList == null || Data.SquadMangerFixedTimeList.Count == 0)
                return null;

            // Same lookup as above, applied to the fixed-time list.
            var result = Data.SquadMangerFixedTimeList.FirstOrDefault(x => x.Entity.EntityId == gradeId);


            return result == null ? null : result.Values;
        }
        #endregion

        // 双联课 相关
        #region
        public VcTimeMatrix<bool> DblLsnStartTimeMatrix { get; private set; }
        #endregion

    }
}
