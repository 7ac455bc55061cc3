/*
 * Tests the employee-company access list screen for company 3 against a StandIn host. The
 * constructor seeds two links for company 3, one link for company 4 and one known employee. Each
 * test loads the screen through EmployeeCompanyAccessSetup, then edits rows directly or through
 * DetailDialog, whose Edit and Answer fields decide what the dialog changes and how it closes. The
 * last test checks the ObjectState rules of EmployeeCompany on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EmployeeCompanyAccess.Presentation;
using Enterprise.Tests.ServicesStandIn;
using WpfControls.Layout;
using Xunit;
using FormsResult = System.Windows.Forms.DialogResult;

namespace Enterprise.Tests.EmployeeCompanyAccess
{
    public class EmployeeCompanyAccessTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly DetailDialog dialog = new DetailDialog();

        public EmployeeCompanyAccessTests()
        {
            // Link 1 points at employee 10, who is known; link 2 points at employee 99, who is
            // not.
            standIn.Seed(EmployeeCompanyAccessSetup.Links + "/3",
                new { id = 1, company = 3, employeeCompanyId = 7, employeeId = 10 },
                new { id = 2, company = 3, employeeCompanyId = 8, employeeId = 99 });
            // Company 4's link must survive saves made on company 3's screen.
            standIn.Seed(EmployeeCompanyAccessSetup.Links + "/4", new { id = 3, company = 4, employeeCompanyId = 7, employeeId = 10 });
            // The only employee company 3 knows, so only links to id 10 get a name.
            standIn.Seed("/office/Employees/v1/Employees/3", new { id = 10, name = "Anna", company = 3 });
        }

        public void Dispose() => standIn.Dispose();

        private async Task<global::EmployeeCompanyAccess.ViewModels.EmployeeCompanyAccessListViewModel> Loaded()
        {
            var screen = EmployeeCompanyAccessSetup.List(standIn, dialog);
            await screen.LoadData();
            return screen;
        }

        [Fact]
        public async Task Loading_lists_the_companys_links_with_employee_names_unchanged()
        {
            var screen = await Loaded();

            // Employee 99 is unknown and shows as its number.
            Assert.Equal(new[] { (1, "Anna", "7"), (2, "99", "8") }, screen.EmployeeCompanies.Select(x => (x.Id, x.EmployeeName, x.EmployeeCompanyName)));
            Assert.All(screen.EmployeeCompanies, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // Here RowCountText is just the row count.
            Assert.Equal("2", screen.RowCountText);
        }

        [Fact]
        public async Task Saving_sends_updates_creates_and_deletes_and_takes_the_servers_rows()
        {
            var screen = await Loaded();
            screen.EmployeeCompanies[0].EmployeeCompanyId = 9;
            screen.EmployeeCompanies[1].ObjectState = ObjectState.Deleted;
            // The new link gets its values inside the dialog, which answers OK by default.
            dialog.Edit = x => { x.EmployeeCompanyId = 5; x.EmployeeId = 10; };
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            // Link 1 is changed, 2 is gone, the new one is kept under the next id; company 4's link is untouched.
            var stored = standIn.Stored(EmployeeCompanyAccessSetup.Links).Select(x => (x["Id"] ?? x["id"]).ToString() + ":" + (x["EmployeeCompanyId"] ?? x["employeeCompanyId"]));
            // Seeds and the rows the screen sent use different key casing, so both spellings are
            // read.
            Assert.Equal(new[] { "1:9", "3:7", "4:5" }, stored.OrderBy(x => x));
            // The new link shows id 4, the id the host gave it, and its employee name is resolved
            // like the loaded ones.
            Assert.Equal(new[] { (1, 9, "Anna"), (4, 5, "Anna") }, screen.EmployeeCompanies.Select(x => (x.Id, x.EmployeeCompanyId, x.EmployeeName)));
            Assert.All(screen.EmployeeCompanies, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // With every row Unchanged, a second save returns false.
            Assert.False(await screen.SaveData());
        }

        [Fact]
        public async Task A_cancelled_new_link_is_not_added()
        {
            var screen = await Loaded();
            // Cancel combined with the default no-op Edit: HandleNewEvent must not add a row.
            dialog.Answer = FormsResult.Cancel;

            screen.HandleNewEvent();

            Assert.Equal(2, screen.EmployeeCompanies.Count);
        }

        [Fact]
        public async Task Cancelling_the_edit_dialog_restores_the_row_and_its_state()
        {
            var screen = await Loaded();
            var row = screen.EmployeeCompanies[0];
            dialog.Answer = FormsResult.Cancel;
            // The dialog changes the row itself before cancelling, so this checks that the screen
            // restores the old value 7 and the Unchanged state.
            dialog.Edit = x => x.EmployeeCompanyId = 42;

            screen.RowDoubleClick(row);

            Assert.Equal((7, ObjectState.Unchanged), (row.EmployeeCompanyId, row.ObjectState));
        }

        [Fact]
        public void An_edit_marks_an_unchanged_link_modified_but_a_new_one_stays_new()
        {
            var loaded = new EmployeeCompany { Id = 1 };
            // Set after the initializer, so the link starts as a loaded row whatever setting Id
            // did to its state.
            loaded.ObjectState = ObjectState.Unchanged;
            var added = new EmployeeCompany { ObjectState = ObjectState.Added };

            loaded.EmployeeId = 4;
            added.EmployeeId = 4;

            // Setting a property turns an Unchanged link into Modified, while an Added link stays
            // Added.
            Assert.Equal((ObjectState.Modified, ObjectState.Added), (loaded.ObjectState, added.ObjectState));
        }
    }
}
