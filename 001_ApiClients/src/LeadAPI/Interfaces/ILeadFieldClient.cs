/*
 * Declares asynchronous reads and updates of a lead's fields, plus the history of one field of one
 * lead.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface ILeadFieldClient
	{
		Task<ResponseDTO<List<LeadFieldDTO>>> GetLeadFields(int wlOperatorId, ExternalType externalType, LeadFilter filter);
		Task<ResponseDTO<List<LeadFieldHistoryDTO>>> GetHistories(int wlOperatorId, int leadId, int fieldId);
		/// <summary>
		/// The update takes a whole LeadDTO together with leadId and returns a LeadFieldDTO list.
		/// </summary>
		Task<ResponseDTO<List<LeadFieldDTO>>> UpdateLeadFields(int wlOperatorId, ExternalType externalType, int leadId, LeadDTO lead);
	}
}
