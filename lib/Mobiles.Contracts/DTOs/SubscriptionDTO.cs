/*
 * Describes one subscription: its AbbType number, name, price plan and price, its list of add-ons,
 * and flags for closed, roaming, pool and speed stop.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SubscriptionDTO
    {

        public virtual int AbbType { get; set; }
        public virtual string Name { get; set; }
        public virtual List<SubscriptionAddonDTO> Addons { get; set; }
        public virtual bool IsClosed { get; set; }
        public virtual string PricePlan { get; set; }
        public virtual bool RoamingAllowed { get; set; }
        /// <summary>
        /// Unlike the other flags this one is nullable, so the speed stop setting can be absent.
        /// </summary>
        public virtual bool? IsSpeedStop { get; set; }
        public virtual decimal Price { get; set; }
        public virtual bool PoolSubscription { get; set; }
        /// <summary>
        /// Null when no minutes count is given.
        /// </summary>
        public virtual int? Minutes { get; set; }
    }
}
