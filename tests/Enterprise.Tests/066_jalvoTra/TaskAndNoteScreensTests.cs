using System;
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
    /// The task screen (frmRadTaskDetail), the notes of a record (ERPNote), the Deepdesk settings
    /// (frmDeepdeskAPI), adding a caller's number to a company (frmAddCompanyPhone), a DDI number
    /// series (frmCreateDDINumberSeries) and a public IP address range (frmCreateIpAddressRange),
    /// opened as the program opens them, on the stand-ins.
    /// </summary>
    [Collection("Shell")]
    public class TaskAndNoteScreensTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public TaskAndNoteScreensTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>Saves a table of the given columns ("Name:type", string when untyped) with its rows.</summary>
        private void Save(string table, string columns, params object[][] rows)
        {
            var data = new DataTable(table);
            foreach (var column in columns.Split(' ').Select(c => c.Split(':')))
                data.Columns.Add(column[0], column.Length == 1 ? typeof(string) : column[1] == "int" ? typeof(int) : column[1] == "bool" ? typeof(bool) : typeof(DateTime));
            foreach (var row in rows) data.Rows.Add(row);
            store.Save(data);
        }

        /// <summary>Runs the action while a timer answers the first modal Windows message box; gives its text.</summary>
        private static string WithMessageBox(Action action)
        {
            string text = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                timer.Stop();
                text = ScreenDriver.Control<string>(box, "msgbox_text");
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return text;
        }

        /// <summary>
        /// A task opened by its number as the task ribbon's "Find task by ID" opens it (the task
        /// program, RadMain.OpenForm); the main window is not shown in the test host, so the task's
        /// tab is floated to show it, which loads it. Renamed and saved with the ribbon's Save; an
        /// empty subject is refused first.
        /// </summary>
        [Fact]
        public void A_task_found_by_its_number_is_renamed_and_saved_and_an_empty_subject_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                const int taskId = 76631;
                int login = Helper.loginResult.UserLogin.ID;
                Helper.company = new elbeLix.Company(7663, "Task Test");
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                // The operator's task sender, which the sign-in's system row gives.
                var system = Helper.loginResult.System.ipnordicSystemData;
                if (!system.Columns.Contains("TaskSenderEmail")) system.Columns.Add("TaskSenderEmail").DefaultValue = "tasks@example.org";
                system.Rows[0]["TaskSenderEmail"] = "tasks@example.org";
                var program = Helper.GetProgram("frmRadTaskDetail");
                if (program == null)
                {
                    program = new MyjalvoTraSystem { ID = 7663, MenuName = "Task", SQLName = "Tasks", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "frmRadTaskDetail" };
                    Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Concat(new[] { program }).ToArray();
                }
                Save("Tasks", "ID:int Company:int EmployeeID:int StatusID:int PriorityID:int TaskGroupID:int TFSTaskID:int Name Note Description DescriptionText EmailFrom EmailSentTo CreatedUser Created:date ReminderDate:date ReminderDateEnabled:bool IsNew:bool",
                    new object[] { taskId, 7663, 99, 1, 2, 1, null, "Deliver phone", "Desk", "Deliver a desk phone.", "Deliver a desk phone.", null, null, "anna", DateTime.Today, null, false, false });
                Save("TaskItems", "ID:int TaskID:int Comment CommentText MailNo:int SentTo EmailTo RequestTaskId:int Created:date CreatedUser Lastedit:date LasteditUser",
                    new object[] { 0, taskId, "Phone ordered.", "Phone ordered.", null, null, null, null, DateTime.Today, "anna", DateTime.Today, "anna" });
                Save("TaskFollowers", "ID:int TaskId:int EmployeeID:int", new object[] { 0, taskId, 99 });
                Save("TaskAccessLogs", "ID:int TaskId:int TaskSource UserId:int AccessTime:date");
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);

                var form = new frmRadTaskDetail { Program = program, SelectedRowId = taskId };
                main.OpenForm(program, form);
                driver.PumpUntil(() => main.Currentprogram?.MdiChild == form && !main.Currentprogram.bNewProgram);
                var tab = (DockWindow)form.Parent;
                tab.DockState = DockState.Floating;
                var name = ScreenDriver.Control<RadTextBox>(form, "txtName");
                var comments = ScreenDriver.Control<RadGridView>(form, "radGridView1");
                // Opening the task records who opened it, the load's last step.
                driver.PumpUntil(() => store.Query("SELECT * FROM TaskAccessLogs WHERE TaskId = @id", new object[] { "@id", taskId }).Rows.Count > 0);
                Assert.Equal(login, store.Query("SELECT * FROM TaskAccessLogs WHERE TaskId = @id", new object[] { "@id", taskId }).Rows[0]["UserId"]);
                Assert.Equal("Deliver phone", name.Text);
                Assert.Equal("Phone ordered.", comments.Rows.Cast<GridViewRowInfo>().Single().Cells["Comment"].Value);

                name.Text = " ";
                Assert.Equal("Tasks cannot be saved when the subject is empty", WithMessageBox(() => ScreenDriver.Control<RadButtonElement>(main, "radBtnSave").PerformClick()));
                Assert.False(form.IsDisposed);

                name.Text = "Deliver two phones";
                ScreenDriver.Control<RadButtonElement>(main, "radBtnSave").PerformClick();
                driver.PumpUntil(() => form.IsDisposed);
                var saved = store.Query("SELECT * FROM Tasks WHERE ID = @id", new object[] { "@id", taskId }).Rows[0];
                Assert.Equal("Deliver two phones", saved["Name"]);
                Assert.True((bool)saved["IsNew"]);
                Assert.Empty(driver.Messages);
                tab.Close();
            }
        }

        /// <summary>
        /// The notes of a record: a table program opened from the menu (see TableEditorTests), its
        /// row selected, and a note added in the main window's notes pane (ERPNoteHosted), written
        /// in its window (frmShowERPNote) and saved to jalvoTraNotes; a blank note is not saved.
        /// </summary>
        [Fact]
        public void A_note_written_for_the_selected_row_is_saved_and_a_blank_note_is_not()
        {
            using (var driver = new ScreenDriver(shell))
            {
                const int programId = 7664;
                Helper.company = new elbeLix.Company(programId, "Note Test");
                var phones = new DataTable("DeskPhones");
                phones.Columns.Add("ID", typeof(int));
                phones.Columns.Add("Company", typeof(int));
                phones.Columns.Add("Name");
                phones.Rows.Add(0, programId, "Reception phone");
                Save("jalvoTraNotes", "Id:int WLOperatorID:int jalvoTraID:int RecordID:int Note Category:int Created:date CreatedUser LastEdit:date LastEditUser");
                int phoneId = (int)OpenTable(driver, programId, "Desk phones", phones).Rows[0]["ID"];
                var main = RadMain.Instance;
                // The row's notes go to the main window's notes pane.
                driver.PumpUntil(() => main.Currentprogram.MdiChild.SelectedRowId == phoneId
                    && ScreenDriver.Control<object>(main.NoteHosted, "_noteController") == main.Currentprogram.GetERPNoteController());

                var notes = ScreenDriver.Control<ListView>(main.NoteHosted, "listViewERPNote");
                // The notes pane (auto-hidden in the main window, which the test host does not show) floated to be used.
                var pane = (DockWindow)main.NoteHosted.Parent;
                pane.DockState = DockState.Floating;
                Assert.Equal(DialogResult.OK, AddNote(main, "Call back on Monday.\r\nAsk for Anna."));
                Assert.Equal("Call back on Monday.", notes.Items.Cast<ListViewItem>().Single().Text);
                var saved = store.Query("SELECT * FROM jalvoTraNotes WHERE jalvoTraID = @program AND RecordID = @id", new object[] { "@program", programId, "@id", phoneId }).Rows.Cast<DataRow>().Single();
                Assert.Equal("Call back on Monday.\r\nAsk for Anna.", saved["Note"]);

                Assert.Equal(DialogResult.Cancel, AddNote(main, " "));
                Assert.Single(notes.Items);
                Assert.Single(store.Query("SELECT * FROM jalvoTraNotes WHERE jalvoTraID = @program", new object[] { "@program", programId }).Rows);
                Assert.Empty(driver.Messages);
                pane.DockState = DockState.AutoHide;
            }
        }

        /// <summary>
        /// A new Deepdesk connection, made as the list's New makes its form (FormLoader, then
        /// RadMain.OpenForm; the tab floated to show it): the database's default marks it active,
        /// the host and token typed are saved as the service's address and token. The screen
        /// checks no input. The service is then asked for its customers at the saved address
        /// (here a closed port of this machine, so none come).
        /// </summary>
        [Fact]
        public void A_new_deepdesk_connection_is_saved_with_the_address_built_from_the_host()
        {
            using (var driver = new ScreenDriver(shell))
            {
                Save("DeepdeskAPI", "ID:int Url BearerToken IsActive:bool Created:date CreatedUser LastEdit:date LastEditUser");
                store.AddRow("COLUMNS", new System.Collections.Generic.Dictionary<string, object> { ["ID"] = 0, ["TABLE_NAME"] = "DeepdeskAPI", ["COLUMN_NAME"] = "IsActive", ["COLUMN_DEFAULT"] = "((1))" });
                var program = new MyjalvoTraSystem { ID = 7665, MenuName = "Deepdesk", SQLName = "DeepdeskAPI", CommandType = (int)EnumCommandTypeId.Table, FormName = "jalvoTra.frmDeepdeskAPI" };
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                var form = (frmDeepdeskAPI)FormLoader.CreateObject(typeof(frmDeepdeskAPI).Assembly, "frmDeepdeskAPI");
                form.Program = program;
                main.OpenForm(program, form);
                driver.PumpUntil(() => main.Currentprogram?.MdiChild == form && !main.Currentprogram.bNewProgram);
                var tab = (DockWindow)form.Parent;
                tab.DockState = DockState.Floating;
                var active = ScreenDriver.Control<CheckBox>(form, "chkIsActive");
                driver.PumpUntil(() => active.Checked);

                ScreenDriver.Control<TextBox>(form, "txtUrl").Text = " localhost:1 ";
                ScreenDriver.Control<TextBox>(form, "txtBearerToken").Text = "token-7665";
                ScreenDriver.Control<RadButton>(form, "btnSave").PerformClick();
                driver.PumpUntil(() => form.IsDisposed);
                var saved = store.Snapshot(new[] { "DeepdeskAPI" }).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal("https://localhost:1/api/rest/companies", saved["Url"]);
                Assert.Equal("token-7665", saved["BearerToken"]);
                Assert.True((bool)saved["IsActive"]);
                Assert.Empty(driver.Messages);
                tab.Close();
            }
        }

        /// <summary>
        /// The ribbon's "Add to company" (RadMain): for the other party's number of the user's call,
        /// frmAddCompanyPhone adds the number to the company chosen, the one worked on first
        /// (CompanyPhones); OK without a company (a user with none) adds nothing. The ribbon button finds the call at the call service and then posts
        /// the rest to the main window (BeginInvoke), which needs the window's handle: the main
        /// window is not shown in the test host, so the test runs that posted step
        /// (CallInfoButton_Click with the number) itself.
        /// </summary>
        [Fact]
        public void The_callers_number_is_added_to_the_chosen_company_and_not_without_a_company()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var company = new elbeLix.Company(7666, "Phone Test");
                var all = (Helper.companies ?? new System.Collections.Generic.List<elbeLix.Company>()).Concat(new[] { company }).ToList();
                Helper.company = company;
                bool refused = false;
                object preselected = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmAddCompanyPhone>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                    if (dialog == null) return;
                    var companies = ScreenDriver.Control<ComboBox>(dialog, "cmbCompany");
                    ScreenDriver.Control<TextBox>(dialog, "txtName").Text = "Reception";
                    ((Button)dialog.AcceptButton).PerformClick();
                    if (companies.Items.Count > 0) preselected = companies.SelectedItem;
                    else
                    {
                        refused = dialog.Visible && store.Snapshot(new[] { "CompanyPhones" }).Tables.Count == 0;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                var addCompany = Enum.Parse(typeof(RadMain).GetNestedType("CallInfoType", BindingFlags.NonPublic), "AddCompany");
                void AddToCompany() => typeof(RadMain).GetMethod("CallInfoButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(RadMain.Instance, new[] { addCompany, "+4570101066" });
                try
                {
                    timer.Start();
                    // A user without companies can choose none.
                    Helper.companies = new System.Collections.Generic.List<elbeLix.Company>();
                    AddToCompany();
                    Helper.companies = all;
                    AddToCompany();
                }
                finally { timer.Dispose(); Helper.companies = all; }
                Assert.True(refused);
                Assert.Same(company, preselected);
                var saved = store.Snapshot(new[] { "CompanyPhones" }).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal("+4570101066", saved["Phone"]);
                Assert.Equal("Reception", saved["Name"]);
                Assert.Equal(7666L, Convert.ToInt64(saved["Company"]));
                Assert.Empty(driver.Messages);
            }
        }

        /// <summary>
        /// The DDI list's "Create number series" (DDI2Ribbon, made by the container as the program
        /// makes its ribbon class): frmCreateDDINumberSeries asks for the range, and each number is
        /// created at the DDI service (the REST stand-in) for the company, the first as its default
        /// trunk; a last number below the first is refused.
        /// </summary>
        [Fact]
        public void A_number_series_is_created_for_the_company_and_a_reversed_range_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7667, "Series Test");
                string refusal = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmCreateDDINumberSeries>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    var from = ScreenDriver.Control<TextBox>(dialog, "txtFrom");
                    var to = ScreenDriver.Control<TextBox>(dialog, "txtTo");
                    from.Text = "70107672";
                    to.Text = "70107670";
                    refusal = WithMessageBox(() => ((Button)dialog.AcceptButton).PerformClick());
                    to.Text = "70107674";
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                var list = new mdiChild();
                // FormLoader.CreateObject takes a registered class from the container.
                var ribbon = Autofac.ResolutionExtensions.Resolve<jalvoTra.RibbonClasses.DDI2Ribbon>(IOC.diContainer);
                ribbon.RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 7667, MenuName = "DDI" }, MdiChild = list };
                try
                {
                    timer.Start();
                    ribbon.OnCommand(new MyjalvoTraRibbon { Name = "CreateNumberSeries", Command = "CreateNumberSeries" });
                    driver.PumpUntil(() => shell.StandIn.Stored("/office/DDI/v1/DDIs").Count(d => (int)d["Company"] == 7667) == 3);
                }
                finally { timer.Dispose(); list.Dispose(); }
                Assert.Equal("Enter a first and last number of the same length, the last not below the first.", refusal);
                var created = shell.StandIn.Stored("/office/DDI/v1/DDIs").Where(d => (int)d["Company"] == 7667).ToList();
                Assert.Equal(new[] { "70107672", "70107673", "70107674" }, created.Select(d => (string)d["Number"]));
                Assert.Equal(new[] { true, false, false }, created.Select(d => (bool)d["IsDefaultTrunk"]));
            }
        }

        /// <summary>
        /// The public IP address list (a table program with 068's ribbon class
        /// PublicMobileIpAddresses): "Add range" asks for the range in frmCreateIpAddressRange and
        /// adds each address to the company chosen; the same range again is refused as in use.
        /// </summary>
        [Fact]
        public void An_address_range_is_added_for_the_company_and_a_range_in_use_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var company = new elbeLix.Company(7668, "Address Test");
                Helper.companies = (Helper.companies ?? new System.Collections.Generic.List<elbeLix.Company>()).Concat(new[] { company }).ToList();
                Helper.company = company;
                var addresses = new DataTable("PublicMobileIpAddresses");
                foreach (var column in new[] { "ID", "IP1", "IP2", "IP3", "IP4", "Company" }) addresses.Columns.Add(column, typeof(int));
                addresses.Columns.Add("Created", typeof(DateTime));
                addresses.Columns.Add("CreatedUser");
                addresses.Columns.Add("Comment");
                addresses.Rows.Add(0, 10, 76, 67, 1, 7668, DateTime.Today, "anna", "Gateway");
                OpenTable(driver, 7668, "Public IP addresses", addresses);
                var ribbon = (jalvoTra.RibbonClasses.RibbonClass)Activator.CreateInstance(typeof(jalvano.OpenFormHandler).Assembly.GetType("jalvano.RibbonClasses.PublicMobileIpAddresses"), true);
                ribbon.RadProgram = RadMain.Instance.Currentprogram;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmCreateIpAddressRange>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                    if (dialog == null) return;
                    dialog.IpPart1 = 10;
                    dialog.IpPart2 = 76;
                    dialog.IpPart3 = 68;
                    dialog.IpPart4From = 12;
                    dialog.IpPart4To = 10;
                    dialog.Comment = "Mobiles";
                    ScreenDriver.Control<RadButton>(dialog, "btnOK").PerformClick();
                };
                try
                {
                    timer.Start();
                    ribbon.OnCommand(new MyjalvoTraRibbon { Name = "AddAddresseRange", Command = "AddAddresseRange" });
                    var added = store.Query("SELECT * FROM PublicMobileIpAddresses WHERE IP3 = 68", null).Rows.Cast<DataRow>().ToList();
                    Assert.Equal(new[] { 10, 11, 12 }, added.Select(r => (int)r["IP4"]));
                    Assert.All(added, r => Assert.Equal(7668, r["Company"]));
                    Assert.All(added, r => Assert.Equal("Mobiles", r["Comment"]));
                    Assert.Empty(driver.Messages);

                    ribbon.OnCommand(new MyjalvoTraRibbon { Name = "AddAddresseRange", Command = "AddAddresseRange" });
                }
                finally { timer.Dispose(); }
                Assert.Equal("All IPs already in use.", Assert.Single(driver.Messages));
                Assert.Equal(3, store.Query("SELECT * FROM PublicMobileIpAddresses WHERE IP3 = 68", null).Rows.Count);
            }
        }

        /// <summary>
        /// Opens a table program from the menu (see TableEditorTests) on the rows given, saved as the
        /// program saves them, and fetches them with the ribbon's Refresh; gives the saved rows.
        /// </summary>
        private static DataTable OpenTable(ScreenDriver driver, int programId, string menuName, DataTable rows)
        {
            if (Helper.loginResult.jalvoTras?.Any(p => p.ID == programId) != true)
            {
                var program = new MyjalvoTraSystem { ID = programId, MenuName = menuName, MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = rows.TableName };
                Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Concat(new[] { program }).ToArray();
            }
            Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            var data = new DataSet();
            data.Tables.Add(rows);
            var saved = MDIMain.SaveDataSet(programId, data).Tables[0];
            var main = RadMain.Instance;
            typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
            Assert.True(main.OpenProgram(menuName));
            driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && main.Currentprogram.program.ID == programId && !main.Currentprogram.bNewProgram);
            ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
            driver.PumpUntil(() => main.Currentprogram.MdiChild.RadGrid.Rows.Count > 0 && !main.Currentprogram.IsExecuting);
            return saved;
        }

        /// <summary>Adds a note in the notes pane, the note window written and closed by a timer; gives the window's answer.</summary>
        private static DialogResult? AddNote(RadMain main, string text)
        {
            DialogResult? result = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var window = Application.OpenForms.OfType<jalvoTra.ERPNote.frmShowERPNote>().FirstOrDefault(f => f.Visible);
                if (window == null) return;
                timer.Stop();
                ScreenDriver.Control<RadTextBox>(window, "txtNote").Text = text;
                window.Close();
                result = window.DialogResult;
            };
            timer.Start();
            try { ScreenDriver.Control<RadButton>(main.NoteHosted, "btnAddNote").PerformClick(); }
            finally { timer.Dispose(); }
            return result;
        }
    }
}
