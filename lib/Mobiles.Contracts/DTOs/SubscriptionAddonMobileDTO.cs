/*
 * Ties an add-on to one mobile through MobileId and SubscriptionAddonId, and carries the AddonDTO
 * itself, an optional discount rate and a creation time.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SubscriptionAddonMobileDTO
    {
        /// <summary>
        /// Both dates are nullable, so an add-on can have no start or no end.
        /// </summary>
        public virtual DateTime? StartDate { get; set; }
        public virtual DateTime? EndDate { get; set; }
        public virtual decimal? DiscountRate { get; set; }
        public virtual AddonDTO SubscriptionAddon { get; set; }
        public virtual int Id { get; set; }
        public virtual int SubscriptionAddonId { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual int MobileId { get; set; }
    }
}
