using System.Threading.Tasks;

namespace Communicator.Light.Client.Interfaces.Clients
{
    public interface IAuthenticationClient
    {
        /// <summary>
        /// The token that opens the websocket connections, or null when none was given.
        /// </summary>
        Task<string> Authenticate();
    }
}
