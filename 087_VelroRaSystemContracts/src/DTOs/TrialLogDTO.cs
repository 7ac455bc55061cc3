/*
 * Records, per WLOperatorId, an active and an expired amount, plus the last run time and the
 * creation time.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class TrialLogDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ActiveAmount { get; set; }
        public int ExpiredAmount { get; set; }
        public DateTime LastRunTime { get; set; }
        public DateTime Created { get; set; }
    }
}
