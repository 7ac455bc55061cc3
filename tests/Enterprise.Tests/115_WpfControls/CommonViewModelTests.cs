/*
 * Checks how the shared list and details screen bases react to events published through
 * Caliburn.Micro's EventAggregator. The tests never call Subscribe, so they pass only if the base
 * constructors subscribe the screen to the aggregator they are given. PublishOnCurrentThread
 * delivers synchronously, which lets each assertion follow its publish directly. Small subclasses
 * supply the overridable parts: a row count text and a counting save.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Events;
using Microsoft.Extensions.Configuration;
using WpfControls;
using Xunit;

namespace Enterprise.Tests.ScreenBases
{
    public class CommonListViewModelTests
    {
        private class RowsListViewModel : CommonListViewModel
        {
            /// <summary>
            /// Row count the text reports, set by the test.
            /// </summary>
            public int Rows;

            /// <summary>
            /// An empty configuration is enough for these tests.
            /// </summary>
            public RowsListViewModel(IEventAggregator events) : base(new ConfigurationBuilder().Build(), events)
            {
            }

            public override void SetRowCountText()
            {
                // With ShowRowCount on and Rows at 3 the text becomes "Rows: 3"; with it off the
                // text is empty.
                RowCountText = ShowRowCount ? "Rows: " + Rows : "";
            }
        }

        /// <summary>
        /// A new test-class instance is made per test, so every test gets its own aggregator.
        /// </summary>
        private readonly EventAggregator events = new EventAggregator();

        [Fact]
        public void A_search_typed_in_the_ribbon_is_kept_and_passed_on_to_the_view()
        {
            var screen = new RowsListViewModel(events);
            string told = null;
            screen.SearchChanged += text => told = text;

            events.PublishOnCurrentThread(new TableSearchEvent("anna"));

            Assert.Equal("anna", screen.SearchText);
            Assert.Equal("anna", told);
        }

        [Fact]
        public void A_column_filter_is_replaced_by_new_values_and_dropped_when_emptied()
        {
            var screen = new RowsListViewModel(events);

            events.PublishOnCurrentThread(new FilteringEvent("City", new List<string> { "Aarhus" }));
            // The second event replaces the earlier value instead of adding to it.
            events.PublishOnCurrentThread(new FilteringEvent("City", new List<string> { "Odense", "Vejle" }));
            Assert.Equal(new[] { "Odense", "Vejle" }, screen.Filters["City"]);

            // An empty list removes the column's key entirely rather than keeping an empty filter.
            events.PublishOnCurrentThread(new FilteringEvent("City", new List<string>()));
            Assert.False(screen.Filters.ContainsKey("City"));
        }

        [Fact]
        public void Toggling_the_row_count_rebuilds_its_text_before_the_view_is_told()
        {
            var screen = new RowsListViewModel(events) { Rows = 3 };
            string textWhenTold = null;
            screen.PropertyChanged += (s, e) =>
            {
                // Reads the text at the moment the change is raised, which proves it was rebuilt
                // before the notification.
                if (e.PropertyName == nameof(CommonListViewModel.ShowRowCount))
                    textWhenTold = screen.RowCountText;
            };

            events.PublishOnCurrentThread(new ShowRowCountEvent(true));

            Assert.True(screen.ShowRowCount);
            Assert.Equal("Rows: 3", textWhenTold);
        }

        [Fact]
        public void The_expand_toggle_from_the_ribbon_is_kept()
        {
            var screen = new RowsListViewModel(events);

            events.PublishOnCurrentThread(new ExpandToggleEvent(true));

            Assert.True(screen.ExpandGroups);
        }
    }

    public class CommonDetailsViewModelTests
    {
        private class OrderDetailsViewModel : CommonDetailsViewModel
        {
            /// <summary>
            /// Counts SaveData calls so the test can tell whether a save reached this screen.
            /// </summary>
            public int Saves;

            public OrderDetailsViewModel(IEventAggregator events) : base(new ConfigurationBuilder().Build(), events)
            {
            }

            public override Task<bool> SaveData()
            {
                Saves++;
                return Task.FromResult(true);
            }
        }

        [Fact]
        public void A_save_meant_for_this_screen_saves_and_closes_it_and_one_for_another_screen_is_ignored()
        {
            var events = new EventAggregator();
            var screen = new OrderDetailsViewModel(events);
            int closed = 0;
            screen.CloseProgramEvent += () => closed++;

            // The event names the base type and is ignored, so only the screen's exact type
            // matches, not a base class.
            events.PublishOnCurrentThread(new SaveEvent(true, typeof(CommonDetailsViewModel)));
            Assert.Equal(0, screen.Saves);

            events.PublishOnCurrentThread(new SaveEvent(true, typeof(OrderDetailsViewModel)));
            // A matching save runs SaveData once and then raises CloseProgramEvent once.
            Assert.Equal(1, screen.Saves);
            Assert.Equal(1, closed);
        }
    }
}
