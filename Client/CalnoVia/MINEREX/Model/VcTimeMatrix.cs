/*
 * Stores one value per timetable slot in a dense two-dimensional array whose rows are the
 * solution's active days and whose columns are the periods of one day. The constructor builds two
 * lookup tables from the solution: one turns a day number into a row, the other turns a
 * section-and-period code into a column. Both indexers route every read and write through these
 * tables. A slot holding default(T) counts as empty: the list constructor skips such values,
 * EachEnabled leaves them out, and IsFree and TryMake test against them. VcTimeMatrixFlag
 * specialises the matrix to bool occupancy, and VcTimeValue pairs a time with its value for
 * enumeration and bulk loading.
 */
namespace CalnoVia.MINEREX.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 30维度的矩阵，对应周一至周日间的30个日期
    /// </summary>
    public class VcTimeMatrix<T> : IEnumerable<VcTimeValue<T>>
    {
        /// <summary>
        /// 获取方案
        /// </summary>
        VcSolution Solution { get; set; }

        /// <summary>
        /// Maps a day number 0–29 to a matrix row; days not yielded by Solution.EachDay hold -1.
        /// </summary>
        protected int[] DayIdxArr;
        /// <summary>
        /// Maps the code section * 6 + period - 1 (0–29) to a matrix column; codes not used by the
        /// last active day hold -1.
        /// </summary>
        protected int[] DayOrderIdxArr;
        /// <summary>
        /// Rows are the active days in yield order and columns the compacted periods; every cell
        /// starts as default(T), which the class treats as empty.
        /// </summary>
        protected T[,] Matrix;


        /// <summary>
        /// 按时间存取
        /// </summary>
        public T this[int timeValue]
        {
            get
            {
                // The time is packed as decimal digits: for 1234 the day is 12, the section 3 and
                // the period 4, giving code 3 * 6 + 4 - 1 = 21. Any negative value fails the
                // period check, because C# keeps the sign on %.
                int lnDt = timeValue / 100 % 100;
                int lnSe = timeValue / 10 % 10;
                int lnPe = timeValue % 10;
                if (lnDt < 0 || lnDt >= 30 || lnSe < 0 || lnSe > 4 || lnPe < 1 || lnPe > 6)
                    throw new Exception("无效的时间");

                // A day or period missing from the solution maps to -1 here, so the matrix access
                // below throws IndexOutOfRangeException rather than the message above.
                int x = DayIdxArr[lnDt];
                int y = lnSe * 6 + lnPe - 1;
                int v = DayOrderIdxArr[y];
                return Matrix[x, v];
            }
            set
            {
                // Same decoding and range checks as the getter; writing default(T) is how a single
                // slot is emptied.
                int lnDt = timeValue / 100 % 100;
                int lnSe = timeValue / 10 % 10;
                int lnPe = timeValue % 10;
                if (lnDt < 0 || lnDt >= 30 || lnSe < 0 || lnSe > 4 || lnPe < 1 || lnPe > 6)
                    throw new Exception("无效的时间");

                int x = DayIdxArr[lnDt];
                int y = lnSe * 6 + lnPe - 1;
                int v = DayOrderIdxArr[y];
                Matrix[x, v] = value;
            }
        }
        /// <summary>
        /// 按时间存取
        /// </summary>
        public T this[VcTime time]
        {
            get
            {
                // Only Enabled is checked; Day, Section and SectionsOrder must still land on
                // entries that are not -1, or the lookups throw IndexOutOfRangeException.
                if (!time.Enabled)
                    throw new Exception("无效的时间");

                int x = DayIdxArr[time.Day];
                int y = (int)time.Section * 6 + time.SectionsOrder - 1;
                int v = DayOrderIdxArr[y];
                return Matrix[x, v];
            }
            set
            {
                if (!time.Enabled)
                    throw new Exception("无效的时间");

                int x = DayIdxArr[time.Day];
                int y = (int)time.Section * 6 + time.SectionsOrder - 1;
                int v = DayOrderIdxArr[y];
                Matrix[x, v] = value;
            }
        }

        /// <summary>
        /// 获取方案
        /// </summary>
        public VcSolution GetSolution()
        {
            if (Solution == null) return null;
            return Solution.Clone();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public VcTimeMatrix(VcSolution solution)
        {
            // With no solution a default is built with double-week recycling, every day active and
            // every section sized 6.
            if (solution == null)
            {
                Solution = new VcSolution(new EnVCSolution() { RecycleMode = TimeRecycleMode.DoubleWeeks });
                for (int i = 0; i < Solution.ActiveDayArr.Length; i++)
                    Solution.ActiveDayArr[i] = true;
                for (int i = 0; i < Solution.SectionSizeArr.Length; i++)
                    Solution.SectionSizeArr[i] = 6;
            }
            else
                Solution = solution.Clone();

            DayIdxArr = new int[30];
            DayOrderIdxArr = new int[30];
            for (int i = 0; i < 30; i++)
                DayIdxArr[i] = -1;
            for (int i = 0; i < 30; i++)
                DayOrderIdxArr[i] = -1;
            // firstDay ends as the count of active days; if EachDay yields days 0–4, rows 0–4
            // follow that order and the matrix has 5 rows.
            int firstDay = 0;
            int lastDay = -1;
            foreach (int day in Solution.EachDay())
            {
                lastDay = day;
                DayIdxArr[day] = firstDay;
                firstDay++;
            }
            // Columns come only from the last active day, so a period another day has but the last
            // day lacks maps to -1. If the last day yields section 0 periods 1–4 and then section
            // 1 periods 1–4, codes 0–3 and 6–9 map to columns 0–7 and lastPer is 8.
            int lastPer = 0;
            if (lastDay >= 0)
            {
                foreach (VcTime time in Solution.EachTime_Day(lastDay))
                {
                    int p = (int)time.Section * 6 + time.SectionsOrder - 1;
                    DayOrderIdxArr[p] = lastPer;
                    lastPer++;
                }
            }

            // With no active days both sizes are 0 and every indexer access throws.
            Matrix = new T[firstDay, lastPer];
        }

        public VcTimeMatrix(VcSolution solution, IList<VcTimeValue<T>> values)
            : this(solution)
        {
            // Null items, disabled times and default values are skipped; defaults need no write
            // because new cells already hold default(T). A later item for the same time overwrites
            // an earlier one.
            if (values != null && values.Count > 0)
            {
                foreach (VcTimeValue<T> item in values)
                {
                    if (item == null) continue;
                    if (!item.Time.Enabled) continue;
                    if (object.Equals(item.Value, default(T)))
                        continue;
                    this[item.Time] = item.Value;
                }
            }
        }

        public override string ToString()
        {
            // Cells are written column by column, each on its own line after two spaces; for an
            // empty matrix t is never assigned and null is returned.
            string t = null;
            for (int y = 0; y < Matrix.GetLength(1); y++)
            {
                for (int x = 0; x < Matrix.GetLength(0); x++)
                {
                    t += "  " + Matrix[x, y];
                    t += "\r\n";
                }
            }
            return t;
        }

        /// <summary>
        /// 全部重置
        /// </summary>
        public void Clear()
        {
            for (int x = 0; x < Matrix.GetLength(0); x++)
            {
                for (int y = 0; y < Matrix.GetLength(1); y++)
                {
                    Matrix[x, y] = default(T);
                }
            }
        }

        /// <summary>
        /// 保存至数组，只保存启用的
        /// </summary>
        public IList<VcTimeValue<T>> EnabledToList()
        {
            List<VcTimeValue<T>> re = new List<VcTimeValue<T>>();
            foreach (var time in EachEnabled())
                re.Add(time);
            return re;
        }

        /// <summary>
        /// 枚举有值的时间和值
        /// </summary>
        public IEnumerable<VcTimeValue<T>> EachEnabled()
        {
            // Walks every solution time and keeps only non-default values, so for
            // VcTimeMatrix<bool> just the true slots come back.
            foreach (var time in Solution.EachTime())
            {
                T o = this[time];
                if (object.Equals(o, default(T)))
                    continue;
                yield return new VcTimeValue<T>() { Time = time, Value = o };
            }
        }

        /// <summary>
        /// 指定时间是否空位
        /// </summary>
        public bool IsFree(VcTime time, bool isDblAct, TimeOddEven week = TimeOddEven.EveryWeek)
        {
            bool bRetute;

            // The slot is occupied when it holds anything but default(T); a double activity also
            // needs the slot returned by GetNext to be empty.
            if (!object.Equals(this[time], default(T)))
                bRetute = false;
            else
            {
                if (isDblAct) // 双板活动
                {
                    VcTime time2 = time.GetNext();
                    if (!object.Equals(this[time2], default(T)))
                    {
                        bRetute = false;
                        // Returning here means an occupied second slot is never reconsidered by
                        // the lesson rules below.
                        return bRetute;
                    }
                }
                bRetute = true;
            }

            // 对于上课活动的特殊识别
            if (typeof(EnVCLessonAct) == typeof(T) || typeof(T).ToString().EndsWith(".EnVCLessonActEgn"))
            {
                // Only the first slot's lesson is examined; the cast gives null for values that
                // are not EnVCLessonAct. For example, an existing odd-week single lesson leaves
                // the slot free for an even-week single request, but not for an every-week request
                // or a double one.
                if (bRetute == false)
                {
                    EnVCLessonAct act = this[time] as EnVCLessonAct;
                    if (act != null)
                    {
                        // An occupied slot still counts as free when the existing lesson runs in the
                        // other of odd and even weeks with the same single/double kind, or when it is
                        // a layered lesson.
                        if (act.OddEvenWeek != week && week != TimeOddEven.EveryWeek && act.OddEvenWeek != TimeOddEven.EveryWeek && isDblAct == act.IsDblAct)
                            bRetute = true;
                        if (act.Lesson.CombinedKind == LessonCombinedKind.Delamination)
                            bRetute = true;
                    }
                }
            }

            return bRetute;
        }

        /// <summary>
        /// 制作时间
        /// </summary>
        public void Make(T value, VcTime time, bool isDblAct)
        {
            // Writes without checking occupancy, so an existing value is overwritten; a double
            // activity fills the GetNext slot too.
            this[time] = value;
            if (isDblAct)
            {
                VcTime time2 = time.GetNext();
                this[time2] = value;
            }
        }

        public IEnumerator<VcTimeValue<T>> GetEnumerator()
        {
            // Unlike EachEnabled, every solution time is yielded, empty slots included with
            // default(T).
            foreach (var time in Solution.EachTime())
                yield return new VcTimeValue<T>() { Time = time, Value = this[time] };
        }

        #region IEnumerable 成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public VcTimeMatrix<T> Clone()
        {
            // The constructor rebuilds the tables from this.Solution, then the tables and matrix
            // are replaced by copies; Array.Clone is shallow, so reference-type cells are shared
            // with the source.
            VcTimeMatrix<T> x = new VcTimeMatrix<T>(this.Solution);
            x.Solution = this.Solution.Clone();
            x.DayIdxArr = this.DayIdxArr.Clone() as int[];
            x.DayOrderIdxArr = this.DayOrderIdxArr.Clone() as int[];
            x.Matrix = this.Matrix.Clone() as T[,];
            return x;
        }

    }

    public class VcTimeMatrixFlag : VcTimeMatrix<bool>
    {
        public VcTimeMatrixFlag(VcSolution solution)
            : base(solution)
        {
        }

        /// <summary>
        /// 尝试制作时间(如果时间已被占用会失败,双排时需检查2个时间)
        /// </summary>
        public bool TryMake(VcTime time, bool isDblAct)
        {
            // True means occupied. The && short-circuits, so GetNext is consulted only for a
            // double activity, and nothing is written unless every needed slot is false.
            bool bRetute = !this[time] && (!isDblAct || !this[time.GetNext()]);
            if (bRetute)
            {
                this[time] = true;
                if (isDblAct)
                {
                    this[time.GetNext()] = true;
                }
            }
            return bRetute;
        }

        /// <summary>
        /// 指定时间是否空位(双排时需检查2个时间)
        /// </summary>
        public bool IsFree(VcTime time, bool isDblAct)
        {
            // Same occupancy test as TryMake, without writing and without the lesson rules of the
            // generic IsFree.
            if (this[time])
                return false;

            if (isDblAct) // 双板活动
                return !this[time.GetNext()];
            else
                return true;
        }

        /// <summary>
        /// 制作时间(如果时间已被占用会失败,双排时需检查2个时间)
        /// </summary>
        public void Make(VcTime time, bool isDblAct)
        {
            // Marks the slots unconditionally, unlike TryMake.
            this[time] = true;
            if (isDblAct)
            {
                this[time.GetNext()] = true;
            }
        }
    }

    /// <summary>
    /// 带时间的值
    /// </summary>
    public class VcTimeValue<T>
    {
        public VcTime Time { get; set; }
        public T Value { get; set; }

        public override string ToString()
        {
            return Time.ToString() + ": " + Value;
        }
    }
}
