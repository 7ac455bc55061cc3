using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.RibbonClasses;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The employees program's ribbon (RibbonClasses.EmployeeRibbon, made by the container as
    /// FormLoader makes a ribbon class it registers): "EmployeeCSVImport" reads the CSV file chosen in the
    /// file dialog and sends its employees to the employee service (the REST stand-in).
    /// </summary>
    [Collection("Shell")]
    public class EmployeeCsvImportTests
    {
        private const string Sent = "/office/Employees/v1/Employees/csvImport";
        private readonly ShellFixture shell;

        public EmployeeCsvImportTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// Runs the ribbon's "EmployeeCSVImport" for the company on a file of the CSV template's
        /// columns (Companies' "CSVTemplate"), one line for each employee (name, department, order
        /// number, company; the other cells empty), picked in the file dialog, with the operator's
        /// department "Salg" (5); waits for "Done" or the import's own error box (Mono's, closed).
        /// Returns what was sent to the employee service and the error boxes' texts.
        /// </summary>
        internal static (List<JsonObject> Sent, List<string> Errors) Import(ShellFixture shell, ScreenDriver driver, RibbonClass ribbon, int company, params (string Name, string Department, string OrderNumber, string Company)[] employees) =>
            Import(shell, driver, ribbon, company, employees.Select(e =>
            {
                var cells = new string[32];
                (cells[1], cells[24], cells[26], cells[30]) = (e.Name, e.Department, e.OrderNumber, e.Company);
                return cells;
            }).ToArray());

        /// <summary>The same, with each line's 32 cells in the template's column order.</summary>
        internal static (List<JsonObject> Sent, List<string> Errors) Import(ShellFixture shell, ScreenDriver driver, RibbonClass ribbon, int company, params string[][] lines)
        {
            const string header = "E-mail;Navn;Lokal Nr.;Mobil Nr.;SIP-enablet;SIP Enhedstype;DID;MAC adresse;Skype aktiveret;Skype-bruger;Skype Nr.;Fælles optaget;Banke På;Send voicemail til Email;Slet voicemail når sendt til email;SMS ved ny voicemail;Efter X sekunder, viderestil til Y;Viderestil ubetinget til Nr;Viderestil til voicemail efter X sekunder;Tillad administration;Tillad Mobil Selvbetjening;Tillad visning af Dashboard;Tillad omstillingsfunktionalitet på dashboard;Tillad Uni-Connect;Afdeling;Kun lokal-kald;Ordernumber;ICC;AbbTybe;PortDate;Firma ID;Donor ICC;";
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "employees" + company)).FullName, "employees" + company + ".csv");
            File.WriteAllLines(file, new[] { header }.Concat(lines.Select(cells => string.Join(";", cells) + ";")));
            shell.StandIn.Seed("/erp/api/Department/GetDepartments/" + Helper.WLOperatorID, new { id = 5, name = "Salg", wlOperatorID = Helper.WLOperatorID });
            int before = shell.StandIn.Stored(Sent).Count;
            var errors = new List<string>();
            Helper.company = new elbeLix.Company(company, "CSV Test");
            ribbon.RadProgram = new Rad3Program();
            using (var boxes = new Timer { Interval = 50 })
            using (ScreenDriver.AnswerFileDialogs(Path.GetDirectoryName(file), Path.GetFileName(file)))
            {
                boxes.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList().ForEach(f =>
                {
                    errors.Add(ScreenDriver.Control<string>(f, "msgbox_text"));
                    f.DialogResult = DialogResult.OK;
                });
                boxes.Start();
                ribbon.OnCommand(new MyjalvoTraRibbon { Command = "EmployeeCSVImport" });
                driver.PumpUntil(() => driver.Messages.Contains("Done") || errors.Any());
            }
            return (shell.StandIn.Stored(Sent).Skip(before).ToList(), errors);
        }

        /// <summary>
        /// The lines that read are sent in one request, each under its own company (the open one
        /// where the line names none) and with the operator's department of its name; the line whose
        /// order number is not a number is reported by its line number, and the rest still sent.
        /// </summary>
        [Fact]
        public void The_file_s_employees_are_sent_to_the_employee_service_and_a_line_that_does_not_read_is_reported()
        {
            using (var driver = new ScreenDriver(shell))
            {
                // FormLoader.CreateObject's step for a class the container makes: the lookup by name
                // before it loads jalvoTra.dll from the start folder, which is not the test host's.
                var ribbon = (RibbonClass)FormLoader.TryGetInstanceFromDiContainer(typeof(EmployeeRibbon));
                var (sent, errors) = Import(shell, driver, ribbon, 7071, ("Ole Hansen", "Salg", "", ""), ("Eva Berg", "", "17", "7072"), ("Bo Lund", "", "x17", ""));

                Assert.Empty(errors);
                Assert.Equal(new[] { $"failed to read lines at these numbers{Environment.NewLine}4,{Environment.NewLine}", "Done" }, driver.Messages);
                Assert.Equal(new[] { ("Ole Hansen", 7071, (int?)5, 0), ("Eva Berg", 7072, null, 17) },
                    sent.Select(e => ((string)e["Name"], (int)e["CompanyID"], (int?)e["DepartamentID"], (int)e["OrderNumber"])));
            }
        }

        /// <summary>
        /// A line with both a Skype number ("Skype Nr.") and a call-waiting value ("Banke På"):
        /// each is sent in its own field.
        /// </summary>
        [Fact]
        public void A_lines_skype_number_and_call_waiting_are_sent_each_in_its_own_field()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var ribbon = (RibbonClass)FormLoader.TryGetInstanceFromDiContainer(typeof(EmployeeRibbon));
                var cells = new string[32];
                (cells[1], cells[10], cells[12]) = ("Ole Hansen", "4512", "1");
                var (sent, errors) = Import(shell, driver, ribbon, 7079, cells);

                Assert.Empty(errors);
                Assert.Equal((4512, 1), ((int)sent.Single()["SkypeNumber"], (int)sent.Single()["Knock"]));
            }
        }
    }
}
