/*
 * Wraps one AddonDTO as an entry of a subscription's Addons list.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class SubscriptionAddonDTO
    {

        public virtual AddonDTO Addon { get; set; }
    }
}
