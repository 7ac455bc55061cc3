/*
 * Plain data carrier for a company record and its audit fields.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CVR { get; set; }
        public string Phone { get; set; }
        public string CVRPNo { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        /// <summary>
        /// LastEdit is nullable, so a record that was never edited can leave it null, while Created
        /// always holds a value.
        /// </summary>
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
