/*
 * Static helpers used across the project: a design-time test, null-tolerant conversions and casts,
 * a default-value check, a type-name helper, and CompareValue, which both comparers in this
 * namespace use to order property values. Each method stands alone, with no shared state.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public static class Ex {

        public static Boolean DesignMode {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get {

                // Design time is reported when LicenseManager says so; otherwise the current
                // process name, uppercased, is compared with the fixed name, so any process with
                // that name counts as design time.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return true;
                else return Process.GetCurrentProcess().ProcessName.ToUpper().Equals("DEVENV");

            }
        }

        //返回Null。不会出错
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ToStr(this Object obj) {

            if (obj == null) return null;
            else return obj.ToString();

        }

        //失败返回Null。不会出错
        //object对象转换为T，失败返回null
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T As<T>(Object obj) where T : class {

            return (obj == null) ? null : (obj as T);
        }

        //类型不明确会出错
        //强制把对象类型转换为指定的类型。若转换失败，则抛出异常
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T To<T>(this Object obj) where T : class {
            if (obj == null) {
                return null;
            }
            if (!(obj is T)) {
                throw new Exception("对象 [" + obj.ToString() + "] 类型为 " + obj.GetType().FullName + " ,不能把它强制转换为" + typeof(T).FullName);
            }
            return (T)obj;
        }

        /// <summary>
        /// 是否默认值。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsDefault(this Object obj) {

            // Null counts as default and any non-null reference type does not; DateTime and Guid
            // get their own checks against MinValue and Empty.
            if (obj == null) return true;

            var type = obj.GetType();

            if (!type.IsValueType) return false;

            if (type == typeof(DateTime)) return ((DateTime)obj) == DateTime.MinValue;

            if (type == typeof(Guid)) return ((Guid)obj) == Guid.Empty;

            return ExConvert.TryToUInt64(obj, 1) == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetTypeName(Object value) {

            if (value == null) return "";

            String name;

            if (value is Type) {

                name = ((Type)value).Name;

            } else {

                name = value.GetType().Name;

            }

            // Only one leading underscore is removed: "_Order" gives "Order" and "__Order" gives
            // "_Order".
            if (name.StartsWith("_")) name = name.Substring("_".Length);

            return name;

        }

        /// <summary>
        /// Carriage return plus line feed.
        /// </summary>
        public const string cEntter = "\r\n";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CompareValue(object x1, object x2) {

            // Null sorts before any non-null value and equals another null, so nulls come first in
            // ascending order.
            if (x1 == null) return (x2 == null) ? 0 : -1;
            else if (x2 == null) return 1;

            // When only x2 is comparable, the reversed result is negated so the sign still
            // describes x1 against x2; a reversed 1 becomes -1.
            if (x1 is IComparable) return ((IComparable)x1).CompareTo(x2);
            else if (x2 is IComparable) return -((IComparable)x2).CompareTo(x1);

            //不实现 IComparable

            if (x1 is int && x2 is int) return (int)x1 - (int)x2;
            else if (x1 is long && x2 is long) return (int)((long)x1 - (long)x2);
            else if (x1 is short && x2 is short) return (short)x1 - (short)x2;
            else if (x1 is double && x2 is double) return (double)x1 == (double)x2 ? 0 : (double)x1 < (double)x2 ? -1 : 1;
            else if (x1 is float && x2 is float) return (float)x1 == (float)x2 ? 0 : (float)x1 < (float)x2 ? -1 : 1;
            else if (x1 is decimal && x2 is decimal) return (decimal)x1 == (decimal)x2 ? 0 : (decimal)x1 < (decimal)x2 ? -1 : 1;
            else if (x1 is uint && x2 is uint) return (uint)x1 == (uint)x2 ? 0 : (uint)x1 < (uint)x2 ? -1 : 1;
            else if (x1 is ulong && x2 is ulong) return (ulong)x1 == (ulong)x2 ? 0 : (ulong)x1 < (ulong)x2 ? -1 : 1;

            // Values that none of the paths above can compare fall back to their ToString text,
            // which orders by characters, not magnitude: "10" sorts before "9".
            return x1.ToString().CompareTo(x2.ToString());

        }

    }

}
