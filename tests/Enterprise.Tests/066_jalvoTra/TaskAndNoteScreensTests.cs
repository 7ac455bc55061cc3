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
    /// The task screen (frmRadTaskDetail), the notes of a record (ERPNote) and the Deepdesk
    /// settings (frmDeepdeskAPI), opened as the program opens them, on the order service stand-in.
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
                ((DockWindow)form.Parent).DockState = DockState.Floating;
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
            }
        }
    }
}
