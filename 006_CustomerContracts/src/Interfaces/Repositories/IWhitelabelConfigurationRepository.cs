/*
 * Declares create, read, update and delete of a whitelabel configuration, with every call keyed by
 * operator id alone, so each operator addresses a single configuration. Results come wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using System.Threading.Tasks;
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.Interfaces.Repositories
{
    public interface IWhitelabelConfigurationRepository
    {
        Task<ResponseDTO<WhitelabelConfigurationDTO>> GetWhitelabelConfiguration(int wlOperatorId);
        Task<ResponseDTO<WhitelabelConfigurationDTO>> CreateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfigurationDTO whitelabelConfiguration);
        Task<ResponseDTO<WhitelabelConfigurationDTO>> UpdateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfigurationDTO whitelabelConfiguration);
        Task<ResponseDTO> DeleteWhitelabelConfiguration(int wlOperatorId);
    }
}
