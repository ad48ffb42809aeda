/*
 * Holds one saved paging query, made of an id, a page index and a filter list, along with the time
 * it was created. PageWhereRem uses that time to decide which entry to evict.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.Extend {
    public class PageWhere {
        internal DateTime LastActiveTime { get; set; }
        public Int64 Id { get; private set; }
        public Int32 PageIdx { get; private set; }
        public WhereList Where { get; private set; }
        public PageWhere(Int64 id, Int32 pageIdx, IList<IWhereNode> where) {
            this.Id = id;
            this.PageIdx = pageIdx;
            this.Where = new WhereList(where);
            // PageWhereRem compares this timestamp to find the oldest entry when it evicts.
            this.LastActiveTime = DateTime.Now;
        }
        public PageWhere Clone() {
            // The copy gets a new WhereList built from the stored one, so the copy and the stored
            // entry do not share one list object.
            var rv= MemberwiseClone() as PageWhere;
            rv.Where = new WhereList(rv.Where);
            return rv;
        }
    }
}
