/*
 * Reads and updates leads through the lead client, always for the FOCUS_TM external type, and maps
 * the results into presentation Lead and LeadHistory objects with AutoMapper. Each method makes
 * one client call and passes the client's errors through unchanged when the call fails. GetLead
 * reuses the list call with an id filter and turns an empty result into its own error.
 */
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Leads.Services
{
    public class LeadService : ILeadService
    {
        private readonly ILeadClient client;
        private readonly IMapper mapper;

        public LeadService(ILeadClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Lead>>> GetLeads(int wlOperatorId)
        {
            // A null filter asks for all leads of the operator for the FOCUS_TM type.
            var response = await client.GetLeads(wlOperatorId, LeadSystem.Contracts.Enums.ExternalType.FOCUS_TM, null);

            // Did the request succeed
            if (!response.Success)
            {
                // A failed call returns the client's errors without touching response.Data.
                return new ResponseDTO<List<Lead>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<Lead>>(mapper.Map<List<Lead>>(response.Data));
        }

        public async Task<ResponseDTO<Lead>> GetLead(int wlOperatorId, int leadId)
        {
            // Filters on Id equal to leadId as text, so 7 becomes Value "7"; if several rows
            // match, only the first is mapped and returned.
            LeadFilter filter = new LeadFilter { Filters = new List<LeadFilterValue>() { new LeadFilterValue { Field = "Id", Operator = "eq", Value = leadId.ToString() } } };
            var response = await client.GetLeads(wlOperatorId, LeadSystem.Contracts.Enums.ExternalType.FOCUS_TM, filter);

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<Lead>(response.Errors);
            }

            // Did we find a record
            if(response.Data.Count == 0)
            {
                // An empty match is reported as error code 1 with "Lead not found" rather than as
                // a null Lead.
                return new ResponseDTO<Lead>(new ErrorDTO(1, "Lead not found"));
            }

            // Return the response
            return new ResponseDTO<Lead>(mapper.Map<Lead>(response.Data.First()));
        }

        public async Task<ResponseDTO<List<LeadHistory>>> GetLeadHistories(int wlOperatorId, int leadId)
        {
            // History for the lead as a whole; no external type or field id is passed.
            var response = await client.GetHistories(wlOperatorId, leadId);

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<List<LeadHistory>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<LeadHistory>>(mapper.Map<List<LeadHistory>>(response.Data));
        }

        public async Task<ResponseDTO<List<Lead>>> UpdateLeads(int wlOperatorId, List<Lead> leads)
        {
            // The whole list is mapped in one step, and the reply list is mapped back, so the
            // caller gets the leads as the server returned them.
            List<LeadSystem.Contracts.DTOs.LeadDTO> dtos = mapper.Map<List<LeadSystem.Contracts.DTOs.LeadDTO>>(leads);

            var response = await client.UpdateLeads(wlOperatorId, LeadSystem.Contracts.Enums.ExternalType.FOCUS_TM, dtos);

            // Did the request succeed
            if (!response.Success)
            {
                // Any failure returns only the errors, so none of the list comes back as updated.
                return new ResponseDTO<List<Lead>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<Lead>>(mapper.Map<List<Lead>>(response.Data));
        }
    }
}
