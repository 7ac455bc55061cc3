/*
 * Names a group of companies under one white-label operator, with audit fields. CompanyDTO links
 * to a group through CompanyGroupID.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyGroupDTO
    {
        public int Id { get; set; }
        public int WLOperatorID { get; set; }
        public string GroupName { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
