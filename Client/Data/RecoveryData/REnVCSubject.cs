/*
 * Represents one subject row of table TVCSubject for the ORM and JSON, with a fixed grid label and
 * the same self-returning IViewEntity value as the squad entity.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCSubject", FieldDefaultPrefix = "F")]
    public class REnVCSubject : IRootEntity, ISlnEntity, IViewEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public String OutAppId { get; set; }
        /// <summary>
        /// Indexed by name, as on the squad entity.
        /// </summary>
        [OrmValue(Title = "名称", Index = true, Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public String Name { get; set; }

        [OrmValue(Title = "简称", Size = 40)]
        [JsonProperty("FShortName")]
        public String ShortName { get; set; }

        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public String Sequence { get; set; }

        [GridBindColumn(Title = "类型")]
        public String TheTypeText { get { return "科目"; } }

        /// <summary>
        /// Returns this, so the view and the entity are one object, and a change made through
        /// either is seen by both.
        /// </summary>
        ISlnEntity IViewEntity.Value
        {
            get { return this; }
        }
        
        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCSubject Clone()
        {
            // Shallow copy of longs and immutable strings, so edits to the copy do not reach the
            // original.
            REnVCSubject newEn = this.MemberwiseClone() as REnVCSubject;
            return newEn;
        }

        public override string ToString()
        {
            // Uses the same N0 format as the other entities, so AutoId 7 with Name M gives "7 M".
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
