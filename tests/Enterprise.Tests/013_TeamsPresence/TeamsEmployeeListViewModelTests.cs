using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsEmployeeListViewModelTests
    {
        private static (TeamsEmployeeListViewModel, RecordingDialogHandler) Screen(TeamsServiceHandler service)
        {
            var repository = new EmployeeRepository(new HttpClient(service), TeamsSetup.Configuration());
            var dialogs = new RecordingDialogHandler();
            var screen = new TeamsEmployeeListViewModel(TeamsSetup.Configuration(), new EventAggregator(),
                new TeamsPresence.Services.EmployeeService(repository, TeamsSetup.Mapper()), dialogs) { CompanyId = 7 };
            return (screen, dialogs);
        }

        [Fact]
        public async Task Loading_lists_the_companys_staff_in_the_tenant_first_then_by_employee_id()
        {
            var service = new TeamsServiceHandler("{\"success\":true,\"data\":[" +
                "{\"employeeId\":2,\"name\":\"Ole\"}," +
                "{\"employeeId\":9,\"name\":\"Kim\",\"graphId\":\"g9\"}," +
                "{\"employeeId\":5,\"name\":\"Eva\",\"graphId\":\"g5\"}]}");
            var (screen, dialogs) = Screen(service);

            await screen.LoadData();

            Assert.Equal(TeamsSetup.Gateway + "/Teams/v1/Employees/7", service.Requests.Single().Uri);
            Assert.Equal(new[] { 5, 9, 2 }, screen.Employees.Select(x => x.EmployeeId));
            Assert.True(screen.Employees[0].InTenant);
            Assert.False(screen.Employees[2].InTenant);
            Assert.False(screen.ShowBusyIndicator);
            Assert.Empty(dialogs.Shown);
        }

        [Fact]
        public async Task A_failed_load_shows_the_errors_by_code_name_and_keeps_the_list()
        {
            var service = new TeamsServiceHandler("{\"success\":false,\"errors\":[{\"errorCode\":4,\"message\":\"No user\"}]}");
            var (screen, dialogs) = Screen(service);
            var before = screen.Employees;

            await screen.LoadData();

            var error = Assert.Single(Assert.Single(dialogs.Shown)["Loading"]);
            Assert.Equal("GRAPH_USER_ERROR", error.Code);
            Assert.Equal("No user", error.Message);
            Assert.Same(before, screen.Employees);
            Assert.False(screen.ShowBusyIndicator);
        }
    }
}
