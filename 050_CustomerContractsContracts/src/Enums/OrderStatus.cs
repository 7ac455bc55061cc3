/*
 * Lists order states starting at 1, so a default value of 0 matches no member.
 */
namespace CustomerContracts.Contracts.Enums
{
    public enum OrderStatus
    {
        Open = 1,
        Waiting = 2,
        Started = 3,
        Closed = 4,
    }
}
