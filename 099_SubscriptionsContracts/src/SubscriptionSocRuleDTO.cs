namespace Subscriptions.Contracts
{
    using Subscriptions.Enums;
    using System;

    /// <summary>
    /// Ties one subscription to a network service code; SubscriptionID and SYSAZASocID hold ID values.
    /// </summary>
    public class SubscriptionSocRuleDTO
    {
        public int ID { get; set; }

        public int WlOperatorID { get; set; }

        public int SubscriptionID { get; set; }

        public SocRuleType SocRuleType { get; set; }

        public PricePlan PricePlan { get; set; }

        public SocRule SocRule { get; set; }

        public int SYSAZASocID { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue, not null.
        /// </summary>
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
