/*
 * Starts the order data service host on a free loopback port for each test, then points a
 * WCFServiceFactory at it by mapping each service contract type to an endpoint address under the
 * host's base address. A test asks the factory for a disposable client wrapper for one contract
 * and one user, calls the service through its Instance, and disposes the wrapper. xUnit builds a
 * new class instance per test, so every test gets its own host, which Dispose stops.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.WCF.Client;
using BackendService.WCF.DataService.Contracts;
using OrderService;
using Xunit;

namespace Enterprise.Tests.BackendServiceWCFClient
{
    /// <summary>003's factory, as 066's PortingManager builds it, against the data service stand-in.</summary>
    public sealed class WCFServiceFactoryStandInTests : IDisposable
    {
        private readonly OrderServiceHost host = new OrderServiceHost();
        private readonly WCFServiceFactory factory;

        /// <summary>
        /// Gives the factory a user with a name and a password and a null token.
        /// </summary>
        private class WCFUser : IUser
        {
            public string Token => null;
            public string Username => "anna";
            public string Password => "secret";
        }

        public WCFServiceFactoryStandInTests()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped again so the host can bind that port number itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host.Start(port);
            // Both entries append a service name to the same base address, so the factory's lookup
            // by contract type decides which endpoint a client reaches.
            factory = new WCFServiceFactory(new Dictionary<Type, IWCFConfiguration>
            {
                [typeof(IPortingService)] = new WCFConfiguration(host.DataServiceAddress + "PortingService"),
                [typeof(IOperatorInformationService)] = new WCFConfiguration(host.DataServiceAddress + "OperatorWCFService"),
            });
        }

        public void Dispose() => host.Stop();

        [Fact]
        public void A_client_connects_to_the_configured_address_and_carries_calls()
        {
            using (var client = factory.CreateWCFService<IOperatorInformationService>(new WCFUser()))
            {
                var self = client.Instance.GetSelf(new OperatorUserDTO(5));

                Assert.Equal(5, self.ID);
                Assert.Contains(client.Instance.GetAllOperators(new OperatorUserDTO(6)), o => o.ID == 5);
            }
        }

        [Fact]
        public void A_fault_reaches_the_caller_and_the_client_goes_on_carrying_calls()
        {
            using (var client = factory.CreateWCFService<IPortingService>(new WCFUser()))
            {
                // ThrowsAny also accepts typed FaultException<T> subclasses. The fault's message
                // is expected to name the porting id passed in, 42.
                var fault = Assert.ThrowsAny<FaultException>(() => client.Instance.CancelPorting(new OperatorUserDTO(5), 42));
                Assert.Contains("42", fault.Message);

                // The next call is answered by the service again, not refused by a dropped channel.
                fault = Assert.ThrowsAny<FaultException>(() => client.Instance.ReschedulePorting(new OperatorUserDTO(5), 43, DateTime.Today));
                Assert.Contains("43", fault.Message);
            }
        }
    }
}
