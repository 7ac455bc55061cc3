using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The table editor (a table program, command type 1: frmRadTableEdit with its RadTableEdit)
    /// opened from the menu by RadMain.OpenProgram, its rows from the order service stand-in, a row
    /// edited in the detail view (frmRadDetailView, opened by a double click on the row) and saved
    /// with the ribbon's Save, the field rules the start loaded (Helper.JScript) checked first.
    /// The main window's load (RadMain_Load) stops in the test host, whose AppDomain has no entry
    /// assembly (SetupRemoteActions); of what the load sets up, opening a program needs only the
    /// grid layouts, which the test reads with the load's own step LoadWindowPositions. The window
    /// is not shown, so the rows come with the ribbon's Refresh instead of the editor's first show.
    /// </summary>
    [Collection("Shell")]
    public class TableEditorTests
    {
        private const int ProgramId = 7661;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public TableEditorTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private string SavedName() => (string)store.Snapshot(new[] { "Gadgets" }).Tables[0].Select("Company = 7661").Single()["Name"];

        /// <summary>
        /// What the sign-in gives: the menu entry "Gadgets", its program row naming the table Gadgets
        /// by SQLName in the order service (its field rule, a name of at most 20 characters, the
        /// fixture seeds for the start to load); then the table's row.
        /// </summary>
        private void Seed()
        {
            if (Helper.loginResult.jalvoTras?.Any(p => p.ID == ProgramId) == true) return;
            var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "Gadgets", MenuPosition = 1, CommandType = (int)EnumCommandTypeId.Table, SQLName = "Gadgets" };
            Helper.loginResult.jalvoTras = (Helper.loginResult.jalvoTras ?? new MyjalvoTraSystem[0]).Concat(new[] { program }).ToArray();
            // The sign-in's lists that are empty here arrive as null (protobuf gives no empty arrays).
            Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
            Helper.loginResult.ColumnFormattings = Helper.loginResult.ColumnFormattings ?? new MyjalvoTraColumnFormatting[0];
            store.AddRow("jalvoTra", new Dictionary<string, object> { ["ID"] = ProgramId, ["MenuName"] = "Gadgets", ["CommandType"] = (int)EnumCommandTypeId.Table, ["SQLName"] = "Gadgets" });
            store.AddRow("Gadgets", new Dictionary<string, object> { ["ID"] = 1, ["Company"] = 7661, ["Name"] = "Desk phone" });
        }

        [Fact]
        public void A_row_edited_in_the_detail_view_is_saved_and_a_name_the_field_rule_refuses_is_not()
        {
            using (var driver = new ScreenDriver(shell))
            {
                Seed();
                Helper.company = new elbeLix.Company(7661, "Table Test");
                var main = RadMain.Instance;
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                Assert.True(main.OpenProgram("Gadgets"));
                driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && !main.Currentprogram.bNewProgram);
                var grid = ((frmRadTableEdit)main.Currentprogram.MdiChild).radTableEdit1.RadGridView1;
                ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
                driver.PumpUntil(() => grid.Rows.Count > 0 && !main.Currentprogram.IsExecuting);

                Assert.Equal("Desk phone", EditName(grid, "Conference phone with video"));
                ScreenDriver.Control<RadButtonElement>(main, "radBtnSave").PerformClick();
                Assert.Contains("Error Message : At most 20 characters", Assert.Single(driver.Messages));
                Assert.Equal("Desk phone", SavedName());

                Assert.Equal("Conference phone with video", EditName(grid, "Conference phone"));
                ScreenDriver.Control<RadButtonElement>(main, "radBtnSave").PerformClick();
                Assert.Equal("Conference phone", SavedName());
                Assert.Single(driver.Messages);
            }
        }

        /// <summary>
        /// The ribbon's New with a default-value formatting (formatting 1) of the Company column that
        /// names the default parameter @company: the detail view opens on a new row that holds the
        /// company worked on.
        /// </summary>
        [Fact]
        public void A_new_row_gets_the_company_that_its_default_value_at_company_names()
        {
            using (var driver = new ScreenDriver(shell))
            {
                Seed();
                Helper.company = new elbeLix.Company(7661, "Table Test");
                var formattings = Helper.loginResult.ColumnFormattings;
                Helper.loginResult.ColumnFormattings = formattings.Append(new MyjalvoTraColumnFormatting { jalvoTraID = ProgramId, FormattingID = 1, ColumnName = "Company", FormattingValue = "@company" }).ToArray();
                try
                {
                    var main = RadMain.Instance;
                    typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    Assert.True(main.OpenProgram("Gadgets"));
                    driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmRadTableEdit && !main.Currentprogram.bNewProgram);
                    var grid = ((frmRadTableEdit)main.Currentprogram.MdiChild).radTableEdit1.RadGridView1;
                    ScreenDriver.Control<RadButtonElement>(main, "radBtnRefresh").PerformClick();
                    driver.PumpUntil(() => grid.Rows.Count > 0 && !main.Currentprogram.IsExecuting);

                    object company = null;
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<frmRadDetailView>().FirstOrDefault(f => f.Visible);
                        if (dialog == null) return;
                        timer.Stop();
                        company = dialog.CurrentRow["Company"];
                        ((Button)dialog.CancelButton).PerformClick();
                    };
                    timer.Start();
                    ScreenDriver.Control<RadButtonElement>(main, "radBtnNew").PerformClick();
                    timer.Dispose();

                    Assert.Equal(7661, company);
                }
                finally
                {
                    Helper.loginResult.ColumnFormattings = formattings;
                }
            }
        }

        /// <summary>Double-clicks the row, types the name in the detail view and confirms; gives the name the detail view showed.</summary>
        private static string EditName(RadGridView grid, string name)
        {
            string shown = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmRadDetailView>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Stop();
                var item = Descendants(dialog.DetailView).OfType<RadDetailViewItem>().Single(i => i.Column.ColumnName == "Name");
                var text = ScreenDriver.Control<RadTextBox>(item, "radTextBox");
                shown = text.Text;
                text.Text = name;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            grid.Rows[0].IsSelected = true;
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["Name"].Index, 0) });
            timer.Dispose();
            return shown;
        }

        private static IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
