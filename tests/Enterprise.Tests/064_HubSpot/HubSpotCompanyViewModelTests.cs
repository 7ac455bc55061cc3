using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Events;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;
using Xunit;

namespace Enterprise.Tests.HubSpotTests
{
    public class HubSpotCompanyViewModelTests : IDisposable
    {
        private const string Info = "/office/HubSpot/v1/Info";

        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Only the dialog handler is required; the shim and the event aggregator default to fresh
        /// ones. CompanyId is set to 7 after construction.
        /// </summary>
        private HubSpotCompanyViewModel Screen(RecordingDialogHandler dialogs, ServiceShim shim = null, IEventAggregator events = null)
        {
            var client = new HttpClient(shim ?? new ServiceShim());
            var configuration = standIn.Configuration;
            return new HubSpotCompanyViewModel(configuration, events ?? new EventAggregator(),
                new CompanyInformationService(new CompanyInformationRepository(client, configuration)), dialogs,
                new InviteService(new InviteRepository(client, configuration)),
                new ImportService(new ImportRepository(client, configuration))) { CompanyId = 7 };
        }

        /// <summary>
        /// Seeds an Info item with an accepted time, 12 contacts and one invite state for the given
        /// company, which the accepted-company tests read back.
        /// </summary>
        private void SeedAccepted(int companyId) =>
            standIn.Seed(Info, new { companyId, accepted = new DateTime(2024, 5, 1, 10, 0, 0), contacts = 12, inviteStates = new[] { new { id = 1, companyId } } });

        [Fact]
        public async Task A_company_without_an_accepted_invite_is_offered_one()
        {
            // A null accepted time and no invite states make the company not accepted.
            standIn.Seed(Info, new { companyId = 7, accepted = (DateTime?)null, contacts = 0 });
            var screen = Screen(new RecordingDialogHandler());

            await screen.LoadData();

            Assert.True(screen.ShowInvite);
            Assert.False(screen.IsAccepted);
            Assert.Empty(screen.Invites);
        }

        [Fact]
        public async Task An_invite_needs_an_address_and_its_url_is_handed_on_for_the_mail()
        {
            // The invite's address is made by the service; the stand-in keeps items but makes no links.
            var shim = new ServiceShim().Answer("POST /office/HubSpot/v1/Invites/7", "{\"success\":true,\"data\":{\"id\":4,\"companyId\":7,\"inviteUrl\":\"https://localhost/invite/4\"}}");
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(dialogs, shim);
            (string Address, string Url) mail = default;
            screen.ShowSendEmail += (address, url) => mail = (address, url);

            screen.SendInvite();
            // Without an address the screen shows one dialog with the single error MISSING_EMAIL.
            // The empty request list proves that nothing was sent.
            Assert.Equal("MISSING_EMAIL", dialogs.Shown.Single().Single());
            Assert.Empty(shim.Requests);

            screen.InviteEmailAddress = "a@localhost";
            screen.SendInvite();
            await HubSpotSetup.Until(() => mail.Url != null);

            Assert.Equal(("a@localhost", "https://localhost/invite/4"), mail);
        }

        [Fact]
        public async Task Removing_the_integration_deletes_it_at_the_service_and_reloads()
        {
            SeedAccepted(7);
            SeedAccepted(8);
            var screen = Screen(new RecordingDialogHandler());

            screen.DeleteIntegration();
            // The busy indicator dropping is the sign that the delete and the reload have
            // finished.
            await HubSpotSetup.Until(() => !screen.ShowBusyIndicator);

            // Only company 8's item is left, so the delete touched company 7 alone.
            Assert.Equal(8, (int)standIn.Stored(Info).Single()["companyId"]);
        }

        [Fact]
        public async Task Importing_contacts_reloads_the_company()
        {
            // Starting an import is an action with no item to keep; its acknowledgement is given here.
            SeedAccepted(7);
            var screen = Screen(new RecordingDialogHandler(), new ServiceShim().Answer("PUT /office/HubSpot/v1/Imports/7", "{\"success\":true}"));

            screen.ImportContacts();
            // The reload is observed through Invites, which fills from the seeded invite state.
            await HubSpotSetup.Until(() => screen.Invites.Count > 0);

            Assert.True(screen.IsAccepted);
            Assert.Equal(12, screen.Info.Contacts);
            Assert.Equal(7, Assert.Single(screen.Invites).CompanyId);
        }

        [Fact]
        public async Task A_company_change_loads_the_new_company()
        {
            SeedAccepted(8);
            var events = new EventAggregator();
            var screen = Screen(new RecordingDialogHandler(), events: events);

            // Publishing on the current thread runs the handler before the next line; the reload
            // it starts is then awaited by polling.
            events.PublishOnCurrentThread(new CompanyChangedEvent(8));
            await HubSpotSetup.Until(() => screen.Invites.Count > 0);

            Assert.Equal(8, screen.CompanyId);
            Assert.Equal(8, Assert.Single(screen.Invites).CompanyId);
        }

        [Fact]
        public async Task A_failed_load_shows_the_gateways_errors()
        {
            var dialogs = new RecordingDialogHandler();
            // A reply with success false carries the gateway's error list, and its message text is
            // what the dialog must show.
            var shim = new ServiceShim().Answer("GET /office/HubSpot/v1/Info/7", "{\"success\":false,\"errors\":[{\"errorCode\":102,\"message\":\"importer_hub_not_found\"}]}");
            var screen = Screen(dialogs, shim);

            await screen.LoadData();

            Assert.Equal("importer_hub_not_found", dialogs.Shown.Single().Single());
            // After a failed load, Info stays null and the busy indicator is cleared.
            Assert.Null(screen.Info);
            Assert.False(screen.ShowBusyIndicator);
        }
    }
}
