using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ApiClients.MobileScheduleServiceAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using MobileScheduleService.Contracts.DTOs;
using Newtonsoft.Json;
using Mobiles.Contracts.DTOs;

namespace ApiClients.MobileScheduleServiceAPI
{
    /// <summary>
    /// Client for mobile schedules behind the gateway. Unlike the other clients, it never checks
    /// the status code, so every reply body is read as a ResponseDTO whatever the status.
    /// </summary>
    public class MobileScheduleClient : IMobileScheduleClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public MobileScheduleClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Builds the service root from the gateway URL; the key must hold no trailing slash,
            // or the path gets a double slash.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/MobileSchedules";
        }

        /// <summary>
        /// Retrieves a list of mobiles schedules for the specified company
        /// </summary>

        public async Task<ResponseDTO<List<MobileScheduleDTO>>> GetMobileSchedules(int companyId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/schedules/{companyId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileScheduleDTO>>>();
        }

        /// <summary>
        /// Retrieves the schedule of the mobiles for the specified company and mobile id.
        /// </summary>

        public async Task<ResponseDTO<List<MobileScheduleDTO>>> GetMobileSchedules(int companyId, int mobileId)
        {
            var response = await client.GetAsync($"{baseUrl}/v1/schedules/{companyId}/{mobileId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileScheduleDTO>>>();
        }

        /// <summary>
        /// Creates a new mobile schedule with the provided schedule information.
        /// </summary>
        public async Task<ResponseDTO<MobileScheduleDTO>> CreateMobileSchedule(MobileScheduleDTO mobileSchedule)
        {
            // The body is written with Newtonsoft.Json while the reply is read with
            // System.Text.Json, so naming and converter settings on the DTOs must suit both
            // serializers.
            var content = new StringContent(JsonConvert.SerializeObject(mobileSchedule), Encoding.UTF8, "application/json");
            var response = await client.PostAsync(baseUrl + "/v1/schedules", content);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<MobileScheduleDTO>>();
        }

        /// <summary>
        /// Updates an existing mobile schedule for the specified company with the provided schedule information.
        /// </summary>
        public async Task<ResponseDTO<MobileScheduleDTO>> UpdateMobileSchedule(MobileScheduleDTO mobileSchedule)
        {
            var content = new StringContent(JsonConvert.SerializeObject(mobileSchedule), Encoding.UTF8, "application/json");
            var response = await client.PutAsync(baseUrl + "/v1/schedules", content);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<MobileScheduleDTO>>();
        }

        /// <summary>
        /// Deletes the schedule for a specific company.
        /// </summary>
        public async Task<ResponseDTO> DeleteMobileSchedule(int companyId, int scheduleId)
        {
            // Both ids go in the path; a schedule is addressed within its company, not by its own
            // id alone.
            var response = await client.DeleteAsync($"{baseUrl}/v1/schedules/{companyId}/{scheduleId}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
