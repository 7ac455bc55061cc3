/*
 * Runs the program's API clients and token handling against a ServiceHost that each test instance
 * starts, seeds with one user and stops in Dispose, so no test sees another's data. The
 * constructor starts the host and seeds it. It then builds an in-memory configuration whose
 * service URLs all point at the host. The tests cover create, read, update and delete scoped by
 * company or operator, sign-in with claims fetched through the delegating handler, and a refused
 * password.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.CloudFactoryAPI;
using ApiClients.SetVariableServiceAPI;
using Authentication;
using Authentication.ClaimClient;
using CloudFactorySystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Services;
using SetVariablesService.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.ServicesStandIn
{
    /// <summary>The program's clients against the local stand-in for the company's REST services.</summary>
    public class ServicesStandInTests : IDisposable
    {
        private readonly ServiceHost host = new ServiceHost();
        private readonly IConfiguration config;

        public ServicesStandInTests()
        {
            // The host must be started here, before BaseAddress is read to build the configuration
            // below.
            host.Start(0);
            // The seed is keyed by the users route, and its employee id 7 and function 73 are the
            // values the sign-in test expects back.
            host.LoadSeed(@"{ ""/identity/api/Auth/Users"": [ { ""id"": 0, ""userName"": ""anna"", ""password"": ""secret"", ""employeeId"": 7, ""functions"": [ 73 ] } ] }");
            // Each URL is built from the host's address, so every client here reaches only the
            // local host.
            config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["IdentityURL"] = host.BaseAddress + "/identity",
                ["setvariable"] = host.BaseAddress + "/setvariable/api/v1/",
                ["jalvanoGatewayUrl"] = host.BaseAddress + "/gateway",
                ["WLoperatorID"] = "1",
            }).Build();
        }

        public void Dispose() => host.Stop();

        [Fact]
        public async Task SetVariableRoundTripIsKeptPerCompany()
        {
            var client = new SetvariableAPIClient(new HttpClient(), config);

            // The variable is created under company 3, and the host must give it a non-zero ID and
            // list it for company 3 only, as the empty list for 4 shows.
            SetVariableDTO created = (await client.CreateSetVariable(new SetVariableDTO { CompanyId = 3, Name = "Night", Value = "1" })).Data;
            Assert.NotEqual(0, created.ID);
            Assert.Equal(created.ID, Assert.Single((await client.GetSetVariables(3)).Data).ID);
            Assert.Empty((await client.GetSetVariables(4)).Data);

            // The value is changed on the local object and sent, and reading it back through
            // GetSetVariable proves the host stored "2".
            created.Value = "2";
            await client.UpdateSetVariable(created);
            Assert.Equal("2", (await client.GetSetVariable(3, created.ID)).Data.Value);

            Assert.True((await client.DeleteSetVariable(3, created.ID)).Success);
            Assert.Empty((await client.GetSetVariables(3)).Data);
        }

        [Fact]
        public async Task PathScopedItemsAreListedUnderTheirOperatorAndUnknownIdsFail()
        {
            var client = new ProductCloudFactoryMappingClient(new HttpClient(), config);
            // Mappings are created under operators 1 and 2, and listing operator 1 must show only
            // product 10.
            ProductCloudFactoryMappingDTO mine = (await client.CreateProductCloudFactoryMapping(1, new ProductCloudFactoryMappingDTO { ProductId = 10 })).Data;
            await client.CreateProductCloudFactoryMapping(2, new ProductCloudFactoryMappingDTO { ProductId = 20 });

            Assert.Equal(10, Assert.Single((await client.GetProductCloudFactoryMappings(1)).Data).ProductId);
            // A known id deleted under the wrong operator fails, so an item is found only under
            // the operator it was created for.
            Assert.False((await client.DeleteProductCloudFactoryMapping(2, mine.Id)).Success);
            Assert.True((await client.DeleteProductCloudFactoryMapping(1, mine.Id)).Success);
            Assert.Empty((await client.GetProductCloudFactoryMappings(1)).Data);
        }

        [Fact]
        public async Task SignInGetsTheUsersTokenAndFunctionsThroughTheTokenHandler()
        {
            // Wired as the program wires it: the handler's own manager uses a plain claims client,
            // the application's manager fetches its claims through the handler.
            var token = new Token();
            var store = new MemoryCredentialStore();
            var plainClaims = new UserClaimClient(new HttpClient(), config);
            var handler = new IdentityTokenDelegatingHandler(config, new HttpClient(), new TokenManager(new LoginClient(config), token, store, plainClaims, config));
            // Both managers share one Token and one store, so the token this manager gets at login
            // is the one the handler's manager reads and attaches.
            var manager = new TokenManager(new LoginClient(config), token, store, new UserClaimClient(new HttpClient(handler), config), config);

            Assert.True(await manager.Login("anna", "secret"));
            Assert.Equal(7, manager.GetEmployeeId());
            // UpdateUserClaims replaced the token's functions with the claims call's answer, which the
            // stand-in gives only with the bearer token.
            Assert.True(manager.ValidateEmployeeAccessToFunction(73));
            // The plain client sends no bearer token, so the same claims call comes back empty.
            Assert.Empty(await plainClaims.GetUserClaims());
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            // A refused password gives back the status with a null Result instead of throwing.
            var result = await new LoginClient(config).SignInUser("anna", "wrong");

            Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
            Assert.Null(result.Result);
        }

        /// <summary>
        /// Keeps tokens in memory: GetTokens falls back to the caller's default for each token
        /// never stored, and Clear returns to that empty state.
        /// </summary>
        private sealed class MemoryCredentialStore : ICredentialStore
        {
            private Token kept = new Token();
            public void StoreTokens(string accessToken, string refreshToken) => kept = new Token { AccessToken = accessToken, RefreshToken = refreshToken };
            public Token GetTokens(string defaultValueAuthToken, string defaultValueRefreshToken)
                => new Token { AccessToken = kept.AccessToken ?? defaultValueAuthToken, RefreshToken = kept.RefreshToken ?? defaultValueRefreshToken };
            public void Clear() => kept = new Token();
        }
    }
}
