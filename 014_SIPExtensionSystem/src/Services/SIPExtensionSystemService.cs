/*
 * Bridges the SIP extension screens and the backend by mapping presentation models to DTOs and
 * back with AutoMapper, so each model and DTO pair used here needs a configured map. Listing
 * extensions and phone types goes through the shared client. Create, update, delete and the paged
 * change history go through the private client. Older history comes from the ERP repository
 * instead. GetPhoneTypes builds the same blank-first, description-sorted pair list as the state
 * service, keyed by phone type name.
 */
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using ErpService.Contracts.DTO;
using SIPExtensionSystem.Contracts.DTOs;
using SIPExtensionSystem.Interfaces.Services;
using SIPExtensionSystem.Presentation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;

namespace SIPExtensionSystem.Services
{
    public class SIPExtensionSystemService : ISIPExtensionSystemService
    {
        /// <summary>
        /// The shared client serves extension listing and phone types.
        /// </summary>
        private readonly ISIPExtensionSystemClient sharedClient;
        /// <summary>
        /// The private client handles writes and the paged history.
        /// </summary>
        private readonly Interfaces.Clients.ISIPExtensionSystemClient privateClient;
        /// <summary>
        /// The ERP repository is used only for the older history query.
        /// </summary>
        private readonly IErpRepository oldHistoryClient;
        private readonly IMapper mapper;

        public SIPExtensionSystemService(
            ISIPExtensionSystemClient sharedClient,
            Interfaces.Clients.ISIPExtensionSystemClient privateClient,
            IErpRepository oldHistoryClient,
            IMapper mapper)
        {
            this.sharedClient = sharedClient;
            this.privateClient = privateClient;
            this.oldHistoryClient = oldHistoryClient;
            this.mapper = mapper;
        }

        public async Task<List<SIPExtension>> GetSIPExtensions(int companyId)
        {
            // The true flag is passed to the client unchanged, and its meaning lives in the
            // client.
            List<SIPExtensionDTO> result = await sharedClient.GetSIPExtensions(companyId, true);
            return mapper.Map<List<SIPExtension>>(result);
        }

        public async Task<SIPExtension> CreateSIPExtension(SIPExtension sipExtension)
        {
            // The returned model is mapped from the DTO the client sends back, not from the
            // argument, so callers should use the result.
            SIPExtensionDTO result = await privateClient.CreateSIPExtension(mapper.Map<SIPExtensionDTO>(sipExtension));
            return mapper.Map<SIPExtension>(result);
        }

        public async Task<SIPExtension> UpdateSIPExtension(SIPExtension sipExtension)
        {
            SIPExtensionDTO result = await privateClient.UpdateSIPExtension(mapper.Map<SIPExtensionDTO>(sipExtension));
            return mapper.Map<SIPExtension>(result);
        }

        public async Task DeleteSIPExtension(int companyId, int extensionId)
        {
            // Nothing is returned, so the caller learns of a failure only through an exception
            // from the client.
            await privateClient.DeleteSIPExtension(companyId, extensionId);
        }

        public async Task<List<string>> GetSIPExtensionHistoryColumnNames(
            int companyId,
            int tableRowId)
        {
            // The column names are returned as the client gives them, with no mapping, sorting or
            // blank entry added.
            var result = await privateClient.GetSIPExtensionHistoryColumnNames(
                companyId, tableRowId);
            return result;
        }

        /// <summary>
        /// Returns one page of history rows together with the highest page number, which the caller
        /// can use to bound paging.
        /// </summary>
        public async Task<(List<SIPExtensionHistory> Data, int maxPage)>
            GetSIPExtensionHistory(
                int companyId,
                int tableRowId,
                int currentPage,
                string columnName = null)
        {
            // When columnName is null it is passed through as-is; how the client filters on it is
            // up to the client.
            var result = await privateClient.GetSIPExtensionHistory(
                companyId, tableRowId, currentPage, columnName);
            List<SIPExtensionHistory> data =
                mapper.Map<List<SIPExtensionHistory>>(result.Item1);
            // Item2 of the client result is handed back unchanged as maxPage.
            return (data, result.Item2);
        }

        public async Task<List<SIPExtensionHistory>> GetSIPExtensionOldHistory(int tableRowId)
        {
            // The table name "SIPExtensions" and the row id select the records, and no company id
            // is passed, unlike the newer history call.
            List<DataHistoryDTO> result = await oldHistoryClient.GetDataHistory(
                "SIPExtensions", tableRowId);
            var data = mapper.Map<List<SIPExtensionHistory>>(result);
            return data;
        }

        public async Task<List<KeyValuePair<string, string>>> GetPhoneTypes()
        {
            List<PhoneTypeSimpleDTO> result = await sharedClient.GetPhoneTypesSimple();
            List<KeyValuePair<string, string>> data = new List<KeyValuePair<string, string>>();
            // The null key is the "no phone type" choice, shown as an empty description.
            data.Add(new KeyValuePair<string, string>(null, ""));

            foreach (PhoneTypeSimpleDTO dtd in result)
            {
                data.Add(new KeyValuePair<string, string>(dtd.Name, dtd.Description));
            }

            // The sort is by description, so the blank entry comes first and the phone types
            // follow alphabetically.
            data = data.OrderBy(x => x.Value).ToList();

            return data;
        }
    }
}
