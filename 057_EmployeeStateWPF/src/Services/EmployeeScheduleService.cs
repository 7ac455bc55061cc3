/*
 * Fetches employee schedules from the API client and converts them with AutoMapper into the
 * notifying EmployeeSchedule objects the views bind to. Each method awaits the client, passes its
 * errors through in a new ResponseDTO when the call fails, and maps the data only on success.
 */
using ApiClients.EmployeeStateAPI;
using CommonDTO;
using EmployeeStateWPF.Interfaces.Services;
using EmployeeStateWPF.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;

namespace EmployeeStateWPF.Services
{
    public class EmployeeScheduleService : IEmployeeScheduleService
    {
        private readonly IEmployeeScheduleClient client;
        private readonly IMapper mapper;

        /// <summary>
        /// Client and mapper are stored once and shared by all three methods.
        /// </summary>
        public EmployeeScheduleService(IEmployeeScheduleClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }
        public async Task<ResponseDTO<List< EmployeeSchedule>>> GetSchedules(int companyId)
        {
            var response = await client.GetSchedules(companyId);
            // On failure no mapping is attempted, so the result carries only the client's errors.
            if (!response.Success)
            {
                return new ResponseDTO<List< EmployeeSchedule>>(response.Errors);
            }

            // Mapping the whole list at once needs a configured map from the client's item type to
            // EmployeeSchedule.
            return new ResponseDTO< List<EmployeeSchedule>>(mapper.Map<List< EmployeeSchedule>>(response.Data));
        }
        public async Task<ResponseDTO<List<EmployeeSchedule>>> GetSchedules(int companyId, int employeeId)
        {
            var response = await client.GetSchedules(companyId, employeeId);
            if (!response.Success)
            {
                return new ResponseDTO<List< EmployeeSchedule>>(response.Errors);
            }

            return new ResponseDTO<List< EmployeeSchedule>>(mapper.Map<List< EmployeeSchedule>>(response.Data));
        }
        /// <summary>
        /// Single-schedule variant: identified by company, employee and schedule id, with the same
        /// error pass-through as the list calls.
        /// </summary>
        public async Task<ResponseDTO< EmployeeSchedule>> GetSchedule(int companyId, int employeeId, int scheduleId)
        {
            var response = await client.GetSchedule(companyId, employeeId, scheduleId);
            if (!response.Success)
            {
                return new ResponseDTO< EmployeeSchedule>(response.Errors);
            }

            return new ResponseDTO< EmployeeSchedule>(mapper.Map< EmployeeSchedule>(response.Data));
        }
    }
}
