using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IdentityWPF.Presentation;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using RoleSystem;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class ClientServiceAllowanceTests
    {
        private static ClientServiceAllowanceService Service(IdentityGateway gateway) =>
            new ClientServiceAllowanceService(new ClientSecretAllowanceRepository(new HttpClient(gateway), IdentitySetup.Configuration()));

        [Fact]
        public async Task Saving_creates_unsaved_rows_updates_stored_ones_and_skips_incomplete_ones()
        {
            var gateway = new IdentityGateway()
                .On("POST /api/IdentityClient/PostClientSecret", "{\"id\":8,\"clientSecret\":\"s1\",\"service\":\"Mail\",\"created\":\"2024-01-02T00:00:00\"}")
                .On("PUT /api/IdentityClient/EditClientSecret", "{\"id\":3,\"clientSecret\":\"s2\",\"service\":\"Sms\",\"created\":\"2024-01-02T00:00:00\",\"lastEdit\":null}");
            var rows = new List<ClientServiceAllowance>
            {
                new ClientServiceAllowance { ClientSecret = "s1", Service = "Mail" },
                new ClientServiceAllowance { ID = 3, ClientSecret = "s2", Service = "Sms" },
                new ClientServiceAllowance { ID = 4, ClientSecret = "s3" },
            };

            var saved = await Service(gateway).UpdateItems(rows);

            Assert.Equal(new[] { "POST /api/IdentityClient/PostClientSecret", "PUT /api/IdentityClient/EditClientSecret" }, gateway.Requests);
            Assert.Equal(new[] { (8, ""), (3, "") }, saved.Select(x => (x.ID, x.LastEdit)));
        }

        [Fact]
        public async Task A_failed_load_throws_with_the_status_code()
        {
            var gateway = new IdentityGateway().On("GET /api/IdentityClient/GetClientSecrets", "", HttpStatusCode.Forbidden);

            var error = await Assert.ThrowsAsync<ApiException>(() => Service(gateway).GetItems());

            Assert.Equal(403, error.StatusCode);
        }
    }
}
