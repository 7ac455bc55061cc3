/*
 * Adapts the offer-contract API client to the presentation layer. Each read or create call awaits
 * the client and checks Success. On success AutoMapper turns the OfferContractDTO data into
 * OfferContract objects; on failure only the client's Errors are placed in a response of the
 * presentation type. Resend, void and download hand the client's response back untouched, since
 * there is no DTO to convert. Apart from the injected client and mapper the class keeps no state,
 * so its calls need no set order.
 */
using ApiClients.OfferAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Interfaces.Services;
using OfferSystem.Presentations;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace OfferSystem.Services
{
    public class OfferContractService : IOfferContractService
    {
        /// <summary>
        /// Every method makes exactly one call on this client and builds its result from that
        /// call's response.
        /// </summary>
        private readonly IOfferContractClient client;
        /// <summary>
        /// Used only on success paths, to turn DTOs returned by the client into presentation
        /// models.
        /// </summary>
        private readonly IMapper mapper;

        public OfferContractService(IOfferContractClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// The three overloads narrow the same query: operator only here, then operator and
        /// company, then operator, company and offer.
        /// </summary>
        public async Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId)
        {
            ResponseDTO<List<OfferContractDTO>> response = await client.GetOfferContracts(wlOperatorId);
            // When the call fails, Data is never passed to the mapper; only the client's Errors go
            // into the new response.
            if (!response.Success)
            {
                return new ResponseDTO<List<OfferContract>>(response.Errors);
            }

            // AutoMapper maps the list item by item, so three OfferContractDTO items come back as
            // three OfferContract items in the same order.
            return new ResponseDTO<List<OfferContract>>(mapper.Map<List<OfferContract>>(response.Data));
        }

        public async Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId, int companyId)
        {
            ResponseDTO<List<OfferContractDTO>> response = await client.GetOfferContracts(wlOperatorId, companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<OfferContract>>(response.Errors);
            }

            return new ResponseDTO<List<OfferContract>>(mapper.Map<List<OfferContract>>(response.Data));
        }

        public async Task<ResponseDTO<List<OfferContract>>> GetOfferContracts(int wlOperatorId, int companyId, int offerId)
        {
            ResponseDTO<List<OfferContractDTO>> response = await client.GetOfferContracts(wlOperatorId, companyId, offerId);
            if (!response.Success)
            {
                return new ResponseDTO<List<OfferContract>>(response.Errors);
            }

            return new ResponseDTO<List<OfferContract>>(mapper.Map<List<OfferContract>>(response.Data));
        }

        public async Task<ResponseDTO<OfferContract>> GetOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            ResponseDTO<OfferContractDTO> response = await client.GetOfferContract(wlOperatorId, companyId, offerId, id);
            if (!response.Success)
            {
                return new ResponseDTO<OfferContract>(response.Errors);
            }

            return new ResponseDTO<OfferContract>(mapper.Map<OfferContract>(response.Data));
        }

        /// <summary>
        /// The incoming CreateOfferContractDTO goes to the client without mapping; only the
        /// contract the client returns is mapped back.
        /// </summary>
        public async Task<ResponseDTO<OfferContract>> CreateOfferContract(int wlOperatorId, int companyId, int offerId, CreateOfferContractDTO dto)
        {
            ResponseDTO<OfferContractDTO> response = await client.CreateOfferContract(wlOperatorId, companyId, offerId, dto);
            if (!response.Success)
            {
                return new ResponseDTO<OfferContract>(response.Errors);
            }

            return new ResponseDTO<OfferContract>(mapper.Map<OfferContract>(response.Data));
        }

        /// <summary>
        /// Passes through: the client's untyped ResponseDTO is returned as received, so its Success
        /// and Errors reach the caller unchanged.
        /// </summary>
        public async Task<ResponseDTO> ResendOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            return await client.ResendOfferContract(wlOperatorId, companyId, offerId, id);
        }

        public async Task<ResponseDTO> VoidOfferContract(int wlOperatorId, int companyId, int offerId, int id, string reason)
        {
            // The reason text is not checked here; a null or empty reason reaches the client as
            // given.
            return await client.VoidOfferContract(wlOperatorId, companyId, offerId, id, reason);
        }

        /// <summary>
        /// The MemoryStream comes straight from the client. Nothing here reads, rewinds or disposes
        /// it.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> DownloadSignedOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            return await client.DownloadSignedOfferContract(wlOperatorId, companyId, offerId, id);
        }
    }
}
