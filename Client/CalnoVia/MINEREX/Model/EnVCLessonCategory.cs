/*
 * Defines a lesson category within a solution, stored in table TVCLessonCategory with F-prefixed
 * columns and matching JSON names. Name, Sequence, Script and TeachKind are persisted, and Script
 * gives the corner mark drawn on each lesson. TheTypeText and TeachKindText are read-only display
 * values bound to grid columns and kept out of JSON. The constant Standard holds the name of the
 * regular category.
 */
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;
using Newtonsoft.Json;

namespace CalnoVia.MINEREX.Model
{
    [Serializable]
    [OrmEntity(TableName = "TVCLessonCategory", FieldDefaultPrefix = "F")]
    public class EnVCLessonCategory : IRootEntity, ISlnEntity
    {
        #region static 属性

        /// <summary>
        /// 正课课型名称
        /// </summary>
        [JsonIgnore]
        public const string Standard = "正课";

        #endregion

        /// <summary>
        /// Primary key of the category.
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// Indexed so that categories can be listed per solution.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// The getter always yields null and there is no setter, so no value is ever kept here.
        /// </summary>
        [JsonProperty("FOutAppId")]
        public string OutAppId => null;

        /// <summary>
        /// 课别名
        /// </summary>
        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public String Name { get; set; }
        

        /// <summary>
        /// 渲染时的课程排序序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public String Sequence { get; set; }

        /// <summary>
        /// Fixed label shown in the grid's type column. It is neither stored nor serialized.
        /// </summary>
        [JsonIgnore]
        [GridBindColumn(Title = "类型")]
        public String TheTypeText => "课别";


        /// <summary>
        /// 课程标记 渲染时的每节课程的角标 没有角标则课名为红色
        /// </summary>
        [OrmValue(Title = "角标", Size = 3)]
        [JsonProperty("FScript")]
        public string Script { get; set; }
        
        /// <summary>
        /// 课程授课方式： 共同备课、独立备课、大课
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeachKind")]
        public TeachKind TeachKind { get; set; }

        /// <summary>
        /// 授课方式名称
        /// </summary>
        [JsonIgnore]
        [GridBindColumn(Title = "授课方式")]
        public string TeachKindText
        {
            // Recomputed from the current TeachKind on every read, so it follows any change to
            // TeachKind.
            get { return ExEnum.GetDescription(this.TeachKind); }
        }


        /// <summary>
        /// 按节定义课程时间
        /// </summary>
        [JsonIgnore]
        [JsonProperty("FIsTimeBind")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsTimeBind { get; set; }


        /// <summary>
        /// 浅表克隆
        /// </summary>
        /// <returns></returns>
        public EnVCLessonCategory Clone() => base.MemberwiseClone() as EnVCLessonCategory;


        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FmTime")]
        public Int64 mTime { get; set; }

        /// <summary>
        /// Formats AutoId with "N0", which uses culture group separators and no decimals. For
        /// example, id 12345 with name "A" gives "12,345 A" under an English culture.
        /// </summary>
        public override string ToString() => AutoId.ToString("N0") + " " + Name;
    }
}
