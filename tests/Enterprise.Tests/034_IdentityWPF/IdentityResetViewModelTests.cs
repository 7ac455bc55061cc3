/*
 * Tests IdentityResetViewModel and IdentityResetService. The load test reads active employees from
 * the StandIn through the real ERPCompanyClient. It reads password reset schedules from the
 * in-memory ScheduleRepository, because they come from a POST the StandIn cannot answer with
 * matching data. The delete test goes through the real IdentityResetRepository and checks the
 * request path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CompanyAPI;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using IdentityWPF.DTO;
using IdentityWPF.Repositories;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services;
using IdentityWPF.ViewModels;
using Xunit;

namespace Enterprise.Tests.IdentityWPF
{
    public class IdentityResetViewModelTests : IDisposable
    {
        /// <summary>
        /// The schedules of the employees asked for. The service answers that POST (ids in the body)
        /// with the matching schedules, which the stand-in can't give: it keeps posted items only.
        /// </summary>
        private class ScheduleRepository : IIdentityResetRepository
        {
            /// <summary>
            /// Holds the employee ids from the last GetPasswordSchedules call, so a test can check
            /// which ids the screen asked for.
            /// </summary>
            public List<int> Asked;

            public Task<List<PasswordResetSchedule>> GetPasswordSchedules(List<int> ids)
            {
                Asked = ids;
                // Always returns the same three schedules, whatever ids were asked: schedule 10
                // for employee 2, schedule 11 for employee 1 and schedule 12 for employee 99.
                return Task.FromResult(new List<PasswordResetSchedule>
                {
                    new PasswordResetSchedule { Id = 10, EmployeeID = 2 }, new PasswordResetSchedule { Id = 11, EmployeeID = 1 }, new PasswordResetSchedule { Id = 12, EmployeeID = 99 },
                });
            }

            /// <summary>
            /// Deleting is tested only through the real repository, so this double refuses it.
            /// </summary>
            public Task<HttpResponseMessage> DeleteScheduledReset(List<int> ids) => throw new NotSupportedException();
        }

        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_shows_the_active_employees_schedules_named_and_in_employee_order()
        {
            standIn.Seed("/erp/api/Company/GetActiveEmployees", new { id = 1, name = "Anna", companyID = 7 }, new { id = 2, name = "Bo", companyID = 7 });
            var schedules = new ScheduleRepository();
            var screen = new IdentityResetViewModel(new EventAggregator(), standIn.Configuration,
                new IdentityResetService(schedules), new ERPCompanyClient(new HttpClient(), standIn.Configuration)) { CompanyId = 7 };

            await screen.LoadData();

            // The screen asks for the schedules of the active employees, ids 1 and 2, in the order
            // the service listed the employees.
            Assert.Equal(new[] { 1, 2 }, schedules.Asked);
            // The schedule of an employee that is not active (99) is left out.
            Assert.Equal(new[] { (11, "Anna"), (10, "Bo") }, screen.PasswordResetSchedules.Select(x => (x.Id, x.Name)));
        }

        [Fact]
        public async Task Deleting_schedules_posts_their_ids_to_the_identity_service()
        {
            var service = new IdentityResetService(new IdentityResetRepository(new HttpClient(), standIn.Configuration));

            // Ids 10 and 11 go to the identity delete endpoint. The response carries its request,
            // so the path can be read back.
            var response = await service.DeleteScheduleForSelectedEmployee(new List<int> { 10, 11 });

            Assert.True(response.IsSuccessStatusCode);
            Assert.Equal("/identity/api/Identity/DeleteSchedulePasswordReset", response.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
