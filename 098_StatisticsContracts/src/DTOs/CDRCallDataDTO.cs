/*
 * Carries one call-detail row as plain settable properties: both endpoints with their subscribers,
 * start and end times, status, location and service code, plus invoice company and a decimal
 * Price.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class CDRCallDataDTO
    {
        public string From { get; set; }
        public string FromSubscriber { get; set; }
        public string To { get; set; }
        public string ToSubscriber { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Held as a string while StartTime and EndTime are DateTime values, and nothing in the
        /// class derives one from the others.
        /// </summary>
        public string Duration { get; set; }
        public string Status { get; set; }
        public string Location { get; set; }
        public string ServiceCode { get; set; }
        public bool IsFreeCommunicatorCall { get; set; }

        public int InvoiceCompanyID  { set; get; }
        public string InboundDailedNumber { set; get; }
        public string OutboundForwardedBy { set; get; }
        public string OutCallerID { set; get; }
        public string InvoiceCompanyName { set; get; }
        public decimal Price { set; get; }
    }
}
