/*
 * Peer connection states numbered by declaration order: NotConnected 0, BadConnection 1, Connected
 * 2.
 */
namespace ExtensionStatusService.Contracts.Enums
{
    public enum PeerState
    {
        NotConnected,
        BadConnection,
        Connected
    }
}
