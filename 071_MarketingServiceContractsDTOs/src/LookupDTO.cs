/*
 * Company lookup data keyed by CVR, with contact details, status, rating and up to four trade
 * codes, but only the first trade name.
 */
namespace MarketingService.Contracts.DTOs
{
    public class LookupDTO
    {
        /// <summary>
        /// CVR is a non-nullable int, unlike CVRP, so an unset value reads as 0 rather than null.
        /// </summary>
        public int CVR { get; set; }

        public int? CVRP { get; set; }

        public string Name { get; set; }

        public string PhoneNumber { get; set; }

        public bool HasAdProtection { get; set; }

        public int NumberOfEmployees { get; set; }

        public string DecisionMaker { get; set; }

        public string CreditRating { get; set; }

        public string FoundedYear { get; set; }

        public string Status { get; set; }

        public string Address { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Email { get; set; }

        public string TradeCode1 { get; set; }

        public string TradeCode2 { get; set; }

        public string TradeCode3 { get; set; }

        public string TradeCode4 { get; set; }

        public string TradeName1 { get; set; }
    }
}
