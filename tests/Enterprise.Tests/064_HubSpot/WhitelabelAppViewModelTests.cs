using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using HubSpot.Repositories;
using HubSpot.Services;
using HubSpot.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.HubSpotTests
{
    public class WhitelabelAppViewModelTests
    {
        private static WhitelabelAppViewModel Screen(GatewayHandler gateway, RecordingDialogHandler dialogs)
        {
            var client = new HttpClient(gateway);
            var configuration = HubSpotSetup.Configuration();
            var mapper = HubSpotSetup.Mapper();
            return new WhitelabelAppViewModel(
                new AppService(new AppRepository(client, configuration), mapper),
                new AppUrlService(new AppUrlRepository(client, configuration), mapper),
                dialogs, configuration, new EventAggregator());
        }

        [Fact]
        public async Task The_operators_app_loads_with_its_four_addresses_and_is_saved_back_with_put()
        {
            var gateway = new GatewayHandler()
                .Reply("GET /HubSpot/v1/Apps/9", "{\"success\":true,\"data\":{\"id\":3,\"wlOperatorId\":9,\"appId\":77,\"clientId\":\"c\",\"clientSecret\":\"s\"}}")
                .Reply("GET /HubSpot/v1/AppUrls/3", "{\"success\":true,\"data\":[{\"id\":1,\"appId\":3,\"type\":0,\"url\":\"r\"},{\"id\":2,\"appId\":3,\"type\":1,\"url\":\"i\"},{\"id\":3,\"appId\":3,\"type\":2,\"url\":\"s\"},{\"id\":4,\"appId\":3,\"type\":3,\"url\":\"e\"}]}")
                .Reply("PUT /HubSpot/v1/Apps", "{\"success\":true,\"data\":{\"id\":3,\"wlOperatorId\":9,\"appId\":77,\"clientId\":\"c\",\"clientSecret\":\"s\"}}")
                .Reply("PUT /HubSpot/v1/AppUrls", "{\"success\":true,\"data\":{\"id\":1,\"appId\":3,\"type\":0,\"url\":\"r2\"}}");
            var screen = Screen(gateway, new RecordingDialogHandler());

            await screen.LoadData();
            Assert.Equal(new[] { "r", "i", "s", "e" }, new[] { screen.RedirectUrl, screen.InstallUrl, screen.SuccessUrl, screen.ErrorUrl });

            screen.RedirectUrl = "r2";
            Assert.True(await screen.SaveData());

            Assert.Equal(new[] { "GET /HubSpot/v1/Apps/9", "GET /HubSpot/v1/AppUrls/3", "PUT /HubSpot/v1/Apps" }.Concat(Enumerable.Repeat("PUT /HubSpot/v1/AppUrls", 4)),
                gateway.Requests.Select(x => x.Call));
            Assert.Contains("\"Url\":\"r2\"", gateway.Requests[3].Body);
        }

        [Fact]
        public async Task A_missing_app_is_created_and_its_new_id_goes_on_the_new_addresses()
        {
            var gateway = new GatewayHandler()
                .Reply("GET /HubSpot/v1/Apps/9", "{\"success\":false,\"errors\":[{\"errorCode\":3,\"message\":\"app_not_found\"}]}")
                .Reply("POST /HubSpot/v1/Apps", "{\"success\":true,\"data\":{\"id\":5,\"wlOperatorId\":9,\"appId\":77,\"clientId\":\"c\",\"clientSecret\":\"s\"}}")
                .Reply("POST /HubSpot/v1/AppUrls", "{\"success\":true,\"data\":{\"id\":8,\"appId\":5,\"type\":0,\"url\":\"x\"}}");
            var screen = Screen(gateway, new RecordingDialogHandler());

            await screen.LoadData();
            Assert.Equal(ObjectState.Inserted, screen.App.ObjectState);
            screen.App.AppId = 77;
            screen.App.ClientId = "c";
            screen.App.ClientSecret = "s";
            screen.RedirectUrl = screen.InstallUrl = screen.SuccessUrl = screen.ErrorUrl = "x";

            Assert.True(await screen.SaveData());

            var urlPosts = gateway.Requests.Where(x => x.Call == "POST /HubSpot/v1/AppUrls").ToList();
            Assert.Contains("\"WLOperatorId\":9", gateway.Requests.Single(x => x.Call == "POST /HubSpot/v1/Apps").Body);
            Assert.Equal(4, urlPosts.Count);
            Assert.All(urlPosts, x => Assert.Contains("\"AppId\":5", x.Body));
        }

        [Fact]
        public async Task An_incomplete_app_is_not_sent_and_every_missing_field_is_reported()
        {
            var gateway = new GatewayHandler().Reply("GET /HubSpot/v1/Apps/9", "{\"success\":false,\"errors\":[]}");
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(gateway, dialogs);
            await screen.LoadData();

            Assert.False(await screen.SaveData());

            Assert.Equal(7, dialogs.Shown.Single().Count);
            Assert.Single(gateway.Requests);
        }

        [Fact]
        public async Task A_failed_address_is_reported_by_its_type_while_the_others_are_still_saved()
        {
            var gateway = new GatewayHandler()
                .Reply("GET /HubSpot/v1/Apps/9", "{\"success\":true,\"data\":{\"id\":3,\"wlOperatorId\":9,\"appId\":77,\"clientId\":\"c\",\"clientSecret\":\"s\"}}")
                .Reply("GET /HubSpot/v1/AppUrls/3", "{\"success\":true,\"data\":[{\"id\":2,\"appId\":3,\"type\":1,\"url\":\"i\"}]}")
                .Reply("PUT /HubSpot/v1/Apps", "{\"success\":true,\"data\":{\"id\":3,\"wlOperatorId\":9,\"appId\":77,\"clientId\":\"c\",\"clientSecret\":\"s\"}}")
                .Reply("PUT /HubSpot/v1/AppUrls", "{\"success\":false,\"errors\":[{\"errorCode\":5,\"message\":\"appurl_url_required\"}]}")
                .Reply("POST /HubSpot/v1/AppUrls", "{\"success\":true,\"data\":{\"id\":9,\"appId\":3,\"type\":0,\"url\":\"x\"}}");
            var dialogs = new RecordingDialogHandler();
            var screen = Screen(gateway, dialogs);
            await screen.LoadData();
            screen.RedirectUrl = screen.SuccessUrl = screen.ErrorUrl = "x";

            Assert.False(await screen.SaveData());

            Assert.Equal(new[] { "Install_URL" }, dialogs.Shown.Single());
            Assert.Equal(3, gateway.Requests.Count(x => x.Call == "POST /HubSpot/v1/AppUrls"));
        }
    }
}
