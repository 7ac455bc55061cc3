/*
 * Carries a stored default extension for one employee of a company, along with its creation and
 * update times.
 */
using System;

namespace ExtensionStatusService.Contracts.DTOs
{
    public class DefaultExtensionDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Extension { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
