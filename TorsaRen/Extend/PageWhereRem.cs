/*
 * Keeps a keyed cache of PageWhere entries with a bounded size. SetWhere replaces any entry under
 * the same key and then evicts the entries with the earliest LastActiveTime until the count fits
 * Capacity. GetWhere hands back clones, never the stored objects. Both methods lock the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.Extend {
    public class PageWhereRem {
        protected IDictionary<string, PageWhere> WhereDict;
        protected Int32 Capacity { get; set; }
        public PageWhereRem(int capacity) {
            // Any capacity outside 1 to 99 falls back to 10, so both 0 and 150 give 10, while 50
            // stays 50.
            if (capacity <= 0 || capacity >= 100) {
                this.Capacity = 10;
            } else {
                this.Capacity = capacity;
            }
            this.WhereDict = new Dictionary<string, PageWhere>();

        }
        public PageWhere GetWhere(string key) {
            lock (WhereDict) {
                PageWhere rv = null;
                if (WhereDict.TryGetValue(key, out rv)) {
                    // A clone is returned so that changes made by the caller do not alter the
                    // cached entry.
                    return rv.Clone();
                }
                return null;
            }
        }

        public void SetWhere(string key, Int64 id, Int32 pageIdx, IList<IWhereNode> value) {
            lock (WhereDict) {
                WhereDict[key] = new PageWhere(id, pageIdx, value);
                // Each pass scans linearly for the earliest LastActiveTime and removes that entry.
                // On a tie, strict less-than keeps the first one found. GetWhere never updates the
                // timestamp, so eviction follows storage time.
                while (WhereDict.Count > Capacity) {
                    KeyValuePair<string, PageWhere>? rem = null;
                    foreach (var i in WhereDict) {
                        if (rem.HasValue) {
                            if (i.Value.LastActiveTime < rem.Value.Value.LastActiveTime) { rem = i; }
                        } else {
                            rem = i;
                        }
                    }
                    WhereDict.Remove(rem.Value.Key);
                }
            }

        }



    }
}
