using System;
using System.Collections.Generic;
using System.Data;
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
    /// 068's setup and group update screens as the program opens them (the form FormLoader makes
    /// for a program's FormName, the group update that Ctrl+U opens on a list's selected rows, the
    /// dialog a screen opens), filled from the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class SetupScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public SetupScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
            if (Helper.loginResult?.UserLogin == null)
            {
                // The user signs in when the main window is made, as in the program.
                Helper.Username = "anna";
                Helper.Password = "secret";
                shell.MainWindow();
            }
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        private DataTable Query(string sql, params object[] parameters) => store.Query(sql, parameters);

        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Makes the form as FormLoader does for a program's FormName, on the list's selected row, and shows it.</summary>
        private static TForm Open<TForm>(ScreenDriver driver, string menuName, DataRow row = null) where TForm : mdiChild, new()
        {
            var form = new TForm { Program = new MyjalvoTraSystem { ID = 6860, MenuName = menuName, FormName = typeof(TForm).Name } };
            if (row != null)
            {
                form.SelectedRow = row;
                form.SelectedRowId = (int)row["ID"];
            }
            form.Show();
            driver.PumpUntil(() => true);
            return form;
        }

        /// <summary>Runs the action; meanwhile does what the user does in the dialog of type T once it shows (act gives true when done).</summary>
        private static void InDialog<T>(Func<T, bool> act, Action action) where T : Form
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (dialog != null && act(dialog)) timer.Stop();
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// The group update (Ctrl+U in the main window) on the given rows of a table program's list
        /// (opened from the menu as TableEditorTests opens one; the program's rows are the table
        /// saved for it); the list is closed afterwards.
        /// </summary>
        private void GroupUpdate(ScreenDriver driver, string table, Func<DataRow, bool> selected)
        {
            int id = 6870 + Array.IndexOf(new[] { "Faxes", "Leads" }, table);
            if (Helper.loginResult.jalvoTras?.Any(p => p.ID == id) != true)
            {
                var list = new MyjalvoTraSystem { ID = id, MenuName = table + " list", MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = table };
                Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Concat(new[] { list }).ToArray();
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            }
            var data = new DataSet();
            data.Tables.Add(new DataTable(table));
            MDIMain.SaveDataSet(id, data); // the program's table, as when the program saves its rows
            var main = RadMain.Instance;
            typeof(RadMain).GetMethod("LoadWindowPositions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, null);
            Assert.True(main.OpenProgram(table + " list"));
            driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && !main.Currentprogram.bNewProgram);
            var program = main.Currentprogram;
            var grid = program.MdiChild.RadGrid;
            ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
            driver.PumpUntil(() => grid.Rows.Count > 0 && !program.IsExecuting);
            grid.CurrentColumn = grid.Columns[0];
            grid.ClearSelection();
            foreach (var row in grid.Rows.Where(r => selected(((DataRowView)r.DataBoundItem).Row))) row.IsSelected = true;
            // What RadMain's Ctrl+U calls: the table edit events 068's jalvano.Program hands to the shell.
            var events = (ITableEditEventHandler)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.TableEditEventHandler"), true);
            events.ShowUpdateTableForm(program);
            driver.PumpUntil(() => !program.IsExecuting);
            program.MdiChild.Close();
        }

        /// <summary>
        /// A new usage profile (frmProfiles opened with no row asks for it in frmProfilesAddNew):
        /// the dialog is not left with an empty name; the name given is saved as the company's
        /// profile, which the screen then shows.
        /// </summary>
        [Fact]
        public void A_new_profile_needs_a_name_and_is_saved_for_the_company()
        {
            Helper.company = new elbeLix.Company(7172, "New Profile Test");
            Add("Profiles", new { ID = 0, ProfileTypeID = 2, CompanyID = 0, Name = "", IsStandard = false, Closed = (DateTime?)null, Created = DateTime.Now, CreatedUser = "", LastEdit = (DateTime?)null, LastEditUser = "" });
            bool stayedOpen = false;
            using (var driver = new ScreenDriver(shell))
            {
                jalvano.frmProfiles form = null;
                InDialog<jalvano.frmProfilesAddNew>(dialog =>
                {
                    var ok = Find<RadButton>(dialog, "radButtonOK");
                    ok.PerformClick(); // no name yet
                    stayedOpen = dialog.DialogResult == DialogResult.None;
                    dialog.rtbName.Text = "Board phones";
                    dialog.rcbDefault.Checked = true;
                    ok.PerformClick();
                    return true;
                }, () => form = Open<jalvano.frmProfiles>(driver, "Profiles"));

                Assert.True(stayedOpen);
                var saved = Assert.Single(Query("SELECT * FROM Profiles WHERE CompanyID = 7172").Rows.Cast<DataRow>());
                Assert.Equal(("Board phones", true), ((string)saved["Name"], (bool)saved["IsStandard"]));
                Assert.Equal("Profile Limits (Board phones)", form.Text);
                form.Close();
            }
        }

        /// <summary>
        /// The group update of a table's rows (frmUpdateTables, Ctrl+U on the selected faxes): the
        /// close date chosen is written to the selected rows only; a date picked and then cleared
        /// is not written.
        /// </summary>
        [Fact]
        public void The_group_update_closes_the_selected_faxes_and_a_cleared_date_is_not_written()
        {
            Helper.company = new elbeLix.Company(7173, "Faxes Test");
            var faxTable = new DataTable("Faxes");
            foreach (var c in new[] { "ID", "Company", "InvoiceCompanyID" }) faxTable.Columns.Add(c, typeof(int));
            faxTable.Columns.Add("Number");
            foreach (var c in new[] { "StartDate", "Closed" }) faxTable.Columns.Add(c, typeof(DateTime));
            foreach (var number in new[] { "70701", "70702", "70703" }) faxTable.Rows.Add(0, 7173, 7173, number);
            store.Save(faxTable);
            var closed = new DateTime(2026, 6, 30);
            using (var driver = new ScreenDriver(shell))
            {
                void Update(Action<jalvano.frmUpdateTables> edit) =>
                    InDialog<jalvano.frmUpdateTables>(dialog =>
                    {
                        var ok = Find<RadButton>(dialog, "buttonOkay");
                        if (!ok.Enabled) return false; // the rows are still being read
                        edit(dialog);
                        ok.PerformClick();
                        return true;
                    }, () => GroupUpdate(driver, "Faxes", r => Convert.ToInt32(r["Company"]) == 7173 && (string)r["Number"] != "70702"));

                Update(dialog =>
                {
                    var date = Find<RadDateTimePicker>(dialog, "dtpCloseDate");
                    date.Value = closed;
                    date.SetToNullValue();
                });
                Assert.True(Query("SELECT * FROM Faxes WHERE Company = 7173").Rows.Cast<DataRow>().All(r => r.IsNull("Closed")));

                Update(dialog => Find<RadDateTimePicker>(dialog, "dtpCloseDate").Value = closed);
                var faxes = Query("SELECT * FROM Faxes WHERE Company = 7173").Rows.Cast<DataRow>().ToDictionary(r => (string)r["Number"], r => r["Closed"]);
                Assert.Equal(new object[] { closed, DBNull.Value, closed }, new[] { faxes["70701"], faxes["70702"], faxes["70703"] });
                Assert.Empty(driver.Messages);
            }
        }
        /// <summary>
        /// The group update of leads (frmUpdateLeads, Ctrl+U on the selected leads): the status
        /// chosen is saved on the selected leads, the priority left unchosen stays; restoring
        /// deleted leads is not offered on the list of leads.
        /// </summary>
        [Fact]
        public void The_lead_group_update_sets_the_status_of_the_selected_leads_only()
        {
            Helper.company = new elbeLix.Company(7177, "Leads Test");
            Add("TaskStatus", new { ID = 7176, Name = "Contacted" });
            var leads = new DataTable("Leads");
            foreach (var c in new[] { "ID", "Company", "TaskStatusID", "TaskPrioritiesID" }) leads.Columns.Add(c, typeof(int));
            leads.Columns.Add("Name");
            leads.Columns.Add("Tombstone", typeof(DateTime));
            leads.Rows.Add(0, 7177, 1, 2, "Bakery Hansen", DateTime.Today);
            leads.Rows.Add(0, 7177, 1, 2, "Florist Jensen");
            store.Save(leads);
            bool restoreOffered = true;
            using (var driver = new ScreenDriver(shell))
            {
                try
                {
                    InDialog<jalvano.frmUpdateLeads>(dialog =>
                    {
                        restoreOffered = dialog.Controls.OfType<RadCheckBox>().Single().Visible;
                        dialog.Controls.OfType<RadDropDownList>().First().SelectedValue = 7176; // Status
                        dialog.Controls.OfType<RadButton>().Single(b => b.Text == "OK").PerformClick();
                        return true;
                    }, () => GroupUpdate(driver, "Leads", r => Convert.ToInt32(r["Company"]) == 7177 && (string)r["Name"] == "Bakery Hansen"));
                    Assert.Empty(driver.Messages);
                }
                finally { store.Execute("DELETE FROM TaskStatus WHERE ID = 7176", null); } // the order screen lists the task statuses
            }

            Assert.False(restoreOffered);
            var saved = Query("SELECT * FROM Leads WHERE Company = 7177").Rows.Cast<DataRow>().ToList();
            Assert.Equal(new object[] { 7176, 1 }, saved.Select(r => r["TaskStatusID"]));
            Assert.Equal(new object[] { 2, 2 }, saved.Select(r => r["TaskPrioritiesID"]));
            Assert.False(saved[0].IsNull("Tombstone"));
        }

        /// <summary>
        /// The stock check (frmStockCheck): each product of the stock report is matched with the
        /// accounting system's product of its number, the stock at hand being what is in stock
        /// less what customers ordered and the delivery notes printed; a product only in the
        /// accounting system is listed too, and one unknown there keeps the delivery note count.
        /// </summary>
        [Fact]
        public void The_stock_check_matches_the_products_with_the_accounting_system()
        {
            foreach (var (number, printed) in new[] { ("7178", 3), ("7179", 4) })
                Add("CreateStockReport", new { ID = 0, EconomicID = number, IpoProductDescription = "Phone " + number, IpoCostPrice = 100m, IpoDeliveryNotePrintedCount = printed, RenleniaOrderCount = 0m, VeldetiaOrderCount = 0m, CylaniaOrderCount = 0m, CylelorOrderCount = 0m, CalveRenOrderCount = 0m, ZalmenixOrderCount = 1m });
            shell.StandIn.Seed("/economic/api/Product/GetProducts/" + Helper.WLOperatorID,
                new { productNumber = "7178", name = "Phone", costPrice = 90m, inventory = new { inStock = 20m, orderedByCustomers = 5m }, self = "" },
                new { productNumber = "7180", name = "Headset", costPrice = 10m, inventory = new { inStock = 7m, orderedByCustomers = 0m }, self = "" });

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open<jalvano.frmStockCheck>(driver, "Stock check");
                var pivot = form.Controls.OfType<elbeLix.iPivotGrid>().Single();
                driver.PumpUntil(() => pivot.DataSource != null);
                var rows = ((DataTable)pivot.DataSource).Rows.Cast<DataRow>().ToDictionary(r => (string)r["e-conomic varenummer"]);
                Assert.Equal(("ipo+economic", 12m, 1800m), ((string)rows["7178"]["System"], (decimal)rows["7178"]["Disponibel beholdning"], (decimal)rows["7178"]["e-conomic lagerværdi"]));
                Assert.Equal(("ipo", 4m), ((string)rows["7179"]["System"], (decimal)rows["7179"]["Disponibel beholdning"]));
                Assert.Equal(("economic", "Headset", 7m), ((string)rows["7180"]["System"], (string)rows["7180"]["Product Description"], (decimal)rows["7180"]["Disponibel beholdning"]));
                form.Close();
            }
        }

        /// <summary>
        /// The stock check for a product the accounting system knows without inventory figures:
        /// nothing is in stock, so the delivery notes printed leave less than none at hand.
        /// </summary>
        [Fact]
        public void The_stock_check_takes_the_printed_delivery_notes_from_a_product_without_inventory()
        {
            Add("CreateStockReport", new { ID = 0, EconomicID = "8660", IpoProductDescription = "Cable 8660", IpoCostPrice = 5m, IpoDeliveryNotePrintedCount = 2, RenleniaOrderCount = 0m, VeldetiaOrderCount = 0m, CylaniaOrderCount = 0m, CylelorOrderCount = 0m, CalveRenOrderCount = 0m, ZalmenixOrderCount = 0m });
            shell.StandIn.Seed("/economic/api/Product/GetProducts/" + Helper.WLOperatorID, new { productNumber = "8660", name = "Cable", costPrice = 4m, self = "" });

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open<jalvano.frmStockCheck>(driver, "Stock check");
                var pivot = form.Controls.OfType<elbeLix.iPivotGrid>().Single();
                driver.PumpUntil(() => pivot.DataSource != null);
                var row = ((DataTable)pivot.DataSource).Rows.Cast<DataRow>().Single(r => (string)r["e-conomic varenummer"] == "8660");
                Assert.Equal(("ipo+economic", -2m), ((string)row["System"], (decimal)row["Disponibel beholdning"]));
                form.Close();
            }
        }
        /// <summary>
        /// A phone model's default configuration (frmPhoneConfig, a program with no parameter,
        /// opened on the configuration's row): its model, language and configuration show, with
        /// the Razor template marked active as the model uses Razor; the edited configuration is
        /// saved, the blank language chosen stored as none.
        /// </summary>
        [Fact]
        public void A_default_phone_configuration_is_shown_and_saved_with_no_language()
        {
            Helper.company = new elbeLix.Company(7178, "Phone Config Test");
            Add("PhoneTypes", new { ID = 0, Name = "snomD7178", Description = "Snom D7178", PhoneType = "snomD7178", EnableRazor = 1 });
            Add("Languages", new { ID = 0, Name = "Dansk", ShortName = "da" });
            var config = store.AddRow("DefaultPhoneConfigs", new Dictionary<string, object> { ["ID"] = 0, ["PhoneType"] = "snomD7178", ["Language"] = "da", ["Config"] = "<settings/>", ["Config2"] = "" });

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open<jalvano.frmPhoneConfig>(driver, "Default phone configs", config);
                Assert.Equal("<settings/>", Find<Control>(form, "textBox1").Text);
                Assert.Equal(("snomD7178", "da"), ((string)Find<ComboBox>(form, "cmbPhoneType").SelectedValue, (string)Find<ComboBox>(form, "cmbLanguage").SelectedValue));
                Assert.True(Find<Control>(form, "lblRazorActiveLeft").Visible);

                Find<Control>(form, "textBox1").Text = "<settings><ntp>pool.ntp.org</ntp></settings>";
                Find<ComboBox>(form, "cmbLanguage").SelectedIndex = 0; // the blank entry
                Assert.True(form.OnSave());
                var saved = Query("SELECT * FROM DefaultPhoneConfigs WHERE ID = @id", "@id", config["ID"]).Rows[0];
                Assert.Equal("<settings><ntp>pool.ntp.org</ntp></settings>", saved["Config"]);
                Assert.True(saved.IsNull("Language"));
                Assert.Empty(driver.Messages);
                form.Close();
            }
        }

        /// <summary>
        /// The white-label operators' programs (frmWLOperatorPrograms): an operator's saved
        /// programs show ticked under their menus; a program ticked for it is saved as its own, and
        /// saving again adds it no second time.
        /// </summary>
        [Fact]
        public void An_operators_ticked_programs_are_saved_once()
        {
            Add("WLOperators", new { ID = Helper.loginResult.System.WLOperatorId, Name = "Own Operator" });
            Add("WLOperators", new { ID = 7261, Name = "Program Test Operator" });
            Add("jalvoTraMenus", new { ID = 7262, Name = "Operator Menu", ParentID = (int?)null, SortOrder = 1, Icon = (byte[])null });
            Add("jalvoTra", new { ID = 7263, MenuName = "Granted Program", MenuID = 7262, MenuPosition = 1, Image = (byte[])null, ChildTableID = (int?)null });
            Add("jalvoTra", new { ID = 7264, MenuName = "New Program", MenuID = 7262, MenuPosition = 2, Image = (byte[])null, ChildTableID = (int?)null });
            Add("WLOperator_ERPPrograms", new { ID = 0, WLOperatorID = 7261, jalvoTraID = 7263 });
            var copy = new MyjalvoTraRibbon { ERPID = 7261, Name = "Copy Operator", Command = "Copy Operator", GroupName = "Operator", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Filter };

            using (var driver = new ScreenDriver(shell))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmWLOperatorPrograms", 7261, false, copy);
                driver.PumpUntil(() => true);
                Find<RadDropDownList>(form, "radDropDownList1").SelectedValue = 7261;
                IEnumerable<RadTreeNode> All(RadTreeNodeCollection nodes) => nodes.Cast<RadTreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
                var tree = Find<RadTreeView>(form, "radTreeView1");
                RadTreeNode Node(string name) => All(tree.Nodes).Single(n => n.Name == name);
                Assert.True(Node("Granted Program7263").Checked);
                Assert.False(Node("New Program7264").Checked);

                Node("New Program7264").Checked = true;
                Assert.True(form.OnSave());
                Assert.True(form.OnSave());
                var granted = Query("SELECT * FROM WLOperator_ERPPrograms WHERE WLOperatorID = 7261").Rows.Cast<DataRow>().Select(r => (int)r["jalvoTraID"]);
                Assert.Equal(new[] { 7263, 7264 }, granted.OrderBy(id => id));
                Assert.Empty(driver.Messages);
                form.Close();
            }
        }
    }
}
