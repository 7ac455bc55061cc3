/*
 * Numbers the six CDR report kinds explicitly from 1, so the default value 0 names no report kind.
 */
namespace Statistics.Enums
{
    public enum CDRReportType
    {
        ConcurrentCalls = 1,
        NumberOfCalls = 2,
        CallDuration = 3,
        TotalAgentData = 4,
        InboundCalls = 5,
        MobileCDR = 6,
    }
}
