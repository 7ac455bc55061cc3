using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.MobileAPI;
using ApiClients.SIPExtensionSystemAPI;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using PhoneActionAutomations.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.PhoneActionAutomations
{
    public class PhoneAutomationViewModelTests
    {
        /// <summary>
        /// List view model fixed to company 3; it reports save failures to the given handler.
        /// </summary>
        private static PhoneAutomationListViewModel List(StandIn standIn, ShownErrors errors) =>
            new PhoneAutomationListViewModel(standIn.Configuration, new EventAggregator(),
                AutomationSetup.Service(standIn), errors, AutomationSetup.Employees(standIn), null) { CompanyId = 3 };

        private static StandIn WithAnn()
        {
            var standIn = new StandIn();
            standIn.Seed("/office/Employees/v1/Employees/3", new { id = 7, name = "Ann" });
            return standIn;
        }

        [Fact]
        public async Task LoadData_lists_the_company_automations_with_employee_names_and_no_pending_changes()
        {
            using var standIn = WithAnn();
            // Company 3 gets automations 1 and 2, the second for employee 99 who is not seeded;
            // automation 3 belongs to company 4 and must not be listed.
            standIn.Automation(3, 7, 1, "Lock on call");
            standIn.Automation(3, 99, 2, "Other");
            standIn.Automation(4, 7, 3, "Elsewhere");
            var vm = List(standIn, new ShownErrors());

            await vm.LoadData();

            Assert.Equal(new[] { "Lock on call", "Other" }, vm.PhoneAutomations.Select(x => x.Name));
            // The unseeded employee 99 shows as an empty name rather than failing the load.
            Assert.Equal(new[] { "Ann", "" }, vm.PhoneAutomations.Select(x => x.EmployeeName));
            Assert.All(vm.PhoneAutomations, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // The seeded extension 200 arrives as a decimal through the mapper.
            Assert.Equal(200m, vm.PhoneAutomations[0].Extensions.Single().Extension);
        }

        [Fact]
        public async Task SaveData_sends_updates_and_deletes_and_keeps_a_refused_row_for_the_next_save()
        {
            using var standIn = WithAnn();
            standIn.Automation(3, 7, 1, "One");
            standIn.Automation(3, 7, 2, "Two");
            standIn.Automation(3, 7, 5, "Five");
            var errors = new ShownErrors();
            var vm = List(standIn, errors);
            await vm.LoadData();
            // Someone else removes automation 5 meanwhile, so its update is refused.
            (await new HttpClient().DeleteAsync($"http://127.0.0.1:{standIn.Host.Port}{AutomationSetup.Path}/3/7/5")).EnsureSuccessStatusCode();

            vm.PhoneAutomations.Single(x => x.Id == 1).Name = "One b";
            vm.PhoneAutomations.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;
            vm.PhoneAutomations.Single(x => x.Id == 5).Name = "Five b";

            Assert.False(await vm.SaveData());

            // Only automation 1 remains stored: 2 was deleted and 5 no longer existed.
            Assert.Equal(new[] { "One b" }, standIn.Stored(AutomationSetup.Path).Select(x => (string)x["name"]));
            // A single dialog lists the refused row under a label built from its new name and its
            // id.
            Assert.Equal(new[] { "Automation: Five b (5)" }, errors.Shown.Single().Keys);
            // The refused automation 5 stays in the list, first and still Modified for the next
            // save; the saved automation 1 is Unchanged and keeps its employee name.
            Assert.Equal(new[] { 5, 1 }, vm.PhoneAutomations.Select(x => x.Id));
            Assert.Equal(ObjectState.Modified, vm.PhoneAutomations[0].ObjectState);
            Assert.Equal(ObjectState.Unchanged, vm.PhoneAutomations[1].ObjectState);
            Assert.Equal("Ann", vm.PhoneAutomations[1].EmployeeName);
        }

        [Fact]
        public async Task Detail_creates_a_new_automation_and_offers_the_employee_sip_then_mobile_numbers()
        {
            using var standIn = WithAnn();
            // Only employee 7's extension 201 should be offered; 202 belongs to employee 9.
            standIn.Seed("/office/SIPExtension/v1/SIPExtensions/3", new { id = 1, employeeId = 7, extension = 201 }, new { id = 2, employeeId = 9, extension = 202 });
            // Employee 7 has one mobile; the others belong to employee 8 or to no employee.
            standIn.Seed("/mobiles/api/Mobiles/3",
                new { id = 1, employeeId = 7, mobileNumber = "4790000001" },
                new { id = 2, employeeId = 8, mobileNumber = "4790000002" },
                new { id = 3, mobileNumber = "4790000003" });
            var http = new HttpClient();
            var vm = new PhoneAutomationDetailViewModel(standIn.Configuration, new EventAggregator(), AutomationSetup.Employees(standIn),
                new ShownErrors(), AutomationSetup.Service(standIn), new SIPExtensionSystemClient(http, standIn.Configuration),
                new MobileClient(http, standIn.Configuration)) { CompanyId = 3 };
            await vm.LoadData();
            vm.PhoneAutomation.Name = "New";
            vm.PhoneAutomation.EmployeeId = 7;
            // Adding an action on top of the name and employee makes the new automation dirty.
            vm.AddAction();

            Assert.True(vm.HasChanges);
            Assert.True(await vm.SaveData());

            var stored = Assert.Single(standIn.Stored(AutomationSetup.Path));
            // The stored automation carries the view model's CompanyId.
            Assert.Equal(("New", 3), ((string)stored["name"], (int)stored["companyId"]));
            Assert.Equal(1, vm.PhoneAutomation.Id);
            Assert.Single(vm.Actions);
            Assert.False(vm.HasChanges);
            // Offered numbers list the employee's SIP extension before the mobile, each as a
            // decimal.
            Assert.Equal(new[] { 201m, 4790000001m }, vm.EmployeeExtensions.Select(x => x.Number));
        }

        [Fact]
        public async Task Detail_announces_the_employee_numbers_once_filled_and_reads_a_formatted_mobile_number()
        {
            using var standIn = WithAnn();
            standIn.Seed("/mobiles/api/Mobiles/3", new { id = 1, employeeId = 7, mobileNumber = "+47 900-00 001" });
            var http = new HttpClient();
            var vm = new PhoneAutomationDetailViewModel(standIn.Configuration, new EventAggregator(), AutomationSetup.Employees(standIn),
                new ShownErrors(), AutomationSetup.Service(standIn), new SIPExtensionSystemClient(http, standIn.Configuration),
                new MobileClient(http, standIn.Configuration)) { CompanyId = 3 };
            await vm.LoadData();
            vm.PhoneAutomation.EmployeeId = 7;
            // Each announcement snapshots the numbers at the moment the event fires, so the check
            // sees what a binding would see.
            var announced = new List<decimal[]>();
            vm.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(vm.EmployeeExtensions)) announced.Add(vm.EmployeeExtensions.Select(x => x.Number).ToArray()); };

            vm.EmployeeChanged();

            // Exactly one announcement, raised once the list is filled; the plus sign, spaces and
            // dashes are dropped from the stored mobile, giving 4790000001.
            Assert.Equal(new[] { 4790000001m }, Assert.Single(announced));
        }
    }
}
