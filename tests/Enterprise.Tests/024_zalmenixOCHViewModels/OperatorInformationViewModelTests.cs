/*
 * Checks that OperatorInformationViewModel loads operators from an injected fake service, hides
 * closed operators at first, and filters by a search term. Loaded seeds three operators, one of
 * them closed, and registers the fake as IOperatorInformationService. It then waits for Operators
 * to be set, because the list is only filled after the constructor returns.
 */
using System;
using System.Linq;
using TORNELIX.Contracts.DTO.OperatorInformation;
using Xunit;
using zalmenix.OCH.ViewModels;

namespace Enterprise.Tests.OCHViewModels
{
    public class OperatorInformationViewModelTests
    {
        private static OperatorInformationViewModel Loaded(FakeOperatorInformationService service)
        {
            service.Operators.Add(new OperatorDTO { ID = 1, Name = "Alpha Net", CPS = "a1" });
            service.Operators.Add(new OperatorDTO { ID = 2, Name = "Beta Mobil", CPS = "b2", Closed = new DateTime(2020, 1, 1) });
            service.Operators.Add(new OperatorDTO { ID = 31, Name = "Gamma", CPS = "gx" });
            var vm = new OperatorInformationViewModel(new TestCommonInfo(), null, new TestServiceFactory().With<BackendService.OCH.Contracts.Contracts.OperatorInformation.IOperatorInformationService>(service));
            // Until this returns, Operators is still null, and the assertions below would fail on
            // it.
            Wait.Until(() => vm.Operators != null);
            return vm;
        }

        [Fact]
        public void Loads_the_operators_for_the_operator_user_showing_only_open_ones()
        {
            var service = new FakeOperatorInformationService();
            var vm = Loaded(service);

            // The view model is expected to have asked the service for operator user 7.
            Assert.Equal(7, service.AskedFor);
            // Operator 2 has a Closed date, so only IDs 1 and 31 should be listed at first.
            Assert.Equal(new long[] { 1, 31 }, vm.Operators.Select(o => o.ID));
        }

        [Fact]
        public void Search_matches_name_or_id_over_all_operators_and_an_empty_term_shows_all()
        {
            var vm = Loaded(new FakeOperatorInformationService());

            // The term is expected to be trimmed and compared without regard to case, so "  BETA "
            // finds only Beta Mobil.
            vm.SetSearch("  BETA ");
            Assert.Equal(new long[] { 2 }, vm.Operators.Select(o => o.ID));

            // The ID is matched as text: "3" is in 31 but not in 1 or 2, and no name contains it.
            vm.SetSearch("3");
            Assert.Equal(new long[] { 31 }, vm.Operators.Select(o => o.ID));

            // A blank term shows all three, the closed operator too, so searching covers closed
            // operators.
            vm.SetSearch(" ");
            Assert.Equal(new long[] { 1, 2, 31 }, vm.Operators.Select(o => o.ID));
        }
    }
}
