/*
 * Defines a record stored in table TVCArea with an F column prefix, and read and written as JSON
 * under F-prefixed names. It holds an id, a solution id, an outside app id, a name, a sequence,
 * and create and modify times. TheTypeText is a fixed grid label that is neither stored nor
 * serialized. Clone gives a shallow copy, and ToString gives the id and the name.
 */
using System;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 校区
    /// </summary>
    [Serializable]
    [OrmEntity(TableName = "TVCArea", FieldDefaultPrefix = "F")]
    public class EnVCArea : IRootEntity, ISlnEntity
    {
        #region 属性

        /// <summary>
        /// Primary key of the row.
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public long AutoId
        {
            get;
            set;
        }
        /// <summary>
        /// Indexed, so rows can be looked up per solution.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId
        {
            get;
            set;
        }
        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as text, not as a number.
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public string Sequence
        {
            get;
            set;
        }
        [JsonIgnore]
        [GridBindColumn(Title = "类型")]
        public string TheTypeText
        {
            // Always the same text, and there is no setter, so a bound grid cannot edit it.
            get { return "校区"; }
        }
        /// <summary>
        /// 类新建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime
        {
            get;
            set;
        }
        #endregion
        #region 方法
        /// <summary>
        /// 克隆
        /// </summary>
        public EnVCArea Clone()
        {
            // A shallow copy is enough here, because every field is a value type or an immutable
            // string.
            return this.MemberwiseClone() as EnVCArea;
        }
        /// <summary>
        /// 归纳
        /// </summary>
        public override string ToString()
        {
            // "N0" adds group separators for the current culture, so id 1234567 named "North"
            // gives "1,234,567 North" under an English culture.
            return this.AutoId.ToString("N0") + " " + this.Name;
        }
        #endregion
    }
}
