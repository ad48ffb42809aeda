/*
 * Defines the stored record for a teacher mutual-exclusion rule group, mapped to table
 * TVCGroupOfTchMutex. It stores a teacher count, an IsMinByFree flag and a RuleResponse, along
 * with name, order and remark. TheTypeText and OutAppId are fixed values with no backing field.
 * IsMinByFree, TeacherCount and Response have no JsonProperty, so Newtonsoft uses their property
 * names as keys.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;
using System.Linq.Expressions;

namespace Data.RecoveryData
{
    /// <summary>
    /// 规则分组
    /// </summary>
    [OrmEntity(TableName = "TVCGroupOfTchMutex", FieldDefaultPrefix = "F")]
    [Serializable]
    public class REnVCGroupOfTchMutex : IRootEntity, ISlnEntity
    {
        /// <summary>
        /// 自增ID
        /// </summary>
        [JsonProperty("FAutoId")]
        [OrmValue]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// 课表方案ID
        /// </summary>
        [JsonProperty("FSolutionId")]
        [OrmValue(Index = true)]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// 外界应用程序自编码
        /// </summary>
        [JsonProperty("FOutAppId")]
        public String OutAppId
        {
            // Getter only, with no OrmValue attribute; it always returns null and is ignored when
            // JSON is read.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("FName")]
        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        public String Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [JsonProperty("FSequence")]
        [OrmValue(Title = "排序号", Size = 40)]
        public String Sequence { get; set; }

        #region 非持久性属性

        /// <summary>
        /// 类型 [非持久性属性]
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText 
        { 
            get
            {
                // Same label for every instance of this class.
                return "教师互斥";
            }
        }

        /// <summary>
        /// 此字段为教师时，标记  设置为最小可用值仅针对可用时点之间的差值
        /// </summary>
        [OrmValue]
        [JsonConverter(typeof(BoolConvert))]
        public Boolean IsMinByFree { get; set; }

        /// <summary>
        /// Stored despite the region name. With no JsonProperty, its JSON key is "TeacherCount".
        /// </summary>
        [OrmValue]
        public int TeacherCount { get; set; }

        /// <summary>
        /// Stored response for this rule, using the JSON key "Response" because it has no
        /// JsonProperty.
        /// </summary>
        [OrmValue]
        public RuleResponse Response { get; set; }

        #endregion

		/// <summary>
        /// 备注
        /// </summary>
		[JsonProperty("FRemark")]
        [OrmValue(Title = "备注", Size = 50)]		
        public String Remark { get; set; }

		/// <summary>
		/// 64-bit value under FcTime; this class never assigns it.
		/// </summary>
		[JsonProperty("FcTime")]
        [OrmValue]
        public Int64 cTime
        { get; set; }

        [JsonProperty("FmTime")]
        [OrmValue]
        public Int64 mTime
        { get; set; }

        /// <summary>
        /// 克隆。 由于本类不包含引用类型，所以可浅拷贝
        /// </summary> 
        public REnVCGroupOfTchMutex Clone()
        {
            // The result has the same runtime type as this instance, so the as-cast does not
            // produce null.
            return this.MemberwiseClone() as REnVCGroupOfTchMutex;
        }
    }
}
