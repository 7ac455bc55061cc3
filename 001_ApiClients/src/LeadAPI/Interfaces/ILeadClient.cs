/*
 * Declares asynchronous lead listing with an ExternalType and a LeadFilter, history reads per
 * lead, and bulk lead updates.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using LeadSystem.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface ILeadClient
	{
		Task<ResponseDTO<List<LeadDTO>>> GetLeads(int wlOperatorId, ExternalType externalType, LeadFilter filter);
		Task<ResponseDTO<List<LeadHistoryDTO>>> GetHistories(int wlOperatorId, int leadId);
		/// <summary>
		/// The updated leads come back as a list in the ResponseDTO payload.
		/// </summary>
		Task<ResponseDTO<List<LeadDTO>>> UpdateLeads(int wlOperatorId, ExternalType externalType, List<LeadDTO> leads);
	}
}
