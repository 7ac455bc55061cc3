/*
 * Implicit values run from zero to four, with None as the default.
 */
namespace ErpService.Contracts.Enums
{
    public enum StatisticsAPIModes
    {
        None,
        CDR,
        Queue,
        Event,
        Survey
    }
}
