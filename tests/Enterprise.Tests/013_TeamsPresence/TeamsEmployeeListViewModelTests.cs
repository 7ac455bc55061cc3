/*
 * Loads one company's staff list through TeamsEmployeeListViewModel, built by hand from an
 * EmployeeRepository and EmployeeService over a StandIn seeded with employees of two companies.
 * The test checks the list order and the InTenant flag. It also checks that the busy indicator is
 * cleared after loading and that no error dialog was shown.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using TeamsPresence.Repositories;
using TeamsPresence.ViewModels;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsEmployeeListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_lists_the_companys_staff_in_the_tenant_first_then_by_employee_id()
        {
            // Only the items under company 7's path may be listed; the item seeded under company 8
            // must not appear.
            standIn.Seed("/office/Teams/v1/Employees/7",
                new { id = 1, employeeId = 2, companyId = 7, name = "Ole" },
                new { id = 2, employeeId = 9, companyId = 7, name = "Kim", graphId = "g9" },
                new { id = 3, employeeId = 5, companyId = 7, name = "Eva", graphId = "g5" });
            standIn.Seed("/office/Teams/v1/Employees/8", new { id = 4, employeeId = 3, companyId = 8, name = "Per" });
            var dialogs = new RecordingDialogHandler();
            var repository = new EmployeeRepository(new HttpClient(), standIn.Configuration);
            var screen = new TeamsEmployeeListViewModel(standIn.Configuration, new EventAggregator(),
                new TeamsPresence.Services.EmployeeService(repository, TeamsSetup.Mapper()), dialogs) { CompanyId = 7 };

            await screen.LoadData();

            // Rows with a graphId count as in the tenant and come first, sorted by employee id (5,
            // then 9). Employee 2, which has no graphId, comes after them.
            Assert.Equal(new[] { 5, 9, 2 }, screen.Employees.Select(x => x.EmployeeId));
            Assert.True(screen.Employees[0].InTenant);
            Assert.False(screen.Employees[2].InTenant);
            Assert.False(screen.ShowBusyIndicator);
            Assert.Empty(dialogs.Shown);
        }
    }
}
