/*
 * Carries one subscription's data as settable properties with no behaviour: identity and operator,
 * pricing and per-service rates, feature flags and audit fields. Nullable members let a value be
 * absent rather than defaulted, while non-nullable ones such as ID, Price and isClosed fall back
 * to 0 or false when never set.
 */
namespace Subscriptions.Contracts
{
    using System;
    using Subscriptions.Enums;

    public class SubscriptionDTO
    {
        public int ID { get; set; }

        public int WLOperatorID { get; set; }

        /// <summary>
        /// AbbType is a plain int here, unlike PricePlan, which uses an enum.
        /// </summary>
        public int AbbType { get; set; }

        public int CallPricelistID { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public decimal SetupFee { get; set; }

        /// <summary>
        /// Nullable flags such as this one have three states, so null is distinct from false.
        /// </summary>
        public bool? UpDowngrade { get; set; }

        public int? GroupID { get; set; }

        public bool isClosed { get; set; }

        public int? Minutes { get; set; }

        public string Account { get; set; }

        /// <summary>
        /// Both TDCSOCs IDs are optional and, going by their type, are meant to hold SYSAZASocDTO.ID
        /// values.
        /// </summary>
        public int? TDCSOCsIDSpeedDrop { get; set; }

        public int? TDCSOCsIDBandwidth { get; set; }

        public bool? Mobile2Mobile { get; set; }

        public bool? Mobile2Fixnet { get; set; }

        public bool? Fixnet2Mobile { get; set; }

        public bool? FreeSMS_MMS { get; set; }

        public decimal? SMSRate { get; set; }

        public decimal? SMSRateInternational { get; set; }

        public decimal? MMS { get; set; }

        public decimal? MMSInternational { get; set; }

        public decimal? DataRate { get; set; }

        public decimal? Rate { get; set; }

        public bool? IsSpeedStop { get; set; }

        public decimal? Connect { get; set; }

        public decimal? DialAttempt { get; set; }

        public bool? MinuteBilling { get; set; }

        public decimal? CostPrice { get; set; }

        public bool? HideOnMinside { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// Created and LastEdit are nullable here, whereas SubscriptionSocRuleDTO requires both.
        /// </summary>
        public DateTime? Created { get; set; }

        public int? UpgradeSubBodyID { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public bool WLNoInvoice { get; set; }

        public bool RoamingAllowed { get; set; }

        public bool? PoolSubscription { get; set; }

        public int? ProductID { get; set; }

        /// <summary>
        /// Nullable enum, so null means no PricePlan, unlike SubscriptionSocRuleDTO.PricePlan,
        /// which always holds a value.
        /// </summary>
        public PricePlan? PricePlan { get; set; }

        public int? PossibleOperatorsMask { get; set; }
        
        public bool? IsSleeping { get; set; }
    }
}
