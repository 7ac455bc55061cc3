using SIPExtensionSystem.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPExtensionSystem.Interfaces.Services
{
    /// <summary>
    /// Extension reads, writes and history for the SIP extension screens; implemented by
    /// SIPExtensionSystemService.
    /// </summary>
    public interface ISIPExtensionSystemService
    {
        Task<List<SIPExtension>> GetSIPExtensions(int companyId);
        Task<SIPExtension> CreateSIPExtension(SIPExtension sipExtension);
        Task<SIPExtension> UpdateSIPExtension(SIPExtension sipExtension);
        Task DeleteSIPExtension(int companyId, int extensionId);
        Task<List<string>> GetSIPExtensionHistoryColumnNames(int companyId, int tableRowId);

        /// <summary>
        /// One page of history rows and the page count. A null columnName asks for every column.
        /// </summary>
        Task<(List<SIPExtensionHistory> Data, int maxPage)> GetSIPExtensionHistory(int companyId, int tableRowId, int currentPage, string columnName = null);
        Task<List<SIPExtensionHistory>> GetSIPExtensionOldHistory(int tableRowId);
        Task<List<KeyValuePair<string, string>>> GetPhoneTypes();
    }
}
