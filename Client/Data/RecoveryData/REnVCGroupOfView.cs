/*
 * Defines the stored record for a display grouping, mapped to table TVCGroupOfView. It holds only
 * name, order, remark and the two time values, plus the solution it belongs to. TheTypeText and
 * OutAppId are fixed values. Clone returns a field-by-field copy.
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
    [OrmEntity(TableName = "TVCGroupOfView", FieldDefaultPrefix = "F")]
    [Serializable]
    public class REnVCGroupOfView : IRootEntity, ISlnEntity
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
        public String OutAppId
        {
            // No attributes and no setter. It always returns null, and Newtonsoft writes it under
            // the key "OutAppId".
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
                return "显示分组";
            }
        }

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

        /// <summary>
        /// 64-bit value under FmTime; this class never updates it itself.
        /// </summary>
        [JsonProperty("FmTime")]
        [OrmValue]
        public Int64 mTime
        { get; set; }

        /// <summary>
        /// 克隆。 由于本类不包含引用类型，所以可浅拷贝
        /// </summary> 
        public REnVCGroupOfView Clone()
        {
            // MemberwiseClone keeps the runtime type, so the as-cast returns the copy rather than
            // null.
            return this.MemberwiseClone() as REnVCGroupOfView;
        }
    }
}
