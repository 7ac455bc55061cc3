using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CloudFactoryAPI;
using AutoMapper;
using Caliburn.Micro;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using GarbeVia.Configurations;
using GarbeVia.Presentations;
using GarbeVia.Services;
using GarbeVia.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.GarbeVia
{
    public class ProductMappingListTests
    {
        private const string Mappings = "/integrations/cloudfactory/v1/ProductMappings/3";
        private const string Support = "/integrations/cloudfactory/v1/SupportData/3";

        private readonly CloudFactoryGateway gateway = new CloudFactoryGateway();
        private readonly ErrorRecorder errors = new ErrorRecorder();
        private readonly MappingDialog dialog = new MappingDialog();
        private readonly ProductCloudFactoryMappingListViewModel screen;

        public ProductMappingListTests()
        {
            var http = new HttpClient(gateway);
            var settings = CloudFactoryGateway.Settings;
            var mapper = new MapperConfiguration(c => c.AddProfile<CloudFactoryMappingConfiguration>()).CreateMapper();
            var service = new ProductCloudFactoryMappingService(new ProductCloudFactoryMappingClient(http, settings), mapper);
            screen = new ProductCloudFactoryMappingListViewModel(settings, new EventAggregator(), service, errors, dialog, new SupportDataClient(http, settings));

            gateway.On("GET " + Support, new ResponseDTO<SupportDataDTO>(new SupportDataDTO
            {
                Products = new Dictionary<int, string> { [5] = "Teams", [6] = "Exchange" },
                CloudFactoryProducts = new List<CloudFactoryProductDTO> { new CloudFactoryProductDTO { Id = "cf-a", Name = "M365", BillingTerm = 1, RecursionTerm = 24 } },
                BillingTerms = new List<BillingTermSimpleDTO> { new BillingTermSimpleDTO { Months = 1, Text = "Monthly" } },
                RecursionTerms = new List<RecursionTermSimpleDTO> { new RecursionTermSimpleDTO { Months = 12, Text = "Yearly" } }
            }));
        }

        private static ProductCloudFactoryMappingDTO Row(int id) =>
            new ProductCloudFactoryMappingDTO { Id = id, WLOperatorId = 3, ProductId = 5, ReferenceId = "cf-a", BillingTerm = 1, RecursionTerm = 12 };

        private Task Load(params ProductCloudFactoryMappingDTO[] rows)
        {
            gateway.On("GET " + Mappings, new ResponseDTO<List<ProductCloudFactoryMappingDTO>>(rows.ToList()));
            return screen.LoadData();
        }

        [Fact]
        public async Task Loading_sends_the_set_filters_and_fills_in_names_on_unchanged_rows()
        {
            screen.Filters = new Dictionary<string, List<string>> { ["Product"] = new List<string> { "5" }, ["Billing Term"] = new List<string> { "" } };

            await Load(Row(1));

            Assert.Equal(new[]
            {
                "GET " + Mappings + "?filter={\"filters\":[{\"field\":\"ProductId\",\"operator\":\"eq\",\"value\":\"5\"}],\"logic\":\"and\"}",
                "GET " + Support
            }, gateway.Requests);
            var row = Assert.Single(screen.ProductCloudFactoryMappings);
            // The distributor product has no recursion term entry for 24 months, so it shows the count.
            Assert.Equal(("Teams", "M365 - (Billing: Monthly / Recursion: 24)", "Monthly", "Yearly", ObjectState.Unchanged),
                (row.Product, row.ReferenceName, row.BillingTermName, row.RecursionTermName, row.ObjectState));
        }

        [Fact]
        public async Task A_failed_load_shows_the_errors_and_skips_the_support_data()
        {
            gateway.On("GET " + Mappings, new ResponseDTO<List<ProductCloudFactoryMappingDTO>>(new ErrorDTO(500, "down")));

            await screen.LoadData();

            Assert.Equal("Load Product Mappings", errors.Message);
            Assert.Equal(new[] { "GET " + Mappings + "?filter={\"filters\":[],\"logic\":\"and\"}" }, gateway.Requests);
            Assert.Empty(screen.ProductCloudFactoryMappings);
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_sends_each_changed_row_and_keeps_the_failed_ones()
        {
            await Load(Row(1), Row(2), Row(4));
            gateway.Requests.Clear();
            gateway.Bodies.Clear();
            var grid = screen.ProductCloudFactoryMappings;
            grid[0].BillingTerm = 12;
            grid[1].ObjectState = ObjectState.Deleted;
            grid.Add(new ProductCloudFactoryMapping { ProductId = 6, ReferenceId = "cf-a", ObjectState = ObjectState.Added });
            gateway.On("PUT " + Mappings, new ResponseDTO<ProductCloudFactoryMappingDTO>(new ErrorDTO(400, "bad term")));
            gateway.On("POST " + Mappings, new ResponseDTO<ProductCloudFactoryMappingDTO>(new ProductCloudFactoryMappingDTO { Id = 10, ProductId = 6, ReferenceId = "cf-a" }));

            Assert.False(await screen.SaveData());

            Assert.Equal(new[] { "PUT " + Mappings, "DELETE " + Mappings + "/2", "POST " + Mappings }, gateway.Requests);
            Assert.Contains("\"billingTerm\":12", gateway.Bodies[0]);
            Assert.Equal("bad term", Assert.Single(errors.Grouped["1"]).Message);
            Assert.Equal(new[] { (1, ObjectState.Modified), (4, ObjectState.Unchanged), (10, ObjectState.Unchanged) },
                grid.Select(x => (x.Id, x.ObjectState)));
            Assert.Equal("Exchange", grid[2].Product);
        }

        [Fact]
        public async Task Saving_an_unchanged_grid_succeeds_without_calls()
        {
            await Load(Row(1));
            gateway.Requests.Clear();

            Assert.True(await screen.SaveData());
            Assert.Empty(gateway.Requests);
        }

        [Fact]
        public async Task A_new_row_joins_the_grid_as_added_only_when_the_dialog_is_confirmed()
        {
            await Load();
            dialog.Edit = row => { row.ProductId = 6; row.ReferenceId = "cf-a"; };

            dialog.Answer = System.Windows.Forms.DialogResult.Cancel;
            screen.HandleNewEvent();
            Assert.Empty(screen.ProductCloudFactoryMappings);

            dialog.Answer = System.Windows.Forms.DialogResult.OK;
            screen.HandleNewEvent();
            var added = Assert.Single(screen.ProductCloudFactoryMappings);
            Assert.Equal((0, 3, "Exchange", "M365 - (Billing: Monthly / Recursion: 24)", ObjectState.Added),
                (added.Id, added.WLOperatorId, added.Product, added.ReferenceName, added.ObjectState));
        }

        [Fact]
        public async Task Cancelling_the_edit_dialog_restores_the_row_and_its_state()
        {
            await Load(Row(1));
            var row = screen.ProductCloudFactoryMappings[0];
            dialog.Edit = r => { r.ProductId = 6; r.Product = "Exchange"; };
            dialog.Answer = System.Windows.Forms.DialogResult.Cancel;

            screen.OpenProductCloudFactoryMapping(row);

            Assert.Equal((5, "Teams", ObjectState.Unchanged), (row.ProductId, row.Product, row.ObjectState));
        }
    }
}
