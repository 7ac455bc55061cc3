/*
 * Declares an asynchronous read of appointment sync logs for one wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface IAppointmentSyncLogClient
	{
		Task<ResponseDTO<List<AppointmentSyncLogDTO>>> GetSyncLogs(int wlOperatorId);
	}
}
