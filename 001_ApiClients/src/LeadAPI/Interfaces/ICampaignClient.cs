/*
 * Declares asynchronous reads of campaigns, narrowed by a LeadFilter, and of one campaign's
 * history for a wlOperatorId.
 */
using CommonDTO;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.LeadAPI.Interfaces
{
	public interface ICampaignClient
	{
		Task<ResponseDTO<List<CampaignDTO>>> GetCampaigns(int wlOperatorId, LeadFilter filter);
		Task<ResponseDTO<List<CampaignHistoryDTO>>> GetHistories(int wlOperatorId, int campaignId);
	}
}
