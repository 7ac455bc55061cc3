/*
 * Lookup result for a company. It has the same fields as LookupDTO minus the trade name, plus Id,
 * update and contact timestamps, a user-defined trade code, an operator name, a never-contact flag
 * and a corrected address.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class LookupResultDTO
    {
        public int Id { get; set; }

        public int CVR { get; set; }

        public int? CVRP { get; set; }

        public bool HasAdProtection { get; set; }

        public int NumberOfEmployees { get; set; }

        public string DecisionMaker { get; set; }

        public string CreditRating { get; set; }

        public string FoundedYear { get; set; }

        public string Status { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// LastUpdated and ContactedOn are nullable and may stay null, whereas Id and CVR read as 0
        /// when unset.
        /// </summary>
        public DateTime? LastUpdated { get; set; }

        public DateTime? ContactedOn { get; set; }

        public string UserDefinedTradeCode { get; set; }

        public string TradeCode1 { get; set; }

        public string TradeCode2 { get; set; }

        public string TradeCode3 { get; set; }

        public string TradeCode4 { get; set; }

        public string ServiceOperatorName { get; set; }

        public bool NeverContact { get; set; }

        /// <summary>
        /// Kept apart from Address, so the looked-up address and its corrected form can be held
        /// side by side.
        /// </summary>
        public string CorrectedAddress { get; set; }
    }
}
