/*
 * Numbers the porting states from 1 to 11 with explicit values and leaves 0 unassigned, so a
 * default PortingStatuses value matches no member.
 */
namespace DDIService.Contracts.Enums
{
    public enum PortingStatuses
    {
        DDIService_PortingStatuses_Waiting_Accept = 1,
        DDIService_PortingStatuses_Acceptet = 2,
        DDIService_PortingStatuses_Completed = 3,
        DDIService_PortingStatuses_Regretted = 4,
        DDIService_PortingStatuses_Cancelled = 5,
        DDIService_PortingStatuses_Failed = 6,
        /// <summary>
        /// Members 7 to 9 repeat the names of members 1 to 3 with an OutGoing prefix.
        /// </summary>
        DDIService_PortingStatuses_OutGoing_Waiting_Accept = 7,
        DDIService_PortingStatuses_OutGoing_Acceptet = 8,
        DDIService_PortingStatuses_OutGoing_Completed = 9,
        DDIService_PortingStatuses_Restarting = 10,
        DDIService_PortingStatuses_Waiting_NPCompleted = 11,
    }
}
