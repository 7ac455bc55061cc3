/*
 * Answers whether a subscription type is a sleeper type, using the AbbType values from
 * SleeperSubscriptions. The set is kept in the shared MemoryCache under "sleeperSubs" for five
 * minutes. When the entry is missing or expired, the set is reloaded from the database and stored
 * before the lookup.
 */
using jalvoTra.Mobile.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra.Mobile
{
    public class SubscriptionManager
    {
        /// <summary>
        /// Static, and set to MemoryCache.Default on first use, so all instances share the same
        /// cache.
        /// </summary>
        private static System.Runtime.Caching.ObjectCache subscriptionCache;

        private HashSet<int> SleeperSubscriptions { get
            {
                if (subscriptionCache == null)
                {
                    subscriptionCache = System.Runtime.Caching.MemoryCache.Default;
                }

                var subs = subscriptionCache["sleeperSubs"] as HashSet<int>;

                if (subs == null)
                {
                    // Set overwrites any existing entry. The value is then read back from the
                    // cache.
                    subscriptionCache.Set("sleeperSubs", GetSleeperSubs(), DateTime.Now.Add(TimeSpan.FromMinutes(5)));
                    subs = subscriptionCache["sleeperSubs"] as HashSet<int>;
                }

                return subs;
            }
                
        }

        private HashSet<int> GetSleeperSubs()
        {
            string getSubsQry = $"SELECT AbbType FROM SleeperSubscriptions";

            var dt = MDIMain.GetDataTable(getSubsQry);

            var subSet = new HashSet<int>();
            // Duplicate AbbType values collapse into a single entry in the set.
            foreach (DataRow row in dt.Rows)
            {
                subSet.Add(row.Field<int>("AbbType"));
            }
            return subSet;
        }

        public bool IsSleeperSub(int abbType)
        {
            return SleeperSubscriptions.Contains(abbType);
        }
    }
}
