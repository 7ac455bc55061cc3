using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The comment editor of a task (frmEditBox.EditText, as the task screen frmRadTaskDetail calls
    /// it for a comment): the user's department and its standard texts come from the order service
    /// stand-in. The dialog is modal; a timer plays the user while it is open.
    /// </summary>
    [Collection("Shell")]
    public class TaskCommentEditorTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public TaskCommentEditorTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private static int department;

        /// <summary>The signed-in user works in "Support", whose standard text is "Thank you for your call.".</summary>
        private void Seed()
        {
            if (department > 0) return;
            int wlo = Helper.loginResult.System.WLOperatorId;
            department = Convert.ToInt32(store.AddRow("Departments", new Dictionary<string, object> { ["ID"] = 0, ["Name"] = "Support", ["WLOperatorID"] = wlo })["ID"]);
            // The user's employee row under the ID the stand-in's sign-in gives (it gives none: 0), in the user's company as every employee is.
            var employee = store.AddRow("Employees", new Dictionary<string, object> { ["ID"] = 0, ["DepartmentID"] = department, ["Company"] = Helper.loginResult.UserLogin.Company });
            store.Execute("UPDATE Employees SET ID = @login WHERE ID = @id", new object[] { "@login", Helper.loginResult.UserLogin.ID, "@id", employee["ID"] });
            store.AddRow("TaskMailDefaults", new Dictionary<string, object>
            {
                ["ID"] = 0, ["DepartmentID"] = department, ["WLOperatorID"] = wlo, ["MailSubject"] = "Thanks", ["MailText"] = "Thank you for your call.",
            });
        }

        /// <summary>Edits a task's comment, with the user's steps run once the dialog is shown.</summary>
        private static bool EditComment(ref string comment, Action<frmEditBox> user)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<frmEditBox>().FirstOrDefault(f => f.Visible);
                if (box == null) return;
                timer.Stop();
                user(box);
            };
            timer.Start();
            string to = "customer@example.org";
            bool mailed = false;
            try
            {
                return frmEditBox.EditText(42, "Task 42", ref to, "anna@example.org", "Comment", false, ref comment, false, "Deliver phone", null, null, ref mailed, 42, "Tasks");
            }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void The_departments_standard_text_is_inserted_and_OK_gives_the_comment_back()
        {
            using (new ScreenDriver(shell))
            {
                Seed();
                string comment = "Called the customer.";

                bool saved = EditComment(ref comment, box =>
                {
                    var texts = ScreenDriver.Control<RadDropDownList>(box, "cmbTaskMailDefaults");
                    Assert.Equal(department, ScreenDriver.Control<RadDropDownList>(box, "cmbDepartment").SelectedValue);
                    texts.SelectedIndex = 0;
                    ScreenDriver.Control<RadButton>(box, "btnInsertText1").PerformClick();
                    ScreenDriver.Control<RadButton>(box, "btnOk").PerformClick();
                });

                Assert.True(saved);
                Assert.StartsWith("Called the customer.", comment);
                Assert.EndsWith("Thank you for your call.", comment);
            }
        }

        [Fact]
        public void Cancel_after_a_change_asks_to_save_and_the_answer_cancel_keeps_the_dialog_open()
        {
            using (var driver = new ScreenDriver(shell, box => DialogResult.Cancel))
            {
                Seed();
                string comment = "Called the customer.";
                bool stayedOpen = false;

                bool saved = EditComment(ref comment, box =>
                {
                    box.Controls.Find("radHtmlEditor1", true).Single().Controls[0].Text = "Changed.";
                    ScreenDriver.Control<RadButton>(box, "btnCancel").PerformClick();
                    Application.DoEvents();
                    stayedOpen = box.Visible;
                    ScreenDriver.Control<RadButton>(box, "btnOk").PerformClick();
                });

                // Under Mono the Cancel button's DialogResult already starts the close (which asks too).
                Assert.NotEmpty(driver.Messages);
                Assert.All(driver.Messages, m => Assert.Equal("Do you want to save changes?", m));
                Assert.True(stayedOpen);
                Assert.True(saved);
                Assert.Contains("Changed.", comment);
            }
        }
    }
}
