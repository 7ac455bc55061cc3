using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using DDI.Presentation;

namespace DDI.Interfaces
{
    public interface IHistoryService
    {
        /// <summary>Paging arguments of -1 ask for the whole history.</summary>
        Task<PagedResponseDTO<List<DDIHistory>>> GetDDIHistory(int companyID, int ddiID, int pageNumber = -1, int pageSize = -1);
    }
}
