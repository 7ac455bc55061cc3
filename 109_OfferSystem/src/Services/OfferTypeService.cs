/*
 * Gives the presentation layer list, create, update and delete operations on offer types. These
 * calls take no operator id. Typed calls map OfferType to OfferTypeDTO before the client call, and
 * on failure return only the client's Errors. On success they map the returned DTO back into
 * OfferType. Delete passes the client's response straight through.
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
    public class OfferTypeService : IOfferTypeService
    {
        private readonly IOfferTypeClient client;
        private readonly IMapper mapper;

        public OfferTypeService(IOfferTypeClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<OfferType>>> GetOfferTypes()
        {
            ResponseDTO<List<OfferTypeDTO>> result = await client.GetOfferTypes();

            if (!result.Success)
            {
                return new ResponseDTO<List<OfferType>>(result.Errors);
            }

            // The mapper runs only after Success is confirmed, so a failed call never builds a
            // list.
            return new ResponseDTO<List<OfferType>>(mapper.Map<List<OfferType>>(result.Data));
        }

        public async Task<ResponseDTO<OfferType>> CreateOfferType(OfferType offerType)
        {
            // The result is built from the client's returned DTO, not from the caller's offerType.
            ResponseDTO<OfferTypeDTO> result = await client.CreateOfferType(mapper.Map<OfferTypeDTO>(offerType));

            if (!result.Success)
            {
                return new ResponseDTO<OfferType>(result.Errors);
            }

            return new ResponseDTO<OfferType>(mapper.Map<OfferType>(result.Data));
        }

        public async Task<ResponseDTO<OfferType>> UpdateOfferType(OfferType offerType)
        {
            // No separate id is passed, so the target of the update comes from the mapped DTO.
            ResponseDTO<OfferTypeDTO> result = await client.UpdateOfferType(mapper.Map<OfferTypeDTO>(offerType));

            if (!result.Success)
            {
                return new ResponseDTO<OfferType>(result.Errors);
            }

            return new ResponseDTO<OfferType>(mapper.Map<OfferType>(result.Data));
        }

        public async Task<ResponseDTO> DeleteOfferType(int id)
        {
            // Passes through with no mapping; the caller reads Success and Errors directly from
            // the client's response.
            return await client.DeleteOfferType(id);
        }

    }
}
