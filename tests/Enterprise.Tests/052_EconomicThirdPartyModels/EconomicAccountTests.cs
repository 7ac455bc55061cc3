using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.EconomicAPI;
using Enterprise.Tests.ServicesStandIn;
using Xunit;

namespace Enterprise.Tests.EconomicModels
{
    /// <summary>The accounts as the account client reads them from the economic service (the REST stand-in).</summary>
    public class EconomicAccountTests
    {
        [Fact]
        public async Task An_account_with_a_fractional_draft_balance_is_read_with_it()
        {
            using var standIn = new StandIn();
            standIn.Seed("/economic/api/Account/3", new { accountNumber = 1000, name = "Sales", balance = 10.5m, draftBalance = 12.75m });

            var response = await new EconomicAccountClient(new HttpClient(), standIn.Configuration).GetAccounts(3);

            var account = Assert.Single(response.Data);
            // The decimal 12.75 is compared as a double. That works because 12.75 is exact in
            // binary.
            Assert.Equal((1000, 12.75), (account.AccountNumber, account.DraftBalance));
        }
    }
}
