/*
 * Async create, read, update and delete for appointment statuses, each result wrapped in a
 * ResponseDTO; unlike the consultant service, no operator id is passed.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface IAppointmentStatusService
    {
        Task<ResponseDTO<List<AppointmentStatus>>> GetAppointmentStatuses();
        Task<ResponseDTO<AppointmentStatus>> CreateAppointmentStatus(AppointmentStatus appointmentStatus);
        Task<ResponseDTO<AppointmentStatus>> UpdateAppointmentStatus(AppointmentStatus appointmentStatus);
        /// <summary>
        /// Delete returns a ResponseDTO without a payload.
        /// </summary>
        Task<ResponseDTO> DeleteAppointmentStatus(int id);
    }
}
