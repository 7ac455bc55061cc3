/*
 * Runs the employee part's services and API clients against a fresh StandIn, mapping with the
 * part's own AutoMapper profile, and checks both what comes back and what the store holds. xUnit
 * builds a new instance for each test, so these fields give every test its own store, HttpClient
 * and mapper, and Dispose closes the store afterwards. The last test builds the employee wizard's
 * view model with real services for the data it loads and null for the rest, then waits for its
 * asynchronous load to finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using AutoMapper;
using Employees.Configurations;
using Employees.Presentations;
using Employees.Repositories;
using Employees.Services;
using Employees.ViewModels.Dialogs;
using Enterprise.Tests.Roles;
using Enterprise.Tests.ServicesStandIn;
using Mobiles.Contracts.DTOs;
using RoleSystem;
using RoleSystem.ViewModels;
using Xunit;

namespace Enterprise.Tests.Employees
{
    /// <summary>
    /// The employee screens' services and clients against the local service stand-in, and the
    /// wizard's view model loading from it. The screens' views (list, detail, wizard) are WPF and
    /// can't be built under Mono.
    /// </summary>
    public class EmployeeTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly HttpClient http = new HttpClient();
        /// <summary>
        /// The services here map between their DTOs and models through this profile.
        /// </summary>
        private readonly IMapper mapper = new MapperConfiguration(c => c.AddProfile<EmployeeMappingConfiguration>()).CreateMapper();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Finds a property by name ignoring case, so the checks hold whichever casing the stored
        /// JSON uses; First throws when the property is absent.
        /// </summary>
        private static JsonNode Value(JsonObject item, string name) =>
            item.First(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        [Fact]
        public async Task A_followed_employee_is_saved_and_listed_among_the_employee_task_followers()
        {
            var service = new EmployeeTaskFollowersService(new EmployeeTaskFollowersClient(http, standIn.Configuration), mapper);

            // Created for employee 4 and read back by the same id; the one follower listed must be
            // employee 9.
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

            // Any positive ID shows the create came back with the stored record's id.
            Assert.True(created.Data.ID > 0);
            Assert.Equal(3, Assert.Single(listed.Data).CompanyLocationId);
        }

        [Fact]
        public async Task A_task_setup_is_saved_for_the_employee()
        {
            var service = new global::Employees.Services.TaskService(new TaskClient(http, standIn.Configuration), mapper);

            var saved = await service.CreateTaskSetup(new TaskSetup { EmployeeID = 4, TaskGroupID = 2, AutoCloseOnSave = true });

            Assert.True(saved.ID > 0);
            // The setup must land under the v1 TaskSetups route, with the employee and task group
            // as sent.
            var stored = Assert.Single(standIn.Stored("/office/Tasks/v1/TaskSetups"));
            Assert.Equal(4, (int)Value(stored, "employeeId"));
            Assert.Equal(2, (int)Value(stored, "taskGroupId"));
        }

        [Fact]
        public async Task The_wizard_is_offered_the_company_mobiles_without_an_employee()
        {
            // Seeded under the company's own path, so the request for company 7 has to reach
            // /GetMobilesWithoutEmployees/7 to find it.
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

            // The mobile is seeded without an employee. After the update the single stored record
            // has employeeId 4, so the update replaced that record instead of adding a second one.
            var saved = await service.UpdateMobile(new MobileDTO { Id = 5, Company = 7, Extension = 21, MobileNumber = "4510", EmployeeId = 4 });

            Assert.Equal(4, saved.Data.EmployeeId);
            Assert.Equal(4, (int)Value(Assert.Single(standIn.Stored("/mobiles/api/Mobiles")), "employeeId"));
        }

        [Fact]
        public async Task Loading_the_wizard_tells_its_view_the_free_sip_extensions_mobiles_and_other_numbers()
        {
            // Empty roles and functions let the role step of the load finish without data.
            standIn.Seed("/identity/api/role/RolesAndFunctions", new { roles = new object[0], functions = new object[0] });
            var events = new global::Caliburn.Micro.EventAggregator();
            var wizard = new EmployeeWizardViewModel(standIn.Configuration, null, events, null, null,
                new CompanyServiceService(new CompanyRepositories(http, standIn.Configuration), mapper), new global::Employees.Services.EmployeeService(new EmployeeClient(http, standIn.Configuration), mapper),
                new SipExtensionServices(new SipExtensionClient(http, standIn.Configuration)), new MobilService(new MobileRepositories(http, standIn.Configuration)),
                new ContactServices(new ContactRepositories(http, standIn.Configuration)), null, null, null, null,
                new RoleAssigmentWizardViewModel(new RoleListViewModel(), new RoleListViewModel(), new RoleListViewModel(), null, events),
                new RoleApiClient(http, new RightsManager(new FunctionClaims(new int[0])), standIn.Configuration));
            var told = new List<string>();
            wizard.PropertyChanged += (s, e) => told.Add(e.PropertyName);
            wizard.RoleListViewModelEdit.PropertyChanged += (s, e) => told.Add(e.PropertyName); // the load's last step

            // Called as the Loaded handler would be, with null sender and arguments; the load runs
            // on after this returns, which is why the loop below waits for it.
            wizard.EmployeeSettings_Loaded(null, null);
            // Polls every 50 ms for up to 200 tries, about 10 seconds, until the roles list
            // reports FilteredRoles. On a timeout the checks below still run and fail for whatever
            // was not raised.
            for (int i = 0; i < 200 && !told.Contains("FilteredRoles"); i++)
                await Task.Delay(50);

            Assert.Contains("SIPExtensions", told);
            Assert.Contains("Mobiles", told);
            Assert.Contains("MobilesOthers", told);
        }
    }
}
