/*
 * Forwards the list, get, create, update and delete calls for reference functions to the API
 * client, converting between the client's data objects and SalePriceReferenceFunction
 * presentations. Each read or write method checks Success first. On failure it returns a new
 * response carrying only the client's errors; on success it wraps the returned data. Writes send
 * the presentation's Data property to the client, and the object the client sends back, not the
 * one passed in, becomes the returned presentation.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using SalePricesWPF.Interfaces.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SalePricesWPF.Presentations;

namespace SalePricesWPF.Services
{
    public class SalePriceReferenceFunctionService : ISalePriceReferenceFunctionService
    {
        private readonly ISalePriceReferenceFunctionClient client;

        public SalePriceReferenceFunctionService(ISalePriceReferenceFunctionClient client)
        {
            this.client = client;
        }

        #region Interface Methods

        public async Task<ResponseDTO<List<SalePriceReferenceFunction>>> GetSalePriceReferenceFunctions()
        {
            var response = await client.GetSalePriceReferenceFunctions();
            if (!response.Success)
            {
                return new ResponseDTO<List<SalePriceReferenceFunction>>(response.Errors);
            }

            // Each item in the list becomes its own presentation, so an empty list yields an empty
            // list.
            return new ResponseDTO<List<SalePriceReferenceFunction>>(response.Data.Select(x =>
                {
                    return new SalePriceReferenceFunction(x);
                }).ToList());
        }

        public async Task<ResponseDTO<SalePriceReferenceFunction>> GetSalePriceReferenceFunction(int id)
        {
            var response = await client.GetSalePriceReferenceFunction(id);
            if (!response.Success)
            {
                return new ResponseDTO<SalePriceReferenceFunction>(response.Errors);
            }

            return new ResponseDTO<SalePriceReferenceFunction>(new SalePriceReferenceFunction(response.Data));
        }

        public async Task<ResponseDTO<SalePriceReferenceFunction>> CreateSalePriceReferenceFunction(SalePriceReferenceFunction dto)
        {
            // Only the wrapped Data is sent and the caller's dto is not updated, so callers should
            // use the returned presentation, which reflects what the client sent back.
            var response = await client.CreateSalePriceReferenceFunction(dto.Data);
            if (!response.Success)
            {
                return new ResponseDTO<SalePriceReferenceFunction>(response.Errors);
            }

            return new ResponseDTO<SalePriceReferenceFunction>(new SalePriceReferenceFunction(response.Data));
        }

        public async Task<ResponseDTO<SalePriceReferenceFunction>> UpdateSalePriceReferenceFunction(SalePriceReferenceFunction dto)
        {
            var response = await client.UpdateSalePriceReferenceFunction(dto.Data);
            if (!response.Success)
            {
                return new ResponseDTO<SalePriceReferenceFunction>(response.Errors);
            }

            return new ResponseDTO<SalePriceReferenceFunction>(new SalePriceReferenceFunction(response.Data));
        }

        public async Task<ResponseDTO> DeleteSalePriceReferenceFunction(int id)
        {
            var response = await client.DeleteSalePriceReferenceFunction(id);

            // Delete has no payload to convert, so the client's response is returned as is, errors
            // included.
            return response;
        }

        #endregion Interface Methods
    }
}
