/*
 * Holds four boolean scheduling-interface preferences as cached fields backed by an ISolutionCfgRW
 * store. The constructor reads each key once. Each setter updates its field and writes a new
 * EnVCSolutionCfg carrying only BooleanValue under the same key, so getters never go back to the
 * store.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class SolutionPersonalizeImpl
    {
        /// <summary>
        /// 打开排课窗体是是否启用上次的设置
        /// </summary>
        public bool IsActivateAtNewScheduleFm
        {
            // Returns the cached field; changes made directly in the store after construction are
            // not seen here.
            get { return isActivateAtNewScheduleFm; }
            set 
            {
                this.isActivateAtNewScheduleFm = value;
                // Replaces the stored entry with a new object instead of editing the existing one.
                this.CfgBuf[Chars.String_2058] = new EnVCSolutionCfg { BooleanValue = value };
            }
        }

        /// <summary>
        /// 是否在排课过程中显示退出按钮和暂停，继续按钮
        /// </summary>
        public bool IsShowScheduleFloatInfo
        {
            get { return isShowScheduleFloatInfo; }
            set 
            {
                 this.isShowScheduleFloatInfo = value;
                 this.CfgBuf[Chars.String_2114] = new EnVCSolutionCfg{BooleanValue=value};
            }
        }

        bool isActivateAtNewScheduleFm, isShowScheduleFloatInfo, isEditAtLeftAndCut, isRefAtLeftAndCut;
        /// <summary>
        /// 在教学安排画面中可进行编辑
        /// </summary>
        public bool IsEditAtLeftAndCut
        {
            get { return isEditAtLeftAndCut; }
            set 
            {
                this.isEditAtLeftAndCut = value;
                this.CfgBuf[Chars.String_2164] = new EnVCSolutionCfg { BooleanValue = value };
            }
        }

        /// <summary>
        /// 参考面板的科目可拖放到教学安排
        /// </summary>
        public bool IsRefAtLeftAndCut
        {
            get { return isRefAtLeftAndCut; }
            set
            {
                this.isRefAtLeftAndCut = value;
                this.CfgBuf[Chars.String_2204] = new EnVCSolutionCfg { BooleanValue = value };
            }
        }

        #region constructors

        public SolutionPersonalizeImpl(ISolutionCfgRW cfgBuf)
        {
            this.CfgBuf = cfgBuf;

            // Missing keys give different defaults. The first two settings are true when their key
            // is absent. The last two are false when absent, because && stops at the null check.
            this.isActivateAtNewScheduleFm = this.CfgBuf[Chars.String_2058] == null || this.CfgBuf[Chars.String_2058].BooleanValue;
            this.isShowScheduleFloatInfo = this.CfgBuf[Chars.String_2114] == null || this.CfgBuf[Chars.String_2114].BooleanValue;
            this.isEditAtLeftAndCut = this.CfgBuf[Chars.String_2164] != null && this.CfgBuf[Chars.String_2164].BooleanValue;
            this.isRefAtLeftAndCut = this.CfgBuf[Chars.String_2204] != null && this.CfgBuf[Chars.String_2204].BooleanValue;
        }
        #endregion

        #region private members

        /// <summary>
        /// Set first in the constructor, since the field initialisation that follows reads from it.
        /// </summary>
        private ISolutionCfgRW CfgBuf { get; set; }
        #endregion
    }
}
