/*
 * Wraps a stored EnVCSolution entity as a timetable plan: which slots in a cycle are teaching days
 * and how many periods each part of the day has. The constructor runs AfterLoad, which turns the
 * entity's day count and comma-separated period counts into the two arrays. BeforeSave writes the
 * arrays and NewStyle back into the entity's fields, so GetSelutionClone runs it before copying.
 * The EachTime and EachTimeValue enumerators walk active days, then day parts, then periods from
 * 1, and the lookup and schedule methods read the same arrays.
 */
using TorsaRen.Extend;

using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// VC预案信息。提供VC各种作息、教学相关参数
    /// </summary>
    public class VcSolution
    {
        /// <summary>
        /// 新样式，对应关联实体的Style为1
        /// </summary>
        public bool NewStyle;
        #region 基本属性
        /// <summary>
        /// id
        /// </summary>
        public long AutoId { get { return _Solution.AutoId; } }
        /// <summary>
        /// 名称。只是给老师编辑预案时辨认预案记录用
        /// </summary>
        public string Name { get { return _Solution.Name; } set { _Solution.Name = value; } }
        /// <summary>
        /// 轮回策略
        /// </summary>
        public TimeRecycleMode RecycleMode { get { return _Solution.RecycleMode; } set { _Solution.RecycleMode = value; } }
        /// <summary>
        /// 是否活动日的bool数组。索引0-6对应星期日-星期六，true为活动日
        /// </summary>
        public bool[] ActiveDayArr { get { return _ActiveDayArr; } }
        /// <summary>
        /// 学校名
        /// </summary>
        public string SchoolName { get { return _Solution.SchoolName; } set { _Solution.SchoolName = value; } }
        /// <summary>
        /// 学校简称
        /// </summary>
        public string SchoolJian { get { return _Solution.SchoolJian; } set { _Solution.SchoolJian = value; } }
        /// <summary>
        /// 学校所在省或直辖市
        /// </summary>
        public string Province { get { return _Solution.Province; } set { _Solution.Province = value; } }
        /// <summary>
        /// 学校所在市
        /// </summary>
        public string City { get { return _Solution.City; } set { _Solution.City = value; } }
        /// <summary>
        /// 学校所在区
        /// </summary>
        public string Area { get { return _Solution.Area; } set { _Solution.Area = value; } }
        /// <summary>
        /// 一个轮回中包含的教学活动日天数
        /// </summary>
        public int ActiveDayCount { get { return _Solution.ActiveDays; } set { _Solution.ActiveDays = value; } }
        /// <summary>
        /// 一个轮回中包含的非教学活动日（节假日，检查日，体检日等）天数
        /// </summary>
        public int HolidayCount { get { return _Solution.Holidays; } set { _Solution.Holidays = value; } }
        #endregion
        #region 计算属性
        /// <summary>
        /// 一天中各时段节数的数组，索引对应TimeDaysSection的值
        /// </summary>
        public int[] SectionSizeArr { get { return _SectionSizeArr; } }

        /// <summary>
        /// 属性SectionSizeArr元素的总和
        /// </summary>
        public int SectionSizeSum { get; private set; }
        /// <summary>
        /// VC总容量（计算属性。包含周次轮回和模块计划方式的）。
        /// </summary>
        public int Capacity { get { return ActiveDayCount * SectionSizeSum; } }
        #endregion
        #region 额外成员属性
        /// <summary>
        /// 关联的实体
        /// </summary>
        private EnVCSolution _Solution { get; set; }
        #endregion

        #region 私有字段
        /// <summary>
        /// Thirty slots; every enumerator and day check here uses this array's Length or indexes it
        /// directly, and BeforeSave writes one character per slot.
        /// </summary>
        private bool[] _ActiveDayArr = new bool[30];
        /// <summary>
        /// SectionSizeArr用私有字段引用
        /// </summary>
        private int[] _SectionSizeArr = new int[5];
        #endregion

        #region 公开方法
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="value"></param>
        public VcSolution(EnVCSolution value)
        {
            // The entity must be assigned before AfterLoad runs, because AfterLoad reads its
            // ActiveDays, SectionSizeArrRv and Style fields into the private members.
            _Solution = value;
            AfterLoad();
        }

        /// <summary>
        /// 返回关联实体可写入数据库对象
        /// </summary>
        /// <returns></returns>
        public EnVCSolution GetSelutionClone()
        {
            // BeforeSave first pushes the current arrays and NewStyle into the entity so the
            // returned copy carries the latest edits; without it the copy would hold whatever
            // strings the entity had when loaded.
            BeforeSave();
            return _Solution.Clone();
        }
        /// <summary>
        /// 读取关联实体的相应属性到私有成员
        /// </summary>
        public void AfterLoad()
        {
            //反序列bool数组
            for (int i = 0; i < _Solution.ActiveDays; i++)
            {
                // Only the first ActiveDays indices become true, from day 0 (星期一) upward; the
                // stored ActiveDayArrRv string is not read back, since the editor sets the day
                // count (cbActityDays) and writes the string from a hidden day list.
                _ActiveDayArr[i] = true;
            }
            //反序列int数组
            var tempStr = _Solution.SectionSizeArrRv;
            SectionSizeSum = 0;
            for (int i = 0; i < _SectionSizeArr.Length; i++)
            {
                // tempStr is passed by ref, so each call can take the next comma-separated piece
                // from the front and shorten the string; the loop always makes exactly five calls,
                // one per day part.
                var cutStr = ExString.SafeCut(ref tempStr, ",");
                int temp = ExConvert.TryToInt32(cutStr, 0);
                // Text that does not parse becomes 0 and negative counts are clamped to 0, so
                // every slot is a non-negative period count. Example: "0,4,-1,3,x" loads as
                // 0,4,0,3,0 with a sum of 7.
                temp = temp > 0 ? temp : 0;
                _SectionSizeArr[i] = temp;
                // SectionSizeSum is reset before this loop and rebuilt here. Later edits to
                // SectionSizeArr do not update it.
                SectionSizeSum += _SectionSizeArr[i];
            }
            //反序列化
            NewStyle = _Solution.Style == 1;
        }

        /// <summary>
        /// 写入关联实体
        /// </summary>
        public void BeforeSave()
        {
            //序列化bool数组
            _Solution.ActiveDayArrRv = "";
            // Each slot becomes one character, "1" for an active day and "_" otherwise, so the
            // string is 30 characters long and keeps each day at its index.
            foreach (bool value in _ActiveDayArr)
            {
                _Solution.ActiveDayArrRv += (value ? "1" : "_");
            }
            //序列化int数组
            _Solution.SectionSizeArrRv = "";
            foreach (int i in _SectionSizeArr)
            {
                // A comma is added only before the second and later numbers, giving a string such
                // as "0,4,0,3,0", the same layout AfterLoad splits apart.
                _Solution.SectionSizeArrRv += string.IsNullOrEmpty(_Solution.SectionSizeArrRv)
                    ? i.ToString()
                    : "," + i.ToString();
            }
            //序列化
            _Solution.Style = NewStyle ? 1 : 0;
            _Solution.Holidays=HolidayCount;
        }

        /// <summary>
        /// 遍历所有30作息时间
        /// </summary>
        /// <returns></returns>
        public IEnumerable<VcTime> EachTime()
        {
            // Days are the outer loop, day parts the middle one and periods the inner one, so
            // times come out in day-major order; EachTimeValue uses the identical order.
            for (int day = 0; day < ActiveDayArr.Length; day++)
            {
                if (!ActiveDayArr[day])
                {
                    continue;
                }

                for (int section = 0; section < SectionSizeArr.Length; section++)
                {
                    if (SectionSizeArr[section] <= 0)
                    {
                        continue;
                    }

                    // Periods within a day part are numbered from 1 up to that part's count, so a
                    // part with count 3 yields periods 1, 2 and 3.
                    for (int sectionsOrder = 1; sectionsOrder <= SectionSizeArr[section]; sectionsOrder++)
                    {
                        var t = new VcTime() { Day = day, Section = (TimeDaysSection)section, SectionsOrder = sectionsOrder };
                        yield return t;
                    }
                }
            }
        }
        /// <summary>
        /// 遍历指定一天的所有作息时间
        /// </summary>
        /// <returns></returns>
        public IEnumerable<VcTime> EachTime_Day(int day)
        {
            // An inactive day gives an empty sequence rather than null; a day outside 0–29 throws
            // IndexOutOfRangeException from the array access.
            if (!ActiveDayArr[day])
            {
                yield break;
            }

            for (int section = 0; section < SectionSizeArr.Length; section++)
            {
                if (SectionSizeArr[section] <= 0)
                {
                    continue;
                }

                for (int sectionsOrder = 1; sectionsOrder <= SectionSizeArr[section]; sectionsOrder++)
                {
                    var t = new VcTime() { Day = day, Section = (TimeDaysSection)section, SectionsOrder = sectionsOrder };
                    yield return t;
                }
            }
        }

        /// <summary>
        /// 遍历所有30作息时间对应的四位数整数值，后三位为作息时间的ToValue
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> EachTimeValue()
        {
            for (int day = 0; day < ActiveDayArr.Length; day++)
            {
                if (!ActiveDayArr[day])
                {
                    continue;
                }

                for (int section = 0; section < SectionSizeArr.Length; section++)
                {
                    if (SectionSizeArr[section] <= 0)
                    {
                        continue;
                    }

                    for (int sectionsOrder = 1; sectionsOrder <= SectionSizeArr[section]; sectionsOrder++)
                    {
                        // The time is packed in decimal digits: day times 100, day part times 10,
                        // plus the period. Example: day 2, part 3, period 2 gives 232; day 12,
                        // part 1, period 4 gives 1214.
                        int timeValue = day * 100 + section * 10 + sectionsOrder;
                        yield return timeValue;
                    }
                }
            }
        }

        /// <summary>
        /// 遍历指定一天的所有作息时间对应的四位数整数值，后三位为作息时间的ToValue
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> EachTimeValue_Day(int day)
        {
            if (!ActiveDayArr[day])
            {
                yield break;
            }

            for (int section = 0; section < SectionSizeArr.Length; section++)
            {
                if (SectionSizeArr[section] <= 0)
                {
                    continue;
                }

                for (int sectionsOrder = 1; sectionsOrder <= SectionSizeArr[section]; sectionsOrder++)
                {
                    // Uses the same packing as EachTimeValue, so both produce equal values for the
                    // same day.
                    int timeValue = day * 100 + section * 10 + sectionsOrder;
                    yield return timeValue;
                }
            }
        }

        /// <summary>
        /// 遍历所有活动日
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> EachDay()
        {
            for (int i = 0; i < ActiveDayArr.Length; i++)
            {
                if (ActiveDayArr[i])
                {
                    // Indices of active slots come out in ascending order; if no slot is active
                    // the sequence is empty.
                    yield return i;
                }
            }
        }

        /// <summary>
        /// A time counts as enabled only when its own Enabled flag is set, its day slot is active
        /// and its period number does not exceed the count for its day part.
        /// </summary>
        public bool TimeIsEnabled(VcTime value, bool isDblAct = false)
        {
            if (value.Enabled
                && ActiveDayArr[value.Day]
                && value.SectionsOrder <= SectionSizeArr[(int)value.Section])
            {

                // In double-period mode the following time must also pass; the recursive call uses
                // the default isDblAct of false, so exactly one following period is checked, not a
                // chain.
                return !isDblAct
                //双连堂模式下要同时检测下一节时间
                || TimeIsEnabled(value.GetNext());
            }

            return false;
        }

        public bool TimeIsEnabled(int value, bool isDblAct = false)
        {
            // The packed integer is decoded through the VcTime constructor and then gets the same
            // checks as the VcTime form.
            return TimeIsEnabled(new VcTime(value), isDblAct);
        }

        /// <summary>
        /// 返回指定天的VcTimeValue列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <param name="day"></param>
        /// <returns>如那一天是非教学日，返回Null</returns>
        public IList<VcTimeValue<T>> GetScheduleCell_Day<T>(VcTimeMatrix<T> values
            , int day)
        {
            // Null, not an empty list, marks a non-teaching day, so callers must test for null
            // before iterating.
            if (!_ActiveDayArr[day])
            {
                //0周日...6周六
                return null;
            }
            List<VcTimeValue<T>> result
                    = new List<VcTimeValue<T>>();

            foreach (VcTime time in this.EachTime_Day(day))
            {
                // Each entry pairs a time with the matrix value looked up by that time, in
                // EachTime_Day order.
                result.Add(new VcTimeValue<T>() { Time = time, Value = values[time] });
            }


            return result;
        }
        /// <summary>
        /// 返回指定天、指定时段VcTimeValue列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <param name="day"></param>
        /// <returns>如那一天是非教学日，返回Null</returns>
        public IList<VcTimeValue<T>> GetScheduleCell_Section<T>(VcTimeMatrix<T> values
            , int day, TimeDaysSection section)
        {
            // Null is also returned when the chosen day part has no periods; otherwise the day's
            // times are filtered down to those in that part.
            if (!_ActiveDayArr[day] || _SectionSizeArr[(int)section] == 0)
            {
                //0周日...6周六
                return null;
            }
            List<VcTimeValue<T>> result
                    = new List<VcTimeValue<T>>();

            foreach (VcTime time in this.EachTime_Day(day))
            {
                if (time.Section == section)
                {
                    result.Add(new VcTimeValue<T>() { Time = time, Value = values[time] });
                }

            }


            return result;
        }

        public static VcSolution GetDefaultSolution(string solutionName)
        {
            // The new entity goes through the constructor first, so AfterLoad runs on the entity's
            // initial fields; the lines below then overwrite the arrays directly.
            VcSolution result = new VcSolution(
                new EnVCSolution() { Name = solutionName, RecycleMode = TimeRecycleMode.SingleWeek }
                );
            //-周一到周五为教学日，其他为非教学日
            for (int i = 1; i <= 5; i++)
            {
                // Only indices 1 to 5 are set here; index 0 and indices 6 onward are left as
                // AfterLoad set them.
                result.ActiveDayArr[i] = true;
            }
            //-周一到周五，上午4节，中午0节，下午3节，晚上0节
            result.ActiveDayCount = 5;
            // The counts give 4 + 3 = 7 periods per active day, so with slots 1–5 active EachTime
            // yields 35 times.
            result.SectionSizeArr[(int)TimeDaysSection.Morn] = 0;
            result.SectionSizeArr[(int)TimeDaysSection.Forenoon] = 4;
            result.SectionSizeArr[(int)TimeDaysSection.Noon] = 0;
            result.SectionSizeArr[(int)TimeDaysSection.Afternoon] = 3;
            result.SectionSizeArr[(int)TimeDaysSection.Evening] = 0;
            return result;
        }


        /// <summary>
        /// NewStyle and SectionSizeSum are value fields, so MemberwiseClone already gives the copy
        /// its own values; only the reference members need replacing.
        /// </summary>
        public VcSolution Clone()
        {
            // The _Solution entity and the two arrays are copied, so changes made through one
            // copy do not appear in the other.
            var result = this.MemberwiseClone() as VcSolution;
            result._Solution = _Solution.Clone();
            result._ActiveDayArr = ActiveDayArr.Clone() as bool[];
            result._SectionSizeArr = SectionSizeArr.Clone() as int[];
            return result;
        }
        #endregion
    }
}
