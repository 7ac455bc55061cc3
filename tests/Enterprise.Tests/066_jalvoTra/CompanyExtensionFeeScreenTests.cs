using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The company's extension fees (frmCompanyExtensionFee) as the program opens it: its form made
    /// as FormLoader makes it, with the CompanyExtensionFees ribbon class's layout buttons, its
    /// pivot filled from the order service stand-in's companies, extensions, numbers, faxes,
    /// financial lines and flat-rate products.
    /// </summary>
    [Collection("Shell")]
    public class CompanyExtensionFeeScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public CompanyExtensionFeeScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>Saves the rows as a table of the given columns ("Name:type", text when untyped).</summary>
        private void Save(string name, string columns, params object[][] rows)
        {
            var table = new DataTable(name);
            foreach (var c in columns.Split(' ').Select(c => c.Split(':')))
                table.Columns.Add(c[0], c.Length == 1 ? typeof(string) : c[1] == "int" ? typeof(int) : c[1] == "decimal" ? typeof(decimal) : typeof(DateTime));
            foreach (var row in rows) table.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            store.Save(table);
        }

        /// <summary>
        /// Opens the program as RadMain does for one that names the form and its ribbon class: the
        /// form and the ribbon class made by name, the program's ribbon built from the sign-in's
        /// ribbons, then shown.
        /// </summary>
        private frmCompanyExtensionFee Open(ScreenDriver driver, int programId)
        {
            var program = new MyjalvoTraSystem { ID = programId, MenuName = "Extension Fees", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvoTra.frmCompanyExtensionFee", SQLName = string.Empty, clsName = "CompanyExtensionFees" };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Where(p => p.ID != programId).Append(program).ToArray();
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != programId)
                .Concat(new[] { "SaveLayout", "LoadDefaultLayout" }.Select(c => new MyjalvoTraRibbon { ERPID = programId, Name = c, Command = c, GroupName = "Layout", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Command })).ToArray();
            var form = (frmCompanyExtensionFee)FormLoader.CreateObject(typeof(frmCompanyExtensionFee).Assembly, "frmCompanyExtensionFee");
            form.Program = program;
            var radProgram = new Rad3Program { program = program, MdiChild = form, MainProgram = true };
            // The program's ribbon class, made as FormLoader makes a class from the program's assembly
            // (by its name alone FormLoader reads the assemblies beside the running program: the test host's).
            radProgram.ribclass = (jalvoTra.RibbonClasses.RibbonClass)FormLoader.CreateObject(typeof(frmCompanyExtensionFee).Assembly, "RibbonClasses.CompanyExtensionFees");
            radProgram.ribclass.RadProgram = radProgram;
            form.RadProgram = radProgram;
            var ribbon = radProgram.LoadRibbonTabs();
            driver.PumpUntil(() => ribbon.IsCompleted);
            form.Show();
            return form;
        }

        /// <summary>
        /// The company's billable items, one row each with its fee less its discount: an extension
        /// (100 less 15 % = 85, its phone type by description), a number, a fax, an open financial
        /// line ((10 - 4 cost) × 3 = 18; a closed one and one starting later left out) and a
        /// flat-rate product at the product's fee less its cost; the company's and economic
        /// system's names added. "SaveLayout" writes the pivot's layout to the file chosen and as
        /// the user's startup layout.
        /// </summary>
        [Fact]
        public void The_company_s_items_are_listed_with_their_discounted_fees_and_the_layout_is_saved()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                Add("Companies", new { ID = 8260, Name = "Fee Test", WLOperatorID = wlo, EconomicSystemID = 8261, Country = "DK" });
                Add("EconomicSystems", new { ID = 8261, Name = "Fee Economics" });
                Add("PhoneTypes", new { ID = 8262, PhoneType = "T46-8260", Name = "T46-8260", Description = "Yealink T46" });
                Add("SIPExtensions", new { ID = 8263, Company = 8260, Extension = "201", Name = "Reception", PhoneType = "T46-8260" });
                Add("DDI", new { ID = 8264, Company = 8260, Extension = 201, DDI = "4570826001" });
                Add("Faxes", new { ID = 8265, Company = 8260, Extension = 301, FromName = "Fax Office" });
                Add("Products", new { ID = 8266, Name = "Hosted PBX 8260", MonthlyFee = 50m, MonthlyCost = 20m });
                Save("ExtensionFees", "ID:int Company:int ExtensionType InvoiceCompanyID:int Fee:decimal DiscountPct:decimal",
                    new object[] { 8267, 8260, "Extension", null, 100m, 15m }, new object[] { 8268, 8260, "DDI", null, 20m, 0m }, new object[] { 8269, 8260, "Fax", null, 30m, 10m });
                Save("Financials", "ID:int Company:int Text InvoiceCompanyID:int Fee:decimal DiscountPct:decimal Cost:decimal Count:int StartDate:date Closed:date",
                    new object[] { 8270, 8260, "Support 8260", null, 10m, 0m, 4m, 3, null, null },
                    new object[] { 8271, 8260, "Closed 8260", null, 99m, 0m, null, 1, null, DateTime.Today.AddDays(-1) },
                    new object[] { 8272, 8260, "Later 8260", null, 99m, 0m, null, 1, DateTime.Today.AddDays(5), null });
                Save("DraviLor", "ID:int Company:int ProductID:int LineID InvoiceText InvoiceCompanyID:int Price:decimal Cost:decimal StartDate:date Closed:date",
                    new object[] { 8273, 8260, 8266, "L8260", null, null, null, null, DateTime.Today.AddDays(-5), null });
                Helper.company = new elbeLix.Company(8260, "Fee Test");
                var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "extensionfee8260-" + Guid.NewGuid().ToString("N"))).FullName;
                var file = Path.Combine(folder, "fees8260.xml");
                var startup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ipn.ExtensionFee.last." + Helper.loginResult.UserLogin.ID + ".xml");
                var startupBefore = File.Exists(startup) ? File.ReadAllBytes(startup) : null;

                var form = Open(driver, 8260);
                try
                {
                    var shown = (DataTable)ScreenDriver.Control<RadPivotGrid>(form, "pvtgrdExtensionFee").DataSource;
                    Assert.Equal(new[]
                    {
                        ("DDI", "4570826001", 20m, "No PhoneType Data"),
                        ("DraviLor", "L8260 Hosted PBX 8260", 30m, "No PhoneType Data"),
                        ("Extension", "201-Reception", 85m, "Yealink T46"),
                        ("Fax", "301-Fax Office", 27m, "No PhoneType Data"),
                        ("Financials", "Support 8260", 18m, "No PhoneType Data"),
                    }, shown.Rows.Cast<DataRow>().Select(r => ((string)r["Type"], (string)r["Text"], (decimal)r["Fee"], (string)r["PhoneType"])).OrderBy(r => r.Item1));
                    Assert.All(shown.Rows.Cast<DataRow>(), r => Assert.Equal(("8260-Fee Test", "8261-Fee Economics", ""), ((string)r["CompanyDesc"], (string)r["EconomicSystemDesc"], (string)r["InvoiceCompanyDesc"])));

                    // "SaveLayout": the file chosen in Mono's save dialog, the folder typed first (the one it starts
                    // in may not exist here), then the file by its full path (a save dialog keeps its own folder for a bare name).
                    using (ScreenDriver.AnswerFileDialogs(folder, file))
                    {
                        ((RadButtonElement)form.RadProgram.GetRadItem("SaveLayout")).PerformClick();
                    }
                    foreach (var layout in new[] { file, startup })
                    {
                        var saved = XElement.Load(layout);
                        Assert.Equal(new[] { "Type", "CompanyDesc", "Text" }, saved.Element("Rows").Elements().Select(g => (string)g.Attribute("PropertyName")));
                        Assert.Equal(new[] { "Count", "Sum", "Average" }, saved.Element("Aggregates").Elements().Select(a => (string)a.Attribute("Function")));
                    }
                    Assert.Empty(driver.Errors);
                }
                finally
                {
                    form.Close();
                    Directory.Delete(folder, true);
                    if (startupBefore != null) File.WriteAllBytes(startup, startupBefore);
                    else File.Delete(startup);
                }
            }
        }
    }
}
