/*
 * Defines the stored record for a rule group that balances teachers' total class hours across time
 * points, mapped to table TVCGroupOfTchActSumSmooth. Besides name and order it carries a Tolerance
 * and the RuleResponse applied to the rule. TheTypeText and OutAppId are fixed, computed values.
 * Note that SolutionId uses the JSON key "SolutionId" without the F prefix the other keys carry.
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
    [OrmEntity(TableName = "TVCGroupOfTchActSumSmooth" , FieldDefaultPrefix = "F")]
    [Serializable]
    public class REnVCGroupOfTchActSumSmooth : IRootEntity, ISlnEntity
    {
        /// <summary>
        /// 自增ID
        /// </summary>
        [JsonProperty("FAutoId")]
        [OrmValue]
        public Int64 AutoId {get;set;}
		
        /// <summary>
        /// 课表方案ID
        /// </summary>
        [JsonProperty("SolutionId")]
        [OrmValue(Index = true)]
        public Int64 SolutionId {get;set;}
		
        /// <summary>
        /// 外界应用程序自编码
        /// </summary>
        [JsonProperty("FOutAppId")]
        public String OutAppId
        {
            // Has no setter and no OrmValue attribute; it is always null. Newtonsoft writes it as
            // null and cannot fill it when reading JSON.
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
        public String Name {get;set;}

        /// <summary>
        /// 排序号
        /// </summary>
        [JsonProperty("FSequence")]
        [OrmValue(Title = "排序号", Size = 40)]
        public String Sequence {get;set;}

        #region 非持久性属性

        /// <summary>
        /// 类型 [非持久性属性]
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText 
        { 
            get
            {
                // Every group of this class shows the same label, whatever its data.
                return "教师时点总课时平均";
            }
        }

        /// <summary>
        /// Carries OrmValue and a JSON key, so it is stored even though it sits in the
        /// non-persisted region.
        /// </summary>
        [JsonProperty("FTolerance")]
        [OrmValue(Title = "容差")]
        public Int32 Tolerance { get; set; }

		/// <summary>
		/// Stored response setting for this rule, serialized under FResponse.
		/// </summary>
		[JsonProperty("FResponse")]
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
        public REnVCGroupOfTchActSumSmooth Clone()
        {
            // Copies every field into a new instance of the same runtime type, so the cast
            // succeeds.
            return this.MemberwiseClone() as REnVCGroupOfTchActSumSmooth;
        }
    }
}
