/*
 * Stores one rated call record for statistics, tied to a report by ReportId and ReportPeriod and
 * to its source record by CDRId.
 */
using ContractRating.Contracts.Enums;
using System;

namespace ContractRating.Contracts.DTOs
{

    public class StatisticCDRDTO
    {
        public long Id { get; set; }

        public int ReportId { get; set; }

        public DateTime ReportPeriod { get; set; }

        public long CDRId { get; set; }

        public int SpecficId { get; set; }

        /// <summary>
        /// Type and AmountType default to their zero members, FIXNET and STK, when not set.
        /// </summary>
        public CDRType Type { get; set; }

        public AmountType AmountType { get; set; }


        public int Company { get; set; }

        public DateTime Period { get; set; }

        public DateTime UtcTimeOfCall { get; set; }

        public int ServiceCodeId { get; set; }

        public int? GroupServiceCodeId { get; set; }

        /// <summary>
        /// Raw durations are longs, while the Calculated durations below are doubles, so those can
        /// hold fractional values.
        /// </summary>
        public long CallDuration { get; set; }

        public long CoveredDuration { get; set; }

        public long PoolIncludedDuration { get; set; }

        public double CallDurationCalculated { get; set; }

        public double CoveredDurationCalculated { get; set; }

        public long Unit { get; set; }

        public decimal InvoiceAmount { get; set; }

        public decimal ActualInvoiceAmount { get; set; }

        public decimal CoveredInvoiceAmount { get; set; }

        public string Zone { get; set; }

        /// <summary>
        /// Countries appear both as nullable ids and as text, so either form may be present without
        /// the other.
        /// </summary>
        public int? FromCountryId { get; set; }

        public int? ToCountryId { get; set; }

        public string FromCountry { get; set; }

        public string ToCountry { get; set; }

        public string CallFrom { get; set; }

        public string CallTo { get; set; }

        public bool ShowNegative { get; set; }

        public bool UsedInPool { get; set; }

        public int? CommunicationAreaId { get; set; }

        public DateTime Created { get; set; }
    }
}
