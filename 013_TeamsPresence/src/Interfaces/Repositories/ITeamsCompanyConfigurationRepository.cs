/*
 * Declares a get by company id, plus create and update calls that each send the whole DTO and
 * return a configuration DTO in a ResponseDTO.
 */
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Contracts.DTOs;

namespace TeamsPresence.Interfaces.Repositories;

public interface ITeamsCompanyConfigurationRepository
{
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> GetTeamsCompanyConfiguration(int companyId);
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> CreateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration);
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> UpdateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration);
}
