using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The operator billing import logs program (EnreachBillingImportLogsView, the WPF host of
    /// 059's ImportLogsViewModel) with its ribbon class TaldeFenRibbon, on the billing service's
    /// stand-in: its buttons upload an operator's file (through frmZenranixOperatorFileSelector)
    /// and delete the selected batch.
    /// </summary>
    [Collection("Shell")]
    public class BillingImportLogsTests : IDisposable
    {
        private const int ProgramId = 7690;
        private const string Billing = "/operatorbilling/api/v1/";
        private readonly ShellFixture shell;
        private readonly string zones = Environment.GetEnvironmentVariable("TZDIR");

        public BillingImportLogsTests(ShellFixture shell)
        {
            this.shell = shell;
            // The view model's import service names the Windows zone "Romance Standard Time".
            Environment.SetEnvironmentVariable("TZDIR", AccountScreensTests.ZoneFolderWithWindowsName());
        }

        public void Dispose() => Environment.SetEnvironmentVariable("TZDIR", zones);

        /// <summary>
        /// Opens the program as RadMain does for one that names its form and ribbon class (see
        /// CompanyExtensionFeeScreenTests): the WPF host made with the container, as FormLoader makes
        /// it, the ribbon class made by name from the program's assembly, the filter pane RadMain
        /// gives each program, the buttons built from the sign-in's ribbons; shown, the host hands
        /// the ribbon its event aggregator and container, and its view model loads the logs.
        /// </summary>
        private EnreachBillingImportLogsView Open(ScreenDriver driver)
        {
            var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "Billing import logs", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvoTra.EnreachBillingImportLogsView", SQLName = string.Empty, clsName = "TaldeFenRibbon" };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Where(p => p.ID != ProgramId).Append(program).ToArray();
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != ProgramId)
                .Concat(new[] { "UploadFinancialData", "DeleteBatch", "RenormalizeBatch" }.Select(c => new MyjalvoTraRibbon { ERPID = ProgramId, Name = c, Command = c, GroupName = "Import", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Command })).ToArray();
            var form = new EnreachBillingImportLogsView(IOC.diContainer) { Program = program };
            var radProgram = new Rad3Program { program = program, MdiChild = form, MainProgram = true };
            typeof(Rad3Program).GetField("FilterView", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(radProgram, new RadFilterView { RadProgram = radProgram });
            radProgram.ribclass = (jalvoTra.RibbonClasses.RibbonClass)FormLoader.CreateObject(typeof(RadMain).Assembly, "RibbonClasses.TaldeFenRibbon");
            radProgram.ribclass.RadProgram = radProgram;
            form.RadProgram = radProgram;
            var ribbon = radProgram.LoadRibbonTabs();
            driver.PumpUntil(() => ribbon.IsCompleted);
            form.Show();
            driver.PumpUntil(() => form.ViewModel?.ImportLogs.Count > 0);
            return form;
        }

        private static void Click(EnreachBillingImportLogsView form, string command) => ((RadButtonElement)form.RadProgram.GetRadItem(command)).PerformClick();

        /// <summary>
        /// "UploadFinancialData": the file, type and period chosen in the file selector are posted
        /// to the billing service's import of that type, and the new batch shows in the list; a
        /// cancelled selector uploads nothing.
        /// </summary>
        [Fact]
        public void An_operators_file_is_uploaded_with_its_type_and_period_and_a_cancelled_upload_sends_nothing()
        {
            shell.StandIn.Seed(Billing + "Log", new { id = 7001, type = 0, period = "2024-04-01", fileName = "april.csv", importedDate = "2024-05-02T08:00:00" });
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "billing" + Guid.NewGuid().ToString("N"))).FullName;
            var file = Path.Combine(folder, "may-sales.csv");
            File.WriteAllText(file, "Product;Amount\nHosted PBX;12");
            bool answerOk = true;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmZenranixOperatorFileSelector>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Stop();
                if (!answerOk) { ScreenDriver.Control<RadButton>(dialog, "btnCancel").PerformClick(); return; }
                ScreenDriver.Control<RadDropDownList>(dialog, "drpBillingType").SelectedIndex = 1;
                ScreenDriver.Control<RadDateTimePicker>(dialog, "rdtpPeriod").Value = new DateTime(2024, 5, 1);
                using (ScreenDriver.AnswerFileDialogs(folder, file))
                    ScreenDriver.Control<RadButton>(dialog, "btnBrowse").PerformClick();
                ScreenDriver.Control<RadButton>(dialog, "btnOk").PerformClick();
            };
            try
            {
                using (var driver = new ScreenDriver(shell))
                {
                    var form = Open(driver);
                    timer.Start();
                    Click(form, "UploadFinancialData");
                    driver.PumpUntil(() => form.ViewModel.ImportLogs.Any(l => l.FileName == "may-sales.csv"));
                    var sent = Assert.Single(shell.StandIn.Stored(Billing + "Import/Sales"));
                    Assert.Equal(("may-sales.csv", "Product;Amount\nHosted PBX;12", "2024-05-01"), ((string)sent["fileName"], (string)sent["content"], (string)sent["period"]));
                    Assert.Equal("Sale", form.ViewModel.ImportLogs.Single(l => l.FileName == "may-sales.csv").Type);

                    answerOk = false;
                    timer.Start();
                    Click(form, "UploadFinancialData");
                    Assert.Single(shell.StandIn.Stored(Billing + "Import/Sales"));
                    Assert.Empty(driver.Messages);
                    form.Close();
                }
            }
            finally
            {
                timer.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>"DeleteBatch": the batch selected in the list is deleted at the billing service and leaves the list.</summary>
        [Fact]
        public void The_selected_batch_is_deleted()
        {
            shell.StandIn.Seed(Billing + "Log",
                new { id = 7011, type = 0, period = "2024-03-01", fileName = "march-cdr.csv", importedDate = "2024-04-02T08:00:00" },
                new { id = 7012, type = 1, period = "2024-03-01", fileName = "march-sales.csv", importedDate = "2024-04-02T09:00:00" });
            using (var driver = new ScreenDriver(shell))
            {
                var form = Open(driver);
                // The user selects the row (the view's selection is the view model's).
                form.ViewModel.SelectedImportLog = form.ViewModel.ImportLogs.Single(l => l.ID == 7012);
                Click(form, "DeleteBatch");
                driver.PumpUntil(() => !form.ViewModel.ImportLogs.Any(l => l.ID == 7012));
                Assert.Contains(form.ViewModel.ImportLogs, l => l.ID == 7011);
                form.Close();
            }
        }
    }
}
