/*
 * Orders objects of T by a property value read through reflection, passes the two values to
 * Ex.CompareValue, and swaps the arguments for descending order. CompareImplComplex accepts a
 * dotted path such as "Customer.Name" and resolves each segment once, in the constructor, against
 * the type returned by the previous segment. CompareImplSimpleness reads a single property of T.
 * In both, a name that does not resolve throws at construction rather than during sorting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class CompareImplComplex<T> : IComparer<T> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompareImplComplex(string sortPropertyName, bool isAscending) {

            if (string.IsNullOrEmpty(sortPropertyName)) throw new Exception("sortPropertyName Null!");

            SortPropertyList = new List<PropertyInfo>();

            Type t = typeof(T);

            string[] propertys = sortPropertyName.Split('.');

            foreach (string p in propertys) {

                PropertyInfo pi = t.GetProperty(p);

                if (pi == null) throw new Exception(typeof(T).Name + " Not Found " + sortPropertyName);

                SortPropertyList.Add(pi);
                // The next segment is looked up on the declared type of this property, not on the
                // runtime type of any value.
                t = pi.PropertyType;

            }

            IsAscending = isAscending;

        }

        protected IList<PropertyInfo> SortPropertyList;

        protected bool IsAscending {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetValue(object o_x, object o_y, out object value_a, out object value_b) {

            value_a = null;
            value_b = null;

            // Both objects are walked down the path in step, and the walk stops as soon as either
            // side reads null, so the two returned values can sit at different depths.
            foreach (PropertyInfo pi in SortPropertyList) {

                o_x = pi.GetValue(o_x, null);
                o_y = pi.GetValue(o_y, null);

                // For example, with path "A.B" and x.A null, value_a is null and value_b is y.A,
                // so CompareValue puts x first when ascending.
                if (o_x == null) { break; }
                if (o_y == null) { break; }

            }

            value_a = o_x;
            value_b = o_y;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(T x, T y) {

            object x1, y1;

            GetValue(x, y, out x1, out y1);

            if (IsAscending) return Ex.CompareValue(x1, y1);
            else {

                return Ex.CompareValue(y1, x1);

            }

        }


    }

    public class CompareImplSimpleness<T> : IComparer<T> {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompareImplSimpleness(string sortPropertyName, bool isAscending) {

            Property = typeof(T).GetProperty(sortPropertyName);

            if (Property == null) throw new Exception(typeof(T).Name + " Not Found " + sortPropertyName);

            IsAscending = isAscending;

        }

        protected PropertyInfo Property {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        protected bool IsAscending {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(T x, T y) {

            if (IsAscending) return Ex.CompareValue(Property.GetValue(x, null), Property.GetValue(y, null));
            else return Ex.CompareValue(Property.GetValue(y, null), Property.GetValue(x, null));

        }

    }

}
