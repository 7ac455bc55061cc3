using System;
using System.Data;
using System.IO;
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
    /// The VIES validation program: a table program whose ribbon class is ViesValidation, opened
    /// from the menu as TableEditorTests opens one, its rows from the order service stand-in; its
    /// commands "ImportVatNumbers" (the dialog frmImportVatNumbers) and "ValidateVatNumbers" post
    /// to the VIES validation service under ApiProdURL (the REST stand-in).
    /// </summary>
    [Collection("Shell")]
    public class VatValidationScreenTests
    {
        private const int ProgramId = 8300;
        private const string Service = "/apiprod/api/VIESValidation/v1/";
        private readonly ShellFixture shell;

        public VatValidationScreenTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// Opens the program from the menu (its rows the table saved for it, the company's), gives it
        /// its ribbon class, and waits for the rows; an error the opening shows fails the test
        /// instead of leaving its window open.
        /// </summary>
        private static Rad3Program Open(ScreenDriver driver)
        {
            var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "VIES validation " + ProgramId, MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = "VatNumbers" };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Where(p => p.ID != ProgramId).Append(program).ToArray();
            Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];

            var rows = new DataTable("VatNumbers");
            rows.Columns.Add("ID", typeof(int));
            rows.Columns.Add("Company", typeof(int));
            rows.Columns.Add("VatNumber", typeof(string));
            rows.Columns.Add("Valid", typeof(bool));
            rows.Rows.Add(8301, 8300, "DK83000001", true);
            rows.Rows.Add(8302, 8300, "SE830000000201", false);
            MDIMain.SaveDataSet(ProgramId, new DataSet { Tables = { rows } });

            Helper.company = new elbeLix.Company(8300, "VIES Test");
            var main = RadMain.Instance;
            typeof(RadMain).GetMethod("LoadWindowPositions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, null);
            Assert.True(main.OpenProgram(program.MenuName));
            Assert.Empty(driver.Errors);
            driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && main.Currentprogram.program.ID == ProgramId && !main.Currentprogram.bNewProgram);
            var opened = main.Currentprogram;
            // The program's ribbon class (clsName "ViesValidation"), made as FormLoader makes it from
            // 068's assembly: the test host has no jalvano.dll in its start folder, where
            // Rad3Program's lookup by name loads it from.
            opened.ribclass = (jalvoTra.RibbonClasses.RibbonClass)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "RibbonClasses.ViesValidation");
            opened.ribclass.RadProgram = opened;
            ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
            driver.PumpUntil(() => opened.MdiChild.RadGrid.Rows.Count == 2 && !opened.IsExecuting);
            return opened;
        }

        /// <summary>Sends the command to the ribbon class as its ribbon button does, filling the import dialog when it shows.</summary>
        private static void Import(Rad3Program program, string lines, bool removeOthers)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<jalvano.frmImportVatNumbers>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    var controls = Descendants(dialog).ToList();
                    controls.OfType<TextBox>().Single().Text = lines;
                    controls.OfType<CheckBox>().Single().Checked = removeOthers;
                    controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                };
                timer.Start();
                program.ribclass.OnCommand(new MyjalvoTraRibbon { Name = "ImportVatNumbers", Command = "ImportVatNumbers" });
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        private string[] Posted(string method) => shell.StandIn.Stored(Service + method).Select(item => (string)item["value"]).ToArray();

        /// <summary>
        /// The list shows the seeded VAT numbers; an import adds the typed numbers (trimmed, each
        /// once) with AddVatNumbers, with "remove VAT numbers not in the list" ticked it sets them
        /// with SetVatNumbers, and each import starts the validation; an empty list imports
        /// nothing and starts no validation.
        /// </summary>
        [Fact]
        public void Typed_vat_numbers_are_added_or_set_and_validated_and_an_empty_list_imports_nothing()
        {
            var log = new StringWriter();
            var previousLog = shell.StandIn.Host.Log;
            shell.StandIn.Host.Log = TextWriter.Synchronized(log);
            try
            {
                using (var driver = new ScreenDriver(shell))
                {
                    var program = Open(driver);
                    var grid = program.MdiChild.RadGrid;
                    Assert.Equal(new object[] { "DK83000001", "SE830000000201" }, grid.Rows.Select(r => r.Cells["VatNumber"].Value).ToArray());
                    int Validations() => log.ToString().Split('\n').Count(line => line.StartsWith("POST /apiprod/api/VIESValidation/v1/ValidateVatNumbers", StringComparison.Ordinal));

                    Import(program, "", false);
                    Import(program, "  \r\n", true);
                    driver.PumpUntil(() => !program.IsExecuting);
                    Assert.Empty(Posted("AddVatNumbers"));
                    Assert.Empty(Posted("SetVatNumbers"));
                    Assert.Equal(0, Validations());

                    Import(program, " DE830000003 \r\n\r\nde830000003\r\nFR83000000004", false);
                    driver.PumpUntil(() => Validations() == 1);
                    Assert.Equal(new[] { "DE830000003", "FR83000000004" }, Posted("AddVatNumbers"));
                    Assert.Empty(Posted("SetVatNumbers"));

                    Import(program, "NL830000005B01", true);
                    driver.PumpUntil(() => Validations() == 2);
                    Assert.Equal(new[] { "NL830000005B01" }, Posted("SetVatNumbers"));
                    Assert.Equal(2, Posted("AddVatNumbers").Length);

                    program.ribclass.OnCommand(new MyjalvoTraRibbon { Name = "ValidateVatNumbers", Command = "ValidateVatNumbers" });
                    driver.PumpUntil(() => Validations() == 3);
                    // Refreshed after each call: the list still shows its rows.
                    driver.PumpUntil(() => !program.IsExecuting && grid.Rows.Count == 2);
                    Assert.Empty(driver.Messages);
                    program.MdiChild.Close();
                }
            }
            finally
            {
                shell.StandIn.Host.Log = previousLog;
            }
        }
    }
}
