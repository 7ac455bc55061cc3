/*
 * Declares SyncActiveContract per operator, optionally with a contractId, returning the
 * non-generic ResponseDTO.
 */
using CommonDTO;

namespace ApiClients.OfferAPI.Interfaces;

public interface IContractSyncClient
{
    Task<ResponseDTO> SyncActiveContract(int wlOperatorId);
    Task<ResponseDTO> SyncActiveContract(int wlOperatorId, int contractId);
}
