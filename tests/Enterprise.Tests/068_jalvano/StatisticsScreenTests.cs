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
        private static DataTable Shown(mdiChild form)
        {
            object source = ScreenDriver.Control<RadGridView>(form, "Grid").DataSource;
            return source as DataTable ?? ((DataView)source).ToTable();
        }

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

            using (var driver = new ScreenDriver(shell, synchronousCalls: true))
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

        /// <summary>
        /// The call reports (frmCdrReports): the chosen report over the company's call records of
        /// the period, call duration first; a To date before the From date closes the period up to
        /// the To day.
        /// </summary>
        [Fact]
        public void The_call_reports_sum_the_companys_calls_by_day_and_a_reversed_period_is_closed_up()
        {
            DateTime today = DateTime.UtcNow.Date;
            string At(int days) => today.AddDays(days).AddHours(9).ToString("yyyy-MM-ddTHH:mm:ss");
            shell.StandIn.Seed("/statistics/Service1.asmx/CDR",
                new { Company = 7241, CallTime = At(0), Duration = 60 },
                new { Company = 7241, CallTime = At(0), Duration = 30 },
                new { Company = 7241, CallTime = At(-3), Duration = 45 },
                new { Company = 7242, CallTime = At(0), Duration = 600 });
            Helper.company = new elbeLix.Company(7241, "Report Test");
            var reportCombo = new MyjalvoTraRibbon { ERPID = 7241, Name = "ReportCombo", Command = "ReportCombo", GroupName = "Report", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Filter };

            using (var driver = new ScreenDriver(shell, synchronousCalls: true))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmCdrReports", 7241, true, reportCombo);
                Assert.Equal(new[] { (today, 90L) }, Shown(form).Rows.Cast<DataRow>().Select(r => ((DateTime)r["Date"], (long)r["Duration"])));

                var period = form.RadProgram.GetAdvanceDate("from-to-datetime");
                period.FromDateValue = DateTime.UtcNow;
                period.ToDateValue = DateTime.UtcNow.AddDays(-3);
                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                Assert.Equal(today.AddDays(-3), period.FromDateValue.Date);
                Assert.Equal(45L, Assert.Single(Shown(form).Rows.Cast<DataRow>())["Duration"]);

                period.ToDateValue = DateTime.UtcNow;
                // "Number of Calls", from the list the form put in the button's place.
                ((RadDropDownListElement)form.GetType().GetField("rDrpCDRReports").GetValue(form)).SelectedIndex = 1;
                Assert.Equal(new[] { 1L, 2L }, Shown(form).Rows.Cast<DataRow>().Select(r => (long)r["Calls"]));
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// The rates (frmRates): the destinations holding the searched text, with their rates; an
        /// empty search leaves the list as it is.
        /// </summary>
        [Fact]
        public void The_rates_list_the_searched_destinations_and_an_empty_search_keeps_the_list()
        {
            shell.StandIn.Seed("/statistics/Service1.asmx/Rates",
                new { Destination = "Denmark Mobile", SalesRate = 0.25m },
                new { Destination = "Sweden", SalesRate = 0.5m });
            using (var driver = new ScreenDriver(shell, synchronousCalls: true))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmRates", 7251);
                RadMain.Instance.SearchText = "denmark";
                form.OnRefreshBySearchBox(RadMain.Instance.SearchText);
                Assert.Equal(("Denmark Mobile", 0.25m), Shown(form).Rows.Cast<DataRow>().Select(r => ((string)r["Destination"], (decimal)r["SalesRate"])).Single());

                RadMain.Instance.SearchText = "";
                form.OnRefreshBySearchBox("");
                Assert.Single(Shown(form).Rows);
                form.Close();
            }
        }

        /// <summary>
        /// The call records (frmCdr): the company's calls of the period from the statistics
        /// service, their price shown only while "ShowPrice" is on; the search box keeps the calls
        /// from or to the searched number, a quote in it taken as text.
        /// </summary>
        [Fact]
        public void The_call_records_list_the_companys_calls_and_show_the_price_when_asked()
        {
            shell.StandIn.Seed("/statistics/api/CDR/GetCDR",
                new { companyId = 7271, from = "86000001", to = "70000001", startTime = DateTime.UtcNow, endTime = DateTime.UtcNow, duration = "00:01:00", price = 1.5m },
                new { companyId = 7271, from = "86000002", to = "70000002", startTime = DateTime.UtcNow, endTime = DateTime.UtcNow, duration = "00:02:00", price = 3m },
                new { companyId = 7272, from = "86000003", to = "70000003", startTime = DateTime.UtcNow, endTime = DateTime.UtcNow, duration = "00:03:00", price = 4.5m });
            Helper.company = new elbeLix.Company(7271, "Call Test");
            MyjalvoTraRibbon Toggle(string name) => new MyjalvoTraRibbon { ERPID = 7271, Name = name, Command = name, GroupName = "Calls", RibbonType = EnumRibonTypes.ToggleButton, ERPColumnType = (int)EnumColumntypes.Command };

            using (var driver = new ScreenDriver(shell, synchronousCalls: true))
            {
                RadMain.Instance.SearchText = "";
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmCdr", 7271, true, Toggle("Answered"), Toggle("ShowPrice"));
                var grid = ScreenDriver.Control<RadGridView>(form, "Grid");
                Assert.Equal(new[] { "86000001", "86000002" }, Shown(form).Rows.Cast<DataRow>().Select(r => r["From"]));
                Assert.False(grid.Columns["Price"].IsVisible);
                ((RadToggleButtonElement)form.RadProgram.GetRadItem("ShowPrice")).IsChecked = true;
                Assert.True(grid.Columns["Price"].IsVisible);
                Assert.Equal(4.5m, Shown(form).Rows.Cast<DataRow>().Sum(r => (decimal)r["Price"]));

                RadMain.Instance.SearchText = "86000002";
                form.OnRefreshBySearchBox(RadMain.Instance.SearchText);
                driver.PumpUntil(() => Shown(form).Rows.Count == 1);
                Assert.Equal("70000002", Shown(form).Rows[0]["To"]);
                RadMain.Instance.SearchText = "86'";
                form.OnRefreshBySearchBox(RadMain.Instance.SearchText);
                driver.PumpUntil(() => Shown(form).Rows.Count == 0);
                RadMain.Instance.SearchText = "";
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// The queue reports (frmQueueReports): the company's queues to choose from, the first one's
        /// daily report of its calls, answered and abandoned; another queue's report when it is
        /// chosen. A company that may not see incoming numbers is offered no incoming number reports.
        /// </summary>
        [Fact]
        public void The_queue_reports_count_the_chosen_queues_calls_by_day_and_hide_incoming_number_reports_from_a_closed_company()
        {
            var store = shell.OrderService.OrderService.Store;
            store.AddRow("Companies", new Dictionary<string, object> { ["ID"] = 7281, ["Name"] = "Queue Report Test", ["ShowIncomingNumbersInStatistics"] = false });
            shell.StandIn.Seed("/statistics/Service1.asmx/Queues",
                new { Company = 7281, Extension = "500", Name = "Support" },
                new { Company = 7281, Extension = "501", Name = "Sales" });
            string Now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
            shell.StandIn.Seed("/statistics/Service1.asmx/QueueCalls",
                new { Company = 7281, CallTime = Now, Queue = "500", Answered = true },
                new { Company = 7281, CallTime = Now, Queue = "500", Answered = false },
                new { Company = 7281, CallTime = Now, Queue = "501", Answered = true });
            Helper.company = new elbeLix.Company(7281, "Queue Report Test");
            var combo = new MyjalvoTraRibbon { ERPID = 7281, Name = "Combo", Command = "Combo", GroupName = "Queue", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Filter };

            using (var driver = new ScreenDriver(shell, synchronousCalls: true))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmQueueReports", 7281, true, combo);
                RadDropDownListElement List(string name) => (RadDropDownListElement)form.GetType().GetField(name).GetValue(form);
                Assert.Equal(new[] { "500 Support", "501 Sales" }, List("rDrpQueues").Items.Select(i => i.Text));
                Assert.DoesNotContain("Incoming Numbers", List("rDrpQueueReports").Items.Select(i => i.Text));
                var day = Shown(form).Rows.Cast<DataRow>().Single();
                Assert.Equal((2, 1, 1), ((int)day["Calls"], (int)day["Answ. Calls"], (int)day["Abandoned"]));

                List("rDrpQueues").SelectedIndex = 1;
                Assert.Equal(1, Shown(form).Rows.Cast<DataRow>().Single()["Calls"]);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }
    }
}
