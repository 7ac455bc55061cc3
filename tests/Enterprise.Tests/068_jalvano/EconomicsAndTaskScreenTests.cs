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
                    store.Execute("DELETE FROM WLOperators WHERE ID = " + wlo, null); // the password reset test adds the operator's row
                }
            }
        }
    }
}
