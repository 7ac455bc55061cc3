using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// Dialogs that screens open: a widget's parameters (frmWidgetParameters) from the program
    /// definition (frmRadJalvoTra), its rows from the order service stand-in; the white labels an
    /// employee is copied to (FrmCopyEmployeeWL) from the employee card (068's frmEmployee), the
    /// white labels and the copy from the REST services' stand-in.
    /// </summary>
    [Collection("Shell")]
    public class WidgetAndEmployeeScreenTests
    {
        private const string ResetPath = "/identity/api/Identity/SendScheduledPasswordResetTokens";
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public WidgetAndEmployeeScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>Saves a table of the given columns ("Name:type", text when untyped) and rows to the stand-in.</summary>
        private void Save(string table, string columns, params object[][] rows)
        {
            var data = new DataTable(table);
            foreach (var column in columns.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split(':')))
                data.Columns.Add(column[0], column.Length == 1 ? typeof(string) : column[1] == "int" ? typeof(int) : column[1] == "bool" ? typeof(bool) : column[1] == "bytes" ? typeof(byte[]) : typeof(DateTime));
            foreach (var row in rows) data.Rows.Add(row);
            store.Save(data);
        }

        /// <summary>
        /// A widget's parameters (frmWidgetParameters), opened by a double click on the widget in
        /// the definition of a program (frmRadJalvoTra, opened as the program tree's "Program
        /// definition" opens it): the saved value shows; an emptied value is refused and the dialog
        /// stays open; the value typed then is saved with the program's widget when the definition
        /// is saved.
        /// </summary>
        [Fact]
        public void A_widgets_parameter_is_saved_with_the_program_and_an_empty_one_is_refused()
        {
            const int programId = 7902;
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7900, "Widget Test");
                Save("jalvoTraMenus", "ID:int Name", new object[] { 7901, "Widget Test Menu" });
                Save("CommandTypes", "ID:int Name", new object[] { 7904, "Widget Test Type" });
                Save("WLOperators", "ID:int Name", new object[] { 7903, "Widget Test Operator" });
                var flags = "PivotTable ReadOnly AllowToDelete MenuSplitBefore SearchBox HideComboxesInRibbbon NoCompanyFilter NoWhiteLabelFilter ShowIDs ShowDialog PressF5ToRefresh DateControlAutoRefresh CloseOnCompanyChange GotoNewRowAfterRowAdded EnableActionRibbon".Split(' ');
                var numbers = "MenuPosition ChildTableID ExtensionStartNo SelectTop FriendjalvoTra DefaultTimeout DefaultStartDateForm DateControlType FriendjalvoTraOptions".Split(' ');
                var texts = "ChildTableColumn ParentTableColumn ShortCutKey VisibleColumnsList HiddenColumns ReadOnlyColumns GroupbyColumns EditableColumns Filter clsName FormName ProgramParameter WpfViewModel SQLforSelect RibbonGroupIds Database Description AttachedFileTableName AttachedFileSQL HtmlColumns CreatedUser LasteditUser".Split(' ');
                Save("jalvoTra", "ID:int MenuName MenuID:int SQLName CommandType:int Image:bytes Created:date Lastedit:date "
                    + string.Join(" ", flags.Select(f => f + ":bool").Concat(numbers.Select(n => n + ":int")).Concat(texts)),
                    new object[] { programId, "Widget Test Program", 7901, "WidgetTests", 7904, null, null, null }
                        .Concat(flags.Select(f => (object)false)).Concat(numbers.Select(n => (object)null)).Concat(texts.Select(t => (object)null)).ToArray());
                Save("jalvoTra_AccessLevel", "ID:int jalvoTraID:int AccessLevelID:int");
                Save("WLOperator_ERPPrograms", "ID:int jalvoTraID:int WLOperatorID:int", new object[] { 0, programId, 7903 });
                // The program's closed-employee filter (widget 2 of the main window) with its saved parameter.
                Save("jalvoTraWidgets", "ID:int jalvoTraID:int WidgetControlID:int Parameter", new object[] { 0, programId, 2, "{\"IncludeClosed\":\"false\"}" });
                // The sign-in's program entry of the definition screen.
                Helper.loginResult.jalvoTras = Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0];
                if (!Helper.loginResult.jalvoTras.Any(p => p.FormName == "frmRadJalvoTra"))
                    Helper.loginResult.jalvoTras = Helper.loginResult.jalvoTras.Append(new MyjalvoTraSystem { ID = 7906, MenuName = "Program definition", SQLName = "jalvoTra", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "frmRadJalvoTra" }).ToArray();
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);

                // As the program tree's "Program definition" opens the definition of the chosen program.
                var definition = Helper.loginResult.jalvoTras.Where(x => x.FormName == "frmRadJalvoTra").SingleOrDefault();
                var form = new frmRadJalvoTra { SelectedRowId = programId };
                main.OpenProgram(definition, form, null, null, null);
                driver.PumpUntil(() => main.Currentprogram?.MdiChild == form && !main.Currentprogram.bNewProgram);
                var tab = (DockWindow)form.Parent;
                tab.DockState = DockState.Floating;
                var widgets = ScreenDriver.Control<RadListView>(form, "rlstWidgets");
                driver.PumpUntil(() => widgets.Items.Count == 2);
                var widget = widgets.Items.Single(i => (int)i.Value == 2);
                Assert.Equal(Telerik.WinControls.Enumerations.ToggleState.On, widget.CheckState);

                string shown = null, refusal = null;
                bool stayedOpen = false;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmWidgetParameters>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    var box = ScreenDriver.Control<RadGroupBox>(dialog, "gboxParamerters").Controls.OfType<RadTextBox>().Single();
                    var ok = ScreenDriver.Control<RadButton>(dialog, "btnOkay");
                    shown = ((RadLabel)box.Tag).Text + "=" + box.Text;
                    box.Text = " ";
                    ok.PerformClick();
                    refusal = ScreenDriver.Control<ErrorProvider>(dialog, "_errorProvider").GetError(box);
                    stayedOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
                    box.Text = "true";
                    ok.PerformClick();
                };
                timer.Start();
                // The user double-clicks the widget in the list.
                var bounds = ((ListView)widgets).Items.Cast<ListViewItem>().Single(i => i.Tag == widget).Bounds;
                typeof(RadListView).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(widgets, new object[] { new MouseEventArgs(MouseButtons.Left, 2, bounds.X + 2, bounds.Y + 2, 0) });
                timer.Dispose();

                Assert.Equal("IncludeClosed=false", shown);
                Assert.Equal("Parameter can not be empty!!", refusal);
                Assert.True(stayedOpen);
                ScreenDriver.Control<RadButtonElement>(main, "radBtnSave").PerformClick();
                driver.PumpUntil(() => form.IsDisposed);
                var saved = store.Query("SELECT * FROM jalvoTraWidgets WHERE jalvoTraID = @id", new object[] { "@id", programId }).Rows.Cast<DataRow>().Single();
                Assert.Equal((2, "{\"IncludeClosed\":\"true\"}"), ((int)saved["WidgetControlID"], (string)saved["Parameter"]));
                Assert.Empty(driver.Messages);
                Assert.Empty(driver.Errors);
                tab.Close();
            }
        }

        /// <summary>
        /// Copying an employee to white labels (FrmCopyEmployeeWL), opened by the employee card's
        /// "Copy to WL" button (shown to a user with the administrator and employee manager
        /// functions, given to the signed-in user in the identity service and read as the program
        /// reads them): the ERP service's white labels are listed; none ticked is refused; the
        /// employee is copied to the white label ticked, and the copy's identity user is updated and
        /// its password mail requested.
        /// </summary>
        [Fact]
        public void An_employee_is_copied_to_the_ticked_white_label_and_none_ticked_is_refused()
        {
            var tokens = Autofac.ResolutionExtensions.Resolve<global::Authentication.ITokenManager>(IOC.diContainer);
            // The password mail requests for copies of the employee.
            IEnumerable<System.Text.Json.Nodes.JsonObject> ResetsOfCopies()
            {
                var copies = shell.StandIn.Stored("/identity/api/Employees").Where(e => (string)e["name"] == "Ole Copy" && e["id"].ToString() != "7911").Select(e => e["id"].ToString()).ToList();
                return shell.StandIn.Stored(ResetPath).Where(r => r["userResetDetails"].AsArray().Any(d => copies.Contains(d["employeeID"].ToString()))).ToList();
            }
            using (var driver = new ScreenDriver(shell))
            {
                void Functions(params int[] functions)
                {
                    // The signed-in user as the identity service keeps her (see ShellFixture), with the functions given.
                    using (var http = new System.Net.Http.HttpClient())
                    {
                        var user = System.Text.Json.JsonSerializer.Serialize(new { userName = "anna", password = "secret", employeeId = 3, functions });
                        var put = http.PutAsync("http://127.0.0.1:" + shell.StandIn.Host.Port + "/identity/api/Auth/Users", new System.Net.Http.StringContent(user, System.Text.Encoding.UTF8, "application/json"));
                        driver.PumpUntil(() => put.IsCompleted);
                        Assert.True(put.Result.IsSuccessStatusCode);
                    }
                    var claims = tokens.UpdateUserClaims();
                    driver.PumpUntil(() => claims.IsCompleted);
                }
                Functions((int)EmployeeFunctions.MainAdministrator, (int)EmployeeFunctions.EmployeeAdmin);
                try
                {
                    Helper.company = new elbeLix.Company(7910, "Copy Test");
                    // The tables the card reads, with their columns typed as the database has them (see 068's ScreenTests).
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
                        new { ID = 7911, Company = 7910, Name = "Ole Copy", Login = "olecopy", EmailAddress = "ole@copy.dk", ReadOnlyAccess = false, AllowMinsideAccess = true });
                    Table("TaskSetups", "ID EmployeeID TaskGroupID", "NoTaskEmail AutoCloseOnSave GroupEmployee", texts: "SenderForTask");
                    Table("Employee_CompanyLocations", "ID WLOperatorID Company EmployeeID CompanyLocationID");
                    foreach (var (followers, followed) in new[] { ("Task", "Employee"), ("TaskGroup", "TaskGroup"), ("Firma", "Firma") }) Table("Employee" + followers + "Followers", "ID EmployeeID Followed" + followed + "ID");
                    shell.StandIn.Seed("/identity/api/role/RolesAndFunctions", new { roles = new object[0], functions = new object[0] }); // read by the card's role panel
                    // The employee as the identity service keeps it, and the ERP service's white labels.
                    shell.StandIn.Seed("/identity/api/Employees", new { id = 7911, companyID = 7910, name = "Ole Copy", login = "olecopy", emailAddress = "ole@copy.dk" });
                    shell.StandIn.Seed("/erp/api/Whitelabel/GetWhitelabels", new { id = 7912, name = "Copy Test North" }, new { id = 7913, name = "Copy Test South" });

                    // The card as the employee list opens it on the employee's row (see 068's ScreenTests).
                    var form = new jalvano.frmEmployee();
                    form.Program = new MyjalvoTraSystem { ID = 7914, MenuName = "Employees", FormName = typeof(jalvano.frmEmployee).FullName };
                    form.SelectedRow = store.Query("SELECT * FROM Employees WHERE ID = 7911", null).Rows[0];
                    form.SelectedRowId = 7911;
                    form.Show();
                    var copy = ScreenDriver.Control<RadButton>(form, "radCopyWL");
                    driver.PumpUntil(() => copy.Visible);

                    var listed = new List<string>();
                    bool tick = false;
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<FrmCopyEmployeeWL>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                        if (dialog == null) return;
                        var grid = ScreenDriver.Control<RadGridView>(dialog, "gridWhitelabels");
                        listed = grid.Rows.Select(r => (string)r.Cells["Name"].Value).ToList();
                        if (tick) grid.Rows.Single(r => (int)r.Cells["Id"].Value == 7913).Cells["CopyWL"].Value = true;
                        ScreenDriver.Control<RadButton>(dialog, "btnCreate").PerformClick();
                    };
                    timer.Start();
                    copy.PerformClick();
                    driver.PumpUntil(() => copy.Enabled && driver.Messages.Count == 1);
                    Assert.Equal(new[] { "Copy Test North", "Copy Test South" }, listed.Where(n => n.StartsWith("Copy Test")));
                    Assert.Equal("You need to pick atleast one whitelabel!", driver.Messages[0]);
                    Assert.Single(shell.StandIn.Stored("/identity/api/Employees"), e => (string)e["name"] == "Ole Copy");

                    tick = true;
                    copy.PerformClick();
                    driver.PumpUntil(() => copy.Enabled && driver.Messages.Count == 2);
                    timer.Dispose();
                    Assert.Equal("Employees have been copied to white labels!", driver.Messages[1]);
                    var copied = Assert.Single(shell.StandIn.Stored("/identity/api/Employees"), e => (string)e["name"] == "Ole Copy" && e["id"].ToString() != "7911");
                    Assert.Equal(("olecopy", 7913), ((string)copied["login"], (int)copied["wlOperatorId"]));
                    var user = Assert.Single(shell.StandIn.Stored("/identity/api/Identity/UpdateUser"), u => u["employeeID"].ToString() == copied["id"].ToString());
                    Assert.Equal(("olecopy", "ole@copy.dk"), ((string)user["username"], (string)user["emailaddress"]));
                    Assert.Single(ResetsOfCopies());
                    Assert.Empty(driver.Errors);
                    form.Close();
                }
                finally
                {
                    Functions();
                    // The copies' password mail requests are taken back from the stand-in, whose
                    // requests other tests count.
                    foreach (var reset in ResetsOfCopies())
                        using (var http = new System.Net.Http.HttpClient())
                        {
                            var delete = http.DeleteAsync("http://127.0.0.1:" + shell.StandIn.Host.Port + ResetPath + "?scheduledDate=" + Uri.EscapeDataString(reset["scheduledDate"].ToString()));
                            driver.PumpUntil(() => delete.IsCompleted);
                        }
                }
            }
        }
    }
}
