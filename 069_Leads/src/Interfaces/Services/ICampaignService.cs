/*
 * Read-only async access to one operator's campaigns: all of them, one by external id, or the
 * change history of one campaign.
 */
using CommonDTO;
using Leads.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Leads.Interfaces.Services
{
    public interface ICampaignService
    {
        Task<ResponseDTO<List<Campaign>>> GetCampaigns(int wlOperatorId);
        Task<ResponseDTO<Campaign>> GetCampaign(int wlOperatorId, int externalId);
        Task<ResponseDTO<List<CampaignHistory>>> GetCampaignHistories(int wlOperatorId, int campaignId);
    }
}
