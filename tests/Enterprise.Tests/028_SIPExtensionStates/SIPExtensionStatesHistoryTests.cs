using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests.SipStates
{
    /// <remarks>The history dialog's Show sets WPF window styles, which Mono lacks, so its paging
    /// is tested through the service it calls.</remarks>
    public class SIPExtensionStatesHistoryTests
    {
        [Fact]
        public async Task History_of_one_column_comes_a_page_at_a_time_with_the_page_count()
        {
            using var standIn = StatesSetup.StandIn();
            standIn.Seed(StatesSetup.Path + "/3/4/History",
                new { id = 11, sipExtensionStateId = 4, columnName = "Description", oldValue = "A", newValue = "Aktiv", lastEditUser = "kim" },
                new { id = 12, sipExtensionStateId = 4, columnName = "NoInvoice", oldValue = "false", newValue = "true", lastEditUser = "kim" });
            var service = StatesSetup.Service(standIn);

            // The service returns the rows together with the total number of pages.
            var (rows, pages) = await service.GetSIPExtensionStateHistory(3, 4, 1, "Description");

            Assert.Equal(1, pages);
            var row = Assert.Single(rows);
            Assert.Equal((4, "A", "Aktiv", "kim"), (row.SIPExtensionStateId, row.OldValue, row.NewValue, row.LastEditUser));
        }
    }
}
