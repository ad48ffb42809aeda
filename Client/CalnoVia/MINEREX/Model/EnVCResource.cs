/*
 * Maps table TVCResource, which describes a teaching resource within a solution: name, short name,
 * sort key, a share flag, and a maximum class count that can be marked as a reference only. The
 * OrmValue attributes carry column titles, widths and sizes; for example, Name has title 名称, width
 * 150 and size 40. TheTypeText uses IsShare to choose between two of the string constants for a
 * grid column. ToString gives a readable label, and Clone gives a shallow copy.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;
using System.Drawing;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 教学资源
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCResource", FieldDefaultPrefix = "F")]
    public class EnVCResource :  IRootEntity,ISlnEntity
    {
        #region 基础属性
        /// <summary>
        /// ID
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// Unlike the same column in EnVCMeeting, this one is not indexed.
        /// </summary>
        [OrmValue, JsonProperty("FOutAppId")]
        public String OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称",Width=150,Size=40), JsonProperty("FName")]
        public string Name
        {
            get;
            set;
        }


        /// <summary>
        /// 简称
        /// </summary>
        [OrmValue(Title = "简称", Size = 40), JsonProperty("FShortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40), JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 是否共享
        /// </summary>
        [OrmValue, JsonProperty("FIsShare"),JsonConverter(typeof(BoolConvert))]
        public bool IsShare { get; set; }

        /// <summary>
        /// Const members are static, so they are never part of an instance's serialized data.
        /// </summary>
        [JsonIgnore]
        public const string CStr_IsShare = "共享设备";
        [JsonIgnore]
        public const string CStr_IsSpecial = "专用设备";
        [JsonIgnore]
        public const string CStr_Reference = "参考";
        [JsonIgnore]
        public const string CStr_Promise = "约束";        

        [GridBindColumn(Title="类型"),JsonIgnore]
        public string TheTypeText
        {
            get 
            {
                // True shows 共享设备 and false shows 专用设备. There is no OrmValue, so the caption is
                // computed and never stored.
                return IsShare ? CStr_IsShare : CStr_IsSpecial;
            }
        }

        /// <summary>
        /// 最大班级数
        /// </summary>
        [OrmValue(Title = "最大班级数"), JsonProperty("FMaxShareSquadCount")]
        public Int32 MaxShareSquadCount { get; set; }
        /// <summary>
        /// 最大班级数为参考
        /// </summary>
        [OrmValue(Title = "最大班级数为参考"), JsonProperty("FCountIsReference"), JsonConverter(typeof(BoolConvert))]
        public bool CountIsReference { get; set; }


        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public Int64 mTime { get; set; }
        #endregion



        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public EnVCResource Clone()
        {
            // The copy is shallow, but all fields are value types or strings.
            return MemberwiseClone() as EnVCResource;
        }

        public override string ToString()
        {
            // N0 adds group separators and no decimals. For example, AutoId 12345 with Name Lab
            // gives "12,345 Lab"; the separator character depends on the current culture.
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
