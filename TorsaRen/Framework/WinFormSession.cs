/*
 * Keeps one process-wide table of objects keyed by string, reached through a shared instance whose
 * indexer reads and writes a static dictionary.
 */
using System.Collections.Generic;

namespace TorsaRen.Framework
{
    public class WinFormSession
    {
        public object this[string memberId]
        {
            get
            {
                object result;

                // A missing key leaves result null, so reading an unset id returns null instead of
                // throwing.
                WinFormSession.Dict.TryGetValue(memberId, out result);

                return result;
            }
            set
            {
                WinFormSession.Dict[memberId] = value;
            }
        }

        /// <summary>
        /// Static, so every instance shares these entries.
        /// </summary>
        private static IDictionary<string, object> Dict = new Dictionary<string, object>();

        public static WinFormSession GetSession()
        {
            return instance;
        }

        private static WinFormSession instance = new WinFormSession();
    }
}
