/*
 * Holds the PDF file of one overdraft report: its file name, raw bytes and creation time.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class OverdraftReportPDFDTO
    {
        public int Id { get; set; }
        public int OverdraftReportId { get; set; }
        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public DateTime Created { get; set; }
    }
}
