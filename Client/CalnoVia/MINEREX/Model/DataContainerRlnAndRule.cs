/*
 * Holds the rule and grouping data of a schedule read from an ISlnDataReader: rule groups,
 * absolute and combined rules, special rules for teachers and subjects, double-lesson start times,
 * fixed and atypical times, and group member relations. The loading constructor reads every list
 * once and keeps the reader. The two special-rule properties go back to that reader on each read
 * instead of returning their stored lists. Clone makes a new container that shares the same reader
 * and copies the other lists.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    [Serializable]
    public class DataContainerRlnAndRule
    {
        /// <summary>
        /// Used by the special-rule getters and by ReloadSpecialRule. It stays null on instances
        /// from the parameterless constructor, unless Clone sets it from a loaded container.
        /// </summary>
        private ISlnDataReader reader;
        public List<EnVCGroupOfRule> GroupOfRuleList { get; set; }
        public List<EnVCGroupOfLsnSeries> GroupOfLsnSeriesList { get; set; }
        public List<EnVCGroupOfTchActSumSmooth> GroupOfTchActSumSmoothList { get; set; }
        public List<EnVCGroupOfTchMutex> GroupOfTchMutexList { get; set; }
        public List<EnVCGroupOfTchStyle> GroupOfTchStyleList { get; set; }
        public List<EnVCGroupOfView> GroupOfViewList { get; set; }
        public List<EntityAbsRules> EntityAbsRuleList { get; set; }
        public List<EntityCombAbsRule> EntityCombAbsRuleList { get; set; }
        /// <summary>
        /// 获取或设置专家规则集合。
        /// </summary>
        public List<EntityAbsRules> SquadManagerRuleList { get; set; }
        /// <summary>
        /// These backing fields are returned only when reader is null; with a reader the getters
        /// ignore them.
        /// </summary>
        private IList<Data.Rule.EnVCTeacherSpecialRule> _ListTeacherSpecialRule;
        private IList<Data.Rule.EnVCSubjectSpecialRule> _ListSubjectSpecialRule;
        /// <summary>
        /// 双节课开始时间
        /// </summary>
        public List<VcTime> DblLsnStartTimes { get; set; }
        /// <summary>
        /// 专家规则固定时间，可以获取固定数字。
        /// </summary>
        public List<EntityTimes> SquadMangerFixedTimeList { get; set; }
        /// <summary>
        /// 不适时间
        /// </summary>
        public List<EntityTimes> AtypicalGroupTimeList { get; set; }
        /// <summary>
        /// 组成员
        /// </summary>
        public List<EntityRelation> GroupMemberRelationList { get; set; }
        /// <summary>
        /// With a reader, each get calls ListTeacherSpecialRules again and returns a new list. A
        /// value stored through the setter is then not what a get returns, and edits to a returned
        /// list are not kept on this container. Without a reader, a get returns whatever was last
        /// set.
        /// </summary>
        public IList<Data.Rule.EnVCTeacherSpecialRule> ListTeacherSpecialRule
        {
            set { _ListTeacherSpecialRule = value; }
            get
            {
                if (reader != null)
                {
                    var result = reader.ListTeacherSpecialRules().ToList();
                    return result;
                }
                return _ListTeacherSpecialRule;
            }
        }
        /// <summary>
        /// Works like ListTeacherSpecialRule: with a reader each get reads ListSubjectSpecialRule
        /// anew, and without one it returns the stored list.
        /// </summary>
        public IList<Data.Rule.EnVCSubjectSpecialRule> ListSubjectSpecialRule
        {
            set { _ListSubjectSpecialRule = value; }
            get
            {
                if (reader != null)
                {
                    var result = reader.ListSubjectSpecialRule().ToList();
                    return result;
                }
                return _ListSubjectSpecialRule;
            }
        }
        /// <summary>
        /// Leaves the reader and all lists null, so the special-rule getters return only what their
        /// setters stored.
        /// </summary>
        public DataContainerRlnAndRule()
        {

        }

        /// <summary>
        /// 重新加载排课专用对话的特殊条件
        /// </summary>
        public void ReloadSpecialRule()
        {
            // Needs a non-null reader, which only the loading constructor or a Clone of a loaded
            // container provides.
            ListTeacherSpecialRule = reader.ListTeacherSpecialRules().ToList();
            ListSubjectSpecialRule = reader.ListSubjectSpecialRule().ToList();
        }

        public DataContainerRlnAndRule(ISlnDataReader reader)
        {
            // The reader is stored first, so the special-rule getters use it from here on.
            this.reader = reader;
            GroupOfRuleList = reader.ListGroupOfRule().ToList();
            GroupOfLsnSeriesList = reader.LisGroupOfLsnSeries().ToList();
            GroupOfTchActSumSmoothList = reader.ListGroupOfTchActSumSmooth().ToList();
            GroupOfTchMutexList = reader.ListGroupOfTchMutex().ToList();
            GroupOfTchStyleList = reader.ListGroupOfTchStyle().ToList();
            GroupOfViewList = reader.ListGroupOfView().ToList();
            EntityAbsRuleList = reader.ListEntityAbsRule().ToList();
            EntityCombAbsRuleList = reader.ListEntityCombAbsRule().ToList();
            SquadManagerRuleList = reader.ListSquadManagerAbsRule().ToList();
            ListTeacherSpecialRule = reader.ListTeacherSpecialRules().ToList();
            ListSubjectSpecialRule = reader.ListSubjectSpecialRule().ToList();
            // DblLsnStartTimes starts as an empty list and takes the Values of the result only
            // when exactly one DblLsnStartTime entry comes back. With zero entries, or with two or
            // more, it stays empty.
            DblLsnStartTimes = new List<VcTime>();
            var curr = reader.ListEntityTime(new EntityTimeCellKind[] { EntityTimeCellKind.DblLsnStartTime });
            if (curr.Count == 1) DblLsnStartTimes = curr[0].Values;
            // Each of these calls asks the reader for a single kind of time or relation entry, so
            // each list holds only that kind.
            SquadMangerFixedTimeList = reader.ListEntityTime(new EntityTimeCellKind[] { EntityTimeCellKind.SquadManagerFixedTime }).ToList();
            AtypicalGroupTimeList = reader.ListEntityTime(new EntityTimeCellKind[] { EntityTimeCellKind.AtypicalGroupTime }).ToList();
            GroupMemberRelationList = reader.ListEntityRelation(new EntityRelationKind[] { EntityRelationKind.GroupMember, }).ToList();

        }

        /// <summary>
        /// Lists that are null in the source stay null in the copy. Because the copy receives the
        /// same reader, its special-rule getters read from the same source as the original.
        /// </summary>
        public DataContainerRlnAndRule Clone()
        {
            DataContainerRlnAndRule result = new DataContainerRlnAndRule();
            result.reader = reader;
            if (GroupOfLsnSeriesList != null)
            {
                result.GroupOfLsnSeriesList = new List<EnVCGroupOfLsnSeries>();
                foreach (EnVCGroupOfLsnSeries item in GroupOfLsnSeriesList)
                    result.GroupOfLsnSeriesList.Add(item.Clone());
            }
            // This check and the loop below read the getter, so when a reader is present the rules
            // come from the reader rather than from the stored field.
            if (ListSubjectSpecialRule != null)
            {
                result.ListSubjectSpecialRule = new List<Data.Rule.EnVCSubjectSpecialRule>();
                foreach (Data.Rule.EnVCSubjectSpecialRule item in ListSubjectSpecialRule)
                    result.ListSubjectSpecialRule.Add(item.Clone());
            }
            if (ListTeacherSpecialRule != null)
            {
                result.ListTeacherSpecialRule = new List<Data.Rule.EnVCTeacherSpecialRule>();
                foreach (Data.Rule.EnVCTeacherSpecialRule item in ListTeacherSpecialRule)
                    result.ListTeacherSpecialRule.Add(item.Clone());
            }
            if (GroupOfRuleList != null)
            {
                result.GroupOfRuleList = new List<EnVCGroupOfRule>();
                foreach (EnVCGroupOfRule item in GroupOfRuleList)
                    result.GroupOfRuleList.Add(item.Clone());
            }
            if (GroupOfTchMutexList != null)
            {
                result.GroupOfTchMutexList = new List<EnVCGroupOfTchMutex>();
                foreach (EnVCGroupOfTchMutex item in GroupOfTchMutexList)
                    result.GroupOfTchMutexList.Add(item.Clone());
            }
            if (GroupOfTchStyleList != null)
            {
                result.GroupOfTchStyleList = new List<EnVCGroupOfTchStyle>();
                foreach (EnVCGroupOfTchStyle item in GroupOfTchStyleList)
                    result.GroupOfTchStyleList.Add(item.Clone());
            }
            if (GroupOfTchActSumSmoothList != null)
            {
                result.GroupOfTchActSumSmoothList = new List<EnVCGroupOfTchActSumSmooth>();
                foreach (EnVCGroupOfTchActSumSmooth item in GroupOfTchActSumSmoothList)
                    result.GroupOfTchActSumSmoothList.Add(item.Clone());
            }
            if (GroupOfViewList != null)
            {
                result.GroupOfViewList = new List<EnVCGroupOfView>();
                foreach (EnVCGroupOfView item in GroupOfViewList)
                    result.GroupOfViewList.Add(item.Clone());
            }
            // Unlike the other lists, this one is copied as a new list of the same elements, with
            // no Clone call per item.
            if (DblLsnStartTimes != null)
                result.DblLsnStartTimes = new List<VcTime>(DblLsnStartTimes);
            if (EntityAbsRuleList != null)
            {
                result.EntityAbsRuleList = new List<EntityAbsRules>();
                foreach (EntityAbsRules item in EntityAbsRuleList)
                    result.EntityAbsRuleList.Add(item.Clone());
            }
            if (EntityCombAbsRuleList != null)
            {
                result.EntityCombAbsRuleList = new List<EntityCombAbsRule>();
                foreach (EntityCombAbsRule item in EntityCombAbsRuleList)
                    result.EntityCombAbsRuleList.Add(item.Clone());
            }
            if (SquadManagerRuleList != null)
            {
                result.SquadManagerRuleList = new List<EntityAbsRules>();
                foreach (EntityAbsRules item in SquadManagerRuleList)
                    result.SquadManagerRuleList.Add(item.Clone());
            }
            if (SquadMangerFixedTimeList != null)
            {
                result.SquadMangerFixedTimeList = new List<EntityTimes>();
                foreach (EntityTimes item in SquadMangerFixedTimeList)
                    result.SquadMangerFixedTimeList.Add(item.Clone());
            }
            if (AtypicalGroupTimeList != null)
            {
                result.AtypicalGroupTimeList = new List<EntityTimes>();
                foreach (EntityTimes item in AtypicalGroupTimeList)
                    result.AtypicalGroupTimeList.Add(item.Clone());
            }
            if (GroupMemberRelationList != null)
            {
                result.GroupMemberRelationList = new List<EntityRelation>();
                foreach (EntityRelation item in GroupMemberRelationList)
                    result.GroupMemberRelationList.Add(item.Clone());
            }
            // The copy holds new lists for every non-null source list but shares the reader with
            // the source.
            return result;
        }
    }
}
