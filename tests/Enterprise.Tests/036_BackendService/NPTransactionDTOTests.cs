/*
 * Checks that NPTransactionDTO.Properties maps member names to their values: value-type members
 * are kept even at their default, while null references and Properties itself are left out.
 */
using BackendService.OCH.Contracts.DTO.Transport;
using Xunit;

namespace Enterprise.Tests.BackendServiceContracts
{
    public class NPTransactionDTOTests
    {
        [Fact]
        public void Properties_lists_the_members_that_hold_a_value()
        {
            // Only ID, Icc and Series are set, and Series is set to null.
            var transaction = new NPTransactionDTO { ID = 7, Icc = "8945", Series = null };

            var properties = transaction.Properties;

            Assert.Equal(7, properties["ID"]);
            Assert.Equal("8945", properties["Icc"]);
            // Value types always appear; null members, and Properties itself, are left out.
            Assert.Equal(0, properties["Priority"]);
            Assert.False(properties.ContainsKey("Series"));
            Assert.False(properties.ContainsKey("Municipality"));
            Assert.False(properties.ContainsKey("Properties"));
        }
    }
}
