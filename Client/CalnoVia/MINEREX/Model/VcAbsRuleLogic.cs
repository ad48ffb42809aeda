using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 时间规则的公用逻辑
    /// </summary>
    public static class VcAbsRuleLogic
    {
        /// <summary>
        /// 实体类型是否可以设置时间规则
        /// </summary>
        public static bool IsContainAbsRule(ISlnEntity entity)
        {
            return CalnoVia.MINEREX4.ScheduleMng.AbsRuleCommon.IsContainAbsRule(entity);
        }

        /// <summary>
        /// 指定成员类型是否可以建立规则组（与 EnVCGroupOfRule.TheTypeText 所列的组类型一致）
        /// </summary>
        public static bool IsContainAbsRuleGroup(string memberTypeName)
        {
            return memberTypeName == typeof(EnVCClassroom).Name
                || memberTypeName == typeof(EnVCSubject).Name
                || memberTypeName == typeof(EnVCSquad).Name
                || memberTypeName == typeof(EnVCTeacher).Name
                || memberTypeName == typeof(EnVCResource).Name
                || memberTypeName == typeof(EnVCLesson).Name;
        }

        /// <summary>
        /// 两组时间规则在方案的有效时间上是否相同。与顺序无关；null 视为空；
        /// 方案中无效的时间以及“标准”且无备注的规则不参与比较
        /// </summary>
        public static bool TimeAbsRuleListEquals(IList<VcTimeAbsRule> list1, IList<VcTimeAbsRule> list2, EnVCSolution solution)
        {
            VcSolution vcSolution = new VcSolution(solution);
            Dictionary<int, VcTimeAbsRule> dict1 = ToRuleDict(list1, vcSolution);
            Dictionary<int, VcTimeAbsRule> dict2 = ToRuleDict(list2, vcSolution);
            if (dict1.Count != dict2.Count)
                return false;
            foreach (KeyValuePair<int, VcTimeAbsRule> item in dict1)
            {
                VcTimeAbsRule other;
                if (!dict2.TryGetValue(item.Key, out other)
                    || other.RuleValue != item.Value.RuleValue
                    || (other.Remark ?? "") != (item.Value.Remark ?? ""))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 两组时间在方案的有效时间上是否相同。与顺序、重复无关；null 视为空
        /// </summary>
        public static bool TimeListEquals(IList<VcTime> list1, IList<VcTime> list2, EnVCSolution solution)
        {
            VcSolution vcSolution = new VcSolution(solution);
            HashSet<int> set1 = ToTimeSet(list1, vcSolution);
            HashSet<int> set2 = ToTimeSet(list2, vcSolution);
            return set1.SetEquals(set2);
        }

        private static Dictionary<int, VcTimeAbsRule> ToRuleDict(IList<VcTimeAbsRule> list, VcSolution vcSolution)
        {
            Dictionary<int, VcTimeAbsRule> dict = new Dictionary<int, VcTimeAbsRule>();
            if (list != null)
            {
                foreach (VcTimeAbsRule item in list)
                {
                    if (!vcSolution.TimeIsEnabled(item.TimeValue)
                        || (item.RuleValue == AbsRule.Common && string.IsNullOrEmpty(item.Remark)))
                        continue;
                    dict[item.TimeValue] = item;
                }
            }
            return dict;
        }

        private static HashSet<int> ToTimeSet(IList<VcTime> list, VcSolution vcSolution)
        {
            HashSet<int> set = new HashSet<int>();
            if (list != null)
            {
                foreach (VcTime item in list)
                {
                    if (vcSolution.TimeIsEnabled(item))
                        set.Add(item.Value);
                }
            }
            return set;
        }
    }
}
