/*
 * The service-side counterpart of the whitelabel configuration repository. It is keyed by operator
 * id and deals in the WhitelabelConfiguration model rather than its DTO, with each result wrapped
 * in a ResponseDTO.
 */
using CommonDTO;
using CustomerContracts.Model;
using System.Threading.Tasks;

namespace CustomerContracts.Interfaces.Services
{
    public interface IWhitelabelConfigurationService
    {
        Task<ResponseDTO<WhitelabelConfiguration>> GetWhitelabelConfiguration(int wlOperatorId);
        Task<ResponseDTO<WhitelabelConfiguration>> CreateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfiguration whitelabelConfiguration);
        Task<ResponseDTO<WhitelabelConfiguration>> UpdateWhitelabelConfiguration(int wlOperatorId, WhitelabelConfiguration whitelabelConfiguration);
        Task<ResponseDTO> DeleteWhitelabelConfiguration(int wlOperatorId);
    }
}
