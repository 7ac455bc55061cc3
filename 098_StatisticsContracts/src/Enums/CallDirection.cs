/*
 * Values start at 1, so default(CallDirection) is 0 and matches no name.
 */
namespace Statistics.Contracts.Enums
{
    public enum CallDirection
    {
        INCOMING = 1,
        OUTGOING = 2,
        INTERNAL = 3,
    }
}
