/*
 * Declares the SIP extension state operations the screens use, working on presentation
 * SIPExtensionState rows keyed by operator id plus row id; history is fetched page by page,
 * optionally limited to one column.
 */
using SIPExtensionStates.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionStates.Interfaces.Services
{
    public interface ISIPExtensionStatesService
    {
        Task<List<SIPExtensionState>> GetSIPExtensionStates(int wlOperatorId);
        Task<SIPExtensionState> CreateSIPExtensionState(SIPExtensionState sipExtensionState);
        Task<SIPExtensionState> UpdateSIPExtensionState(SIPExtensionState sipExtensionState);
        Task DeleteSIPExtensionState(int wlOperatorId, int id);
        Task<List<string>> GetSIPExtensionStateHistoryColumnNames(int wlOperatorId, int tableRowId);
        Task<(List<SIPExtensionStateHistory>, int)> GetSIPExtensionStateHistory(int wlOperatorId, int tableRowId, int currentPage, string columnName = null);
    }
}
