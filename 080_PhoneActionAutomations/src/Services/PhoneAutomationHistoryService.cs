/*
 * Read-only service that fetches phone automation history from the API client, either for a whole
 * company or for one automation of one employee. It maps the returned DTO list into
 * PhoneAutomationHistory objects with AutoMapper. When the client reports failure, it returns a
 * response carrying only the client's errors, without mapping.
 */
using ApiClients.PhoneAutomationAPI.Interfaces;
using AutoMapper;
using PhoneActionAutomations.Interfaces.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using PhoneActionAutomations.Presentations;
using PhoneActionsHandler.Contracts.DTOs;

namespace PhoneActionAutomations.Services
{
    public class PhoneAutomationHistoryService : IPhoneAutomationHistoryService
    {
        private readonly IPhoneAutomationHistoryClient client;
        private readonly IMapper mapper;
        public PhoneAutomationHistoryService(IPhoneAutomationHistoryClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// Company-wide history: on success the whole DTO list is mapped; on failure the errors
        /// pass through.
        /// </summary>
        public async Task<ResponseDTO<List<PhoneAutomationHistory>>> GetPhoneAutomationHistories(int companyId)
        {
            var response = await client.GetPhoneAutomationHistories(companyId);
            if (!response.Success) return new ResponseDTO<List<PhoneAutomationHistory>>(response.Errors);
            return new ResponseDTO<List<PhoneAutomationHistory>>(mapper.Map<List<PhoneAutomationHistory>>(response.Data));
        }

        /// <summary>
        /// History for one automation needs company, employee and automation id together; the
        /// failure handling matches the company-wide overload.
        /// </summary>
        public async Task<ResponseDTO<List<PhoneAutomationHistory>>> GetPhoneAutomationHistories(int companyId, int employeeId, int phoneAutomationId)
        {
            var response = await client.GetPhoneAutomationHistories(companyId, employeeId, phoneAutomationId);
            if (!response.Success) return new ResponseDTO<List<PhoneAutomationHistory>>(response.Errors);
            return new ResponseDTO<List<PhoneAutomationHistory>>(mapper.Map<List<PhoneAutomationHistory>>(response.Data));
        }
    }
}
