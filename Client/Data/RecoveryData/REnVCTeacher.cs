/*
 * Maps a teacher row in table TVCTeacher to an entity that is persisted by the ORM, serialized to
 * JSON under F-prefixed names and shown in bound grids. The Title attributes supply column
 * captions. Through IViewEntity it also serves as its own view value. cTime and mTime are stored
 * as plain long values.
 */
using System;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace Data.RecoveryData
{
    /// <summary>
    /// 教师
    /// </summary>
    [Serializable]
    [OrmEntity(TableName="TVCTeacher", FieldDefaultPrefix="F")]
    public class REnVCTeacher : IRootEntity,ISlnEntity,IViewEntity
    {
        
        /// <summary>
        /// 教师ID号
        /// </summary>
        [OrmValue]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        
        /// <summary>
        /// 县区方案ID
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        
        /// <summary>
        /// 教师外来系统ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }
        
        /// <summary>
        /// 教师姓名
        /// </summary>
        [OrmValue(Title="名称",Width=150,Size=40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        
        /// <summary>
        /// 简称
        /// </summary>
        [OrmValue(Title="简称",Size=40)]
        [JsonProperty("FShortName")]
        public string ShortName { get; set; }
        
        /// <summary>
        /// 排序码
        /// </summary>
        [OrmValue(Title="排序号",Size=40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// Constant grid column value, identical for every teacher.
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText
        {
            get { return "教师"; }
        }

        /// <summary>
        /// 教师主授科目
        /// </summary>
        [OrmValue(Title="主授科目",Width=150,Size=50)]
        [JsonProperty("FMainSubject")]
        public string MainSubject { get; set; }
        ISlnEntity IViewEntity.Value
        {
            // The explicit interface member returns this same object, so edits made through the
            // view value change this teacher directly.
            get { return this; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }


        /// <summary>
        /// 修改时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public REnVCTeacher Clone()
        {
            // Every field is a value type or string, so the shallow copy shares no mutable state.
            return this.MemberwiseClone() as REnVCTeacher;
        }
        public override string ToString()
        {
            // "N0" adds group separators and no decimals, so AutoId 12345 with Name "A" gives
            // "12,345 A" under a culture that uses commas.
            return this.AutoId.ToString("N0") + " " + this.Name;
        }
    }
}
