/*
 * Defines an attribute carrying display text, tooltip, usable work scenes, required authorities,
 * ordering and task settings for a function node, plus a Clone that gives the copy its own arrays.
 */
using System;
using System.Linq;
using TorsaRen.Extend;

namespace TorsaRen.Framework
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class FunNodeAttribute : Attribute
	{
		public string Text { get; set; }
		public string ToolTipText { get; set; }
		public int[] EnabledBizScene { get; set; } //可用工作场景。如该值为null则表示只要父项是可用的就可用
        public int[] Authorities { get; set; } //权限类型：1编辑，2新增，3删除，4查看，5审核，6导出，7导入。当传入的权限类型列表与此列表无交集时表示不具有权限
        public int Sequence { get; set; } //序号
        public string TaskUrl { get; set; } //url跳转任务统一的url配置
        public Type TaskType { get; set; } //任务类，实现ICmpWinTask接口

        public FunNodeAttribute Clone()
        {
            // MemberwiseClone copies strings and TaskType by reference, so only the two int arrays
            // are cloned below; editing the copy's lists then leaves this instance's lists
            // unchanged.
            var result = MemberwiseClone() as FunNodeAttribute;
            if (this.EnabledBizScene != null)
                result.EnabledBizScene = this.EnabledBizScene.Clone() as int[];
            if (this.Authorities != null)
                result.Authorities = this.Authorities.Clone() as int[];
            return result;
        }
    }
}
