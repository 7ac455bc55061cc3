/*
 * Checks that CustomerSubscriptionDTO computes CostPrice as unit price times Amount and leaves
 * SalePrice null when no sale unit price is set.
 */
using CloudFactorySystem.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.CloudFactorySystemTests
{
    public class CustomerSubscriptionDTOTests
    {
        [Fact]
        public void Prices_are_per_unit_price_times_amount_and_null_without_a_unit_price()
        {
            // 4 units at 12.50 give 50.00.
            var sub = new CustomerSubscriptionDTO { Amount = 4, CostPricePerUnit = 12.50m };

            Assert.Equal(50.00m, sub.CostPrice);
            Assert.Null(sub.SalePrice);
        }
    }
}
