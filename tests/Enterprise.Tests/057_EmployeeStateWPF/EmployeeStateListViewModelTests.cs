using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Events;
using Xunit;

namespace Enterprise.Tests.EmployeeStates
{
    public class EmployeeStateListViewModelTests
    {
        private static StateGateway Gateway() => new StateGateway()
            .On("/Employees/v1/Employees/7", StateSetup.Employees)
            .On("/States/v1/States", StateSetup.States)
            .On("/States/v1/EmployeeStates/7/All",
                "[{\"employeeId\":1,\"stateId\":10,\"description\":\"Meeting\",\"started\":\"2024-03-01T08:00:00\"}," +
                "{\"employeeId\":2,\"stateId\":11,\"started\":\"2024-03-01T09:00:00\",\"ended\":\"2024-03-01T10:00:00\"}," +
                "{\"employeeId\":9,\"stateId\":99,\"started\":\"2024-03-02T09:00:00\"}]");

        [Fact]
        public async Task Loading_lists_the_companys_states_with_employee_and_state_names_looked_up()
        {
            var gateway = Gateway();
            var dialogs = new ErrorRecorder();
            var screen = StateSetup.StateList(gateway, dialogs);

            await screen.LoadData();

            Assert.Contains("/Employees/v1/Employees/7?showSimple=true&showClosed=True", gateway.Requests);
            Assert.Contains("/States/v1/States?showSimple=true&showHidden=True", gateway.Requests);
            Assert.Contains("/States/v1/EmployeeStates/7/All", gateway.Requests);
            Assert.Equal(new[] { "Anna", "Bo", null }, screen.EmployeeStates.Select(x => x.EmployeeName));
            Assert.Equal(new[] { "Busy", "Free", null }, screen.EmployeeStates.Select(x => x.State));
            // A closed employee and one missing from the list both count as closed.
            Assert.Equal(new[] { false, true, true }, screen.EmployeeStates.Select(x => x.EmployeeClosed));
            Assert.Equal("Meeting", screen.EmployeeStates[0].Description);
            Assert.Null(screen.EmployeeStates[0].Ended);
            Assert.NotNull(screen.EmployeeStates[1].Ended);
            Assert.False(screen.ShowBusyIndicator);
            Assert.Empty(dialogs.Shown);
        }

        [Fact]
        public async Task The_employee_filter_narrows_the_next_load_and_a_non_numeric_value_clears_it()
        {
            var gateway = Gateway().On("/States/v1/EmployeeStates/7/1/All", "[{\"employeeId\":1,\"stateId\":10}]");
            var screen = StateSetup.StateList(gateway, new ErrorRecorder());

            screen.Handle(new FilteringEvent("EmployeeId", new List<string> { "1" }));
            await screen.LoadData();
            Assert.Equal("Anna", Assert.Single(screen.EmployeeStates).EmployeeName);

            screen.Handle(new FilteringEvent("EmployeeId", new List<string> { "Anna" }));
            await screen.LoadData();
            Assert.Equal(3, screen.EmployeeStates.Count);
            Assert.Equal(new[] { "/States/v1/EmployeeStates/7/1/All", "/States/v1/EmployeeStates/7/All" },
                gateway.Requests.Where(x => x.StartsWith("/States/v1/EmployeeStates")));
        }

        [Fact]
        public async Task A_refused_load_shows_the_errors_and_keeps_the_rows_shown()
        {
            var gateway = Gateway();
            var dialogs = new ErrorRecorder();
            var screen = StateSetup.StateList(gateway, dialogs);
            await screen.LoadData();
            var before = screen.EmployeeStates;

            gateway.Forbid("/States/v1/EmployeeStates/7/All");
            await screen.LoadData();

            var shown = Assert.Single(dialogs.Shown);
            Assert.Equal("Load Employee states", shown.Message);
            Assert.Equal(403, Assert.Single(shown.Errors).ErrorCode);
            Assert.Same(before, screen.EmployeeStates);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_refused_state_lookup_still_lists_the_rows_without_state_names()
        {
            var dialogs = new ErrorRecorder();
            var screen = StateSetup.StateList(Gateway().Forbid("/States/v1/States"), dialogs);

            await screen.LoadData();

            Assert.Empty(screen.States);
            Assert.Equal(3, screen.EmployeeStates.Count);
            Assert.All(screen.EmployeeStates, x => Assert.Null(x.State));
            Assert.Equal("Anna", screen.EmployeeStates[0].EmployeeName);
            Assert.Empty(dialogs.Shown);
        }
    }
}
