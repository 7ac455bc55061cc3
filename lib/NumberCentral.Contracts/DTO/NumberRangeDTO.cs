/*
 * The range bounds are longs, and their string forms are derived from them rather than stored.
 * There is no CompanyID here, only the Company object.
 */
using System;
using NumberCentral.Contracts.Enums;

namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// A run of consecutive numbers, RangeFrom to RangeTo inclusive, that share their status,
    /// operators, company and network.
    /// </summary>
    public class NumberRangeDTO
    {
        public long RangeFrom { get; set; }
        public long RangeTo { get; set; }
        /// <summary>
        /// Computed from RangeFrom on each read and cannot be set. For example, RangeFrom 20000000
        /// gives "20000000" as plain digits.
        /// </summary>
        public string RangeFromStr => RangeFrom.ToString();
        public string RangeToStr => RangeTo.ToString();
        public NumberStatus NumberStatus { get; set; }
        public WlOperatorDTO WLUser { get; set; }
        public WlOperatorDTO WLOwner { get; set; }
        public CompanyDTO Company { get; set; }
        public NetworkOperator NetworkOperator { get; set; }
        public decimal? Price { get; set; }
        public string Type { get; set; }
        public DateTime? ReservedReleaseDate { get; set; }
        public bool? ExportedCPS { get; set; }
        public DateTime? LastStatusUpdate { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
