/*
 * Calls two jalvano routines by reflection against the shared order-service store.
 * GenerateOrderTaskTable is fed seeded order types, a product group with its steps, and one order
 * line per call. EconomicReportGenerator is fed report lines in the store plus an in-memory set of
 * accounts and monthly amounts. The constructor first signs in through the shell's main window,
 * because the seed reads the operator id from the login result. Each Generate call adds an order
 * line to the shared store, so every test uses its own order ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Autofac;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// The order-task generator (as OrderModel.GenerateOrderTaskTable joins it on an approved order)
    /// and the economic report generator, reading through MDIMain from the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class OrderTasksAndEconomicReportTests
    {
        /// <summary>
        /// Assembly from which the reflected types are resolved by their full names.
        /// </summary>
        private static readonly Assembly Jalvano = typeof(jalvano.OrderTasksGenerators.OrderTasksGenerator).Assembly;
        /// <summary>
        /// Static, so the flow is seeded once per process across all instances of this class.
        /// </summary>
        private static bool seeded;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public OrderTasksAndEconomicReportTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
            // Only the first instance in a process signs in; later instances find the login result
            // already set.
            if (Helper.loginResult?.UserLogin == null)
            {
                // The user signs in when the main window is made, as in the program.
                Helper.Username = "anna";
                Helper.Password = "secret";
                shell.MainWindow();
            }
        }

        /// <summary>
        /// Turns an anonymous object into a map from column name to value, using its property
        /// names.
        /// </summary>
        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>
        /// Order type 1 (sale) and 2 (return, ForceOrderFlow) with the steps of product group 10, 3 (service) with none;
        /// the order types and the suppressing group are cached once a process, so seeded once.
        /// </summary>
        private void SeedOrderFlow()
        {
            if (seeded) return;
            seeded = true;
            // Every seeded row carries the signed-in system's operator id; reading it needs the
            // login done in the constructor.
            int wlo = Helper.loginResult.System.WLOperatorId;
            Add("OrderTypes", new { ID = 1, Name = "Sale", ForceOrderFlow = false, WLOperatorID = wlo });
            Add("OrderTypes", new { ID = 2, Name = "Return", ForceOrderFlow = true, WLOperatorID = wlo });
            Add("OrderTypes", new { ID = 3, Name = "Service", ForceOrderFlow = false, WLOperatorID = wlo });
            // Product 100 belongs to group 10, which has two steps for order type 1 and one for
            // type 2; type 3 has no steps at all.
            Add("ProductGroups", new { ID = 10, Name = "Phones", OrderTypeID = 1, IsOpstart = false, SuppressOtherProductGroups = false, WLOperatorId = wlo });
            Add("Products", new { ID = 100, ProductGroupID = 10, WLOperatorId = wlo });
            Add("ProductGroupTasks", new { ID = 1, ProductGroupID = 10, OrderTypeId = 1, Step = 1, Priority = 1, Description = "Deliver phone", DepartmentID = 3, DaysForward = 2, AutoNextStep = false, WLOperatorId = wlo });
            Add("ProductGroupTasks", new { ID = 2, ProductGroupID = 10, OrderTypeId = 1, Step = 2, Priority = 1, Description = "Invoice", DepartmentID = 4, DaysForward = 0, AutoNextStep = false, WLOperatorId = wlo });
            Add("ProductGroupTasks", new { ID = 3, ProductGroupID = 10, OrderTypeId = 2, Step = 1, Priority = 1, Description = "Take phone back", DepartmentID = 5, DaysForward = 0, AutoNextStep = false, WLOperatorId = wlo });
            SaveOrderTasksColumns(store);
        }

        /// <summary>The OrderTasks table's columns, no task yet (the first save of a table fixes its columns in the stand-in).</summary>
        internal static void SaveOrderTasksColumns(OrderService.TableStore store)
        {
            var tasks = new DataTable("OrderTasks");
            foreach (var c in new[] { "ID", "OrderId", "Company", "ProductGroupID", "ProductGroupTaskID", "TaskStatusID", "DepartmentID", "EmployeeID" })
                tasks.Columns.Add(c, typeof(int));
            tasks.Columns.Add("StopNextSteps", typeof(bool));
            foreach (var c in new[] { "ActionDate", "StartTime", "EndTime" })
                tasks.Columns.Add(c, typeof(DateTime));
            // Saved with its columns only and no rows.
            store.Save(tasks);
        }

        private DataTable Generate(int orderId, int orderTypeId, decimal quantity)
        {
            SeedOrderFlow();
            // The order line's id equals the order id; the sign of the quantity makes it a sale or
            // a credit note, at price 250 with no discount.
            Add("OrderLines", new { ID = orderId, OrderId = orderId, ProductID = 100, Price = 250m, Quantity = quantity, Discount = 0m, isPercentageDiscount = false });
            var generate = Jalvano.GetType("jalvano.OrderModel").GetMethod("GenerateOrderTaskTable", BindingFlags.Public | BindingFlags.Static);
            // The arguments are the order id, company 42 and the order type; the result is the
            // task table.
            return (DataTable)generate.Invoke(null, new object[] { orderId, 42, orderTypeId });
        }

        [Fact]
        public void An_approved_order_gets_the_first_step_of_its_order_types_flow()
        {
            var sale = Generate(500, 1, 1m);
            var task = Assert.Single(sale.Rows.Cast<DataRow>());
            Assert.Equal(1, task["ProductGroupTaskID"]);
            Assert.Equal(10, task["ProductGroupID"]);
            Assert.Equal(3, task["DepartmentID"]);
            Assert.Equal(500, task["OrderId"]);
            Assert.Equal(42, task["Company"]);
            Assert.Equal(1, task["TaskStatusID"]);
            // ActionDate is today plus step 1's DaysForward of 2, compared by date only.
            Assert.Equal(DateTime.Now.AddDays(2).Date, ((DateTime)task["ActionDate"]).Date);

            var giveBack = Generate(501, 2, 1m);
            // Order type 2 uses its own step, task 3, rather than the sale flow.
            Assert.Equal(3, Assert.Single(giveBack.Rows.Cast<DataRow>())["ProductGroupTaskID"]);
        }

        [Fact]
        public void A_credit_note_gets_no_tasks_unless_its_order_type_forces_the_flow()
        {
            // Quantity -1 is a credit note: order type 1 gets no tasks, while type 2, with
            // ForceOrderFlow, still gets its first step.
            Assert.Empty(Generate(502, 1, -1m).Rows);

            Assert.Equal(3, Assert.Single(Generate(503, 2, -1m).Rows.Cast<DataRow>())["ProductGroupTaskID"]);
        }

        [Fact]
        public void An_order_type_without_steps_gets_no_tasks()
        {
            var service = Generate(504, 3, 1m);
            // Either a null table or an empty one counts as no tasks.
            Assert.True(service == null || service.Rows.Count == 0);
        }

        /// <summary>
        /// Accounts 1000/1010 (turnover), 2000 (costs); periods of January and February with
        /// budgets. The report's lines are the stand-in's r4aReports rows.
        /// </summary>
        private DataTable Report(string formula)
        {
            // Every call clears the report lines first, because each test adds the same five lines
            // with its own formula.
            store.Execute("DELETE FROM r4aReports", null);
            Add("r4aReports", new { ReportNameID = 5, Line = 1, Type = 1, Text = "Result", FromAccount = 0, ToAccount = 0, SumFromLine = "", DoNotShow = false });
            Add("r4aReports", new { ReportNameID = 5, Line = 10, Type = 2, Text = "", FromAccount = 1000, ToAccount = 1099, SumFromLine = "", DoNotShow = false });
            Add("r4aReports", new { ReportNameID = 5, Line = 20, Type = 2, Text = "", FromAccount = 2000, ToAccount = 0, SumFromLine = "", DoNotShow = false });
            Add("r4aReports", new { ReportNameID = 5, Line = 30, Type = 3, Text = "Profit", FromAccount = 0, ToAccount = 0, SumFromLine = "10..20", DoNotShow = false });
            Add("r4aReports", new { ReportNameID = 5, Line = 40, Type = 3, Text = "Margin", FromAccount = 0, ToAccount = 0, SumFromLine = formula, DoNotShow = false });

            var ds = new DataSet();
            var accounts = ds.Tables.Add("r4aAccounts");
            accounts.Columns.Add("Account", typeof(int));
            accounts.Columns.Add("Name");
            accounts.Columns.Add("Type");
            accounts.Rows.Add(1000, "Sales", "ProfitAndLoss");
            accounts.Rows.Add(1010, "Services", "ProfitAndLoss");
            accounts.Rows.Add(2000, "Wages", "ProfitAndLoss");
            var periods = ds.Tables.Add("r4aPeriods");
            periods.Columns.Add("Account", typeof(int));
            // Jan and Feb hold the actual amounts, and bJan and bFeb hold the budgets for those
            // months.
            foreach (var m in new[] { "Jan", "Feb", "bJan", "bFeb" }) periods.Columns.Add(m, typeof(decimal));
            periods.Rows.Add(1000, 100m, 150m, 120m, 120m);
            periods.Rows.Add(1010, 10m, 20m, 0m, 0m);
            periods.Rows.Add(2000, -40m, -60m, -50m, -50m);

            var type = Jalvano.GetType("jalvano.EconomicReportGenerator");
            var generator = Activator.CreateInstance(type, "", "", 0, "", "");
            // The generator's dsAccounts field is set directly to the accounts and periods built
            // above.
            type.GetField("dsAccounts").SetValue(generator, ds);
            // Asks for report 5 over January and February; GenerateReport returns a list with one
            // entry per year, and the first entry's dtResult is the report table.
            var years = (IList)type.GetMethod("GenerateReport").Invoke(generator, new object[]
                { 5, new DateTime(2026, 1, 1), new DateTime(2026, 2, 28), true, false, false, 0, 0, false });
            return (DataTable)years[0].GetType().GetProperty("dtResult").GetValue(years[0]);
        }

        private static DataRow Line(DataTable result, string title) => result.Rows.Cast<DataRow>().Single(r => (string)r["Title"] == title);

        [Fact]
        public void The_report_gives_each_account_per_month_the_totals_and_the_formula_lines()
        {
            var result = Report("=L30*100/L10");

            // Each account line is titled with its account name, in account order, between the
            // header line and the sum lines.
            Assert.Equal(new[] { "Result", "Sales", "Services", "Wages", "Profit", "Margin" }, result.Rows.Cast<DataRow>().Select(r => (string)r["Title"]));
            var sales = Line(result, "Sales");
            Assert.Equal(100m, sales["January"]);
            Assert.Equal(150m, sales["February"]);
            Assert.Equal(250m, sales["Sum"]);
            // Worked through: Sum is 100+150=250, Budget is 120+120=240, and Diff. is 250-240=10.
            Assert.Equal(240m, sales["Budget"]);
            Assert.Equal(10m, sales["Diff."]);
            var profit = Line(result, "Profit");
            // Profit adds all three accounts per month: January 100+10-40=70, February
            // 150+20-60=110, Sum 180; the budget, 120+0-50 twice, gives 140.
            Assert.Equal(70m, profit["January"]);
            Assert.Equal(110m, profit["February"]);
            Assert.Equal(180m, profit["Sum"]);
            Assert.Equal(140m, profit["Budget"]);
            // Margin = Profit / line 10 (both of its accounts, 280) * 100, on the sums.
            Assert.Equal(64.2857142857143m, Line(result, "Margin")["Sum"]);
        }

        [Fact]
        public void A_formula_the_engine_cannot_read_gives_zero_and_the_report_still_comes_out()
        {
            var result = Report("=L30 +* L10");

            // A formula that cannot be parsed yields 0 for its own line, while the other lines are
            // still computed.
            Assert.Equal(0m, Line(result, "Margin")["Sum"]);
            Assert.Equal(180m, Line(result, "Profit")["Sum"]);
        }
    }
}
