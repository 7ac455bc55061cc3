using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's SMS batch reports (frmSmsBatchReports) as the program opens it: its form made as
    /// FormLoader makes it, with the program's period and the SMSBatch ribbon class's toggles,
    /// its rows from the order service stand-in's SMSBatch, Companies and WLOperators.
    /// </summary>
    [Collection("Shell")]
    public class SmsBatchReportsScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public SmsBatchReportsScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>
        /// Opens the program as RadMain does for one that names the form, its ribbon class and a
        /// period filter: the form and the ribbon class made by name, the program's ribbon (the
        /// period and the class's toggles) built from the sign-in's ribbons, then shown.
        /// </summary>
        private jalvano.frmSmsBatchReports Open(ScreenDriver driver, int programId)
        {
            var program = new MyjalvoTraSystem
            {
                ID = programId, MenuName = "SMS Batch Reports", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvano.frmSmsBatchReports", SQLName = string.Empty,
                clsName = "jalvano.RibbonClasses.SMSBatch", Filter = "l.SentTime >= @from_date AND l.SentTime < @to_date",
            };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Where(p => p.ID != programId).Append(program).ToArray();
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            MyjalvoTraRibbon Toggle(string name) => new MyjalvoTraRibbon { ERPID = programId, Name = name, Command = name, GroupName = "SMS", RibbonType = EnumRibonTypes.ToggleButton, ERPColumnType = (int)EnumColumntypes.Command };
            Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != programId).Concat(new[]
            {
                new MyjalvoTraRibbon { ERPID = programId, Name = "from-to-datetime", Command = "from-to-datetime", GroupName = "Period", RibbonType = EnumRibonTypes.AdvanceDateTimeRange, ERPColumnType = (int)EnumColumntypes.Filter },
                Toggle("ErrorOnOff"), Toggle("GroupingOnOff"),
            }).ToArray();
            var form = (jalvano.frmSmsBatchReports)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "frmSmsBatchReports");
            form.Program = program;
            var radProgram = new Rad3Program { program = program, MdiChild = form, MainProgram = true };
            // The program's ribbon class, made as FormLoader makes a class from the program's assembly
            // (by its name alone FormLoader reads the assemblies beside the running program: the test host's).
            radProgram.ribclass = (jalvoTra.RibbonClasses.RibbonClass)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "RibbonClasses.SMSBatch");
            radProgram.ribclass.RadProgram = radProgram;
            form.RadProgram = radProgram;
            var ribbon = radProgram.LoadRibbonTabs();
            driver.PumpUntil(() => ribbon.IsCompleted);
            form.Show();
            return form;
        }

        /// <summary>The rows of each sheet of a workbook, as the texts of their cells.</summary>
        private static Dictionary<string, List<string[]>> Sheets(string file)
        {
            using (var document = SpreadsheetDocument.Open(file, false))
            {
                var workbook = document.WorkbookPart;
                return workbook.Workbook.Sheets.Cast<Sheet>().ToDictionary(s => s.Name.Value, s => ((WorksheetPart)workbook.GetPartById(s.Id)).Worksheet.Descendants<Row>()
                    .Select(r => r.Elements<Cell>().Select(c => c.InlineString?.InnerText ?? c.CellValue?.Text).ToArray()).ToList());
            }
        }

        /// <summary>
        /// The period's messages grouped by company: sent and invoiced counts, the mean unit price
        /// and the total, a message of no company (-1) as "No Company" of "No WLOperator", a
        /// message before the period left out; "GroupingOnOff" lists the single messages with
        /// their destination type and error mark. Exported to Excel, the workbook holds the
        /// companies and, under them, their messages without an error.
        /// </summary>
        [Fact]
        public void The_period_s_messages_are_totalled_by_company_listed_one_by_one_and_exported_without_errors()
        {
            int wlo = 8251;
            store.AddRow("WLOperators", new Dictionary<string, object> { ["ID"] = wlo, ["Name"] = "SMS Operator 8251" });
            store.AddRow("Companies", new Dictionary<string, object> { ["ID"] = 8250, ["Name"] = "SMS Test", ["WLOperatorID"] = wlo });
            store.AddRow("SMSGatewayDestinationTypes", new Dictionary<string, object> { ["ID"] = 8252, ["Name"] = "Mobile" });
            var batch = new DataTable("SMSBatch");
            foreach (var c in "Id Company MessageQuantity DestinationType".Split(' ')) batch.Columns.Add(c, typeof(int));
            batch.Columns.Add("SalesRate", typeof(decimal));
            batch.Columns.Add("SentTime", typeof(DateTime));
            foreach (var c in "From To Error".Split(' ')) batch.Columns.Add(c);
            var march = new DateTime(2025, 3, 1);
            // 10 for 2 messages and 3 for 1: a mean unit price of (5 + 3) / 2 = 4.
            batch.Rows.Add(8250, 8250, 2, 8252, 10m, march.AddDays(4).AddHours(9), "SMS Test", "4520825001", null);
            batch.Rows.Add(8251, 8250, 1, 8252, 3m, march.AddDays(30).AddHours(23), "SMS Test", "4520825002", null);
            batch.Rows.Add(8252, -1, 1, 8252, 0.5m, march.AddDays(10), "Unknown", "4520825003", "Rejected by the gateway");
            batch.Rows.Add(8253, 8250, 5, 8252, 50m, march.AddDays(-1), "SMS Test", "4520825004", null);
            store.Save(batch);
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "smsbatch8250-" + Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(folder, "sms8250.xlsx");
            Helper.company = new elbeLix.Company(8250, "SMS Test");

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open(driver, 8250);
                try
                {
                    var grid = ScreenDriver.Control<RadGridView>(form, "dtgSmsBatch");
                    DataTable Shown() => (DataTable)grid.DataSource;
                    var period = form.RadProgram.GetAdvanceDate("from-to-datetime");
                    period.FromDateValue = march;
                    period.ToDateValue = march.AddDays(30);
                    ((RadButton)period.AdvanceDateTimeElement.Controls.Find("btnApply", true).Single()).PerformClick();
                    driver.PumpUntil(() => Shown().Rows.Count == 2);
                    Assert.Equal(new object[] { "No Company", 1, 1, 0.5m, 0.5m, "No WLOperator" }, Shown().Rows[0].ItemArray.Skip(1));
                    Assert.Equal(new object[] { 8250, "SMS Test : 8250", 2, 3, 4m, 13m, "SMS Operator 8251" }, Shown().Rows[1].ItemArray);

                    // One message a row: its company, price, error mark and destination type.
                    var grouping = (RadToggleButtonElement)form.RadProgram.GetRadItem("GroupingOnOff");
                    grouping.IsChecked = true;
                    driver.PumpUntil(() => Shown().Rows.Count == 3);
                    Assert.Equal(new[] { ("No Company", 0.5m, "Error"), ("SMS Test : 8250", 3m, ""), ("SMS Test : 8250", 10m, "") },
                        Shown().Rows.Cast<DataRow>().Select(r => ((string)r["CustomerName"], (decimal)r["SalesRate"], (string)r["Error"])).OrderBy(r => r.Item2));
                    Assert.All(Shown().Rows.Cast<DataRow>(), r => Assert.Equal("Mobile", r["DestinationType"]));
                    grouping.IsChecked = false;
                    driver.PumpUntil(() => Shown().Rows.Count == 2);

                    // Excel export (RadMain's export button): the file chosen in Mono's save dialog.
                    // The folder first (the one the dialog starts in may not exist here), then the
                    // file by its full path (a save dialog keeps its own folder for a bare name).
                    Exception opening;
                    using (ScreenDriver.AnswerFileDialogs(folder, file))
                    {
                        opening = Record.Exception(() => form.OnExportToExcel(DocumentHelper.DocumentFormatExt.xlsx, false));
                    }
                    // The file is written, then opened with the machine's program for it: this machine has none.
                    Assert.True(opening == null || opening is System.ComponentModel.Win32Exception, opening?.ToString());
                    var sheets = Sheets(file);
                    Assert.Equal(new[] { "CustomerName", "AmountSMSsent", "AmountSMSinvoiced", "AveragePrice", "TotalPrice", "WLOperator" }, sheets["MasterSmsBatch"][0]);
                    Assert.Equal(new[] { "SMS Test : 8250", "2", "3", "4", "13", "SMS Operator 8251" }, sheets["MasterSmsBatch"][2]);
                    var messages = sheets.Single(s => s.Key != "MasterSmsBatch").Value;
                    Assert.Equal(new[] { "Count", "From", "To", "SentTime", "SalesRate", "Error", "DestinationType" }, messages[0]);
                    // Newest first; the rejected message is not exported.
                    Assert.Equal(new[] { "4520825002", "4520825001" }, messages.Skip(1).Select(r => r[2]));
                    // The export leaves the screen as it was: the message with an error is listed again.
                    grouping.IsChecked = true;
                    driver.PumpUntil(() => Shown().Rows.Count == 3);
                    Assert.Empty(driver.Errors);
                }
                finally
                {
                    form.Close();
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
