/*
 * Runs the offer screens as the program assembles them. For each test, an Autofac container is
 * built from the offer, customer contract and authentication modules plus the services the shell
 * supplies: the StandIn configuration, a shared error recorder, a single Token, NoCredentials, the
 * offer mapper, and the API clients from four namespaces. Tests resolve a screen, seed or read the
 * StandIn, and check the messages OfferErrors recorded. Dispose releases the container before the
 * StandIn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.OfferAPI;
using Authentication;
using Autofac;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Enterprise.Tests.ServicesStandIn;
using Microsoft.Extensions.Configuration;
using OfferSystem.Configurations;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using WPFDialogs.DialogResults;
using WPFDialogs.Interfaces;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.Offers
{
    /// <summary>
    /// The offer screens as the program joins them: the part's module, its services and mapping,
    /// and the real API clients against the local service stand-in.
    /// </summary>
    public class OfferSystemTests : IDisposable
    {
        private readonly StandIn standIn = new StandIn();
        /// <summary>
        /// One recorder serves every screen in a test, so its Shown list holds everything the
        /// screens tried to display.
        /// </summary>
        private readonly OfferErrors errors = new OfferErrors();
        private readonly IContainer container;

        public OfferSystemTests()
        {
            var builder = new ContainerBuilder();
            new OfferConfiguration().RegisterIoC(builder);
            new CustomerContracts.Configuration.CustomerContractsConfiguration().RegisterIoC(builder);
            new AuthenticationConfiguration().RegisterIoC(builder);
            // What the shell (066's IOC and its client modules) supplies.
            builder.RegisterInstance(standIn.Configuration).As<IConfiguration>();
            builder.RegisterType<EventAggregator>().As<IEventAggregator>();
            builder.RegisterType<WindowManager>().As<IWindowManager>();
            // RegisterInstance hands this same recorder to every component that needs a dialog
            // handler.
            builder.RegisterInstance(errors).As<IDialogHandler>();
            builder.Register(c => new HttpClient());
            // SingleInstance gives every API client the same token object.
            builder.RegisterType<Token>().As<IToken>().SingleInstance();
            // With NoCredentials the token starts from the default values it is given, since
            // nothing is stored.
            builder.RegisterType<NoCredentials>().As<ICredentialStore>();
            // Only OfferMappingConfiguration is loaded. The mapper is built once and shared.
            builder.Register(c => new MapperConfiguration(cfg => cfg.AddProfile<OfferMappingConfiguration>()).CreateMapper()).As<IMapper>().SingleInstance();
            // Each type in these four namespaces is registered as all of its interfaces. Other
            // types in the client assembly stay unregistered.
            builder.RegisterAssemblyTypes(typeof(OfferClient).Assembly)
                .Where(t => t.Namespace is "ApiClients.OfferAPI" or "ApiClients.OrderAPI" or "ApiClients.CompanyServiceAPI" or "ApiClients.EmployeeAPI")
                .AsImplementedInterfaces();
            container = builder.Build();
        }

        public void Dispose()
        {
            container.Dispose();
            standIn.Dispose();
        }

        [Fact]
        public void The_module_builds_every_offer_screen()
        {
            // StartsWith also takes sub-namespaces of OfferSystem.ViewModels, and types appear
            // once per registration.
            var screens = container.ComponentRegistry.Registrations
                .Select(r => r.Activator.LimitType)
                .Where(t => t.Namespace.StartsWith("OfferSystem.ViewModels"))
                .ToList();

            // The count pins the number of screen registrations, so adding or removing one changes
            // this number.
            Assert.Equal(28, screens.Count);
            // Resolve throws when a dependency is missing, so this checks that every screen can be
            // constructed.
            Assert.All(screens, t => Assert.NotNull(container.Resolve(t)));
        }

        [Fact]
        public async Task Statuses_kept_by_the_service_show_in_the_status_list()
        {
            // Status 3 omits lockFile, while status 4 sets it.
            standIn.Seed("/office/offers/v1/OfferStatuses",
                new { id = 3, name = "Sent", description = "Offer sent" },
                new { id = 4, name = "Won", lockFile = true });
            var screen = container.Resolve<OfferStatusListViewModel>();

            await screen.LoadData();

            Assert.Empty(errors.Shown);
            // Ordering by Id keeps the check independent of the order the screen lists them in.
            Assert.Equal(new[] { "Sent", "Won" }, screen.OfferStatuses.OrderBy(x => x.Id).Select(x => x.Name));
            Assert.True(screen.OfferStatuses.Single(x => x.Id == 4).LockFile);
        }

        [Fact]
        public async Task A_new_status_is_saved_at_the_service()
        {
            var screen = container.Resolve<OfferStatusListViewModel>();
            // An Added row with Id 0 is what SaveData sends as a create.
            screen.OfferStatuses.Add(new OfferStatus { Name = "Lost", Description = "No deal", ObjectState = ObjectState.Added });

            Assert.True(await screen.SaveData());

            // Exactly one status is stored, and its JSON field "name" holds the saved name.
            var stored = Assert.Single(standIn.Stored("/office/offers/v1/OfferStatuses"));
            Assert.Equal("Lost", (string)stored["name"]);
            var row = Assert.Single(screen.OfferStatuses);
            Assert.Equal(ObjectState.Unchanged, row.ObjectState);
            // After the save the row carries the id the service assigned and is Unchanged again.
            Assert.NotEqual(0, row.Id);
        }

        [Fact]
        public async Task The_signer_text_list_shows_only_the_operators_texts()
        {
            // Texts are seeded under operator paths /1 and /2. Only operator 1's text appears, so
            // the screen requests just that path.
            standIn.Seed("/office/offers/v1/SignerTexts/1", new { id = 5, wlOperatorId = 1, signerType = 1, text = "Customer signs" });
            standIn.Seed("/office/offers/v1/SignerTexts/2", new { id = 6, wlOperatorId = 2, signerType = 2, text = "Other operator" });
            var screen = container.Resolve<SignerTextListViewModel>();

            await screen.LoadData();

            var text = Assert.Single(screen.SignerTexts);
            Assert.Equal("Customer signs", text.Text);
            // The seeded signerType 1 comes back as SignerType.CUSTOMER.
            Assert.Equal(OfferSystem.Contracts.Enums.SignerType.CUSTOMER, text.SignerType);
        }

        [Fact]
        public void A_new_offer_has_no_pdf_to_download()
        {
            // A freshly resolved detail screen holds a new offer, with nothing saved to download.
            var screen = container.Resolve<OfferDetailViewModel>();

            screen.DownloadPDF();

            // One dialog carrying one message.
            Assert.Equal("Cannot download pdf on new offer", Assert.Single(Assert.Single(errors.Shown)));
        }

        [Fact]
        public void Default_templates_stay_selected_when_picked_again()
        {
            var screen = container.Resolve<OfferDetailViewModel>();
            var template = new Template { Id = 7, TemplateTypeId = 1, IsDefault = true, ProductGroups = new() };
            // An empty offer and an order with an empty line list let AddDefaultTemplates run
            // without a loaded offer.
            screen.Offer = new OfferDetail();
            screen.Order = new() { OrderLines = new() };
            screen.TemplateTypes = new() { new TemplateType { Id = 1 } };
            screen.Templates = new() { template };

            screen.AddDefaultTemplates();
            // The second call must neither add the template again nor drop it.
            screen.AddDefaultTemplates();

            // The default template of the known type moves from Templates to SelectedTemplates
            // exactly once.
            Assert.Equal(new[] { template }, screen.SelectedTemplates);
            Assert.Empty(screen.Templates);
        }

        [Fact]
        public async Task A_new_template_without_a_file_is_not_saved()
        {
            var screen = container.Resolve<TemplateDetailViewModel>();
            screen.Template = new Template { Name = "Terms", ObjectState = ObjectState.Added };

            // An Added template without a file is refused before anything is sent.
            Assert.False(await screen.SaveData());

            Assert.Equal("No template file selected", Assert.Single(Assert.Single(errors.Shown)));
        }
    }

    /// <summary>Records the messages each error dialog would show.</summary>
    internal class OfferErrors : IDialogHandler
    {
        public List<List<string>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            // The message overload records each error's Message, which the detail screen tests
            // compare against.
            Shown.Add(errors.Select(e => e.Message).ToList());
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors.Keys.ToList());
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, WPFDialogs.Presentation.Error error, string title = null)
        {
            Shown.Add(new List<string> { error.Code });
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<WPFDialogs.Presentation.Error>> errors, string title = null)
        {
            Shown.Add(errors.Keys.ToList());
            return null;
        }

        /// <summary>
        /// History dialogs are not supported here and throw if reached.
        /// </summary>
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, WPFDialogs.Images.DialogImage icon = default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
    }

    /// <summary>No stored sign-in: the token manager starts signed out.</summary>
    internal class NoCredentials : ICredentialStore
    {
        public void StoreTokens(string accessToken, string refreshToken) { }
        /// <summary>
        /// Nothing is stored, so the returned token holds exactly the default values passed in.
        /// StoreTokens and Clear keep nothing.
        /// </summary>
        public Token GetTokens(string defaultValueAuthToken, string defaultValueRefreshToken) => new Token { AccessToken = defaultValueAuthToken, RefreshToken = defaultValueRefreshToken };
        public void Clear() { }
    }
}
