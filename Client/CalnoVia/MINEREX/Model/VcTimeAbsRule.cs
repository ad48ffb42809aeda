using System;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 带规则状态的时间：某时间上的排课规则（禁排、固排、较差…）及备注
    /// 相等比较时间值、规则和备注；排序按时间值
    /// </summary>
    [Serializable]
    public struct VcTimeAbsRule : IEquatable<VcTimeAbsRule>, IComparable<VcTimeAbsRule>, IComparable
    {
        /// <summary>
        /// 时间值
        /// </summary>
        public int TimeValue { get; set; }
        /// <summary>
        /// 规则状态
        /// </summary>
        public AbsRule RuleValue { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public VcTime Time
        {
            get { return new VcTime(TimeValue); }
        }

        public bool Equals(VcTimeAbsRule other)
        {
            return TimeValue == other.TimeValue && RuleValue == other.RuleValue && Remark == other.Remark;
        }

        public override bool Equals(object obj)
        {
            return obj is VcTimeAbsRule && Equals((VcTimeAbsRule)obj);
        }

        public override int GetHashCode()
        {
            return TimeValue ^ ((int)RuleValue << 16);
        }

        public int CompareTo(VcTimeAbsRule other)
        {
            return TimeValue.CompareTo(other.TimeValue);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo((VcTimeAbsRule)obj);
        }

        /// <summary>
        /// 形如“星期一/上午第2节: 禁排”
        /// </summary>
        public override string ToString()
        {
            return Time.ToString() + ": " + RuleValue.GetDescription();
        }

        public static bool operator ==(VcTimeAbsRule left, VcTimeAbsRule right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(VcTimeAbsRule left, VcTimeAbsRule right)
        {
            return !left.Equals(right);
        }
    }
}
