/*
 * Connection state carried by PeerStateEvent; NotConnected, as 0, is the default value.
 */
namespace PhoneStateAsteriskService.Contracts.Events.Enums
{
    public enum PeerState
    {
        NotConnected =  0,
        BadConnection = 1,
        Connected =     2
    }
}
