using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.MobileAPI;
using ApiClients.MobileScheduleServiceAPI;
using ApiClients.MobileScheduleServiceAPI.Interfaces;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using MobileCIDPlanner.Configurations;
using MobileCIDPlanner.Presentations;
using MobileCIDPlanner.ViewModels;
using WpfControls.Layout;
using WPFDialogs.Interfaces;
using Xunit;
using Forms = System.Windows.Forms;

namespace Enterprise.Tests.MobileCID
{
    public class MobileScheduleListViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so every test starts from freshly seeded data and
        /// disposes it afterwards.
        /// </summary>
        private readonly StandIn standIn = CidSetup.CompanySeven();

        public void Dispose() => standIn.Dispose();

        [Fact]
        public async Task Loading_lists_the_schedules_with_their_mobile_numbers_and_start_times()
        {
            var screen = CidSetup.List(standIn, new CidErrors());

            await screen.LoadData();

            var morning = screen.MobileSchedules[0];
            // The mobile number comes from mobile 1 through MobileId, so "08:30" must parse to
            // 8:30. Mobiles holds both seeded mobiles, the closed one included.
            Assert.Equal(("Morning", "4512345678", new TimeSpan(8, 30, 0), true), (morning.Title, morning.MobileNumber, morning.StartTimeFormatted, morning.Monday));
            Assert.Equal(2, morning.Mobiles.Count);
            // A start time that does not parse stays as text, with no edited form.
            var night = screen.MobileSchedules[1];
            Assert.Equal(("late", null), (night.StartTime, night.StartTimeFormatted));
            Assert.All(screen.MobileSchedules, s => Assert.Equal(ObjectState.Unchanged, s.ObjectState));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task A_failed_load_shows_the_errors_and_keeps_the_list()
        {
            // The refusal body carries one error with code 2 and message "no mobile".
            var gateway = new CidGateway().Refuse("GET", CidSetup.Schedules + "/7", "[{\"errorCode\":2,\"message\":\"no mobile\"}]");
            var errors = new CidErrors();
            var screen = CidSetup.List(standIn, errors, gateway: gateway);
            var kept = new MobileSchedule { Title = "kept" };
            screen.MobileSchedules.Add(kept);

            await screen.LoadData();

            Assert.Equal("Load Data", Assert.Single(errors.Messages));
            // A failed load leaves the existing list contents in place rather than clearing them.
            Assert.Same(kept, Assert.Single(screen.MobileSchedules));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_sends_each_change_and_puts_the_server_copies_in_the_list()
        {
            var screen = CidSetup.List(standIn, new CidErrors());
            await screen.LoadData();

            screen.MobileSchedules[0].Title = "Early";
            screen.MobileSchedules[0].StartTimeFormatted = new TimeSpan(7, 5, 0);
            screen.MobileSchedules[1].ObjectState = ObjectState.Deleted;
            // The screen now holds one modified, one deleted and one added schedule.
            screen.MobileSchedules.Add(new MobileSchedule { ObjectState = ObjectState.Added, MobileId = 1, Title = "New", StartTimeFormatted = new TimeSpan(10, 0, 0) });

            Assert.True(await screen.SaveData());

            var stored = standIn.Stored(CidSetup.Schedules);
            // Both key casings are tried so the check does not depend on how the stored JSON is
            // cased. Only the edited schedule (07:05) and the new one (10:00) should remain, since
            // schedule 4 was deleted.
            Assert.Equal(new[] { "07:05", "10:00" }, stored.Select(x => (string)x["StartTime"] ?? (string)x["startTime"]).OrderBy(x => x));
            Assert.Equal(new[] { ("Early", "4512345678"), ("New", "4512345678") }, screen.MobileSchedules.Select(s => (s.Title, s.MobileNumber)));
            // The edited row keeps id 3, while the added row must carry an id handed back by the
            // service.
            Assert.Equal(3, screen.MobileSchedules[0].Id);
            Assert.NotEqual(0, screen.MobileSchedules[1].Id);
            Assert.All(screen.MobileSchedules, s => Assert.Equal(ObjectState.Unchanged, s.ObjectState));
        }

        [Fact]
        public async Task A_failed_save_shows_the_errors_by_schedule_and_keeps_the_change()
        {
            var errors = new CidErrors();
            var screen = CidSetup.List(standIn, errors);
            await screen.LoadData();
            // Someone else removes the schedule meanwhile, so the service refuses its update.
            await new HttpClient().DeleteAsync(standIn.Host.BaseAddress + CidSetup.Schedules + "/7/3");

            screen.MobileSchedules[0].CallerId = "4572222222";

            Assert.False(await screen.SaveData());

            // Errors are keyed by id and title, as in "3 - Morning".
            Assert.Single(errors.Grouped["3 - Morning"]);
            // The failed row stays Modified, so a later save sends it again.
            Assert.Equal(ObjectState.Modified, screen.MobileSchedules[0].ObjectState);
        }

        [Fact]
        public async Task A_new_schedule_from_the_dialog_joins_the_list_as_added()
        {
            MobileSchedule offered = null;
            // The captured instance lets the test check both what the dialog was offered and what
            // joined the list.
            var user = new CidUser(s => { offered = s; s.MobileId = 1; s.Title = "Lunch"; return Forms.DialogResult.OK; });
            var screen = CidSetup.List(standIn, new CidErrors(), user);
            await screen.LoadData();

            screen.HandleNewEvent();

            // The closed mobile is not offered.
            Assert.Equal(1, Assert.Single(offered.Mobiles).Id);
            var added = screen.MobileSchedules.Last();
            Assert.Same(offered, added);
            // With no start time set in the dialog, the added schedule's StartTime is "00:00".
            Assert.Equal(("Lunch", "4512345678", "00:00", ObjectState.Added), (added.Title, added.MobileNumber, added.StartTime, added.ObjectState));
        }

        [Fact]
        public async Task Cancelling_an_edit_restores_the_row()
        {
            // The dialog changes the title and mobile, then cancels.
            var user = new CidUser(s => { s.Title = "Changed"; s.MobileId = 2; return Forms.DialogResult.Cancel; });
            var screen = CidSetup.List(standIn, new CidErrors(), user);
            await screen.LoadData();
            var row = screen.MobileSchedules[0];

            screen.RowDoubleClick(row);

            // After the cancel, every edited field and the Unchanged state are back as loaded.
            Assert.Equal(("Morning", 1, "4512345678", ObjectState.Unchanged), (row.Title, row.MobileId, row.MobileNumber, row.ObjectState));
        }

        [Fact]
        public void The_module_registers_the_screens_and_the_mapping_profile_is_complete()
        {
            var builder = new ContainerBuilder();
            new MobileCIDConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<WindowManager>().As<IWindowManager>();
            builder.RegisterType<CidErrors>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(CidSetup.Mapper());
            builder.RegisterType<MobileClient>().As<IMobileClient>();
            builder.RegisterType<MobileScheduleClient>().As<IMobileScheduleClient>();

            using var container = builder.Build();

            Assert.NotNull(container.Resolve<MobileScheduleListViewModel>());
            Assert.NotNull(container.Resolve<MobileScheduleDetailViewModel>());
            // AssertConfigurationIsValid throws if any mapped destination member has no source or
            // explicit rule.
            CidSetup.Mapper().ConfigurationProvider.AssertConfigurationIsValid();
        }
    }
}
