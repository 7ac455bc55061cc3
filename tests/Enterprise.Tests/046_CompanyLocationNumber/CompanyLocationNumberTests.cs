/*
 * Tests the company location number screen end to end against a StandIn HTTP service seeded with
 * locations, direct numbers, mobiles and location links for company 7. Each test builds the real
 * service and clients on the StandIn configuration, loads the view model and picks a location with
 * Select. It then edits through Add and Remove and checks the display list, the pending Changes,
 * and what SaveData stores or refuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CompanyServiceAPI;
using ApiClients.MobileAPI;
using Authentication;
using Caliburn.Micro;
using CompanyLocationNumber.Clients;
using CompanyLocationNumber.Enums;
using CompanyLocationNumber.Services;
using CompanyLocationNumber.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using Xunit;

namespace Enterprise.Tests.CompanyLocationNumbers
{
    public class CompanyLocationNumberTests : IDisposable
    {
        /// <summary>
        /// The seed below uses this path's byCompany/7 child, and the save tests inspect
        /// StandIn.Stored for this path.
        /// </summary>
        private const string LocationNumbers = "/office/Companies/v1/LocationNumbers";

        private readonly StandIn standIn = new StandIn();

        /// <summary>Company 7 has the locations Vest (2) and Nord (1); 4510 is both a direct line and a mobile.</summary>
        public CompanyLocationNumberTests()
        {
            standIn.Seed("/office/Companies/v1/Locations/7", new { id = 2, company = 7, location = "Vest" }, new { id = 1, company = 7, location = "Nord" });
            standIn.Seed("/office/DDI/v1/DDIs/7", new { id = 5, company = 7, number = "4520" }, new { id = 6, company = 7, number = "4510" });
            standIn.Seed("/mobiles/api/Mobiles/7", new { id = 8, mobileNumber = "4530" }, new { id = 9, mobileNumber = "4510" });
            // Vest (2) starts linked to 4520 and Nord (1) to 4510. The DDI 4510 and the mobile
            // 4510 must merge into one entry in AllNumbers.
            standIn.Seed(LocationNumbers + "/byCompany/7", new { companyLocationId = 2, phone = "4520" }, new { companyLocationId = 1, phone = "4510" });
        }

        public void Dispose() => standIn.Dispose();

        private async Task<CompanyLocationNumberViewModel> LoadedScreen()
        {
            var configuration = standIn.Configuration;
            var http = new HttpClient();
            var service = new CompanyLocationNumberService(new CompanyClient(http, configuration), new DDIClient(http, configuration),
                new MobileClient(http, configuration), new CompanyLocationNumberClient(http, configuration));
            // The same HttpClient and configuration back all four clients, and the token manager
            // gets 10032 as its only entry in AuthTokenFunctions.
            var tokens = new TokenManager(null, new Token(), null, null, configuration) { AuthTokenFunctions = new List<int> { 10032 } };
            // CompanyId is set in the initializer so that LoadData fetches company 7's records.
            var screen = new CompanyLocationNumberViewModel(configuration, new EventAggregator(), tokens, service) { CompanyId = 7 };
            await screen.LoadData();
            return screen;
        }

        private static void Select(CompanyLocationNumberViewModel screen, string location)
        {
            screen.SelectedLocation = screen.Locations.Single(x => x.Location == location);
            // UpdateLocationNumbers is called by hand after the selection changes, and the tests
            // read DisplayLocationNumbers only after that.
            screen.UpdateLocationNumbers();
        }

        [Fact]
        public async Task Loading_lists_locations_by_name_and_each_number_once()
        {
            var screen = await LoadedScreen();

            // Locations come back ordered by name although Vest was seeded first, and the numbers
            // are sorted with duplicates removed.
            Assert.Equal(new[] { "Nord", "Vest" }, screen.Locations.Select(x => x.Location));
            Assert.Equal(new[] { "4510", "4520", "4530" }, screen.AllNumbers);
            Select(screen, "Vest");
            Assert.Equal("4520", Assert.Single(screen.DisplayLocationNumbers).Phone);
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task Pending_additions_and_removals_show_at_once_and_cancel_each_other()
        {
            var screen = await LoadedScreen();
            Select(screen, "Nord");

            // Nord already has 4510, so adding 4530 and 4510 leaves one 4510 in the display, next
            // to 4530, in number order.
            screen.SelectedNumbers = new List<string> { "4530", "4510" };
            screen.Add();
            Assert.Equal(new[] { "4510", "4530" }, screen.DisplayLocationNumbers.Select(x => x.Phone));
            screen.SelectedLocationNumbers = screen.DisplayLocationNumbers.ToList();
            // Removing both cancels the pending 4530 addition outright and leaves one change: the
            // removal of the stored 4510.
            screen.Remove();
            Assert.Empty(screen.DisplayLocationNumbers);
            Assert.Equal(State.Removed, Assert.Single(screen.Changes).Key);

            screen.SelectedNumbers = new List<string> { "4510" };
            // Adding 4510 back cancels that removal, so nothing is pending.
            screen.Add();
            Assert.Equal("4510", Assert.Single(screen.DisplayLocationNumbers).Phone);
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task Saving_an_addition_reaches_the_service_and_clears_the_edits()
        {
            var screen = await LoadedScreen();
            Select(screen, "Vest");
            screen.SelectedNumbers = new List<string> { "4530" };
            screen.Add();

            Assert.True(await screen.SaveData());

            // Exactly one record arrives, linking Vest's id 2 to 4530.
            var stored = Assert.Single(standIn.Stored(LocationNumbers));
            Assert.Equal(2, (int)stored["companyLocationId"]);
            Assert.Equal("4530", (string)stored["phone"]);
            Assert.False(screen.HasChanges());
        }

        [Fact]
        public async Task A_second_save_while_the_first_runs_sends_nothing()
        {
            var screen = await LoadedScreen();
            Select(screen, "Vest");
            screen.SelectedNumbers = new List<string> { "4530" };
            screen.Add();

            // The first save is not awaited, so the second call finds it still running and returns
            // false at once without sending a request.
            var first = screen.SaveData();
            Assert.False(await screen.SaveData());
            Assert.True(await first);

            Assert.Single(standIn.Stored(LocationNumbers));
        }

        [Fact]
        public async Task A_refused_removal_keeps_the_pending_edits()
        {
            // The service holds no link 2/4520 at its location-number path, so it refuses the delete.
            var screen = await LoadedScreen();
            Select(screen, "Vest");
            screen.SelectedLocationNumbers = screen.DisplayLocationNumbers.ToList();
            screen.Remove();

            // The refusal reaches the caller as an HttpRequestException from SaveData.
            await Assert.ThrowsAsync<HttpRequestException>(() => screen.SaveData());

            // The removal is still pending, and the busy indicator is reset even though the save
            // threw.
            Assert.Equal(State.Removed, Assert.Single(screen.Changes).Key);
            Assert.False(screen.ShowBusyIndicator);
        }
    }
}
