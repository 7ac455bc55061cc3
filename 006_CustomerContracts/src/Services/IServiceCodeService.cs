/*
 * Declares one call returning every service code, unfiltered, in a ResponseDTO list.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using CommonDTO;
using ContractRating.Contracts.DTOs;

namespace CustomerContracts.Services
{
    public interface IServiceCodeService
    {
        Task<ResponseDTO<List<ServiceCodeDTO>>> GetServiceCodes();
    }
}
