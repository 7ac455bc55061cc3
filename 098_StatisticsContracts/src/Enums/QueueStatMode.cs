/*
 * Numbers run without gaps from 1 to 13, and nothing is 0, so default(QueueStatMode) matches no
 * named mode.
 */
namespace Statistics.Contracts.Enums
{
    public enum QueueStatMode
    {
        Daily = 1,
        Hourly = 2,
        Weekday = 3,
        Monthly = 4,
        IncomingNumbers = 5,
        Agent = 6,
        Period = 7,
        UnansweredCalls = 8,
        AgentByDay = 9,
        UnansweredCallsWithoutFilter = 10,
        HourBasedPrWeekDay = 11,
        DNDAndPause = 12,
        IncomingCalls = 13
    }
}
