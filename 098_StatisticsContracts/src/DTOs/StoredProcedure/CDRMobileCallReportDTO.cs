/*
 * Flat mobile call row in which every value-type member is nullable. It resembles MobileCDRDTO but
 * names the time CallTime and writes Invoicetext with a lower-case t, so copying by member name
 * misses those two.
 */
using System;

namespace Statistics.Contracts.DTOs.StoredProcedure
{
    public class CDRMobileCallReportDTO
    {
        public string MSISDN { get; set; }
        public string Invoicetext { get; set; }
        public string ServiceCode { get; set; }
        public DateTime? CallTime { get; set; }
        public string ToNumber { get; set; }
        public string DestinationName { get; set; }
        public Decimal? InvoiceAmount { get; set; }
        public long? Duration { get; set; }
        public string Operator { get; set; }
        public string CallTypeGroup { get; set; }
    }
}
