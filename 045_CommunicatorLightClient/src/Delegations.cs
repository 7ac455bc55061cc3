/*
 * Declares two parameterless delegate types, one for connect and one for disconnect notifications.
 */
namespace Communicator.Light.Client
{
    public class Delegations
    {
        public delegate void OnConnected();

        public delegate void OnDisconnected();
    }
}
