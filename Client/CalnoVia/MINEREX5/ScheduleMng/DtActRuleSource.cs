using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    /// <summary>
    /// 提供课节的物理易变性。CheckAct函数
    /// </summary>
    public class DtActRuleSource
    {
        /// <summary>
        /// 取约束源引起的易变性。
        /// </summary>
        public RuleSourceKind RuleSourceKind { get; set; }

        /// <summary>
        /// 取故障因素
        /// </summary>
        public FailedAndWarnCause FailedAndWarnCause { get; set; }


        /// <summary>
        /// 取约束值。
        /// </summary>
        public AbsRule RuleValue { get; set; }

        /// <summary>
        /// 取约束时间。
        /// </summary>
        public VcTime AtTime { get; set; }
        /// <summary>
        /// 取约束引起的故障实体，课节、动态类、虚拟环境名称、故障实体名称参数
        /// </summary>
        public EntityIdf AtEntity { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否冲突问题
        /// </summary>
        public bool IsClash
        {
            get
            {
                // Clash and overflow causes are disjoint sets, so at most one of IsClash and
                // IsOverflow is true; a cause listed in neither makes both false.
                return FailedAndWarnCause == FailedAndWarnCause.ClashByTeacher ||
                    FailedAndWarnCause == FailedAndWarnCause.ClashByClassroom ||
                    FailedAndWarnCause == FailedAndWarnCause.ClashByResource ||
                    FailedAndWarnCause == FailedAndWarnCause.ClashByMeeting ||
                    FailedAndWarnCause == FailedAndWarnCause.ClashByClassroomManager;
            }
        }

        /// <summary>
        /// 是否人数溢出
        /// </summary>
        public bool IsOverflow
        {
            get
            {
                return FailedAndWarnCause == FailedAndWarnCause.OverflowByClassroom ||
                    FailedAndWarnCause == FailedAndWarnCause.OverflowByResource;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public DtActRuleSource()
        {
        }

        /// <summary>
        /// Every field is read from quality at construction; later changes to quality are not
        /// reflected here.
        /// </summary>
        internal DtActRuleSource(ActQuality quality)
        {
            this.AtEntity = quality.GetEntity();
            this.AtTime = quality.ActTime();
            this.RuleSourceKind = quality.GetRuleSourceKind();
            this.RuleValue = quality.GetAbsRule();
            this.Remark = quality.GetRemark();
            // Only the Estop rule maps to a cause, BreachAbsRule; every other
            // rule leaves the cause at None, so IsClash and IsOverflow are both false until a
            // caller sets FailedAndWarnCause.
            this.FailedAndWarnCause = quality.GetAbsRule() == AbsRule.Estop ? FailedAndWarnCause.BreachAbsRule : FailedAndWarnCause.None;
        }

        public DtActRuleSource Clone()
        {
            // MemberwiseClone is shallow: AtEntity, AtTime and other reference-typed members stay
            // shared with the original, so changing them through the copy changes both.
            return this.MemberwiseClone() as DtActRuleSource;
        }
    }
}
