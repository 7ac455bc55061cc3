/*
 * Tests the employee-state list screen against a StandIn seeded with company 7's employees, its
 * states and three employee-state rows. Each test builds a fresh screen with StateSetup.StateList,
 * calls LoadData, and checks the rows, the looked-up names and what the ErrorRecorder captured.
 * The refusal tests pass a Refusing handler so that a chosen path answers 403. The rows cover an
 * open employee, a closed one, and one whose employee and state ids match nothing in the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Enterprise.Tests.ServicesStandIn;
using Events;
using Xunit;

namespace Enterprise.Tests.EmployeeStates
{
    public class EmployeeStateListViewModelTests : IDisposable
    {
        /// <summary>
        /// The path the screen loads company 7's states from, and the path the refusal test
        /// forbids.
        /// </summary>
        private const string AllStates = "/office/States/v1/EmployeeStates/7/All";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own StandIn, released
        /// in Dispose.
        /// </summary>
        private readonly StandIn standIn = StateSetup.CompanySeven();

        /// <summary>
        /// The third row points at employee 9 and state 99, neither of them seeded, so the lookups'
        /// not-found case is covered.
        /// </summary>
        public EmployeeStateListViewModelTests()
        {
            // The rows carry the service's own row id, which the screen does not read.
            standIn.Seed(AllStates,
                new { id = 31, employeeId = 1, stateId = 10, description = "Meeting", started = new DateTime(2024, 3, 1, 8, 0, 0) },
                new { id = 32, employeeId = 2, stateId = 11, started = new DateTime(2024, 3, 1, 9, 0, 0), ended = new DateTime(2024, 3, 1, 10, 0, 0) },
                new { id = 33, employeeId = 9, stateId = 99, started = new DateTime(2024, 3, 2, 9, 0, 0) });
        }

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_lists_the_companys_states_with_employee_and_state_names_looked_up()
        {
            var dialogs = new ErrorRecorder();
            var screen = StateSetup.StateList(standIn, dialogs);

            await screen.LoadData();

            // Rows keep their seeded order, and the unmatched third row gets null names.
            Assert.Equal(new[] { "Anna", "Bo", null }, screen.EmployeeStates.Select(x => x.EmployeeName));
            Assert.Equal(new[] { "Busy", "Free", null }, screen.EmployeeStates.Select(x => x.State));
            // A closed employee and one missing from the list both count as closed.
            Assert.Equal(new[] { false, true, true }, screen.EmployeeStates.Select(x => x.EmployeeClosed));
            Assert.Equal("Meeting", screen.EmployeeStates[0].Description);
            Assert.Null(screen.EmployeeStates[0].Ended);
            Assert.NotNull(screen.EmployeeStates[1].Ended);
            // The busy flag must be cleared again once loading ends.
            Assert.False(screen.ShowBusyIndicator);
            Assert.Empty(dialogs.Shown);
        }

        [Fact]
        public async Task The_employee_filter_narrows_the_next_load_and_a_non_numeric_value_clears_it()
        {
            var screen = StateSetup.StateList(standIn, new ErrorRecorder());

            // A numeric filter value narrows the next load to that employee; only one seeded row
            // has employeeId 1.
            screen.Handle(new FilteringEvent("EmployeeId", new List<string> { "1" }));
            await screen.LoadData();
            Assert.Equal("Anna", Assert.Single(screen.EmployeeStates).EmployeeName);

            // A value that does not parse as a number clears the filter, so all three rows come
            // back.
            screen.Handle(new FilteringEvent("EmployeeId", new List<string> { "Anna" }));
            await screen.LoadData();
            Assert.Equal(3, screen.EmployeeStates.Count);
        }

        [Fact]
        public async Task A_refused_load_shows_the_errors_and_keeps_the_rows_shown()
        {
            var refusing = new Refusing();
            var dialogs = new ErrorRecorder();
            var screen = StateSetup.StateList(standIn, dialogs, refusing);
            await screen.LoadData();
            // Keeps the collection instance so the test can later check that the failed load did
            // not replace it.
            var before = screen.EmployeeStates;

            // The path is forbidden only after a first load has succeeded, so only the second load
            // is refused.
            refusing.Forbid(AllStates);
            await screen.LoadData();

            var shown = Assert.Single(dialogs.Shown);
            Assert.Equal("Load Employee states", shown.Message);
            // The 403 from Refusing reaches the dialog as a single error with code 403.
            Assert.Equal(403, Assert.Single(shown.Errors).ErrorCode);
            // Same reference, not merely equal contents: the failed load leaves the shown
            // collection in place.
            Assert.Same(before, screen.EmployeeStates);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_refused_state_lookup_still_lists_the_rows_without_state_names()
        {
            var dialogs = new ErrorRecorder();
            // Only the state lookup is refused; employees and employee states still load.
            var screen = StateSetup.StateList(standIn, dialogs, new Refusing().Forbid("/office/States/v1/States"));

            await screen.LoadData();

            // The refused lookup leaves States empty and, as the last assertion shows, opens no
            // error dialog.
            Assert.Empty(screen.States);
            Assert.Equal(3, screen.EmployeeStates.Count);
            Assert.All(screen.EmployeeStates, x => Assert.Null(x.State));
            Assert.Equal("Anna", screen.EmployeeStates[0].EmployeeName);
            Assert.Empty(dialogs.Shown);
        }
    }
}
