using SIPExtensionSystem.Contracts.DTOs;
using SIPExtensionSystem.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Interfaces.Clients
{
    /// <summary>
    /// Write and history calls for SIP extensions; the list read and phone types go through
    /// ApiClients.SIPExtensionSystemAPI.ISIPExtensionSystemClient.
    /// </summary>
    public interface ISIPExtensionSystemClient
    {
        Task<SIPExtensionDTO> CreateSIPExtension(SIPExtensionDTO sipExtension);
        Task<SIPExtensionDTO> UpdateSIPExtension(SIPExtensionDTO sipExtension);
        Task DeleteSIPExtension(int companyId, int extensionId);
        Task<List<string>> GetSIPExtensionHistoryColumnNames(int companyId, int tableRowId);

        /// <summary>
        /// Returns one page of history rows and the total page count. A null columnName asks for
        /// every column.
        /// </summary>
        Task<(List<SIPExtensionHistoryDTO>, int)> GetSIPExtensionHistory(int companyId, int tableRowId, int currentPage, string columnName = null);
    }
}
