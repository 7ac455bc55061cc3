using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;

namespace ApiClients.CompanyFinancialsAPI
{
    public partial class CompanyTransferClient
    {
        /// <summary>
        /// Updates a record that has an Id and creates one that has none.
        /// </summary>
        public async Task<CompanyTransferDTO> SaveCompanyTransferInfo(CompanyTransferDTO companyTransferInfo)
        {
            if (companyTransferInfo.Id != 0)
            {
                return await UpdateCompanyTransferInfo(companyTransferInfo);
            }

            return await CreateCompanyTransferInfo(companyTransferInfo);
        }

        /// <summary>
        /// Deletes on the same route the record is read from.
        /// </summary>
        public async Task DeleteCompanyTransferInfo(int wloperatorId, int companyId)
        {
            var url = $"{baseUrl}CompanyTransfer/{wloperatorId}/{companyId}";

            var result = await client.DeleteAsync(url);
            await HelperMethods.ProcessResponse(result);
        }
    }
}
