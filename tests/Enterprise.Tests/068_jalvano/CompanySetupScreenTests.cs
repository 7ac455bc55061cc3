using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's company setup (frmCompanySetup) as the company search opens it for a company found
    /// under the "Company Setup" program, filled from the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class CompanySetupScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public CompanySetupScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        private DataRow Company(int id) => store.Query("SELECT * FROM Companies WHERE ID = @id", new object[] { "@id", id }).Rows[0];

        /// <summary>Saves the company's row with the columns the setup reads and writes, typed as the database has them.</summary>
        private void SaveCompany(int id, string name, int? economicSystem)
        {
            var companies = new DataTable("Companies");
            foreach (var c in "ID WLOperatorID SubscriptionContractID DiscountID CallPricelistID CallRatesNational_PriceListID CallSalesRatesInternational_PriceListID ParentCompany CallLimit NumberOfLines OutSystemType EconomicSystemID DefaultDepartmentID".Split(' ')) companies.Columns.Add(c, typeof(int));
            foreach (var c in "isActive NoOutgoing HasChanges DowngradeMobiles FixnetMobileFree NoPickupFkeys UseOverwriteExtension DisableDNDFromApps ShowDNDandBusyonBLF IsMigrated SendUsageWarningEmail NoSubscriptionUpdatesEmails EnableCIDLocalToMobile EnableNameMobileToLocal ShowMobileExtension EnableChannelSpy LimitInboundLines EnableMobileCIDEverywhere ShowIncomingNumbersInStatistics".Split(' ')) companies.Columns.Add(c, typeof(bool));
            companies.Columns.Add("Closed", typeof(DateTime));
            foreach (var c in "Name Email TZ WebInterfaceKey AgentXMLLink OutSystemUser OutSystemPass OutSystemRemoteEnd ExternalCompanyId".Split(' ')) companies.Columns.Add(c);
            var row = companies.Rows.Add();
            foreach (var (column, value) in new (string, object)[] { ("ID", id), ("WLOperatorID", Helper.loginResult.System.WLOperatorId), ("Name", name), ("Email", "setup@test.dk"), ("TZ", "Europe/Copenhagen"), ("CallLimit", 300), ("NumberOfLines", 4), ("OutSystemType", 0), ("EconomicSystemID", (object)economicSystem ?? DBNull.Value), ("isActive", false), ("NoOutgoing", false), ("WebInterfaceKey", "key-" + id) })
                row[column] = value;
            store.Save(companies);
        }

        /// <summary>The operator's row, and the companies' SMS settings and SMS price lists (none yet: the setup makes a company's rows).</summary>
        private void SaveSetupTables(int wlo)
        {
            if (store.Query("SELECT * FROM WLOperators WHERE ID = @id", new object[] { "@id", wlo }).Rows.Count == 0) Add("WLOperators", new { ID = wlo, Name = "Own Operator", CompanyHierarchyEnabled = false });
            var smsLimits = new DataTable("SMSLimits");
            foreach (var c in "ID Company".Split(' ')) smsLimits.Columns.Add(c, typeof(int));
            smsLimits.Columns.Add("AllowUrl", typeof(bool));
            store.Save(smsLimits);
            var priceLists = new DataTable("CompanyPriceLists");
            foreach (var c in "ID CompanyID PriceListID".Split(' ')) priceLists.Columns.Add(c, typeof(int));
            store.Save(priceLists);
        }

        /// <summary>
        /// Opens the setup as the company search does for a company found under the program (which
        /// names no form, so the search takes frmCompanySetup by its menu name): the form made as
        /// FormLoader makes it, on the company's id, shown; once loaded it gets the program's
        /// Rad3Program, as RadMain gives an opened form.
        /// </summary>
        private jalvano.frmCompanySetup Open(ScreenDriver driver, int companyId)
        {
            var program = new MyjalvoTraSystem { ID = 8001, MenuName = "Company Setup", CommandType = (int)EnumCommandTypeId.WindowsForm, SQLName = string.Empty };
            var form = (jalvano.frmCompanySetup)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "frmCompanySetup");
            form.Program = program;
            form.Text = Translations.Translation.GetTranslation(program.MenuName);
            form.SelectedRowId = companyId;
            form.Show();
            var webKey = ScreenDriver.Control<RadTextBox>(form, "txtWebInterfaceKey");
            driver.PumpUntil(() => webKey.Text != string.Empty);
            form.RadProgram = new Rad3Program { program = program, MdiChild = form, MainProgram = true };
            return form;
        }

        /// <summary>
        /// The company's setup shows the company's stored settings; turning on "No outgoing" is
        /// asked about and, answered No, not saved; answered Yes, the edited setup is saved on the
        /// company's row with the economic system kept, the company's SMS settings row is made, the
        /// blank SMS price list links no price list, and the screen closes.
        /// </summary>
        [Fact]
        public void The_setup_saves_the_edited_company_and_no_outgoing_answered_no_is_not_saved()
        {
            bool answerYes = false;
            using (var driver = new ScreenDriver(shell, box => box.ButtonsConfiguration == MessageBoxButtons.YesNo ? (answerYes ? DialogResult.Yes : DialogResult.No) : DialogResult.OK))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                if (store.Query("SELECT * FROM EconomicSystems WHERE ID = 8002", null).Rows.Count == 0) Add("EconomicSystems", new { ID = 8002, Name = "Setup Economics" });
                SaveSetupTables(wlo);
                Add("Departments", new { ID = 8003, Name = "Setup Department", WLOperatorID = wlo });
                // The price lists, contracts and discounts the setup's lists offer.
                foreach (var table in new[] { "SubscriptionContracts", "CallPricelist", "CallRatesNational_PriceList", "CallSalesRatesInternational_PriceList" })
                    Add(table, new { ID = 0, Name = "Setup " + table, WLOperatorID = wlo });
                Add("Discounts", new { ID = 0, Name = "Setup discount", WLOperatorID = wlo, DiscountPCT = 10 });
                Add("PriceLists", new { ID = 0, Name = "Setup SMS prices", WLOperatorID = wlo, Type = 1 });
                SaveCompany(8004, "Setup Test", 8002);
                Helper.company = new elbeLix.Company(8004, "Setup Test");
                Helper.CurrentEmployeeFunctions.Add(EmployeeFunctions.CompanyManagement);
                // Another modal dialog (the error box of a failed save) is recorded and closed, so
                // a failure is reported rather than left waiting for a user.
                EventHandler idle = (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is RadMessageBoxForm)).ToList())
                    {
                        driver.Messages.Add(dialog.GetType().Name + ": " + string.Join(" / ", dialog.Controls.Find("txtShortError", true).Select(c => c.Text)));
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                Application.Idle += idle;
                try
                {
                    var form = Open(driver, 8004);
                    Assert.Equal(("4", "Europe/Copenhagen", "key-8004"), (ScreenDriver.Control<RadTextBox>(form, "txtnumberoflines").Text, ScreenDriver.Control<RadTextBox>(form, "txtTimeZone").Text, ScreenDriver.Control<RadTextBox>(form, "txtWebInterfaceKey").Text));
                    Assert.Equal(8002, ScreenDriver.Control<RadDropDownList>(form, "cmbEconomic").SelectedValue);
                    Assert.False(ScreenDriver.Control<RadCheckBox>(form, "chkNoOutgoing").Checked);

                    ScreenDriver.Control<RadTextBox>(form, "txtCalllimit").Text = "450";
                    ScreenDriver.Control<RadCheckBox>(form, "chkNoOutgoing").Checked = true;
                    Assert.False(form.OnSave());
                    Assert.Equal(new[] { "Are you sure 'No Outgoing' should be enabled?" }, driver.Messages);
                    Assert.Equal((300, false), ((int)Company(8004)["CallLimit"], (bool)Company(8004)["NoOutgoing"]));

                    driver.Messages.Clear();
                    answerYes = true;
                    Assert.True(form.OnSave(), string.Join(" | ", driver.Messages));
                    Assert.Equal(new[] { "Are you sure 'No Outgoing' should be enabled?" }, driver.Messages);
                    var saved = Company(8004);
                    Assert.Equal((450, true, 8002, "key-8004"), ((int)saved["CallLimit"], (bool)saved["NoOutgoing"], (int)saved["EconomicSystemID"], (string)saved["WebInterfaceKey"]));
                    // The company's SMS settings row is made; the blank SMS price list links none.
                    Assert.False((bool)Assert.Single(store.Query("SELECT * FROM SMSLimits WHERE Company = 8004", null).Rows.Cast<DataRow>())["AllowUrl"]);
                    Assert.Empty(store.Query("SELECT * FROM CompanyPriceLists WHERE CompanyID = 8004", null).Rows);
                    Assert.True(form.IsDisposed); // the setup closes once saved
                }
                finally { Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.CompanyManagement); Application.Idle -= idle; }
            }
        }

        /// <summary>Under operator 8, a company stored without an economic system is refused on save with the reason, not a crash.</summary>
        [Fact]
        public void Operator_8_saving_a_company_without_an_economic_system_is_refused_with_the_reason()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int configured = Helper.WLOperatorID;
                SaveSetupTables(Helper.loginResult.System.WLOperatorId);
                SaveCompany(8010, "Setup Operator 8", null);
                Helper.company = new elbeLix.Company(8010, "Setup Operator 8");
                var form = Open(driver, 8010);
                Helper.WLOperatorID = 8;
                try { Assert.False(form.OnSave()); }
                finally { Helper.WLOperatorID = configured; }
                Assert.Equal(new[] { "Economic System cannot be empty!" }, driver.Messages);
                form.Close();
            }
        }
    }
}
