using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.Dialogs;
using jalvoTra.RibbonClasses;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The SIM card import (frmImportSIM, a program opened by its form name), the TFS status of a
    /// task (frmTFSTaskCheck, the task ribbon's "CheckTFSTask") and the prefix import
    /// (frmPrefixNVImportDialog, PrefixesNVRibbon's "ImportFile"), on the stand-ins.
    /// </summary>
    [Collection("Shell")]
    public class ImportAndSetupScreensTests
    {
        private readonly ShellFixture shell;

        public ImportAndSetupScreensTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// Runs the action while a timer hands each modal dialog it shows (a Windows message box's
        /// text is recorded and the box closed; Mono's file dialog gets the file) to the handler, once each.
        /// </summary>
        private static List<string> WhileShown(Action action, Action<Form> handle, string file = null)
        {
            var messages = new List<string>();
            // The dialogs open already are not this action's.
            var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && handled.Add(f)).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add(ScreenDriver.Control<string>(form, "msgbox_text"));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        // Mono's open file dialog: the file's folder and then its name typed, and Open clicked for each.
                        // The file's folder opened first: the folder the dialog starts in may not exist here.
                        ScreenDriver.TypeInFileDialog(form, Path.GetDirectoryName(file), Path.GetFileName(file));
                    }
                    else
                    {
                        // Not handed again to this timer while the handler shows dialogs of its own.
                        timer.Stop();
                        handle(form);
                        timer.Start();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }

        /// <summary>
        /// The SIM import, made as FormLoader makes a form program's form and shown (RadMain.OpenForm
        /// ends the test host's process for this form; cause not found): the 3 network (LorvaNo)
        /// offers normal cards only, so choosing it takes back an eSIM choice; the eSIM file chosen
        /// for SYSAZA is uploaded to the mobile service under the operator and the card type, and
        /// "Completed" is shown. The screen checks no input of its own.
        /// </summary>
        [Fact]
        public void An_esim_file_is_imported_for_the_network_and_the_lorvano_network_takes_normal_cards_only()
        {
            // In a folder of its own: the file dialog lists the folder it is in.
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "esims7750")).FullName, "esims7750.txt");
            File.WriteAllText(file, "89450000000077500001;238010077500001");
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7750, "SIM Test");
                // Made as FormLoader.CreateObject makes a form from the program's assembly.
                using (var form = (frmImportSIM)FormLoader.CreateObject(typeof(frmImportSIM).Assembly, "frmImportSIM"))
                {
                    form.Show();
                    var eSim = ScreenDriver.Control<RadioButton>(form, "radioESim");
                    eSim.Checked = true;
                    ScreenDriver.Control<RadioButton>(form, "radioLorvaNo").Checked = true;
                    Assert.False(eSim.Visible);
                    Assert.True(ScreenDriver.Control<RadioButton>(form, "radioNormal").Checked);

                    ScreenDriver.Control<RadioButton>(form, "radioSYSAZA").Checked = true;
                    eSim.Checked = true;
                    Assert.Empty(WhileShown(() => ScreenDriver.Control<RadButton>(form, "buttonChooseFiles").PerformClick(), null, file));
                    driver.PumpUntil(() => driver.Messages.Count > 0);
                    Assert.Equal(new[] { "Completed" }, driver.Messages);
                    var upload = Assert.Single(shell.StandIn.Stored("/mobiles/api/SimCards/csv"));
                    Assert.Equal("esims7750.txt", (string)upload["fileName"]);
                    Assert.Equal("89450000000077500001;238010077500001", (string)upload["content"]);
                    Assert.Equal("2", (string)upload["simCardType"]);
                    // Under the operator (1) and the network SYSAZA (3).
                    Assert.Contains("esims7750.txt", new System.Net.WebClient().DownloadString(shell.StandIn.Host.BaseAddress + "/mobiles/api/SimCards/1/3/csv"));
                }
            }
        }

        /// <summary>
        /// The task list's "Check TFS task" (the Task ribbon class, made as FormLoader makes it, on
        /// the selected task): frmTFSTaskCheck shows the TFS work item the TFS service gives for
        /// the task's TFS id, with its child tasks. The screen shows only; it checks no input.
        /// </summary>
        [Fact]
        public void The_tfs_status_of_the_selected_task_is_shown_with_its_child_tasks()
        {
            // Found by its "…Id" property, as one item.
            shell.StandIn.Seed("/tfssync/api/tasks/CheckTask", new
            {
                tfsId = 7751, taskName = "Number porting", status = "Active", remainingHours = 6.5, workedOnBy = "Ole",
                childs = new[] { new { tfsId = 7752, taskName = "Port numbers", status = "New", remainingHours = 2.0, workedOnBy = "Eva", isChild = true } },
            });
            using (var driver = new ScreenDriver(shell))
            {
                var tasks = new DataTable("Tasks");
                tasks.Columns.Add("Id", typeof(int));
                tasks.Columns.Add("TFSTaskId", typeof(int));
                var ribbon = (RibbonClass)FormLoader.CreateObject(typeof(RibbonClass).Assembly, "RibbonClasses.Task");
                ribbon.SelectedRow = tasks.Rows.Add(7750, 7751);
                var shown = new List<string>();
                int children = 0;
                WhileShown(() => ribbon.OnCommand(new MyjalvoTraRibbon { Command = "CheckTFSTask" }), form =>
                {
                    var status = ScreenDriver.Control<RadLabel>(form, "radLabel7");
                    driver.PumpUntil(() => form.Enabled && status.Text == "Active");
                    shown.AddRange(new[] { "radLabel2", "radLabel6", "radLabel8" }.Select(label => ScreenDriver.Control<RadLabel>(form, label).Text));
                    children = ScreenDriver.Control<RadListView>(form, "radListView1").Items.Count;
                    ScreenDriver.Control<RadButton>(form, "radButton1").PerformClick();
                });
                Assert.Equal(new[] { "Number porting", "6.5", "Ole" }, shown);
                Assert.Equal(1, children);
                Assert.Empty(driver.Messages);
            }
        }

        /// <summary>
        /// The prefix list's "Import file" (PrefixesNVRibbon, made by the container as the program
        /// makes its ribbon class): frmPrefixNVImportDialog refuses OK without a file; the file
        /// chosen gives its header's columns, and it is uploaded to the prefix service for the
        /// company with the separator and the column order.
        /// </summary>
        [Fact]
        public void A_prefix_file_is_uploaded_for_the_company_and_ok_without_a_file_is_refused()
        {
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prefixes7753")).FullName, "prefixes7753.csv");
            File.WriteAllText(file, "Prefix;Name\n4570;Danish fixed");
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7753, "Prefix Test");
                var ribbon = Autofac.ResolutionExtensions.Resolve<PrefixesNVRibbon>(IOC.diContainer);
                ribbon.RadProgram = new Rad3Program { program = new MyjalvoTraSystem { ID = 7753, MenuName = "Prefixes" } };
                List<string> refusals = null, columns = null;
                WhileShown(() => ribbon.OnCommand(new MyjalvoTraRibbon { Command = "ImportFile" }), dialog =>
                {
                    var ok = (Button)dialog.AcceptButton;
                    refusals = WhileShown(ok.PerformClick, null);
                    WhileShown(ScreenDriver.Control<Button>(dialog, "btnBrowse").PerformClick, null, file);
                    columns = ((frmPrefixNVImportDialog)dialog).GetColumnOrder();
                    ok.PerformClick();
                });
                driver.PumpUntil(() => shell.StandIn.Stored("/office/Prefixes/v1/Prefixes/Upload").Any());
                Assert.Equal(new[] { "Choose a file and a separator." }, refusals);
                Assert.Equal(new[] { "Prefix", "Name" }, columns);
                var upload = Assert.Single(shell.StandIn.Stored("/office/Prefixes/v1/Prefixes/Upload"));
                Assert.Equal("Prefix;Name\n4570;Danish fixed", (string)upload["content"]);
                Assert.Equal(";", (string)upload["CSVSeperator"]);
                Assert.Equal("True", (string)upload["HasHeader"]);
                Assert.Equal("Name", (string)upload["ColumnOrder"]);
                Assert.Empty(driver.Messages);
            }
        }

        /// <summary>
        /// A new set variable (frmRadSetVariables, a program opened by its form name with no row
        /// chosen): the name and value typed are saved as a new row of the company with Save.
        /// </summary>
        [Fact]
        public void A_new_set_variable_is_saved_for_the_company()
        {
            var store = shell.OrderService.OrderService.Store;
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7754, "Set Variable Test");
                var table = new DataTable("SetVariables");
                foreach (var column in "Extension Name Value ContentHolder GoToExtension LastEditUser CreatedUser".Split(' ')) table.Columns.Add(column);
                table.Columns.Add("ID", typeof(int));
                table.Columns.Add("Company", typeof(int));
                table.Columns.Add("LastEdit", typeof(DateTime));
                table.Columns.Add("Created", typeof(DateTime));
                store.Save(table);
                Helper.loginResult.jalvoTras = Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0];
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                var program = new MyjalvoTraSystem { ID = 7754, MenuName = "Set variable", SQLName = "SetVariables", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "frmRadSetVariables" };
                var form = new frmRadSetVariables();
                main.OpenProgram(program, form, null, null, null);
                driver.PumpUntil(() => main.Currentprogram?.MdiChild == form && !main.Currentprogram.bNewProgram);
                var tab = (DockWindow)form.Parent;
                tab.DockState = DockState.Floating;
                driver.PumpUntil(() => ScreenDriver.Control<RadButton>(form, "radBtnSave").Visible);

                ScreenDriver.Control<RadTextBox>(form, "radTxtName").Text = "greeting";
                ScreenDriver.Control<RadTextBoxControl>(form, "radTxtValue").Text = "hello";
                ScreenDriver.Control<RadButton>(form, "radBtnSave").PerformClick();

                var saved = store.Query("SELECT * FROM SetVariables WHERE Company = @company", new object[] { "@company", 7754 }).Rows.Cast<DataRow>().Single();
                Assert.Equal(("greeting", "hello"), ((string)saved["Name"], (string)saved["Value"]));
                if (!tab.IsDisposed) tab.Close();
            }
        }
    }
}
