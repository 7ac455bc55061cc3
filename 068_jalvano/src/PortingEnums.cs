/*
 * Order and number-porting status values with explicit numbers. PortingStatus skips 10 and 11, so
 * its numbers must stay as written rather than be renumbered.
 */
namespace jalvano
{
    enum OrderStatus
    {
        None = 0
        , Confirmed = 1
        , Approved = 2
        , Invoiced = 3
        , Delivered = 4
    }
    enum PortingStatus
    {
        NoAction = 0
        , AwaitingConfirmation = 1
        , Confirmed = 2
        , Completed = 3
        , Cancelled = 4
        , Rejected = 5
        , Error = 6
        , ExportAwaitingConfirmation = 7
        , ExportConfirmed = 8
        , ExportCompleted = 9
        , Restarting = 12
        , AwaitingNPComplete = 13
    }
}
