using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    public class StatisticsScreenTests : IDisposable
    {
        private readonly ShellFixture shell;

        public StatisticsScreenTests(ShellFixture shell)
        {
            this.shell = shell;
        }

        public void Dispose() => Environment.SetEnvironmentVariable("TZDIR", null); // the form's opening gave Mono the Windows zone name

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
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmQueueCalls", 7201, datePanel: true);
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
