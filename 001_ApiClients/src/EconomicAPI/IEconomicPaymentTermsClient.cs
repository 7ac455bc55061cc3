/*
 * Declares asynchronous reads of payment terms for a wl: one term by its number, or the full list.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicPaymentTermsClient
    {
        Task<ResponseDTO<EconomicPaymentTerm>> GetPaymentTerm(int wl, int paymentTermsNumber);
        Task<ResponseDTO<List<EconomicPaymentTerm>>> GetPaymentTerms(int wl);

    }
}
