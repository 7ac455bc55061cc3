/*
 * Holds invoice wording as plain strings: a monthly subject with two text parts, and a quarterly
 * subject with one text part.
 */
namespace WhitelabelService.Contracts.DTOs
{
    public class WLInvoiceSettingDTO
    {
        public string MonthlyInvoiceSubject { get; set; }
        public string MonthlyInvoiceTextOne { get; set; }
        public string MonthlyInvoiceTextTwo { get; set; }
        public string QuarterInvoiceSubject { get; set; }
        public string QuarterInvoiceTextOne { get; set; }
    }
}
