/*
 * Lists two teaching kinds, each with a display Description and an EnumExtension number equal to
 * its value.
 */
using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
   public enum TeachKind
    {
        /// <summary>
        /// 正常授课
        /// </summary>
        [Description("正常授课")][EnumExtension(0)] Standard = 0,
        /// <summary>
        /// 定点辅导
        /// </summary>
        [Description("辅导课")][EnumExtension(1)] FixedCoaching = 1,
    }
}
