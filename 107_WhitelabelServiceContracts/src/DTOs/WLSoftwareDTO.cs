/*
 * Named software entry with audit fields; Created is a non-nullable DateTime that defaults to
 * DateTime.MinValue, while LastEdit stays null when unset.
 */
using System;

namespace WhitelabelService.Contracts.DTOs
{
    public class WLSoftwareDTO
    {
        public int Id { get; set; }
        public string Software { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
