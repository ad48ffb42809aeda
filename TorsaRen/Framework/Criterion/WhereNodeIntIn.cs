/*
 * Filters on a bound integer field by membership in a list of 64-bit values: `AtCompare.At` means
 * "in the list" and `AtCompare.UnAt` means "not in the list". `ToString` gives readable text,
 * `GetSqlWhere` writes an SQL `in` / `not in` clause, and `QueryValue` runs the same test on a
 * value held in memory. The SQL clause puts the numbers straight into its text and adds nothing to
 * `paras`. All three treat a disabled node as no condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Criterion
{
    [Serializable]
    public class WhereNodeIntIn : WhereNodeBase
    {
        private AtCompare compare;
        public AtCompare Compare
        {
            get { return compare; }
            set
            {
                compare = value;
            }
        }

        private List<long> compareValue;
        public List<long> CompareValue
        {
            get { return compareValue; }
            set { compareValue = value; }
        }

        public override bool Enabled
        {
            get
            {
                // The node counts as enabled when `Compare` has a numeric value above zero and the
                // list exists. An empty list still counts as enabled.
                return Compare > 0 && CompareValue != null;
            }
        }


        public WhereNodeIntIn()
        {
            this.CompareValue = new List<long>();
        }

        public WhereNodeIntIn(string bind, params long[] values)
        {
            Bind = bind;
            Compare = AtCompare.At;
            // The List constructor copies the values, so later changes to the caller's array do
            // not reach this node.
            CompareValue = new List<long>(values);
        }

        public WhereNodeIntIn(string bind, IEnumerable<long> values)
        {
            Bind = bind;
            Compare = AtCompare.At;
            CompareValue = new List<long>(values);
        }

        public override string ToString()
        {
            if (Enabled)
            {
                string txtIDs = "";
                foreach (long id in CompareValue)
                {
                    // Joins the ids with commas, for example {3, 7} gives "3,7".
                    txtIDs = (string.IsNullOrEmpty(txtIDs) ? "" : txtIDs + ",") + id;
                }

                return GetToStringDefaultHead() + (Compare == AtCompare.At ? " in " : " not in ") + "(" + txtIDs + ")";
            }
            else
                return GetToString_Disable();
        }



        public override string GetSqlWhere(DB.IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (string.IsNullOrEmpty(Bind) || !Enabled) return null;

            IdentityInfo info = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);

            string valueIDStr = null;
            foreach (long id in CompareValue)
            {
                // Builds the same comma list as `ToString`. If the list is empty, `valueIDStr`
                // stays null.
                valueIDStr = string.IsNullOrEmpty(valueIDStr) ? id.ToString() : valueIDStr + "," + id;
            }

            if (valueIDStr == null)
            {
                // With an empty list, At returns "1=2", which matches no row. UnAt returns null,
                // meaning no condition, because excluding nothing keeps every row.
                return Compare == AtCompare.At ? "1=2" : null;
            }
            else
                return info.FieldName + (Compare == AtCompare.At ? " in (" : " not in (") + valueIDStr + ")";
        }



        public override bool QueryValue(object value)
        {
            bool result;
            if (!Enabled)
                result = true;
            else
            {
                // A null value becomes 0, so an At list holding 0 matches null. Enums go through
                // `Convert.ToInt64`. Any other value goes through `ExConvert.TryToInt64` with 0 as
                // the fallback.
                long comp = value == null ? 0L : (value.GetType().IsEnum ? Convert.ToInt64(value) : ExConvert.TryToInt64(value, 0L));

                switch (Compare)
                {
                    case AtCompare.At:
                        result = CompareValue.Contains(comp);
                        break;
                    case AtCompare.UnAt:
                        result = !CompareValue.Contains(comp);
                        break;
                    default:
                        // Any `Compare` value other than At or UnAt throws.
                        throw new Exception(BugCodePrefix + "无法解析的比较方法");
                }
            }

            return result;
        }

    }
}
