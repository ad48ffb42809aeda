/*
 * Keeps an in-memory, key-sorted copy of one solution's configuration entries, loaded once in the
 * constructor through the business logic's solution manager. Reads come only from this buffer and
 * return clones. Writes store a changed or new entry through SetSolutionCfgs and then update the
 * buffer to match.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class SolutionCfgRW_UserBuf : ISolutionCfgRW
    {
        private CalnoVia.MINEREX.BizLogic.BizLogicImpl BizLogic { get; set; }
        private EnVCSolution Solution { get; set; }
        protected IDictionary<string, EnVCSolutionCfg> CfgBuf  { get; private set; }

        public SolutionCfgRW_UserBuf(CalnoVia.MINEREX.BizLogic.BizLogicImpl BizLogic, EnVCSolution solution)
        {
            this.BizLogic = BizLogic;
            this.Solution = solution;
            var Cfgs = this.BizLogic.SolutionMng.GetSolutionCfgs(this.Solution);
            this.CfgBuf = new SortedDictionary<string, EnVCSolutionCfg>();
            try
            {
                // When loaded entries share a key, only the first one is kept and later duplicates
                // are skipped.
                foreach (var item in Cfgs)
                    if (!this.CfgBuf.ContainsKey(item.Key)) this.CfgBuf.Add(item.Key, item);
            }
            catch (Exception ex)
            { throw new Exception(ex.Message); }
        }
        public EnVCSolutionCfg this[string key]
        {
            get
            {
                EnVCSolutionCfg rt;
                this.CfgBuf.TryGetValue(key, out rt);
                // A clone is returned so callers cannot alter the buffered entry, and a missing
                // key yields null.
                if (rt != null) return rt.Clone();
                return null;
            }
            set
            {
                EnVCSolutionCfg o;
                if (this.CfgBuf.TryGetValue(key, out o))
                { 
                    // A value whose Int32Value and StringValue both equal the buffered entry is
                    // dropped without calling the store.
                    if (o.Int32Value == value.Int32Value 
                    && o.StringValue == value.StringValue) return;

                    o.Int32Value = value.Int32Value;
                    o.StringValue = value.StringValue;
                    this.BizLogic.SolutionMng.SetSolutionCfgs(this.Solution, new List<EnVCSolutionCfg> { o });
                    return;
                }

                EnVCSolutionCfg n = new EnVCSolutionCfg
                {
                    SolutionId = this.Solution.AutoId,
                    Key = key,
                    StringValue = value.StringValue,
                    Int32Value = value.Int32Value
                };
                this.BizLogic.SolutionMng.SetSolutionCfgs(this.Solution, new List<EnVCSolutionCfg> { n });
                // The new entry is added to the buffer only after SetSolutionCfgs returns, so
                // later reads and writes find it here.
                this.CfgBuf.Add(key, n);
            }
        }
    }
}
