using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CloudFactoryAPI;
using ApiClients.CloudFactoryAPI.Interfaces;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using GarbeVia.Configurations;
using GarbeVia.Services;
using GarbeVia.ViewModels;
using GarbeVia.ViewModels.Dialogs;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.GarbeVia
{
    public class CustomerSubscriptionListTests
    {
        private readonly CloudFactoryGateway gateway = new CloudFactoryGateway();
        private readonly ErrorRecorder errors = new ErrorRecorder();

        private CustomerSubscriptionListViewModel Screen()
        {
            var settings = CloudFactoryGateway.Settings;
            var service = new CustomerService(new CustomerClient(new HttpClient(gateway), settings));
            return new CustomerSubscriptionListViewModel(settings, new EventAggregator(), service, errors, new MappingDialog()) { CompanyId = 42 };
        }

        [Fact]
        public async Task Loading_lists_the_company_subscriptions_with_their_terms_as_text()
        {
            gateway.On("GET /integrations/cloudfactory/v1/Customers/3/subscriptions/42", new ResponseDTO<List<CustomerSubscriptionDTO>>(new List<CustomerSubscriptionDTO>
            {
                new CustomerSubscriptionDTO { SubscriptionId = "s-1", Status = "Active", BillingTerm = "Monthly", Amount = 3, SalePricePerUnit = 2.5m }
            }));
            var screen = Screen();

            await screen.LoadData();

            Assert.Equal(new[] { "GET /integrations/cloudfactory/v1/Customers/3/subscriptions/42?showAll=False" }, gateway.Requests);
            var row = Assert.Single(screen.CustomerSubscriptions);
            Assert.Equal(("s-1", "Active", "Monthly", null, 7.5m), (row.SubscriptionId, row.TranslatedStatus, row.TranslatedBillingTerm, row.TranslatedRecursionTerm, row.SalePrice));
        }

        [Theory]
        [InlineData(true, true, "/integrations/cloudfactory/v1/Customers/subscriptions?showAll=True")]
        [InlineData(false, true, "/integrations/cloudfactory/v1/Customers/3/subscriptions?showAll=True")]
        public async Task The_whitelabel_toggle_wins_over_the_customer_toggle(bool allWhitelabels, bool allCustomers, string expected)
        {
            gateway.On("GET " + expected.Split('?')[0], new ResponseDTO<List<CustomerSubscriptionDTO>>(new List<CustomerSubscriptionDTO>()));
            var screen = Screen();
            screen.ShowAllLWhitelabels = allWhitelabels;
            screen.ShowAllCustomers = allCustomers;
            screen.ShowInActiveLicenses = true;

            await screen.LoadData();

            Assert.Equal(new[] { "GET " + expected }, gateway.Requests);
        }

        [Fact]
        public async Task A_failed_load_shows_the_errors_and_keeps_the_rows()
        {
            gateway.On("GET /integrations/cloudfactory/v1/Customers/3/subscriptions/42", new ResponseDTO<List<CustomerSubscriptionDTO>>(new ErrorDTO(403, "denied")));
            var screen = Screen();
            var before = screen.CustomerSubscriptions;

            await screen.LoadData();

            Assert.Equal("Load Customer Subscriptions", errors.Message);
            Assert.Same(before, screen.CustomerSubscriptions);
        }

        [Fact]
        public void The_module_registers_everything_the_screens_take()
        {
            var http = new HttpClient(gateway);
            var settings = CloudFactoryGateway.Settings;
            var builder = new ContainerBuilder();
            new CloudFactoryConfiguration().RegisterIoC(builder);
            // What the shell and the other modules provide.
            builder.RegisterInstance(settings).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterType<WindowManager>().As<IWindowManager>();
            builder.RegisterInstance(errors).As<IDialogHandler>();
            builder.RegisterInstance(new MapperConfiguration(c => c.AddProfile<CloudFactoryMappingConfiguration>()).CreateMapper()).As<IMapper>();
            builder.RegisterInstance(new CustomerClient(http, settings)).As<ICustomerClient>();
            builder.RegisterInstance(new ProductCloudFactoryMappingClient(http, settings)).As<IProductCloudFactoryMappingClient>();
            builder.RegisterInstance(new SupportDataClient(http, settings)).As<ISupportDataClient>();
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<CustomerSubscriptionListViewModel>());
            Assert.NotNull(container.Resolve<ProductCloudFactoryMappingListViewModel>());
            Assert.NotNull(container.Resolve<CustomerSubscriptionDetailViewModel>());
            Assert.NotNull(container.Resolve<ProductCloudFactoryMappingDetailViewModel>());
        }
    }
}
