using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's screens as the signed-in program opens them (the form FormLoader makes for a program's
    /// FormName, or a list's ribbon class on its selected row), filled from the order service
    /// stand-in; message boxes and dialogs are answered as the user would.
    /// </summary>
    [Collection("Shell")]
    public class ScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;
        private readonly List<string> messages = new List<string>();

        /// <summary>What the user does in a dialog the screen opens; without it the dialog is cancelled.</summary>
        private Action<Form> inDialog;

        public ScreenTests(ShellFixture shell)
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

        private static IEnumerable<Control> Controls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Makes the form as FormLoader does for a program's FormName and shows it as a window of
        /// its own (as Common.OpenOrder does without a main window): under Mono the main window's
        /// load does not finish, so RadMain.OpenForm can't dock it.
        /// </summary>
        private TForm Open<TForm>(int programId, string menuName, DataRow row = null) where TForm : mdiChild
        {
            var form = (TForm)Activator.CreateInstance(typeof(TForm));
            form.Program = new MyjalvoTraSystem { ID = programId, MenuName = menuName, FormName = typeof(TForm).FullName };
            if (row != null)
            {
                // The list's selected row, as the program's grid hands it to the detail form.
                form.SelectedRow = row;
                form.SelectedRowId = (int)row["ID"];
            }
            Answering(() => { form.Show(); Pump(); return 0; });
            return form;
        }

        /// <summary>Saves an order row with the Orders columns the order screens read, typed as the database has them.</summary>
        private void AddOrder(params (string Column, object Value)[] values)
        {
            var orders = new DataTable("Orders");
            foreach (var c in "ID Company OrderTypeId OrderStatus OfferStatus Salesman CoSalesman OrderedByUserID LeadsPersonID InvoiceCompany LeasingDuration DepartmentID".Split(' ')) orders.Columns.Add(c, typeof(int));
            foreach (var c in "Adsl PortingDate Installation MobilePorting Invoicedate Created Orderdate OrderConfirmed LastEdit".Split(' ')) orders.Columns.Add(c, typeof(DateTime));
            foreach (var c in "IsContract Leasing ShouldCreateDeliveryNote".Split(' ')) orders.Columns.Add(c, typeof(bool));
            orders.Columns.Add("LeadsProvision", typeof(decimal));
            foreach (var c in "Description Notes InternalNotes DeliveryCompany DeliveryAddress DeliveryPostalCode DeliveryCounty DeliveryCountry DeliveryEmail DeliveryAtt".Split(' ')) orders.Columns.Add(c);
            var row = orders.Rows.Add();
            foreach (var (column, value) in values.Concat(new (string, object)[] { ("IsContract", false), ("Leasing", false) }).Where(v => row.IsNull(v.Item1))) row[column] = value ?? DBNull.Value;
            store.Save(orders);
        }

        private static void Pump()
        {
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        /// <summary>
        /// Runs the action; each message box it shows is recorded and answered Yes (a question) or
        /// OK; another modal dialog is handled by inDialog, or else recorded and cancelled.
        /// </summary>
        private T Answering<T>(Func<T> action)
        {
            EventHandler answer = (s, e) =>
            {
                var box = RadMessageBox.Instance;
                if (!box.Visible) return;
                messages.Add(box.MessageText);
                box.DialogResult = box.ButtonsConfiguration == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
            };
            RadMessageBox.Instance.VisibleChanged += answer; // Shown comes only the first time the box is shown
            EventHandler idle = (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is RadMessageBoxForm)).ToList())
                {
                    if (inDialog != null) { inDialog(f); continue; }
                    messages.Add("DIALOG " + f.GetType().Name + ": " + string.Join(" / ", Controls(f).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t))));
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            try { return action(); }
            finally { RadMessageBox.Instance.VisibleChanged -= answer; Application.Idle -= idle; }
        }

        [Fact]
        public void A_company_router_is_added_to_the_company_and_a_mac_address_of_another_company_is_refused()
        {
            Add("CompanyRouters", new { ID = 0, CompanyID = 9, RouterMacAddress = "aabbcc000009", Description = "Other company" });
            Helper.company = new elbeLix.Company(7068, "Routers Test");

            // A MAC typed as the user sees it (upper case, colons) that another company's router has.
            var form = Open<jalvano.frmCompanyRouters>(6801, "Company Routers");
            Find<Control>(form, "rtxtDescription").Text = "Office";
            Find<Control>(form, "rtxtMacAddress").Text = "AA:BB:CC:00:00:09";
            Assert.False(Answering(() => form.OnSave()));
            Assert.Contains(messages, m => m.Contains("Mac address already exists!") && m.Contains(": 9"));

            form = Open<jalvano.frmCompanyRouters>(6801, "Company Routers");
            Find<Control>(form, "rtxtDescription").Text = "Office";
            Find<Control>(form, "rtxtMacAddress").Text = "AA:BB:CC:00:00:68";
            Assert.True(Answering(() => form.OnSave()));

            var saved = store.Query("SELECT * FROM CompanyRouters WHERE CompanyID = 7068", null).Rows.Cast<DataRow>();
            Assert.Equal("aabbcc000068", Assert.Single(saved)["RouterMacAddress"]);
            Assert.True(form.IsDisposed); // the form closes once saved
        }

        /// <summary>A company router refused for its empty description stays open with the typed MAC address, and saves once described.</summary>
        [Fact]
        public void A_company_router_refused_on_save_stays_open_with_its_edits()
        {
            Helper.company = new elbeLix.Company(7069, "Routers Test");
            var form = Open<jalvano.frmCompanyRouters>(6801, "Company Routers");
            Find<Control>(form, "rtxtMacAddress").Text = "AA:BB:CC:00:00:69";
            Assert.False(Answering(() => form.OnSave()));
            Assert.False(form.IsDisposed);
            Assert.Equal("AA:BB:CC:00:00:69", Find<Control>(form, "rtxtMacAddress").Text);

            Find<Control>(form, "rtxtDescription").Text = "Office";
            Assert.True(Answering(() => form.OnSave()));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// A usage profile's limits (frmProfiles, opened on the profile's row): its open limits
        /// show in the grid, an edited limit is saved and reads back; a closed profile's limits
        /// are not saved.
        /// </summary>
        [Fact]
        public void A_profiles_limits_are_shown_and_an_edited_limit_is_saved_but_not_for_a_closed_profile()
        {
            Helper.company = new elbeLix.Company(7069, "Profiles Test");
            Add("Profiles", new { ID = 0, ProfileTypeID = 2, CompanyID = 7069, Name = "Sales phones", IsStandard = false, Closed = (DateTime?)null });
            Add("Profiles", new { ID = 0, ProfileTypeID = 2, CompanyID = 7069, Name = "Old phones", IsStandard = false, Closed = (DateTime?)DateTime.Today });
            var profiles = store.Query("SELECT * FROM Profiles WHERE CompanyID = 7069", null).Rows.Cast<DataRow>().ToList();
            int open = (int)profiles[0]["ID"], closed = (int)profiles[1]["ID"];
            foreach (var (id, limit) in new[] { (open, 100m), (closed, 50m), (open + 1000, 7m) })
                Add("ProfileLimits", new { ID = 0, ProfileID = id, GroupServiceCodeID = 1, Limit = limit, ActionTypeID = "1", Closed = (DateTime?)null });

            var form = Open<jalvano.frmProfiles>(6802, "Profiles", profiles[0]);
            var grid = Find<Telerik.WinControls.UI.RadGridView>(form, "rgvProfileLimits");
            var limits = (DataTable)grid.DataSource;
            Assert.Equal(100m, Assert.Single(limits.Rows.Cast<DataRow>())["Limit"]);
            limits.Rows[0]["Limit"] = 250m;
            Assert.True(form.OnSave());
            Assert.Equal(250m, store.Query("SELECT * FROM ProfileLimits WHERE ProfileID = @p", new object[] { "@p", open }).Rows[0]["Limit"]);
            form.Close();

            form = Open<jalvano.frmProfiles>(6802, "Profiles", profiles[1]);
            limits = (DataTable)Find<Telerik.WinControls.UI.RadGridView>(form, "rgvProfileLimits").DataSource;
            limits.Rows[0]["Limit"] = 999m;
            Assert.True(form.OnSave());
            Assert.Equal(50m, store.Query("SELECT * FROM ProfileLimits WHERE ProfileID = @p", new object[] { "@p", closed }).Rows[0]["Limit"]);
            form.Close();
        }

        /// <summary>
        /// The leads list's Make Appointment command (the Leads ribbon on the selected lead): the
        /// appointment dialog comes filled from the lead, and what the user confirms is saved as an
        /// appointment of the company for no order, booked on the chosen resource.
        /// </summary>
        [Fact]
        public void An_appointment_made_from_a_lead_is_filled_from_it_and_saved_on_the_chosen_resource()
        {
            Helper.company = new elbeLix.Company(7073, "Leads Test");
            Add("Resources", new { Id = 0, Name = "Sales car" });
            var resource = (int)store.Query("SELECT * FROM Resources", null).Rows.Cast<DataRow>().Last()["Id"];
            var appointments = new DataTable("Appointments");
            appointments.Columns.Add("Id", typeof(int));
            foreach (var c in new[] { "Summary", "Location", "Description" }) appointments.Columns.Add(c);
            foreach (var c in new[] { "Start", "End" }) appointments.Columns.Add(c, typeof(DateTime));
            appointments.Columns.Add("AllDayEvent", typeof(bool));
            appointments.Columns.Add("Company", typeof(int));
            appointments.Columns.Add("OrderId", typeof(int));
            store.Save(appointments); // the tables' columns, no appointment yet
            var links = new DataTable("AppointmentsResources");
            foreach (var c in new[] { "Id", "AppointmentID", "ResourceID" }) links.Columns.Add(c, typeof(int));
            store.Save(links);

            var leads = new DataTable("Leads");
            foreach (var c in new[] { "Name", "StreetName", "PostalCode", "City", "ContactPerson", "Phone" }) leads.Columns.Add(c);
            var lead = leads.Rows.Add("Bakery Hansen", "Main Street 4", "8000", "Aarhus", "Ole Hansen", "12345678");
            var list = new mdiChild();
            // The program makes its ribbon class by name (it is internal to 068).
            var ribbon = (jalvoTra.RibbonClasses.RibbonClass)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.RibbonClasses.Leads"), true);
            ribbon.RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 250, MenuName = "Leads" }, MdiChild = list };
            ribbon.SelectedRow = lead;
            inDialog = dialog => ((Button)dialog.AcceptButton).PerformClick(); // the user confirms what the dialog proposes
            Answering(() => { ribbon.OnCommand(new MyjalvoTraRibbon { Name = "MakeAppointment", Command = "MakeAppointment" }); return 0; });
            list.Dispose();

            var saved = Assert.Single(store.Query("SELECT * FROM Appointments WHERE Company = 7073", null).Rows.Cast<DataRow>());
            Assert.Equal("Bakery Hansen", saved["Summary"]);
            Assert.Equal("Main Street 4 8000 Aarhus", saved["Location"]);
            Assert.True(saved.IsNull("OrderId"));
            Assert.Equal(resource, store.Query("SELECT * FROM AppointmentsResources WHERE AppointmentID = @id", new object[] { "@id", saved["Id"] }).Rows[0]["ResourceID"]);
        }

        /// <summary>
        /// The order list's Approve command (the Orders ribbon on the selected order): an order
        /// with no order type, or a confirmed order with no sales person, is not approved.
        /// </summary>
        [Fact]
        public void Approving_an_order_needs_its_order_type_and_a_sales_person()
        {
            AddOrder(("ID", 7071), ("Company", 7070), ("OrderTypeId", 1), ("Orderdate", DateTime.Today));
            AddOrder(("ID", 7072), ("Company", 7070), ("Orderdate", DateTime.Today));
            var approve = new MyjalvoTraRibbon { Name = "Approve", Command = "approve" };
            void Approve(int id)
            {
                var list = new mdiChild();
                var orders = new jalvano.RibbonClasses.Orders
                {
                    RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 6803, MenuName = "Orders" }, MdiChild = list },
                    SelectedRow = store.Query("SELECT * FROM Orders WHERE ID = @id", new object[] { "@id", id }).Rows[0],
                };
                Answering(() => { orders.OnCommand(approve); Pump(); return 0; });
                list.Dispose();
            }

            Approve(7072);
            Assert.Equal(new[] { "Order type can not be empty!!" }, messages);

            messages.Clear();
            Approve(7071);
            Assert.Equal(new[] { "Approve?", "Sales person cannot be empty" }, messages);
            Assert.True(store.Query("SELECT * FROM Orders WHERE ID = 7071", null).Rows[0].IsNull("OrderConfirmed"));
        }
        /// <summary>
        /// An order (RFrmOrder, as Common.OpenOrder opens it on the order's id): its line shows in
        /// the grid; a delivery postcode outside Denmark is refused unless the delivery goes to
        /// Spain, and the order saved then reads back. (The stand-in gives no Danish postcodes, so
        /// every postcode counts as foreign here.)
        /// </summary>
        [Fact]
        public void An_order_shows_its_lines_refuses_a_foreign_postcode_and_is_saved()
        {
            Helper.company = new elbeLix.Company(7074, "Order Test");
            (Helper.companies ??= new List<elbeLix.Company>()).Add(Helper.company); // the companies the user may pick, as after sign-in
            Add("Companies", new { ID = 7074, Name = "Order Test", Email = "order@test.dk", WLOperatorID = 1, CompanyID = 1 }); // CompanyID: its operator's company (the stand-in joins no tables)
            store.AddRow("Products", new Dictionary<string, object> { ["ID"] = 7076, ["Name"] = "Desk phone", ["Obsolete"] = false, ["SoldByCompany"] = null, ["CreateFinancials"] = false });
            store.AddRow("OrderTypes", new Dictionary<string, object> { ["ID"] = 7077, ["Name"] = "Sale", ["WLOperatorID"] = 1, ["OrderWizardHeadID"] = null });
            Add("TaskStatus", new { Id = 0, Name = "Open" });
            Add("OfferStatus", new { ID = 2, Name = "Sent" });
            AddOrder(("ID", 7075), ("Company", 7074), ("OrderTypeId", 7077), ("OrderStatus", 1), ("OfferStatus", 2), ("LastEdit", DateTime.Today));
            OrderTasksAndEconomicReportTests.SaveOrderTasksColumns(store);
            Add("Orderlines", new { ID = 7078, OrderID = 7075, ProductID = 7076, Description = "Desk phone", Quantity = 2m, Price = 100m, Discount = 0m, isPercentageDiscount = false, MonthlyFee = 0m, MonthlyFeeDiscount = 0m, isPercentageMonthlyFeeDiscount = false, CommunicationAreaId = 0, Sort = 1, DBSalesman = 0.0, DBCoSalesman = 0.0, LastEdit = DateTime.Today });

            // The sign-in's empty column formattings arrive as null through protobuf.
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            var form = Open<jalvano.RFrmOrder>(6804, "Order", store.Query("SELECT * FROM Orders WHERE ID = 7075", null).Rows[0]);
            var grid = Find<Telerik.WinControls.UI.RadGridView>(form, "gwOrder");
            Assert.Equal("Desk phone", Assert.Single(grid.Rows).Cells["Description"].Value);
            Find<Control>(form, "txtDescription").Text = "Two desk phones";
            Find<Control>(form, "txtDeliveryPostalcode").Text = "10115";
            Find<Control>(form, "txtDeliveryCountry").Text = "Germany";
            Assert.False(Answering(() => form.OnSave()));
            Assert.Equal(new[] { "Check the zipcode, normally we do not ship outside of denmark." }, messages);
            Assert.True(store.Query("SELECT * FROM Orders WHERE ID = 7075", null).Rows[0].IsNull("Description"));

            Find<Control>(form, "txtDeliveryCountry").Text = "Spain";
            Assert.True(Answering(() => form.OnSave()));
            var saved = store.Query("SELECT * FROM Orders WHERE ID = 7075", null).Rows[0];
            Assert.Equal("Two desk phones", saved["Description"]);
            Assert.Equal("10115", saved["DeliveryPostalCode"]);
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// The delivery note the order screen makes of its scanned wares: a product scanned three
        /// times is delivered as one line of three units.
        /// </summary>
        [Fact]
        public void Scanned_wares_of_one_product_make_one_delivery_line_of_their_count()
        {
            Helper.company = new elbeLix.Company(7091, "Delivery Test");
            (Helper.companies ??= new List<elbeLix.Company>()).Add(Helper.company);
            Add("Companies", new { ID = 7091, Name = "Delivery Test", Email = "delivery@test.dk", WLOperatorID = 1, CompanyID = 1 });
            store.AddRow("Products", new Dictionary<string, object> { ["ID"] = 7093, ["Name"] = "Headset", ["Obsolete"] = false, ["SoldByCompany"] = null, ["CreateFinancials"] = false });
            store.AddRow("OrderTypes", new Dictionary<string, object> { ["ID"] = 7094, ["Name"] = "Sale", ["WLOperatorID"] = 1, ["OrderWizardHeadID"] = null });
            AddOrder(("ID", 7092), ("Company", 7091), ("OrderTypeId", 7094), ("OrderStatus", 1), ("LastEdit", DateTime.Today));
            OrderTasksAndEconomicReportTests.SaveOrderTasksColumns(store);
            Add("Orderlines", new { ID = 7095, OrderID = 7092, ProductID = 7093, Description = "Headset", Quantity = 3m, Price = 100m, Discount = 0m, isPercentageDiscount = false, MonthlyFee = 0m, MonthlyFeeDiscount = 0m, isPercentageMonthlyFeeDiscount = false, CommunicationAreaId = 0, Sort = 1, DBSalesman = 0.0, DBCoSalesman = 0.0, LastEdit = DateTime.Today });
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            var form = Open<jalvano.RFrmOrder>(6804, "Order", store.Query("SELECT * FROM Orders WHERE ID = 7092", null).Rows[0]);

            form.wares.AddRange(new[] { "1", "2", "3" }.Select(n => new global::Warehouse.Contracts.DTO.WareDTO { UniqueID = "IMEI709" + n, ProductID = 7093, LocationID = 1 }));
            form.ShouldCreateDeliveryNote = true;
            Answering(() => { form.CreateNewDeliveryNote(false); return 0; });
            for (int i = 0; i < 200 && form.wares.Count > 0; i++) Pump(); // the wares are cleared once the note is made

            var note = Assert.Single(shell.StandIn.Stored("/warehouse/api/office/DeliveryNotes/CreateDeliveryNote"), n => (int)n["OrderId"] == 7092);
            Assert.Equal(3, note["Details"].AsArray().Count);
            var line = Assert.Single(note["Lines"].AsArray());
            Assert.Equal(3, (int)line["Quantity"]);
            Assert.Equal(7095, (int)line["OrderLineId"]);
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// The order list's Confirm command (the Orders ribbon on the selected order) on an order
        /// that makes a delivery note: the warehouse location the user picks in the dialog is the
        /// note's location.
        /// </summary>
        [Fact]
        public void Confirming_an_order_sends_its_delivery_note_from_the_location_picked()
        {
            shell.StandIn.Seed("/warehouse/api/office/Location", new { id = 7096, name = "Store 7096" }, new { id = 7097, name = "Van 7097" });
            AddOrder(("ID", 7098), ("Company", 7070), ("OrderTypeId", 1), ("ShouldCreateDeliveryNote", true));
            Add("Orderlines", new { ID = 7099, OrderID = 7098, ProductID = 7093, Quantity = 1m, Price = 100m, Discount = 0m, isPercentageDiscount = false, MonthlyFee = 0m, MonthlyFeeDiscount = 0m, isPercentageMonthlyFeeDiscount = false });
            var list = new mdiChild();
            var orders = new jalvano.RibbonClasses.Orders
            {
                RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 6803, MenuName = "Orders" }, MdiChild = list },
                SelectedRow = store.Query("SELECT * FROM Orders WHERE ID = 7098", null).Rows[0],
            };
            inDialog = dialog =>
            {
                Find<Telerik.WinControls.UI.RadDropDownList>(dialog, "iRadDropDownList1").SelectedIndex = 1; // the van
                Find<Telerik.WinControls.UI.RadButton>(dialog, "radButton1").PerformClick();
            };
            List<System.Text.Json.Nodes.JsonObject> Notes() => shell.StandIn.Stored("/warehouse/api/office/DeliveryNotes/CreateDeliveryNote").Where(n => (int)n["OrderId"] == 7098).ToList();
            Answering(() => { orders.OnCommand(new MyjalvoTraRibbon { Name = "Confirm", Command = "confirm" }); for (int i = 0; i < 200 && Notes().Count == 0; i++) Pump(); return 0; });
            list.Dispose();

            Assert.Equal(7097, (int)Assert.Single(Notes())["LocationId"]);
        }

        /// <summary>
        /// A company's signature (frmCompanySignature, opened on its row): its text and type show;
        /// a type typed that is not in the list is refused, one picked from the list is saved with
        /// the edited text.
        /// </summary>
        [Fact]
        public void A_signature_is_shown_and_saved_with_a_type_from_the_list_only()
        {
            Helper.company = new elbeLix.Company(7080, "Signature Test");
            Add("CompanySignatureTypes", new { Id = 7081, Name = "Mail" });
            Add("CompanySignatureTypes", new { Id = 7082, Name = "Invoice" });
            Add("CompanySignatures", new { ID = 7083, WLOperatorId = 1, Company = 7080, SignatureType = 7081, SignatureText = "Best regards", IsHtml = false, CreatedUser = "anna" });
            var signature = store.Query("SELECT * FROM CompanySignatures WHERE ID = 7083", null).Rows[0];

            var form = Open<jalvano.frmCompanySignature>(6805, "Signature", signature);
            var type = Find<Telerik.WinControls.UI.RadDropDownList>(form, "cmbSignaturetype");
            var text = Find<elbeLix.DevHtmlEditor>(form, "devHtmlEditorSignaturetext");
            Assert.Equal("Mail", type.Text);
            Assert.Equal("Best regards", text.Text);
            Assert.Equal("anna", Find<Control>(form, "txtCreatedUser").Text);

            type.SelectedIndex = -1;
            type.Text = "Letter";
            text.Text = "Kind regards";
            Assert.False(form.OnSave());
            Assert.Equal("<Signaturetype not valid, select from the list!>", ScreenDriver.Control<ErrorProvider>(form, "ErrProvider").GetError(type));
            Assert.Equal("Best regards", store.Query("SELECT * FROM CompanySignatures WHERE ID = 7083", null).Rows[0]["SignatureText"]);

            type.SelectedValue = 7082;
            Assert.True(form.OnSave());
            var saved = store.Query("SELECT * FROM CompanySignatures WHERE ID = 7083", null).Rows[0];
            Assert.Equal(7082, saved["SignatureType"]);
            Assert.Equal("Kind regards", saved["SignatureText"]);
            Assert.True(form.IsDisposed);
        }

        /// <summary>The order wizard (rFrmOrderWizard, as the order screen opens it) moved to its first step, once that step's answers are made.</summary>
        private jalvano.rFrmOrderWizard WizardAtFirstStep(ScreenDriver driver, int head)
        {
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0]; // as the order tests above
            var wizard = new jalvano.rFrmOrderWizard { OrderWizardId = head, ParentErpId = 6804 };
            wizard.Show();
            wizard.radWizard1.NextButton.PerformClick();
            driver.PumpUntil(() => wizard.hPages.ContainsKey(0));
            return wizard;
        }

        /// <summary>
        /// The order wizard's product step takes the product's sale price from the price service:
        /// its monthly fee, fee discount and their flags go into their own columns.
        /// </summary>
        [Fact]
        public void An_order_wizard_product_step_keeps_the_priced_fee_and_discounts_in_their_columns()
        {
            Helper.company = new elbeLix.Company(8640, "Wizard Test");
            store.AddRow("Products", new Dictionary<string, object> { ["ID"] = 8641, ["Name"] = "Router", ["Description"] = "Router", ["ProductGroupID"] = 8642, ["SoldByCompany"] = null, ["WLOperatorID"] = Helper.loginResult.System.WLOperatorId, ["Obsolete"] = false });
            Add("OrderWizard", new { ID = 8643, OrderWizardHeadsID = 8644, OrderBy = 1, Name = "Router", Question = "Which router?", ProductID = 8641, ProductGroupID = 8642, Number = 2, IsDiscountPerQuantity = true, WLOperatorID = Helper.loginResult.System.WLOperatorId });
            Add("OrderWizardDefaultAnswers", new { ID = 8645, OrderWizardID = 8643, Answer = "Standard" });
            shell.StandIn.Seed("/office/saleprices/v1/Prices/" + Helper.WLOperatorID + "/8640/Products",
                new { id = 8641, salespriceReferenceTableReferenceID = 8641, price = 90m, discount = 5m, isPercentageDiscount = true, monthlyFee = 49m, monthlyFeeDiscount = 10m, isPercentageMonthlyFeeDiscount = false });

            using (var driver = new ScreenDriver(shell))
            {
                var wizard = WizardAtFirstStep(driver, 8644);
                var line = Assert.Single(wizard.hPages[0].Rows.Cast<DataRow>());
                Assert.Equal(new object[] { 8641, 90m, 2, 5m, true, 49m, 10m, false, true },
                    new[] { "Product", "Price", "Quantity", "Discount", "IsPercentageDiscount", "MonthlyFee", "MonthlyFeeDiscount", "IsPercentageMonthlyFeeDiscount", "IsDiscountPerQuantity" }.Select(c => line[c]));
                wizard.Close();
            }
        }

        /// <summary>
        /// A product step whose product has no sale price takes its discounts from the wizard's
        /// step: the fee discount and its flag go into their own columns, the monthly fee stays empty.
        /// </summary>
        [Fact]
        public void An_order_wizard_step_without_a_sale_price_keeps_the_steps_discounts_in_their_columns()
        {
            Helper.company = new elbeLix.Company(8650, "Wizard Test");
            store.AddRow("Products", new Dictionary<string, object> { ["ID"] = 8651, ["Name"] = "Switch", ["Description"] = "Switch", ["ProductGroupID"] = 8652, ["SoldByCompany"] = null, ["WLOperatorID"] = Helper.loginResult.System.WLOperatorId, ["Obsolete"] = false });
            Add("OrderWizard", new { ID = 8653, OrderWizardHeadsID = 8654, OrderBy = 1, Name = "Switch", Question = "Which switch?", ProductID = 8651, ProductGroupID = 8652, Number = 3, IsDiscountPerQuantity = true, Discount = 5m, IsPercentageDiscount = true, MonthlyFeeDiscount = 10m, IsPercentageMonthlyFeeDiscount = false, WLOperatorID = Helper.loginResult.System.WLOperatorId });
            Add("OrderWizardDefaultAnswers", new { ID = 8655, OrderWizardID = 8653, Answer = "Standard" });
            shell.StandIn.Seed("/office/saleprices/v1/Prices/" + Helper.WLOperatorID + "/8650/Products", new { id = 8659, salespriceReferenceTableReferenceID = 8659, price = 1m }); // another product's price

            using (var driver = new ScreenDriver(shell))
            {
                var wizard = WizardAtFirstStep(driver, 8654);
                var line = Assert.Single(wizard.hPages[0].Rows.Cast<DataRow>());
                Assert.Equal(new object[] { 8651, 3, 5m, true, DBNull.Value, 10m, false, true },
                    new[] { "Product", "Quantity", "Discount", "IsPercentageDiscount", "MonthlyFee", "MonthlyFeeDiscount", "IsPercentageMonthlyFeeDiscount", "IsDiscountPerQuantity" }.Select(c => line[c]));
                wizard.Close();
            }
        }

        /// <summary>A mandatory text step left empty keeps the wizard on it with the warning; once answered, Next moves on.</summary>
        [Fact]
        public void An_order_wizard_mandatory_step_left_empty_keeps_the_wizard_on_it()
        {
            Helper.company = new elbeLix.Company(8660, "Wizard Test");
            Add("OrderWizard", new { ID = 8661, OrderWizardHeadsID = 8664, OrderBy = 1, Name = "Address", Question = "Where?", ProductID = (int?)null, IsMandatory = true, WLOperatorID = Helper.loginResult.System.WLOperatorId });
            Add("OrderWizard", new { ID = 8662, OrderWizardHeadsID = 8664, OrderBy = 2, Name = "Notes", Question = "Notes?", ProductID = (int?)null, IsMandatory = false, WLOperatorID = Helper.loginResult.System.WLOperatorId });

            using (var driver = new ScreenDriver(shell))
            {
                var wizard = WizardAtFirstStep(driver, 8664);
                wizard.radWizard1.NextButton.PerformClick();
                Assert.Equal("1 / 2", wizard.radWizard1.HelpButton.Text);
                Assert.StartsWith("Address (", wizard.radWizard1.SelectedPage.Title);

                Find<Control>(wizard, "txtDescription").Text = "Main street 1";
                wizard.radWizard1.NextButton.PerformClick();
                Assert.Equal(("2 / 2", "Notes"), (wizard.radWizard1.HelpButton.Text, wizard.radWizard1.SelectedPage.Title));
                Assert.Equal("Main street 1", wizard.hPages[0].Rows[0]["Comment"]);
                wizard.Close();
            }
        }

        /// <summary>
        /// The mobile usage pivot (frmPivotTableV2): the company's invoiced mobile lines are
        /// grouped by subscription or usage, company, number and service code with their sales
        /// and cost sums; a from-period set after the to-period takes the to-period along.
        /// </summary>
        [Fact]
        public void The_mobile_pivot_sums_the_lines_by_number_and_a_period_cant_end_before_it_starts()
        {
            Helper.company = new elbeLix.Company(7084, "Pivot Test");
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The columns as the screen's query gives them (the stand-in joins no tables: Name is the company's).
            foreach (var (number, code, abonnement, invoice, cost) in new[] { ("20304050", "Data", "Forbrug", 30m, 10m), ("20304050", "Data", "Forbrug", 20m, 5m), ("20304050", "Mobil", "Abonnementer", 99m, 60m), ("20304051", "Data", "Forbrug", 7m, 1m) })
                Add("CDRInvoiceMobile", new { ID = 0, Company = 7084, Name = "Pivot Test", WLOperatorID = Helper.loginResult.System.WLOperatorId, Period = month, MSISDN = number, Duration = 1000m, Servicecode = code, Abonnement = abonnement, InvoiceAmount = invoice, CostAmount = cost, Profit = invoice - cost, IPNCost = 0m, ServiceCodeID = 1 });

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open<jalvano.frmPivotTableV2>(6806, "Mobile pivot");
                var status = ScreenDriver.Control<ToolStripLabel>(form, "toolStripLabel2");
                driver.PumpUntil(() => status.Text.StartsWith("Idle after"));
                // The pivot as shown: a row per subscription or usage, company, number and service code.
                var table = ScreenDriver.Control<Telerik.WinControls.UI.RadPivotGrid>(form, "radPivotGrid1").Controls.OfType<DataGridView>().Single();
                string Sum(string number, string code, string aggregate) => (string)table.Rows.Cast<DataGridViewRow>()
                    .Single(r => (string)r.Cells[2].Value == number && (string)r.Cells[3].Value == code)
                    .Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.HeaderText.EndsWith("Total" + aggregate)).Value;
                Assert.Equal(3, table.Rows.Count);
                Assert.Equal(("50", "15", "35"), (Sum("20304050", "Data", "Salgspris"), Sum("20304050", "Data", "Kostpris"), Sum("20304050", "Data", "DB")));
                Assert.Equal("99", Sum("20304050", "Mobil", "Salgspris"));
                Assert.Equal("Abonnementer", table.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[3].Value == "Mobil").Cells[0].Value);
                Assert.Equal("7", Sum("20304051", "Data", "Salgspris"));

                // A from-period after the to-period takes the to-period along (it can't end before it starts).
                Find<CheckBox>(form, "checkBox2").Checked = true; // From/To Period
                Find<Telerik.WinControls.UI.RadDateTimePicker>(form, "radDateTimePicker1").Value = month.AddMonths(1).AddDays(9);
                Assert.Equal(month.AddMonths(1), Find<Telerik.WinControls.UI.RadDateTimePicker>(form, "radDateTimePicker2").Value);
                Assert.True(Find<Control>(form, "radButton1").Enabled);
                form.Close();
            }
        }

        /// <summary>
        /// The company card (frmCompany, opened on the company's row): it shows the company and
        /// its trade from the marketing service; an invalid email is refused, and the edited
        /// contact is saved and its marketing information sent (with no trade code once the trade
        /// code is cleared).
        /// </summary>
        [Fact]
        public void The_company_card_shows_the_company_refuses_an_invalid_email_and_saves_the_contact()
        {
            if (store.Query("SELECT * FROM Employees WHERE ID = @id", new object[] { "@id", Helper.loginResult.UserLogin.ID }).Rows.Count == 0)
            {
                // The user's employee row under the ID the stand-in's sign-in gives (it gives none: 0), in the user's company as every employee is.
                var employee = store.AddRow("Employees", new Dictionary<string, object> { ["ID"] = 0, ["DepartmentID"] = 1, ["Company"] = Helper.loginResult.UserLogin.Company });
                store.Execute("UPDATE Employees SET ID = @login WHERE ID = @id", new object[] { "@login", Helper.loginResult.UserLogin.ID, "@id", employee["ID"] });
            }
            // The sign-in cached the user's department before the row was there: it is read again.
            ((IDictionary<string, DataTable>)typeof(MDIMain).GetField("hCatched", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Remove("employeedepartment");
            // The company's row with the columns the card reads and writes, typed as the database has them.
            var companies = new DataTable("Companies");
            foreach (var c in "ID WLOperatorID SalespersonID CoSalespersonID CountryID TimeZoneID Server CompanyGroupID CompanyChainID AccountNumber".Split(' ')) companies.Columns.Add(c, typeof(int));
            foreach (var c in "isActive Review NoVATEU NoEmailInfo NoServiceCalls ValidateAddress UsesEnreachContact".Split(' ')) companies.Columns.Add(c, typeof(bool));
            foreach (var c in "ReviewDate OpstartEndDate Closed".Split(' ')) companies.Columns.Add(c, typeof(DateTime));
            foreach (var c in "Name CVR CVRPNo ContactPerson Email InvoiceEmail Phone BankAccount CreditRating Country Street HouseNumber PostalCode DistrictName StreetCode MunicipalityCode Comment PopupComment EAN InvoiceText Language DeliveryAddress DeliveryPostalCode DeliveryCounty DeliveryCountry DeliveryEmail DeliveryAtt".Split(' ')) companies.Columns.Add(c);
            int wlo = Helper.loginResult.System.WLOperatorId;
            var company = companies.Rows.Add();
            foreach (var (column, value) in new (string, object)[] { ("ID", 7090), ("WLOperatorID", wlo), ("Name", "Card Test"), ("CVR", "12345678"), ("ContactPerson", "Ole Hansen"), ("Email", "card@test.dk"), ("InvoiceEmail", "invoice@test.dk"), ("AccountNumber", 7090), ("Phone", "+4586123456"), ("Country", "Denmark"), ("Street", "Main Street"), ("HouseNumber", "4"), ("PostalCode", "8000"), ("DistrictName", "Aarhus"), ("ValidateAddress", false), ("isActive", true) })
                company[column] = value;
            store.Save(companies);
            shell.StandIn.Seed("/office/MarketingService/v1/Leads/TradeList", new { tradeCode = "107100", name = "Bakeries", level = 1 }, new { tradeCode = "999999", name = "Unknown", level = 1 });
            shell.StandIn.Seed("/office/MarketingService/v1/Leads/GetCustomerInformation", new { companyID = 7090, validCompany = true, tradeCode = "107100", isOutboundCustomer = true });
            shell.StandIn.Seed("/office/Companies/v1/CompanyTransfer/" + wlo, new { wlOperatorID = wlo, companyID = 7090, transfer = false });
            shell.StandIn.Seed("/economic/api/Company/" + wlo + "/7090", new { companyId = 7090 });
            var system = Helper.loginResult.System.ipnordicSystemData; // the stand-in's sign-in gives no ShowServerField
            if (!system.Columns.Contains("ShowServerField")) system.Columns.Add("ShowServerField", typeof(bool)).DefaultValue = false;
            system.Rows[0]["ShowServerField"] = false;
            Helper.CurrentEmployeeFunctions.Add(EmployeeFunctions.ShowEconomicCustomerWin); // the right to save customers to e-conomic
            try
            {
                using (var driver = new ScreenDriver(shell))
                {
                    var form = Open<jalvano.frmCompany>(6807, "Company", store.Query("SELECT * FROM Companies WHERE ID = 7090", null).Rows[0]);
                    driver.PumpUntil(() => ScreenDriver.Control<bool>(form, "finishedLoading"));
                    Assert.Empty(driver.Messages);
                    Assert.Equal("Ole Hansen", Find<Control>(form, "txtContact").Text);
                    Assert.Equal("Bakeries", Find<Control>(form, "tradeNameDropDown").Text);
                    Find<Telerik.WinControls.UI.RadDropDownList>(form, "tradeNameDropDown").SelectedIndex = 1; // the trade's code follows its name
                    Assert.Equal("999999", Find<Control>(form, "tradeCodeDropDown").Text);

                    Find<Control>(form, "txtEmail").Text = "card(at)test.dk";
                    Find<Control>(form, "txtContact").Text = "Mette Hansen";
                    Assert.False(Answering(() => form.OnSave()));
                    Assert.Equal("Invalid email address!", Assert.Single(messages).Trim());
                    Assert.Equal("Ole Hansen", store.Query("SELECT * FROM Companies WHERE ID = 7090", null).Rows[0]["ContactPerson"]);

                    messages.Clear();
                    Find<Control>(form, "txtEmail").Text = "card@test.dk";
                    Assert.True(Answering(() => form.OnSave()));
                    Assert.Empty(messages);
                    Assert.Equal("Mette Hansen", store.Query("SELECT * FROM Companies WHERE ID = 7090", null).Rows[0]["ContactPerson"]);
                    var marketing = Assert.Single(shell.StandIn.Stored("/office/MarketingService/v1/Leads/UpdateCustomerInformation"), i => (int)i["CompanyID"] == 7090);
                    Assert.Equal(("999999", true), ((string)marketing["TradeCode"], (bool)marketing["IsOutboundCustomer"]));
                    Assert.True(form.IsDisposed); // the card closes once saved

                    // Opened again and saved with the trade code cleared: it is saved, with no trade code sent.
                    form = Open<jalvano.frmCompany>(6807, "Company", store.Query("SELECT * FROM Companies WHERE ID = 7090", null).Rows[0]);
                    driver.PumpUntil(() => ScreenDriver.Control<bool>(form, "finishedLoading"));
                    Find<Telerik.WinControls.UI.RadDropDownList>(form, "tradeCodeDropDown").SelectedIndex = -1;
                    Assert.True(Answering(() => form.OnSave()));
                    Assert.Null((string)shell.StandIn.Stored("/office/MarketingService/v1/Leads/UpdateCustomerInformation").Last(i => (int)i["CompanyID"] == 7090)["TradeCode"]);
                }
            }
            finally { Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.ShowEconomicCustomerWin); }
        }

        /// <summary>
        /// The leads follow-up (frmLeadsFollowUp): on opening it lists the marketing service's
        /// leads since the default cutoff (1 January last year), and fetches another cutoff's
        /// leads; a reminder task with no name (and no template) is refused.
        /// </summary>
        [Fact]
        public void The_leads_follow_up_lists_the_leads_since_the_cutoff_and_refuses_a_task_without_a_name()
        {
            var cutoff = new DateTime(DateTime.Now.Year - 1, 1, 1);
            string Leads(DateTime date) => "/apiprod/api/Marketing/Leads/v1/GetLeads/" + Helper.WLOperatorID + "/" + date.ToString("yyyy-MM-dd");
            shell.StandIn.Seed(Leads(cutoff), new { id = 7101 }, new { id = 7102 });
            shell.StandIn.Seed(Leads(DateTime.Today), new { id = 7103 });

            using (var driver = new ScreenDriver(shell))
            {
                var form = Open<jalvano.frmLeadsFollowUp>(6808, "Leads follow-up");
                var grid = Find<Telerik.WinControls.UI.RadGridView>(form, "dataGridViewLeads");
                var fetch = Find<Button>(form, "buttonFetchLeads");
                driver.PumpUntil(() => grid.Rows.Count > 0 && fetch.Enabled);
                Assert.Equal(new object[] { 7101, 7102 }, grid.Rows.Select(r => r.Cells["ID"].Value));

                Find<DateTimePicker>(form, "datepickerCutoff").Value = DateTime.Today;
                fetch.PerformClick();
                driver.PumpUntil(() => fetch.Enabled);
                Assert.Equal(new object[] { 7103 }, grid.Rows.Select(r => r.Cells["ID"].Value));

                Find<CheckBox>(form, "checkBoxUseTemplate").Checked = false;
                Find<Control>(form, "txtBoxName").Text = "";
                Find<Button>(form, "createReminderTask").PerformClick();
                driver.PumpUntil(() => driver.Messages.Count > 0);
                Assert.Equal(new[] { "Task description cannot be empty!" }, driver.Messages);
                Assert.Empty(shell.StandIn.Stored("/apiprod/api/Marketing/Leads/v1/CreateFollowUpTask/" + Helper.WLOperatorID + "/" + DateTime.Today.ToString("yyyy-MM-dd")));
                Assert.Equal(1, grid.Rows.Count);
                form.Close();
            }
        }
    
        /// <summary>
        /// Several SIM cards (frmMultiSimCard): a number is added with the company's mobile order
        /// and an ICC of the chosen network operator, and saved it is created as a mobile from the
        /// company's template and linked to the order; an ICC of another operator is refused.
        /// </summary>
        [Fact]
        public void Sim_cards_are_added_and_created_as_mobiles_on_the_order_but_an_icc_of_another_operator_is_refused()
        {
            Helper.company = new elbeLix.Company(7110, "Sim Test");
            int wlo = Helper.loginResult.System.WLOperatorId;
            Add("Subscriptions", new { AbbType = 700, Name = "Mobile basic", WLOperatorID = wlo, isClosed = false });
            AddOrder(("ID", 7111), ("Company", 7110), ("Orderdate", DateTime.Today));
            const string telia = "89450000000000007110", other = "89450000000000007111";
            Add("SIMCards", new { ID = 0, ICC = telia, PIN1 = "1234", PUK1 = "1", PIN2 = "1", PUK2 = "1", MobileNetworkOperatorId = (int)Mobiles.Contracts.Enums.NetworkOperator.Telia });
            Add("SIMCards", new { ID = 0, ICC = other, PIN1 = "1234", PUK1 = "1", PIN2 = "1", PUK2 = "1", MobileNetworkOperatorId = (int)Mobiles.Contracts.Enums.NetworkOperator.SYSAZA });
            var links = new DataTable("MobileNumbers_Orders");
            foreach (var c in "ID WLOperatorID Company MobileId OrderID".Split(' ')) links.Columns.Add(c, typeof(int));
            links.Columns.Add("MobileNumber");
            store.Save(links); // the table's columns, no link yet
            // The company's mobile template, read by company (its own key) and operator.
            // The number is free in the number register (read by the number in the query).
            shell.StandIn.Seed("/numbercentral/api/number/GetNumberInfo", new { msisdn = 20307110, number = new { numberStatus = (int)global::NumberCentral.Contracts.Enums.NumberStatus.Free } });
            shell.StandIn.Seed("/mobiles/api/Mobiles/new", new { companyId = 7110, company = 7110, invoice = new { }, porting = new { }, cards = new[] { new { relatedTo = "PrimaryCard", type = 0 } } });

            var form = Open<jalvano.frmMultiSimCard>(6809, "Multi SIM");
            Find<Telerik.WinControls.UI.RadDropDownList>(form, "rddlNetworkOperator").SelectedValue = (int)Mobiles.Contracts.Enums.NetworkOperator.Telia;
            var order = Find<Telerik.WinControls.UI.RadDropDownList>(form, "dropDownOrderID");
            order.SelectedIndex = order.Items.IndexOf(order.Items.Single(i => i.Text == "7111"));
            var mobile = Find<Control>(form, "txtMobile");
            var icc = Find<Control>(form, "txtICC");
            void Enter() => Answering(() => { typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(mobile, new object[] { new KeyEventArgs(Keys.Enter) }); return 0; });
            mobile.Text = "20307110";
            icc.Text = other;
            Enter();
            Assert.Equal(new[] { "ICC belongs to another Network Operator." }, messages);
            var grid = Find<Telerik.WinControls.UI.RadGridView>(form, "rgMobile");
            Assert.Empty(grid.Rows);

            messages.Clear();
            icc.Text = telia;
            Enter();
            Assert.Empty(messages);
            Assert.Equal("20307110", Assert.Single(grid.Rows).Cells["Mobile"].Value);
            Assert.True(Answering(() => form.OnSave()));
            Assert.Equal(new[] { "All mobiles were saved successfully.\n" }, messages);
            var created = Assert.Single(shell.StandIn.Stored("/mobiles/api/Mobiles"), m => (string)m["MobileNumber"] == "20307110");
            Assert.Equal(telia, (string)created["Cards"][0]["ICC"]);
            var link = Assert.Single(store.Query("SELECT * FROM MobileNumbers_Orders WHERE Company = 7110", null).Rows.Cast<DataRow>());
            Assert.Equal((7111, "20307110", (int)(long)created["Id"]), ((int)link["OrderID"], (string)link["MobileNumber"], (int)link["MobileId"]));
            form.Close();
        }
    
        /// <summary>
        /// The employee card (frmEmployee, opened on the employee's row): it shows the employee
        /// with the task setup; an invalid email is refused, and the edited employee and task
        /// setup are saved.
        /// </summary>
        [Fact]
        public void The_employee_card_shows_the_employee_refuses_an_invalid_email_and_saves_the_edits()
        {
            Helper.company = new elbeLix.Company(7120, "Employee Test");
            // The tables the card reads, with their columns typed as the database has them (a row's columns join a table kept already).
            void Table(string name, string ints, string bools = "", string dates = "", string texts = "", object row = null)
            {
                var table = new DataTable(name);
                foreach (var (names, type) in new[] { (ints, typeof(int)), (bools, typeof(bool)), (dates, typeof(DateTime)), (texts, typeof(string)) })
                    foreach (var c in names.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) table.Columns.Add(c, type);
                if (row != null)
                {
                    var added = table.Rows.Add();
                    foreach (var p in row.GetType().GetProperties()) added[p.Name] = p.GetValue(row);
                }
                store.Save(table);
            }
            Table("Employees", "ID Company DepartmentID AccessLevelID", "SynchronizeCalendar ReadOnlyAccess OnCallShowPopUp AllowMinsideAccess", "LastLogin Birthday Closed",
                "Name PrivateMobile Address Phone PostalCode Jobtitle EmailAddress City Extension PrivatePhone ExtensionIP MetaData Login Password",
                new { ID = 7121, Company = 7120, Name = "Ole Hansen", Login = "ole", EmailAddress = "ole@test.dk", Jobtitle = "Sales", AccessLevelID = 3, ReadOnlyAccess = false, AllowMinsideAccess = true });
            Table("TaskSetups", "ID EmployeeID TaskGroupID", "NoTaskEmail AutoCloseOnSave GroupEmployee", texts: "SenderForTask",
                row: new { EmployeeID = 7121, SenderForTask = "sales@test.dk", NoTaskEmail = true, AutoCloseOnSave = false, GroupEmployee = false });
            Table("Employee_CompanyLocations", "ID WLOperatorID Company EmployeeID CompanyLocationID");
            foreach (var (followers, followed) in new[] { ("Task", "Employee"), ("TaskGroup", "TaskGroup"), ("Firma", "Firma") }) Table("Employee" + followers + "Followers", "ID EmployeeID Followed" + followed + "ID");

            shell.StandIn.Seed("/identity/api/role/RolesAndFunctions", new { roles = new object[0], functions = new object[0] }); // read by the card's role panel
            var form = Open<jalvano.frmEmployee>(6810, "Employees", store.Query("SELECT * FROM Employees WHERE ID = 7121", null).Rows[0]);
            Control Field(string name) => ScreenDriver.Control<Control>(form, name); // the card's pages keep their controls
            Assert.Empty(messages);
            Assert.Equal(("Ole Hansen", "ole", "sales@test.dk"), (Field("txtName").Text, Field("txtLogin").Text, Field("txtSenderForTask").Text));

            Field("txtName").Text = "Ole B. Hansen";
            Field("txtEmailAddress").Text = "ole(at)test.dk";
            Assert.False(Answering(() => form.OnSave()));
            Assert.Equal("<Email Address not valid!>", Assert.Single(messages).Trim());
            Assert.Equal("Ole Hansen", store.Query("SELECT * FROM Employees WHERE ID = 7121", null).Rows[0]["Name"]);

            messages.Clear();
            Field("txtEmailAddress").Text = "ole.hansen@test.dk";
            Field("txtSenderForTask").Text = "tasks@test.dk";
            Assert.True(Answering(() => form.OnSave()));
            Assert.Empty(messages);
            var saved = store.Query("SELECT * FROM Employees WHERE ID = 7121", null).Rows[0];
            Assert.Equal(("Ole B. Hansen", "ole.hansen@test.dk", "ole"), ((string)saved["Name"], (string)saved["EmailAddress"], (string)saved["Login"]));
            Assert.Equal("tasks@test.dk", store.Query("SELECT * FROM TaskSetups WHERE EmployeeID = 7121", null).Rows[0]["SenderForTask"]);
            var user = Assert.Single(shell.StandIn.Stored("/identity/api/Identity/UpdateUser"), u => (int)u["employeeID"] == 7121);
            Assert.Equal(("ole", "ole.hansen@test.dk"), ((string)user["username"], (string)user["emailaddress"]));
            Assert.True(form.IsDisposed); // the card closes once saved
        }
    }
}
