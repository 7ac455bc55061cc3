using System;
using BackendService.OCH.Configurations;
using BackendService.WCF.Client;
using BackendService.WCF.DataService.Contracts;
using Xunit;

namespace Enterprise.Tests.BackendServiceWCFClient
{
    public class WCFServiceFactoryTests
    {
        public interface IUnknownService : IWCFService
        {
        }

        private class TestUser : IUser
        {
            public string Token => null;
            public string Username => "user";
            public string Password => "secret";
        }

        [Fact]
        public void A_contract_without_configuration_is_refused_by_name()
        {
            // The factory merges the OCH module's endpoints; a contract none of them names is
            // refused before any channel is built.
            var factory = new WCFServiceFactory(new IWCFFactoryConfiguration[] { new OCHServiceConfiguration() }, new TestUser());

            var ex = Assert.Throws<ArgumentException>(() => factory.CreateWCFService<IUnknownService>());

            Assert.Contains(typeof(IUnknownService).FullName, ex.Message);
        }
    }
}
