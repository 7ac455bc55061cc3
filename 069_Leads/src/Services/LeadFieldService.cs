/*
 * Fetches and updates the fields of one lead, and reads a field's change history, through the lead
 * field client, turning its DTOs into presentation objects with AutoMapper. Each method makes one
 * client call. When the call fails, it returns the client's errors unchanged; otherwise it maps
 * the data.
 */
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Services
{
    /// <summary>
    /// Wraps the lead field client and maps its results into presentation objects; every call is
    /// scoped to the FOCUS_TM external type except the history lookup.
    /// </summary>
    public class LeadFieldService : ILeadFieldService
    {
        private readonly ILeadFieldClient client;
        private readonly IMapper mapper;

        /// <summary>
        /// Both dependencies are stored as given, and every method uses the same client and mapper.
        /// </summary>
        public LeadFieldService(ILeadFieldClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<LeadField>>> GetLeadFields(int wlOperatorId, int leadId)
        {
            // Filters on LeadId equal to the given id as text; e.g. leadId 42 becomes Field
            // "LeadId", Operator "eq", Value "42".
            LeadFilter filter = new LeadFilter { Filters = new List<LeadFilterValue>() { new LeadFilterValue { Field = "LeadId", Operator = "eq", Value = leadId.ToString() } } };
            var response = await client.GetLeadFields(wlOperatorId, LeadSystem.Contracts.Enums.ExternalType.FOCUS_TM, filter);

            // Did the request succeed
            if (!response.Success)
            {
                // On failure only the errors are carried over, and nothing from response.Data is
                // mapped.
                return new ResponseDTO<List<LeadField>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<LeadField>>(mapper.Map<List<LeadField>>(response.Data));
        }

        public async Task<ResponseDTO<List<LeadFieldHistory>>> GetHistories(int wlOperatorId, int leadId, int fieldId)
        {
            // History is keyed by the lead id and the field id together.
            var response = await client.GetHistories(wlOperatorId, leadId, fieldId);

            // Did the request succeed
            if (!response.Success)
            {
                return new ResponseDTO<List<LeadFieldHistory>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<LeadFieldHistory>>(mapper.Map<List<LeadFieldHistory>>(response.Data));
        }

        public async Task<ResponseDTO<List<LeadField>>> UpdateLeads(int wlOperatorId, int leadId, Lead lead)
        {
            // The whole Lead is mapped to one LeadDTO and sent for leadId; the reply is the lead's
            // field list, not the lead itself.
            LeadSystem.Contracts.DTOs.LeadDTO dto = mapper.Map<LeadSystem.Contracts.DTOs.LeadDTO>(lead);

            var response = await client.UpdateLeadFields(wlOperatorId, LeadSystem.Contracts.Enums.ExternalType.FOCUS_TM, leadId, dto);

            // Did the request succeed
            if (!response.Success)
            {
                // A failed update returns only the errors, so the caller gets no field list back.
                return new ResponseDTO<List<LeadField>>(response.Errors);
            }

            // Return the response
            return new ResponseDTO<List<LeadField>>(mapper.Map<List<LeadField>>(response.Data));
        }
    }
}
