using System;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// VC作息时间：天、时段、时段内节次
    /// 时间值 Value = Day * 100 + Section * 10 + SectionsOrder，如第3天下午第2节为 332
    /// default(VcTime) 的节次为0，表示“无时间”
    /// </summary>
    [Serializable]
    public struct VcTime : IEquatable<VcTime>, IComparable<VcTime>, IComparable
    {
        private static readonly string[] DayTexts = { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };

        /// <summary>
        /// 由时间值构造
        /// </summary>
        public VcTime(int value)
            : this()
        {
            Day = value / 100;
            Section = (TimeDaysSection)(value / 10 % 10);
            SectionsOrder = value % 10;
        }

        /// <summary>
        /// 天，0起（0-29）
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// 时段
        /// </summary>
        public TimeDaysSection Section { get; set; }
        /// <summary>
        /// 时段内节次，1起（1-6）
        /// </summary>
        public int SectionsOrder { get; set; }

        /// <summary>
        /// 时间值
        /// </summary>
        public int Value
        {
            get { return Day * 100 + ValueNoDay; }
        }

        /// <summary>
        /// 不含天的时间值：Section * 10 + SectionsOrder
        /// </summary>
        public int ValueNoDay
        {
            get { return (int)Section * 10 + SectionsOrder; }
        }

        /// <summary>
        /// 是否有效时间：天0-29，时段0-4，节次1-6
        /// </summary>
        public bool Enabled
        {
            get
            {
                return Day >= 0 && Day < 30
                    && Section >= TimeDaysSection.Morn && Section <= TimeDaysSection.Evening
                    && SectionsOrder >= 1 && SectionsOrder <= 6;
            }
        }

        /// <summary>
        /// 同一时段的下一节
        /// </summary>
        public VcTime GetNext()
        {
            return new VcTime() { Day = Day, Section = Section, SectionsOrder = SectionsOrder + 1 };
        }

        /// <summary>
        /// 同一时段的上一节
        /// </summary>
        public VcTime GetPrevious()
        {
            return new VcTime() { Day = Day, Section = Section, SectionsOrder = SectionsOrder - 1 };
        }

        /// <summary>
        /// 下一节的时间值
        /// </summary>
        public static int GetNext(int timeValue)
        {
            return new VcTime(timeValue).GetNext().Value;
        }

        /// <summary>
        /// 不含天的文本，如“上午第2节”
        /// </summary>
        public string ToStringNoDay()
        {
            return Section.GetDescription() + "第" + SectionsOrder + "节";
        }

        /// <summary>
        /// 形如“星期一/上午第2节”
        /// </summary>
        public override string ToString()
        {
            return DayToText(Day, TimeRecycleMode.SingleWeek) + "/" + ToStringNoDay();
        }

        /// <summary>
        /// 形如“星期一/上午第2节”，天的文本按活动日天数
        /// </summary>
        public string ToString(int activeDayCount)
        {
            return DayToText(Day, activeDayCount) + "/" + ToStringNoDay();
        }

        /// <summary>
        /// 表格列标题，如“星期一上午第2节”
        /// </summary>
        public string ToColumnTitle(TimeRecycleMode recycleMode, int activeDayCount)
        {
            return DayToText(Day, recycleMode, activeDayCount) + ToStringNoDay();
        }

        /// <summary>
        /// 天的文本。天0为星期一；两周循环、单双周每7天为一周；连续课表或一周超过7个活动日时为“第N天”
        /// </summary>
        public static string DayToText(int day, TimeRecycleMode recycleMode, int activeDayCount)
        {
            switch (recycleMode)
            {
                case TimeRecycleMode.DoubleWeeks:
                    return (day < 7 ? "第一周" : "第二周") + DayTexts[day % 7];
                case TimeRecycleMode.OddAndEvenWeeks:
                    return (day < 7 ? "单周" : "双周") + DayTexts[day % 7];
                case TimeRecycleMode.Flat:
                    return "第" + (day + 1) + "天";
                default:
                    return activeDayCount > 7 ? "第" + (day + 1) + "天" : DayTexts[day % 7];
            }
        }

        public static string DayToText(int day, TimeRecycleMode recycleMode)
        {
            return DayToText(day, recycleMode, 7);
        }

        public static string DayToText(int day, int activeDayCount)
        {
            return DayToText(day, TimeRecycleMode.SingleWeek, activeDayCount);
        }

        public bool Equals(VcTime other)
        {
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return obj is VcTime && Equals((VcTime)obj);
        }

        public override int GetHashCode()
        {
            return Value;
        }

        public int CompareTo(VcTime other)
        {
            return Value.CompareTo(other.Value);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo((VcTime)obj);
        }

        /// <summary>
        /// 取时间值，可与整数时间值直接比较
        /// </summary>
        public static implicit operator int(VcTime time)
        {
            return time.Value;
        }

        public static bool operator ==(VcTime left, VcTime right)
        {
            return left.Value == right.Value;
        }

        public static bool operator !=(VcTime left, VcTime right)
        {
            return left.Value != right.Value;
        }
    }
}
