/*
 * Checks three list-like controls. They are the multi-select drop-down fed from a DataTable, the
 * grid that turns HTML text columns into browser columns, and the call bar whose buttons report
 * the call they show.
 */
using System;
using System.Data;
using System.Linq;
using elbeLix;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class ListAndGridTests
    {
        [Fact]
        public void MultiListShowsTheTickedItemsAndReturnsThemAsSelected()
        {
            var reasons = new DataTable();
            reasons.Columns.Add("ID", typeof(int));
            reasons.Columns.Add("Name", typeof(string));
            reasons.Rows.Add(1, "Price");
            reasons.Rows.Add(2, "Service");
            reasons.Rows.Add(3, "Coverage");
            using (var list = new iRadDropdownMultiList())
            {
                list.DisplayMember = "Name";
                list.ValueMember = "ID";
                list.DataSource = reasons;
                // Clears any selection the binding made, so only the ticks below count.
                list.SelectedIndex = -1;

                // Ticks and selects every reason except ID 2, which leaves Price and Coverage.
                foreach (var item in list.Items.Where(x => (int)x.Value != 2).Select(x => x as CustomListDataItem))
                {
                    item.Checked = true;
                    item.Selected = true;
                }
                // The editor text is refreshed by this call; after it, the ticked names appear
                // joined by "; " in list order.
                list.Editor.SynchronizeText();

                Assert.Equal("Price; Coverage", list.Editor.Text);
                Assert.Equal(new[] { 1, 3 }, list.SelectedItems.Select(i => (int)i.Value).ToArray());
            }
        }

        [Fact]
        public void HtmlGridTurnsHtmlFieldsIntoBrowserColumnsInPlace()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Body", typeof(string));
            table.Columns.Add("Subject", typeof(string));
            table.Rows.Add(1, "<b>hi</b>", "Hello");
            using (var grid = new RadHtmlGrid())
            {
                // An unknown column name is passed along with Body, and the call still succeeds.
                grid.SetDataSource(table, "Body", "Missing");
                // Binding the same table again adds no columns: there are still three, and Body
                // keeps index 1, now as a browser column.
                grid.SetDataSource(table, "Body");

                Assert.IsType<RadHtmlGrid.WebBrowserColumn>(grid.Columns[1]);
                Assert.Equal("Body", grid.Columns[1].Name);
                Assert.Equal(3, grid.Columns.Count);
                Assert.Equal(1, grid.Rows.Count);
            }
        }

        [Fact]
        public void CallBarButtonsReportTheirNumberAndTheShownCall()
        {
            var bar = new CallInformationBarButtonGroup();
            var first = new CallItem("Acme", "12345678", new DateTime(2024, 5, 1, 9, 30, 0));
            // A null caller name is allowed; it shows up in the label as an empty field between
            // the separators.
            var second = new CallItem(null, "87654321", new DateTime(2024, 5, 1, 10, 0, 0));
            ButtonClickEventArgs clicked = null;
            bar.OnButtonClick += (s, a) => clicked = a;

            bar.AddCallItem(first);
            bar.AddCallItem(second);
            // Button2 belongs to the second call added, and its click reports both its number and
            // that call.
            bar.Button2.PerformClick();

            Assert.Equal(2, clicked.ButtonNo);
            Assert.Same(second, clicked.Item);
            Assert.StartsWith("87654321 -  - ", bar.Label1.Text);
        }
    }
}
