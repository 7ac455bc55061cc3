/*
 * Declares asynchronous create, read, update and delete calls for SalePriceReferenceFunctionDTO
 * records. No operator or company id is passed, and single entries are addressed by their own
 * integer id, with results wrapped in ResponseDTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface ISalePriceReferenceFunctionClient
    {
        Task<ResponseDTO<List<SalePriceReferenceFunctionDTO>>> GetSalePriceReferenceFunctions();
        Task<ResponseDTO<SalePriceReferenceFunctionDTO>> GetSalePriceReferenceFunction(int id);
        Task<ResponseDTO<SalePriceReferenceFunctionDTO>> CreateSalePriceReferenceFunction(SalePriceReferenceFunctionDTO dto);
        Task<ResponseDTO<SalePriceReferenceFunctionDTO>> UpdateSalePriceReferenceFunction(SalePriceReferenceFunctionDTO dto);
        Task<ResponseDTO> DeleteSalePriceReferenceFunction(int id);
    }
}
