/*
 * Declares an ORM entity mapped to table TVCMeeting, with columns prefixed F, that holds one
 * meeting record per solution: name, sort key, classroom, a remark and created/modified stamps.
 * Each JSON name repeats its column name, and the bool passes through BoolConvert. A grid-bound,
 * read-only text property gives every row the same type caption, and Clone returns a shallow copy.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 教师活动
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCMeeting", FieldDefaultPrefix = "F")]
    public class EnVCMeeting :IRootEntity, ISlnEntity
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
        /// This column is indexed like SolutionId, and is stored and serialized as FOutAppId.
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FOutAppId")]
        public String OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue, JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue, JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 所属班级
        /// </summary>
        [OrmValue, JsonProperty("FClassroomId")]
        public Int64 ClassroomId { get; set; }

        /// <summary>
        /// 不安排时按全部输出
        /// </summary>
        [OrmValue, JsonConverter(typeof(BoolConvert)), JsonProperty("FIsInvalidAtSltAndOutput")]
        public bool IsInvalidAtSltAndOutput { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [OrmValue, JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// The grid column caption is constant for every meeting, in the same way TheTypeText works
        /// in EnVCResource and EnVCSolution. JsonIgnore and the missing OrmValue keep it out of
        /// JSON and out of the table.
        /// </summary>
        [GridBindColumn(Title = "类型"), JsonIgnore]
        public string TheTypeText
        {
            get
            {
                return "教师活动";
            }
        }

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
        public EnVCMeeting Clone()
        {
            // The copy is shallow, but every field is a value type or a string, so the clone
            // shares nothing mutable with the source.
            return MemberwiseClone() as EnVCMeeting;
        }
    }
}
