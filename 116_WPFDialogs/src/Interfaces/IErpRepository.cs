using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WPFDialogs.Interfaces
{
    /// <summary>
    /// Reads a table row's edit history from the ERP service; implemented by ErpRepository.
    /// </summary>
    public interface IErpRepository
    {
        Task<List<DataHistoryDTO>> GetDataHistory(string tableName, int tableRowId);
    }
}
