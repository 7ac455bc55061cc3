/*
 * Order lifecycle states numbered 0 to 4, with UNKNOWN as the default value 0.
 */
namespace Butterfly.Contracts.Enums
{
    public enum OrderStatus
    {
        UNKNOWN = 0,
        OPEN = 1,
        WAITING_FOR_REPLY = 2,
        STARTED = 3,
        CLOSED = 4
    }
}
