/*
 * Gathers the options for a mobile statistics export: company, a period given as Year and Month,
 * optional filters, time zone, file type and spreadsheet layout flags.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class ExportMobileStatisticsParameter
    {
        public int CompanyId { get; set; }
        public int FileType { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public string Extension { get; set; }
        public string Number { get; set; }
        public string Servicecodetext { get; set; }
        public string TimeZone { get; set; }
        public bool IncludeHeader { get; set; }
        public string SpreadsheetName { get; set; }
        public bool Grouped { get; set; }

        /// <summary>
        /// Sets IncludeHeader and Grouped to true, and every other member keeps its default of 0 or
        /// null. An object initializer runs after this constructor, so it can still set either flag
        /// to false.
        /// </summary>
        public ExportMobileStatisticsParameter()
        {
            IncludeHeader = true;
            Grouped = true;
        }
    }
}
