/*
 * Declares the service-level counterpart of the economic service code repository, which works with
 * EconomicServiceCode models instead of DTOs for create, update and the listed result.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IEconomicServiceCodeService
    {
        Task<ResponseDTO<List<EconomicServiceCode>>> GetServiceCodes(int wlOpeatorId);
        Task<ResponseDTO<EconomicServiceCode>> CreateServiceCode(EconomicServiceCode serviceCode);
        Task<ResponseDTO<EconomicServiceCode>> UpdateServiceCode(EconomicServiceCode serviceCode);
        Task<ResponseDTO> RemoveServiceCode(int wlOpeatorId, int id);
    }
}
