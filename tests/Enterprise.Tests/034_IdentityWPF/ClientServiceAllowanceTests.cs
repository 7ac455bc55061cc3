/*
 * Checks how ClientServiceAllowanceService.UpdateItems sends a list of allowances through
 * ClientSecretAllowanceRepository to the StandIn host. Rows without an ID are posted, rows with an
 * ID are edited, and the copies the service returns are what UpdateItems hands back. Each test
 * builds a fresh service over the class's StandIn. Seed sets what an identity endpoint holds and
 * Stored reads back what was sent to it. The StandIn is disposed after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Enterprise.Tests.ServicesStandIn;
using IdentityWPF.Presentation;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using RoleSystem;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class ClientServiceAllowanceTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private ClientServiceAllowanceService Service() =>
            new ClientServiceAllowanceService(new ClientSecretAllowanceRepository(new HttpClient(), standIn.Configuration));

        [Fact]
        public async Task Saving_creates_unsaved_rows_updates_stored_ones_and_skips_incomplete_ones()
        {
            // The service keeps the allowance that EditClientSecret replaces.
            standIn.Seed("/identity/api/IdentityClient/EditClientSecret", new { id = 3, clientSecret = "s2", service = "Mail" });
            var rows = new List<ClientServiceAllowance>
            {
                new ClientServiceAllowance { ClientSecret = "s1", Service = "Mail" },
                new ClientServiceAllowance { ID = 3, ClientSecret = "s2", Service = "Sms" },
                new ClientServiceAllowance { ID = 4, ClientSecret = "s3" },
            };

            var saved = await Service().UpdateItems(rows);

            // Three rows go in and two come back. The row without an ID gets ID 1 from the post.
            // Row 3 keeps its Sms service even though the seeded copy said Mail. Row 4 has no
            // Service, so it is not sent. LastEdit comes back empty on both.
            Assert.Equal(new[] { (1, "s1", "Mail", ""), (3, "s2", "Sms", "") }, saved.Select(x => (x.ID, x.ClientSecret, x.Service, x.LastEdit)));
            // Exactly one post was stored, and it carries the unsaved row's secret.
            Assert.Equal("s1", Assert.Single(standIn.Stored("/identity/api/IdentityClient/PostClientSecret"))["ClientSecret"].GetValue<string>());
            // The edit carries the row's own service, not the seeded one.
            Assert.Equal("Sms", Assert.Single(standIn.Stored("/identity/api/IdentityClient/EditClientSecret"))["Service"].GetValue<string>());
        }

        [Fact]
        public async Task A_refused_save_throws_with_the_status_code()
        {
            // The service keeps no allowance 3, so it refuses to edit it.
            var rows = new List<ClientServiceAllowance> { new ClientServiceAllowance { ID = 3, ClientSecret = "s2", Service = "Sms" } };

            // The edit of an ID the service does not hold is answered with 404. UpdateItems
            // surfaces that as an ApiException carrying the status instead of returning a list.
            var error = await Assert.ThrowsAsync<ApiException>(() => Service().UpdateItems(rows));

            Assert.Equal(404, error.StatusCode);
        }
    }
}
