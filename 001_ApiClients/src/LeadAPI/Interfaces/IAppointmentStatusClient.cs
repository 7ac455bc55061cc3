/*
 * Declares asynchronous create, read, update and delete of appointment statuses; no member takes a
 * wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IAppointmentStatusClient
	{
		Task<ResponseDTO<List<AppointmentStatusDTO>>> GetAppointmentStatuss();
		Task<ResponseDTO<AppointmentStatusDTO>> CreateAppointmentStatus(AppointmentStatusDTO appointmentStatus);
		Task<ResponseDTO<AppointmentStatusDTO>> UpdateAppointmentStatus(AppointmentStatusDTO appointmentStatus);
		/// <summary>
		/// Deletion is by an int id and returns a plain ResponseDTO.
		/// </summary>
		Task<ResponseDTO> DeleteAppointmentStatus(int id);
	}
}
