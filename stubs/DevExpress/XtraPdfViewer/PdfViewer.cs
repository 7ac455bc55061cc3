// Stand-in for DevExpress.XtraPdfViewer.PdfViewer (DevExpress WinForms PDF viewer), for printing
// only: it holds the loaded PDF and hands it to the printing system, which prints PDF itself
// (CUPS "lp" on Unix, the shell's print verb of the PDF handler on Windows).
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.Pdf;

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
        private byte[] document;

        /// <summary>Loads the PDF document to show or print.</summary>
        public void LoadDocument(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                document = ms.ToArray();
            }
        }

        public void LoadDocument(string fileName) => document = File.ReadAllBytes(fileName);

        /// <summary>Prints the loaded document on the settings' printer (the default printer when none is named).</summary>
        public void Print(PdfPrinterSettings settings)
        {
            if (document == null)
                throw new InvalidOperationException("No document is loaded.");
            settings = settings ?? new PdfPrinterSettings();
            string file = Path.Combine(Path.GetTempPath(), "print_" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(file, document);
            string printer = settings.Settings.PrinterName;
            bool namedPrinter = !string.IsNullOrWhiteSpace(printer) && !settings.Settings.IsDefaultPrinter;

            ProcessStartInfo start;
            if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
            {
                string args = namedPrinter ? "-d \"" + printer + "\" " : string.Empty;
                if (settings.Settings.Copies > 1)
                    args += "-n " + settings.Settings.Copies + " ";
                if (settings.PageOrientation == PdfPrintPageOrientation.Landscape)
                    args += "-o landscape ";
                else if (settings.PageOrientation == PdfPrintPageOrientation.Portrait)
                    args += "-o portrait ";
                if (settings.ScaleMode == PdfPrintScaleMode.Fit)
                    args += "-o fit-to-page ";
                start = new ProcessStartInfo("lp", args + "\"" + file + "\"") { UseShellExecute = false, CreateNoWindow = true };
            }
            else
            {
                start = new ProcessStartInfo(file)
                {
                    Verb = namedPrinter ? "printto" : "print",
                    Arguments = namedPrinter ? "\"" + printer + "\"" : string.Empty,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
            }
            using (var process = Process.Start(start))
                process?.WaitForExit(60000);
        }

        protected override void Dispose(bool disposing)
        {
            document = null;
            base.Dispose(disposing);
        }
    }
}
