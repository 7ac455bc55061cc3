/*
 * Declares one asynchronous fetch of SupportDataDTO for a wlOperatorId, wrapped in ResponseDTO.
 */
using System.Threading.Tasks;
using CommonDTO;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface ISupportDataClient
    {
        Task<ResponseDTO<SupportDataDTO>> GetSupportData(int wlOperatorId);
    }
}
