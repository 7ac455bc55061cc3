using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Enterprise.Tests.ServicesStandIn;
using ResellerSystem.Contracts.Enums;
using WpfControls.Layout;
using Xunit;
using WinForms = System.Windows.Forms;

namespace Enterprise.Tests.ResellerStatus
{
    public class ResellerMobileListViewModelTests : IDisposable
    {
        private readonly StandIn standIn = ResellerSetup.CompanySeven();

        public ResellerMobileListViewModelTests()
        {
            // Mobile 1 (number 4511) belongs to employee 2, the closed Bo. Mobile 2 (number 4522)
            // has no employee, so its name should stay null.
            standIn.Seed(ResellerSetup.MobilesPath, ResellerSetup.Mobile(1, 2, "4511"), ResellerSetup.Mobile(2, null, "4522"));
        }

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_lists_the_mobiles_with_employee_names_as_unchanged_rows()
        {
            var screen = ResellerSetup.MobileList(standIn, new ResellerErrors());

            await screen.LoadData();

            // Bo is closed yet still named, so the name lookup must cover closed employees too.
            Assert.Equal(new[] { ("4511", "Bo"), ("4522", (string)null) }, screen.ResellerMobiles.Select(m => (m.Msisdn, m.EmployeeName)));
            Assert.All(screen.ResellerMobiles, m => Assert.Equal(ObjectState.Unchanged, m.ObjectState));
            // The seeded resellerType value must arrive as LORVANO on the presentation row.
            Assert.Equal(ResellerType.LORVANO, screen.ResellerMobiles[0].ResellerType);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_sends_each_changed_row_and_keeps_the_servers_copies()
        {
            var screen = ResellerSetup.MobileList(standIn, new ResellerErrors());
            await screen.LoadData();
            // ObjectState is not set by hand here. The save still has to send this row, so the row
            // must mark itself changed when its properties are set.
            screen.ResellerMobiles[0].EmployeeId = 1;
            screen.ResellerMobiles[0].EmployeeName = "Anna";
            // Marking row 2 Deleted means number 4522 must be gone after saving.
            screen.ResellerMobiles[1].ObjectState = ObjectState.Deleted;
            // The added row keeps Id 0 until the save gives it the server's id.
            screen.ResellerMobiles.Add(new ResellerPBXStatus.Presentations.ResellerMobile { WLOperatorId = 1, CompanyId = 7, Msisdn = "4599", EmployeeId = 1, EmployeeName = "Anna", ObjectState = ObjectState.Added });

            Assert.True(await screen.SaveData());

            var reloaded = ResellerSetup.MobileList(standIn, new ResellerErrors());
            await reloaded.LoadData();
            Assert.Equal(new[] { ("4511", "Anna"), ("4599", "Anna") }, reloaded.ResellerMobiles.Select(m => (m.Msisdn, m.EmployeeName)).OrderBy(x => x.Item1));
            // The ids must match the reloaded ones. That means the new row took the
            // server-assigned id instead of 0, and the deleted row left the list.
            Assert.Equal(reloaded.ResellerMobiles.Select(m => m.Id).OrderBy(x => x), screen.ResellerMobiles.Select(m => m.Id).OrderBy(x => x));
            Assert.All(screen.ResellerMobiles, m => Assert.Equal(("Anna", ObjectState.Unchanged), (m.EmployeeName, m.ObjectState)));
        }

        [Fact]
        public async Task A_failed_save_reports_the_row_keeps_it_and_returns_false()
        {
            var errors = new ResellerErrors();
            var screen = ResellerSetup.MobileList(standIn, errors);
            await screen.LoadData();
            // Someone else removes the mobile meanwhile, so the service refuses its update.
            await new HttpClient().DeleteAsync(standIn.Host.BaseAddress + ResellerSetup.MobilesPath + "/1");
            // Changing the number queues an update for a mobile the service no longer has.
            screen.ResellerMobiles[0].Msisdn = "4512";

            Assert.False(await screen.SaveData());

            // The error key is "id: employee name", here "1: Bo". ResellerErrors then appends ": "
            // and the service's message.
            Assert.StartsWith("1: Bo: ", Assert.Single(errors.Shown));
            // The refused row stays Modified, so a later save sends it again.
            Assert.Equal(ObjectState.Modified, screen.ResellerMobiles.Single(m => m.Id == 1).ObjectState);
        }

        [Fact]
        public async Task A_search_before_the_first_load_is_run_once_the_rows_are_there()
        {
            var screen = ResellerSetup.MobileList(standIn, new ResellerErrors());
            string searched = null;
            screen.SearchChanged += text => searched = text;

            // Before LoadData, the search must not be raised, because there are no rows yet.
            screen.HandleSearch("4511");
            Assert.Null(searched);

            await screen.LoadData();
            // The held search text is raised once the load has filled the list.
            Assert.Equal("4511", searched);
        }

        [Fact]
        public async Task A_new_mobile_is_added_as_a_lorvano_line_with_the_chosen_employee()
        {
            // The scripted user picks employee 1 (Anna) and confirms.
            var dialog = new ScriptedResellerDialog(m => m.EmployeeId = 1, WinForms.DialogResult.OK);
            var screen = ResellerSetup.MobileList(standIn, new ResellerErrors(), dialog);
            await screen.LoadData();

            screen.HandleNewEvent();

            var added = screen.ResellerMobiles.Last();
            // Expected values: Id 0 because the row is not saved, operator 1 and company 7 from
            // the setup, the LORVANO type, the name looked up from employee 1, and the Added
            // state.
            Assert.Equal((0, 1, 7, ResellerType.LORVANO, "Anna", ObjectState.Added),
                (added.Id, added.WLOperatorId, added.CompanyId, added.ResellerType, added.EmployeeName, added.ObjectState));
        }

        [Fact]
        public async Task A_cancelled_edit_restores_the_row_and_its_state()
        {
            // The scripted user changes the number and the employee, then cancels.
            var dialog = new ScriptedResellerDialog(m => { m.Msisdn = "changed"; m.EmployeeId = 1; }, WinForms.DialogResult.Cancel);
            var screen = ResellerSetup.MobileList(standIn, new ResellerErrors(), dialog);
            await screen.LoadData();
            var row = screen.ResellerMobiles[0];

            screen.OpenResellerMobile(row);

            // Whatever object the dialog edited, the row the list holds must end with its loaded
            // number, employee, name and state.
            Assert.Equal(("4511", 2, "Bo", ObjectState.Unchanged), (row.Msisdn, row.EmployeeId, row.EmployeeName, row.ObjectState));
        }
    }
}
