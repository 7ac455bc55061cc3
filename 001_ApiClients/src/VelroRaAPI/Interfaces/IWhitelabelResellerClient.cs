/*
 * Declares asynchronous create, read, update and delete calls for a WhitelabelResellerDTO, each
 * addressed by wlOperatorId alone; results come in ResponseDTO, with the untyped form for delete.
 */
using CommonDTO;
using VelroRaSystem.Contracts.DTOs;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI.Interfaces
{
    public interface IWhitelabelResellerClient
    {
        Task<ResponseDTO<WhitelabelResellerDTO>> GetWhitelabelReseller(int wlOperatorId);
        Task<ResponseDTO<WhitelabelResellerDTO>> CreateWhitelabelReseller(int wlOperatorId, WhitelabelResellerDTO whitelabelReseller);
        Task<ResponseDTO<WhitelabelResellerDTO>> UpdateWhitelabelReseller(int wlOperatorId, WhitelabelResellerDTO whitelabelReseller);
        Task<ResponseDTO> DeleteWhitelabelReseller(int wlOperatorId);
    }
}
