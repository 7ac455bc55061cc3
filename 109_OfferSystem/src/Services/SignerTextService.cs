/*
 * Manages signer texts per operator by wrapping the signer-text API client. Read, create and
 * update await the client and check Success. On failure they return only the client's Errors; on
 * success they map SignerTextDTO results into SignerText with AutoMapper. Create and update first
 * map the caller's SignerText to a DTO. Delete hands back the client's response untouched. The
 * class keeps no state beyond the injected client and mapper.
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
    public class SignerTextService : ISignerTextService
    {
        private readonly ISignerTextClient client;
        private readonly IMapper mapper;

        public SignerTextService(ISignerTextClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// Lists every signer text the client returns for one operator. AutoMapper maps the items
        /// one by one, keeping their count and order.
        /// </summary>
        public async Task<ResponseDTO<List<SignerText>>> GetSignerTexts(int wlOperatorId)
        {
            ResponseDTO<List<SignerTextDTO>> response = await client.GetSignerTexts(wlOperatorId);
            if (!response.Success)
            {
                return new ResponseDTO<List<SignerText>>(response.Errors);
            }

            return new ResponseDTO<List<SignerText>>(mapper.Map<List<SignerText>>(response.Data));
        }

        /// <summary>
        /// Fetches a single text by operator and id, and maps it only when the call succeeded.
        /// </summary>
        public async Task<ResponseDTO<SignerText>> GetSignerText(int wlOperatorId, int id)
        {
            ResponseDTO<SignerTextDTO> response = await client.GetSignerText(wlOperatorId, id);
            if (!response.Success)
            {
                return new ResponseDTO<SignerText>(response.Errors);
            }

            return new ResponseDTO<SignerText>(mapper.Map<SignerText>(response.Data));
        }

        public async Task<ResponseDTO<SignerText>> CreateSignerText(int wlOperatorId, SignerText signerText)
        {
            // The operator id goes alongside the mapped DTO. The response is built from the
            // client's returned DTO, not from the caller's signerText.
            ResponseDTO<SignerTextDTO> response = await client.CreateSignerText(wlOperatorId, mapper.Map<SignerTextDTO>(signerText));
            if (!response.Success)
            {
                return new ResponseDTO<SignerText>(response.Errors);
            }

            return new ResponseDTO<SignerText>(mapper.Map<SignerText>(response.Data));
        }

        public async Task<ResponseDTO<SignerText>> UpdateSignerText(int wlOperatorId, SignerText signerText)
        {
            // No separate text id is passed, so the target of the update depends on the mapped DTO
            // together with the operator id.
            ResponseDTO<SignerTextDTO> response = await client.UpdateSignerText(wlOperatorId, mapper.Map<SignerTextDTO>(signerText));
            if (!response.Success)
            {
                return new ResponseDTO<SignerText>(response.Errors);
            }

            return new ResponseDTO<SignerText>(mapper.Map<SignerText>(response.Data));
        }

        public async Task<ResponseDTO> DeleteSignerText(int wlOperatorId, int id)
        {
            // Both ids are forwarded without checks, and the client's response is returned as
            // received.
            return await client.DeleteSignerText(wlOperatorId, id);
        }
    }
}
