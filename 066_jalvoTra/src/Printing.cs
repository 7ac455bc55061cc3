/*
 * Prints PDF bytes by loading them from a memory stream into a temporary DevExpress PdfViewer and
 * calling Print, then disposing of both. SendToPrinter prints with default PdfPrinterSettings.
 * SendToSelectedPrinter targets a named printer and sets orientation and scaling.
 */
using System.Drawing.Printing;
using System.IO;
using DevExpress.Pdf;
using DevExpress.XtraPdfViewer;

namespace jalvoTra
{
    public static class Printing
    {
        public static void SendToPrinter(byte[] bytes)
        {
            using (PdfViewer printPdfViewer = new PdfViewer())
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    printPdfViewer.LoadDocument(stream);


                    PrinterSettings printerSettings = new PrinterSettings();


                    printPdfViewer.Print(new PdfPrinterSettings());
                }
            }
        }

        public static void SendToSelectedPrinter(string printerName, byte[] bytes)
        {
            using (PdfViewer printPdfViewer = new PdfViewer())
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    printPdfViewer.LoadDocument(stream);

                    // The name is passed as given, so it must match the name of an installed
                    // printer.
                    PrinterSettings printerSettings = new PrinterSettings { PrinterName = printerName };

                    // Auto orientation follows each page's shape, and ActualSize prints pages
                    // unscaled instead of fitting them to the paper.
                    printPdfViewer.Print(new PdfPrinterSettings(printerSettings) { PageOrientation = PdfPrintPageOrientation.Auto, ScaleMode = PdfPrintScaleMode.ActualSize});
                }
            }
        }
    }
}
