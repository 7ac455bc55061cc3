/*
 * Checks that IdentityEmployeeNotMigratedViewModel turns each employee-and-company pair from
 * GetEmployeesNotMigrated into one flat row. It also checks that SearchCompany comes from the
 * CompanyId filter. With the filter set to 12 and 15, LoadData takes 12, the first entry, and
 * turns the string into an int.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using IdentityWPF.Repositories;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityEmployeeNotMigratedViewModelTests
    {
        [Fact]
        public async Task Loading_lists_each_employee_with_the_company_and_takes_the_first_filtered_company()
        {
            using var standIn = new StandIn();
            standIn.Seed("/identity/api/Identity/GetEmployeesNotMigrated",
                new { employee = new { id = 4, name = "Anna", login = "anna" }, company = new { id = 12, name = "Acme" } });
            var configuration = standIn.Configuration;
            var screen = new IdentityEmployeeNotMigratedViewModel(configuration, new EventAggregator(),
                new IdentityEmployeeService(new IdentityEmployeeRepository(new HttpClient(), configuration), IdentitySetup.Mapper()));
            // The filter holds strings, and only its first value is expected to become
            // SearchCompany.
            screen.Filters = new Dictionary<string, List<string>> { ["CompanyId"] = new List<string> { "12", "15" } };

            await screen.LoadData();

            var row = Assert.Single(screen.Employees);
            // Each nested field lands in its own column: employee id 4, the name and the login,
            // then company id 12 and its name.
            Assert.Equal((4, "Anna", "anna", 12, "Acme"), (row.EmployeeID, row.EmployeeName, row.EmployeeLogin, row.CompanyID, row.CompanyName));
            Assert.Equal(12, screen.SearchCompany);
        }
    }
}
