using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Enterprise.Tests.Jalvano;
using jalvoTra;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The company card's offer to move the company's phones to its new address
    /// (FrmUpdateMobileAdresses), the choice of an order type for a new order (frmChooseOrderType),
    /// the department's standard texts of a new task (uAddDepartmentDefaultText), the main
    /// window's company lookup (CompanyDetails) and the yes/no box (FrmMessageBox), opened as the
    /// program opens them, on the stand-ins.
    /// </summary>
    [Collection("Shell")]
    public class CompanyAndOrderDialogTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public CompanyAndOrderDialogTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>Makes the table with the columns given ("Name:type", string when untyped) where the stand-in has none yet.</summary>
        private void Save(string table, string columns)
        {
            var data = new DataTable(table);
            foreach (var column in columns.Split(' ').Select(c => c.Split(':')))
                data.Columns.Add(column[0], column.Length == 1 ? typeof(string) : column[1] == "int" ? typeof(int) : column[1] == "bool" ? typeof(bool) : column[1] == "decimal" ? typeof(decimal) : column[1] == "double" ? typeof(double) : typeof(DateTime));
            store.Save(data);
        }

        /// <summary>Forgets a table the screens read once a process (MDIMain's cache), so it is read again.</summary>
        private static void Uncache(string name) =>
            ((IDictionary<string, DataTable>)typeof(MDIMain).GetField("hCatched", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove(name);

        /// <summary>The signed-in user's employee row (the stand-in's sign-in gives none) in the department given.</summary>
        private void UserInDepartment(int departmentId)
        {
            int login = Helper.loginResult.UserLogin.ID;
            if (store.Query("SELECT * FROM Employees WHERE ID = @id", new object[] { "@id", login }).Rows.Count == 0)
            {
                var employee = store.AddRow("Employees", new Dictionary<string, object> { ["ID"] = 0, ["DepartmentID"] = departmentId, ["Company"] = Helper.loginResult.UserLogin.Company });
                store.Execute("UPDATE Employees SET ID = @login WHERE ID = @id", new object[] { "@login", login, "@id", employee["ID"] });
            }
            else store.Execute("UPDATE Employees SET DepartmentID = @department WHERE ID = @login", new object[] { "@department", departmentId, "@login", login });
            Uncache("employeedepartment");
        }

        private static System.Text.Json.Nodes.JsonNode Value(System.Text.Json.Nodes.JsonObject item, string name) =>
            item.First(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>The other modal dialogs the screens showed (type and text), each cancelled.</summary>
        private readonly List<string> otherDialogs = new List<string>();

        /// <summary>
        /// Runs the action while each modal dialog of the type given (on whichever thread shows it)
        /// is handled once by the user's steps; another modal dialog is recorded and cancelled.
        /// </summary>
        private void WithDialog<TDialog>(Action<TDialog> user, Action action) where TDialog : Form
        {
            var handled = new HashSet<Form>();
            EventHandler idle = (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !(f is Telerik.WinControls.RadMessageBoxForm)).ToList())
                {
                    lock (handled) { if (!handled.Add(dialog)) continue; }
                    if (dialog is TDialog mine) { user(mine); continue; }
                    var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog)
                        ?? string.Join(" / ", Descendants(dialog).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t)));
                    lock (otherDialogs) otherDialogs.Add(dialog.GetType().Name + ": " + text);
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            try { action(); }
            finally { Application.Idle -= idle; }
        }

        private const string Trades = "/office/MarketingService/v1/Leads/TradeList";

        /// <summary>
        /// The company card (frmCompany) saved with a new street: the company's phones whose
        /// address differs from the new one are offered in FrmUpdateMobileAdresses (a phone already
        /// there is not), and only the phone ticked is sent to the mobile service with the
        /// company's new address.
        /// </summary>
        [Fact]
        public void A_company_moved_to_a_new_street_moves_the_ticked_phone_there()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                UserInDepartment(1);
                var companies = new DataTable("Companies");
                foreach (var c in "ID WLOperatorID SalespersonID CoSalespersonID CountryID TimeZoneID Server CompanyGroupID CompanyChainID AccountNumber".Split(' ')) companies.Columns.Add(c, typeof(int));
                foreach (var c in "isActive Review NoVATEU NoEmailInfo NoServiceCalls ValidateAddress UsesEnreachContact".Split(' ')) companies.Columns.Add(c, typeof(bool));
                foreach (var c in "ReviewDate OpstartEndDate Closed".Split(' ')) companies.Columns.Add(c, typeof(DateTime));
                foreach (var c in "Name CVR CVRPNo ContactPerson Email InvoiceEmail Phone BankAccount CreditRating Country Street HouseNumber PostalCode DistrictName StreetCode MunicipalityCode Comment PopupComment EAN InvoiceText Language DeliveryAddress DeliveryPostalCode DeliveryCounty DeliveryCountry DeliveryEmail DeliveryAtt".Split(' ')) companies.Columns.Add(c);
                var company = companies.Rows.Add();
                foreach (var (column, value) in new (string, object)[] { ("ID", 7950), ("WLOperatorID", wlo), ("Name", "Moving Test"), ("CVR", "79507950"), ("ContactPerson", "Ole Hansen"), ("Email", "moving@test.dk"), ("InvoiceEmail", "invoice@test.dk"), ("AccountNumber", 7950), ("Phone", "+4586795079"), ("Country", "Denmark"), ("Street", "Old Street"), ("HouseNumber", "4"), ("PostalCode", "8000"), ("DistrictName", "Aarhus"), ("ValidateAddress", false), ("isActive", true) })
                    company[column] = value;
                store.Save(companies);
                // The company's trade (taken out of the trade list again at the end, as other tests list the trades).
                shell.StandIn.Seed(Trades, new { tradeCode = "107950", name = "Wholesale 7950", level = 1 });
                shell.StandIn.Seed("/office/MarketingService/v1/Leads/GetCustomerInformation", new { companyID = 7950, validCompany = true, tradeCode = "107950", isOutboundCustomer = false });
                shell.StandIn.Seed("/office/Companies/v1/CompanyTransfer/" + wlo, new { wlOperatorID = wlo, companyID = 7950, transfer = false });
                shell.StandIn.Seed("/economic/api/Company/" + wlo + "/7950", new { companyId = 7950 });
                shell.StandIn.Seed("/mobiles/api/Mobiles/7950",
                    new { id = 7951, company = 7950, mobileNumber = "20795051", name = "Reception", address = new { streetName = "Old Street", houseNumber = "4", postalCode = "8000", districtName = "Aarhus" } },
                    new { id = 7952, company = 7950, mobileNumber = "20795052", name = "Warehouse", address = new { streetName = "Old Street", houseNumber = "4", postalCode = "8000", districtName = "Aarhus" } },
                    new { id = 7953, company = 7950, mobileNumber = "20795053", name = "Director", address = new { streetName = "New Street", houseNumber = "9", postalCode = "8000", districtName = "Aarhus" } });
                var system = Helper.loginResult.System.ipnordicSystemData;
                if (!system.Columns.Contains("ShowServerField")) system.Columns.Add("ShowServerField", typeof(bool)).DefaultValue = false;
                system.Rows[0]["ShowServerField"] = false;
                Helper.CurrentEmployeeFunctions.Add(EmployeeFunctions.ShowEconomicCustomerWin); // the right to save customers to e-conomic
                try
                {
                    // The company list's row opened in the card, as FormLoader makes the program's form.
                    var form = (jalvano.frmCompany)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "frmCompany");
                    form.Program = new MyjalvoTraSystem { ID = 7950, MenuName = "Company", FormName = "jalvano.frmCompany" };
                    form.SelectedRow = store.Query("SELECT * FROM Companies WHERE ID = 7950", null).Rows[0];
                    form.SelectedRowId = 7950;
                    form.Show();
                    driver.PumpUntil(() => ScreenDriver.Control<bool>(form, "finishedLoading"));
                    ((Control)ScreenDriver.Control<object>(form, "txtStreet")).Text = "New Street";
                    ((Control)ScreenDriver.Control<object>(form, "txtHouseNumber")).Text = "9";

                    string[] offered = null;
                    bool saved = false;
                    WithDialog<FrmUpdateMobileAdresses>(dialog =>
                    {
                        var grid = ScreenDriver.Control<RadGridView>(dialog, "rgwEmployees");
                        offered = grid.Rows.Select(r => (string)r.Cells["MobileNumber"].Value).ToArray();
                        // The user ticks the warehouse phone (a click on its tick box) and updates.
                        var warehouse = grid.Rows.Single(r => (string)r.Cells["MobileNumber"].Value == "20795052");
                        typeof(FrmUpdateMobileAdresses).GetMethod("RgwEmployees_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(dialog, new object[] { grid, new GridViewCellEventArgs(warehouse, grid.Columns["UpdateAdress"], null) });
                        ScreenDriver.Control<RadButton>(dialog, "BtnSendPasswordResetlink").PerformClick();
                    }, () => saved = form.OnSave());
                    Assert.True(saved, string.Join(" | ", driver.Messages.Concat(otherDialogs).Concat(driver.Errors.Select(e => e.ToString()))));
                    Assert.Equal(new[] { "20795051", "20795052" }, offered);
                    // The phones as the mobile service keeps them (the service's names in any case).
                    Dictionary<int, (string, string)> Mobiles() => shell.StandIn.Stored("/mobiles/api/Mobiles").Where(m => (int)Value(m, "Company") == 7950)
                        .ToDictionary(m => (int)Value(m, "Id"), m => ((string)Value(Value(m, "Address").AsObject(), "StreetName"), (string)Value(Value(m, "Address").AsObject(), "HouseNumber")));
                    driver.PumpUntil(() => Mobiles()[7952].Item1 == "New Street");
                    var mobiles = Mobiles();
                    Assert.Equal(("New Street", "9"), mobiles[7952]);
                    Assert.Equal(("Old Street", "4"), mobiles[7951]);
                    Assert.Equal("New Street", store.Query("SELECT * FROM Companies WHERE ID = 7950", null).Rows[0]["Street"]);
                    Assert.Empty(driver.Messages);
                    Assert.Empty(otherDialogs);
                    Assert.True(form.IsDisposed); // the card closes once saved
                    Assert.Equal("107950", (string)Value(Assert.Single(shell.StandIn.Stored("/office/MarketingService/v1/Leads/UpdateCustomerInformation"), i => (int)Value(i, "CompanyID") == 7950), "TradeCode"));
                }
                finally
                {
                    Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.ShowEconomicCustomerWin);
                    using (var client = new System.Net.Http.HttpClient())
                        client.DeleteAsync(shell.StandIn.Host.BaseAddress + Trades + "?tradeCode=107950").Wait();
                }
            }
        }

        /// <summary>
        /// A click on the header of FrmUpdateMobileAdresses' tick column ticks no phone, and a click
        /// on a phone's tick cell still ticks it.
        /// </summary>
        [Fact]
        public void A_click_on_the_header_of_the_phones_tick_column_ticks_no_phone()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var phone = new Mobiles.Contracts.DTOs.MobileDTO { Id = 7971, Company = 7970, MobileNumber = "20797071", Name = "Reception", Address = new Mobiles.Contracts.DTOs.AddressDTO { StreetName = "Old Street", HouseNumber = "4", PostalCode = "8000", DistrictName = "Aarhus" } };
                using (var dialog = new FrmUpdateMobileAdresses(new List<Mobiles.Contracts.DTOs.MobileDTO> { phone }, "New Street", "9", "8000", "Aarhus"))
                {
                    dialog.Show();
                    var grid = ScreenDriver.Control<RadGridView>(dialog, "rgwEmployees");
                    // The clicks as the grid hands them on (see the test above): the header's row is the table header row.
                    void Click(GridViewRowInfo row) => typeof(FrmUpdateMobileAdresses).GetMethod("RgwEmployees_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialog, new object[] { grid, new GridViewCellEventArgs(row, grid.Columns["UpdateAdress"], null) });
                    Click(new GridViewTableHeaderRowInfo(grid.MasterView));
                    Assert.False((bool)grid.Rows[0].Cells["UpdateAdress"].Value);
                    Click(grid.Rows[0]);
                    Assert.True((bool)grid.Rows[0].Cells["UpdateAdress"].Value);
                    Assert.Empty(driver.Errors);
                }
            }
        }

        /// <summary>
        /// A new order from redeemed contracts (the contract list's "Redeem", through
        /// RadMain.OpenFormHandler to Common.OpenNewOrder): frmChooseOrderType lists the operator's
        /// order types, and the type chosen is the new order's, which is saved with it; cancelling
        /// the choice opens no order.
        /// </summary>
        [Fact]
        public void A_new_order_gets_the_order_type_chosen_and_none_opens_when_the_choice_is_cancelled()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                Add("OrderTypes", new { ID = 7961, Name = "Hardware 7961", WLOperatorID = wlo });
                Add("OrderTypes", new { ID = 7962, Name = "Installation 7962", WLOperatorID = wlo });
                Add("TaskStatus", new { ID = 7963, Name = "Received" }); // the order statuses
                Add("OfferStatus", new { ID = 7964, Name = "Sent" });
                Add("Companies", new { ID = 7960, Name = "Order Type Test", Email = "order@test.dk", WLOperatorID = wlo, CompanyID = 1 });
                // The order tables' columns, typed as the database has them (as EconomicsAndTaskScreenTests saves them): a
                // table the stand-in makes from a save keeps the columns of that first save.
                Save("Orders", "ID:int Company:int OrderTypeId:int OrderStatus:int OfferStatus:int Salesman:int CoSalesman:int OrderedByUserID:int LeadsPersonID:int InvoiceCompany:int LeasingDuration:int DepartmentID:int CreditOrderReferenceID:int Adsl:date PortingDate:date Installation:date MobilePorting:date Invoicedate:date Created:date Orderdate:date OrderConfirmed:date LastEdit:date IsContract:bool Leasing:bool ShouldCreateDeliveryNote:bool LeadsProvision:decimal Description Notes InternalNotes DeliveryCompany DeliveryAddress DeliveryPostalCode DeliveryCounty DeliveryCountry DeliveryEmail DeliveryAtt CreatedUser LastEditUser");
                OrderTasksAndEconomicReportTests.SaveOrderTasksColumns(store);
                Save("Orderlines", "ID:int OrderID:int ProductID:int Description Quantity:decimal Price:decimal Discount:decimal isPercentageDiscount:bool MonthlyFee:decimal MonthlyFeeDiscount:decimal isPercentageMonthlyFeeDiscount:bool DeliveryNotePrinted:int Sort:int DBSalesman:double DBCoSalesman:double LastEdit:date");
                Helper.company = new elbeLix.Company(7960, "Order Type Test");
                Helper.companies = (Helper.companies ?? new List<elbeLix.Company>()).Where(c => c.Id != 7960).Append(Helper.company).ToList();
                Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                if (Helper.GetProgram("rfrmorder") == null)
                    Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Append(new MyjalvoTraSystem { ID = 7960, MenuName = "Order", SQLName = "Orders", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "RFrmOrder" }).ToArray();
                // The handler the program's start hands the shell (jalvano's); the test host's start hands none.
                var handler = RadMain.OpenFormHandler;
                RadMain.OpenFormHandler = handler ?? new jalvano.OpenFormHandler();
                try
                {
                    var main = RadMain.Instance;
                    typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    var before = Application.OpenForms.OfType<jalvano.RFrmOrder>().ToList();

                    string[] types = null;
                    WithDialog<frmChooseOrderType>(dialog =>
                    {
                        var list = ScreenDriver.Control<RadDropDownList>(dialog, "radDropDownList1");
                        types = list.Items.Select(i => i.Text).Where(t => t.Contains(" 796")).ToArray();
                        ScreenDriver.Control<RadButton>(dialog, "btnCancel").PerformClick();
                    }, () => RadMain.OpenFormHandler.OpenNewOrder(new List<int>()));
                    Assert.Equal(new[] { "Hardware 7961", "Installation 7962" }, types);
                    Assert.Empty(Application.OpenForms.OfType<jalvano.RFrmOrder>().Except(before));

                    jalvano.RFrmOrder order = null;
                    bool saved = false;
                    WithDialog<frmChooseOrderType>(dialog =>
                    {
                        var list = ScreenDriver.Control<RadDropDownList>(dialog, "radDropDownList1");
                        list.SelectedIndex = list.Items.Single(i => i.Text == "Installation 7962").Index;
                        ScreenDriver.Control<RadButton>(dialog, "btnOk").PerformClick();
                    }, () =>
                    {
                        RadMain.OpenFormHandler.OpenNewOrder(new List<int>());
                        order = Application.OpenForms.OfType<jalvano.RFrmOrder>().Except(before).Single();
                        driver.PumpUntil(() => main.Currentprogram?.MdiChild == order && !main.Currentprogram.bNewProgram);
                        // The order's tab, in the main window the test host does not show, floated to be seen.
                        ((DockWindow)order.Parent).DockState = DockState.Floating;
                        driver.PumpUntil(() => order.Text.EndsWith("Installation 7962"));
                        // The user sets the order's status and offer status.
                        ScreenDriver.Control<RadDropDownList>(order, "cmbStatus").SelectedValue = 7963;
                        ScreenDriver.Control<RadDropDownList>(order, "rddlOfferStatus").SelectedValue = 7964;
                        // Delivered to Spain: the stand-in gives no Danish postcodes (as EconomicsAndTaskScreenTests delivers).
                        ScreenDriver.Control<RadTextBox>(order, "txtDeliveryCountry").Text = "Spain";
                        saved = order.OnSave();
                    });
                    Assert.True(saved, string.Join(" | ", driver.Messages.Concat(otherDialogs)));
                    var row = store.Query("SELECT * FROM Orders WHERE Company = 7960", null).Rows.Cast<DataRow>().Single();
                    Assert.Equal((7962, 7963, 7964), (Convert.ToInt32(row["OrderTypeId"]), Convert.ToInt32(row["OrderStatus"]), Convert.ToInt32(row["OfferStatus"])));
                    Assert.StartsWith("Check the zipcode", Assert.Single(driver.Messages)); // the user confirms the delivery to Spain
                    Assert.Empty(otherDialogs);
                    if (!order.IsDisposed) ((DockWindow)order.Parent).Close();
                }
                finally
                {
                    RadMain.OpenFormHandler = handler;
                    // Other order screens list the statuses.
                    store.Execute("DELETE FROM TaskStatus WHERE ID = 7963", null);
                    store.Execute("DELETE FROM OfferStatus WHERE ID = 7964", null);
                }
            }
        }

        /// <summary>
        /// A new task for a company (as the main window's Ctrl+F11 opens one for the caller's
        /// company): its department's standard texts (uAddDepartmentDefaultText) start at the
        /// user's department, and with no department chosen none are listed; a text of another
        /// department chosen and inserted becomes the description, its tags filled in, and is
        /// saved with the task. Inserting again over the description asks first, and No adds the
        /// text after it.
        /// </summary>
        [Fact]
        public void A_departments_standard_text_inserted_in_a_new_task_is_saved_with_it()
        {
            using (var driver = new ScreenDriver(shell, box => box.ButtonsConfiguration == MessageBoxButtons.YesNoCancel ? DialogResult.No : DialogResult.OK))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                Add("Departments", new { ID = 7971, Name = "Support 7971", WLOperatorID = wlo });
                Add("Departments", new { ID = 7972, Name = "Sales 7972", WLOperatorID = wlo });
                Add("TaskMailDefaults", new { ID = 7973, MailSubject = "Welcome", MailText = "Welcome to support.", DepartmentID = 7971, WLOperatorID = wlo });
                Add("TaskMailDefaults", new { ID = 7974, MailSubject = "Offer", MailText = "Offer for <%COMPANY_NAME%>.", DepartmentID = 7972, WLOperatorID = wlo });
                Add("TaskGroups", new { ID = 7975, Name = "Service", WLOperatorID = wlo });
                Add("Companies", new { ID = 7970, Name = "Standard Text Test", WLOperatorID = wlo });
                UserInDepartment(7971);
                // The lists the texts come from, and the task setups, are read once a process: read again with these.
                Uncache("taskmail_defaults");
                Uncache("wldeparments");
                typeof(frmRadTaskDetail).GetField("dtTaskSetups", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                // The task tables' columns, typed as the database has them (as TaskAndNoteScreensTests saves them).
                Save("Tasks", "ID:int Company:int EmployeeID:int StatusID:int PriorityID:int TaskGroupID:int TFSTaskID:int Name Note Description DescriptionText EmailFrom EmailSentTo CreatedUser Created:date ReminderDate:date ReminderDateEnabled:bool IsNew:bool");
                Save("TaskItems", "ID:int TaskID:int Comment CommentText MailNo:int SentTo EmailTo RequestTaskId:int Created:date CreatedUser Lastedit:date LasteditUser");
                Save("TaskFollowers", "ID:int TaskId:int EmployeeID:int");
                Save("TaskAccessLogs", "ID:int TaskId:int TaskSource UserId:int AccessTime:date");
                // The operator's task sender, which the sign-in's system row gives.
                var system = Helper.loginResult.System.ipnordicSystemData;
                if (!system.Columns.Contains("TaskSenderEmail")) system.Columns.Add("TaskSenderEmail").DefaultValue = "tasks@example.org";
                system.Rows[0]["TaskSenderEmail"] = "tasks@example.org";
                Helper.company = new elbeLix.Company(7970, "Standard Text Test");
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                var program = Helper.GetTaskProgram();
                if (program == null)
                {
                    program = new MyjalvoTraSystem { ID = 7970, MenuName = "Task", SQLName = "Tasks", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "frmRadTaskDetail" };
                    Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Append(program).ToArray();
                }
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);

                var form = new frmRadTaskDetail { ChangeCompany = false, CompanyId = 7970, Program = program };
                main.OpenForm(form.Program, form);
                driver.PumpUntil(() => main.Currentprogram?.MdiChild == form && !main.Currentprogram.bNewProgram);
                var tab = (DockWindow)form.Parent;
                tab.DockState = DockState.Floating;
                var texts = ScreenDriver.Control<uAddDepartmentDefaultText>(form, "uAddDepartmentDefaultText1");
                var department = ScreenDriver.Control<RadDropDownList>(texts, "cmbDepartment");
                var standard = ScreenDriver.Control<RadDropDownList>(texts, "cmbTaskMailDefaults");
                // The form's buttons work once it has loaded, when the subject can be typed.
                var name = ScreenDriver.Control<RadTextBox>(form, "txtName");
                driver.PumpUntil(() => Equals(department.SelectedValue, 7971) && name.Enabled);
                Assert.True(texts.Visible);
                Assert.Equal(new[] { "Welcome" }, standard.Items.Select(i => i.Text));

                // No department chosen (as when a name no department has is typed): no texts.
                department.SelectedIndex = -1;
                Assert.Empty(standard.Items);

                department.SelectedValue = 7972;
                Assert.Equal(new[] { "Offer" }, standard.Items.Select(i => i.Text));
                standard.SelectedIndex = 0;
                texts.btnInsertText1.PerformClick();
                var description = ScreenDriver.Control<elbeLix.DevHtmlEditor>(form, "txtDescription");
                Assert.Contains("Offer for Standard Text Test.", description.HtmlValue);
                Assert.Empty(driver.Messages);

                texts.btnInsertText1.PerformClick();
                Assert.Equal(new[] { "Overide existing taskdescription?" }, driver.Messages);
                Assert.Equal(2, description.GetPlainText().Split(new[] { "Offer for Standard Text Test." }, StringSplitOptions.None).Length - 1);

                name.Text = "Send the offer";
                ScreenDriver.Control<Telerik.WinControls.UI.RadButtonElement>(main, "radBtnSave").PerformClick();
                driver.PumpUntil(() => store.Query("SELECT * FROM Tasks WHERE Company = 7970", null).Rows.Count > 0);
                var saved = store.Query("SELECT * FROM Tasks WHERE Company = 7970", null).Rows.Cast<DataRow>().Single();
                Assert.Equal("Send the offer", saved["Name"]);
                Assert.Contains("Offer for Standard Text Test.", (string)saved["DescriptionText"]);
                if (!form.IsDisposed) tab.Close();
            }
        }

        /// <summary>
        /// The main window's company lookup (CompanyDetails in its "Company Lookup" pane, which
        /// the main window makes as it lays out its windows): choosing a company in the main
        /// window shows the company's contact, address and extra phone numbers; choosing a closed
        /// company in the lookup's own list shows it as closed, in red.
        /// </summary>
        [Fact]
        public void The_company_lookup_shows_the_chosen_company_and_a_closed_company_as_closed()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                Add("Companies", new { ID = 7990, WLOperatorID = wlo, Name = "Lookup Test", CVR = "79907990", ContactPerson = "Mette Hansen", AccountNumber = 7990, Email = "lookup@test.dk", Phone = "+4586799079", Street = "Harbour Road", HouseNumber = "12", PostalCode = "8000", DistrictName = "Aarhus", Country = "Denmark", Comment = "Key customer", PopupComment = "", isActive = true, Closed = (DateTime?)null });
                Add("Companies", new { ID = 7991, WLOperatorID = wlo, Name = "Closed Test", CVR = "79917991", ContactPerson = "Ole Hansen", AccountNumber = 7991, Email = "closed@test.dk", Phone = "+4586799179", Street = "Mill Lane", HouseNumber = "1", PostalCode = "8000", DistrictName = "Aarhus", Country = "Denmark", Comment = "", PopupComment = "", isActive = false, Closed = (DateTime?)new DateTime(2026, 6, 30) });
                Add("CompanyPhones", new { ID = 0, Company = 7990, Name = "Switchboard", Phone = "+4570799070" });
                var lookup = new elbeLix.Company(7990, "Lookup Test");
                var closed = new elbeLix.Company(7991, "Closed Test");
                Helper.companies = (Helper.companies ?? new List<elbeLix.Company>()).Where(c => c.Id != 7990 && c.Id != 7991).Concat(new[] { lookup, closed }).ToList();
                var main = RadMain.Instance;
                // The company drop-down and the lookup pane, made as the main window builds its window
                // (BuildUI; under Mono the main window's load does not get there).
                if (ScreenDriver.Control<ToolWindow>(main, "twCompanyDetail") == null)
                    typeof(RadMain).GetMethod("BuildCompanyDropDownAndToolWindow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                Helper.companies = Helper.companies.Where(c => c.Id != 7990 && c.Id != 7991).Concat(new[] { lookup, closed }).ToList();
                var pane = ScreenDriver.Control<ToolWindow>(main, "twCompanyDetail");
                var details = (CompanyDetails)pane.Controls[0];
                // The pane is auto-hidden in the main window, which the test host does not show: floated to be seen.
                pane.DockState = DockState.Floating;
                driver.PumpUntil(() => details.IsHandleCreated);

                var companyButton = ScreenDriver.Control<elbeLix.RibbonCompanyComboBox>(main, "radCompanyButton");
                ((elbeLix.CompanySearchControl)companyButton.DropDownControl).Companies = Helper.companies;
                companyButton.SetSelectedItem(lookup);
                var contact = ScreenDriver.Control<RadTextBox>(details, "txtCompanyContactPerson");
                driver.PumpUntil(() => contact.Text == "Mette Hansen");
                Assert.Equal(7990, Helper.company.Id);
                Assert.Equal("Harbour Road 12" + Environment.NewLine + "8000 Aarhus" + Environment.NewLine + "Denmark", ScreenDriver.Control<RadTextBox>(details, "txtCompanyAddress").Text);
                Assert.Equal("79907990", ScreenDriver.Control<RadTextBox>(details, "txtCVR").Text);
                var phones = ScreenDriver.Control<TableLayoutPanel>(details, "pnlAdditionalPhones");
                driver.PumpUntil(() => phones.Controls.Count == 1);
                var label = ScreenDriver.Control<RadLabel>(details, "lblCompanyInformation");
                Assert.Equal("Company", label.Text);

                ScreenDriver.Control<elbeLix.RadCompanyCombo>(details, "cmbCompanyInformation").SetCompany(7991);
                driver.PumpUntil(() => contact.Text == "Ole Hansen");
                Assert.Equal("This customer is closed since: " + Environment.NewLine + new DateTime(2026, 6, 30).ToShortDateString(), label.Text);
                Assert.Equal(System.Drawing.Color.Red, label.ForeColor);
                Assert.Empty(phones.Controls);
                Assert.Empty(driver.Messages);
                pane.DockState = DockState.AutoHide;
            }
        }

        /// <summary>
        /// The yes/no box (FrmMessageBox, as the company card asks about its marketing questions)
        /// shown without waiting: the button clicked reaches the close callback.
        /// </summary>
        [Fact]
        public void A_yes_no_box_not_waited_for_hands_the_answer_clicked_to_its_callback()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var answers = new List<DialogResult>();
                foreach (var button in new[] { "BtnYes", "BtnNo" })
                {
                    jalvoTra.Dialogs.FrmMessageBox.ShowYesNoBox("Marketing", "Go to the marketing tab?", "Company", modal: false, closeCallback: answers.Add);
                    var box = Application.OpenForms.OfType<jalvoTra.Dialogs.FrmMessageBox>().Single(f => f.Visible);
                    ScreenDriver.Control<RadButton>(box, button).PerformClick();
                    driver.PumpUntil(() => !box.Visible);
                }

                Assert.Equal(new[] { DialogResult.Yes, DialogResult.No }, answers.ToArray());
            }
        }
    }
}
