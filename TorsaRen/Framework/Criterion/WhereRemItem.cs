/*
 * Holds one saved named condition: a key, a name, a default flag, a result count and the condition
 * kept as text. The Where property converts that text to and from a WhereList through
 * WhereListConvert on every access. The constructor taking an EnWhereRemItem and ToEntity copy the
 * same five fields in opposite directions, which lets the ORM entity and this class move between
 * storage and callers.
 */
using System;
using System.Xml.Serialization;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 备注条件元
    /// </summary>
    [Serializable]
    public class WhereRemItem
    {
        /// <summary>
        /// 备注键
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 备注名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否是默认条件
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 最大结果个数
        /// </summary>
        public int MaxResultIdx { get; set; }

        /// <summary>
        /// 条件的文本形式
        /// </summary>
        public string WhereString { get; set; }

        /// <summary>
        /// 条件
        /// </summary>
        [XmlIgnore]
        public WhereList Where
        {
            // Each read parses WhereString afresh, so edits to the returned list are lost unless
            // the list is assigned back through the setter.
            get { return WhereListConvert.StringToList(this.WhereString); }
            set { this.WhereString = WhereListConvert.ListToString(value); }
        }

        /// <summary>
        /// 空构造
        /// </summary>
        public WhereRemItem() { }

        /// <summary>
        /// 构造
        /// </summary>
        public WhereRemItem(EnWhereRemItem value)
        {
            // The entity's Where column holds text, so it is copied into WhereString as is and is
            // only parsed when Where is read.
            this.Key = value.Key;
            this.Name = value.Name;

            this.IsDefault = value.IsDefault;
            this.MaxResultIdx = value.MaxResultIdx;
            this.WhereString = value.Where;
        }

        /// <summary>
        /// 转换为实体类
        /// </summary>
        public EnWhereRemItem ToEntity()
        {
            // Mirrors the constructor field by field; the entity's UserId is not set here and
            // keeps its default.
            EnWhereRemItem ret = new EnWhereRemItem()
            {
                Key = this.Key,
                Name = this.Name,

                IsDefault = this.IsDefault,
                MaxResultIdx = this.MaxResultIdx,
                Where = this.WhereString,
            };
            return ret;
        }

        /// <summary>
        /// 返回备注名
        /// </summary>
        public override string ToString() { return this.Name; }

        /// <summary>
        /// 克隆
        /// </summary>
        public WhereRemItem Clone() { return this.MemberwiseClone() as WhereRemItem; }
    }
}
