/*
 * Reads, creates, updates and deletes a company's configuration through
 * ICompanyConfigurationRepository. Models are mapped to CompanyConfigurationDTO on the way in, and
 * repository data is mapped back to CompanyConfiguration on the way out. A failed response
 * short-circuits to an error-only response before any mapping. Delete passes through unchanged.
 */
using AutoMapper;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Interfaces.Services;
using CustomerContracts.Model;
using System;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class CompanyConfigurationService : ICompanyConfigurationService
    {
        private readonly ICompanyConfigurationRepository repository;
        private readonly IMapper mapper;

        public CompanyConfigurationService(ICompanyConfigurationRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<CompanyConfiguration>> GetCompanyConfiguration(int companyId)
        {

            var response = await repository.GetCompanyConfiguration(companyId);

            // A failed lookup returns just the errors, so response.Data is not mapped when the
            // call did not succeed.
            if (!response.Success)
            {
                return new ResponseDTO<CompanyConfiguration>(response.Errors);
            }

            return new ResponseDTO<CompanyConfiguration>(mapper.Map<CompanyConfiguration>(response.Data));
        }

        public async Task<ResponseDTO<CompanyConfiguration>> CreateCompanyConfiguration(int companyId, CompanyConfiguration CompanyConfiguration)
        {
            // The companyId travels separately from the mapped DTO. The caller's model is sent as
            // a CompanyConfigurationDTO, and the saved record that comes back in response.Data is
            // mapped into a new model.
            var response = await repository.CreateCompanyConfiguration(companyId, mapper.Map<CompanyConfigurationDTO>(CompanyConfiguration));

            if (!response.Success)
            {
                return new ResponseDTO<CompanyConfiguration>(response.Errors);
            }

            return new ResponseDTO<CompanyConfiguration>(mapper.Map<CompanyConfiguration>(response.Data));
        }

        public async Task<ResponseDTO<CompanyConfiguration>> UpdateCompanyConfiguration(int companyId, CompanyConfiguration CompanyConfiguration)
        {
            // Same flow as create: map the model in, check Success, then map the returned record
            // back out.
            var response = await repository.UpdateCompanyConfiguration(companyId, mapper.Map<CompanyConfigurationDTO>(CompanyConfiguration));

            if (!response.Success)
            {
                return new ResponseDTO<CompanyConfiguration>(response.Errors);
            }

            return new ResponseDTO<CompanyConfiguration>(mapper.Map<CompanyConfiguration>(response.Data));
        }

        public async Task<ResponseDTO> DeleteCompanyConfiguration(int companyId)
        {
            return await repository.DeleteCompanyConfiguration(companyId);
        }
    }
}
