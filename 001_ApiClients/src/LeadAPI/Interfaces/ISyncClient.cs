/*
 * Declares asynchronous sync triggers for one appointment or for planned appointments, returning a
 * plain ResponseDTO.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface ISyncClient
	{
		Task<ResponseDTO> SyncAppointment(int wlOperatorId, int appointmentId);
		Task<ResponseDTO> SyncPlannedAppointments(int wlOperatorId);
	}
}
