/*
 * Holds one mobile usage row in plain, non-virtual, unattributed properties. MobileCDRDTO has the
 * same members with the same types, plus InvoiceText and CallTypeGroup, so copying between them
 * needs no conversion.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class CDRMobileDTO
    {
        public string MSISDN { get; set; }
        public string ServiceCode { get; set; }
        public string Forbrug { get; set; }
        public Decimal InvoiceAmount { get; set; }
        public long Duration { get; set; }
        public string InvoiceCompany { get; set; }
        public DateTime StartTime { get; set; }
        public string ToNumber { get; set; }
        public string DestinationName { get; set; }
        public string Operator { get; set; }
    }
}
