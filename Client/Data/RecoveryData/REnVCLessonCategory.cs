/*
 * Represents one lesson category row of table TVCLessonCategory for the ORM and JSON, with two
 * grid columns computed on read and a shallow Clone. Standard is a fixed name constant kept on the
 * class.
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
    [OrmEntity(TableName = "TVCLessonCategory", FieldDefaultPrefix = "F")]
    public class REnVCLessonCategory : IRootEntity, ISlnEntity
    {
        public const string Standard = "正课";
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// Always returns null; with no setter, Newtonsoft.Json writes it out but has nowhere to
        /// put an incoming FOutAppId.
        /// </summary>
        [JsonProperty("FOutAppId")]
        public String OutAppId { get { return null; } }

        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public String Name { get; set; }

        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public String Sequence { get; set; }

        /// <summary>
        /// Fixed grid label, the same for every instance.
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public String TheTypeText { get { return "课别"; } }

        [OrmValue(Title = "角标", Size = 3)]
        [JsonProperty("FScript")]
        public String Script { get; set; }

        [OrmValue]
        [JsonProperty("FTeachKind")]
        public TeachKind TeachKind { get; set; }
        [GridBindColumn(Title = "授课方式")]
        public string TeachKindText
        {
            // Computed from TeachKind through ExEnum.GetDescription on each read, so it follows
            // any change to TeachKind.
            get { return ExEnum.GetDescription(TeachKind); }
        }

        /// <summary>
        /// Has JsonProperty but no OrmValue, unlike the other data properties.
        /// </summary>
        [JsonProperty("FIsTimeBind")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsTimeBind { get; set; }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCLessonCategory Clone()
        {
            REnVCLessonCategory newEn = this.MemberwiseClone() as REnVCLessonCategory;
            return newEn;
        }

        public override string ToString()
        {
            // N0 groups digits by the current culture, so AutoId 1234 with Name X gives "1,234 X"
            // under en-US.
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
