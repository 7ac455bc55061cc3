using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using DependencyInjection;
using jalvoTra.Authentication;
using Authentication;
using CredentialManager;
using Enterprise.Tests.ServicesStandIn;
using jalvoTra.Authentication.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The program's one HttpClient (TokenHandlingHttpClientConfiguration, as IOC registers it after
    /// AuthenticationConfiguration) carries the token of the user signed in through the stand-in.
    /// </summary>
    public class SignInHttpClientTests : System.IDisposable
    {
        // "Application" is one of the values the host program (jalvano.Program) gives the start.
        private readonly StandIn standIn = new StandIn(new Dictionary<string, string> { ["Application"] = "jalvoTra.Tests" });

        private readonly IContainer container;

        public SignInHttpClientTests() => container = Container();

        /// <summary>The tokens go to the user's registry; they are cleared so no test signs in the next.</summary>
        public void Dispose()
        {
            container.Resolve<ICredentialStore>().Clear();
            standIn.Dispose();
        }

        /// <summary>The sign-in registrations as IOC.ConfigureContainer makes them.</summary>
        private IContainer Container()
        {
            var builder = new ContainerBuilder();
            builder.Register(c => standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<RegistryHandler>().As<IRegistryHandler>();
            builder.RegisterType<TokenRegistryStore>().As<ICredentialStore>();
            builder.RegisterType<ManageCredentials>().As<IManageCredentials>().SingleInstance();
            var services = new ServiceCollection();
            services.AddSingleton(standIn.Configuration);
            services.AddScoped<IRegistryHandler, RegistryHandler>();
            builder.Populate(services);
            new AuthenticationConfiguration().RegisterIoC(builder);
            new TokenHandlingHttpClientConfiguration(standIn.Configuration, services).RegisterIoC(builder);
            return builder.Build();
        }

        private Task<HttpResponseMessage> Claims() =>
            container.Resolve<HttpClient>().GetAsync(standIn.Configuration["IdentityURL"] + "/api/Claims/UserClaims");

        [Fact]
        public async Task After_sign_in_the_shared_client_is_let_in_with_the_users_token()
        {
            Assert.True(await container.Resolve<ITokenManager>().Login("anna", "secret"));

            Assert.Equal(HttpStatusCode.OK, (await Claims()).StatusCode);
        }

        [Fact]
        public async Task A_wrong_password_signs_nobody_in_and_the_shared_client_asks_for_a_new_login()
        {
            Assert.False(await container.Resolve<ITokenManager>().Login("anna", ""));

            await Assert.ThrowsAsync<TokenRefreshFailedException>(Claims);
        }
    }
}
