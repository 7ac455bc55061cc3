using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CompanyAPI;
using Caliburn.Micro;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityResetViewModelTests
    {
        [Fact]
        public async Task Loading_shows_the_active_employees_schedules_named_and_in_employee_order()
        {
            var gateway = new IdentityGateway()
                .On("GET /api/Company/GetActiveEmployees/?companyID=7", "[{\"id\":1,\"name\":\"Anna\"},{\"id\":2,\"name\":\"Bo\"}]")
                .On("POST /api/Identity/GetPasswordResetSchedule", "[{\"id\":10,\"employeeID\":2},{\"id\":11,\"employeeID\":1},{\"id\":12,\"employeeID\":99}]");
            var configuration = IdentitySetup.Configuration();
            var http = new HttpClient(gateway);
            var screen = new IdentityResetViewModel(new EventAggregator(), configuration,
                new IdentityResetService(new IdentityResetRepository(http, configuration)), new ERPCompanyClient(http, configuration)) { CompanyId = 7 };

            await screen.LoadData();

            Assert.Equal("[1,2]", gateway.Bodies.Last());
            // The schedule of an employee that is not active (99) is left out.
            Assert.Equal(new[] { (11, "Anna"), (10, "Bo") }, screen.PasswordResetSchedules.Select(x => (x.Id, x.Name)));
        }

        [Fact]
        public async Task Deleting_schedules_posts_their_ids_and_a_refusal_gives_null()
        {
            var gateway = new IdentityGateway().On("POST /api/Identity/DeleteSchedulePasswordReset", "", System.Net.HttpStatusCode.BadRequest);
            var configuration = IdentitySetup.Configuration();
            var service = new IdentityResetService(new IdentityResetRepository(new HttpClient(gateway), configuration));

            var response = await service.DeleteScheduleForSelectedEmployee(new System.Collections.Generic.List<int> { 10, 11 });

            Assert.Equal("POST /api/Identity/DeleteSchedulePasswordReset", gateway.Requests.Single());
            Assert.Equal("[10,11]", gateway.Bodies.Single());
            Assert.Null(response);
        }
    }
}
