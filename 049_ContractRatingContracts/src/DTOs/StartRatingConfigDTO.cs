/*
 * Carries the options for starting a rating run: an email address, flags choosing which parts run,
 * optional subscription-type and company filters, and separate date ranges for usage, contracts
 * and subscriptions.
 */
using ContractRating.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace ContractRating.Contracts.DTOs
{
    public class StartRatingConfigDTO
    {
        public string EmailAddress { get; set; }

        public bool RateContract { get; set; }

        public bool RateUsage { get; set; }

        public bool SplitUsage { get; set; }

        public bool AddSoftwareLicenses { get; set; }

        public bool DontIncludeNewCorrections { get; set; }

        public bool NewContracts { get; set; }

        public List<SubscriptionType> RateSubscriptionTypes { get; set; }

        /// <summary>
        /// With no initializer, this list stays null unless the caller sets it.
        /// </summary>
        public List<int> CompanyIds { get; set; }

        public DateTime UsageFrom { get; set; }

        public DateTime UsageTo { get; set; }

        public DateTime ContractFrom { get; set; }

        public DateTime ContractTo { get; set; }

        public DateTime SubscriptionFrom { get; set; }

        public DateTime SubscriptionTo { get; set; }
    }
}
