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
    /// name as Rad3Program makes it): "ReserveNumberSeries" asks for a series in
    /// frmReserveNumberSeries and saves the new numbers of the company to the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class ReservedNumbersTests
    {
        private const int Company = 7069;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public ReservedNumbersTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private DataRow[] Reserved() => store.Snapshot(new[] { "ReservedNumbers" }).Tables[0].Select("Company = " + Company, "Number");

        /// <summary>Runs the ribbon command; the user's steps run on the series dialog once it is shown.</summary>
        private void ReserveSeries(Action<frmReserveNumberSeries> user)
        {
            if (store.Snapshot(new[] { "ReservedNumbers" }).Tables.Count == 0 || Reserved().Length == 0)
                store.AddRow("ReservedNumbers", new Dictionary<string, object>
                {
                    ["ID"] = 0, ["Company"] = Company, ["Number"] = "33123401", ["Price"] = 10.0, ["ReservationEnd"] = new DateTime(2027, 1, 1), ["MobileNetworkOperatorId"] = 1,
                });
            Helper.company = new elbeLix.Company(Company, "Numbers Test");
            var ribbon = (RibbonClass)Activator.CreateInstance(typeof(RibbonClass).Assembly.GetType("jalvoTra.RibbonClasses.ReservedNumbers"));
            using (var host = new mdiChild())
            {
                ribbon.RadProgram = new Rad3Program { MdiChild = host };
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<frmReserveNumberSeries>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    timer.Stop();
                    user(dialog);
                };
                timer.Start();
                try { ribbon.OnCommand(new WebOrderModel.MyjalvoTraRibbon { Command = "ReserveNumberSeries" }); }
                finally { timer.Dispose(); }
            }
        }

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
                ReserveSeries(dialog => Enter(dialog, "33123401", "33123403"));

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
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !(f is frmReserveNumberSeries));
                    if (box == null) return;
                    closer.Stop();
                    warning = string.Join(" ", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
                    box.Close();
                };
                int before = Reserved().Length;

                ReserveSeries(dialog =>
                {
                    closer.Start();
                    Enter(dialog, "33123409", "33123405");
                    stayedOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
                    dialog.CancelButton.PerformClick();
                });
                closer.Dispose();

                Assert.Contains("the last not below the first", warning);
                Assert.True(stayedOpen);
                Assert.Equal(before, Reserved().Length);
            }
        }
    }
}
