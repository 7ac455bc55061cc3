using System;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.LeadAPI;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Leads.Configurations;
using Leads.Services;
using Leads.ViewModels;
using Xunit;

namespace Enterprise.Tests.Leads
{
    public class CampaignServiceTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private CampaignService Service() =>
            new CampaignService(new CampaignClient(new HttpClient(), standIn.Configuration),
                new MapperConfiguration(c => c.AddProfile<LeadMappingConfiguration>()).CreateMapper());

        [Fact]
        public async Task The_campaign_list_shows_the_operators_campaigns()
        {
            standIn.Seed("/office/leads/v1/Campaigns/1", new { id = 7, name = "Spring" });
            // Campaign 8 sits under the /2 path, so the single-row assertion shows the screen
            // reads only the /1 list.
            standIn.Seed("/office/leads/v1/Campaigns/2", new { id = 8, name = "Other operator" });
            var screen = new LeadCampaignListViewModel(standIn.Configuration, new EventAggregator(), Service(), null, null);

            await screen.LoadData();

            var row = Assert.Single(screen.Campaigns);
            Assert.Equal((7, "Spring"), (row.Id, row.Name));
        }

        [Fact]
        public async Task A_campaign_looked_up_by_an_unknown_external_id_is_not_found()
        {
            // Nothing is seeded for this lookup, so the service has no campaign to return.
            var result = await Service().GetCampaign(1, 42);

            Assert.False(result.Success);
            Assert.Equal("Campaign not found", Assert.Single(result.Errors).Message);
        }
    }
}
