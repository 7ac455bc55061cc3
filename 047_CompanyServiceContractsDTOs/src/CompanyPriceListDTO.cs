/*
 * Links a company to a price list. With no Id of its own, CompanyId and PriceListId identify the
 * link.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyPriceListDTO
    {
        public int CompanyId { get; set; }
        public int PriceListId { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
