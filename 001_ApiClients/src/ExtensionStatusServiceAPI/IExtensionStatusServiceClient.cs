using ExtensionStatusService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.ExtensionStatusServiceAPI
{
    /// <summary>
    /// Client contract for the extension status service.
    /// </summary>
    public interface IExtensionStatusServiceClient
    {
        /// <summary>
        /// The company's peer statuses, keyed by extension number.
        /// </summary>
        Task<Dictionary<string, PeerStatusDTO>> GetPeerStatuses(int companyId);
    }
}
