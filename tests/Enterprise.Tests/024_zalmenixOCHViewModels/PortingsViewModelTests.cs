/*
 * Exercises PortingsViewModel against one FakePortingServices object registered as both
 * IPortingQueryService and IPortingService. Every search, fetch and answer therefore lands in the
 * same fake, whose Calls log keeps their order. Each test seeds portings with AddPorting, creates
 * the view model, and drives it through its properties and commands. It then checks the fake's
 * recorded request, its call log, or the user notifications collected in _notes. Setting
 * SelectedPorting with only an order number is expected to fetch the full porting. Which of
 * accept, cancel and reject are enabled is expected to follow from that porting's type and state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using Xunit;
using zalmenix.OCH.ViewModels.Transport;

namespace Enterprise.Tests.OCHViewModels
{
    public class PortingsViewModelTests
    {
        private readonly FakePortingServices _service = new FakePortingServices();
        /// <summary>
        /// Holds every message passed to UserNotificationHandler, so a test can assert exactly what
        /// the user was told and in what order.
        /// </summary>
        private readonly List<string> _notes = new List<string>();

        private PortingsViewModel Create()
        {
            var vm = new PortingsViewModel(new TestCommonInfo(), null,
                new TestServiceFactory().With<IPortingQueryService>(_service).With<IPortingService>(_service));
            vm.UserNotificationHandler += _notes.Add;
            return vm;
        }

        private PortingDTO AddPorting(int id, PortingType type, PortingState state)
        {
            var porting = new PortingDTO { ID = id, OriginatingOrderNumber = "ORD" + id, Type = type, State = state };
            // Each porting gets one transaction with a requested execution date. The accept test
            // expects this date to become WishDate once the porting is selected.
            porting.Transactions = new List<NPTransactionDTO> { new NPTransactionDTO { RequestedExecutionDate = new DateTime(2024, 5, 6) } };
            _service.Portings.Add(porting);
            return porting;
        }

        [Fact]
        public void Refresh_with_only_a_from_number_searches_that_one_number()
        {
            AddPorting(1, PortingType.DonNP, PortingState.RequestProcessed);
            var vm = Create();
            // With a from number and an empty ToNumber, the search is expected to use 12345678 as
            // both ends of the range, which covers the single number.
            vm.Number = "12345678";
            vm.ToNumber = "";

            vm.RefreshCommand.Execute(null);

            // Operator user 7 is also the first value in the accept, cancel and reject entries of
            // the call log.
            Assert.Equal(7, _service.LastOperatorUser);
            Assert.Equal(12345678, _service.LastRequest.FromNumber);
            Assert.Equal(12345678, _service.LastRequest.ToNumber);
            Assert.Equal(new[] { 1 }, vm.PortingList.Select(p => p.ID));
        }

        [Fact]
        public void A_failing_search_is_told_to_the_user()
        {
            // The fake's search now throws. Refresh is expected to catch the exception and pass
            // its message, with a prefix, to the notification handler.
            _service.FailSearchWith = new InvalidOperationException("nede");
            var vm = Create();

            vm.RefreshCommand.Execute(null);

            Assert.Equal(new[] { "Der er sket en fejl: nede" }, _notes);
        }

        [Fact]
        public void Selecting_a_porting_awaiting_assignment_fetches_it_and_accept_sends_its_requested_date()
        {
            var listed = AddPorting(4, PortingType.DonNP, PortingState.AwaitingOESSAssignment);
            var vm = Create();

            // Only the order number is given. The view model should look up the seeded porting and
            // replace the selection with that very object.
            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD4" };
            Assert.Same(listed, vm.SelectedPorting);
            Assert.Equal(new DateTime(2024, 5, 6), vm.WishDate);
            Assert.True(vm.AcceptCommand.CanExecute(null));

            // The logged accept carries operator user 7, porting ID 4 and the requested date
            // 2024-05-06 taken from the porting's transaction.
            vm.AcceptCommand.Execute(null);

            // Accepting reloads the list and selects the same porting again.
            Assert.Equal(new[] { "GetPorting ORD4", "Accept 7 4 2024-05-06", "GetPortings", "GetPorting ORD4" }, _service.Calls);
        }

        [Fact]
        public void Accept_without_a_date_only_tells_the_user()
        {
            // In state RequestProcessed no wish date is expected to be set on selection, so accept
            // has no date to send.
            AddPorting(4, PortingType.DonNP, PortingState.RequestProcessed);
            var vm = Create();
            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD4" };

            vm.AcceptCommand.Execute(null);

            Assert.Equal(new[] { "Du skal have en dato valgt." }, _notes);
            // No accept reached the service; the user only got the message.
            Assert.DoesNotContain(_service.Calls, c => c.StartsWith("Accept"));
        }

        [Fact]
        public void Which_answers_a_porting_allows_depends_on_its_type_and_state()
        {
            // A RecNP porting in RequestProcessed may only be cancelled. After
            // OESSAssignmentFailed, the same type may be rejected.
            AddPorting(5, PortingType.RecNP, PortingState.RequestProcessed);
            AddPorting(6, PortingType.RecNP, PortingState.OESSAssignmentFailed);
            var vm = Create();

            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD5" };
            Assert.False(vm.AcceptCommand.CanExecute(null));
            Assert.True(vm.CancelCommand.CanExecute(null));
            Assert.False(vm.RejectCommand.CanExecute(null));

            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD6" };
            Assert.True(vm.RejectCommand.CanExecute(null));
        }

        [Fact]
        public void Cancel_cancels_the_selected_porting_and_reloads_the_list()
        {
            AddPorting(5, PortingType.RecNP, PortingState.RequestProcessed);
            var vm = Create();
            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD5" };

            vm.CancelCommand.Execute(null);

            // The cancel entry holds operator user 7 and porting ID 5. A non-null list afterwards
            // shows that the reload ran.
            Assert.Contains("Cancel 7 5", _service.Calls);
            Assert.NotNull(vm.PortingList);
        }

        [Fact]
        public void Reject_needs_a_text_and_then_sends_it()
        {
            AddPorting(6, PortingType.DonNP, PortingState.AwaitingOESSAssignment);
            var vm = Create();
            vm.SelectedPorting = new PortingDTO { OriginatingOrderNumber = "ORD6" };
            // RejectCode is at its default and RejectText is unset, so the first attempt must be
            // refused with the message and nothing is sent.
            vm.RejectCode = default(RejectCode);

            vm.RejectCommand.Execute(null);
            Assert.Equal(new[] { "Reject code og text skal være udfyldt!" }, _notes);

            // With a text given, the same command sends operator user 7, porting 6 and the text.
            vm.RejectText = "forkert CPR";
            vm.RejectCommand.Execute(null);
            Assert.Contains("Reject 7 6 forkert CPR", _service.Calls);
        }

        [Fact]
        public void Clear_empties_the_numbers_and_the_filter()
        {
            var vm = Create();
            vm.Number = "1";
            vm.ToNumber = "2";
            // The filter values live on PortingRequest. Clear is expected to set both numbers to
            // empty strings and the nullable State and FromDate to null.
            vm.PortingRequest.State = PortingState.RequestProcessed;
            vm.PortingRequest.FromDate = DateTime.Today;

            vm.ClearCommand.Execute(null);

            Assert.Equal("", vm.Number);
            Assert.Equal("", vm.ToNumber);
            Assert.Null(vm.PortingRequest.State);
            Assert.Null(vm.PortingRequest.FromDate);
        }
    }
}
