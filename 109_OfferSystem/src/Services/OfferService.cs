/*
 * Connects the offer API client to the presentation layer for offers scoped by operator, company
 * and order. Create and update map the incoming OfferDetail to OfferDetailDTO, await the client,
 * and return only its Errors when Success is false. Otherwise they map the returned DTO back into
 * OfferDetail, and reads follow the same check-then-map path. Download, status change and delete
 * hand the client's response straight back. The class keeps no state beyond the injected client
 * and mapper.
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
    public class OfferService : IOfferService
    {
        private readonly IOfferClient client;
        private readonly IMapper mapper;

        public OfferService(IOfferClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// The list overloads differ only in scope, with the second adding orderId. List items map
        /// to the Offer type, while single reads and writes use OfferDetail.
        /// </summary>
        public async Task<ResponseDTO<List<Offer>>> GetOffers(int wlOperatorId, int companyId)
        {
            ResponseDTO<List<OfferDTO>> response = await client.GetOffers(wlOperatorId, companyId);
            if (!response.Success)
            {
                return new ResponseDTO<List<Offer>>(response.Errors);
            }

            return new ResponseDTO<List<Offer>>(mapper.Map<List<Offer>>(response.Data));
        }

        public async Task<ResponseDTO<List<Offer>>> GetOffers(int wlOperatorId, int companyId, int orderId)
        {
            ResponseDTO<List<OfferDTO>> response = await client.GetOffers(wlOperatorId, companyId, orderId);
            if (!response.Success)
            {
                return new ResponseDTO<List<Offer>>(response.Errors);
            }

            return new ResponseDTO<List<Offer>>(mapper.Map<List<Offer>>(response.Data));
        }

        public async Task<ResponseDTO<OfferDetail>> GetOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            ResponseDTO<OfferDetailDTO> response = await client.GetOffer(wlOperatorId, companyId, orderId, id);
            if (!response.Success)
            {
                return new ResponseDTO<OfferDetail>(response.Errors);
            }

            return new ResponseDTO<OfferDetail>(mapper.Map<OfferDetail>(response.Data));
        }

        /// <summary>
        /// Returns the client's MemoryStream response unchanged; nothing here reads or disposes the
        /// stream.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> DownloadOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            return await client.DownloadOffer(wlOperatorId, companyId, orderId, id);
        }

        /// <summary>
        /// The DTO the client returns is mapped back, not the caller's input. The caller therefore
        /// gets whatever the client produced.
        /// </summary>
        public async Task<ResponseDTO<OfferDetail>> CreateOffer(int wlOperatorId, int companyId, int orderId, OfferDetail offer)
        {
            ResponseDTO<OfferDetailDTO> response = await client.CreateOffer(wlOperatorId, companyId, orderId, mapper.Map<OfferDetailDTO>(offer));
            if (!response.Success)
            {
                return new ResponseDTO<OfferDetail>(response.Errors);
            }

            return new ResponseDTO<OfferDetail>(mapper.Map<OfferDetail>(response.Data));
        }

        /// <summary>
        /// Follows the same path as CreateOffer but uses the client's update call. No separate
        /// offer id is passed, so the target depends only on the data in the mapped DTO.
        /// </summary>
        public async Task<ResponseDTO<OfferDetail>> UpdateOffer(int wlOperatorId, int companyId, int orderId, OfferDetail offer)
        {
            ResponseDTO<OfferDetailDTO> response = await client.UpdateOffer(wlOperatorId, companyId, orderId, mapper.Map<OfferDetailDTO>(offer));
            if (!response.Success)
            {
                return new ResponseDTO<OfferDetail>(response.Errors);
            }

            return new ResponseDTO<OfferDetail>(mapper.Map<OfferDetail>(response.Data));
        }

        public async Task<ResponseDTO> UpdateOfferStatus(int wlOperatorId, int companyId, int orderId, int id, int newStatusId)
        {
            // newStatusId is forwarded as a plain int and not checked against any list of
            // statuses.
            return await client.UpdateOfferStatus(wlOperatorId, companyId, orderId, id, newStatusId);
        }

        public async Task<ResponseDTO> DeleteOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            // The client's untyped response is returned as is, with no mapping step.
            return await client.DeleteOffer(wlOperatorId, companyId, orderId, id);
        }
    }
}
