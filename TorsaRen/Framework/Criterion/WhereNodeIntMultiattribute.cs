/*
 * Compares an integer against one or more fields named in `Bind` as a comma-separated list; a row
 * passes when any of those fields passes. `ValueCompare` picks the test: Equal and UnEqual use
 * `CompareValue`, StartsWith acts as a lower bound, EndsWith as an upper bound, and Contains as a
 * range between both bounds. `IncludeLow` and `IncludeTop` decide whether each edge counts.
 * `GetSqlWhere` hands each field to a `WhereNodeInt` with the same settings and joins the clauses
 * with "or". `QueryValue` tests a single value directly.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.Criterion
{
    [Serializable]
    public class WhereNodeIntMultiattribute : WhereNodeBase
    {
        private ValueCompare compare;
        public ValueCompare Compare
        {
            get { return compare; }
            set { compare = value; }
        }

        private long compareValue;
        public long CompareValue
        {
            get { return compareValue; }
            set { compareValue = value; }
        }

        private long compareValueLow;
        public long CompareValueLow
        {
            get { return compareValueLow; }
            set { compareValueLow = value; }
        }

        private long compareValueTop;
        public long CompareValueTop
        {
            get { return compareValueTop; }
            set { compareValueTop = value; }
        }

        private bool includeLow;
        public bool IncludeLow
        {
            get { return includeLow; }
            set { includeLow = value; }
        }

        private bool includeTop;
        public bool IncludeTop
        {
            get { return includeTop; }
            set { includeTop = value; }
        }

        public override bool Enabled
        {
            // Only `Compare` decides whether the node is enabled. The bounds are not checked, so
            // in `QueryValue` a Contains range with Low above Top matches nothing.
            get { return Compare > 0; }
        }


        public WhereNodeIntMultiattribute() : base() { }
        public WhereNodeIntMultiattribute(string bind, long value)
        {
            Bind = bind;
            this.Compare = ValueCompare.Equal;
            this.CompareValue = value;
        }

        /// <summary>
        /// Builds an inclusive range, so (bind, 1, 5) matches 1 through 5.
        /// </summary>
        public WhereNodeIntMultiattribute(string bind, long low, long top)
        {
            Bind = bind;
            this.Compare = ValueCompare.Contains;
            this.CompareValueLow = low;
            this.CompareValueTop = top;
            this.IncludeLow = true;
            this.IncludeTop = true;
        }

        public override string ToString()
        {
            if (Enabled)
            {
                string TypeName = GetType().Name;
                string preText = GetToStringDefaultHead();
                switch (Compare)
                {
                    case ValueCompare.Equal:
                        return preText + "=" + CompareValue;
                    case ValueCompare.UnEqual:
                        return preText + "<>" + CompareValue;
                    case ValueCompare.StartsWith:
                        return preText + (IncludeLow ? ">=" : ">") + CompareValueLow;
                    case ValueCompare.Contains:
                        // Contains uses the type name and the raw `Bind` text instead of the
                        // default head, for example "WhereNodeIntMultiattribute:1<=a,b<=5".
                        return TypeName + ":" + CompareValueLow + (IncludeLow ? "<=" : "<") + Bind + (IncludeTop ? "<=" : "<") + CompareValueTop;    // Contains代表两者中间
                    case ValueCompare.EndsWith:
                        return preText + (IncludeTop ? "<=" : "<") + CompareValueTop;
                }
                // Any other enabled `Compare` value falls back to the base text.
                return base.ToString();
            }
            else
                return GetToString_Disable();
        }


        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldInfo, IList<KeyValue<string, object>> paras)
        {
            if (string.IsNullOrEmpty(Bind) || !Enabled) return null;

            // Splits on commas, trims each name and skips empty ones, so "a, ,b" uses the two
            // fields a and b.
            string[] binds = Bind.Split(',');
            int countBind = 0;
            string resultWhere = null;
            foreach (string bind in binds)
            {
                string bind_No = bind.Trim();
                if (!string.IsNullOrEmpty(bind_No))
                {
                    countBind++;
                    // On the first field this leaves null; after that it appends " or ". The `+=`
                    // below then works because concatenating null gives the other operand.
                    resultWhere = string.IsNullOrEmpty(resultWhere) ? null : resultWhere + " or ";
                    // Each field gets its own node with copied settings. The shared `paras` list
                    // is passed on so each inner node can add to it.
                    WhereNodeInt node = new WhereNodeInt() { Bind = bind_No, Compare = this.Compare, CompareValue = this.CompareValue, CompareValueLow = this.CompareValueLow, CompareValueTop = this.CompareValueTop, IncludeLow = this.IncludeLow, IncludeTop = this.IncludeTop };
                    resultWhere += node.GetSqlWhere(dbInfo, bindToFieldInfo, paras);
                }
            }
            // Wraps the clause in parentheses only when there are two or more fields, so the "or"
            // joins stay grouped inside any surrounding "and".
            if (countBind > 1) resultWhere = "(" + resultWhere + ")";

            // If `Bind` held no non-empty name, this returns null, meaning no condition.
            return resultWhere;
        }

        public override bool QueryValue(object value)
        {
            bool result;
            if (!Enabled)
                result = true;
            else
            {
                // Values that cannot be converted are tested as 0. `QueryValue` does not split
                // `Bind`; it checks only the one value it is given.
                long v = ExConvert.TryToInt64(value, 0L);
                switch (Compare)
                {
                    case ValueCompare.Equal:
                        result = v == CompareValue;
                        break;
                    case ValueCompare.UnEqual:
                        result = v != CompareValue;
                        break;
                    case ValueCompare.StartsWith:
                        // Lower bound. With Low 5 and `IncludeLow` false, 5 fails and 6 passes.
                        result = v > CompareValueLow || (IncludeLow && v == CompareValueLow);
                        break;
                    case ValueCompare.Contains:
                        //Contains两个区间代表中间
                        result = (v > CompareValueLow || (IncludeLow && v == CompareValueLow))
                            && (v < CompareValueTop || (IncludeTop && v == CompareValueTop));
                        break;
                    case ValueCompare.EndsWith:
                        // Upper bound, the mirror of StartsWith. With Top 5 and `IncludeTop` true,
                        // 5 passes.
                        result = v < CompareValueTop || (IncludeTop && v == CompareValueTop);
                        break;
                    default:
                        // Any other `Compare` value throws.
                        throw new Exception(BugCodePrefix + "无法解析的比较方法");
                }
            }
            return result;
        }
    }
}
