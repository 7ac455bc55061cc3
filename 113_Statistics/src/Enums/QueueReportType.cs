/*
 * Lists twelve queue report kinds without explicit values, so each takes its position counted from
 * zero, and reordering them changes their numeric values.
 */
namespace Statistics.Enums
{
    public enum QueueReportType
    {
        Daily,
        Hourly,
        WeekDay,
        Monthly,
        Incoming_Numbers,
        Agent,
        Period,
        Unanswered_Calls,
        Agent_by_Day,
        Unanswered_Calls_Without_filter,
        Hour_based_pr_weekday,
        Incoming_Numbers_without_grouping
    }
}
