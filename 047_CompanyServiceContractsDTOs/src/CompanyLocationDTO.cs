/*
 * Describes one physical location of a company, with address, phone, network addresses and login
 * name. IP addresses are plain strings, and nothing here checks their format. Unlike most sibling
 * DTOs, Created is nullable, and ParentId, UnselectedShow and ExcludeFromHierarchy are optional.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyLocationDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Location { get; set; }
        public string LocationId { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string VPNIP { get; set; }
        public string Username { get; set; }
        public string RouterIP { get; set; }
        public int? ParentId { get; set; }
        public bool? UnselectedShow { get; set; }
        public bool? ExcludeFromHierarchy { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
