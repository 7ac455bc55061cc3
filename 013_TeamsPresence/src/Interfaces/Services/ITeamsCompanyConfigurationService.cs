using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Contracts.DTOs;

namespace TeamsPresence.Interfaces.Services;

/// <summary>
/// The company's Teams synchronization setting, as the company setup form reads and saves it.
/// </summary>
public interface ITeamsCompanyConfigurationService
{
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> GetTeamsCompanyConfiguration(int companyId);
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> CreateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration);
    Task<ResponseDTO<TeamsCompanyConfigurationDTO>> UpdateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration);
}
