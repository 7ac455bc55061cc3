using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The shell's account screens: the employees' password reset (FrmResetEmployeePasswords, the
    /// ribbon command "ResetUsers" of a table program whose ribbon class is IdentityUserReset, the
    /// program opened from the menu as in TableEditorTests), the contract invoices' rating batches
    /// (frmCreateContractInvoices, made by the container) and the operator's SMS quota
    /// (frmWhitelabelSMSQuotaSetup).
    /// </summary>
    [Collection("Shell")]
    public class AccountScreensTests
    {
        /// <summary>
        /// Used both as the program id and as the company id of the seeded employee and mobile
        /// number.
        /// </summary>
        private const int ProgramId = 7680;
        private const string ResetPath = "/identity/api/Identity/SendScheduledPasswordResetTokens";
        private readonly ShellFixture shell;

        /// <summary>
        /// The fixture is shared by every test in the Shell collection, which xUnit runs one at a
        /// time, so seeded state carries over between tests.
        /// </summary>
        public AccountScreensTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// The menu entry "Employee logins" on the table ResetEmployees with one employee, the
        /// operator's defaults (email on, SMS off) and the employee's mobile number.
        /// </summary>
        private void SeedEmployeeLogins()
        {
            // The login result and the stores live as long as the shared shell, so a second call
            // returns early instead of adding the program and rows twice.
            if (Helper.loginResult.jalvoTras?.Any(p => p.ID == ProgramId) == true) return;
            var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "Employee logins", MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = "ResetEmployees" };
            // Appends rather than replaces, so programs seeded by other tests stay on the menu.
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Concat(new[] { program }).ToArray();
            // Null lists are replaced with empty ones, and existing lists are left alone.
            Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];

            var store = shell.OrderService.OrderService.Store;
            // The operator defaults the dialog starts from: email on, SMS off.
            store.AddRow("WLOperators", new Dictionary<string, object> { ["ID"] = Helper.WLOperatorID, ["IdentityEmail"] = true, ["IdentitySms"] = false });
            // The mobile number for employee 41 in this company, which the dialog shows for the
            // selected employee.
            store.AddRow("MobileNumbers", new Dictionary<string, object> { ["ID"] = 1, ["Company"] = ProgramId, ["Mobile"] = "+4520304050", ["EmployeeID"] = 41, ["Created"] = new DateTime(2024, 1, 2) });
            var table = new DataTable("ResetEmployees");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Company", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Login", typeof(string));
            table.Columns.Add("EmailAddress", typeof(string));
            // Employee 41 matches EmployeeID in the mobile numbers row and the employeeID expected
            // in the reset request.
            table.Rows.Add(41, ProgramId, "Ole Hansen", "ole", "ole@example.com");
            var data = new DataSet();
            data.Tables.Add(table);
            // Stored under ProgramId as the data the program's grid shows after a refresh.
            MDIMain.SaveDataSet(ProgramId, data);
        }

        [Fact]
        public void The_reset_message_is_requested_for_the_selected_employee_and_a_send_with_no_channel_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                SeedEmployeeLogins();
                Helper.company = new elbeLix.Company(ProgramId, "Reset Test");
                var main = RadMain.Instance;
                // The private LoadWindowPositions runs by reflection on the main window before any
                // program is opened.
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                Assert.True(main.OpenProgram("Employee logins"));
                // Waits until the table editor is the current child and is no longer flagged as a
                // new program.
                driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && !main.Currentprogram.bNewProgram);
                var grid = ((frmRadTableEdit)main.Currentprogram.MdiChild).radTableEdit1.RadGridView1;
                ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
                // Waits for rows to appear and for the refresh to finish before selecting one,
                // since the ribbon command acts on the selection.
                driver.PumpUntil(() => grid.Rows.Count > 0 && !main.Currentprogram.IsExecuting);
                grid.Rows[0].IsSelected = true;

                string mobileShown = null;
                bool sendEnabledAfter = true;
                // OnCommand shows the dialog modally and does not return until it closes, so this
                // timer ticks inside that modal loop to operate it.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FrmResetEmployeePasswords>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    // Stopped first so the handler runs only once, even though it pumps messages
                    // below.
                    timer.Stop();
                    var employees = ScreenDriver.Control<BindingList<EmployeeInfo>>(dialog, "selectedEmployeeInfos");
                    mobileShown = employees.Single().MobileNumber;
                    var email = ScreenDriver.Control<RadCheckBox>(dialog, "chkEmail");
                    var send = ScreenDriver.Control<RadButton>(dialog, "BtnSendPasswordResetlink");
                    email.ToggleState = ToggleState.Off;
                    // With both channels off, this click is refused with a message and sends
                    // nothing.
                    send.PerformClick();
                    email.ToggleState = ToggleState.On;
                    send.PerformClick();
                    // Waits for the send to finish, shown by the default cursor and the disabled
                    // send button.
                    driver.PumpUntil(() => dialog.Cursor == Cursors.Default && !send.Enabled);
                    sendEnabledAfter = send.Enabled;
                    // Setting DialogResult closes the modal dialog and lets OnCommand return.
                    dialog.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                // Made as FormLoader.CreateObject makes a ribbon class from the program's assembly.
                var ribbon = (RibbonClass)FormLoader.CreateObject(typeof(RibbonClass).Assembly, "RibbonClasses.IdentityUserReset");
                ribbon.RadProgram = main.Currentprogram;
                ribbon.OnCommand(new MyjalvoTraRibbon { Command = "ResetUsers" });
                // Reached only after the dialog has closed.
                timer.Dispose();

                Assert.Empty(driver.Errors);
                Assert.Equal("+4520304050", mobileShown);
                // The refused click gave the only message; the second click sent without showing
                // one.
                Assert.Equal(new[] { "No user selected for email or SMS." }, driver.Messages);
                Assert.False(sendEnabledAfter);
                // Exactly one reset request was stored, holding exactly one employee.
                var employee = (JsonObject)Assert.Single((JsonArray)Assert.Single(shell.StandIn.Stored(ResetPath))["userResetDetails"]);
                Assert.Equal(41, (int)employee["employeeID"]);
                Assert.True((bool)employee["byEmail"]);
                Assert.False((bool)employee["bySMS"]);
            }
        }

        /// <summary>
        /// Mono on Linux knows the time zones by their tz names only: the Windows zone "Romance
        /// Standard Time" that the screen looks up is given as a copy of Europe/Paris in a zone folder
        /// named by TZDIR, which Mono reads at each lookup.
        /// </summary>
        internal static string ZoneFolderWithWindowsName()
        {
            // A fixed temp folder; File.Copy overwrites, so repeated runs reuse it.
            var folder = Path.Combine(Path.GetTempPath(), "Enterprise.Tests.zoneinfo");
            Directory.CreateDirectory(folder);
            // Copied under the Windows name so that a lookup by that id finds the Paris rules.
            File.Copy("/usr/share/zoneinfo/Europe/Paris", Path.Combine(folder, "Romance Standard Time"), true);
            return folder;
        }

        [Fact]
        public void A_rating_batch_is_queued_for_the_company_and_a_usage_period_not_before_the_contracts_is_refused()
        {
            shell.StandIn.Seed("/contracts/api/CompanyConfigs/InvoiceGroups", new { id = 4, name = "Monthly" });
            shell.StandIn.Seed("/contractrating/api/Log/GetRatingsForPeriod", new { id = 9, startedBy = "anna", started = "2026-07-01T10:00:00" });
            shell.StandIn.Seed("/contractrating/api/Log/OverallProgress", new { total = 4, finished = 3 });
            shell.StandIn.Seed("/contractrating/api/Log/Progress", new { total = 2, finished = 1 });
            // Keeps the previous TZDIR so the finally block can restore it, and other tests look
            // up zones as before.
            var zones = Environment.GetEnvironmentVariable("TZDIR");
            Environment.SetEnvironmentVariable("TZDIR", ZoneFolderWithWindowsName());
            try
            {
                using (var driver = new ScreenDriver(shell))
                {
                    Helper.company = new elbeLix.Company(7665, "Rating Test");
                    // Made as FormLoader.CreateObject makes a form that the container registers.
                    using (var form = (frmCreateContractInvoices)FormLoader.TryGetInstanceFromDiContainer(typeof(frmCreateContractInvoices)))
                    {
                        var groups = ScreenDriver.Control<RadDropDownList>(form, "radCmbInvoiceGroups");
                        form.Show();
                        // Waits for the invoice groups the form fetches after Show.
                        driver.PumpUntil(() => groups.Items.Count > 0);
                        Assert.Equal("Monthly", groups.Items[0].Text);
                        ScreenDriver.Control<RadCheckBox>(form, "radChkSelectedCompany").ToggleState = ToggleState.On;
                        var execute = ScreenDriver.Control<RadButton>(form, "rBtnExecute");
                        // Usage and contracts both in this month, as the screen opens.
                        execute.PerformClick();
                        // The later Single on the queue shows that this refused click queued
                        // nothing.
                        Assert.Equal(new[] { "Forbrug period skal være før kontract" }, driver.Messages);

                        // Moves usage one month back so it lies before the contracts.
                        var lastMonth = DateTime.Today.AddMonths(-1);
                        ScreenDriver.Control<RadDateTimePicker>(form, "radDtpUsageFrom").Value = lastMonth;
                        ScreenDriver.Control<RadDateTimePicker>(form, "radDtpUsageTo").Value = lastMonth;
                        execute.PerformClick();
                        // Waits for the second message, which is shown once the batch is queued.
                        driver.PumpUntil(() => driver.Messages.Count == 2);
                        Assert.Equal("Queued", driver.Messages[1]);
                        var queued = Assert.Single(shell.StandIn.Stored("/contractrating/api/Queues/StartOverdraftRating/Bulk"));
                        Assert.Equal(7665, (int)Assert.Single((JsonArray)queued["companyIds"]));
                        // usageTo is the last day of the usage month, whatever day was picked; a
                        // 28-day month gives day 28.
                        Assert.Equal(new DateTime(lastMonth.Year, lastMonth.Month, DateTime.DaysInMonth(lastMonth.Year, lastMonth.Month)), (DateTime)queued["usageTo"]);
                        var run = ((DataTable)ScreenDriver.Control<DataGridView>(form, "ratingLogsList").DataSource).Rows[0];
                        // The run seeded as started at 10:00 is shown at 12:00: the two-hour Paris
                        // summer offset from the zone copied above.
                        Assert.Equal(new DateTime(2026, 7, 1, 12, 0, 0), run["frmCreateContractInvoices.Started"]);
                        // OverallProgress reports finished 3 of total 4, which the bar shows as
                        // "3/4".
                        Assert.Equal("3/4", ScreenDriver.Control<RadProgressBar>(form, "allRunsProgressBar").Text);
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZDIR", zones);
            }
        }
        /// <summary>
        /// The SMS quota setup (frmWhitelabelSMSQuotaSetup, a program opened by its form name). Its
        /// refusal of a quota that is no number is shown in the WPF error list (IDialogHandler), which
        /// does not run under Mono.
        /// </summary>
        [Fact]
        public void The_operators_sms_quota_loads_and_a_changed_quota_is_saved()
        {
            const string Quotas = "/sms/api/WhitelabelQuotas";
            using (var driver = new ScreenDriver(shell))
            {
                // Seeded for the operator the shell runs as, so the form finds it.
                shell.StandIn.Seed(Quotas, new { wlOperatorId = Helper.WLOperatorID, quota = 1000, createdUser = "anna", created = new DateTime(2024, 1, 2, 8, 30, 0) });
                // Made as FormLoader.CreateObject makes a form from the program's assembly.
                using (var form = (frmWhitelabelSMSQuotaSetup)FormLoader.CreateObject(typeof(RibbonClass).Assembly, "frmWhitelabelSMSQuotaSetup"))
                {
                    var quota = ScreenDriver.Control<RadTextBoxControl>(form, "txtQuota");
                    form.Show();
                    // The form loads after Show, so this waits for the seeded quota to appear.
                    driver.PumpUntil(() => quota.Text == "1000");
                    // The created time is shown day-first with hours and minutes.
                    Assert.Equal("02-01-2024 08:30", ScreenDriver.Control<RadTextBoxControl>(form, "txtCreated").Text);

                    quota.Text = "1500";
                    // Editing the text alone marks the form as changed.
                    Assert.True(form.HasChanges);
                    Assert.True(form.OnSave());
                    // A successful save clears the changed flag.
                    Assert.False(form.HasChanges);
                    Assert.Equal(1500, (int)shell.StandIn.Stored(Quotas).Single(q => (int)q["wlOperatorId"] == Helper.WLOperatorID)["quota"]);
                }
            }
        }
    }
}
