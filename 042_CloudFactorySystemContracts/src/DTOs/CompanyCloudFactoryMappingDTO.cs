/*
 * Links a CompanyId under a WLOperatorId to a string ReferenceId, and records who created and last
 * edited the link and when.
 */
using System;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class CompanyCloudFactoryMappingDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public string ReferenceId { get; set; }

        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
