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
    /// 068's form programs that read the REST services (invoices, open invoices, do-not-disturb time,
    /// recordings) and the company setup copy, made as FormLoader makes a program's form, with the
    /// ribbon the program's ribbons give it, their rows from the stand-ins. Modal dialogs the screens
    /// open (errors, password boxes) are recorded and cancelled unless a test answers them.
    /// </summary>
    [Collection("Shell")]
    public class InvoiceAndMobileScreenTests : IDisposable
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;
        private readonly List<string> dialogs = new List<string>();

        /// <summary>What the user does in a modal dialog; false leaves it to be recorded and cancelled.</summary>
        private Func<Form, bool> answerDialog = dialog => false;

        public InvoiceAndMobileScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
            Application.Idle += AnswerDialogs;
        }

        public void Dispose()
        {
            Application.Idle -= AnswerDialogs;
            Environment.SetEnvironmentVariable("TZDIR", null); // programs started later see the machine's zones
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is Telerik.WinControls.RadMessageBoxForm)).ToList())
            {
                if (answerDialog(dialog)) continue;
                dialogs.Add(dialog.GetType().Name + ": " + string.Join(" / ", Descendants(dialog).Select(c => c.Text).Where(t => !string.IsNullOrWhiteSpace(t))));
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// The screens' rows are turned into tables in Danish time, the zone named as Windows names
        /// it ("Romance Standard Time"), which this machine's zone files know as Europe/Copenhagen:
        /// the zones are read from a folder that has both names.
        /// </summary>
        private static void DanishTimeZone() => Environment.SetEnvironmentVariable("TZDIR", DanishZones());

        /// <summary>The folder of zones that also has the Danish zone under its Windows name (as the README's start makes it).</summary>
        internal static string DanishZones()
        {
            var zones = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zoneinfo-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            if (!System.IO.Directory.Exists(zones))
            {
                System.IO.Directory.CreateDirectory(zones);
                System.Diagnostics.Process.Start("sh", "-c 'ln -sf /usr/share/zoneinfo/* " + zones + "/ && ln -sf /usr/share/zoneinfo/Europe/Copenhagen \"" + zones + "/Romance Standard Time\"'").WaitForExit();
            }
            return zones;
        }

        /// <summary>
        /// Mono's System.Web, once anything has called HttpUtility (the table editor's ERP client
        /// does), puts its web configuration system in place of the program's, and that reads no
        /// program configuration file: the program's own is put back (README, What Mono can't run).
        /// </summary>
        private static void ProgramConfiguration() =>
            typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .SetValue(null, Activator.CreateInstance(typeof(System.Configuration.ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));

        /// <summary>
        /// Opens the form program: the form made as FormLoader makes it, its ribbon (a period panel
        /// when asked, and the buttons given) built from the sign-in's ribbons as RadMain builds it for a program it opens
        /// from the menu; then shown.
        /// </summary>
        private frmRadTableEdit Open(ScreenDriver driver, string formName, int programId, bool datePanel = false) => (frmRadTableEdit)OpenForm(shell, driver, formName, programId, datePanel);

        internal static mdiChild OpenForm(ShellFixture shell, ScreenDriver driver, string formName, int programId, bool datePanel = false, params MyjalvoTraRibbon[] buttons)
        {
            var program = new MyjalvoTraSystem { ID = programId, MenuName = formName, CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvano." + formName, SQLName = string.Empty };
            // The sign-in's lists, with the program (those that are empty arrive as null).
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Where(p => p.ID != programId).Append(program).ToArray();
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            var ribbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != programId);
            if (datePanel)
                ribbons = ribbons.Append(new MyjalvoTraRibbon { ERPID = programId, Name = "from-to-datetime", Command = "from-to-datetime", GroupName = "Period", RibbonType = EnumRibonTypes.AdvanceDateTimeRange, ERPColumnType = (int)EnumColumntypes.Filter });
            Helper.loginResult.jalvoTraRibbons = ribbons.Concat(buttons).ToArray();
            DanishTimeZone();
            ProgramConfiguration();
            // The stand-in's sign-in names no databases; the statistics forms read the first.
            Helper.loginResult.Databases = Helper.loginResult.Databases ?? new[] { "PBXdata" };
            // The screens are internal to 068: made by name, as FormLoader makes them.
            var form = (mdiChild)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, formName);
            form.Program = program;
            // The program's ribbon, built as RadMain builds it when it opens the program (under
            // Mono the main window's load does not finish, so RadMain can't dock the form: it is
            // shown as a window of its own, as ScreenTests does).
            var radProgram = new Rad3Program { program = program, MdiChild = form, MainProgram = true };
            form.RadProgram = radProgram;
            var ribbon = radProgram.LoadRibbonTabs();
            driver.PumpUntil(() => ribbon.IsCompleted);
            form.Show();
            return form;
        }

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        private static RadGridView Grid(frmRadTableEdit form) => form.radTableEdit1.RadGridView1;

        /// <summary>Column values of the grid's rows, in the order shown.</summary>
        private static object[] Column(RadGridView grid, string column) => grid.Rows.Select(r => r.Cells[column].Value).ToArray();

        /// <summary>
        /// Do-not-disturb and pause time (frmDNDPause): the statistics service's rows for the
        /// company over the ribbon's period; a To date before the From date moves the From date
        /// back to it before the rows are asked for.
        /// </summary>
        [Fact]
        public void The_dnd_time_lists_the_companys_rows_and_a_period_ending_before_it_starts_is_closed_up()
        {
            shell.StandIn.Seed("/statistics/api/DNDHistory/FindDNDTime",
                new { extension = 201, name = "Ole Hansen", startTime = DateTime.Today.AddHours(9), endTime = DateTime.Today.AddHours(10), dnd = "00:40:00", pause = "00:20:00" },
                new { extension = 202, name = "Mette Hansen", startTime = DateTime.Today.AddHours(11), endTime = DateTime.Today.AddHours(12), dnd = "00:00:00", pause = "01:00:00" });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7201, "DND Test");
                var form = Open(driver, "frmDNDPause", 7201, true);
                var grid = Grid(form);
                driver.PumpUntil(() => grid.Rows.Count == 2);
                Assert.Equal(new object[] { "Ole Hansen", "Mette Hansen" }, Column(grid, "Name"));
                Assert.Equal("00:40:00", grid.Rows[0].Cells["DND"].Value);

                var period = form.RadProgram.GetAdvanceDate("from-to-datetime");
                period.FromDateValue = DateTime.Today;
                period.ToDateValue = DateTime.Today.AddDays(-3);
                grid.DataSource = null;
                ((RadButton)period.AdvanceDateTimeElement.Controls.Find("btnApply", true).Single()).PerformClick();
                driver.PumpUntil(() => grid.Rows.Count == 2);
                Assert.Equal(DateTime.Today.AddDays(-3), period.FromDateValue);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// The company's invoices (frmInvoices) and open invoices (frmOpenInvoices) from the
        /// accounting service, under the account number of the company's linked accounting
        /// system: booked invoices newest first, open ones with their remainder; a company with no
        /// accounting system gets an empty list.
        /// </summary>
        [Fact]
        public void The_invoices_and_open_invoices_list_the_accounts_invoices_and_a_company_without_accounting_none()
        {
            var companies = new DataTable("Companies");
            foreach (var column in new[] { "ID", "AccountNumber", "EconomicSystemID" }) companies.Columns.Add(column, typeof(int));
            companies.Rows.Add(7211, 72110, 1);
            store.Save(companies);
            int wlo = Helper.WLOperatorID;
            shell.StandIn.Seed("/economic/api/Invoices/" + wlo + "/72110/invoice",
                new { bookedInvoiceNumber = 1001, date = new DateTime(2026, 10, 1), grossAmount = 125.5m, customer = new { name = "Invoice Test" } },
                new { bookedInvoiceNumber = 1002, date = new DateTime(2026, 11, 1), grossAmount = 99m, customer = new { name = "Invoice Test" }, notes = new { heading = "November" } });
            shell.StandIn.Seed("/economic/api/Invoices/" + wlo + "/GetUnpaidInvoices/72110",
                new { bookedInvoiceNumber = 1002, date = new DateTime(2026, 11, 1), dueDate = new DateTime(2026, 11, 15), grossAmount = 99m, remainder = 49m, customer = new { name = "Invoice Test" } });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7211, "Invoice Test");
                var form = Open(driver, "frmInvoices", 7211);
                var grid = Grid(form);
                driver.PumpUntil(() => grid.Rows.Count == 2);
                Assert.Equal(new object[] { "1002", "1001" }, Column(grid, "InvoiceNumber"));
                Assert.Equal("November", grid.Rows[0].Cells["Heading"].Value);
                form.Close();

                form = Open(driver, "frmOpenInvoices", 7212);
                grid = Grid(form);
                driver.PumpUntil(() => grid.Rows.Count == 1);
                Assert.Equal(("1002", "49", new DateTime(2026, 11, 15)), ((string)grid.Rows[0].Cells["InvoiceNumber"].Value, (string)grid.Rows[0].Cells["Remainder"].Value, (DateTime)grid.Rows[0].Cells["Duedate"].Value));

                // Another company, with no accounting system: its list is emptied.
                Helper.company = new elbeLix.Company(7213, "No Accounting");
                form.OnCompanyChanged();
                driver.PumpUntil(() => grid.Rows.Count == 0);
                Assert.Empty(driver.Messages);
                form.Close();
            }
        }

        /// <summary>
        /// The recordings (frmRecordings), behind the company's recording password: a wrong
        /// password is refused and logged and the screen closes; the right one lists the company's
        /// recordings of the period, with their Play and Download buttons.
        /// </summary>
        [Fact]
        public void The_recordings_refuse_a_wrong_password_and_list_the_companys_recordings_behind_the_right_one()
        {
            Add("Companies", new { ID = 7221, Name = "Recording Test", RecordingPassword = "ear-7221" });
            shell.StandIn.Seed("/office/recordings/v1/Recordings/7221",
                new { id = 1, companyId = 7221, isIncoming = true, startTime = DateTime.Today.AddHours(9), fromNumber = "12345678", toNumber = "87654321", lengthSeconds = 61, employeeAName = "Ole Hansen" });
            Helper.company = new elbeLix.Company(7221, "Recording Test");
            string password = "wrong";
            answerDialog = dialog =>
            {
                if (!(dialog is frmInputBox)) return false;
                ScreenDriver.Control<Control>(dialog, "txtBox").Text = password;
                dialog.DialogResult = DialogResult.OK;
                return true;
            };
            using (var driver = new ScreenDriver(shell))
            {
                var form = Open(driver, "frmRecordings", 7221, true);
                driver.PumpUntil(() => form.IsDisposed);
                Assert.Equal(new[] { "Access denied - attempt logged!" }, driver.Messages);

                password = "ear-7221";
                form = Open(driver, "frmRecordings", 7221, true);
                driver.PumpUntil(() => Grid(form).Columns.Contains("Play"));
                var grid = Grid(form);
                Assert.Equal("12345678", Assert.Single(grid.Rows).Cells["FromNumber"].Value);
                Assert.Single(driver.Messages);
                Assert.Empty(dialogs);
                form.Close();
            }
        }

        /// <summary>
        /// Copying a company's phone setup (frmCopyCompanies): without a source company nothing is
        /// copied; with both chosen and the overwrite of the destination's setup confirmed, the
        /// source's rows are copied to the destination, each DDI with a number of its own and each
        /// SIP extension with a password of its own; the source keeps its rows.
        /// </summary>
        [Fact]
        public void Copying_a_companys_setup_needs_a_source_and_replaces_the_destinations_setup()
        {
            Add("Ddi", new { Id = 0, Company = 7231, DDI = "70707070", Description = "Main number" });
            Add("Ddi", new { Id = 0, Company = 7232, DDI = "80808080", Description = "Old number" });
            Add("sipextensions", new { Id = 0, Company = 7231, Extension = "201", Password = "secret-201" });
            var companies = new[] { new elbeLix.Company(7231, "Copy Source"), new elbeLix.Company(7232, "Copy Destination") };
            Helper.companies = (Helper.companies ?? new List<elbeLix.Company>()).Where(c => c.Id != 7231 && c.Id != 7232).Concat(companies).ToList();
            using (var driver = new ScreenDriver(shell))
            {
                var form = OpenForm(shell, driver, "frmCopyCompanies", 7231);
                var copy = ScreenDriver.Control<RadButton>(form, "radButton1");
                copy.PerformClick();
                Assert.Equal(new[] { "Source company is not selected" }, driver.Messages);

                driver.Messages.Clear();
                ScreenDriver.Control<elbeLix.RadCompanyCombo>(form, "radCompanySource").SetCompany(7231);
                ScreenDriver.Control<elbeLix.RadCompanyCombo>(form, "radCompanyDestination").SetCompany(7232);
                copy.PerformClick();
                Assert.Equal(new[] { "Are you sure ?", "Destination company has already a setup. Are you sure to overwrite ?", "Finished" }, driver.Messages);
                // (The old setup's deleted rows don't reach the stand-in: the save's XML leaves deleted rows out.)
                var ddi = Assert.Single(store.Query("SELECT * FROM Ddi WHERE Company = 7232 AND Description = 'Main number'", null).Rows.Cast<DataRow>());
                Assert.Matches("^[1-9][0-9]{7}$", (string)ddi["DDI"]);
                Assert.NotEqual("70707070", ddi["DDI"]);
                var extension = Assert.Single(store.Query("SELECT * FROM sipextensions WHERE Company = 7232", null).Rows.Cast<DataRow>());
                Assert.Equal("201", extension["Extension"]);
                Assert.NotEqual("secret-201", extension["Password"]);
                Assert.Single(store.Query("SELECT * FROM Ddi WHERE Company = 7231", null).Rows);
                form.Close();
            }
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));
    }
}
