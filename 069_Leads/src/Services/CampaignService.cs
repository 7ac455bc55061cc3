/*
 * Reads campaigns and their change histories for an operator through the campaign API client, and
 * maps the results into presentation models with AutoMapper. Listing sends no filter, while the
 * single lookup builds a one-condition LeadFilter on ExternalId and keeps the first match. History
 * lookups forward the operator and campaign ids directly.
 */
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Interfaces.Services;
using Leads.Presentation;
using LeadSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Leads.Services
{
    public class CampaignService : ICampaignService
    {
        private readonly ICampaignClient client;
        private readonly IMapper mapper;

        public CampaignService(ICampaignClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<Campaign>>> GetCampaigns(int wlOperatorId)
        {
            // Null is passed for the filter argument, unlike GetCampaign, which supplies one.
            var response = await client.GetCampaigns(wlOperatorId, null);
            if (!response.Success)
            {
                return new ResponseDTO<List<Campaign>>(response.Errors);
            }

            return new ResponseDTO<List<Campaign>>(mapper.Map<List<Campaign>>(response.Data));
        }

        public async Task<ResponseDTO<Campaign>> GetCampaign(int wlOperatorId, int externalId)
        {
            // Example: externalId 42 yields one condition with Field "ExternalId", Operator "eq"
            // and Value "42", so the id is sent as a string.
            var filter = new LeadFilter()
            {
                Filters = new List<LeadFilterValue>()
                {
                    new LeadFilterValue()
                    {
                        Field = "ExternalId",
                        Operator = "eq",
                        Value = externalId.ToString()
                    }
                }
            };
            var response = await client.GetCampaigns(wlOperatorId, filter);
            if (!response.Success)
            {
                // A client failure is reported with the same code 0 "Campaign not found" error as
                // an empty result, so the client's own errors are not returned.
                return new ResponseDTO<Campaign>(new ErrorDTO(0, "Campaign not found"));
            }
            if(!response.Data.Any())
            {
                return new ResponseDTO<Campaign>(new ErrorDTO(0, "Campaign not found"));
            }
            // If several campaigns match, only the first one is mapped and returned.
            return new ResponseDTO<Campaign>(mapper.Map<Campaign>(response.Data.First()));
        }

        public async Task<ResponseDTO<List<CampaignHistory>>> GetCampaignHistories(int wlOperatorId, int campaignId)
        {
            var response = await client.GetHistories(wlOperatorId, campaignId);
            if (!response.Success)
            {
                return new ResponseDTO<List<CampaignHistory>>(response.Errors);
            }

            return new ResponseDTO<List<CampaignHistory>>(mapper.Map<List<CampaignHistory>>(response.Data));
        }
    }
}
