/*
 * Declares asynchronous schedule reads narrowed step by step: all schedules for a company, those
 * of one employee, or one schedule by id.
 */
using CommonDTO;
using EmployeeStateSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EmployeeStateAPI
{
    public interface IEmployeeScheduleClient
    {
        Task<ResponseDTO<List<ScheduleSimpleDTO>>> GetSchedules(int companyId);
        Task<ResponseDTO<List<ScheduleSimpleDTO>>> GetSchedules(int companyId, int employeeId);
        Task<ResponseDTO<ScheduleSimpleDTO>> GetSchedule(int companyId, int employeeId, int scheduleId);
    }
}
