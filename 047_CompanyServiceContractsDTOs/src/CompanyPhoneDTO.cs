/*
 * One named phone number for a company, with audit fields; Company holds the company's integer id.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyPhoneDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
