/*
 * Manages economic service codes for an operator through IEconomicServiceCodeRepository,
 * converting between the EconomicServiceCode model and EconomicServiceCodeDTO with AutoMapper.
 * Every call checks the repository's Success flag first and, on failure, returns a new response
 * holding only the errors. On success, the methods that return data map it back to model form.
 */
using AutoMapper;
using CommonDTO;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class EconomicServiceCodeService : IEconomicServiceCodeService
    {
        private readonly IEconomicServiceCodeRepository repository;
        private readonly IMapper mapper;

        public EconomicServiceCodeService(IEconomicServiceCodeRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<EconomicServiceCode>>> GetServiceCodes(int wlOpeatorId)
        {
            var response = await repository.GetServiceCodes(wlOpeatorId);

            if (!response.Success)
            {
                return new ResponseDTO<List<EconomicServiceCode>>(response.Errors);
            }

            return new ResponseDTO<List<EconomicServiceCode>>(mapper.Map<List<EconomicServiceCode>>(response.Data));
        }

        public async Task<ResponseDTO<EconomicServiceCode>> CreateServiceCode(EconomicServiceCode serviceCode)
        {
            // The model is mapped to a DTO before the call and the stored record is mapped back,
            // so the caller receives what the repository returned rather than its own object.
            var response = await repository.CreateServiceCode(mapper.Map<EconomicServiceCodeDTO>(serviceCode));

            if (!response.Success)
            {
                return new ResponseDTO<EconomicServiceCode>(response.Errors);
            }

            return new ResponseDTO<EconomicServiceCode>(mapper.Map<EconomicServiceCode>(response.Data));
        }

        public async Task<ResponseDTO<EconomicServiceCode>> UpdateServiceCode(EconomicServiceCode serviceCode)
        {
            var response = await repository.UpdateServiceCode(mapper.Map<EconomicServiceCodeDTO>(serviceCode));

            if (!response.Success)
            {
                return new ResponseDTO<EconomicServiceCode>(response.Errors);
            }

            return new ResponseDTO<EconomicServiceCode>(mapper.Map<EconomicServiceCode>(response.Data));
        }

        /// <summary>
        /// A failure is rebuilt as a fresh ResponseDTO carrying just the errors, while success
        /// returns the repository's response object itself.
        /// </summary>
        public async Task<ResponseDTO> RemoveServiceCode(int wlOpeatorId, int id)
        {
            var response = await repository.RemoveServiceCode(wlOpeatorId, id);

            if (!response.Success)
            {
                return new ResponseDTO(response.Errors);
            }

            return response;
        }
    }
}
