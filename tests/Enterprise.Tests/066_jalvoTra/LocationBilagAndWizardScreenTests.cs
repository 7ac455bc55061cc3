using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.EmployeeWizard;
using jalvoTra.RibbonClasses;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The appendix import (frmImportBilag) and the company's location numbers
    /// (frmCompanyLocationSetup), form programs made as FormLoader makes a program's form, on the
    /// REST stand-in under the ApiProdURL setting; and the employee wizard's location choice
    /// (frmCheckItems, opened from its completion page).
    /// </summary>
    [Collection("Shell")]
    public class LocationBilagAndWizardScreenTests
    {
        private const string Appendices = "/apiprod/api/ImportAppendix/v1/Postnord";
        private const string LocationNumbers = "/apiprod/api/customer/Locations/v1/Numbers";

        private readonly ShellFixture shell;

        public LocationBilagAndWizardScreenTests(ShellFixture shell) => this.shell = shell;

        /// <summary>The form program made as FormLoader makes it from the program's assembly, with its program, and shown.</summary>
        private static T Open<T>(int programId, string menuName) where T : mdiChild
        {
            var program = new MyjalvoTraSystem { ID = programId, MenuName = menuName, CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvoTra." + typeof(T).Name };
            var form = (T)FormLoader.CreateObject(typeof(T).Assembly, typeof(T).Name);
            form.Program = program;
            form.RadProgram = new Rad3Program { program = program, MainProgram = true, MdiChild = form };
            form.Show();
            return form;
        }

        /// <summary>
        /// The appendix import: the file chosen in the dialog the screen opens is uploaded, as its
        /// bytes under its bare name, to the appendix service; "Upload started." shows, then the
        /// service's result, and No leaves the clipboard alone. The screen checks no input of its
        /// own (the service judges the file).
        /// </summary>
        [Fact]
        public void An_appendix_file_is_uploaded_to_the_appendix_service_and_its_result_shown()
        {
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bilag8150")).FullName, "bilag8150.xlsx");
            var bytes = new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x14, 0x00, 0xFF, 0xFE, 0x81, 0x50 };
            File.WriteAllBytes(file, bytes);
            using (var driver = new ScreenDriver(shell, box => box.ButtonsConfiguration == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK))
            using (ScreenDriver.AnswerFileDialogs(Path.GetDirectoryName(file), Path.GetFileName(file)))
            {
                Helper.company = new elbeLix.Company(8150, "Bilag Test");
                // The result is shown through the main window (RadMain.Instance.Invoke), which the
                // program shows first; the test host does not show it, so its window handle is
                // made for this test and let go after.
                var main = RadMain.Instance;
                bool made = !main.IsHandleCreated;
                Assert.NotEqual(IntPtr.Zero, main.Handle);
                frmImportBilag form = null;
                try
                {
                    form = Open<frmImportBilag>(8150, "Import bilag");
                    driver.PumpUntil(() => driver.Messages.Count == 2);
                }
                finally
                {
                    if (made) typeof(Control).GetMethod("DestroyHandle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                }

                // The window never stays open: it closes once the upload has started.
                Assert.True(form.IsDisposed);
                Assert.Equal("Upload started.", driver.Messages[0]);
                Assert.Equal("Successfully processed file.\n\nbilag8150.xlsx received: 10 bytes\n\nWould you like to copy the result to your clipboard?", driver.Messages[1]);
                var upload = Assert.Single(shell.StandIn.Stored(Appendices));
                Assert.Equal("bilag8150.xlsx", (string)upload["fileName"]);
                Assert.Equal(bytes, Convert.FromBase64String((string)upload["content"]));
                Assert.Empty(driver.Errors);
            }
        }

        /// <summary>
        /// The company's location numbers: the service's locations and numbers for the chosen
        /// company are shown, a search for a number it lacks is refused, a number added to a
        /// location is saved back to the service under the company, and the form closes.
        /// </summary>
        [Fact]
        public void The_companys_location_numbers_load_a_search_without_match_is_refused_and_an_added_number_is_saved()
        {
            shell.StandIn.Seed(LocationNumbers,
                new
                {
                    company = 8151,
                    locations = new[] { new { id = 8153, name = "Aarhus", availableNumbers = new[] { "70208151" } }, new { id = 8154, name = "Odense", availableNumbers = new string[0] } },
                    allAvailableNumbers = new[] { "70208151", "70208152", "70208153" },
                },
                new { company = 8152, locations = new[] { new { id = 8155, name = "Aalborg", availableNumbers = new string[0] } }, allAvailableNumbers = new[] { "70208159" } });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(8151, "Location Test");
                var form = Open<frmCompanyLocationSetup>(8151, "Location numbers");
                var locations = ScreenDriver.Control<ListBox>(form, "listBoxLocations");
                var numbers = ScreenDriver.Control<ListBox>(form, "listBoxAllNumbers");
                driver.PumpUntil(() => locations.Items.Count == 2);
                Assert.Equal(new[] { "Aarhus", "Odense" }, locations.Items.Cast<Location>().Select(l => l.Name));
                Assert.Equal(new[] { "70208151", "70208152", "70208153" }, numbers.Items.Cast<string>());

                // A number of another company's.
                Assert.True(form.OnRefreshBySearchBox("70208159"));
                Assert.Equal(new[] { "The search string did not match any items in the list" }, driver.Messages);

                // Odense chosen, the number found with the search box, and added to it.
                locations.SelectedIndex = 1;
                form.OnRefreshBySearchBox("70208152");
                ScreenDriver.Control<Button>(form, "btnAdd").PerformClick();
                Assert.Equal(new[] { "70208152" }, ScreenDriver.Control<ListBox>(form, "listboxLocationNumbers").Items.Cast<string>());
                Assert.True(form.HasChanges);
                Assert.True(form.OnSave());

                Assert.True(form.IsDisposed);
                var saved = shell.StandIn.Stored(LocationNumbers).Single(s => s["company"].ToString() == "8151");
                var odense = saved["Locations"].AsArray().Single(l => (string)l["Name"] == "Odense");
                Assert.Equal(new[] { "70208152" }, odense["AvailableNumbers"].AsArray().Select(n => (string)n));
                Assert.True((bool)odense["HasChanges"]);
                Assert.Equal(new[] { "70208151" }, saved["Locations"][0]["AvailableNumbers"].AsArray().Select(n => (string)n));
                Assert.Equal(new[] { "Aalborg" }, shell.StandIn.Stored(LocationNumbers).Single(s => s["company"].ToString() == "8152")["locations"].AsArray().Select(l => (string)l["name"]));
                Assert.Single(driver.Messages);
            }
        }

        /// <summary>
        /// A save of the location numbers while the service can't be reached fails, and the form
        /// stays open with its changes still marked.
        /// </summary>
        [Fact]
        public void A_location_save_the_service_cannot_be_reached_for_leaves_the_changes_marked()
        {
            shell.StandIn.Seed(LocationNumbers,
                new { company = 8156, locations = new[] { new { id = 8157, name = "Vejle", availableNumbers = new string[0] } }, allAvailableNumbers = new[] { "70208156" } });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(8156, "Location Test");
                var form = Open<frmCompanyLocationSetup>(8156, "Location numbers");
                var numbers = ScreenDriver.Control<ListBox>(form, "listBoxAllNumbers");
                driver.PumpUntil(() => numbers.Items.Count == 1);
                numbers.SetSelected(0, true);
                ScreenDriver.Control<Button>(form, "btnAdd").PerformClick();

                shell.StandIn.Host.Stop();
                try
                {
                    Assert.ThrowsAny<Exception>(() => form.OnSave());
                }
                finally
                {
                    shell.StandIn.Host.Start(shell.StandIn.Host.Port);
                }

                Assert.True(form.HasChanges);
                Assert.False(form.IsDisposed);
                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                Assert.Equal(new[] { "You have unsaved changes, are you sure you want to continue?" }, driver.Messages);
                form.Close();
            }
        }

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        /// <summary>Saves one row to the order service stand-in's table, with the columns named ("Name:int" for a number).</summary>
        private void Save(string table, string columns, params object[] values)
        {
            var data = new DataTable(table);
            foreach (var column in columns.Split(' '))
                data.Columns.Add(column.Split(':')[0], column.EndsWith(":int") ? typeof(int) : typeof(string));
            data.Rows.Add(values);
            shell.OrderService.OrderService.Store.Save(data);
        }

        /// <summary>
        /// The employee wizard (the employee list's ribbon, RibbonClasses.Logins, made from the
        /// container as Rad3Program makes it, with its "Wizard" command) gone through page by page
        /// to its completion page: a login the company has already is refused on the login page;
        /// on the completion page the new employee's Locations button opens frmCheckItems with the
        /// company's locations, the one checked is given to the employee, and Save stores the
        /// employee with that location in the data service.
        /// </summary>
        [Fact]
        public void The_wizard_refuses_a_login_in_use_and_saves_the_new_employee_with_the_location_checked_in_the_check_items_dialog()
        {
            const int Company = 8160;
            var store = shell.OrderService.OrderService.Store;
            Save("Employees", "ID:int Company:int Name Login Password Extension EmailAddress JobTitle Phone PrivatePhone PrivateMobile",
                8160, Company, "Ole Hansen", "ole8160", null, "8160", "ole8160@example.com", null, null, null, null);
            Save("Functions_Employee", "ID:int FunctionID:int EmployeeID:int", 8160, 8160, 8160);
            Save("Employee_CompanyLocations", "ID:int WLOperatorId:int Company:int CompanyLocationId:int EmployeeID:int", 8160, Helper.WLOperatorID, Company, 8161, 8160);
            Save("CompanyLocations", "ID:int Company:int Location", 8161, Company, "Aarhus");
            Save("CompanyLocations", "ID:int Company:int Location", 8162, Company, "Odense");

            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(Company, "Wizard Test");
                var ribbon = (RibbonClass)Autofac.ResolutionExtensions.Resolve(IOC.diContainer, typeof(RibbonClass).Assembly.GetType("jalvoTra.RibbonClasses.Logins"));
                string refusal = null, shownLocations = null, cellAfter = null;
                List<string> offered = null;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var wizard = Application.OpenForms.OfType<frmEmployeeWizard>().FirstOrDefault(f => f.Visible);
                    if (wizard == null) return;
                    timer.Stop();
                    var steps = ScreenDriver.Control<RadWizard>(wizard, "radWizard1");
                    T Find<T>(string name) where T : Control => (T)wizard.Controls.Find(name, true).Single();
                    object Page() => steps.SelectedPage.Tag;

                    ScreenDriver.Control<RadSpinEditor>(Descendants(wizard).OfType<NewEmployeeCount>().Single(), "_spinCount").Value = 1;
                    steps.NextButton.PerformClick();
                    Assert.IsType<EmployeeLoginPage>(Page());

                    // A login the company has already.
                    var login = Find<LabelWithTextBox>("login1");
                    login.Text = "ole8160";
                    Find<RadTextBox>("name1").Text = "Wizard Person";
                    Find<RadTextBox>("extension1").Text = "8163";
                    Find<RadTextBox>("email1").Text = "wiz8160@example.com";
                    steps.NextButton.PerformClick();
                    Assert.IsType<EmployeeLoginPage>(Page());
                    refusal = ScreenDriver.Control<ErrorProvider>(Page(), "_errorProvider").GetError(login);

                    login.Text = "wiz8160";
                    steps.NextButton.PerformClick();
                    Assert.IsType<EmployeeFunctionKeyPage>(Page());
                    steps.NextButton.PerformClick();
                    Assert.IsType<EmployeeLocationPage>(Page());
                    steps.NextButton.PerformClick();
                    Assert.Same(steps.CompletionPage, steps.SelectedPage);

                    var completion = Descendants(wizard).OfType<EmployeeCompletion>().Single();
                    var grid = ScreenDriver.Control<RadGridView>(completion, "dtgEmployees");
                    Assert.Equal("wiz8160", grid.Rows[0].Cells["Login"].Value);

                    // The employee's Locations button: frmCheckItems lists the company's locations; Odense is checked and OK pressed.
                    var dialogs = new Timer { Interval = 50 };
                    dialogs.Tick += (s2, e2) =>
                    {
                        var check = Application.OpenForms.OfType<frmCheckItems>().FirstOrDefault(f => f.Visible);
                        if (check == null) return;
                        dialogs.Stop();
                        var list = ScreenDriver.Control<CheckedListBox>(ScreenDriver.Control<CheckItems>(check, "checkItems"), "chkListBoxItems");
                        offered = list.Items.Cast<object>().Select(i => i.ToString()).ToList();
                        list.SetItemChecked(offered.IndexOf("Odense"), true);
                        ScreenDriver.Control<RadButton>(check, "btnOkay").PerformClick();
                    };
                    dialogs.Start();
                    var view = (DataGridView)grid;
                    view.CurrentCell = view.Rows[0].Cells[grid.Columns["Locations"].Index];
                    typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["Locations"].Index, 0) });
                    dialogs.Dispose();
                    cellAfter = grid.Rows[0].Cells["Locations"].Value?.ToString();

                    // Save, pressed as the user presses it.
                    var finish = (Button)steps.FinishButton.GetView();
                    finish.Capture = true;
                    steps.FinishButton.PerformClick();
                    finish.Capture = false;
                };
                timer.Start();
                ribbon.OnCommand(new MyjalvoTraRibbon { Command = "Wizard" });
                timer.Dispose();

                Assert.Equal("<Same login exist!>", refusal);
                Assert.Equal(new[] { "Aarhus", "Odense" }, offered);
                Assert.Equal("Odense", cellAfter);
                Assert.Empty(Application.OpenForms.OfType<frmEmployeeWizard>().Where(f => f.Visible));
                var saved = store.Query("SELECT * FROM Employees WHERE Login = @login", new object[] { "@login", "wiz8160" });
                var employee = Assert.Single(saved.Rows.Cast<DataRow>());
                Assert.Equal(("Wizard Person", Company, "8163", "wiz8160@example.com"), ((string)employee["Name"], (int)employee["Company"], (string)employee["Extension"], (string)employee["EmailAddress"]));
                var location = Assert.Single(store.Query("SELECT * FROM Employee_CompanyLocations WHERE EmployeeID = @id", new object[] { "@id", employee["ID"] }).Rows.Cast<DataRow>());
                Assert.Equal((8162, Company), ((int)location["CompanyLocationId"], (int)location["Company"]));
                Assert.Empty(driver.Messages);
                Assert.Empty(driver.Errors);
            }
        }
    }
}
