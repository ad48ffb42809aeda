/*
 * Holds one dictionary entry: its kind, an integer and a string key, numeric and string values, a
 * display sequence and an invalid flag. The cache manager groups entries by Kind, indexes valid
 * ones by KeyInt32 and KeyString, and hands out Clone copies.
 */
using System;

namespace TorsaRen.BizStruts.BizDict
{
    [Serializable]
    public class EnBizDict
    {
        /// <summary>
        /// 《库键》当前项顺序标志，都是Server端使用，对应表中的FAutoId
        /// </summary>
        public long AutoId { get; set; }

        /// <summary>
        /// 《索引键》当前项类别，就是字典类别；都是Server端使用，对应表中的FKind
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// 当前项类别的描述（不作为数据表字段，是为了方便页面使用）
        /// </summary>
        public string KindDescription { get; set; }

        /// <summary>
        /// 当前项是否无效，如果为无效，则这一项就不会出现任何后续使用场景中
        /// </summary>
        public bool IsInvalid { get; set; }

        /// <summary>
        /// 当前项的显示排序序号
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// 《索引键》当前项主键（不重复，TorsaRen的主要用法）
        /// </summary>
        public int KeyInt32 { get; set; }

        /// <summary>
        /// 《索引键》当前项主键（不重复，TorsaRen的主要用法）
        /// </summary>
        public string KeyString { get; set; }

        /// <summary>
        /// 当前项的数值型值
        /// </summary>
        public long ValueInt64 { get; set; }

        /// <summary>
        /// 当前项的字符串型值
        /// </summary>
        public string ValueString { get; set; }

        /// <summary>
        /// 当前项的值备注（一般对这个字典值的含义进行必要的解释）
        /// </summary>
        public string ValueDescription { get; set; }

        /// <summary>
        /// Leaves out AutoId, Sequence and both descriptions.
        /// </summary>
        public override string ToString()
        {
            // A null KeyString prints as the word null, while a null ValueString concatenates as
            // an empty string.
            return "Kind=" + Kind + ", " +
                "IsInvalid=" + IsInvalid + ", " +
                "KeyInt32=" + KeyInt32 + ", " +
                "KeyString=" + (KeyString == null ? "null" : KeyString.ToString()) + ", " +
                "ValueInt64=" + ValueInt64 + ", " +
                "ValueString=" + ValueString;
        }

        /// <summary>
        /// The copy is shallow, but every property is a value type or a string, so it is
        /// independent; the cache manager relies on this to return entries without exposing its own
        /// objects.
        /// </summary>
        public EnBizDict Clone()
        {
            return MemberwiseClone() as EnBizDict;
        }
    }
}
