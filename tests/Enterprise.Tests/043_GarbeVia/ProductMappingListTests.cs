/*
 * Tests the product mapping grid, built by hand over the mapping service and client and the
 * support data client, all calling the StandIn. Support data supplies the names the grid fills in.
 * Load seeds the mapping route with the given ids and then loads, MappingDialog plays the user in
 * the detail dialog, and ErrorRecorder catches grouped save errors. Requests returns the logged
 * calls one per line and unescaped, so filters can be checked as plain JSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CloudFactoryAPI;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using GarbeVia.Configurations;
using GarbeVia.Presentations;
using GarbeVia.Services;
using GarbeVia.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.GarbeVia
{
    public class ProductMappingListTests : IDisposable
    {
        private const string Mappings = "/office/integrations/cloudfactory/v1/ProductMappings/1";

        private readonly StandIn standIn = new StandIn();
        private readonly System.IO.StringWriter requests = new System.IO.StringWriter();
        private readonly ErrorRecorder errors = new ErrorRecorder();
        private readonly MappingDialog dialog = new MappingDialog();
        private readonly ProductCloudFactoryMappingListViewModel screen;

        public ProductMappingListTests()
        {
            var settings = standIn.Configuration;
            var mapper = new MapperConfiguration(c => c.AddProfile<CloudFactoryMappingConfiguration>()).CreateMapper();
            var service = new ProductCloudFactoryMappingService(new ProductCloudFactoryMappingClient(new HttpClient(), settings), mapper);
            screen = new ProductCloudFactoryMappingListViewModel(settings, new EventAggregator(), service, errors, dialog, new SupportDataClient(new HttpClient(), settings));

            // The operator's support data, read by "/SupportData/{wlOperatorId}".
            standIn.Seed("/office/integrations/cloudfactory/v1/SupportData", new
            {
                wlOperatorId = 1,
                products = new Dictionary<string, string> { ["5"] = "Teams", ["6"] = "Exchange" },
                cloudFactoryProducts = new[] { new { id = "cf-a", name = "M365", billingTerm = 1, recursionTerm = 24 } },
                billingTerms = new[] { new { months = 1, text = "Monthly" } },
                recursionTerms = new[] { new { months = 12, text = "Yearly" } }
            });
            standIn.Host.Log = TextWriter.Synchronized(requests);
        }

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Splits on newlines, drops empty entries, and trims and unescapes each line, so query
        /// strings compare as plain text.
        /// </summary>
        private string[] Requests() => requests.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Uri.UnescapeDataString(x.Trim())).ToArray();

        private Task Load(params int[] ids)
        {
            // Every seeded row has product 5, distributor product cf-a, billing term 1 and
            // recursion term 12; only the ids differ, and passing no ids seeds an empty grid.
            standIn.Seed(Mappings, ids.Select(id => (object)new { id, wlOperatorId = 1, productId = 5, referenceId = "cf-a", billingTerm = 1, recursionTerm = 12 }).ToArray());
            return screen.LoadData();
        }

        [Fact]
        public async Task Loading_sends_the_set_filters_and_fills_in_names_on_unchanged_rows()
        {
            // The billing term filter has only an empty value, so the request leaves it out.
            screen.Filters = new Dictionary<string, List<string>> { ["Product"] = new List<string> { "5" }, ["Billing Term"] = new List<string> { "" } };

            await Load(1);

            // Only the product filter travels, as a single eq condition under the and logic.
            Assert.Contains("GET " + Mappings + "?filter={\"filters\":[{\"field\":\"ProductId\",\"operator\":\"eq\",\"value\":\"5\"}],\"logic\":\"and\"} -> 200", Requests());
            // Product 5, billing term 1 and recursion term 12 get their names from support data,
            // and the row stays Unchanged after the names are filled in.
            var row = Assert.Single(screen.ProductCloudFactoryMappings);
            // The distributor product has no recursion term entry for 24 months, so it shows the count.
            Assert.Equal(("Teams", "M365 - (Billing: Monthly / Recursion: 24)", "Monthly", "Yearly", ObjectState.Unchanged),
                (row.Product, row.ReferenceName, row.BillingTermName, row.RecursionTermName, row.ObjectState));
        }

        [Fact]
        public async Task Saving_sends_each_changed_row_and_keeps_the_failed_ones()
        {
            // Ids 1, 2 and 4 give a grid of three rows, all with product 5.
            await Load(1, 2, 4);
            var grid = screen.ProductCloudFactoryMappings;
            // One modified, one deleted and one added row, so the save sends three different kinds
            // of call.
            grid[0].BillingTerm = 12;
            grid[1].ObjectState = ObjectState.Deleted;
            grid.Add(new ProductCloudFactoryMapping { ProductId = 6, ReferenceId = "cf-a", ObjectState = ObjectState.Added });
            // Someone else removes mapping 1 meanwhile: its update is refused.
            await new HttpClient().DeleteAsync(standIn.Host.BaseAddress + Mappings + "/1");

            // One refused row is enough to make SaveData return false, while the other calls still
            // go through.
            Assert.False(await screen.SaveData());

            // The error is grouped under the failed row's id, the text "1".
            Assert.Single(errors.Grouped["1"]);
            // The added row's id is assigned on storing, so the expectation takes it from the
            // stored rows, and ordering by id puts it after 4.
            var stored = standIn.Stored(Mappings).Select(x => (Id: int.Parse(x["id"].ToString()), Product: x["productId"].ToString())).OrderBy(x => x.Id).ToList();
            Assert.Equal(new[] { (4, "5"), (stored[1].Id, "6") }, stored);
            // The failed row stays Modified, the deleted row leaves the grid, and the added row
            // takes its stored id and becomes Unchanged.
            Assert.Equal(new[] { (1, ObjectState.Modified), (4, ObjectState.Unchanged), (stored[1].Id, ObjectState.Unchanged) },
                grid.Select(x => (x.Id, x.ObjectState)));
            // The added row's product name is filled in from support data for product 6.
            Assert.Equal("Exchange", grid[2].Product);
        }

        [Fact]
        public async Task Saving_an_unchanged_grid_succeeds_without_calls()
        {
            await Load(1);
            // Counts the logged calls before saving; an equal count afterwards means the save made
            // none.
            int before = Requests().Length;

            Assert.True(await screen.SaveData());
            Assert.Equal(before, Requests().Length);
        }

        [Fact]
        public async Task A_new_row_joins_the_grid_as_added_only_when_the_dialog_is_confirmed()
        {
            await Load();
            dialog.Edit = row => { row.ProductId = 6; row.ReferenceId = "cf-a"; };

            dialog.Answer = System.Windows.Forms.DialogResult.Cancel;
            // On Cancel the edited new row is dropped and the grid stays empty.
            screen.HandleNewEvent();
            Assert.Empty(screen.ProductCloudFactoryMappings);

            dialog.Answer = System.Windows.Forms.DialogResult.OK;
            screen.HandleNewEvent();
            var added = Assert.Single(screen.ProductCloudFactoryMappings);
            // A confirmed row keeps id 0 until it is saved, takes operator 1, gets its names
            // filled in and is marked Added.
            Assert.Equal((0, 1, "Exchange", "M365 - (Billing: Monthly / Recursion: 24)", ObjectState.Added),
                (added.Id, added.WLOperatorId, added.Product, added.ReferenceName, added.ObjectState));
        }

        [Fact]
        public async Task Cancelling_the_edit_dialog_restores_the_row_and_its_state()
        {
            await Load(1);
            var row = screen.ProductCloudFactoryMappings[0];
            // The edit changes both the product id and the shown name, so both must be restored.
            dialog.Edit = r => { r.ProductId = 6; r.Product = "Exchange"; };
            dialog.Answer = System.Windows.Forms.DialogResult.Cancel;

            screen.OpenProductCloudFactoryMapping(row);

            // Cancel puts back the values and the Unchanged state, even though the dialog edited
            // the row object itself.
            Assert.Equal((5, "Teams", ObjectState.Unchanged), (row.ProductId, row.Product, row.ObjectState));
        }
    }
}
