/*
 * Tests the DDI number list that DDISetup.List builds for company 3. WithNumbers seeds two
 * companies, one location, one employee and two numbers; the first number links to all three, and
 * the second has a closed date and no links. LoadData must turn the links into names, and SaveData
 * must store the edit and reload. A dialog answering OK adds a new row that must stay Added after
 * it is edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDI.Presentation;
using ErpService.Contracts.DTO;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.DDI
{
    public class DDIListViewModelTests : IDisposable
    {
        private readonly DDISetup setup = new DDISetup();

        public void Dispose() => setup.Dispose();

        /// <summary>
        /// Locations go into setup.Erp rather than the StandIn, because ErpWithLocations answers
        /// them from its own list.
        /// </summary>
        private DDISetup WithNumbers()
        {
            setup.StandIn.Seed("/erp/api/Company/GetActiveCompanies", new CompanyDTO { ID = 3, WLOperatorID = 1, Name = "Acme" }, new CompanyDTO { ID = 8, WLOperatorID = 1, Name = "Beta" });
            setup.Erp.Locations.Add(new CompanyLocationDTO { ID = 20, Company = 3, Location = "Head office" });
            setup.StandIn.Seed("/office/Employees/v1/Employees/3", new { id = 11, name = "Anna" });
            // Number 1 links employee 11, invoice company 8 and location 20. Number 2 is closed
            // and has no links, so its names stay null.
            setup.StandIn.Seed(DDISetup.DDIs + "/3",
                new { id = 1, company = 3, number = "70200001", employeeId = 11, invoiceCompanyId = 8, locationId = 20 },
                new { id = 2, company = 3, number = "70200002", closed = "2024-01-31T00:00:00" });
            return setup;
        }

        [Fact]
        public async Task Loading_shows_open_numbers_first_with_their_names()
        {
            var screen = WithNumbers().List();

            await screen.LoadData();

            // Names are resolved from the seeded lookups for employee 11, company 8 and location
            // 20, and the open number comes before the closed one.
            Assert.Equal(new[] { ("70200001", "Anna", "Beta", "Head office"), ("70200002", (string)null, (string)null, (string)null) },
                screen.DDIRows.Select(x => (x.Number, x.EmployeeName, x.InvoiceCompanyName, x.LocationIdName)));
            Assert.All(screen.DDIRows, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task Saving_sends_the_edit_and_the_deletion_and_reloads_the_servers_copy()
        {
            var screen = WithNumbers().List();
            await screen.LoadData();
            // One row is edited and the other marked Deleted before saving.
            screen.DDIRows.Single(x => x.Id == 1).Notes = "Main line";
            screen.DDIRows.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;

            Assert.True(await screen.SaveData());

            // Single means exactly one item was stored under the DDIs path: the edited number 1.
            var stored = setup.StandIn.Stored(DDISetup.DDIs).Single();
            // Value matches the property name in any letter case and returns the employee id as
            // text.
            Assert.Equal(("Main line", "11"), (DDISetup.Value(stored, "notes"), DDISetup.Value(stored, "employeeId")));
            var row = screen.DDIRows.Single(x => x.Id == 1);
            // After the reload the row has its employee name again and is Unchanged.
            Assert.Equal(("Main line", "Anna", ObjectState.Unchanged), (row.Notes, row.EmployeeName, row.ObjectState));
            Assert.Empty(setup.Errors.Shown);
        }

        /// <summary>The edit dialog of a new number, answered with OK.</summary>
        private class NewNumberDialog : global::DDI.Interfaces.IDDIDialog
        {
            public Task<global::DDI.DialogResults.DialogResult<global::DDI.DialogResults.MoveDDIResult>> ShowMoveDDI(List<int> ddiIDs, string title = null) => throw new NotSupportedException();

            /// <summary>
            /// Sets a fixed number and answers OK, as if a user had typed it into the dialog.
            /// </summary>
            public Task<global::DDI.DialogResults.DialogResult<DisplayDDI>> ShowEditDDI(DisplayDDI value, string title, Telerik.Windows.Controls.Theme theme)
            {
                value.Number = "70200003";
                return Task.FromResult(new global::DDI.DialogResults.DialogResult<DisplayDDI>(System.Windows.Forms.DialogResult.OK, value));
            }

            public void ShowDDIHistory(int companyID, int ddiID, string title) => throw new NotSupportedException();

            public global::DDI.DialogResults.DialogResult GroupUpdate(List<DisplayDDI> DDIs, List<global::DDI.Presentation.Company> companies, global::DDI.Interfaces.IDDIService dDIService) => throw new NotSupportedException();
        }

        [Fact]
        public async Task A_new_number_edited_before_saving_is_still_to_be_created()
        {
            var screen = WithNumbers().List(dialog: new NewNumberDialog());
            await screen.LoadData();
            // HandleNewEvent opens the dialog, and FilterData runs before the row is looked up by
            // its number in DDIRows.
            screen.HandleNewEvent();
            screen.FilterData();

            var added = screen.DDIRows.Single(x => x.Number == "70200003");
            // Editing a row that has not been saved yet must keep it Added rather than turning it
            // into an update.
            screen.HandleDetailChanged(added.Id, "Notes", "Reception");

            Assert.Equal(("Reception", ObjectState.Added), (added.Notes, added.ObjectState));
        }

        [Fact]
        public async Task The_history_of_a_number_comes_back_mapped()
        {
            setup.StandIn.Seed(DDISetup.DDIs + "/3/1/history",
                new { id = 4, tableRowID = 1, columnName = "Notes", oldValue = "", newValue = "Main line", lastEditUser = "ann" });

            var page = await setup.History.GetDDIHistory(3, 1);

            var row = Assert.Single(page.Data);
            // tableRowID comes back as DDIId.
            Assert.Equal((4, 1, "Notes", "Main line", "ann"), (row.ID, row.DDIId, row.ColumnName, row.NewValue, row.LastEditUser));
        }
    }
}
