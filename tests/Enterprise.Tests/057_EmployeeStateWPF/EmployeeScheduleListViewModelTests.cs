/*
 * Tests the employee schedule list screen for company 7 on a StandIn host prepared by
 * StateSetup.CompanySeven; the constructor adds two schedules as raw JSON. Loading must turn
 * numeric values into EndStrategy, StartType, PhoneActionType and DayOfWeek, resolve employee and
 * state names, and set the expand flags from whether a schedule has phone actions or recurrences.
 * Other tests drive the screen through ExpandToggleEvent and FilteringEvent. A container test
 * registers what the shell provides and then resolves both state screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.EmployeeStateAPI;
using Autofac;
using Caliburn.Micro;
using EmployeeStateSystem.Contracts.Enums;
using EmployeeStateWPF.Configurations;
using EmployeeStateWPF.ViewModels;
using Enterprise.Tests.ServicesStandIn;
using Events;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.EmployeeStates
{
    public class EmployeeScheduleListViewModelTests : IDisposable
    {
        /// <summary>
        /// Raw JSON so the enum values arrive as numbers. Schedule 4 has an end state, one phone
        /// action and one weekly recurrence; schedule 5, for employee 2, has none of these.
        /// </summary>
        private const string Schedules =
            "[{\"id\":4,\"companyId\":7,\"employeeId\":1,\"started\":\"2024-03-01T08:00:00\",\"startStateId\":10," +
            "\"endStrategy\":1,\"endStateId\":11," +
            "\"phoneActions\":[{\"extension\":201,\"startType\":1,\"phoneType\":2,\"parameters\":\"q1\"}]," +
            "\"recurrences\":[{\"weekDay\":1,\"startTime\":\"08:00:00\",\"endTime\":\"16:30:00\"}]}," +
            "{\"id\":5,\"companyId\":7,\"employeeId\":2,\"started\":\"2024-03-01T08:00:00\",\"startStateId\":11,\"endStrategy\":0}]";

        private readonly StandIn standIn = StateSetup.CompanySeven();

        public EmployeeScheduleListViewModelTests()
        {
            // LoadSeed takes a JSON object keyed by route, here the schedule route for company 7.
            standIn.Host.LoadSeed("{\"/office/States/v1/Schedules/7\":" + Schedules + "}");
        }

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_lists_the_schedules_with_names_phone_actions_and_recurrences()
        {
            var screen = StateSetup.ScheduleList(standIn, new ErrorRecorder());

            await screen.LoadData();

            var first = screen.EmployeeSchedules[0];
            Assert.Equal(("Anna", "Busy", "Free", false), (first.EmployeeName, first.StartState, first.EndState, first.EmployeeClosed));
            // endStrategy 1 in the JSON maps to FORCE_CHANGE.
            Assert.Equal(EndStrategy.FORCE_CHANGE, first.EndStrategy);
            var action = Assert.Single(first.PhoneActions);
            // startType 1 and phoneType 2 become END_ACTION and PAUSE_ON, while extension and
            // parameters pass through unchanged.
            Assert.Equal((201, StartType.END_ACTION, PhoneActionType.PAUSE_ON, "q1"), (action.Extension, action.StartType, action.PhoneType, action.Parameters));
            var recurrence = Assert.Single(first.Recurrences);
            // weekDay 1 is DayOfWeek.Monday, and the text 16:30:00 parses to a TimeSpan of 16
            // hours 30 minutes.
            Assert.Equal((DayOfWeek.Monday, new TimeSpan(16, 30, 0)), (recurrence.WeekDay, recurrence.EndTime));
            Assert.True(first.IsExpandable);

            // No end state and no lists: the end state name stays empty and the row cannot expand.
            var second = screen.EmployeeSchedules[1];
            Assert.Equal(("Bo", null, true), (second.EmployeeName, second.EndState, second.EmployeeClosed));
            Assert.False(second.HasPhoneActions || second.HasRecurrences);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Expanding_opens_only_the_rows_that_have_details()
        {
            var screen = StateSetup.ScheduleList(standIn, new ErrorRecorder());
            await screen.LoadData();

            // Turning expansion on sets ExpandGroups but opens only rows whose IsExpandable is
            // true, so schedule 5 stays closed.
            screen.Handle(new ExpandToggleEvent(true));

            Assert.True(screen.ExpandGroups);
            Assert.Equal(new[] { true, false }, screen.EmployeeSchedules.Select(x => x.IsExpanded));
        }

        [Fact]
        public async Task The_employee_filter_asks_for_that_employees_schedules()
        {
            var screen = StateSetup.ScheduleList(standIn, new ErrorRecorder());

            // The filter is handled before LoadData, and the loaded list then holds only schedule
            // 5, the one for employee 2.
            screen.Handle(new FilteringEvent("EmployeeId", new List<string> { "2" }));
            await screen.LoadData();

            Assert.Equal(5, Assert.Single(screen.EmployeeSchedules).Id);
        }

        [Fact]
        public void The_module_registers_both_screens_and_the_mapping_profile_is_complete()
        {
            var builder = new ContainerBuilder();
            new EmployeeStateConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            // SingleInstance gives every resolved screen the same aggregator, so screens that
            // publish and handle events share one.
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<ErrorRecorder>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(StateSetup.Mapper());
            builder.RegisterType<EmployeeStateClient>().As<IEmployeeStateClient>();
            builder.RegisterType<StateClient>().As<IStateClient>();
            builder.RegisterType<EmployeeScheduleClient>().As<IEmployeeScheduleClient>();
            builder.RegisterType<EmployeeClient>().As<IEmployeeClient>();

            // A using declaration disposes the container when the method ends.
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<EmployeeStateListViewModel>());
            Assert.NotNull(container.Resolve<EmployeeScheduleListViewModel>());
            // AssertConfigurationIsValid throws if any destination member of the profile's maps is
            // left unmapped.
            StateSetup.Mapper().ConfigurationProvider.AssertConfigurationIsValid();
        }
    }
}
