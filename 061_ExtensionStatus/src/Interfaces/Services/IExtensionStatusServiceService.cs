/*
 * Declares fetching a company's peer statuses as a dictionary of PeerStatusDTO keyed by string.
 */
using ExtensionStatusService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ExtensionStatus.Interfaces.Services
{
    public interface IExtensionStatusServiceService
    {
        Task<Dictionary<string, PeerStatusDTO>> GetPeerStatuses(int companyId);
    }
}
