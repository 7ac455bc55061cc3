/*
 * Calls the employee services through their real clients and one AutoMapper mapper, against a
 * StandIn that records JSON per path. Each test instance gets its own StandIn, disposed
 * afterwards. A test creates or updates one record through a service, then reads it back through
 * the service or inspects what the StandIn stored.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using AutoMapper;
using Employees.Configurations;
using Employees.Presentations;
using Employees.Repositories;
using Employees.Services;
using Enterprise.Tests.ServicesStandIn;
using Mobiles.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.Employees
{
    /// <summary>
    /// The employee screens' services and clients against the local service stand-in. The screens
    /// themselves (list, detail, wizard) and the Employee presentation model can't be built under
    /// Mono: Employee holds RoleSystem's RoleModel, whose brush needs WPF's PresentationCore.
    /// </summary>
    public class EmployeeTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly HttpClient http = new HttpClient();
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<EmployeeMappingConfiguration>()).CreateMapper();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Looks up a property ignoring case, so the check holds whether the client wrote
        /// camel-case or Pascal-case names. First throws if the property is missing, which fails
        /// the test.
        /// </summary>
        private static JsonNode Value(JsonObject item, string name) =>
            item.First(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        [Fact]
        public async Task A_followed_employee_is_saved_and_listed_among_the_employee_task_followers()
        {
            var service = new EmployeeTaskFollowersService(new EmployeeTaskFollowersClient(http, standIn.Configuration), mapper);

            // The follow is created for employee 4 and then listed by that same id, so the list
            // must hold exactly the followed employee 9.
            var created = await service.CreateEmployeeTaskFollowers(new EmployeeTaskFollowers { EmployeeID = 4, FollowedEmployeeId = 9 });
            var listed = await service.GetEmployeeTaskFollowers(4);

            Assert.True(created.Success);
            Assert.Equal(9, Assert.Single(listed.Data).FollowedEmployeeId);
        }

        [Fact]
        public async Task A_location_added_to_an_employee_is_saved_and_read_back()
        {
            var service = new EmployeeLocationsService(new EmployeeLocationsClient(http, standIn.Configuration), mapper);

            var created = await service.CreateEmployeeLocation(new EmployeeCompanyLocation { EmployeeId = 4, Company = 7, CompanyLocationId = 3 }, 1);
            var listed = await service.GetEmployeeLocations(4, 1);

            // A positive ID shows the StandIn assigned one on create.
            Assert.True(created.Data.ID > 0);
            Assert.Equal(3, Assert.Single(listed.Data).CompanyLocationId);
        }

        [Fact]
        public async Task A_task_setup_is_saved_for_the_employee()
        {
            // The global prefix is needed because the enclosing namespace
            // Enterprise.Tests.Employees would otherwise capture the name Employees.
            var service = new global::Employees.Services.TaskService(new TaskClient(http, standIn.Configuration), mapper);

            var saved = await service.CreateTaskSetup(new TaskSetup { EmployeeID = 4, TaskGroupID = 2, AutoCloseOnSave = true });

            Assert.True(saved.ID > 0);
            // Reads the raw stored record from the path the task client posts to. This checks the
            // wire field names and values as well as the returned ID.
            var stored = Assert.Single(standIn.Stored("/office/Tasks/v1/TaskSetups"));
            Assert.Equal(4, (int)Value(stored, "employeeId"));
            Assert.Equal(2, (int)Value(stored, "taskGroupId"));
        }

        [Fact]
        public async Task The_wizard_is_offered_the_company_mobiles_without_an_employee()
        {
            // Seeded under the company-specific path, so the service called with company 7 must
            // build that same path.
            standIn.Seed("/mobiles/api/Mobiles/GetMobilesWithoutEmployees/7", new { id = 5, company = 7, extension = 21, mobileNumber = "4510" });
            var service = new MobilService(new MobileRepositories(http, standIn.Configuration));

            var offered = await service.GetMobilesWithOutEmployees(7);

            Assert.Equal("4510", Assert.Single(offered.Data).MobileNumber);
        }

        [Fact]
        public async Task Linking_a_mobile_to_an_employee_saves_that_one_mobile()
        {
            standIn.Seed("/mobiles/api/Mobiles", new { id = 5, company = 7, extension = 21, mobileNumber = "4510" });
            var service = new MobilService(new MobileRepositories(http, standIn.Configuration));

            // EmployeeId 4 is the only difference from the seeded mobile.
            var saved = await service.UpdateMobile(new MobileDTO { Id = 5, Company = 7, Extension = 21, MobileNumber = "4510", EmployeeId = 4 });

            Assert.Equal(4, saved.Data.EmployeeId);
            // Single shows the update replaced the seeded mobile rather than adding a second one.
            Assert.Equal(4, (int)Value(Assert.Single(standIn.Stored("/mobiles/api/Mobiles")), "employeeId"));
        }
    }
}
