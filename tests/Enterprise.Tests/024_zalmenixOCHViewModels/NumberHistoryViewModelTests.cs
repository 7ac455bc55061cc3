/*
 * Tests NumberHistoryViewModel with FakePortingServices behind the factory. Setting Number, or
 * opening on a selected row, starts a history lookup on a pool thread, so the tests wait with
 * Wait.Until until Portabilities is filled. The history is split by Type into Ranges and
 * Portabilities, newest first, and the two selections exclude each other.
 */
using System;
using System.Linq;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Transport;
using Xunit;
using zalmenix.OCH.ViewModels.Transport;

namespace Enterprise.Tests.OCHViewModels
{
    public class NumberHistoryViewModelTests
    {
        /// <summary>
        /// Two R rows, one P row and one X row, in ascending years. The X row belongs to neither
        /// list.
        /// </summary>
        private static FakePortingServices History()
        {
            var service = new FakePortingServices();
            service.History.Add(new NumberRangeDTO { Type = "R", StartTime = new DateTime(2020, 1, 1) });
            service.History.Add(new NumberRangeDTO { Type = "P", StartTime = new DateTime(2021, 1, 1) });
            service.History.Add(new NumberRangeDTO { Type = "R", StartTime = new DateTime(2022, 1, 1) });
            service.History.Add(new NumberRangeDTO { Type = "X", StartTime = new DateTime(2023, 1, 1) });
            return service;
        }

        /// <summary>
        /// With the default selectedRowId of 0, nothing is looked up at creation, as the single
        /// lookup in the first test shows.
        /// </summary>
        private static NumberHistoryViewModel Create(FakePortingServices service, int selectedRowId = 0)
            => new NumberHistoryViewModel(new TestCommonInfo { SelectedRowId = selectedRowId }, null, new TestServiceFactory().With<IPortingQueryService>(service));

        [Fact]
        public void An_eight_digit_number_loads_its_history_split_into_ranges_and_portabilities_newest_first()
        {
            var service = History();
            var vm = Create(service);

            vm.Number = 12345678;
            Wait.Until(() => vm.Portabilities != null);

            Assert.Equal(new[] { 12345678L }, service.HistoryLookups);
            // R rows come newest first, 2022 before 2020.
            Assert.Equal(new[] { 2022, 2020 }, vm.Ranges.Select(r => r.StartTime.Year));
            Assert.Equal(new[] { 2021 }, vm.Portabilities.Select(r => r.StartTime.Year));
        }

        [Fact]
        public void A_number_of_other_length_clears_the_lists_without_a_lookup()
        {
            var service = History();
            var vm = Create(service);
            vm.Number = 12345678;
            Wait.Until(() => vm.Portabilities != null);

            // With seven digits the lists are expected to clear at once, and HistoryLookups keeps
            // its single entry.
            vm.Number = 1234567;

            Assert.Null(vm.Ranges);
            Assert.Null(vm.Portabilities);
            Assert.Single(service.HistoryLookups);
        }

        [Fact]
        public void Opened_on_a_selected_row_it_looks_that_number_up_at_once()
        {
            var service = History();
            // The selected row id is used as the number to look up.
            var vm = Create(service, 87654321);

            Wait.Until(() => vm.Portabilities != null);
            Assert.Equal(new[] { 87654321L }, service.HistoryLookups);
        }

        [Fact]
        public void Range_and_portability_selections_exclude_each_other_and_the_last_pick_is_displayed()
        {
            var vm = Create(new FakePortingServices());
            var range = new NumberRangeDTO { Type = "R" };
            var portability = new NumberRangeDTO { Type = "P" };

            vm.SelectedRange = range;
            // Choosing a portability clears the range selection, and DisplayedRange follows the
            // last pick.
            vm.SelectedPortability = portability;
            Assert.Null(vm.SelectedRange);
            Assert.Same(portability, vm.DisplayedRange);

            vm.SelectedRange = range;
            Assert.Null(vm.SelectedPortability);
            Assert.Same(range, vm.DisplayedRange);
        }
    }
}
