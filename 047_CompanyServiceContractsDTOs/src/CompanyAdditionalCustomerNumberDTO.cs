/*
 * Plain data carrier for an additional customer number tied to a company, with audit fields.
 * Unlike most sibling DTOs, Lastedit is non-nullable, so an unset value reads as
 * DateTime.MinValue.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyAdditionalCustomerNumberDTO
    {
        public int Id { get; set; }
        public int NumberType { get; set; }
        public int Company { get; set; }
        public string AccessNumber { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Lastedit { get; set; }
        public string LasteditUser { get; set; }
    }
}
