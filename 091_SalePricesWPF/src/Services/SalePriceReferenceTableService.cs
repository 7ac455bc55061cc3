/*
 * Adapts the reference-table API client for the WPF layer. Each call forwards to the client, then
 * turns a failed response into a new ResponseDTO carrying only its Errors, and a successful one
 * into SalePriceReferenceTable wrappers around the returned DTOs. Create and update send the
 * wrapper's Data and return a fresh wrapper built from the client's result, not the one passed in,
 * while delete passes the client's response back unchanged.
 */
using ApiClients.SalePricesAPI.Interfaces;
using SalePricesWPF.Interfaces.Services;
using SalePricesWPF.Presentations;
using CommonDTO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SalePricesWPF.Services
{
    public class SalePriceReferenceTableService : ISalePriceReferenceTableService
    {
        private readonly ISalePriceReferenceTableClient client;

        public SalePriceReferenceTableService(ISalePriceReferenceTableClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO<List<SalePriceReferenceTable>>> GetSalePriceReferenceTables()
        {
            var response = await client.GetSalePriceReferenceTables();

            // On failure Data is never read, so the caller gets the errors and no list.
            if (!response.Success)
                return new ResponseDTO<List<SalePriceReferenceTable>>(response.Errors);

            // Relies on Data being non-null whenever Success is true, since Select throws on a
            // null source; the list keeps the client's order.
            var data = response.Data.Select(x => new SalePriceReferenceTable(x)).ToList();

            return new ResponseDTO<List<SalePriceReferenceTable>>(data);
        }

        public async Task<ResponseDTO<SalePriceReferenceTable>> GetSalePriceReferenceTable(int id)
        {
            var response = await client.GetSalePriceReferenceTable(id);

            if (!response.Success)
                return new ResponseDTO<SalePriceReferenceTable>(response.Errors);

            return new ResponseDTO<SalePriceReferenceTable>(new SalePriceReferenceTable(response.Data));
        }

        public async Task<ResponseDTO<SalePriceReferenceTable>> CreateSalePriceReferenceTable(SalePriceReferenceTable dto)
        {

            // Only dto.Data reaches the client, so anything held on the wrapper alone is not sent.
            var response = await client.CreateSalePriceReferenceTable(dto.Data);

            if (!response.Success)
                return new ResponseDTO<SalePriceReferenceTable>(response.Errors);

            return new ResponseDTO<SalePriceReferenceTable>(new SalePriceReferenceTable(response.Data));
        }

        public async Task<ResponseDTO<SalePriceReferenceTable>> UpdateSalePriceReferenceTable(SalePriceReferenceTable dto)
        {
            var response = await client.UpdateSalePriceReferenceTable(dto.Data);

            if (!response.Success)
                return new ResponseDTO<SalePriceReferenceTable>(response.Errors);

            return new ResponseDTO<SalePriceReferenceTable>(new SalePriceReferenceTable(response.Data));
        }

        public async Task<ResponseDTO> DeleteSalePriceReferenceTable(int id)
        {
            return await client.DeleteSalePriceReferenceTable(id);
        }
    }
}
