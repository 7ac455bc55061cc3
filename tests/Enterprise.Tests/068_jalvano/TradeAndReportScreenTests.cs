using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's marketing trade overview and appointment calendar (form programs, made as FormLoader
    /// makes a program's form) and the leads list's check for incorrect leads (the Leads ribbon's
    /// command), filled from the REST and order service stand-ins.
    /// </summary>
    [Collection("Shell")]
    public class TradeAndReportScreenTests : IDisposable
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public TradeAndReportScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        public void Dispose() => Environment.SetEnvironmentVariable("TZDIR", null); // OpenForm reads the zones from a folder of its own

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>
        /// The trade overview (frmTradeOverview): on opening it asks the marketing service for the
        /// trades and lists its service operators and campaigns; a sent date given to a campaign late
        /// in the evening is saved to the service at noon of that day.
        /// </summary>
        [Fact]
        public void The_trade_overview_lists_the_operators_and_campaigns_and_saves_a_campaigns_sent_date_at_noon()
        {
            const string campaigns = "/apiprod/api/Marketing/Campaigns/v1/";
            shell.StandIn.Seed(campaigns + "GetTradeOverview",
                new { tradeCode = "7850", name = "Bakeries", level = 1, companyCount = 4, childTrades = new[] { new { tradeCode = "785010", parentTradeCode = "7850", name = "Bread", level = 2, companyCount = 3 } } },
                new { tradeCode = "7851", name = "Butchers", level = 1, companyCount = 2 });
            shell.StandIn.Seed(campaigns + "GetServiceOperatorOverview", new { serviceOperator = "Operator 7850", leadCount = 3, leadPercent = 0.5m, employeeAverage = 4m });
            shell.StandIn.Seed(campaigns + "GetCampaigns", new { id = 7850, name = "Winter 7850", created = new DateTime(2026, 11, 1), status = "Draft" });
            using (var driver = new ScreenDriver(shell))
            {
                var form = (jalvano.frmTradeOverview)InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmTradeOverview", 7850);
                var trades = ScreenDriver.Control<RadGridView>(form, "dataGridViewTrades");
                var operators = ScreenDriver.Control<RadGridView>(form, "gridViewServiceOperators");
                var campaignGrid = ScreenDriver.Control<Control>(form, "campaignOverview").Controls.OfType<RadGridView>().Single();
                // Under Mono the trades are not shown: Mono's BindingSource resets the enumerator of the
                // lazy list of trades the screen gives it, which LINQ's lists refuse (.NET's copies
                // it without a reset). The screen's load ends with that error once the three lists are in.
                Exception unbound = null;
                for (Exception pumped; (pumped = Record.Exception(() => driver.PumpUntil(() => unbound != null && operators.Rows.Count == 1 && campaignGrid.Rows.Count == 1))) != null;)
                {
                    if (pumped is TimeoutException) throw pumped;
                    unbound = pumped;
                }
                Assert.IsType<NotSupportedException>(unbound);
                Assert.Null(trades.DataSource);
                Assert.Equal("Operator 7850", operators.Rows[0].Cells["ServiceOperator"].Value);
                Assert.Equal("Winter 7850", campaignGrid.Rows[0].Cells["Name"].Value);

                campaignGrid.Rows[0].Cells["SentDate"].Value = new DateTime(2026, 12, 24, 23, 30, 0);
                Assert.True(form.HasChanges);
                Assert.True(form.OnSave());
                var saved = Assert.Single(shell.StandIn.Stored(campaigns + "UpdateCampaigns"));
                Assert.Equal((7850, new DateTime(2026, 12, 24, 12, 0, 0)), ((int)saved["ID"], DateTime.Parse((string)saved["SentDate"], System.Globalization.CultureInfo.InvariantCulture)));
                driver.PumpUntil(() => !form.HasChanges);
                Assert.Empty(driver.Messages);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// The appointment calendar (frmSchedulerView): the week shows the company's appointments,
        /// not another company's, with the Danish public holidays of the week as labels; another
        /// company chosen shows its appointments instead. (Saving is not reached: the stand-in
        /// calendar offers only deleting, and a save's XML leaves deleted rows out.)
        /// </summary>
        [Fact]
        public void The_calendar_shows_the_companys_appointments_of_the_week_with_the_danish_holidays()
        {
            var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            // The resources' table the calendar relates the bookings to (no resource of ours: the appointment dialog offers the resources).
            store.Save(new DataTable("Resources") { Columns = { { "Id", typeof(int) }, "Name" } });
            // The tables with the columns the appointment screens read and write (as ScreenTests saves them).
            var appointments = new DataTable("Appointments");
            appointments.Columns.Add("Id", typeof(int));
            foreach (var c in new[] { "Summary", "Location", "Description" }) appointments.Columns.Add(c);
            foreach (var c in new[] { "Start", "End" }) appointments.Columns.Add(c, typeof(DateTime));
            appointments.Columns.Add("AllDayEvent", typeof(bool));
            appointments.Columns.Add("Company", typeof(int));
            appointments.Columns.Add("OrderId", typeof(int));
            appointments.Rows.Add(7861, "Visit 7861", "Aarhus", null, monday.AddHours(10), monday.AddHours(11), false, 7860);
            appointments.Rows.Add(7862, "Call 7862", null, null, monday.AddDays(1).AddHours(9), monday.AddDays(1).AddHours(10), false, 7860);
            appointments.Rows.Add(7863, "Visit 7863", "Odense", null, monday.AddHours(12), monday.AddHours(13), false, 7864);
            store.Save(appointments);
            var links = new DataTable("AppointmentsResources");
            foreach (var c in new[] { "Id", "AppointmentID", "ResourceID" }) links.Columns.Add(c, typeof(int));
            store.Save(links);
            Add("PublicHolidays", new { ID = 7860, HolidayName = "Holiday 7860", Holiday = monday.AddDays(2), GroupName = "DK-DR" });
            Add("PublicHolidays", new { ID = 7861, HolidayName = "Holiday 7861", Holiday = monday.AddDays(2), GroupName = "SE" });
            try
            {
                using (var driver = new ScreenDriver(shell))
                {
                    Helper.company = new elbeLix.Company(7860, "Calendar Test");
                    var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmSchedulerView", 7860);
                    var list = ScreenDriver.Control<RadScheduler>(form, "RadScheduler1").Controls.OfType<ListView>().Single();
                    string[] Shown() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray();
                    driver.PumpUntil(() => list.Items.Count > 0);
                    Assert.Equal(new[] { "Visit 7861", "Call 7862", "Holiday 7860" }, Shown());

                    Helper.company = new elbeLix.Company(7864, "Calendar Other");
                    form.OnCompanyChanged();
                    Assert.Equal(new[] { "Visit 7863", "Holiday 7860" }, Shown());
                    Assert.Empty(driver.Messages);
                    Assert.Empty(driver.Errors);
                    form.Close();
                }
            }
            finally
            {
                store.Execute("DELETE FROM PublicHolidays WHERE ID IN (7860, 7861)", null); // other screens count working days
            }
        }

        /// <summary>
        /// The leads list's check for incorrect leads (the Leads ribbon's CheckData command opens
        /// frmIncorrectLeads over the rows chosen): the operator's leads that match a company of the
        /// operator (here by CVR number) are listed under the company, other leads not; deleting
        /// with no lead ticked is refused, and the lead ticked is marked deleted (tombstoned).
        /// </summary>
        [Fact]
        public void Incorrect_leads_list_the_leads_matching_a_company_and_the_ticked_lead_is_tombstoned()
        {
            using (var driver = new ScreenDriver(shell))
            using (var timer = new Timer { Interval = 50 })
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                Add("Companies", new { ID = 7870, Name = "Bakery 7870", CVR = "78700001", Phone = "78700100", Email = "bakery7870@example.dk", WLOperatorID = wlo });
                var leads = new DataTable("Leads");
                foreach (var c in new[] { "ID", "Company", "WLOperatorID", "TaskStatusID" }) leads.Columns.Add(c, typeof(int));
                foreach (var c in new[] { "Name", "CVRnr", "Phone", "Email" }) leads.Columns.Add(c);
                leads.Columns.Add("Tombstone", typeof(DateTime));
                leads.Rows.Add(7871, 7875, wlo, 1, "Lead 7871", "78700001", "78700201", null, null);
                leads.Rows.Add(7872, 7875, wlo, 1, "Lead 7872", "78700001", "78700202", null, null);
                leads.Rows.Add(7873, 7875, wlo, 1, "Lead 7873", "78700003", "78700203", null, null);
                leads.Rows.Add(7874, 7875, wlo, 1, "Lead 7874", "78700001", "78700204", null, new DateTime(2026, 1, 1)); // deleted before
                store.Save(leads);

                // The rows to check, asked when the screen shows: the default, the first 1000.
                timer.Tick += (s, e) =>
                {
                    var rows = Application.OpenForms.OfType<jalvano.frmRowCount>().FirstOrDefault(f => f.Visible);
                    if (rows == null) return;
                    timer.Stop();
                    ((Button)rows.AcceptButton).PerformClick();
                };
                timer.Start();
                var list = new mdiChild();
                // The program makes its ribbon class by name (it is internal to 068).
                var ribbon = (jalvoTra.RibbonClasses.RibbonClass)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.RibbonClasses.Leads"), true);
                ribbon.RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 7870, MenuName = "Leads" }, MdiChild = list };
                ribbon.OnCommand(new MyjalvoTraRibbon { Name = "CheckData", Command = "CheckData" });
                var form = Application.OpenForms.OfType<jalvano.frmIncorrectLeads>().Single();
                try
                {
                    var grid = ScreenDriver.Control<RadGridView>(form, "radGridViewProduct");
                    driver.PumpUntil(() => grid.DataSource is DataTable && grid.GroupDescriptors.Count > 0);
                    var found = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList();
                    Assert.Equal(new[] { ("Companies", 7870), ("Leads", 7871), ("Leads", 7872) }, found.Select(r => ((string)r["Source"], (int)r["ID"])).OrderBy(r => r.Item2));
                    Assert.All(found, r => Assert.Equal("Bakery 7870", r["CName"]));

                    var delete = ScreenDriver.Control<Button>(form, "buttonDelLeads");
                    delete.PerformClick();
                    Assert.Equal(new[] { "You did not select any row" }, driver.Messages);

                    driver.Messages.Clear();
                    grid.Rows.Single(r => Equals(r.Cells["ID"].Value, 7872)).Cells["Del"].Value = true; // the lead's box ticked
                    delete.PerformClick();
                    Assert.Single(driver.Messages); // asked to confirm, and confirmed
                    var saved = store.Query("SELECT * FROM Leads WHERE WLOperatorID = @wlo", new object[] { "@wlo", wlo }).Rows.Cast<DataRow>()
                        .Where(r => (int)r["ID"] >= 7871 && (int)r["ID"] <= 7874).ToDictionary(r => (int)r["ID"], r => r.IsNull("Tombstone"));
                    Assert.Equal(new Dictionary<int, bool> { [7871] = true, [7872] = false, [7873] = true, [7874] = false }, saved);
                    Assert.Empty(driver.Errors);
                }
                finally
                {
                    form.Close();
                    list.Dispose();
                }
            }
        }

        /// <summary>
        /// The leads import (the Leads ribbon's ImportData command on the leads list: a file picked,
        /// checked against customers and leads, no campaign): of rows without a CVR number, one whose
        /// name and address a lead has is not imported, nor one repeating a row imported before it.
        /// </summary>
        [Fact]
        public void The_leads_import_skips_rows_without_cvr_whose_name_and_address_are_known()
        {
            Helper.company = new elbeLix.Company(7880, "Leads Import Test");
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "leads7880")).FullName, "leads7880.csv");
            File.WriteAllLines(file, new[] { "Firmanavn;CVRnr;Adresse;Postnr;Bynavn", "Bakery 7880;;Road 1;7880;Town", "Florist 7881;;Road 2;7881;Town", "Florist 7881;;Road 2;7881;Town" });
            using (var driver = new ScreenDriver(shell))
            using (var dialogs = new Timer { Interval = 50 })
            using (ScreenDriver.AnswerFileDialogs(Path.GetDirectoryName(file), Path.GetFileName(file)))
            {
                var leads = new DataTable("Leads"); // the operator's lead, in the columns the import fills
                foreach (var c in new[] { "ID", "Company", "WLOperatorID", "TaskStatusID", "TaskPrioritiesID", "LeadCampaignID", "NumberCalls" }) leads.Columns.Add(c, typeof(int));
                foreach (var c in new[] { "Name", "CVRnr", "Phone", "Email", "PostalCode", "StreetName", "City", "ContactPerson", "Comments" }) leads.Columns.Add(c);
                leads.Columns.Add("Tombstone", typeof(DateTime));
                leads.Rows.Add(0, 7880, Helper.loginResult.System.WLOperatorId, 1, 3, null, null, "Bakery 7880", null, null, null, "7880", "Road 1", "Town");
                var program = EconomicsAndTaskScreenTests.OpenList(driver, 7880, leads);
                // The import options and the campaign asked, both left as offered.
                dialogs.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f is jalvano.frmLeadImportOptions || f is frmChooseOrderType)).ToList()
                    .ForEach(f => (f is frmChooseOrderType ? ScreenDriver.Control<RadButton>(f, "btnOk") : f.AcceptButton).PerformClick());
                dialogs.Start();
                var ribbon = (jalvoTra.RibbonClasses.RibbonClass)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.RibbonClasses.Leads"), true);
                ribbon.RadProgram = program;
                ribbon.OnCommand(new MyjalvoTraRibbon { Name = "ImportData", Command = "ImportData" });
                driver.PumpUntil(() => !program.IsExecuting);
                program.MdiChild.Close();
                // The new leads removed: imported with no company, which the leads list's other cases read.
                Assert.Equal(1, store.Execute("DELETE FROM Leads WHERE Name = 'Florist 7881'", null));
                Assert.Equal(new[] { "1 of 3 rows are imported" }, driver.Messages);
                Assert.Empty(driver.Errors);
            }
        }

        /// <summary>
        /// The date range picker (frmSelectedDate): OK runs the work given on the chosen period;
        /// work that fails has its error shown before the picker closes.
        /// </summary>
        [Fact]
        public void The_date_range_picker_shows_the_error_of_work_that_fails()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var form = new jalvano.frmSelectedDate { funct = (from, to) => throw new InvalidOperationException("No report for 7087") };
                form.Show();
                ScreenDriver.Control<RadButton>(form, "btnOk").PerformClick();
                driver.PumpUntil(() => form.IsDisposed);
                Assert.Equal(new[] { "No report for 7087" }, driver.Errors.Select(e => e.Message));
            }
        }
    }
}
