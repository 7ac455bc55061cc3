/*
 * Lightweight search-result row for a company.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanySearchDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Built on each read. For example, Name "Main", Id 42, inactive gives "Main : 42 *";
        /// active omits the star.
        /// </summary>
        public string DisplayName => Name + " : " + Id + (IsActive ? "" : " *");
        public bool IsActive { get; set; }
        public int? ServerId { get; set; }
        public string ServerName { get; set; }
        public DateTime? Closed { get; set; }
    }
}
