/*
 * Groups what an offer email uses: the title, the file path, the customer's company details, the
 * Saleman employee and the SalemanCompany details.
 */
using CompanyService.Contracts.DTOs;
using EmployeeService.Contracts.DTOs;

namespace OfferSystem.Models
{
    public class OfferEmailData
    {
        public string Title { get; set; }
        public string FilePath { get; set; }
        public CompanyDetailDTO Customer { get; set; }
        public EmployeeDTO Saleman { get; set; }
        public CompanyDetailDTO SalemanCompany { get; set; }
    }
}
