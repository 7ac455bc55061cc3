/*
 * Loads an operator's fields and the change history of one field through the field API client. It
 * maps the results into presentation Field and FieldHistory lists with AutoMapper, and passes the
 * client's errors on when a call fails.
 */
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Services
{
    public class FieldService : IFieldService
    {
        private readonly IFieldClient client;
        private readonly IMapper mapper;

        public FieldService(IFieldClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Field>>> GetFields(int wlOperatorId)
        {
            var response = await client.GetFields(wlOperatorId);
            if (!response.Success)
            {
                return new ResponseDTO<List<Field>>(response.Errors);
            }

            return new ResponseDTO<List<Field>>(mapper.Map<List<Field>>(response.Data));
        }

        public async Task<ResponseDTO<List<FieldHistory>>> GetFieldHistories(int wlOperatorId, int fieldId)
        {
            // FieldHistoryViewModel calls this with the field's WLOperatorId and Id, and the
            // returned list feeds its filter entries and grid.
            var response = await client.GetHistories(wlOperatorId, fieldId);
            if (!response.Success)
            {
                return new ResponseDTO<List<FieldHistory>>(response.Errors);
            }

            return new ResponseDTO<List<FieldHistory>>(mapper.Map<List<FieldHistory>>(response.Data));
        }
    }
}
