/*
 * Holds a company's ids, name, active flag and its general and invoice email addresses as plain
 * settable properties.
 */
namespace Economics.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string Email { get; set; }
        public string InvoiceEmail { get; set; }
    }
}
