/*
 * Forwards the request for the service-code list to the repository and passes its response back
 * unchanged, errors included.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using CommonDTO;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Repositories;
namespace CustomerContracts.Services
{
    public class ServiceCodeService : IServiceCodeService
    {
        private readonly IServiceCodeRepository repository;
        
        public ServiceCodeService(IServiceCodeRepository repository)
        {
            this.repository = repository;
        }
        public async Task<ResponseDTO<List<ServiceCodeDTO>>> GetServiceCodes()
        {
             // Awaits and returns the same ResponseDTO that the repository produced.
             return await repository.GetServiceCodes();
        }
    }
}
