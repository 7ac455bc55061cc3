/*
 * Holds one PDF file for an invoice, tagged with its PdfType, with a file name, raw bytes and
 * creation time.
 */
using Economics.Contracts.Enums;
using System;

namespace Economics.Contracts.DTOs
{
    public class InvoicePDFDTO
    {
        public int Id { get; set; }
        public int InvoiceId { get; set; }
        public PdfType PdfType { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime Created { get; set; }
    }
}
