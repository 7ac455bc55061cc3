/*
 * Holds an invoice group's id and name as plain settable properties.
 */
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.Contracts.DTOs
{
    public class InvoiceGroupDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
