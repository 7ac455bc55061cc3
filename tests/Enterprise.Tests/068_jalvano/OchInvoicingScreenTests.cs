using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's invoicing of white labels' leased number series (frmOCHInvoicing, a form program made as
    /// FormLoader makes a program's form), its operators from the order service stand-in and its
    /// series from the OCH invoicing service under ApiProdURL (the REST stand-in).
    /// </summary>
    [Collection("Shell")]
    public class OchInvoicingScreenTests : IDisposable
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public OchInvoicingScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        public void Dispose() => Environment.SetEnvironmentVariable("TZDIR", null); // OpenForm reads the zones from a folder of its own

        /// <summary>
        /// Runs the action while a timer answers each modal dialog it shows, once each: a Windows
        /// message box's text is recorded and the box closed; Mono's save dialog gets the file; any
        /// other dialog is recorded and cancelled.
        /// </summary>
        private static List<string> WhileShown(Action action, string file = null)
        {
            var messages = new List<string>();
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && handled.Add(f)).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(ScreenDriver.Control<string>(form, "msgbox_text"));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form.GetType().Name == "DialogForm" && file != null)
                    {
                        // Mono's save dialog takes a typed folder for the file's name (it changes folder in
                        // the open dialog only): the folder and the file's name are typed as one path.
                        ScreenDriver.TypeInFileDialog(form, file);
                    }
                    else
                    {
                        // A dialog the test does not expect: recorded and cancelled.
                        messages.Add(form.GetType().Name + ": " + form.Text);
                        form.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }

        /// <summary>
        /// The leased series invoicing (frmOCHInvoicing), signed in as the admin login: fetching
        /// without a white label chosen is refused; with the first quarter and a white label chosen,
        /// that operator's series of the quarter are fetched from the service, their prices rounded
        /// to two decimals and summed as own series, imported and total; the export writes the
        /// series to the CSV file chosen.
        /// </summary>
        [Fact]
        public void A_white_labels_series_of_a_quarter_are_fetched_summed_and_exported_and_a_fetch_without_a_white_label_is_refused()
        {
            store.AddRow("WLOperators", new Dictionary<string, object> { ["ID"] = 8200, ["Name"] = "OCH Invoicing 8200" });
            int year = DateTime.Today.Year;
            shell.StandIn.Seed($"/apiprod/api/OCHInvoicingService/v1/wlOperator/8200/dateFrom/{year}-01-01/dateTo/{year}-04-01",
                new { seriesStart = 82000000, seriesEnd = 82000099, seriesSize = 100, numberType = "Geographic", start = new DateTime(year, 1, 1), end = new DateTime(year, 4, 1), days = 90, ipnPrice = 80.004m, wloPrice = 100.125m, source = "Own Series" },
                new { seriesStart = 82001000, seriesEnd = 82001009, seriesSize = 10, numberType = "Geographic", start = new DateTime(year, 2, 1), end = new DateTime(year, 4, 1), days = 59, ipnPrice = 10m, wloPrice = 50m, source = "Own Series" },
                new { seriesStart = 82002000, seriesEnd = 82002000, seriesSize = 1, numberType = "Mobile", start = new DateTime(year, 1, 1), end = new DateTime(year, 4, 1), days = 90, ipnPrice = 15m, wloPrice = 20.5m, source = "Imported" },
                new { seriesStart = 82003000, seriesEnd = 82003000, seriesSize = 1, numberType = "Service", start = new DateTime(year, 3, 1), end = new DateTime(year, 4, 1), days = 31, ipnPrice = 5m, wloPrice = 9.99m, source = "Ported" });
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "och8200")).FullName, "och8200.csv");
            File.Delete(file);
            using (var driver = new ScreenDriver(shell))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmOCHInvoicing", 8200);
                try
                {
                    var grid = ScreenDriver.Control<RadGridView>(form, "dataGridViewLeasedLines");
                    var fetch = ScreenDriver.Control<Button>(form, "buttonFetchData");
                    var whiteLabel = ScreenDriver.Control<RadDropDownList>(form, "dropDownWLOperator");
                    ScreenDriver.Control<RadDropDownList>(form, "iRadDropDownList1").SelectedIndex = 0;
                    Assert.Equal((new DateTime(year, 1, 1), new DateTime(year, 4, 1)),
                        (ScreenDriver.Control<DateTimePicker>(form, "datePickerFrom").Value, ScreenDriver.Control<DateTimePicker>(form, "datePickerTo").Value));

                    Assert.Equal(new[] { "Please select a valid whitelabel." }, WhileShown(fetch.PerformClick));
                    Assert.Equal(0, grid.Rows.Count);

                    whiteLabel.SelectedIndex = whiteLabel.Items.IndexOf(whiteLabel.Items.Single(i => i.Text == "OCH Invoicing 8200"));
                    Assert.Empty(WhileShown(() =>
                    {
                        fetch.PerformClick();
                        driver.PumpUntil(() => grid.Rows.Count == 4);
                    }));
                    Assert.Equal(new object[] { 100.12m, 50m, 20.5m, 9.99m }, grid.Rows.Select(r => r.Cells["WLOPrice"].Value).ToArray());
                    Assert.True(grid.Columns["IPNPrice"].IsVisible); // the admin sees the carrier's price too
                    Assert.Equal((150.12m.ToString(), 20.5m.ToString(), 180.61m.ToString()),
                        (ScreenDriver.Control<TextBox>(form, "ownPrice").Text, ScreenDriver.Control<TextBox>(form, "importedPrice").Text, ScreenDriver.Control<TextBox>(form, "totalPrice").Text));

                    Assert.Empty(WhileShown(ScreenDriver.Control<Button>(form, "buttonExportCSV").PerformClick, file));
                    var lines = File.ReadAllLines(file).Select(l => l.Split(';').Select(v => v.Trim('"')).ToArray()).ToArray();
                    Assert.Equal(new[] { "82000000", "82001000", "82002000", "82003000" }, lines.Select(l => l[1]).ToArray());
                    // The prices as rounded on the screen: IPNPrice, WLOPrice, Source.
                    Assert.Equal(new[] { (80.00m.ToString(), 100.12m.ToString(), "Own Series"), (5m.ToString(), 9.99m.ToString(), "Ported") },
                        new[] { lines[0], lines[3] }.Select(l => (l[0], l[8], l[9])));
                    Assert.Empty(driver.Errors);
                }
                finally { form.Close(); } // a failed check leaves no screen open for the next tests
            }
        }
    }
}
