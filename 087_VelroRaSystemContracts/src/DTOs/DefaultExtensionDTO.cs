/*
 * Links one employee of a company to a string extension, with created and updated timestamps.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class DefaultExtensionDTO
    {
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Extension { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
