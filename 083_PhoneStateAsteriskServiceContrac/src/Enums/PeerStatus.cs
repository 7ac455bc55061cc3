/*
 * Six peer status values numbered 0 to 5; an unset field of this type reads as Lagged.
 */
namespace PhoneStateAsteriskService.Contracts.Events.Enums
{
    public enum PeerStatus
    {
        Lagged = 0,
        Reachable = 1,
        Registered = 2,
        Rejected = 3,
        Unreachable = 4,
        Unregistered = 5
    }
}
