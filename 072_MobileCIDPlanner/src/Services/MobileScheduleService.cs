/*
 * Adapts the mobile schedule API client to the planner's presentation model. Each call goes to the
 * injected client, and AutoMapper converts between MobileScheduleDTO and MobileSchedule on the way
 * out and on the way back. A failed client response becomes a new response that carries only the
 * client's errors, so callers never get mapped data from a failed call. Delete needs no mapping
 * and hands the client's response straight back.
 */
using ApiClients.MobileScheduleServiceAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using MobileCIDPlanner.Interfaces.Services;
using MobileCIDPlanner.Presentations;
using MobileScheduleService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MobileCIDPlanner.Services
{
    public class MobileScheduleService : IMobileScheduleService
    {
        private readonly IMobileScheduleClient client;
        private readonly IMapper mapper;

        public MobileScheduleService(
            IMobileScheduleClient client,
            IMapper mapper
            )
        {
            this.client = client;
            this.mapper = mapper;
        }

        /// <summary>
        /// Lists every schedule of one company; the overload below also narrows the request to one
        /// mobile.
        /// </summary>
        public async Task<ResponseDTO<List<MobileSchedule>>> GetMobileSchedules(int companyId)
        {
            ResponseDTO<List<MobileScheduleDTO>> response = await client.GetMobileSchedules(companyId);

            if (!response.Success)
            {
                // Data is not mapped on failure; the result holds only the errors.
                return new ResponseDTO<List<MobileSchedule>>(response.Errors);
            }

            return new ResponseDTO<List<MobileSchedule>>(mapper.Map<List<MobileSchedule>>(response.Data));

        }

        public async Task<ResponseDTO<List<MobileSchedule>>> GetMobileSchedules(int companyId, int mobileId)
        {
            ResponseDTO<List<MobileScheduleDTO>> response = await client.GetMobileSchedules(companyId, mobileId);

            if (!response.Success)
            {
                return new ResponseDTO<List<MobileSchedule>>(response.Errors);
            }

            return new ResponseDTO<List<MobileSchedule>>(mapper.Map<List<MobileSchedule>>(response.Data));
        }

        public async Task<ResponseDTO<MobileSchedule>> CreateMobileSchedule(MobileSchedule mobileSchedule)
        {
            // The presentation object is mapped to a DTO before sending, and the schedule the
            // client returns, not the one passed in, is mapped back, so the caller gets what the
            // server stored.
            ResponseDTO<MobileScheduleDTO> response = await client.CreateMobileSchedule(mapper.Map<MobileScheduleDTO>(mobileSchedule));
            
            if (!response.Success)
            {
                return new ResponseDTO<MobileSchedule>(response.Errors);
            }

            return new ResponseDTO<MobileSchedule>(mapper.Map<MobileSchedule>(response.Data));
        }

        public async Task<ResponseDTO<MobileSchedule>> UpdateMobileSchedule(MobileSchedule mobileSchedule)
        {
            ResponseDTO<MobileScheduleDTO> response = await client.UpdateMobileSchedule(mapper.Map<MobileScheduleDTO>(mobileSchedule));
            
            if (!response.Success)
            {
                return new ResponseDTO<MobileSchedule>(response.Errors);
            }

            return new ResponseDTO<MobileSchedule>(mapper.Map<MobileSchedule>(response.Data));
        }

        /// <summary>
        /// Takes ids only, so nothing is mapped.
        /// </summary>
        public async Task<ResponseDTO> DeleteMobileSchedule(int companyId, int scheduleId)
        {
            return await client.DeleteMobileSchedule(companyId, scheduleId);
        }
    }
}
