/*
 * Async create, read, update and delete for a white-label operator's contract configuration, each
 * result wrapped in a ResponseDTO. Get and Delete find the configuration by operator id alone,
 * while Create and Update take only the DTO.
 */
using CommonDTO;
using OfferSystem.Presentations;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services
{
    public interface IContractConfigurationService
    {
        Task<ResponseDTO<WhitelabelContractConfig>> GetWhitelabelContractConfig(int wlOperatorId);
        Task<ResponseDTO<WhitelabelContractConfig>> CreateWhitelabelContractConfig(WhitelabelContractConfig dto);
        Task<ResponseDTO<WhitelabelContractConfig>> UpdateWhitelabelContractConfig(WhitelabelContractConfig dto);
        Task<ResponseDTO> DeleteWhitelabelContractConfig(int wlOperatorId);
    }
}
