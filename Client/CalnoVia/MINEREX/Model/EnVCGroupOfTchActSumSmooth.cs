/*
 * Stores a named rule group with a text sort key, an integer Tolerance, a RuleResponse level and a
 * remark, mapped to table TVCGroupOfTchActSumSmooth. OutAppId has no setter, always returns null
 * and is kept out of JSON. The extended subclass holds the group's times and member teachers in
 * memory. Its own Clone gives the copy new lists for both and clones each teacher.
 */
using System;
using System.Collections.Generic;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 教师时点总课时平均组
    /// </summary>
    [OrmEntity(TableName = "TVCGroupOfTchActSumSmooth", FieldDefaultPrefix = "F")]
    [Serializable]
    public class EnVCGroupOfTchActSumSmooth : IRootEntity
    {
        /// <summary>
        /// 通用自增主键
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 所属解决方案编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("SolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 外部系统编号
        /// </summary>
        [JsonIgnore]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get { return null; } }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Width = 150, Size = 40), JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40), JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 根实体类型的友好文本
        /// </summary>
        [JsonIgnore, GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "教师时点总课时平均"; } }

        /// <summary>
        /// 容差
        /// </summary>
        [OrmValue(Title = "容差"), JsonProperty("FTolerance")]
        public int Tolerance { get; set; }

        /// <summary>
        /// 规则的反馈（关闭、警告、阻止排课）
        /// </summary>
        [OrmValue, JsonProperty("FResponse")]
        public RuleResponse Response { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [OrmValue(Title = "备注", Size = 50), JsonProperty("FRemark")]
        public string Remark { get; set; }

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
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCGroupOfTchActSumSmooth Clone()
        {
            // Every field here is a number, a string or Response, so this shallow copy is
            // independent of the original, apart from keeping the same AutoId.
            return MemberwiseClone() as EnVCGroupOfTchActSumSmooth;
        }
    }

    #region 扩展

    /// <summary>
    /// 解决方案实例 - 教师时点总课时平均组 -扩展
    /// </summary>
    public class EnVCGroupOfTchActSumSmoothEx : EnVCGroupOfTchActSumSmooth
    {
        /// <summary>
        /// 规则集合
        /// </summary>
        public List<VcTime> ExTimes { get; set; }

        /// <summary>
        /// 组合员
        /// </summary>
        public List<EnVCTeacher> ExMembers { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public EnVCGroupOfTchActSumSmoothEx()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="value"></param>
        public EnVCGroupOfTchActSumSmoothEx(EnVCGroupOfTchActSumSmooth value)
        {
            // Base values arrive through ExClone.CopyProperty. This constructor itself sets
            // neither ExTimes nor ExMembers.
            TorsaRen.Extend.ExClone.CopyProperty(value, this);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public new EnVCGroupOfTchActSumSmoothEx Clone()
        {
            // As with the rule group, a base-typed reference calls the base Clone instead, whose
            // copy shares both lists. This version starts from the same shallow copy and then
            // replaces each non-null list.
            EnVCGroupOfTchActSumSmoothEx retV = MemberwiseClone() as EnVCGroupOfTchActSumSmoothEx;
            if (ExMembers != null)
            {
                retV.ExMembers = new List<EnVCTeacher>();
                // Each teacher is replaced by its own Clone result rather than shared. A null
                // entry would throw here.
                foreach (EnVCTeacher x in ExMembers)
                    retV.ExMembers.Add(x.Clone());
            }

            // ExTimes gets a new list of the same VcTime elements, which are not cloned. Only
            // adding or removing times is kept apart from the original.
            if (ExTimes != null)
                retV.ExTimes = new List<VcTime>(ExTimes);
            return retV;
        }
    }
    #endregion
}
