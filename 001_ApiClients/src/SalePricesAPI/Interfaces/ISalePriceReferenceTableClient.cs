/*
 * Declares asynchronous create, read, update and delete calls for SalePriceReferenceTableDTO
 * records without any operator or company scope; single entries are addressed by their own integer
 * id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface ISalePriceReferenceTableClient
    {
        Task<ResponseDTO<List<SalePriceReferenceTableDTO>>> GetSalePriceReferenceTables();
        Task<ResponseDTO<SalePriceReferenceTableDTO>> GetSalePriceReferenceTable(int id);
        Task<ResponseDTO<SalePriceReferenceTableDTO>> CreateSalePriceReferenceTable(SalePriceReferenceTableDTO dto);
        Task<ResponseDTO<SalePriceReferenceTableDTO>> UpdateSalePriceReferenceTable(SalePriceReferenceTableDTO dto);
        /// <summary>
        /// Deletion returns the untyped ResponseDTO rather than the removed table.
        /// </summary>
        Task<ResponseDTO> DeleteSalePriceReferenceTable(int id);
    }
}
