/*
 * Represents one squad row of table TVCSquad for the ORM and JSON and also serves as its own
 * IViewEntity value. Grade name and sequence come only through JSON, while GradeId carries
 * OrmValue.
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
    [OrmEntity(TableName = "TVCSquad", FieldDefaultPrefix = "F")]
    public class REnVCSquad : IRootEntity, ISlnEntity, IViewEntity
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
        /// Shown as a grid column and read from JSON, but it carries no OrmValue, like
        /// GradeSequence below.
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        [JsonProperty("FGradeName")]
        public String GradeName { get; set; }
        [JsonProperty("FGradeSequence")]
        public string GradeSequence { get; set; }
        [OrmValue]
        [JsonProperty("FGradeId")]
        public long GradeId { get; set; }
        /// <summary>
        /// Indexed, so the full name can be used for lookups alongside SolutionId.
        /// </summary>
        [OrmValue(Title = "班级全称", Index = true, Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public String Name { get; set; }

        [OrmValue(Title = "简称", Size = 40)]
        [JsonProperty("FShortName")]
        public String ShortName { get; set; }

        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public String Sequence { get; set; }

        [OrmValue(Title = "班级分类", Size = 40)]
        [JsonProperty("FSquadKind")]
        public String SquadKind { get; set;}

        [GridBindColumn(Title = "类型")]
        public String TheTypeText { get { return "班级"; } }

        /// <summary>
        /// This explicit interface member returns the instance itself, so viewing a squad as an
        /// IViewEntity exposes the same object, not a copy.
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

        public REnVCSquad Clone()
        {
            REnVCSquad newEn = this.MemberwiseClone() as REnVCSquad;
            return newEn;
        }

        public override string ToString()
        {
            // N0 adds culture group separators, so AutoId 1200, Name S and GradeId 4 give "1,200 S
            // gradeId: 4" under en-US.
            return AutoId.ToString("N0") + " " + Name + " gradeId: " + GradeId;
        }
    }
}
