/*
 * Tests for the reserved numbers ribbon commands. Run makes the ribbon by its class name, gives it
 * a program hosted in a new mdiChild, and starts a timer that hands the series dialog to the
 * test's steps once that dialog is visible. Before every command, Run makes sure the current
 * company has at least the number 33123401 at price 10, so each test starts from a known row.
 * Reserved reads that company's rows sorted by Number for the assertions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The reserved numbers program's ribbon (RibbonClasses.ReservedNumbers, made by its class
    /// name as FormLoader makes it): "ReserveNumberSeries" asks for a series in
    /// frmReserveNumberSeries, "ImportFromClipboard" reads the clipboard's tab separated lines, and
    /// each saves the new numbers of the company to the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class ReservedNumbersTests
    {
        /// <summary>The company whose numbers a test reserves (the clipboard test takes one of its own).</summary>
        private int company = 7069;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public ReservedNumbersTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>
        /// The filter keeps only the current company's rows. All the numbers have 8 digits, so
        /// sorting them as text gives numeric order.
        /// </summary>
        private DataRow[] Reserved() => store.Snapshot(new[] { "ReservedNumbers" }).Tables[0].Select("Company = " + company, "Number");

        /// <summary>Runs the ribbon command; the user's steps run on the series dialog once it is shown.</summary>
        private void Run(string command, Action<frmReserveNumberSeries> user = null)
        {
            // The table count is checked first because Reserved reads Tables[0], which does not
            // exist before the table has been made.
            if (store.Snapshot(new[] { "ReservedNumbers" }).Tables.Count == 0 || Reserved().Length == 0)
                store.AddRow("ReservedNumbers", new Dictionary<string, object>
                {
                    ["ID"] = 0, ["Company"] = company, ["Number"] = "33123401", ["Price"] = 10.0, ["ReservationEnd"] = new DateTime(2027, 1, 1), ["MobileNetworkOperatorId"] = 1,
                });
            // The shared Helper.company is set to the test's company before the command runs.
            Helper.company = new elbeLix.Company(company, "Numbers Test");
            var ribbon = (RibbonClass)FormLoader.CreateObject(typeof(RibbonClass).Assembly, "RibbonClasses.ReservedNumbers");
            using (var host = new mdiChild())
            {
                ribbon.RadProgram = new Rad3Program { MdiChild = host };
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmReserveNumberSeries>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    // user is null for commands that show no series dialog; it is only called once
                    // such a dialog is visible.
                    user(dialog);
                };
                timer.Start();
                // The timer is disposed even if the command throws, so it cannot tick into a later
                // test.
                try { ribbon.OnCommand(new WebOrderModel.MyjalvoTraRibbon { Command = command }); }
                finally { timer.Dispose(); }
            }
        }

        /// <summary>
        /// Every series entered here is priced 25, and the dialog's accept button submits it.
        /// </summary>
        private static void Enter(frmReserveNumberSeries dialog, string from, string to)
        {
            ScreenDriver.Control<TextBox>(dialog, "txtFrom").Text = from;
            ScreenDriver.Control<TextBox>(dialog, "txtTo").Text = to;
            ScreenDriver.Control<TextBox>(dialog, "txtPrice").Text = "25";
            ((Button)dialog.AcceptButton).PerformClick();
        }

        [Fact]
        public void A_series_is_reserved_for_the_company_and_a_number_already_reserved_is_skipped()
        {
            using (new ScreenDriver(shell))
            {
                // 33123401 is already reserved at price 10 and keeps that price, while 33123402
                // and 33123403 are added at 25.
                Run("ReserveNumberSeries", dialog => Enter(dialog, "33123401", "33123403"));

                var rows = Reserved();
                Assert.Equal(new[] { "33123401", "33123402", "33123403" }, rows.Select(r => (string)r["Number"]));
                Assert.Equal(10.0, Convert.ToDouble(rows[0]["Price"]));
                Assert.Equal(25.0, Convert.ToDouble(rows[2]["Price"]));
            }
        }

        [Fact]
        public void A_series_whose_last_number_is_below_the_first_is_refused_and_the_dialog_stays_open()
        {
            using (new ScreenDriver(shell))
            {
                string warning = null;
                bool stayedOpen = false;
                var closer = new Timer { Interval = 50 };
                closer.Tick += (s, e) =>
                {
                    // The warning box is the visible modal form that is not the series dialog.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !(f is frmReserveNumberSeries));
                    if (box == null) return;
                    closer.Stop();
                    // The box's text is read from all of its private string fields and joined with
                    // spaces.
                    warning = string.Join(" ", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
                    box.Close();
                };
                int before = Reserved().Length;

                Run("ReserveNumberSeries", dialog =>
                {
                    closer.Start();
                    // The last number, 33123405, is below the first, 33123409, so the series must
                    // be refused.
                    Enter(dialog, "33123409", "33123405");
                    // A dialog that is still visible with DialogResult None was not closed by the
                    // refusal.
                    stayedOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
                    // Cancelling closes the dialog so that the command, and with it Run, can
                    // return.
                    dialog.CancelButton.PerformClick();
                });
                closer.Dispose();

                Assert.Contains("the last not below the first", warning);
                Assert.True(stayedOpen);
                Assert.Equal(before, Reserved().Length);
            }
        }

        /// <summary>
        /// The clipboard's lines (tab separated: number, price, reservation end; the first line a
        /// header) are saved for the company: an invalid number is skipped, a missing price and end
        /// are kept empty.
        /// </summary>
        [Fact]
        public void Numbers_pasted_from_the_clipboard_are_saved_for_the_company_and_an_invalid_number_skipped()
        {
            using (new ScreenDriver(shell))
            {
                // A company of its own keeps these rows apart from the rows of 7069. Run still
                // seeds 33123401 for it, which is why that number appears first in the result.
                company = 7070;
                // The first line is a header. The second has a number, a price of 15 and an end
                // date; 1234 is the invalid number; the last line has only a number.
                Clipboard.SetText("Nummer\tPris\tSlut\r\n33123420\t15\t2027-03-01\r\n1234\t5\r\n33123421");
                Run("ImportFromClipboard");

                var rows = Reserved();
                Assert.Equal(new[] { "33123401", "33123420", "33123421" }, rows.Select(r => (string)r["Number"]));
                Assert.Equal(15.0, Convert.ToDouble(rows[1]["Price"]));
                Assert.Equal(new DateTime(2027, 3, 1), rows[1]["ReservationEnd"]);
                // The line with only a number is stored with DBNull for both price and end.
                Assert.Equal(DBNull.Value, rows[2]["Price"]);
                Assert.Equal(DBNull.Value, rows[2]["ReservationEnd"]);
            }
        }
    }
}
