using System;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX5.SolutionEngine
{
	/// <summary>
	/// 编排引擎接口
	/// </summary>
	public interface ISolutionEngine
	{
        /// <summary>
        /// 业务逻辑处理
        /// </summary>
        BizLogicImpl BizLogic { get; }
        
        /// <summary>
        /// 当前正在编排的方案（可以直接修改）
        /// </summary>
        EnVCSolution Solution { get; }

		/// <summary>
		/// 试题相关（可以直接修改）
		/// </summary>
		Data.Exam.EnVCExamination Examination { get; set; }

        /// <summary>
        /// 默认【方案配置】（只有编排方案配置管理器执行修改）
        /// </summary>
        SolutionCfgMngImpl SolutionCfg { get; }

        /// <summary>
        /// 基础数据管理器
        /// </summary>
        BaseDataMngImpl BaseDataMng { get; }
        
        /// <summary>
        /// 课表的配置
        /// </summary>
        LessonMngImpl LessonMng { get; }
        
        /// <summary>
        /// 规则和关系的配置
        /// </summary>
        RlnAndRuleMngImpl RlnAndRuleMng { get; }

        /// <summary>
        /// 获取一个新的【瞬态课表】
        /// </summary>
        /// <returns>The schedule transient.</returns>
        DtScheduleTransient GetScheduleTransient ();

		/// <summary>
		/// 将方案另存为 
		/// </summary>
		/// <param name="solutionName">方案</param>
		KeyText<EnVCSolution> SaveAs (String solutionName);

		/// <summary>
		/// 如果客户端编排模块给予回调函数，那么尝试调用回调
		/// </summary>
		void TrySynchronizationClientModule ();
	}

    /// <summary>
    /// 排课种类
    /// </summary>
    public enum ScheduleKind
    {
        /// <summary>
        /// Only失败活动
        /// </summary>
        OnlyFailedAct = 0,

        /// <summary>
        /// 重排课程
        /// </summary>
        ReSchedule = 1,

        /// <summary>
        /// 继续排课
        /// </summary>
        ContinueSchedule = 2,

        /// <summary>
        /// 往实排
        /// </summary>
        Perfect = 3
    }
}
