/*
 * Carries one call log entry: operator, company, branch, call identity, state, direction, and both
 * parties' numbers and user ids, all settable without validation.
 */
using System;

namespace ResellerSystem.Contracts.DTOs
{
    public class LorvaNoCallLogDTO
    {
        /// <summary>
        /// Id is 64-bit, unlike the Int32 ids in the other DTOs.
        /// </summary>
        public Int64 Id { get; set; }
        public Int32 WLOperatorId { get; set; }
        public Int32 CompanyId { get; set; }
        public String CallId { get; set; }
        public Int32 SequenceNumber { get; set; }
        public String BranchId { get; set; }
        /// <summary>
        /// Timestamp and Created are separate values; nothing in this type sets either.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public String State { get; set; }
        public String TerminationReason { get; set; }
        public String Direction { get; set; }
        public String LocalNumber { get; set; }
        public String LocalUserId { get; set; }
        public String DeviceType { get; set; }
        public String RemoteNumber { get; set; }
        public String RemoteUserId { get; set; }
        public DateTime Created { get; set; }
    }
}
