/*
 * Tests the personal access token screen, its create dialog, and the Autofac module that wires
 * them. PersonalAccessTokenListTests runs the real PATClient against StandIn, seeded per request
 * path, which also supplies the configuration. The create dialog and the error display in those
 * tests are replaced by recording classes. CreateTokenDialogTests drives
 * CreateTokenDialogViewModel directly, using recording PAT and role clients and a real
 * EmployeeClient over StandIn. Each class owns its StandIn and disposes it through IDisposable,
 * which xUnit calls after each test.
 */
using ApiClients.IdentityAPI;
using Autofac;
using Authentication;
using Caliburn.Micro;
using EmployeeService.Contracts.DTOs;
using IdentityService.DTO;
using IdentityService.DTO.Enums;
using Microsoft.Extensions.Configuration;
using PersonalAccessTokens.Configuration;
using PersonalAccessTokens.Dialogs;
using PersonalAccessTokens.ViewModels;
using PersonalAccessTokens.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using Xunit;
using FormsResult = System.Windows.Forms.DialogResult;
using EmployeeClient = ApiClients.EmployeeAPI.EmployeeClient;
using Enterprise.Tests.ServicesStandIn;
using System.Net.Http;
using IEmployeeClient = ApiClients.EmployeeAPI.IEmployeeClient;

namespace Enterprise.Tests.AccessTokens
{
    public class PersonalAccessTokenListTests : IDisposable
    {
        /// <summary>
        /// The screen reads WLoperatorID from this configuration and passes it to the create
        /// dialog; that is where the 3 in the create test comes from.
        /// </summary>
        private readonly StandIn standIn = new StandIn(new Dictionary<string, string> { ["WLoperatorID"] = "3" });
        private readonly FakePATDialog dialog = new FakePATDialog();
        private readonly FakeDialogHandler dialogHandler = new FakeDialogHandler();
        private readonly EventAggregator events = new EventAggregator();
        /// <summary>
        /// Collects the RefreshEvents published on events once Screen subscribes it.
        /// </summary>
        private readonly RefreshListener refreshes = new RefreshListener();

        public void Dispose() => standIn.Dispose();

        private PersonalAccessTokenViewModel Screen()
        {
            // The subscription happens inside Screen, so only tests that build a screen listen for
            // refreshes.
            events.Subscribe(refreshes);
            // CompanyId and EmployeeId are set right after construction, before LoadData or
            // CreateToken can run.
            return new PersonalAccessTokenViewModel(new PATClient(new HttpClient(), standIn.Configuration), dialog, events, standIn.Configuration, null, dialogHandler)
            {
                CompanyId = 7,
                EmployeeId = 9
            };
        }

        [Fact]
        public async Task Loading_lists_the_tokens_of_the_current_company()
        {
            // Two tokens are seeded, for companies 7 and 8; with CompanyId 7, only the first ends
            // up in Tokens.
            standIn.Seed("/identity/api/PAT/GetTokens", new { id = 1, name = "CI", companyID = 7 }, new { id = 2, name = "Other", companyID = 8 });
            var screen = Screen();

            await screen.LoadData();

            Assert.Equal("CI", Assert.Single(screen.Tokens).Name);
        }

        [Fact]
        public async Task A_token_created_in_the_dialog_refreshes_the_company_list()
        {
            var screen = Screen();
            // An OK result carrying a token makes the screen treat the dialog as completed.
            dialog.CreateAnswer = new DialogResult<PersonalAccessTokenDTO>(FormsResult.OK, new PersonalAccessTokenDTO());

            await screen.CreateToken();

            // The values follow the dialog's parameter order. The token is null, company 7 and
            // employee 9 come from the screen, and operator 3 comes from configuration.
            Assert.Equal((null, 7, 3, 9), dialog.CreateAsked.Value);
            // Exactly one refresh is published, for company 7.
            Assert.Equal(7, Assert.Single(refreshes.Received).CompanyId);
        }

        [Fact]
        public void The_module_registers_the_screen_and_its_dialogs()
        {
            // Registers each dependency that the screen and its dialogs need, then lets the module
            // add its own registrations.
            var builder = new ContainerBuilder();
            builder.RegisterInstance(new PATClient(new HttpClient(), standIn.Configuration)).As<IPATClient>();
            builder.RegisterInstance(new RoleClient(new HttpClient(), standIn.Configuration)).As<IRoleClient>();
            builder.RegisterInstance(new EmployeeClient(new HttpClient(), standIn.Configuration)).As<IEmployeeClient>();
            builder.RegisterInstance(dialogHandler).As<IDialogHandler>();
            builder.RegisterInstance(new NoWindowManager()).As<IWindowManager>();
            builder.RegisterInstance(events).As<IEventAggregator>();
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterInstance(new TokenManager(null, new Token(), null, null, new ConfigurationBuilder().Build())).As<ITokenManager>();
            new PersonalAccessTokenConfiguration().RegisterIoC(builder);

            using (var container = builder.Build())
            {
                // Resolving the view model proves all its constructor dependencies are registered.
                // IPATDialog must resolve to the real PATDialog.
                Assert.NotNull(container.Resolve<PersonalAccessTokenViewModel>());
                Assert.IsType<PATDialog>(container.Resolve<IPATDialog>());
            }
        }
    }

    public class CreateTokenDialogTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        private readonly FakePATClient client = new FakePATClient();
        private readonly FakeRoleClient roles = new FakeRoleClient();
        private readonly FakeDialogHandler dialogHandler = new FakeDialogHandler();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Company 7, operator 3 and employee 9 are fixed for every dialog in this class.
        /// </summary>
        private CreateTokenDialogViewModel Dialog()
            => new CreateTokenDialogViewModel(7, 3, 9, roles, client, new EmployeeClient(new HttpClient(), standIn.Configuration), new NoWindowManager(), dialogHandler);

        /// <summary>
        /// A minimal function whose name is built from its ID.
        /// </summary>
        private static FunctionDTO Function(int id) => new FunctionDTO { ID = id, Name = "F" + id };

        [Fact]
        public async Task A_new_token_carries_the_chosen_employee_the_company_and_the_added_functions()
        {
            var dialog = Dialog();
            dialog.SelectedEmployee = new EmployeeSimpleDTO { Id = 11 };
            dialog.AddedFunctions.Add(Function(4));
            dialog.AddedFunctions.Add(Function(2));
            // This preset answer is exactly what GenerateToken is expected to hand back.
            client.CreateAnswer = new ResponseDTO<string>("secret");

            Assert.Equal("secret", await dialog.GenerateToken());

            var sent = client.Created;
            // The token's employee is the selected employee 11, not 9 from the constructor;
            // company 7 and operator 3 carry through.
            Assert.Equal((11, 7, 3), (sent.EmployeeID, sent.CompanyID, sent.WLOperatorID));
            // One claim per added function, in the order the functions were added.
            Assert.Equal(new[] { 4, 2 }, sent.Claims.Select(c => c.RoleFunction));
            // A new token ID is generated on create instead of being left empty.
            Assert.NotEqual(Guid.Empty, sent.TokenID);
        }

        [Fact]
        public async Task A_refused_create_shows_the_errors_and_gives_no_token()
        {
            var dialog = Dialog();
            dialog.SelectedEmployee = new EmployeeSimpleDTO { Id = 11 };
            // A response carrying an ErrorDTO is the refusal case.
            client.CreateAnswer = new ResponseDTO<string>(new ErrorDTO(ErrorCode.TokenIDAlreadyExists, "taken"));

            Assert.Null(await dialog.GenerateToken());
            // The error is shown under the title "Could not create token" with the service's
            // message as its only entry.
            Assert.Equal("taken", Assert.Single(dialogHandler.ShownErrors["Could not create token"]).Message);
        }

        [Fact]
        public void Editing_keeps_the_claims_still_granted_adds_new_ones_and_drops_removed_ones()
        {
            var dialog = Dialog();
            // An existing token 40 with claim 100 for function 1 and claim 101 for function 2.
            dialog.Token = new PersonalAccessTokenDTO
            {
                ID = 40,
                Claims = new List<PersonalAccessTokenClaimDTO>
                {
                    new PersonalAccessTokenClaimDTO { ID = 100, PersonalAccessTokenID = 40, RoleFunction = 1 },
                    new PersonalAccessTokenClaimDTO { ID = 101, PersonalAccessTokenID = 40, RoleFunction = 2 }
                }
            };
            dialog.AddedFunctions.Add(Function(2));
            dialog.AddedFunctions.Add(Function(3));

            // Function 1 is no longer added, so claim 100 is dropped. Claim 101 keeps its ID for
            // function 2. Function 3 gets a new claim with ID 0 tied to token 40.
            dialog.AddOrRemoveClaims();

            Assert.Equal(new[] { (101, 40, 2), (0, 40, 3) },
                dialog.Token.Claims.Select(c => (c.ID, c.PersonalAccessTokenID, c.RoleFunction)));
        }

        [Fact]
        public async Task Loading_offers_the_user_s_functions_by_ID_and_the_company_s_employees()
        {
            var dialog = Dialog();
            // Given in the order 3, 1; the dialog sorts them by ID and labels each as "ID : Name".
            roles.Functions = new List<Function> { new Function { ID = 3, Name = "C" }, new Function { ID = 1, Name = "A" } };
            // Employees are seeded for companies 7 and 8; only employee 11 of company 7 appears in
            // Employees.
            standIn.Seed("/office/Employees/v1/Employees/7", new { id = 11, name = "Eva", company = 7 });
            standIn.Seed("/office/Employees/v1/Employees/8", new { id = 12, name = "Per", company = 8 });

            await dialog.LoadData();

            Assert.Equal(new[] { "1 : A", "3 : C" }, dialog.AvailableFunctions.Select(f => f.DisplayName));
            Assert.Equal(11, Assert.Single(dialog.Employees).Id);
        }
    }
}
