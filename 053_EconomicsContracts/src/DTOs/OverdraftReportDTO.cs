/*
 * Represents an overdraft report for one company and period, with a total, status, OverdraftType,
 * timestamps, its summed lines and an optional PDF.
 */
using Economics.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class OverdraftReportDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime Period { get; set; }
        public decimal Total { get; set; }
        public OverdraftReportStatus Status { get; set; }
        public OverdraftType OverdraftType { get; set; }
        public DateTime Created { get; set; }
        public DateTime? Updated { get; set; }
        /// <summary>
        /// SummedLines has no initializer, so it is null until loaded or assigned.
        /// </summary>
        public virtual List<OverdraftSummedLineDTO> SummedLines { get; set; }
        public virtual OverdraftReportPDFDTO OverdraftReportPDF { get; set; }


    }
}
