/*
 * Lets the presentation layer list, create, update and delete offer statuses. Each typed call maps
 * OfferStatus to OfferStatusDTO where needed and awaits the client. It returns only the Errors
 * when Success is false, and otherwise maps the returned DTO back. Delete passes the client's
 * response through. None of these calls takes an operator or company id.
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
    public class OfferStatusService : IOfferStatusService
    {
        private readonly IOfferStatusClient client;
        private readonly IMapper mapper;

        public OfferStatusService(IOfferStatusClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<OfferStatus>>> GetOfferStatuses()
        {
            ResponseDTO<List<OfferStatusDTO>> result = await client.GetOfferStatuses();

            if (!result.Success)
            {
                return new ResponseDTO<List<OfferStatus>>(result.Errors);
            }

            return new ResponseDTO<List<OfferStatus>>(mapper.Map<List<OfferStatus>>(result.Data));
        }

        /// <summary>
        /// The parameter shares the type's name. In expressions OfferStatus means the argument,
        /// while in type positions such as ResponseDTO&lt;OfferStatus&gt; it still means the
        /// presentation type.
        /// </summary>
        public async Task<ResponseDTO<OfferStatus>> CreateOfferStatus(OfferStatus OfferStatus)
        {
            ResponseDTO<OfferStatusDTO> result = await client.CreateOfferStatus(mapper.Map<OfferStatusDTO>(OfferStatus));

            if (!result.Success)
            {
                return new ResponseDTO<OfferStatus>(result.Errors);
            }

            return new ResponseDTO<OfferStatus>(mapper.Map<OfferStatus>(result.Data));
        }

        public async Task<ResponseDTO<OfferStatus>> UpdateOfferStatus(OfferStatus OfferStatus)
        {
            // There is no id argument, so which status is updated is decided by the mapped DTO
            // alone.
            ResponseDTO<OfferStatusDTO> result = await client.UpdateOfferStatus(mapper.Map<OfferStatusDTO>(OfferStatus));

            if (!result.Success)
            {
                return new ResponseDTO<OfferStatus>(result.Errors);
            }

            return new ResponseDTO<OfferStatus>(mapper.Map<OfferStatus>(result.Data));
        }

        public async Task<ResponseDTO> DeleteOfferStatus(int id)
        {
            // The id is forwarded unchecked, and the client's response is returned unchanged.
            return await client.DeleteOfferStatus(id);
        }
    }
}
