/*
 * Holds the values returned by the import, clear-data and invoice dialogs. One import may carry
 * several file paths for a single period.
 */
using System;
using System.Collections.Generic;

namespace Reseller.Models
{
    public class ImportDialogResult
    {
        public DateTime Period { get; set; }
        public List<string> FilePaths { get; set; }
    }

    public class ClearDataDialogResult
    {
        public DateTime Period { get; set; }
    }

    public class InvoiceCompanyDialogResult
    {
        public DateTime Period { get; set; }
    }
}
