using SIPExtensionStates.Models;
using SIPExtensionSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionStates.Interfaces.Clients
{
    /// <summary>
    /// Write and history calls for SIP extension states; the read of the list goes through
    /// ApiClients.SIPExtensionSystemAPI.ISIPExtensionStateClient.
    /// </summary>
    public interface ISIPExtensionStatesClient
    {
        Task<SIPExtensionStateDTO> CreateSIPExtensionState(SIPExtensionStateDTO sipExtensionState);
        Task<SIPExtensionStateDTO> UpdateSIPExtensionState(SIPExtensionStateDTO sipExtensionState);
        Task DeleteSIPExtensionState(int wlOperatorId, int id);
        Task<List<string>> GetSIPExtensionStateHistoryColumnNames(int wlOperatorId, int tableRowId);

        /// <summary>
        /// Returns one page of history rows and the total page count. A null columnName asks for
        /// every column.
        /// </summary>
        Task<(List<SIPExtensionStateHistoryDTO>, int)> GetSIPExtensionStateHistory(int wlOperatorId, int tableRowId, int currentPage, string columnName = null);
    }
}
