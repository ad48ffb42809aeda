/*
 * Tests whether a bound field is null: `BooleanCompare.IsTrue` means "is null" and `IsFalse` means
 * "is not null". `GetSqlWhere` writes a fixed SQL null test and adds nothing to `paras`.
 * `QueryValue` compares the in-memory value with a null reference.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.Criterion
{
    [Serializable]
    public class WhereNodeNull : WhereNodeBase
    {
        private BooleanCompare compare;
        public BooleanCompare Compare
        {
            get { return compare; }
            set { compare = value; }
        }


        public override bool Enabled
        {
            get { return Compare > 0; }
        }


        public WhereNodeNull() : base() { }
        public WhereNodeNull(string bind, bool value)
        {
            Bind = bind;
            // Passing true asks for null, so `new WhereNodeNull("x", true)` renders "x is null".
            this.Compare = value ? BooleanCompare.IsTrue : BooleanCompare.IsFalse;
        }

        public override string ToString()
        {
            if (Enabled)
            {
                return GetToStringDefaultHead() + (Compare == BooleanCompare.IsTrue ? " is null" : " is not null");
            }
            else
                return GetToString_Disable();
        }

        public override string GetSqlWhere(IDbDialect dbInfo, DlgBindToFieldInfo bindToFieldName, IList<KeyValue<string, object>> paras)
        {
            if (string.IsNullOrEmpty(Bind) || !Enabled) return null;

            IdentityInfo info = new IdentityInfo(dbInfo, Bind, bindToFieldName, paras);


            // Unlike `WhereNodeString`'s IsNull, this does not treat an empty string as null.
            return Compare == BooleanCompare.IsTrue ? info.FieldName + " is null" : info.FieldName + " is not null";
        }

        public override bool QueryValue(object value)
        {
            bool result;
            if (!Enabled)
                result = true;
            else
            {
                switch (Compare)
                {
                    case BooleanCompare.IsTrue:
                        // Only a null reference counts here. An empty string or `DBNull.Value` is
                        // an object, so it counts as not null.
                        result = value == null;
                        break;
                    case BooleanCompare.IsFalse:
                        result = value != null;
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
