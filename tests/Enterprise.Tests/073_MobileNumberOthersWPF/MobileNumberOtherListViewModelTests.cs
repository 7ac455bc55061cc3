using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.MobileNumberOthers
{
    public class MobileNumberOtherListViewModelTests : IDisposable
    {
        private readonly MobileNumberOtherSetup setup = new MobileNumberOtherSetup();

        public void Dispose() => setup.Dispose();

        /// <summary>
        /// Seeds employee 11 and two numbers for company 3. Number 2 has no employee, so its
        /// EmployeeName is expected to be null.
        /// </summary>
        private MobileNumberOtherSetup WithNumbers()
        {
            setup.StandIn.Seed("/office/Employees/v1/Employees/3", new { id = 11, name = "Anna" });
            setup.StandIn.Seed(MobileNumberOtherSetup.Numbers + "/3",
                new { id = 1, companyId = 3, employeeId = 11, name = "Anna's private", emailAddress = "anna@example.test" },
                new { id = 2, companyId = 3, name = "Reception" });
            return setup;
        }

        [Fact]
        public async Task Loading_names_the_employees_and_marks_the_rows_unchanged()
        {
            var screen = WithNumbers().List();

            await screen.LoadData();

            Assert.Equal(new[] { (1, "Anna's private", "Anna"), (2, "Reception", (string)null) },
                screen.MobileNumberOthers.Select(x => (x.Id, x.Name, x.EmployeeName)));
            Assert.All(screen.MobileNumberOthers, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // The blank "no employee" choice comes first.
            Assert.Equal(new[] { 0, 11 }, screen.Employees.Select(x => x.Id));
        }

        [Fact]
        public async Task Saving_sends_the_edited_and_the_new_number_to_the_service()
        {
            var screen = WithNumbers().List();
            await screen.LoadData();
            screen.MobileNumberOthers.Single(x => x.Id == 2).Name = "Front desk";
            // EmployeeId 0 is the blank "no employee" choice, and the stored row is expected to
            // carry no employeeId.
            setup.Dialog.Edit = x => { x.Name = "Spare"; x.EmployeeId = 0; };
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            var stored = setup.StandIn.Stored(MobileNumberOtherSetup.Numbers)
                .Select(x => (MobileNumberOtherSetup.Value(x, "name"), MobileNumberOtherSetup.Value(x, "companyId"), MobileNumberOtherSetup.Value(x, "employeeId")));
            // Value returns null for a property that is missing or JSON null, and returns numbers
            // as text, so companyId reads as "3".
            Assert.Contains(("Front desk", "3", null), stored);
            Assert.Contains(("Spare", "3", null), stored);
            Assert.All(screen.MobileNumberOthers, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_refused_save_shows_the_errors_by_name_and_id_and_keeps_the_row()
        {
            var screen = WithNumbers().List();
            await screen.LoadData();
            // Someone else removes number 2 meanwhile, so the service refuses its deletion.
            (await new HttpClient().DeleteAsync($"http://127.0.0.1:{setup.StandIn.Host.Port}{MobileNumberOtherSetup.Numbers}/3/2")).EnsureSuccessStatusCode();
            screen.MobileNumberOthers.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;

            Assert.False(await screen.SaveData());

            // One error dialog is expected, keyed by name then id, as in "Reception - 2".
            Assert.Single(Assert.Single(setup.Errors.Shown)["Reception - 2"]);
            Assert.Contains(screen.MobileNumberOthers, x => x.Id == 2 && x.ObjectState == ObjectState.Deleted);
        }

        [Fact]
        public async Task A_refresh_that_cannot_reach_the_service_keeps_the_saved_deletion_and_the_unsaved_new_number()
        {
            var screen = WithNumbers().List();
            await screen.LoadData();
            screen.MobileNumberOthers.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;
            // The deletion is saved first, so number 2 is gone from the service before the new row
            // is added.
            Assert.True(await screen.SaveData());
            setup.Dialog.Edit = x => x.Name = "Spare";
            screen.HandleNewEvent();
            // Stopping the host makes the next request fail, so LoadData throws.
            setup.StandIn.Host.Stop();

            // The failed reload still rebuilds the list from the rows kept for filtering.
            await Assert.ThrowsAnyAsync<HttpRequestException>(() => screen.LoadData());

            // The saved deletion stays gone and the unsaved "Spare" row survives, while "Anna's
            // private" remains from the earlier load.
            Assert.Equal(new[] { "Anna's private", "Spare" }, screen.MobileNumberOthers.Select(x => x.Name));
        }
    }
}
