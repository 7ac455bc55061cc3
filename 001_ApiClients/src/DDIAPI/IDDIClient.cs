/*
 * Contract for a company's DDI records: fetch one or all, create, update, delete, move a list of
 * IDs to a companyID, and page through one record's history. It also covers ShowHiddenNumbersOff
 * for a company.
 */
using static ApiClients.DDIAPI.DDIClient;
using CommonDTO;


namespace ApiClients.DDIAPI;

    public interface IDDIClient
    {
        Task<ResponseDTO<List<DDIDTO>?>> MoveDDI(List<int> ddiIDs, int companyID);
        Task<ResponseDTO<DDIDTO?>> GetDDI(int companyID, int ddiID);
        Task<ResponseDTO<List<DDIDTO>?>> GetDDIs(int companyID);

        /// <summary>
        /// pageNumber and pageSize both default to -1 when the caller omits them.
        /// </summary>
        Task<PagedResponseDTO<List<DDIHistoryDTO>?>> GetDDIHistory(int companyID,
            int ddiID,
            int pageNumber = -1,
            int pageSize = -1);
        Task<ResponseDTO<DDIDTO?>> CreateDDI(DDIDTO ddi);
        Task<ResponseDTO<DDIDTO?>> UpdateDDI(DDIDTO ddi);
        Task<ResponseDTO> DeleteDDI(int companyID, int ddiID);
        Task<ResponseDTO> ShowHiddenNumbersOff(int companyId);
    }
