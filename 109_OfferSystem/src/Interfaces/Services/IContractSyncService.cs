/*
 * Syncs an operator's active contract asynchronously, optionally naming a contract id; both
 * overloads return a plain ResponseDTO.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace OfferSystem.Interfaces.Services
{
    public interface IContractSyncService
    {
        Task<ResponseDTO> SyncActiveContract(int wlOperatorId);
        Task<ResponseDTO> SyncActiveContract(int wlOperatorId, int contractId);
    }
}
