/*
 * Order states 1 to 4; 0, the default, has no name.
 */
namespace ContractRating.Contracts.Enums
{
    public enum OrderStatus
    {
        Open = 1,
        Waiting = 2,
        Started = 3,
        Closed = 4
    }
}
