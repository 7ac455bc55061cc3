/*
 * Runs the address lookup against a local StandIn service that answers each seeded endpoint with
 * the given object. The lookup uses the Danish street endpoint for DK and the country addresses
 * endpoint otherwise. Each test owns its StandIn and disposes of it.
 */
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CountryAddressAPI;
using Enterprise.Tests.ServicesStandIn;
using jalvano.CPRPostdistrikt;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>The address lookup of the company screens, against the REST stand-in's ERP service.</summary>
    public sealed class CountryAddressTests
    {
        private const string Danish = "/erp/api/addressinfo/GetDKCPRPostdistriktByStreetname";
        private const string Foreign = "/erp/api/addressinfo/GetCountryAddresses";

        [Fact]
        public async Task A_single_Danish_match_is_chosen_without_asking()
        {
            using (var standIn = new StandIn())
            {
                standIn.Seed(Danish, new { KomKod = 101, VejKod = 7, VejAdrNavn = "Vestergade", PostNr = "8000", PostDistTxt = "Aarhus C" });
                // The client is built from a plain HttpClient and the StandIn's configuration,
                // which points it at the local service.
                var lookup = new CountryAddress(new CountryAddressClient(new HttpClient(), standIn.Configuration));

                // With a single match the result comes back directly instead of through a
                // selection form.
                var address = await lookup.ShowAddressSelectionForm("Vestergade", "DK");

                Assert.Equal("8000", address.PostNr);
                Assert.Equal("Aarhus C", address.PostDistTxt);
            }
        }

        [Fact]
        public async Task Another_country_is_looked_up_in_the_country_addresses_and_no_match_gives_none()
        {
            using (var standIn = new StandIn())
            {
                standIn.Seed(Foreign, new { VejAdrNavn = "Storgatan", PostNr = "21120", PostDistTxt = "Malmö" });
                var lookup = new CountryAddress(new CountryAddressClient(new HttpClient(), standIn.Configuration));

                Assert.Equal("Malmö", (await lookup.ShowAddressSelectionForm("Storgatan", "SE")).PostDistTxt);
                // Called without a country, nothing matches and the lookup returns null.
                Assert.Null(await lookup.ShowAddressSelectionForm("Storgatan"));
            }
        }
    }
}
