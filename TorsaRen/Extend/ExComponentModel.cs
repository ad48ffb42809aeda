/*
 * Helpers for designer detection and reflection metadata. DesignMode reports design time when
 * LicenseManager is in design-time usage mode or the current process name is "devenv" in any
 * letter case. GetDescription<T> looks up a named public property of T and returns the text of its
 * first DescriptionAttribute, without searching inherited attribute declarations.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TorsaRen.Extend
{
    public static class ExComponentModel
    {
        /// <summary>
        /// 在设计期时应当不执行基础类型的构造函数
        /// </summary>
        public static bool DesignMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (LicenseManager.UsageMode == LicenseUsageMode.Designtime) || Process.GetCurrentProcess().ProcessName.ToUpper().Equals("DEVENV"); }
        }
        #region 获取属性上的描述
        /// <summary>
        /// 获取属性上的描述
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDescription<T>(string propertyName)
        {
            PropertyInfo info = typeof(T).GetProperty(propertyName);
            // An unknown property name throws instead of returning null, so a null result means
            // the property exists but has no description.
            if (info == null)
                throw new Exception("在类型" + typeof(T).Name + "." + propertyName + "上不存在属性");
            DescriptionAttribute[] attributes = info.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes.Length > 0)
                return attributes[0].Description;
            return null;
        }
        #endregion
    }
}
