/*
 * Declares asynchronous create, read, update and delete calls for a WhitelabelQuotaDTO, with reads
 * and deletes addressed by wlOperatorId; results come in ResponseDTO wrappers, and delete returns
 * the untyped form.
 */
using System.Threading.Tasks;
using CommonDTO;
using SMSGateway.Contracts.DTOs;
using static SMSGateway.Contracts.EndPoints.WhitelabelQuotaEndPoints;

namespace ApiClients.SMSGatewayAPI.Interfaces
{
    public interface IWhitelabelQuotaClient
    {
        Task<ResponseDTO<WhitelabelQuotaDTO>> GetWhitelabelQuota(int wlOperatorId);
        Task<ResponseDTO<WhitelabelQuotaDTO>> CreateWhitelabelQuota(WhitelabelQuotaDTO whitelabelQuota);
        Task<ResponseDTO<WhitelabelQuotaDTO>> UpdateWhitelabelQuota(WhitelabelQuotaDTO whitelabelQuota);
        Task<ResponseDTO> DeleteWhitelabelQuota(int wlOperatorId);
    }
}
