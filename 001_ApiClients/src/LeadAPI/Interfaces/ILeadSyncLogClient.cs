/*
 * Declares an asynchronous read of lead sync logs for one wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface ILeadSyncLogClient
	{
		Task<ResponseDTO<List<LeadSyncLogDTO>>> GetSyncLogs(int wlOperatorId);
	}
}
