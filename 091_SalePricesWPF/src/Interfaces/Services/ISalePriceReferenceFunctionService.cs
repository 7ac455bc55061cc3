/*
 * Declares asynchronous list, fetch-by-id, create, update and delete calls for sale-price
 * reference functions. Each returns a ResponseDTO; delete carries no payload, while create and
 * update return a function.
 */
using CommonDTO;
using SalePricesWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SalePricesWPF.Interfaces.Services
{
    public interface ISalePriceReferenceFunctionService
    {
        Task<ResponseDTO<List<SalePriceReferenceFunction>>> GetSalePriceReferenceFunctions();
        Task<ResponseDTO<SalePriceReferenceFunction>> GetSalePriceReferenceFunction(int id);
        Task<ResponseDTO<SalePriceReferenceFunction>> CreateSalePriceReferenceFunction(SalePriceReferenceFunction dto);
        Task<ResponseDTO<SalePriceReferenceFunction>> UpdateSalePriceReferenceFunction(SalePriceReferenceFunction dto);
        Task<ResponseDTO> DeleteSalePriceReferenceFunction(int id);
    }
}
