/*
 * Declares one call returning all service codes in a ResponseDTO list, with no operator or company
 * filter.
 */
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public interface IServiceCodeRepository
    {
        Task<CommonDTO.ResponseDTO<System.Collections.Generic.List<ServiceCodeDTO>>> GetServiceCodes();
    }
}
