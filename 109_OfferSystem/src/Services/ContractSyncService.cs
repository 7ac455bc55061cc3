/*
 * Forwards requests to sync the active contract to the API client, either for an operator or for
 * one of its contracts. Each call returns the client's untyped response unchanged; nothing is
 * mapped and no state is kept.
 */
using System;
using System.Threading.Tasks;

using ApiClients.OfferAPI.Interfaces;

using CommonDTO;
using OfferSystem.Interfaces.Services;

namespace OfferSystem.Services
{
    public class ContractSyncService : IContractSyncService
    {
        private readonly IContractSyncClient client;

        public ContractSyncService(IContractSyncClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO> SyncActiveContract(int wlOperatorId)
        {
            var response = await client.SyncActiveContract(wlOperatorId);

            return response;
        }

        public async Task<ResponseDTO> SyncActiveContract(int wlOperatorId, int contractId)
        {
            var response = await client.SyncActiveContract(wlOperatorId, contractId);

            return response;
        }
    }
}
