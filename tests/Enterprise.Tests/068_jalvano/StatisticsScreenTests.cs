using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's statistics screens as the program opens a program's form (the form FormLoader makes,
    /// its ribbon built from the sign-in's ribbons), filled from the statistics SOAP service's
    /// stand-in (Service1SoapClient, its endpoint from the configuration).
    /// </summary>
    [Collection("Shell")]
    public class StatisticsScreenTests
    {
        private readonly ShellFixture shell;

        public StatisticsScreenTests(ShellFixture shell)
        {
            this.shell = shell;
        }

        /// <summary>
        /// Opens the program's form with the program's ribbon: the period picker the statistics
        /// screens read.
        /// </summary>
        private mdiChild Open(ScreenDriver driver, int programId, string formName)
        {
            // The program's configuration of the statistics client, pointed at the stand-in.
            InvoiceAndMobileScreenTests.StatisticsEndpoint(shell);
            var program = new MyjalvoTraSystem { ID = programId, MenuName = formName, CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvano." + formName };
            var period = new MyjalvoTraRibbon { ERPID = programId, Name = "from-to-datetime", Command = "from-to-datetime", GroupName = "Period", RibbonType = EnumRibonTypes.AdvanceDateTimeElementWithDateTimeRange, ERPColumnType = (int)EnumColumntypes.Command };
            // The stand-in's sign-in gives the user no databases (reported); the screens ask for the
            // first. Its empty lists arrive as null (as in TableEditorTests).
            Helper.loginResult.Databases = Helper.loginResult.Databases ?? new[] { "Statistics" };
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != programId).Concat(new[] { period }).ToArray();
            // The form as FormLoader.CreateObject makes it (under the test host it looks in the runner's folder).
            var form = (mdiChild)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType(program.FormName));
            form.Program = program;
            // Its ribbon as the main window builds it for the program's form (under Mono the main
            // window's load does not finish, so it can't dock the form: shown as a window of its own,
            // as in ScreenTests).
            var radProgram = new Rad3Program { program = program, MdiChild = form };
            radProgram.LoadRibbonTabs().Wait();
            form.RadProgram = radProgram;
            form.Show();
            driver.PumpUntil(() => ScreenDriver.Control<elbeLix.RadAdvanceDateTimeElement>(form, "btnDateTime") != null);
            return form;
        }

        /// <summary>The rows the screen's grid shows.</summary>
        private static DataTable Shown(mdiChild form) => (DataTable)ScreenDriver.Control<RadGridView>(form, "Grid").DataSource;

        /// <summary>
        /// The queue calls (frmQueueCalls): the company's calls of the chosen days; a company that
        /// may not see incoming numbers in statistics is refused with a message.
        /// </summary>
        [Fact]
        public void The_queue_calls_list_the_companys_calls_of_the_period_and_a_company_without_access_is_refused()
        {
            var store = shell.OrderService.OrderService.Store;
            store.AddRow("Companies", new Dictionary<string, object> { ["ID"] = 7201, ["Name"] = "Queue Test", ["ShowIncomingNumbersInStatistics"] = true });
            store.AddRow("Companies", new Dictionary<string, object> { ["ID"] = 7202, ["Name"] = "Closed Test", ["ShowIncomingNumbersInStatistics"] = false });
            string Day(int days) => DateTime.UtcNow.Date.AddDays(days).ToString("yyyy-MM-ddTHH:mm:ss");
            shell.StandIn.Seed("/statistics/Service1.asmx/QueueCalls",
                new { Company = 7201, CallTime = Day(0), Queue = "Support", Caller = "86123456" },
                new { Company = 7201, CallTime = Day(-40), Queue = "Sales", Caller = "86123457" },
                new { Company = 7202, CallTime = Day(0), Queue = "Support", Caller = "86123458" });
            Helper.company = new elbeLix.Company(7201, "Queue Test");

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open(driver, 7201, "frmQueueCalls");
                Assert.Equal(new[] { "86123456" }, Shown(form).Rows.Cast<DataRow>().Select(r => r["Caller"]));

                ScreenDriver.Control<elbeLix.RadAdvanceDateTimeElement>(form, "btnDateTime").FromDateValue = DateTime.UtcNow.AddDays(-60);
                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                Assert.Equal(new[] { "86123456", "86123457" }, Shown(form).Rows.Cast<DataRow>().Select(r => r["Caller"]));

                Helper.company = new elbeLix.Company(7202, "Closed Test");
                form.OnCompanyChanged();
                Assert.Equal(new[] { "No access. Showing incoming numbers in statistics is disabled for this company." }, driver.Messages);
                Assert.Equal(2, Shown(form).Rows.Count);
                form.Close();
            }
        }
    }
}
