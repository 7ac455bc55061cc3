/*
 * Sends normalization requests for billing batches to the API client.
 */
using System.Threading.Tasks;
using ApiClients.TaldeFenAPI;
using CommonDTO;
using TaldeFen.Enums;

namespace GarvoMex.Services
{
    public class NormalizationService : INormalizationService
    {
        private readonly ITaldeFenClient client;

        public NormalizationService(ITaldeFenClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO> NormalizeBatch(BillingType billingType, int batchId)
        {
            // Only SALE batches are sent; any other type returns a success response without
            // calling the client.
            if(billingType == BillingType.SALE)
                return await client.NormalizeSalesData(batchId);
            return new ResponseDTO(true);
        }
    }
}
