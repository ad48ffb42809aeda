/*
 * Defines a named group whose members share one entity type, recorded by MemberTypeName, for
 * managing rules. It is mapped to table TVCGroupOfRule and serves as both a root and a view
 * entity. TheTypeText turns the member type name into a display label using the constants above.
 * The extended subclass adds a helper group id, the group's rules and its member identifiers, and
 * supplies its own Clone so those lists are not shared with the copy.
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
    /// 解决方案实例 - 规则管理组(班级组、科目组)
    /// </summary>
    [OrmEntity(TableName = "TVCGroupOfRule", FieldDefaultPrefix = "F")]
    [Serializable]
    public class EnVCGroupOfRule : IRootEntity, IViewEntity
    {
        #region 常量

        /// <summary>
        /// 教学场所
        /// </summary>
        [JsonIgnore]
        public const string CStr_ClassroomGroup = "教学场所组";

        /// <summary>
        /// 课程科目
        /// </summary>
        [JsonIgnore]
        public const string CStr_SubjectGroup = "科目组";

        /// <summary>
        /// 班级
        /// </summary>
        [JsonIgnore]
        public const string CStr_SquadGroup = "班级组";

        /// <summary>
        /// 教师
        /// </summary>
        [JsonIgnore]
        public const string CStr_TeacherGroup = "教师组";

        /// <summary>
        /// 教学资源
        /// </summary>
        [JsonIgnore]
        public const string CStr_ResourceGroup = "资源组";

        /// <summary>
        /// 课务安排
        /// </summary>
        [JsonIgnore]
        public const string CStr_LessonGroup = "课务安排组";

        #endregion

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
        /// 组成员类型名称
        /// </summary>
        [OrmValue, JsonProperty("FMemberTypeName")]
        public string MemberTypeName { get; set; }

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
        /// 排除档次后 -不仅删除档次 -还 - 删除规则标识 -输出 - 在批量调整时
        /// </summary>
        [OrmValue(Title = "不用于选择与显示"), JsonProperty("FIsInvalidAtSltAndOutput"), JsonConverter(typeof(BoolConvert))]
        public bool IsInvalidAtSltAndOutput { get; set; }

        /// <summary>
        /// 根实体类型的友好文本
        /// </summary>
        [JsonIgnore, GridBindColumn(Title = "类型")]
        public string TheTypeText
        {
            get
            {
                // The match uses each class's short Name with no namespace, so MemberTypeName must
                // hold, for example, "EnVCTeacher" to get 教师组. Any other value falls through to
                // the name plus 组. A null name gives just 组, because string == and concatenation
                // both accept null.
                if (this.MemberTypeName == typeof(EnVCClassroom).Name)
                    return CStr_ClassroomGroup;
                else if (this.MemberTypeName == typeof(EnVCSubject).Name)
                    return CStr_SubjectGroup;
                else if (this.MemberTypeName == typeof(EnVCSquad).Name)
                    return CStr_SquadGroup;
                else if (this.MemberTypeName == typeof(EnVCTeacher).Name)
                    return CStr_TeacherGroup;
                else if (this.MemberTypeName == typeof(EnVCResource).Name)
                    return CStr_ResourceGroup;
                else if (this.MemberTypeName == typeof(EnVCLesson).Name)
                    return CStr_LessonGroup;
                else
                    return this.MemberTypeName + "组";
            }
        }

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

        #region IViewEntity 成员
        /// <summary>
        /// This explicit implementation returns the group itself. It is visible only through an
        /// IViewEntity reference and is kept out of JSON.
        /// </summary>
        [JsonIgnore]
        ISlnEntity IViewEntity.Value { get { return this; } }

        #endregion

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCGroupOfRule Clone()
        {
            // In the base class every field is a value or a string, so this copy is complete.
            // Called on an EnVCGroupOfRuleEx through a base-typed reference, this method runs
            // instead of the subclass one, and the copy then shares Rules and Members with the
            // original.
            return MemberwiseClone() as EnVCGroupOfRule;
        }
    }

    #region 扩展

    /// <summary>
    /// 解决方案实例 -规则管理组 -扩展
    /// </summary>
    public class EnVCGroupOfRuleEx : EnVCGroupOfRule
    {
        /// <summary>
        /// 主帮用组编号
        /// </summary>
        public long HelperId { get; set; }

        /// <summary>
        /// 规则集合
        /// </summary>
        public List<VcTimeAbsRule> Rules { get; set; }

        /// <summary>
        /// 组合员
        /// </summary>
        public List<EntityIdf> Members { get; set; }
        /// <summary>
        /// 构造
        /// </summary>
        public EnVCGroupOfRuleEx()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="value"></param>
        public EnVCGroupOfRuleEx(EnVCGroupOfRule value)
        {
            // Base values come through ExClone.CopyProperty. The constructor itself sets neither
            // HelperId, Rules nor Members.
            TorsaRen.Extend.ExClone.CopyProperty(value, this);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public new EnVCGroupOfRuleEx Clone()
        {
            // The shallow copy already carries HelperId and leaves null lists null. Each non-null
            // list is then replaced, so the copy owns its own lists.
            EnVCGroupOfRuleEx retV = MemberwiseClone() as EnVCGroupOfRuleEx;
            // Rules gets a new list holding the same elements. Adding or removing rules on the
            // copy leaves the original list alone, but the elements themselves are not cloned.
            if (Rules != null)
                retV.Rules = new List<VcTimeAbsRule>(Rules);

            if (Members != null)
            {
                retV.Members = new List<EntityIdf>();
                // Each member identifier is cloned, so edits to a copied EntityIdf stay on the
                // copy. A null entry in Members would throw here.
                foreach (EntityIdf x in Members)
                    retV.Members.Add(x.Clone());
            }

            return retV;
        }
    }
    #endregion
}
