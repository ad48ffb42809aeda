/*
 * Serves dictionary entries grouped by kind, loading each kind from the data access object on
 * first request and caching it with lists and key indexes. Read methods return clones, so callers
 * never alter cached entries. ModifyBizDict drops the cached kind, then writes deletions, inserts
 * and updates, so the next read queries storage again.
 */
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;

namespace TorsaRen.BizStruts.BizDict
{
    public class BizDictMngImpl : IBizDictMng
    {
        /// <summary>
        /// Both lists keep the query order by FValueInt32; the two key dictionaries index only
        /// entries not marked invalid.
        /// </summary>
        protected class BizDictBufItem
        {
            public string Kind { get; set; }
            public IList<EnBizDict> ItemList_All { get; set; }
            public IList<EnBizDict> ItemList_IsActive { get; set; }
            public IDictionary<string, EnBizDict> StrKeyDict { get; set; }
            public IDictionary<int, EnBizDict> IntKeyDict { get; set; }
        }

        /// <summary>
        /// Locked on itself only for lookups, inserts and removals, never during the database
        /// query.
        /// </summary>
        private IDictionary<string, BizDictBufItem> BizDictBuf;

        private IBizDictDac am;

        protected IBizDictDac Dac { get { return this.am; } private set { this.am = value; } }

        public BizDictMngImpl(IBizDictDac dac)
        {
            BizDictBuf = new Dictionary<string, BizDictBufItem>();
            Dac = dac;
        }

        private BizDictBufItem GetBizDictBufItem(string kind)
        {
            BizDictBufItem biz;
            bool found;
            lock (BizDictBuf)
                found = BizDictBuf.TryGetValue(kind, out biz);
            // Two threads missing at once may both query; the ContainsKey check skips the second
            // insert, and that thread returns its own freshly built copy.
            if (!found)
            {
                IBizDictDac dac = Dac;
                WhereList wl = new WhereList();
                wl.Add(new WhereNodeString("FKind", kind));
                OrderNode ON = new OrderNode("FValueInt32");
                List<OrderNode> ORDL = new List<OrderNode> { ON };
                IList<EnBizDict> items = dac.QueryBizDict(wl, ORDL);
                biz = new BizDictBufItem { Kind = kind };
                biz.ItemList_All = new List<EnBizDict>();
                biz.ItemList_IsActive = new List<EnBizDict>();
                biz.StrKeyDict = new Dictionary<string, EnBizDict>();
                biz.IntKeyDict = new Dictionary<int, EnBizDict>();
                foreach (EnBizDict item in items)
                {
                    biz.ItemList_All.Add(item);
                    if (!item.IsInvalid)
                    {
                        biz.ItemList_IsActive.Add(item);
                        // Null string keys are skipped, and for a repeated key the first entry in
                        // query order wins; the integer index behaves the same.
                        if (item.KeyString != null && !biz.StrKeyDict.ContainsKey(item.KeyString))
                            biz.StrKeyDict.Add(item.KeyString, item);
                        if (!biz.IntKeyDict.ContainsKey(item.KeyInt32))
                            biz.IntKeyDict.Add(item.KeyInt32, item);
                    }
                }
                lock (BizDictBuf)
                    if (!BizDictBuf.ContainsKey(kind))
                        BizDictBuf.Add(kind, biz);
            }
            return biz;
        }

        public IList<EnBizDict> ListBizDict_All(string kind)
        {
            BizDictBufItem biz = GetBizDictBufItem(kind);
            List<EnBizDict> buf = new List<EnBizDict>();
            foreach (EnBizDict item in biz.ItemList_All)
                buf.Add(item.Clone());
            return buf;
        }

        public IList<EnBizDict> ListBizDict(string kind)
        {
            BizDictBufItem biz = GetBizDictBufItem(kind);
            List<EnBizDict> buf = new List<EnBizDict>();
            foreach (EnBizDict item in biz.ItemList_IsActive)
                buf.Add(item.Clone());
            return buf;
        }

        public EnBizDict GetBizDict(string kind, string key)
        {
            BizDictBufItem biz = GetBizDictBufItem(kind);
            EnBizDict item;
            // A key belonging only to an invalid entry is absent from the index, so null is
            // returned.
            if (biz.StrKeyDict.TryGetValue(key, out item))
                return item.Clone();
            return null;
        }

        public EnBizDict GetBizDict(string kind, int key)
        {
            BizDictBufItem biz = GetBizDictBufItem(kind);
            EnBizDict item;
            if (biz.IntKeyDict.TryGetValue(key, out item))
                return item.Clone();
            return null;
        }

        public void ModifyBizDict(string kind, IList<EnBizDict> values)
        {
            BizDictBufItem biz = GetBizDictBufItem(kind);
            // Dropping the cached kind forces the next read to reload the written state.
            lock (BizDictBuf)
                BizDictBuf.Remove(kind);
            // The predicate picks cached entries, invalid ones included, whose AutoId matches none
            // in values; e.g. cached AutoIds 1, 2, 3 and values with AutoIds 2 and 0 delete 1 and
            // 3, update 2 and add the new one.
            IEnumerable<EnBizDict> deleteItems = TelriRio2.Where(biz.ItemList_All, x => !TelriRio2.Any(values, y => x.AutoId == y.AutoId));
            foreach (EnBizDict item in deleteItems)
                Dac.DeleteBizDict(item);
            foreach (EnBizDict item in values)
            {
                // AutoId zero marks an entry not yet stored.
                if (item.AutoId == 0)
                    Dac.AddBizDict(item);
                else
                    Dac.ModifyBizDict(item);
            }
        }
    }
}
