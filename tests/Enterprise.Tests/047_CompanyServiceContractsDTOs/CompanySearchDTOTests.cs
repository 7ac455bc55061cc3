/*
 * Checks that DisplayName joins the name and the id with " : " and adds " *" only when IsActive is
 * false; an active company shows just the name and id.
 */
using CompanyService.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.CompanyServiceTests
{
    public class CompanySearchDTOTests
    {
        [Fact]
        public void Display_name_shows_name_and_id_and_stars_an_inactive_company()
        {
            Assert.Equal("Acme : 12", new CompanySearchDTO { Name = "Acme", Id = 12, IsActive = true }.DisplayName);
            Assert.Equal("Acme : 12 *", new CompanySearchDTO { Name = "Acme", Id = 12, IsActive = false }.DisplayName);
        }
    }
}
