/*
 * Checks that both address DTO types compare by value inside a HashSet: two instances built with
 * the same fields collapse into one entry, also when the street name is null. Address and External
 * build otherwise identical addresses that differ only in the street.
 */
using System.Collections.Generic;
using ErpService.Contracts.DTO;
using Xunit;

namespace Enterprise.Tests.ErpServiceTests
{
    public class AddressEqualityTests
    {
        private static AddressDTO Address(string street) =>
            new AddressDTO { KomKod = 101, VejKod = 2345, VejAdrNavn = street, PostNr = "1000", PostDistTxt = "København K" };

        private static ExternalAdressDTO External(string street) =>
            new ExternalAdressDTO { Kommunekode = "0101", Vejkode = "2345", Vejnavn = street, Postnr = "1000", Postnrnavn = "København K" };

        [Fact]
        public void Addresses_with_the_same_fields_count_once_in_a_set()
        {
            var addresses = new HashSet<AddressDTO> { Address("Vestergade"), Address("Vestergade"), Address("Østergade") };
            var externals = new HashSet<ExternalAdressDTO> { External("Vestergade"), External("Vestergade"), External("Østergade") };

            // The two identical Vestergade entries merge, leaving Vestergade and Østergade.
            Assert.Equal(2, addresses.Count);
            Assert.Equal(2, externals.Count);
        }

        [Fact]
        public void Addresses_without_a_street_name_count_once_in_a_set()
        {
            // The two null-street copies must hash and compare equal without throwing, so they
            // merge into one entry.
            var addresses = new HashSet<AddressDTO> { Address(null), Address(null), Address("Vestergade") };

            Assert.Equal(2, addresses.Count);
        }

        [Fact]
        public void External_addresses_without_a_street_name_count_once_in_a_set()
        {
            var externals = new HashSet<ExternalAdressDTO> { External(null), External(null), External("Vestergade") };

            Assert.Equal(2, externals.Count);
        }
    }
}
