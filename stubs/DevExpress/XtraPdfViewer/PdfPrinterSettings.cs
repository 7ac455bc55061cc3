// Stand-in for DevExpress.Pdf.PdfPrinterSettings (DevExpress PDF): the printer, page orientation
// and scaling a PDF document is printed with.
using System.Drawing.Printing;

namespace DevExpress.Pdf
{
    public enum PdfPrintPageOrientation { Auto, Portrait, Landscape }

    public enum PdfPrintScaleMode { Fit, ActualSize, CustomScale }

    public class PdfPrinterSettings
    {
        public PdfPrinterSettings() : this(new PrinterSettings()) { }

        public PdfPrinterSettings(PrinterSettings settings)
        {
            Settings = settings ?? new PrinterSettings();
        }

        /// <summary>The printer (PrinterName) and copies.</summary>
        public PrinterSettings Settings { get; }

        public PdfPrintPageOrientation PageOrientation { get; set; } = PdfPrintPageOrientation.Auto;

        public PdfPrintScaleMode ScaleMode { get; set; } = PdfPrintScaleMode.Fit;
    }
}
