/*
 * Holds one contact person for a company: name, email, phone and notes, plus flags for which
 * documents they receive. CompanyId links it to its company.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class ContactPersonDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Five independent plain bools, so a contact can be flagged for any mix of these document
        /// types, and each reads false when unset.
        /// </summary>
        public bool Invoice { get; set; }
        public bool Reminder { get; set; }
        public bool Quotation { get; set; }
        public bool Order { get; set; }
        public bool AccountStatement { get; set; }
        /// <summary>
        /// Nullable, so contacts may have no sort position.
        /// </summary>
        public int? SortKey { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
