using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Configurations;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Contracts.Enums;
using TeamsPresence.Interfaces.Services;
using TeamsPresence.Repositories;
using TeamsPresence.Services;
using TeamsPresence.ViewModels;
using WPFDialogs.Interfaces;
using Xunit;

namespace Enterprise.Tests.Teams
{
    public class TeamsCompanyConfigurationTests
    {
        private static TeamsCompanyConfigurationService Service(TeamsServiceHandler handler) =>
            new TeamsCompanyConfigurationService(new TeamsCompanyConfigurationRepository(new HttpClient(handler), TeamsSetup.Configuration()));

        [Fact]
        public async Task A_new_setting_is_posted_and_an_existing_one_is_put_with_its_sync_type()
        {
            var handler = new TeamsServiceHandler("{\"success\":true,\"data\":{\"id\":12,\"companyId\":7,\"synchronizationType\":1}}");
            var service = Service(handler);

            var created = await service.CreateTeamsCompanyConfiguration(new TeamsCompanyConfigurationDTO { CompanyId = 7, SynchronizationType = SynchronizationType.TEAMS_TO_PBX });
            await service.UpdateTeamsCompanyConfiguration(created.Data);

            Assert.Equal(12, created.Data.Id);
            Assert.Equal(SynchronizationType.TEAMS_TO_PBX, created.Data.SynchronizationType);
            Assert.Equal(new[] { HttpMethod.Post, HttpMethod.Put }, handler.Requests.Select(x => x.Method));
            Assert.All(handler.Requests, x => Assert.Equal(TeamsSetup.Gateway + "/Teams/v1/CompanyConfigurations", x.Uri));
            Assert.Contains("\"companyId\":7", handler.Requests[0].Body);
            Assert.Contains("\"id\":12", handler.Requests[1].Body);
        }

        [Fact]
        public async Task The_company_setting_is_read_by_company()
        {
            var handler = new TeamsServiceHandler("{\"success\":true,\"data\":{\"id\":12,\"companyId\":7,\"synchronizationType\":2}}");

            var response = await Service(handler).GetTeamsCompanyConfiguration(7);

            Assert.Equal(TeamsSetup.Gateway + "/Teams/v1/CompanyConfigurations/7", handler.Requests.Single().Uri);
            Assert.Equal(SynchronizationType.BOTH, response.Data.SynchronizationType);
        }

        [Fact]
        public void The_module_registers_what_the_screens_and_the_company_setup_resolve()
        {
            var builder = new ContainerBuilder();
            new TeamsConfiguration().RegisterIoC(builder);
            // What the shell registers.
            builder.RegisterInstance(TeamsSetup.Configuration()).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            builder.RegisterType<RecordingDialogHandler>().As<IDialogHandler>();
            builder.RegisterInstance(new HttpClient());
            builder.RegisterInstance(TeamsSetup.Mapper());

            using var container = builder.Build();

            Assert.NotNull(container.Resolve<TeamsEmployeeListViewModel>());
            Assert.NotNull(container.Resolve<TeamsPresenceLogListViewModel>());
            Assert.NotNull(container.Resolve<ITeamsCompanyConfigurationService>());
        }
    }
}
