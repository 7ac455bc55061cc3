using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System.Net.Http.Json;

namespace ApiClients.EconomicAPI
{
    public partial class EconomicPaymentTermsClient
    {
        /// <summary>
        /// One payment term by its number, on the route of the list with the number added, as
        /// single customers are read.
        /// </summary>
        public async Task<ResponseDTO<EconomicPaymentTerm>> GetPaymentTerm(int wl, int paymentTermsNumber)
        {
            var response = await httpClient.GetAsync($"{apiUrl}PaymentTerms/{wl}/{paymentTermsNumber}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicPaymentTerm>>();
        }
    }
}
