using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Events;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;
using Xunit;

namespace Enterprise.Tests.HubSpotTests
{
    public class HubSpotCompanyViewModelTests
    {
        private const string NotAccepted = "{\"success\":true,\"data\":{\"accepted\":null,\"contacts\":0,\"inviteStates\":null}}";
        private const string Accepted = "{\"success\":true,\"data\":{\"accepted\":\"2024-05-01T10:00:00\",\"contacts\":12,\"inviteStates\":[{\"id\":1,\"companyId\":7}]}}";

        private static HubSpotCompanyViewModel Screen(GatewayHandler gateway, RecordingDialogHandler dialogs, IEventAggregator events = null)
        {
            var client = new HttpClient(gateway);
            var configuration = HubSpotSetup.Configuration();
            return new HubSpotCompanyViewModel(configuration, events ?? new EventAggregator(),
                new CompanyInformationService(new CompanyInformationRepository(client, configuration)), dialogs,
                new InviteService(new InviteRepository(client, configuration)),
                new ImportService(new ImportRepository(client, configuration))) { CompanyId = 7 };
        }

        [Fact]
        public async Task A_company_without_an_accepted_invite_is_offered_one()
        {
            var screen = Screen(new GatewayHandler().Reply("GET /HubSpot/v1/Info/7", NotAccepted), new RecordingDialogHandler());

            await screen.LoadData();

            Assert.True(screen.ShowInvite);
            Assert.False(screen.IsAccepted);
            Assert.Empty(screen.Invites);
        }

        [Fact]
        public async Task An_invite_needs_an_address_and_its_url_is_handed_on_for_the_mail()
        {
            var gateway = new GatewayHandler().Reply("POST /HubSpot/v1/Invites/7", "{\"success\":true,\"data\":{\"id\":4,\"companyId\":7,\"inviteUrl\":\"https://localhost/invite/4\"}}");
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(gateway, dialogs);
            (string Address, string Url) mail = default;
            screen.ShowSendEmail += (address, url) => mail = (address, url);

            screen.SendInvite();
            Assert.Equal("MISSING_EMAIL", dialogs.Shown.Single().Single());
            Assert.Empty(gateway.Requests);

            screen.InviteEmailAddress = "a@localhost";
            screen.SendInvite();
            await HubSpotSetup.Until(() => mail.Url != null);

            Assert.Equal(("a@localhost", "https://localhost/invite/4"), mail);
        }

        [Theory]
        [InlineData("DELETE /HubSpot/v1/Info/7")]
        [InlineData("PUT /HubSpot/v1/Imports/7")]
        public async Task Removing_the_integration_or_importing_contacts_reloads_the_company(string call)
        {
            var gateway = new GatewayHandler().Reply(call, "{\"success\":true}").Reply("GET /HubSpot/v1/Info/7", Accepted);
            var screen = Screen(gateway, new RecordingDialogHandler());

            if (call.StartsWith("DELETE"))
                screen.DeleteIntegration();
            else
                screen.ImportContacts();
            await HubSpotSetup.Until(() => screen.Info != null);

            Assert.Equal(new[] { call, "GET /HubSpot/v1/Info/7" }, gateway.Requests.Select(x => x.Call));
            Assert.True(screen.IsAccepted);
            Assert.Equal(12, screen.Info.Contacts);
        }

        [Fact]
        public async Task A_company_change_loads_the_new_company()
        {
            var events = new EventAggregator();
            var gateway = new GatewayHandler().Reply("GET /HubSpot/v1/Info/8", Accepted);
            var screen = Screen(gateway, new RecordingDialogHandler(), events);

            events.PublishOnCurrentThread(new CompanyChangedEvent(8));
            await HubSpotSetup.Until(() => screen.Info != null);

            Assert.Equal(8, screen.CompanyId);
            Assert.Equal("GET /HubSpot/v1/Info/8", gateway.Requests.Single().Call);
        }

        [Fact]
        public async Task A_failed_load_shows_the_gateways_errors()
        {
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(new GatewayHandler().Reply("GET /HubSpot/v1/Info/7", "{\"success\":false,\"errors\":[{\"errorCode\":102,\"message\":\"importer_hub_not_found\"}]}"), dialogs);

            await screen.LoadData();

            Assert.Equal("importer_hub_not_found", dialogs.Shown.Single().Single());
            Assert.Null(screen.Info);
            Assert.False(screen.ShowBusyIndicator);
        }
    }
}
