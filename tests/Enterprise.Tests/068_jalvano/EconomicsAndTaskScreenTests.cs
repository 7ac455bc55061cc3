using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's economics and task screens as the program opens them (the form FormLoader makes for a
    /// program's FormName, a group update on a list's selected rows), filled from the order
    /// service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class EconomicsAndTaskScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public EconomicsAndTaskScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>
        /// Opens a table program's list from the menu, as TableEditorTests opens one (the
        /// program's rows are the table saved for it, with those other tests saved), and waits for
        /// the rows given.
        /// </summary>
        internal static Rad3Program OpenList(ScreenDriver driver, int programId, DataTable rows)
        {
            var list = new WebOrderModel.MyjalvoTraSystem { ID = programId, MenuName = rows.TableName + " " + programId, MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = rows.TableName };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new WebOrderModel.MyjalvoTraSystem[0]).Where(p => p.ID != programId).Append(list).ToArray();
            Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new WebOrderModel.MyjalvoTraRibbon[0];
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new WebOrderModel.MyjalvoTraColumnFormatting[0];
            int count = rows.Rows.Count, company = (int)rows.Rows[0]["Company"];
            MDIMain.SaveDataSet(programId, new DataSet { Tables = { rows } });
            var main = RadMain.Instance;
            typeof(RadMain).GetMethod("LoadWindowPositions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, null);
            Assert.True(main.OpenProgram(list.MenuName));
            driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && main.Currentprogram.program.ID == programId && !main.Currentprogram.bNewProgram);
            var program = main.Currentprogram;
            ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
            driver.PumpUntil(() => program.MdiChild.RadGrid.Rows.Count(r => Equals(r.Cells["Company"].Value, company)) == count && !program.IsExecuting);
            return program;
        }

        /// <summary>
        /// The group update (Ctrl+U in the main window) on the chosen rows of the list's company;
        /// the user's part is done in its dialog once it shows.
        /// </summary>
        private static void GroupUpdate<TDialog>(Rad3Program program, Func<GridViewRowInfo, bool> selected, Action<TDialog> inDialog) where TDialog : Form
        {
            var grid = program.MdiChild.RadGrid;
            grid.ClearSelection();
            foreach (var row in grid.Rows.Where(r => Equals(r.Cells["Company"].Value, Helper.company.Id) && selected(r))) row.IsSelected = true;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<TDialog>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    inDialog(dialog);
                };
                timer.Start();
                // What RadMain's Ctrl+U calls: the table edit events 068's jalvano.Program hands to the shell.
                var events = (ITableEditEventHandler)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.TableEditEventHandler"), true);
                events.ShowUpdateTableForm(program);
            }
        }

        /// <summary>
        /// Creating invoices (frmCreateInvoices): only the services the operator has a procedure
        /// for are offered, the invoice title comes from the operator's template for the month,
        /// and the batch runs the checked service's procedure; a developer run over all companies
        /// is refused.
        /// </summary>
        [Fact]
        public void Creating_invoices_runs_the_operators_procedure_and_a_developer_run_for_all_companies_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                bool operatorKept = store.Query("SELECT * FROM WLOperators WHERE ID = " + wlo, null).Rows.Count > 0;
                Add("EconomicsJobWLSort", new { ID = 0, WLOperatorID = wlo, EconomicsJobServiceID = (int)jalvano.EconomicsJobServiceEnum.EconomicsJobSIPExtensions, Sort = 1, Name = "SIP", LineType = "SIP", SPName = "EconomicsJob_SipExtensions" });
                Add("EconomicsJob_SipExtensions", new { ID = 0, Company = 7700, Lines = 3 });
                var operators = new DataTable("WLOperators");
                operators.Columns.Add("ID", typeof(int));
                operators.Columns.Add("MonthlyInvoiceSubject");
                operators.Rows.Add(wlo, "Faktura %mmm% %yyyy%");
                operators.AcceptChanges(); // the operator's row, where there is one, gets the template
                store.Save(operators);
                Helper.company = new elbeLix.Company(7700, "Invoice Run");
                Helper.CurrentEmployeeFunctions.Add(EmployeeFunctions.DeveloperProgramming);
                try
                {
                    var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmCreateInvoices", 7700);
                    var title = ScreenDriver.Control<Control>(form, "rTxtInvoiceTitle");
                    driver.PumpUntil(() => title.Text != string.Empty);
                    var month = DateTime.Today.ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("da-dk")).ToLower();
                    Assert.Equal("Faktura " + month + " " + DateTime.Today.Year, title.Text);
                    Assert.True(ScreenDriver.Control<RadCheckBox>(form, "rChkSipExtensions").Checked);
                    Assert.False(ScreenDriver.Control<RadCheckBox>(form, "rChkDDI").Enabled);

                    var execute = ScreenDriver.Control<RadButton>(form, "rBtnExecute");
                    execute.PerformClick();
                    Assert.Equal(new[] { "Completed" }, driver.Messages);
                    Assert.Equal(3, ScreenDriver.Control<DataTable>(form, "dt").Rows.Cast<DataRow>().Single()["Lines"]);

                    driver.Messages.Clear();
                    ScreenDriver.Control<RadCheckBox>(form, "rChkAllCompanies").Checked = true;
                    ScreenDriver.Control<RadCheckBox>(form, "rChkDeveloperMobileCDR").Checked = true;
                    execute.PerformClick();
                    Assert.Equal(new[] { "Hey developer! You are only allowed to run this procedure on one company at a time" }, driver.Messages);
                    form.Close();
                }
                finally
                {
                    Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.DeveloperProgramming);
                    if (!operatorKept) store.Execute("DELETE FROM WLOperators WHERE ID = " + wlo, null); // the password reset test adds the operator's row
                }
            }
        }

        /// <summary>
        /// The tasks group update (frmUpdateTasks, Ctrl+U on the selected rows of a tasks list):
        /// the priority chosen and the text added to the end of the name are saved on the selected
        /// tasks only; replacing the name is not offered for several tasks. (The tasks list needs
        /// the DescriptionText column its program's rows carry: the detail view puts it fifth.)
        /// </summary>
        [Fact]
        public void The_tasks_group_update_changes_the_selected_tasks_and_offers_no_name_replacement_for_several()
        {
            Helper.company = new elbeLix.Company(7710, "Tasks Test");
            Add("TaskPriorities", new { ID = 7711, Name = "Urgent" });
            store.Save(new DataTable("TaskItems") { Columns = { { "ID", typeof(int) }, { "TaskID", typeof(int) }, "Comment", "SentTo" } });
            var tasks = new DataTable("Tasks");
            foreach (var c in new[] { "Id", "Company", "EmployeeID", "PriorityID", "StatusID", "TaskGroupID" }) tasks.Columns.Add(c, typeof(int));
            foreach (var c in new[] { "Name", "Note", "DescriptionText" }) tasks.Columns.Add(c);
            foreach (var name in new[] { "Call client", "Send offer", "Book meeting" }) tasks.Rows.Add(0, 7710, 1, 1, 1, 1, name);
            bool replaceOffered = true;
            using (var driver = new ScreenDriver(shell))
            {
                var program = OpenList(driver, 7710, tasks);
                try
                {
                    GroupUpdate<jalvano.frmUpdateTasks>(program, r => (string)r.Cells["Name"].Value != "Send offer", dialog =>
                    {
                        replaceOffered = ScreenDriver.Control<RadRadioButton>(dialog, "optReplaceName").Enabled;
                        ScreenDriver.Control<RadDropDownList>(dialog, "cmbPriority").SelectedValue = 7711;
                        ScreenDriver.Control<RadTextBox>(dialog, "txtTaskName").Text = "(urgent)";
                        ScreenDriver.Control<RadRadioButton>(dialog, "optAddNameEnd").IsChecked = true;
                        ScreenDriver.Control<RadButton>(dialog, "btnOK").PerformClick();
                    });
                    Assert.Empty(driver.Messages);
                }
                finally
                {
                    store.Execute("DELETE FROM TaskPriorities WHERE ID = 7711", null); // other screens list the priorities
                    driver.PumpUntil(() => !program.IsExecuting); // the list closed mid-refresh would show an error in a later test
                    program.MdiChild.Close();
                }
            }

            Assert.False(replaceOffered);
            var saved = store.Query("SELECT * FROM Tasks WHERE Company = 7710", null).Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { "Call client (urgent)", "Send offer", "Book meeting (urgent)" }, saved.Select(r => (string)r["Name"]));
            Assert.Equal(new object[] { 7711, 1, 7711 }, saved.Select(r => r["PriorityID"]));
        }

        /// <summary>
        /// Mobile consumptions (frmMobileConsumptions): the ribbon offers the company's mobile
        /// numbers (the program's combo); with no number chosen nothing is asked for, and the
        /// number chosen lists its consumption lines from the statistics service.
        /// </summary>
        [Fact]
        public void The_mobile_consumptions_list_the_chosen_numbers_lines_and_none_before_a_number_is_chosen()
        {
            Add("jalvoTraCombos", new { ID = 0, jalvoTraID = 7720, SQLName = "MobileNumbers", ColumnName = "MobileNumber", ValueMember = "Number", DisplayMember = "Number", FilterCombo = true });
            Add("MobileNumbers", new { ID = 0, Company = 7720, Number = "40404040" });
            shell.StandIn.Seed("/statistics/api/v1/MobileConsumptions/7720",
                new { msisdn = "40404040", invoiceText = "Abonnement", serviceCodeId = 1, serviceCode = "Tale", startTime = DateTime.Today.AddHours(9), toNumber = "12345678", usage = "00:01:00", invoiceAmount = 1.5m, duration = 60 });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7720, "Consumption Test");
                var form = (frmRadTableEdit)InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmMobileConsumptions", 7720, true);
                var numbers = form.RadProgram.RibbonTabs[0].RibbonGroups.SelectMany(g => g.Items).OfType<RadRibbonBarButtonGroup>().SelectMany(b => b.Items).OfType<RadDropDownListElement>().Single();
                var grid = form.radTableEdit1.RadGridView1;
                driver.PumpUntil(() => numbers.Items.Count == 1);
                Assert.Null(grid.DataSource);

                numbers.SelectedValue = "40404040";
                driver.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(("Tale", "00:01:00"), ((string)grid.Rows[0].Cells["ServiceCode"].Value, (string)grid.Rows[0].Cells["Usage"].Value));
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// Mobile usage (frmMobile): the company's billed lines of the month chosen in the ribbon,
        /// grouped by invoice text, with each number called in the month summed up in one row
        /// whose callers' numbers are masked; the program's hidden columns are hidden.
        /// </summary>
        [Fact]
        public void The_mobile_usage_lists_the_months_lines_and_sums_up_the_incoming_calls_per_number()
        {
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            shell.StandIn.Seed("/statistics/api/CDRMobile/GetCDRMobileByMonth",
                new { msisdn = "40404040", serviceCode = "Tale", forbrug = "00:02:00", invoiceAmount = 2.5m, invoiceCompany = "Usage Test", startTime = month.AddHours(9), toNumber = "12345678", invoiceText = "Ole Hansen", duration = 120 });
            shell.StandIn.Seed("/statistics/api/v1/Callhistory/IncomingMobileCallHistoryByCompany",
                new { companyId = 7730, from = "22334455", to = "40404040", toSubscriber = "Fakturatekst: Ole Hansen", duration = "00:01:00", billSec = 60, starttime = month.AddHours(10) },
                new { companyId = 7730, from = "66778899", to = "40404040", toSubscriber = "Fakturatekst: Ole Hansen", duration = "00:03:00", billSec = 180, starttime = month.AddHours(11) });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7730, "Usage Test");
                var form = (frmRadTableEdit)InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmMobile", 7730, true);
                // The program's hidden columns apply when its rows are shown: given after the form's
                // first refresh may have shown them, they apply at the next.
                form.Program.HiddenColumns = "InvoiceCompany";
                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                var grid = form.radTableEdit1.RadGridView1;
                driver.PumpUntil(() => grid.Rows.Count == 2 && grid.Columns.Contains("InvoiceCompany") && !grid.Columns["InvoiceCompany"].IsVisible);
                var incoming = grid.Rows.Single(r => (string)r.Cells["ServiceCode"].Value == "Indgående opkald");
                Assert.Equal(("40404040", "00:04:00", 240L), ((string)incoming.Cells["MSISDN"].Value, (string)incoming.Cells["Forbrug"].Value, Convert.ToInt64(incoming.Cells["Duration"].Value)));
                Assert.Equal(new[] { "223344xx", "667788xx" }, ScreenDriver.Control<System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<global::Statistics.Contracts.DTOs.MobileCDRDTO>>>(form, "incomingCallsDict")["40404040"].Select(c => c.MSISDN).OrderBy(n => n));
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// The order tasks group update (frmOrderTaskGroupUpdate, Ctrl+U on the selected order
        /// tasks): OK with no field chosen is refused; the action date chosen is saved on the
        /// selected tasks that are not finished.
        /// </summary>
        [Fact]
        public void The_order_tasks_group_update_sets_the_action_date_of_the_unfinished_selected_tasks_and_needs_a_field()
        {
            Helper.company = new elbeLix.Company(7740, "Order Tasks Test");
            var tasks = new DataTable("OrderTasks");
            foreach (var c in new[] { "ID", "OrderId", "Company", "TaskStatusID", "EmployeeID" }) tasks.Columns.Add(c, typeof(int));
            foreach (var c in new[] { "ActionDate", "StartTime", "EndTime" }) tasks.Columns.Add(c, typeof(DateTime));
            tasks.Rows.Add(0, 7741, 7740, 1, null, null, null, null);
            tasks.Rows.Add(0, 7742, 7740, 4, null, null, null, DateTime.Today);
            tasks.Rows.Add(0, 7743, 7740, 1, null, null, null, null);
            var actionDate = new DateTime(2026, 12, 24);
            using (var driver = new ScreenDriver(shell))
            {
                var program = OpenList(driver, 7740, tasks);
                try
                {
                    GroupUpdate<jalvano.frmOrderTaskGroupUpdate>(program, r => (int)r.Cells["OrderId"].Value != 7743, dialog =>
                    {
                        var ok = ScreenDriver.Control<RadButton>(dialog, "btnOkay");
                        ok.PerformClick();
                        ScreenDriver.Control<RadRadioButton>(dialog, "rdoActionDate").IsChecked = true;
                        ScreenDriver.Control<RadDateTimePicker>(dialog, "radDateAction").Value = actionDate;
                        ok.PerformClick();
                    });
                    Assert.Equal(new[] { "Please select update field." }, driver.Messages);
                }
                finally
                {
                    driver.PumpUntil(() => !program.IsExecuting);
                    program.MdiChild.Close();
                }
            }

            var saved = store.Query("SELECT * FROM OrderTasks WHERE Company = 7740", null).Rows.Cast<DataRow>().ToDictionary(r => (int)r["OrderId"], r => r["ActionDate"]);
            Assert.Equal(new object[] { actionDate, DBNull.Value, DBNull.Value }, new[] { saved[7741], saved[7742], saved[7743] });
        }

        /// <summary>
        /// Reversing an order (the order's "reverse" ribbon command picks its lines in
        /// frmSelectOrderLines): OK with no line chosen is refused; the credit order opened holds
        /// the chosen line only, its quantity negated.
        /// </summary>
        [Fact]
        public void Reversing_an_order_credits_the_chosen_line_and_needs_one()
        {
            Helper.company = new elbeLix.Company(7745, "Reverse Test");
            Helper.companies = (Helper.companies ?? new System.Collections.Generic.List<elbeLix.Company>()).Where(c => c.Id != 7745).Append(Helper.company).ToList(); // the companies the user may pick
            Add("Companies", new { ID = 7745, Name = "Reverse Test", WLOperatorID = 1, CompanyID = 1 });
            store.AddRow("Products", new System.Collections.Generic.Dictionary<string, object> { ["ID"] = 7749, ["Name"] = "Headset", ["Obsolete"] = false, ["SoldByCompany"] = null, ["CreateFinancials"] = false });
            // The order's columns that the order screen reads and writes, typed as the database has them (as ScreenTests.AddOrder saves them).
            var order = new DataTable("Orders");
            foreach (var c in "ID Company OrderTypeId OrderStatus OfferStatus Salesman CoSalesman OrderedByUserID LeadsPersonID InvoiceCompany LeasingDuration DepartmentID CreditOrderReferenceID".Split(' ')) order.Columns.Add(c, typeof(int));
            foreach (var c in "Adsl PortingDate Installation MobilePorting Invoicedate Created Orderdate OrderConfirmed LastEdit".Split(' ')) order.Columns.Add(c, typeof(DateTime));
            foreach (var c in "IsContract Leasing ShouldCreateDeliveryNote".Split(' ')) order.Columns.Add(c, typeof(bool));
            order.Columns.Add("LeadsProvision", typeof(decimal));
            foreach (var c in "Description Notes InternalNotes DeliveryCompany DeliveryAddress DeliveryPostalCode DeliveryCounty DeliveryCountry DeliveryEmail DeliveryAtt CreatedUser LastEditUser".Split(' ')) order.Columns.Add(c);
            var row = order.Rows.Add();
            foreach (var (column, value) in new (string, object)[] { ("ID", 7746), ("Company", 7745), ("OrderTypeId", 1), ("OrderStatus", 7744), ("OfferStatus", 7744), ("Orderdate", DateTime.Today), ("LastEdit", DateTime.Today), ("IsContract", false), ("Leasing", false), ("Description", "Headsets"), ("DeliveryCountry", "Spain") }) row[column] = value; // Spain: the stand-in gives no Danish postcodes
            store.Save(order);
            Add("TaskStatus", new { ID = 7744, Name = "Delivered" }); // the order statuses
            Add("OfferStatus", new { ID = 7744, Name = "Accepted" });
            OrderTasksAndEconomicReportTests.SaveOrderTasksColumns(store);
            foreach (var (id, quantity) in new[] { (7747, 2m), (7748, 5m) })
                Add("Orderlines", new { ID = id, OrderID = 7746, ProductID = 7749, Description = "Headset", Quantity = quantity, Price = 100m, Discount = 0m, isPercentageDiscount = false, MonthlyFee = 0m, MonthlyFeeDiscount = 0m, isPercentageMonthlyFeeDiscount = false, DeliveryNotePrinted = 1, Sort = 1, DBSalesman = 0.0, DBCoSalesman = 0.0, LastEdit = DateTime.Today });
            try
            {
                using (var driver = new ScreenDriver(shell))
                using (var timer = new Timer { Interval = 50 })
                {
                    Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new WebOrderModel.MyjalvoTraColumnFormatting[0];
                    Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new WebOrderModel.MyjalvoTraRibbon[0];
                    var form = new jalvano.RFrmOrder { Program = new WebOrderModel.MyjalvoTraSystem { ID = 7745, MenuName = "Order", FormName = "jalvano.RFrmOrder" } };
                    form.SelectedRow = store.Query("SELECT * FROM Orders WHERE ID = 7746", null).Rows[0];
                    form.SelectedRowId = 7746;
                    form.Show();
                    driver.PumpUntil(() => true);
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<jalvano.frmSelectOrderLines>().FirstOrDefault(f => f.Visible);
                        if (dialog == null) return;
                        timer.Stop();
                        var ok = ScreenDriver.Control<RadButton>(dialog, "btnReverseOrderOk");
                        ok.PerformClick();
                        ScreenDriver.Control<RadGridView>(dialog, "gwOrderLines").Rows.Single(r => (int)r.Cells["ID"].Value == 7748).Cells["isReverse"].Value = true;
                        ok.PerformClick();
                    };
                    timer.Start();
                    // The credit order opens in the main window, whose layouts its load reads (under Mono the load does not finish).
                    typeof(RadMain).GetMethod("LoadWindowPositions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(RadMain.Instance, null);
                    var before = Application.OpenForms.OfType<jalvano.RFrmOrder>().ToList();
                    Assert.True(form.OnCommand(new WebOrderModel.MyjalvoTraRibbon { Command = "reverse" }));
                    driver.PumpUntil(() => Application.OpenForms.OfType<jalvano.RFrmOrder>().Except(before).Any());
                    var credit = Application.OpenForms.OfType<jalvano.RFrmOrder>().Except(before).Single();
                    Assert.Equal(new[] { "Please Select atleast one product to reverse" }, driver.Messages);
                    var line = ScreenDriver.Control<DataSet>(credit, "ds").Tables["OrderLines"].Rows.Cast<DataRow>().Single();
                    Assert.Equal((7748, -5m, -1), ((int)line["ID"], (decimal)line["Quantity"], (int)line["OrderId"]));
                    credit.Close();
                    form.Close();
                }
            }
            finally
            {
                // Other order screens list the statuses.
                store.Execute("DELETE FROM TaskStatus WHERE ID = 7744", null);
                store.Execute("DELETE FROM OfferStatus WHERE ID = 7744", null);
            }
        }
    }
}
