/*
 * ORM entity for one stored configuration row, looked up by user, section and key, holding an
 * integer in ValueInt64 or text in ValueString. Section, Key and UserId are indexed columns for
 * those lookups.
 */
using System;

using TorsaRen.Framework.Config;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Config
{
    #region -- EnListConfigItem class --
    [OrmEntity(FieldDefaultPrefix = "F")]
    public class EnListConfigItem
    {
        [OrmPK]
        public Int64 AutoId { get; set; }

        [OrmValue(Index = true)]
        public String UserId { get; set; }

        [OrmValue]
        public DateTime LastModifyTime { get; set; }

        [OrmValue(Index = true, ValueKind = OrmValueKind.InterdictStrAutoCut, InterdictNull = true)]
        public String Section { get; set; }

        [OrmValue(Index = true, ValueKind = OrmValueKind.InterdictStrAutoCut, InterdictNull = true)]
        public String Key { get; set; }

        [OrmValue]
        public Int64 ValueInt64 { get; set; }

        [OrmValue(ValueKind = OrmValueKind.Memo)]
        public String ValueString { get; set; }

        [OrmValue(Size = 50)]
        public String Remark { get; set; }

        /// <summary>
        /// Shallow copy; every property is a value type or an immutable string, so the copy shares
        /// no mutable state with the original.
        /// </summary>
        public EnListConfigItem Clone()
        {
            return (this.MemberwiseClone() as EnListConfigItem);
        }
    }
    #endregion
}
