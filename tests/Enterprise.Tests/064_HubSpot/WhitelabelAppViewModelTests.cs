using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.HubSpotTests
{
    public class WhitelabelAppViewModelTests : IDisposable
    {
        private const string Apps = "/office/HubSpot/v1/Apps";
        private const string AppUrls = "/office/HubSpot/v1/AppUrls";

        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>Refuses the first address create, as a service that is briefly unavailable would; counts the creates.</summary>
        private class FirstAddressCreateRefused : DelegatingHandler
        {
            /// <summary>
            /// Set after the first refusal, so later address creates go through.
            /// </summary>
            private bool refused;

            /// <summary>
            /// Wraps the same shim that Screen uses by default, so apart from the one refusal,
            /// requests go where they normally would.
            /// </summary>
            public FirstAddressCreateRefused() : base(new ServiceShim().One(Apps + "/")) { }

            public int Creates { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Counted before the refusal check, so the refused create counts too.
                if (request.Method == HttpMethod.Post && request.RequestUri.AbsolutePath == AppUrls)
                    Creates++;
                if (refused || request.Method != HttpMethod.Post || request.RequestUri.AbsolutePath != AppUrls)
                    return base.SendAsync(request, cancellationToken);
                refused = true;
                // Reports the failure in the body with status 200, the same shape ServiceShim and
                // the service use for errors.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"success\":false,\"errors\":[{\"errorCode\":1,\"message\":\"Busy\"}]}", Encoding.UTF8, "application/json") });
            }
        }

        /// <summary>The screen for operator 1 (the settings' WLoperatorID); the app is read by operator id.</summary>
        private WhitelabelAppViewModel Screen(RecordingDialogHandler dialogs, HttpMessageHandler handler = null)
        {
            // Both services share this client, so the handler sees app calls and address calls
            // alike.
            var client = new HttpClient(handler ?? new ServiceShim().One(Apps + "/"));
            var configuration = standIn.Configuration;
            var mapper = HubSpotSetup.Mapper();
            return new WhitelabelAppViewModel(
                new AppService(new AppRepository(client, configuration), mapper),
                new AppUrlService(new AppUrlRepository(client, configuration), mapper),
                dialogs, configuration, new EventAggregator());
        }

        /// <summary>
        /// Seeds app 3 for operator 1 and one AppUrls item per tuple, all pointing at app 3.
        /// </summary>
        private void SeedApp(params (int Id, int Type, string Url)[] urls)
        {
            standIn.Seed(Apps, new { id = 3, wlOperatorId = 1, appId = 77, clientId = "c", clientSecret = "s" });
            standIn.Seed(AppUrls, urls.Select(x => (object)new { id = x.Id, appId = 3, type = x.Type, url = x.Url }).ToArray());
        }

        [Fact]
        public async Task The_operators_app_loads_with_its_four_addresses_and_is_saved_back()
        {
            SeedApp((1, 0, "r"), (2, 1, "i"), (3, 2, "s"), (4, 3, "e"));
            var screen = Screen(new RecordingDialogHandler());

            await screen.LoadData();
            // Types 0, 1, 2 and 3 land in RedirectUrl, InstallUrl, SuccessUrl and ErrorUrl.
            Assert.Equal(new[] { "r", "i", "s", "e" }, new[] { screen.RedirectUrl, screen.InstallUrl, screen.SuccessUrl, screen.ErrorUrl });

            screen.RedirectUrl = "r2";
            Assert.True(await screen.SaveData());

            var reloaded = Screen(new RecordingDialogHandler());
            await reloaded.LoadData();
            // A new screen proves the change was stored, not only held in memory.
            Assert.Equal(new[] { "r2", "i", "s", "e" }, new[] { reloaded.RedirectUrl, reloaded.InstallUrl, reloaded.SuccessUrl, reloaded.ErrorUrl });
            // Still four items, so the save updated the redirect address in place.
            Assert.Equal(4, standIn.Stored(AppUrls).Count);
        }

        [Fact]
        public async Task A_missing_app_is_created_and_its_new_id_goes_on_the_new_addresses()
        {
            var screen = Screen(new RecordingDialogHandler());

            await screen.LoadData();
            // With no stored app, loading gives a new app in Added state for the screen to fill.
            Assert.Equal(ObjectState.Added, screen.App.ObjectState);
            screen.App.AppId = 77;
            screen.App.ClientId = "c";
            screen.App.ClientSecret = "s";
            screen.RedirectUrl = screen.InstallUrl = screen.SuccessUrl = screen.ErrorUrl = "x";

            Assert.True(await screen.SaveData());

            var app = standIn.Stored(Apps).Single();
            // The app is stored with the operator id from the settings, under a key cased as the
            // service sent it.
            Assert.Equal(1, (int)app["WLOperatorId"]);
            var urls = standIn.Stored(AppUrls);
            Assert.Equal(4, urls.Count);
            Assert.NotEqual("0", app["Id"].ToString());
            Assert.All(urls, x => Assert.Equal(app["Id"].ToString(), x["AppId"].ToString()));
        }

        [Fact]
        public async Task An_incomplete_app_is_not_sent_and_every_missing_field_is_reported()
        {
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(dialogs);
            await screen.LoadData();

            Assert.False(await screen.SaveData());

            // A single dialog lists each missing field, and the empty store shows nothing was
            // sent.
            Assert.Equal(7, dialogs.Shown.Single().Count);
            Assert.Empty(standIn.Stored(Apps));
        }

        [Fact]
        public async Task A_failed_address_is_reported_by_its_type_while_the_others_are_still_saved()
        {
            SeedApp((2, 1, "i"));
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(dialogs);
            await screen.LoadData();
            screen.RedirectUrl = screen.SuccessUrl = screen.ErrorUrl = "x";
            // Someone else removes the install address meanwhile, so its update is refused.
            await new HttpClient().DeleteAsync(standIn.Host.BaseAddress + AppUrls + "/2");

            Assert.False(await screen.SaveData());

            // The failure is reported under the address type's name. The three new addresses are
            // still created, which leaves three stored items.
            Assert.Equal(new[] { "Install_URL" }, dialogs.Shown.Single());
            Assert.Equal(3, standIn.Stored(AppUrls).Count);
        }

        [Fact]
        public async Task An_address_whose_create_failed_is_created_on_the_next_save()
        {
            SeedApp((1, 0, "r"), (2, 1, "i"), (3, 2, "s"));
            var dialogs = new RecordingDialogHandler();
            var service = new FirstAddressCreateRefused();
            var screen = Screen(dialogs, service);
            await screen.LoadData();
            screen.ErrorUrl = "e";

            // The first save fails on the refused create, and the second save creates that
            // address.
            Assert.False(await screen.SaveData());
            Assert.True(await screen.SaveData());

            // Only the first save showed a dialog.
            Assert.Equal(new[] { "Error_URL" }, dialogs.Shown.Single());
            // Two creates, the refused one and the retry, so the three existing addresses were
            // updated, not created again.
            Assert.Equal(2, service.Creates);
            // Matches the url key case-insensitively because the stored casing can differ. Sorting
            // removes any dependence on storage order.
            Assert.Equal(new[] { "e", "i", "r", "s" }, standIn.Stored(AppUrls).Select(x => x.Single(p => p.Key.ToLower() == "url").Value.ToString()).OrderBy(x => x));
        }
    }
}
