/*
 * Adds no logic of its own: each method returns the repository's task as is, with no mapping of
 * the DTO.
 */
using System.Threading.Tasks;
using CommonDTO;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Interfaces.Repositories;
using TeamsPresence.Interfaces.Services;

namespace TeamsPresence.Services;

/// <summary>
/// Passes the company setup form's calls to the repository; the form works with the DTO itself.
/// </summary>
public class TeamsCompanyConfigurationService : ITeamsCompanyConfigurationService
{
    private readonly ITeamsCompanyConfigurationRepository repository;

    /// <summary>
    /// Autofac supplies the single repository instance registered for the interface.
    /// </summary>
    public TeamsCompanyConfigurationService(ITeamsCompanyConfigurationRepository repository)
    {
        this.repository = repository;
    }

    /// <summary>
    /// Because the method is not marked async, no state machine wraps the call; the repository's
    /// task, with its result or fault, reaches the caller directly.
    /// </summary>
    public Task<ResponseDTO<TeamsCompanyConfigurationDTO>> GetTeamsCompanyConfiguration(int companyId)
    {
        return repository.GetTeamsCompanyConfiguration(companyId);
    }

    public Task<ResponseDTO<TeamsCompanyConfigurationDTO>> CreateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration)
    {
        return repository.CreateTeamsCompanyConfiguration(configuration);
    }

    public Task<ResponseDTO<TeamsCompanyConfigurationDTO>> UpdateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration)
    {
        return repository.UpdateTeamsCompanyConfiguration(configuration);
    }
}
