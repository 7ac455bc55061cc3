/*
 * Performs consultant list, create, update and delete calls for one operator through the
 * consultant API client. Models are mapped to ConsultantDTO before sending, and the returned DTOs
 * are mapped back to Consultant with AutoMapper. Failures return only the client's errors, and
 * delete returns the client response untouched.
 */
using Leads.Interfaces.Services;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;

namespace Leads.Services
{
    public class ConsultantService : IConsultantService
    {
        private readonly IConsultantClient client;
        private readonly IMapper mapper;

        public ConsultantService(IConsultantClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Consultant>>> GetConsultants(int wlOperatorId)
        {
            var response = await client.GetConsultants(wlOperatorId);
            if (!response.Success)
            {
                return new ResponseDTO<List<Consultant>>(response.Errors);
            }

            return new ResponseDTO<List<Consultant>>(mapper.Map<List<Consultant>>(response.Data));
        }
        public async Task<ResponseDTO<Consultant>> CreateConsultant(int wlOperatorId, Consultant consultant)
        {
            // The operator id is passed as a separate argument beside the mapped DTO rather than
            // being read from the consultant.
            var response = await client.CreateConsultant(wlOperatorId, mapper.Map<ConsultantDTO>(consultant));
            if (!response.Success)
            {
                return new ResponseDTO<Consultant>(response.Errors);
            }

            // The result is built from response.Data, so the caller receives the server's version
            // of the consultant, not the object it passed in.
            return new ResponseDTO<Consultant>(mapper.Map<Consultant>(response.Data));
        }
        public async Task<ResponseDTO<Consultant>> UpdateConsultant(int wlOperatorId, Consultant consultant)
        {
            var response = await client.UpdateConsultant(wlOperatorId, mapper.Map<ConsultantDTO>(consultant));
            if (!response.Success)
            {
                return new ResponseDTO<Consultant>(response.Errors);
            }

            return new ResponseDTO<Consultant>(mapper.Map<Consultant>(response.Data));
        }
        public async Task<ResponseDTO> DeleteConsultant(int wlOperatorId, int id)
        {
            // Delete needs no mapping, so Success and Errors reach the caller exactly as the
            // client produced them.
            var response = await client.DeleteConsultant(wlOperatorId, id);
            return response;
        }
    }
}
