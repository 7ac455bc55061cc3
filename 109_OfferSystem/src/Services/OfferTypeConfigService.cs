/*
 * Lists, saves and deletes offer type configurations for a given operator. List and save await the
 * client and return only the Errors when Success is false. Otherwise they map OfferTypeConfigDTO
 * results into OfferTypeConfig. Delete returns the client's response untouched.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OfferSystem.Services
{
    public class OfferTypeConfigService : IOfferTypeConfigService
    {
        private readonly IOfferTypeConfigClient client;
        private readonly IMapper mapper;

        public OfferTypeConfigService(IOfferTypeConfigClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<OfferTypeConfig>>> GetOfferTypeConfigs(int wlOperatorId)
        {
            ResponseDTO<List<OfferTypeConfigDTO>> response = await client.GetOfferTypeConfigs(wlOperatorId);
            if (!response.Success)
            {
                return new ResponseDTO<List<OfferTypeConfig>>(response.Errors);
            }

            return new ResponseDTO<List<OfferTypeConfig>>(mapper.Map<List<OfferTypeConfig>>(response.Data));
        }

        public async Task<ResponseDTO<OfferTypeConfig>> CreateOrUpdateOfferTypeConfig(int wlOperatorId, OfferTypeConfig config)
        {
            // Create and update share one client call, and nothing here chooses between them. The
            // config is mapped to a DTO and sent with the operator id, and whatever the client
            // returns is mapped back.
            ResponseDTO<OfferTypeConfigDTO> response = await client.CreateOrUpdateOfferTypeConfig(wlOperatorId, mapper.Map<OfferTypeConfigDTO>(config));
            if (!response.Success)
            {
                return new ResponseDTO<OfferTypeConfig>(response.Errors);
            }

            return new ResponseDTO<OfferTypeConfig>(mapper.Map<OfferTypeConfig>(response.Data));
        }

        public async Task<ResponseDTO> DeleteOfferTypeConfig(int wlOperatorId, int id)
        {
            // Both ids are forwarded without checks, and the client's response is returned as
            // received.
            return await client.DeleteOfferTypeConfig(wlOperatorId, id);
        }
    }
}
