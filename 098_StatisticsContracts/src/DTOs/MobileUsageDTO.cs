/*
 * Groups a mobile number's usage lines under its id, number, invoice text and subscription. Lines
 * stays null until a list is assigned.
 */
using System.Collections.Generic;

namespace Statistics.Contracts.DTOs
{
    public class MobileUsageDTO
    {
        public int MobileId { get; set; }
        public string MSISDN { get; set; }
        public string InvoiceText { get; set; }
        public string Subscription { get; set; }
        public int AbbType { get; set; }
        public List<MobileUsageLineDTO> Lines { get; set; }
    }
}
