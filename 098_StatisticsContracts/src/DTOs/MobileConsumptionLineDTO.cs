/*
 * Holds one consumption line for a mobile number. The service code appears twice, as an int
 * ServiceCodeId and a string ServiceCode. Usage is text, while InvoiceAmount is a decimal and
 * Duration a long.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class MobileConsumptionLineDTO
    {
        public string MSISDN { get; set; }
        public string InvoiceText { get; set; }
        public int ServiceCodeId { get; set; }
        public string ServiceCode { get; set; }
        public DateTime StartTime { get; set; }
        public string ToNumber { get; set; }
        public string DestinationName { get; set; }
        public string Usage { get; set; }
        public decimal InvoiceAmount { get; set; }
        public long Duration { get; set; }
        public string Operator { get; set; }
    }
}
