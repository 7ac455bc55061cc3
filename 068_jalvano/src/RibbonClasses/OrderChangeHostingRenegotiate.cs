/*
 * Donor approval status, decision and reschedule-reason values for hosting renegotiation. Each is
 * numbered from 1, so the default 0 matches no member.
 */
using jalvoTra;

namespace jalvano.RibbonClasses
{
    internal enum OCHDonorApprovalStatus
    {
        Waiting = 1,
        ToBeProcessed = 2,
        Success = 3,
        Error = 4,
    }

    internal enum OCHDonorApprovalStateType
    {
        Undecided = 1,
        Accepted = 2,
        Rejected = 3
    }

    internal enum OCHDonorRescheduleReason
    {
        TooEarly = 1,
        TerminationPeriodIsViolated = 2,
        ContractPeriodIsViolated = 3,
        DateMovedDueToExcessiveLoad = 4
    }
}
