using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using PhoneActionAutomations.Services;
using PhoneActionAutomations.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.PhoneActionAutomations
{
    public class PhoneAutomationViewModelTests
    {
        private static PhoneAutomationListViewModel List(AutomationStore store, ShownErrors errors) =>
            new PhoneAutomationListViewModel(new ConfigurationBuilder().Build(), new EventAggregator(),
                new PhoneAutomationService(store, AutomationSetup.Mapper()), errors, new Employees(), null) { CompanyId = 3 };

        [Fact]
        public async Task LoadData_lists_the_company_automations_with_employee_names_and_no_pending_changes()
        {
            var store = new AutomationStore().Add(3, 7, 1, "Lock on call").Add(3, 99, 2, "Other").Add(4, 7, 3, "Elsewhere");
            var vm = List(store, new ShownErrors());

            await vm.LoadData();

            Assert.Equal(new[] { "Lock on call", "Other" }, vm.PhoneAutomations.Select(x => x.Name));
            Assert.Equal(new[] { "Ann", "" }, vm.PhoneAutomations.Select(x => x.EmployeeName));
            Assert.All(vm.PhoneAutomations, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Equal(200m, vm.PhoneAutomations[0].Extensions.Single().Extension);
        }

        [Fact]
        public async Task SaveData_sends_updates_and_deletes_and_keeps_a_refused_row_for_the_next_save()
        {
            var store = new AutomationStore().Add(3, 7, 1, "One").Add(3, 7, 2, "Two").Add(3, 7, 5, "Five");
            store.FailingNames.Add("Taken");
            var errors = new ShownErrors();
            var vm = List(store, errors);
            await vm.LoadData();

            vm.PhoneAutomations.Single(x => x.Id == 1).Name = "One b";
            vm.PhoneAutomations.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;
            vm.PhoneAutomations.Single(x => x.Id == 5).Name = "Taken";

            Assert.False(await vm.SaveData());

            Assert.Equal(new[] { "list 3", "update 1", "delete 3/7/2", "update 5" }, store.Calls);
            Assert.Equal(new[] { "Automation: Taken (5)" }, errors.Shown.Single().Keys);
            Assert.Equal(new[] { 5, 1 }, vm.PhoneAutomations.Select(x => x.Id));
            Assert.Equal(ObjectState.Modified, vm.PhoneAutomations[0].ObjectState);
            Assert.Equal(ObjectState.Unchanged, vm.PhoneAutomations[1].ObjectState);
            Assert.Equal("Ann", vm.PhoneAutomations[1].EmployeeName);
        }

        [Fact]
        public async Task Detail_creates_a_new_automation_and_offers_the_employee_sip_then_mobile_numbers()
        {
            var store = new AutomationStore();
            var vm = new PhoneAutomationDetailViewModel(new ConfigurationBuilder().Build(), new EventAggregator(), new Employees(),
                new ShownErrors(), new PhoneAutomationService(store, AutomationSetup.Mapper()), new SipExtensions(), new Mobiles()) { CompanyId = 3 };
            await vm.LoadData();
            vm.PhoneAutomation.Name = "New";
            vm.PhoneAutomation.EmployeeId = 7;
            vm.AddAction();

            Assert.True(vm.HasChanges);
            Assert.True(await vm.SaveData());

            Assert.Equal(new[] { "create New" }, store.Calls);
            Assert.Equal(100, vm.PhoneAutomation.Id);
            Assert.Single(vm.Actions);
            Assert.False(vm.HasChanges);
            Assert.Equal(new[] { 201m, 4790000001m }, vm.EmployeeExtensions.Select(x => x.Number));
        }
    }
}
