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
            var gateway = new GatewayHandler()
                .On("GET", StatesSetup.Path + "/3/4/History/ColumnNames", "{\"success\":true,\"data\":[\"Description\",\"NoInvoice\"]}")
                .On("GET", StatesSetup.Path + "/3/4/History", "{\"success\":true,\"totalPages\":3,\"data\":[" +
                    "{\"id\":11,\"sipExtensionStateId\":4,\"columnName\":\"Description\",\"oldValue\":\"A\",\"newValue\":\"Aktiv\",\"lastEditUser\":\"kim\"}]}");
            var service = StatesSetup.Service(gateway);

            var columns = await service.GetSIPExtensionStateHistoryColumnNames(3, 4);
            var (rows, pages) = await service.GetSIPExtensionStateHistory(3, 4, 2, "Description");

            Assert.Equal(new[] { "Description", "NoInvoice" }, columns);
            Assert.Equal("GET " + StatesSetup.Path + "/3/4/History?pageNumber=2&columnName=Description", gateway.Requests[1]);
            Assert.Equal(3, pages);
            var row = Assert.Single(rows);
            Assert.Equal((4, "A", "Aktiv", "kim"), (row.SIPExtensionStateId, row.OldValue, row.NewValue, row.LastEditUser));
        }
    }
}
