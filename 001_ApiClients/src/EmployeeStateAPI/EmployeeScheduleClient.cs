/*
 * Reads employee states and schedules from the gateway whose address is the "ipofficeGatewayUrl"
 * setting, using routes under States/v1. Each method builds its URL with string.Format and issues
 * a GET with the injected HttpClient. It then passes the raw response to
 * HelperMethods.ProcessResponseDTO, whose ResponseDTO is returned to the caller unchanged. The
 * base address is joined with a slash, so the setting is expected without a trailing one.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using EmployeeStateSystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.EmployeeStateAPI
{
    /// <summary>
    ///    API client for employee states
    /// </summary>
    public class EmployeeScheduleClient : IEmployeeScheduleClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public EmployeeScheduleClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
        }

        #region Get
        #region Get Employee states

        /// <summary>
        ///    Get employee states for active employees
        /// </summary>
        /// <param name="companyId">Active company Id</param>
        /// <returns>Employee states for active employees</returns>
        public async Task<ResponseDTO<List<EmployeeStateSimpleDTO>>> GetActiveEmployeeStates(int companyId)
        {
            var url = string.Format("{0}/States/v1/EmployeeStates/{1}", baseUrl, companyId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<EmployeeStateSimpleDTO>>(result);
        }
        #endregion
        #region Get Schedule
        /// <summary>
        /// The schedule routes narrow as path segments are added: /Schedules/{company}, then
        /// /Schedules/{company}/{employee}, then /Schedules/{company}/{employee}/{schedule}. The
        /// last one is read as a single ScheduleSimpleDTO instead of a list.
        /// </summary>
        public async Task<ResponseDTO<List<ScheduleSimpleDTO>>> GetSchedules(int companyId)
        {
            var url = string.Format("{0}/States/v1/Schedules/{1}", baseUrl, companyId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<ScheduleSimpleDTO>>(result);
        }
        public async Task<ResponseDTO<List<ScheduleSimpleDTO>>> GetSchedules(int companyId, int employeeId)
        {
            var url = string.Format("{0}/States/v1/Schedules/{1}/{2}", baseUrl, companyId, employeeId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<ScheduleSimpleDTO>>(result);
        }
        public async Task<ResponseDTO<ScheduleSimpleDTO>> GetSchedule(int companyId, int employeeId, int scheduleId)
        {
            // For example, companyId 3, employeeId 7 and scheduleId 12 give
            // {base}/States/v1/Schedules/3/7/12.
            var url = string.Format("{0}/States/v1/Schedules/{1}/{2}/{3}", baseUrl, companyId, employeeId, scheduleId);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<ScheduleSimpleDTO>(result);
        }
        #endregion
        #endregion
    }
}
