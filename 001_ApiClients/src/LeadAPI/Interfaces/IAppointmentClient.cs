/*
 * Declares asynchronous appointment operations per wlOperatorId: filtered listing, reschedule and
 * cancellation details, history, bulk update, rescheduling and cancelling.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IAppointmentClient
	{
		Task<ResponseDTO<List<AppointmentDetailDTO>>> GetAppointments(int wlOperatorId, ExternalType externalType, LeadFilter filter);
		Task<ResponseDTO<AppointmentRescheduleDTO>> GetAppointmentReschedule(int wlOperatorId, int appointmentId);
		Task<ResponseDTO<AppointmentCancellationDTO>> GetAppointmentCancellation(int wlOperatorId, int appointmentId);
		Task<ResponseDTO<List<AppointmentHistoryDTO>>> GetHistories(int wlOperatorId, int AppointmentId);
		/// <summary>
		/// The bulk update returns a list of AppointmentDTO, not the AppointmentDetailDTO that the
		/// listing returns.
		/// </summary>
		Task<ResponseDTO<List<AppointmentDTO>>> UpdateAppointments(int wlOperatorId, ExternalType externalType, List<AppointmentDTO> appointments);
		Task<ResponseDTO> RescheduleAppointment(int wlOperatorId, ExternalType externalType, AppointmentRescheduleRequestDTO request);
		/// <summary>
		/// Unlike RescheduleAppointment, CancelAppointment takes no ExternalType.
		/// </summary>
		Task<ResponseDTO> CancelAppointment(int wlOperatorId, AppointmentCancelRequestDTO request);
	}
}
