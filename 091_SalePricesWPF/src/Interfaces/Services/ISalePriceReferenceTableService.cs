/*
 * Declares asynchronous list, fetch-by-id, create, update and delete calls for sale-price
 * reference tables. Each returns a ResponseDTO; delete carries no payload, while create and update
 * return a table.
 */
using CommonDTO;
using SalePricesWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SalePricesWPF.Interfaces.Services
{
    public interface ISalePriceReferenceTableService
    {
        Task<ResponseDTO<List<SalePriceReferenceTable>>> GetSalePriceReferenceTables();
        Task<ResponseDTO<SalePriceReferenceTable>> GetSalePriceReferenceTable(int id);
        Task<ResponseDTO<SalePriceReferenceTable>> CreateSalePriceReferenceTable(SalePriceReferenceTable dto);
        Task<ResponseDTO<SalePriceReferenceTable>> UpdateSalePriceReferenceTable(SalePriceReferenceTable dto);
        Task<ResponseDTO> DeleteSalePriceReferenceTable(int id);
    }
}
