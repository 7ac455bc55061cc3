/*
 * Carries a company's numeric identifier and name, with no behavior of its own.
 */
namespace GoogleIntegration.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
