/*
 * Pairs an incoming group-of-rule object with an existing one and the merge decision made for
 * them, and exposes grid columns for the incoming group's name, its member kind, the decision text
 * and the member names. Name and kind are read only from NewValue, so they are null when no
 * incoming object is set. MemberList is held apart from both objects and is shown as one joined
 * string. IsUpdateMemberList is a bound flag that callers can set.
 */
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// 组表达对象合并对像
    /// </summary>
    public class EtpGroupOfRuleMerge
    {
        /// <summary>
        /// 组表达对像
        /// </summary>
        public EnVCGroupOfRule NewValue { get; set; }

        /// <summary>
        /// 组表达对像
        /// </summary>
        public EnVCGroupOfRule CurrentValue { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [GridBindColumn(Title = "名称")]
        public string MgName
        {
            get
            {
                if (NewValue != null)
                    return NewValue.Name;
                return null;
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string MgTypeName
        {
            get
            {
                // MemberTypeName is compared against the class names of EnVCSubject and
                // EnVCTeacher, which gives "科目" or "老师"; any other name, or a missing incoming
                // object, gives null.
                if (NewValue == null)
                    return null;
                else if (NewValue.MemberTypeName == typeof(EnVCSubject).Name)
                    return "科目";
                else if (NewValue.MemberTypeName == typeof(EnVCTeacher).Name)
                    return "老师";
                else return null;
            }
        }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }

        /// <summary>
        /// 操作
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get { return MergeResult.GetDescription(); }
        }

        /// <summary>
        /// 成员列表
        /// </summary>
        public IList<string> MemberList { get; set; }

        /// <summary>
        /// 成员列表
        /// </summary>
        [GridBindColumn(Title = "成员")]
        public string MgMemberListText
        {
            get
            {
                // Members are joined with "、" using an identity selector, so each entry appears
                // unchanged; entries A and B become "A、B".
                return "、".Join(MemberList, new PKFunc<string, string>((str) => str));
            }
        }

        /// <summary>
        /// 是否更新成员列表
        /// </summary>
        [GridBindColumn(Title = "更新成员")]
        public bool IsUpdateMemberList { get; set; }
    }
}
