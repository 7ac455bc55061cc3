/*
 * Lets callers list, create, update and delete placeholders, and fetch example values for them.
 * Typed calls map Placeholder to PlaceholderDTO where needed, await the client, and return only
 * the Errors on failure. On success they map the returned DTO back into Placeholder. The example
 * lookup and delete return the client's response unchanged. PlaceholderDTO is always named as
 * Contracts.DTOs.PlaceholderDTO, because this file has no using for OfferSystem.Contracts.DTOs.
 * That partial name resolves against the enclosing OfferSystem namespace.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Services
{
    public class PlaceholderService : IPlaceholderService
    {
        private readonly IPlaceholderClient client;
        private readonly IMapper mapper;

        public PlaceholderService(IPlaceholderClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Placeholder>>> GetPlaceholders()
        {
            // The mapper is reached only when Success is true; a failed call passes on its Errors
            // alone.
            ResponseDTO<List<Contracts.DTOs.PlaceholderDTO>> response = await client.GetPlaceholders();

            if (!response.Success)
            {
                return new ResponseDTO<List<Placeholder>>(response.Errors);
            }

            return new ResponseDTO<List<Placeholder>>(mapper.Map<List<Placeholder>>(response.Data));
        }

        /// <summary>
        /// The key-value pairs are returned exactly as the client gives them, with no mapping step.
        /// The operator, company and employee ids are forwarded unchanged.
        /// </summary>
        public async Task<ResponseDTO<List<KeyValuePair<string, string>>>> GetPlaceholdersExample(int wlOperatorId, int companyId, int employeeId)
        {
            return await client.GetPlaceholdersExample(wlOperatorId, companyId, employeeId);
        }

        public async Task<ResponseDTO<Placeholder>> CreatePlaceholder(Placeholder placeholder)
        {
            // The caller's Placeholder is mapped to the DTO before the call, and the created DTO
            // that comes back is mapped in turn.
            ResponseDTO<Contracts.DTOs.PlaceholderDTO> response = await client.CreatePlaceholder(mapper.Map<Contracts.DTOs.PlaceholderDTO>(placeholder));

            if (!response.Success)
            {
                return new ResponseDTO<Placeholder>(response.Errors);
            }

            return new ResponseDTO<Placeholder>(mapper.Map<Placeholder>(response.Data));
        }

        public async Task<ResponseDTO<Placeholder>> UpdatePlaceholder(Placeholder placeholder)
        {
            // No id argument is taken, so the placeholder to update is identified only by the
            // mapped DTO.
            ResponseDTO<Contracts.DTOs.PlaceholderDTO> response = await client.UpdatePlaceholder(mapper.Map<Contracts.DTOs.PlaceholderDTO>(placeholder));

            if (!response.Success)
            {
                return new ResponseDTO<Placeholder>(response.Errors);
            }

            return new ResponseDTO<Placeholder>(mapper.Map<Placeholder>(response.Data));
        }

        public async Task<ResponseDTO> DeletePlaceholder(int id)
        {
            // Passes the client's untyped response through unchanged.
            return await client.DeletePlaceholder(id);
        }
    }
}
