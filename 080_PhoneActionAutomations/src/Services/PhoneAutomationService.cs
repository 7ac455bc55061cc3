/*
 * Wraps the phone automation API client. Reads map the DTO data into PhoneAutomation objects.
 * Create and update map a PhoneAutomation to PhoneAutomationDTO before sending, then map the
 * returned DTO back. The delete calls hand back the client's untyped response as is. Every typed
 * call checks Success first, and on failure returns only the client's errors.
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
    public class PhoneAutomationService : IPhoneAutomationService
    {
        private readonly IPhoneAutomationClient client;
        private readonly IMapper mapper;
        public PhoneAutomationService(IPhoneAutomationClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// Company-wide list; each DTO becomes a new PhoneAutomation through AutoMapper.
        /// </summary>
        public async Task<ResponseDTO<List<PhoneAutomation>>> GetPhoneAutomations(int companyId)
        {
            var response = await client.GetPhoneAutomations(companyId);
            if (!response.Success) return new ResponseDTO<List<PhoneAutomation>>(response.Errors);
            return new ResponseDTO<List<PhoneAutomation>>(mapper.Map<List<PhoneAutomation>>(response.Data));
        }

        public async Task<ResponseDTO<List<PhoneAutomation>>> GetPhoneAutomations(int companyId, int employeeId)
        {
            var response = await client.GetPhoneAutomations(companyId, employeeId);
            if (!response.Success) return new ResponseDTO<List<PhoneAutomation>>(response.Errors);
            return new ResponseDTO<List<PhoneAutomation>>(mapper.Map<List<PhoneAutomation>>(response.Data));
        }

        /// <summary>
        /// One automation is addressed by company, employee and id, and is mapped to a single
        /// object.
        /// </summary>
        public async Task<ResponseDTO<PhoneAutomation>> GetPhoneAutomation(int companyId, int employeeId, int id)
        {
            var response = await client.GetPhoneAutomation(companyId, employeeId, id);
            if (!response.Success) return new ResponseDTO<PhoneAutomation>(response.Errors);
            return new ResponseDTO<PhoneAutomation>(mapper.Map<PhoneAutomation>(response.Data));
        }

        /// <summary>
        /// The result is a new object built from the server's reply, not the instance passed in.
        /// Callers holding the old instance do not see values the server returned, such as an
        /// assigned Id.
        /// </summary>
        public async Task<ResponseDTO<PhoneAutomation>> CreatePhoneAutomation(PhoneAutomation phoneAutomation)
        {
            var response = await client.CreatePhoneAutomation(mapper.Map<PhoneAutomationDTO>(phoneAutomation));
            if (!response.Success) return new ResponseDTO<PhoneAutomation>(response.Errors);
            return new ResponseDTO<PhoneAutomation>(mapper.Map<PhoneAutomation>(response.Data));
        }
        /// <summary>
        /// Same round trip as create: map out, send, check Success, then map the reply into a fresh
        /// PhoneAutomation.
        /// </summary>
        public async Task<ResponseDTO<PhoneAutomation>> UpdatePhoneAutomation(PhoneAutomation phoneAutomation)
        {
            var response = await client.UpdatePhoneAutomation(mapper.Map<PhoneAutomationDTO>(phoneAutomation));
            if (!response.Success) return new ResponseDTO<PhoneAutomation>(response.Errors);
            return new ResponseDTO<PhoneAutomation>(mapper.Map<PhoneAutomation>(response.Data));
        }

        /// <summary>
        /// Deletes return no data, so the client's ResponseDTO is passed through unchanged.
        /// </summary>
        public async Task<ResponseDTO> DeletePhoneAutomation(int companyId, int employeeId, int id)
        {
            return  await client.DeletePhoneAutomation(companyId, employeeId, id);
        }

        /// <summary>
        /// Removes one action inside an automation, addressed by the automation id plus the action
        /// id within the company and employee.
        /// </summary>
        public async Task<ResponseDTO> DeletePhoneAutomationAction(int companyId, int employeeId, int id, int actionId)
        {
            return await client.DeletePhoneAutomationAction(companyId, employeeId, id, actionId);
        }

        /// <summary>
        /// Removes one extension the same way, by automation id plus extension id, and returns the
        /// client response unchanged.
        /// </summary>
        public async Task<ResponseDTO> DeletePhoneAutomationExtension(int companyId, int employeeId, int id, int extensionId)
        {
            return await client.DeletePhoneAutomationExtension(companyId, employeeId, id, extensionId);
        }
    }
}
