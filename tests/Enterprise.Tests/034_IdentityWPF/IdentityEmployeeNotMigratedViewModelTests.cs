using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityEmployeeNotMigratedViewModelTests
    {
        [Fact]
        public async Task Loading_asks_for_the_operator_and_filtered_company_and_lists_employee_with_company()
        {
            var gateway = new IdentityGateway().On("GET /api/Identity/GetEmployeesNotMigrated?wlOperatorID=5&companyId=12",
                "[{\"employee\":{\"id\":4,\"name\":\"Anna\",\"login\":\"anna\"},\"company\":{\"id\":12,\"name\":\"Acme\"}}]");
            var configuration = IdentitySetup.Configuration();
            var screen = new IdentityEmployeeNotMigratedViewModel(configuration, new EventAggregator(),
                new IdentityEmployeeService(new IdentityEmployeeRepository(new HttpClient(gateway), configuration), IdentitySetup.Mapper()));
            screen.Filters = new Dictionary<string, List<string>> { ["CompanyId"] = new List<string> { "12", "15" } };

            await screen.LoadData();

            var row = Assert.Single(screen.Employees);
            Assert.Equal((4, "Anna", "anna", 12, "Acme"), (row.EmployeeID, row.EmployeeName, row.EmployeeLogin, row.CompanyID, row.CompanyName));
            Assert.Equal(12, screen.SearchCompany);
        }
    }
}
