using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Events;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityClientSecretListViewModelTests
    {
        [Fact]
        public async Task Reading_the_allowances_loads_them_by_secret_with_names_and_a_blank_entry_row_last()
        {
            using var standIn = new StandIn();
            standIn.Seed("/identity/api/ClientSecrets", new { id = 1, name = "App", secret = "s1" });
            // The allowances are seeded out of order so the expected list shows sorting by secret.
            // Only s1 has a matching client secret, so s2 is expected without a name.
            standIn.Seed("/identity/api/IdentityClient/GetClientSecrets", new { id = 2, clientSecret = "s2", service = "Sms" }, new { id = 1, clientSecret = "s1", service = "Mail" });
            var screen = Screen(standIn, new EventAggregator());

            // The first read starts the load without waiting for it (a read while it is still null starts another).
            _ = screen.ClientServiceAllowances;
            await Loaded(screen);

            Assert.Equal(new[] { ("s1", "App"), ("s2", null), (null, null) },
                screen.ClientServiceAllowances.Select(x => (x.ClientSecret, x.ClientSecretName)));
        }

        [Fact]
        public async Task A_refresh_before_the_grid_has_loaded_loads_the_allowances()
        {
            using var standIn = new StandIn();
            standIn.Seed("/identity/api/IdentityClient/GetClientSecrets", new { id = 1, clientSecret = "s1", service = "Mail" });
            var events = new EventAggregator();
            var screen = Screen(standIn, events);

            // PublishOnCurrentThread runs the screen's handler synchronously, so the load has
            // started before Loaded begins polling.
            events.PublishOnCurrentThread(new RefreshEvent(true, 0));
            await Loaded(screen);

            // The one seeded allowance plus the blank entry row makes two entries.
            Assert.Equal(new[] { "s1", null }, screen.ClientServiceAllowances.Select(x => x.ClientSecret));
        }

        /// <summary>The allowance screen on the stand-in's identity service, as the program builds it.</summary>
        private static IdentityClientSecretListViewModel Screen(StandIn standIn, IEventAggregator events)
        {
            // One HttpClient is shared by both repositories.
            var http = new HttpClient();
            var repository = new ClientSecretAllowanceRepository(http, standIn.Configuration);
            return new IdentityClientSecretListViewModel(new ClientServiceAllowanceService(repository), events, repository,
                new ClientSecretService(new ClientSecretRepository(http, standIn.Configuration), IdentitySetup.Mapper()));
        }

        /// <summary>The load is started without being awaited; this waits until it has finished.</summary>
        private static async Task Loaded(IdentityClientSecretListViewModel screen)
        {
            var clock = Stopwatch.StartNew();
            // Loaded does not assert after five seconds. An unfinished load shows up as failed
            // assertions on the list.
            while (screen.UpdatingData && clock.ElapsedMilliseconds < 5000)
                await Task.Delay(10);
        }
    }
}
