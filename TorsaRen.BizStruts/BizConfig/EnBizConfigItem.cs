/*
 * Carries one configuration record, mapped by the ORM attributes to columns keyed by FId, with a
 * user, a section, and both integer and string forms of its key and value.
 */
using System;
using TorsaRen.Framework.ORM;

namespace TorsaRen.BizStruts.BizConfig
{
    [Serializable]
    [OrmEntity]
    public class EnBizConfigItem
    {
        [OrmPK(FieldName = "FId")]
        public long Id { get; set; }

        [OrmValue(FieldName = "FUserId")]
        public string UserId { get; set; }

        [OrmValue(FieldName = "FSection")]
        public string Section { get; set; }

        [OrmValue(FieldName = "FKeyInt64")]
        public long KeyInt64 { get; set; }

        [OrmValue(FieldName = "FKeyString")]
        public string KeyString { get; set; }

        [OrmValue(FieldName = "FValueInt64")]
        public long ValueInt64 { get; set; }

        [OrmValue(FieldName = "FValueString")]
        public string ValueString { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow, but every property is a long or a string, so the copy shares
        /// no mutable state.
        /// </summary>
        public EnBizConfigItem Clone()
        {
            return MemberwiseClone() as EnBizConfigItem;
        }
    }
}
