/*
 * Declares list, create, update and remove for economic service codes, each wrapped in
 * ResponseDTO; listing and removal are scoped by wlOpeatorId, while create and update take the
 * whole DTO.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface IEconomicServiceCodeRepository
    {
        Task<ResponseDTO<List<EconomicServiceCodeDTO>>> GetServiceCodes(int wlOpeatorId);
        Task<ResponseDTO<EconomicServiceCodeDTO>> CreateServiceCode(EconomicServiceCodeDTO serviceCode);
        Task<ResponseDTO<EconomicServiceCodeDTO>> UpdateServiceCode(EconomicServiceCodeDTO serviceCode);
        Task<ResponseDTO> RemoveServiceCode(int wlOpeatorId, int id);
    }
}
