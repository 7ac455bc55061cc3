/*
 * Records one rating run for a WlOperatorId: its period, the rating options it ran with, start and
 * end times, and counts of companies queued, succeeded and failed, with one RatingLogCompanyDTO
 * per company in CompanyLogs.
 */
using ContractRating.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace ContractRating.Contracts.DTOs
{

    public class RatingLogDTO
    {

        public int Id { get; set; }

        public int WlOperatorId { get; set; }

        public DateTime Period { get; set; }

        public DateTime? EndPeriod { get; set; }

        public int CompaniesQueued { get; set; }

        public int CompaniesSucceeded { get; set; }

        public int CompaniesFailed { get; set; }

        public bool RateContract { get; set; }

        public bool RateUsage { get; set; }

        public bool SplitUsage { get; set; }

        public List<SubscriptionType> RateSubscriptionTypes { get; set; }

        public string StartedBy { get; set; }

        public DateTime Started { get; set; }

        /// <summary>
        /// Null unless the run's end time has been set.
        /// </summary>
        public DateTime? Ended { get; set; }

        public bool IsDebug { get; set; }

        public List<RatingLogCompanyDTO> CompanyLogs { get; set; }
    }
}
