/*
 * FIXNET is 0, so an unset TeleStatisticType reads as FIXNET.
 */
namespace Statistics.Contracts.Enums
{
    public enum TeleStatisticType
    {
        FIXNET = 0,
        MOBILE = 1,
        BROADBAND = 2,
    }
}
