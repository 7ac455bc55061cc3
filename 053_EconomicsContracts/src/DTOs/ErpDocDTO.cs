/*
 * Identifies a document by a DocId string, with the WLOperatorId, language, company id and name,
 * and invoice number it relates to.
 */
namespace Economics.Contracts.DTOs
{
    public class ErpDocDTO
    {
        public string DocId { get; set; }
        public int WLOperatorId { get; set; }
        public string Langauge { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        public int InvoiceNumber { get; set; }
    }
}
