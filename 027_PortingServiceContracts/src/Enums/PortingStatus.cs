/*
 * Status codes for a porting, including export states, with NoAction as 0 and so the default.
 */
namespace PortingService.Contracts.Enums
{
    public enum PortingStatus
    {
        NoAction = 0,
        AwaitingConfirmation = 1,
        Confirmed = 2,
        Completed = 3,
        Cancelled = 4,
        Rejected = 5,
        Error = 6,
        ExportAwaitingConfirmation = 7,
        ExportConfirmed = 8,
        ExportCompleted = 9,
        /// <summary>
        /// Values jump from 9 to 12, leaving 10 and 11 unassigned.
        /// </summary>
        Restarting = 12,
        AwaitingNPComplete = 13
    }
}
