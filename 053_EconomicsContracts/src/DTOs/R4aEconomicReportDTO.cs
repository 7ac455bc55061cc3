/*
 * Holds a report as a list of R4aPeriodDTO rows, each giving one account's total in base currency
 * for a company, accounting year and month, and date range.
 */
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class R4aEconomicReportDTO
    {
        /// <summary>
        /// Periods has no initializer and is null until assigned.
        /// </summary>
        public List<R4aPeriodDTO> Periods { get; set; }
    }

    public class R4aPeriodDTO
    {
        public int Company { get; set; }
        public int PeriodNumber { get; set; }
        public int Account { get; set; }
        public string AccountName { get; set; }
        public int AccountingYear { get; set; }
        public int AccountingMonth { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public decimal TotalInBaseCurrency { get; set; }
        public string AccountTypeName { get; set; }
        public int AccountType { get; set; }
    }
}
