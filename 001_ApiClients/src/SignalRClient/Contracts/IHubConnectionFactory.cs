/*
 * Declares an asynchronous factory that yields a SignalR HubConnection for a hub URL, with an
 * optional logger.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace ApiClients.SignalRClient.Contracts
{
    public interface IHubConnectionFactory
    {
        Task<HubConnection> GetHubConnection(string hubUrl, ILogger logger = null);
    }
}
