using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.LeadAPI;
using ApiClients.LeadAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using Leads.Configurations;
using Leads.Services;
using LeadSystem.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.Leads
{
    public class CampaignServiceTests
    {
        private class FakeCampaignClient : ICampaignClient
        {
            public ResponseDTO<List<CampaignDTO>> Campaigns;
            public Task<ResponseDTO<List<CampaignDTO>>> GetCampaigns(int wlOperatorId, LeadFilter filter) => Task.FromResult(Campaigns);
            public Task<ResponseDTO<List<CampaignHistoryDTO>>> GetHistories(int wlOperatorId, int campaignId) => Task.FromResult(new ResponseDTO<List<CampaignHistoryDTO>>(new List<CampaignHistoryDTO>()));
        }

        private static IMapper Mapper() => new MapperConfiguration(c => c.AddProfile<LeadMappingConfiguration>()).CreateMapper();

        [Fact]
        public async Task GetCampaigns_maps_the_client_list_to_presentation_campaigns()
        {
            var client = new FakeCampaignClient { Campaigns = new ResponseDTO<List<CampaignDTO>>(new List<CampaignDTO> { new CampaignDTO { Id = 7, Name = "Spring" } }) };

            var result = await new CampaignService(client, Mapper()).GetCampaigns(1);

            Assert.True(result.Success);
            Assert.Equal(7, Assert.Single(result.Data).Id);
            Assert.Equal("Spring", result.Data[0].Name);
        }

        [Fact]
        public async Task GetCampaigns_passes_client_errors_through()
        {
            var client = new FakeCampaignClient { Campaigns = new ResponseDTO<List<CampaignDTO>>(new List<ErrorDTO> { new ErrorDTO() }) };

            var result = await new CampaignService(client, Mapper()).GetCampaigns(1);

            Assert.False(result.Success);
            Assert.Single(result.Errors);
        }
    }
}
