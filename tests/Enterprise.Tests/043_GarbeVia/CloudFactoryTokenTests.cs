/*
 * Tests the token detail screen as the shell would build it. The constructor registers the module
 * and its API clients in an Autofac container, next to the shell's configuration, event
 * aggregator, dialog handler, HttpClient and mapper, and then resolves the screen. The StandIn
 * serves and stores the token route. Requests are logged to a StringWriter and pass through the
 * Refusing handler, which a test can tell to refuse given routes. Each test loads first, then
 * edits, saves or refreshes, and checks the screen's token and the messages ErrorRecorder caught.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.EmployeeStates;
using Enterprise.Tests.ServicesStandIn;
using GarbeVia.Configurations;
using GarbeVia.ViewModels;
using jalvoTra.Configuration;
using Microsoft.Extensions.Configuration;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.GarbeVia
{
    public class CloudFactoryTokenTests : IDisposable
    {
        private const string Tokens = "/office/integrations/cloudfactory/v1/CloudFactoryTokens/1";
        private const string Refresh = "/office/integrations/cloudfactory/v1/Developers/RefreshTokens";

        private readonly StandIn standIn = new StandIn();
        private readonly StringWriter requests = new StringWriter();
        private readonly Refusing gateway = new Refusing();
        private readonly ErrorRecorder errors = new ErrorRecorder();
        private readonly IContainer container;
        private readonly CloudFactoryTokenDetailViewModel screen;

        public CloudFactoryTokenTests()
        {
            standIn.Seed(Tokens, Token("t-1"));
            // Wrapped with Synchronized so that logging from a thread other than the test's cannot
            // corrupt the writer.
            standIn.Host.Log = TextWriter.Synchronized(requests);

            // The module and the shell's clients, with what the shell provides beside them.
            var builder = new ContainerBuilder();
            new CloudFactoryConfiguration().RegisterIoC(builder);
            new CloudFactoryAPIClientConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterInstance(errors).As<IDialogHandler>();
            // The Refusing handler sits under this HttpClient, so calling Forbid in a test turns
            // calls to that route into refusals.
            builder.RegisterInstance(new HttpClient(gateway));
            builder.RegisterInstance(new MapperConfiguration(c => c.AddProfile<CloudFactoryMappingConfiguration>()).CreateMapper()).As<IMapper>();
            container = builder.Build();
            screen = container.Resolve<CloudFactoryTokenDetailViewModel>();
        }

        public void Dispose()
        {
            container.Dispose();
            standIn.Dispose();
        }

        /// <summary>
        /// Builds the token as the route serves it, with id 5, a refresh token, a partner id and a
        /// fixed expiration; only the token text varies.
        /// </summary>
        private static object Token(string token) =>
            new { id = 5, wlOperatorId = 1, token, refreshToken = "r-1", partnerId = "p-1", expirationDate = "2030-01-01T00:00:00" };

        [Fact]
        public async Task Loading_shows_the_operators_token_unchanged()
        {
            await screen.LoadData();

            var token = screen.CloudFactoryToken;
            Assert.Equal((5, "t-1", "r-1", "p-1", new DateTime(2030, 1, 1), ObjectState.Unchanged),
                (token.Id, token.Token, token.RefreshToken, token.PartnerId, token.ExpirationDate, token.ObjectState));
        }

        [Fact]
        public async Task An_edited_token_is_saved_and_reads_back()
        {
            await screen.LoadData();
            screen.CloudFactoryToken.Token = "t-2";

            Assert.True(await screen.SaveData());
            // A successful save resets the state to Unchanged, and reloading then shows the new
            // text under the same id.
            Assert.Equal(ObjectState.Unchanged, screen.CloudFactoryToken.ObjectState);

            await screen.LoadData();
            Assert.Equal((5, "t-2", "p-1"), (screen.CloudFactoryToken.Id, screen.CloudFactoryToken.Token, screen.CloudFactoryToken.PartnerId));
        }

        [Fact]
        public async Task Refreshing_calls_the_developer_route_and_reads_the_token_again()
        {
            await screen.LoadData();
            // What the service's refresh does to the kept token.
            standIn.Seed(Tokens, Token("t-refreshed"));

            await screen.RefreshTokens();

            // The refresh is a GET on the developer route, and the reseeded text showing up proves
            // the token was read again afterwards.
            Assert.Contains("GET " + Refresh + " -> 200", requests.ToString());
            Assert.Equal("t-refreshed", screen.CloudFactoryToken.Token);
        }

        [Fact]
        public async Task Refusals_show_the_clients_messages_and_keep_the_token()
        {
            await screen.LoadData();
            var loaded = screen.CloudFactoryToken;
            // Forbid returns the handler, so the calls chain and both routes are refused from here
            // on.
            gateway.Forbid(Tokens).Forbid(Refresh);

            await screen.LoadData();
            // Load and save report through the overload that takes a message and a list, refresh
            // through the one that takes a single error, so each assertion reads the matching
            // ErrorRecorder field.
            Assert.Equal(("Load Cloud Factory Token", "No access to get cloud factory token"), (errors.Message, Assert.Single(errors.Errors).Message));

            // Editing the kept object gives the refused save a change to send.
            loaded.Token = "t-2";
            Assert.False(await screen.SaveData());
            Assert.Equal(("Save Cloud Factory Token", "No access to update cloud factory token"), (errors.Message, Assert.Single(errors.Errors).Message));

            await screen.RefreshTokens();
            Assert.Equal(("Refresh Tokens", "The tokens were not refreshed"), (errors.Message, errors.Error.Message));
            // None of the refused calls replaced the token object loaded first.
            Assert.Same(loaded, screen.CloudFactoryToken);
        }
    }
}
