/*
 * Stores one PDF for an invoice as raw bytes, with its type, file name and creation time.
 */
namespace ContractRating.Contracts.DTOs {
    using System;
    using ContractRating.Contracts.Enums;

    public class InvoicePDFDTO {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public PdfType PdfType { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime Created { get; set; }
    }
}
