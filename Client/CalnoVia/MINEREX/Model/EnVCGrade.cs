/*
 * Represents a grade within a solution: a name, a text sort key and an optional external-system
 * id. It is mapped to table TVCGrade and marked serializable for both .NET and JSON. It serves as
 * a root entity and as its own view value, and its name and fixed type label are bound as grid
 * columns.
 */
using System;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 年级专业
    /// </summary>
    [OrmEntity(TableName = "TVCGrade", FieldDefaultPrefix = "F")]
    [Serializable]
    public class EnVCGrade : IRootEntity, IViewEntity
    {
        /// <summary>
        /// 通用自增主键
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 所属解决方案编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 外部系统编号
        /// </summary>
        [OrmValue, JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Index = true, Width = 150, Size = 40), JsonProperty("FName"), GridBindColumn(Title = "年级名称")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40), JsonProperty("FSequence")]
        public string Sequence { get; set; }

        #region ISlnEntity 成员

        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public long cTime { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public long mTime { get; set; }

        #endregion

        /// <summary>
        /// 根实体类型的友好文本
        /// </summary>
        [JsonIgnore, GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "年级专业"; } }

        #region IViewEntity 成员
        /// <summary>
        /// This explicit implementation makes the grade its own view value. The member is reachable
        /// only through an IViewEntity reference and is kept out of JSON.
        /// </summary>
        [JsonIgnore]
        ISlnEntity IViewEntity.Value { get { return this; } }

        #endregion

        #region 自定义代码

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCGrade Clone()
        {
            // The shallow copy is complete, because every field is a number or a string.
            return MemberwiseClone() as EnVCGrade;
        }

        /// <summary>
        /// 返回字符串表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // N0 formats the id with the current culture's group separators and no decimals. For
            // example, id 12345 named A gives "12,345 A" under an English culture. A null Name
            // gives "12,345 ", because concatenation treats null as empty.
            return AutoId.ToString("N0") + " " + Name;
        }

        #endregion
    }
}
