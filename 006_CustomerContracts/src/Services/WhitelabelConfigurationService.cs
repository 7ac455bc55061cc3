/*
 * Reads and writes one whitelabel configuration per operator and converts between the
 * WhitelabelConfiguration model and its DTO with AutoMapper. Create and update map the model to a
 * DTO before calling the repository, then map the returned DTO back. Get, create and update check
 * Success first and return only the errors on failure. Delete returns the repository's response
 * unchanged.
 */
using System.Threading.Tasks;
using AutoMapper;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;

namespace CustomerContracts.Services
{
    public class WhitelabelConfigurationService : IWhitelabelConfigurationService
    {
        private readonly IWhitelabelConfigurationRepository repository;
        private readonly IMapper mapper;

        public WhitelabelConfigurationService(IWhitelabelConfigurationRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<WhitelabelConfiguration>> GetWhitelabelConfiguration(int wlOperatorId)
        {
            ResponseDTO<WhitelabelConfigurationDTO> response = await repository.GetWhitelabelConfiguration(wlOperatorId);
            if (!response.Success) return new ResponseDTO<WhitelabelConfiguration>(response.Errors);
            // Only a successful response reaches the mapper, so a failed lookup produces errors
            // and no model.
            return new ResponseDTO<WhitelabelConfiguration>(mapper.Map<WhitelabelConfiguration>(response.Data));
        }
        
        public async Task<ResponseDTO<WhitelabelConfiguration>> CreateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfiguration whitelabelConfiguration)
        {
            // The model is mapped before the repository call, so an AutoMapper mapping failure
            // throws before anything reaches the repository.
            var response = await repository.CreateWhitelabelConfiguration(wlOperatorId, mapper.Map<WhitelabelConfigurationDTO>(whitelabelConfiguration));
            if (!response.Success) return new ResponseDTO<WhitelabelConfiguration>(response.Errors);
            // The returned model comes from the repository's DTO, not from the instance passed in,
            // so it reflects what the repository returned.
            return new ResponseDTO<WhitelabelConfiguration>(mapper.Map<WhitelabelConfiguration>(response.Data));
        }
        
        public async Task<ResponseDTO<WhitelabelConfiguration>> UpdateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfiguration whitelabelConfiguration)
        {
            var response = await repository.UpdateWhitelabelConfiguration(wlOperatorId, mapper.Map<WhitelabelConfigurationDTO>(whitelabelConfiguration));
            if (!response.Success) return new ResponseDTO<WhitelabelConfiguration>(response.Errors);
            // Same two-way mapping as creation; the caller gets back a fresh model built from the
            // response.
            return new ResponseDTO<WhitelabelConfiguration>(mapper.Map<WhitelabelConfiguration>(response.Data));
        }
        
        /// <summary>
        /// Keyed by operator id alone, matching the single configuration that
        /// GetWhitelabelConfiguration returns for an operator.
        /// </summary>
        public async Task<ResponseDTO> DeleteWhitelabelConfiguration(int wlOperatorId)
        {
            return await repository.DeleteWhitelabelConfiguration(wlOperatorId);
        }
    }
}
