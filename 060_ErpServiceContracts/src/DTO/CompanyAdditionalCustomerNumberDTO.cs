/*
 * Links a company ID to an additional access number, tagged with its AdditionalCustomerNumberType.
 */
using ErpService.Contracts.Enums;

namespace ErpService.Contracts.DTO
{
    public class CompanyAdditionalCustomerNumberDTO
    {
        public AdditionalCustomerNumberType NumberType { get; set; }

        public int Company { get; set; }

        public string AccessNumber { get; set; }
    }
}
