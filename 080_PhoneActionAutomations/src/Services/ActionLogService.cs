/*
 * Read-only service that asks the action log API client for all logs of a company, the logs of one
 * employee, or a single log. Each successful reply is turned into ActionLog presentation objects
 * with AutoMapper. A failed reply comes back as a response holding only the client's errors, and
 * no mapping is attempted.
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
    public class ActionLogService : IActionLogService
    {
        private readonly IActionLogClient client;
        private readonly IMapper mapper;
        /// <summary>
        /// The client and mapper arrive through the constructor and are kept for every call;
        /// neither is checked for null here.
        /// </summary>
        public ActionLogService(IActionLogClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<ActionLog>>> GetActionLogs(int companyId)
        {
            var response = await client.GetActionLogs(companyId);
            // Failure is checked before mapping, so response.Data is never mapped when Success is
            // false.
            if (!response.Success) return new ResponseDTO<List<ActionLog>>(response.Errors);
            return new ResponseDTO<List<ActionLog>>(mapper.Map<List<ActionLog>>(response.Data));
        }

        /// <summary>
        /// Same flow as the company-wide overload, with the list narrowed to one employee by the
        /// client call.
        /// </summary>
        public async Task<ResponseDTO<List<ActionLog>>> GetActionLogs(int companyId, int employeeId)
        {
            var response = await client.GetActionLogs(companyId, employeeId);
            if (!response.Success) return new ResponseDTO<List<ActionLog>>(response.Errors);
            return new ResponseDTO<List<ActionLog>>(mapper.Map<List<ActionLog>>(response.Data));
        }

        /// <summary>
        /// A single log is addressed by company, employee and log id together, and is mapped to one
        /// ActionLog rather than a list.
        /// </summary>
        public async Task<ResponseDTO<ActionLog>> GetActionLog(int companyId, int employeeId, int id)
        {
            var response = await client.GetActionLog(companyId, employeeId, id);
            if (!response.Success) return new ResponseDTO<ActionLog>(response.Errors);
            return new ResponseDTO<ActionLog>(mapper.Map<ActionLog>(response.Data));
        }
    }
}
