using System;
using System.IO;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.TaldeFenAPI;
using AutoMapper;
using Autofac;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using GarvoMex;
using GarvoMex.Configurations;
using GarvoMex.Services;
using GarvoMex.ViewModels;
using Microsoft.Extensions.Configuration;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using WPFDialogs.Interfaces;
using Xunit;
using Layout = WpfControls.Layout;

namespace Enterprise.Tests.GarvoMex
{
    public class ImportLogsViewModelTests : IDisposable
    {
        private readonly BillingStore store = new BillingStore();
        private readonly ShownErrors errors = new ShownErrors();
        private readonly StandIn standIn = new StandIn();
        private readonly StringWriter requests = new StringWriter();

        /// <summary>
        /// Synchronized, because the host may write its log from another thread.
        /// </summary>
        public ImportLogsViewModelTests() => standIn.Host.Log = TextWriter.Synchronized(requests);

        public void Dispose() => standIn.Dispose();

        private ImportLogsViewModel Screen()
        {
            var events = new EventAggregator();
            var normalization = new NormalizationService(new TaldeFenClient(new HttpClient(), standIn.Configuration));
            return new ImportLogsViewModel(events, standIn.Configuration, store, errors, events, normalization);
        }

        [Fact]
        public async Task Loading_lists_the_batches_with_their_type_as_text()
        {
            store.Logs.Add(new ImportLogDTO { ID = 1, Type = BillingType.CDR });
            store.Logs.Add(new ImportLogDTO { ID = 2, Type = BillingType.SALE });
            // A type value with no text of its own is expected to show as "UNKNOWN".
            store.Logs.Add(new ImportLogDTO { ID = 3, Type = (BillingType)9 });
            var screen = Screen();

            await screen.LoadData();

            // SALE is expected as "Sale" and CDR as "CDR".
            Assert.Equal(new[] { (1, "CDR"), (2, "Sale"), (3, "UNKNOWN") }, screen.ImportLogs.Select(x => (x.ID, x.Type)));
        }

        [Fact]
        public async Task A_sales_upload_normalizes_the_new_batch_and_reloads()
        {
            await Screen().UploadBillingData(BillingType.SALE, new DateTime(2024, 3, 1), "sales.csv");

            // The upload comes first, then a reload of the logs.
            Assert.Equal(new[] { "upload SALE sales.csv", "logs" }, store.Calls);
            // The log must hold exactly one line: the sales normalization GET for the new batch,
            // answered with 200. Trim drops the trailing newline.
            Assert.Equal("GET /operatorbilling/api/v1/Normalization/NormalizeSalesData?batchId=50 -> 200", requests.ToString().Trim());
        }

        [Fact]
        public async Task A_cdr_upload_needs_no_normalization()
        {
            await Screen().UploadBillingData(BillingType.CDR, new DateTime(2024, 3, 1), "calls.csv");

            Assert.Equal(new[] { "upload CDR calls.csv", "logs" }, store.Calls);
            Assert.Empty(requests.ToString());
        }

        [Fact]
        public async Task A_refused_upload_shows_the_errors_and_still_reloads()
        {
            // A file name in Failing makes the store refuse that upload.
            store.Failing.Add("bad.csv");

            await Screen().UploadBillingData(BillingType.SALE, new DateTime(2024, 3, 1), "bad.csv");

            Assert.Equal(new[] { "upload SALE bad.csv", "logs" }, store.Calls);
            // The refusal's message reaches ShownErrors, and the logs are still reloaded.
            Assert.Equal("Bad file", errors.Shown.Single().Errors.Single().Message);
        }

        [Fact]
        public async Task Deleting_removes_the_selected_batch_by_its_type_and_id()
        {
            store.Logs.Add(new ImportLogDTO { ID = 4, Type = BillingType.SALE });
            var screen = Screen();
            await screen.LoadData();
            screen.SelectedImportLog = screen.ImportLogs.Single();

            await screen.DeleteBatch();

            // The order is: load, delete by type SALE and ID 4, then reload, after which the list
            // is empty.
            Assert.Equal(new[] { "logs", "delete SALE 4", "logs" }, store.Calls);
            Assert.Empty(screen.ImportLogs);
        }
    }

    public class CdrDataViewModelTests
    {
        [Fact]
        public async Task Refreshing_loads_the_range_and_shows_each_normalization_result_as_text()
        {
            var store = new BillingStore();
            store.Cdrs.Add(new ZenranixCDRRawDTO { ID = 1, NormalizationResult = NormalizationResult.Failed });
            store.Cdrs.Add(new ZenranixCDRRawDTO { ID = 2, NormalizationResult = (NormalizationResult)9 });
            var screen = new CdrDataViewModel(new EventAggregator(), new ConfigurationBuilder().Build(), store, new ShownErrors());

            // Both dates are given, and the store logs them as dates alone.
            await screen.HandleRefresh(Events.Enums.RefreshReason.ButtonClicked, 0, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            Assert.Equal("cdrs 2024-03-01 2024-03-31", store.Calls.Single());
            // Each result is shown as text. A value with no text of its own shows as "UNKNOWN".
            Assert.Equal(new[] { "NormalizationResult.Failed", "UNKNOWN" }, screen.RawCdrs.Select(x => x.NormalizationResult));
            // A Failed result sets the FailedToNormalized flag on the row.
            Assert.True(screen.RawCdrs[0].FailedToNormalized);

            // A range with no records empties the grid instead of keeping the previous range's.
            store.Cdrs.Clear();
            await screen.HandleRefresh(Events.Enums.RefreshReason.ButtonClicked, 0, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30));

            Assert.Empty(screen.RawCdrs);
        }

        [Fact]
        public async Task Refreshing_without_both_dates_is_refused()
        {
            var screen = new CdrDataViewModel(new EventAggregator(), new ConfigurationBuilder().Build(), new BillingStore(), new ShownErrors());

            // Only the start date is given. ThrowsAsync requires the exact Exception type, not a
            // subclass.
            await Assert.ThrowsAsync<Exception>(() => screen.HandleRefresh(Events.Enums.RefreshReason.ButtonClicked, 0, new DateTime(2024, 3, 1)));
        }
    }

    public class ProductMappingViewModelTests
    {
        private readonly BillingStore store = new BillingStore();
        private readonly ShownErrors errors = new ShownErrors();
        private readonly MappingDialog dialog = new MappingDialog();

        /// <summary>
        /// Seeds one mapping with ID 7 and loads it, so each test starts with one Unchanged row.
        /// </summary>
        private async Task<ProductMappingViewModel> Loaded()
        {
            store.Mappings.Add(new ProductMappingDTO { ID = 7, WlOperatorID = 1, ZenranixProductIdentifier = "P7", ProductID = 3 });
            // The mapping profile cannot be built under Mono: the row's DisplayAlignment attribute
            // names PresentationCore, which Mono lacks. Only the dialog's edit-a-copy path uses it.
            var mapper = new MapperConfiguration(c => { }).CreateMapper();
            var screen = new ProductMappingViewModel(new EventAggregator(), new ConfigurationBuilder().Build(), store, errors, dialog, mapper);
            await screen.LoadData();
            return screen;
        }

        [Fact]
        public async Task A_refused_new_mapping_is_kept_first_in_the_list()
        {
            var screen = await Loaded();
            store.Failing.Add("dup");
            // The dialog's edit sets the identifier to "dup", which Failing makes the store
            // refuse.
            dialog.Edit = x => x.ZenranixProductIdentifier = "dup";

            screen.HandleNewEvent();

            // The refused new row keeps ID 0 and the Error state at the top, and the loaded row
            // stays Unchanged below it.
            Assert.Equal(new[] { (0, Layout.ObjectState.Error), (7, Layout.ObjectState.Unchanged) }, screen.ProductMappings.Select(x => (x.ID, x.ObjectState)));
            Assert.Equal("Mapping already exists", errors.Shown.Single().Errors.Single().Message);
            // The dialog is expected to be given both operators by name.
            Assert.Equal(new[] { "Op one", "Op two" }, dialog.Operators.Select(x => x.Name));
        }
    }

    public class TaldeFenConfigurationTests
    {
        [Fact]
        public void The_module_builds_the_screens_from_the_hosts_services()
        {
            // After the module's registrations, the host services are added. One BillingStore
            // serves both service interfaces.
            var builder = new ContainerBuilder();
            new TaldeFenConfiguration().RegisterIoC(builder);
            builder.RegisterInstance(new TaldeFenClient(new HttpClient(), new ConfigurationBuilder().Build())).As<ITaldeFenClient>();
            builder.RegisterInstance(new BillingStore()).As<IImportService>().As<IBillingDataService>();
            builder.RegisterInstance(new ShownErrors()).As<IDialogHandler>();
            builder.RegisterInstance(new EventAggregator()).As<IEventAggregator>();
            builder.RegisterInstance(new WindowManager()).As<IWindowManager>();
            builder.RegisterInstance(new ConfigurationBuilder().Build()).As<IConfiguration>();
            builder.RegisterInstance(new MapperConfiguration(c => { }).CreateMapper()).As<IMapper>();

            using var container = builder.Build();

            Assert.NotNull(container.Resolve<ImportLogsViewModel>());
            Assert.NotNull(container.Resolve<CdrDataViewModel>());
            Assert.NotNull(container.Resolve<SalesDataViewModel>());
            Assert.NotNull(container.Resolve<ProductMappingViewModel>());
        }
    }
}
