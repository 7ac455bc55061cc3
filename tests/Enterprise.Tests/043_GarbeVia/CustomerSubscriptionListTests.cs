/*
 * Tests the customer subscription list screen over a CustomerService and CustomerClient that call
 * the StandIn, and checks that the module's registrations can build its screens. The constructor
 * seeds subscriptions for two companies of operator 1 and one company of operator 2. The screen is
 * fixed on company 42, and its two toggles widen the result to all of the operator's customers or
 * to every operator.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CloudFactoryAPI;
using ApiClients.CloudFactoryAPI.Interfaces;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using GarbeVia.Configurations;
using GarbeVia.Services;
using GarbeVia.ViewModels;
using GarbeVia.ViewModels.Dialogs;
using Microsoft.Extensions.Configuration;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.GarbeVia
{
    public class CustomerSubscriptionListTests : IDisposable
    {
        private const string Customers = "/office/integrations/cloudfactory/v1/Customers";

        private readonly StandIn standIn = new StandIn();
        private readonly ErrorRecorder errors = new ErrorRecorder();

        public CustomerSubscriptionListTests()
        {
            // Operator 1's company 42 and 43, and another operator's customer.
            standIn.Seed(Customers + "/1/subscriptions/42", new { subscriptionId = "s-42", status = "Active", billingTerm = "Monthly", amount = 3, salePricePerUnit = 2.5m });
            standIn.Seed(Customers + "/1/subscriptions/43", new { subscriptionId = "s-43", status = "Active" });
            standIn.Seed(Customers + "/2/subscriptions/50", new { subscriptionId = "s-50", status = "Active" });
        }

        public void Dispose() => standIn.Dispose();

        private CustomerSubscriptionListViewModel Screen()
        {
            // Built by hand instead of through the container; only the dialog handler and the
            // mapping dialog are fakes.
            var service = new CustomerService(new CustomerClient(new HttpClient(), standIn.Configuration));
            return new CustomerSubscriptionListViewModel(standIn.Configuration, new EventAggregator(), service, errors, new MappingDialog()) { CompanyId = 42 };
        }

        [Fact]
        public async Task Loading_lists_the_company_subscriptions_with_their_terms_as_text()
        {
            var screen = Screen();

            await screen.LoadData();

            var row = Assert.Single(screen.CustomerSubscriptions);
            // The sale price is 3 units at 2.5 each, giving 7.5; with no recursion term its
            // translated text is null.
            Assert.Equal(("s-42", "Active", "Monthly", null, 7.5m), (row.SubscriptionId, row.TranslatedStatus, row.TranslatedBillingTerm, row.TranslatedRecursionTerm, row.SalePrice));
        }

        /// <summary>
        /// With the whitelabel toggle on, all three subscriptions load; with it off, the customer
        /// toggle alone yields operator 1's two, and the other operator's subscription stays out.
        /// </summary>
        [Theory]
        [InlineData(true, true, "s-42 s-43 s-50")]
        [InlineData(false, true, "s-42 s-43")]
        public async Task The_whitelabel_toggle_wins_over_the_customer_toggle(bool allWhitelabels, bool allCustomers, string expected)
        {
            var screen = Screen();
            screen.ShowAllLWhitelabels = allWhitelabels;
            screen.ShowAllCustomers = allCustomers;
            // Set the same way in both cases, so only the whitelabel toggle differs between them.
            screen.ShowInActiveLicenses = true;

            await screen.LoadData();

            // Sorted so that the check does not depend on the order of loading.
            Assert.Equal(expected, string.Join(" ", screen.CustomerSubscriptions.Select(x => x.SubscriptionId).OrderBy(x => x)));
        }

        [Fact]
        public void The_module_registers_everything_the_screens_take()
        {
            var http = new HttpClient();
            var settings = standIn.Configuration;
            var builder = new ContainerBuilder();
            // Registers the module's own types; a Resolve below fails if any constructor needs a
            // type that nobody registered.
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
            // The using declaration disposes the container when the test ends.
            using var container = builder.Build();

            Assert.NotNull(container.Resolve<CustomerSubscriptionListViewModel>());
            Assert.NotNull(container.Resolve<ProductCloudFactoryMappingListViewModel>());
            Assert.NotNull(container.Resolve<CustomerSubscriptionDetailViewModel>());
            Assert.NotNull(container.Resolve<ProductCloudFactoryMappingDetailViewModel>());
        }
    }
}
