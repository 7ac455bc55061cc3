/*
 * Records one file import for an operator and period, with flags and optional timestamps for the
 * later steps applied to that import.
 */
using CashReseller.Contracts.DTOs;
using CashReseller.Contracts.Enums;
using System;
using System.Data.Common;

namespace CashReseller.Contracts.DTOs
{
    public class ImportLogDTO
    {
        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        /// <summary>
        /// ResllerOperator's default value is UNKNOWN, so an unset Operator reads as UNKNOWN.
        /// </summary>
        public ResllerOperator Operator { get; set; }
        public String Filename { get; set; }
        public DateTime Period { get; set; }
        public Boolean DataCleared { get; set; }
        public DateTime ImportStarted { get; set; }
        /// <summary>
        /// A null here means no time is recorded, while ImportStarted, a non-nullable DateTime,
        /// holds DateTime.MinValue when never set.
        /// </summary>
        public DateTime? Imported { get; set; }
        public DateTime? Deleted { get; set; }
        public DateTime? LastNormalized { get; set; }
        public DateTime? LastAggregated { get; set; }
        public Boolean Migrated { get; set; }
        public DateTime? MigratedDate { get; set; }
    }
}
