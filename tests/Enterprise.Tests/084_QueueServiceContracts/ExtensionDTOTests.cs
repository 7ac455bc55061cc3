/*
 * Checks ExtensionDTO.IsMobile: true for a set mobile number and false for one made only of
 * spaces, so whitespace counts as blank.
 */
using QueueService.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.QueueServiceTests
{
    public class ExtensionDTOTests
    {
        [Fact]
        public void Only_an_extension_with_a_non_blank_mobile_number_is_mobile()
        {
            Assert.True(new ExtensionDTO { MobileNumber = "+4512345678" }.IsMobile);
            Assert.False(new ExtensionDTO { MobileNumber = "  " }.IsMobile);
        }
    }
}
