/*
 * Tests the bulk mailing campaign screens end to end: the Autofac module, loading a saved campaign
 * or a new one from the operator's template, saving, choosing a mailing list, and the address
 * input rules. Each test gets a fresh StandIn set to operator 7 and an ErpActions that records the
 * campaign actions. BulkSetup builds the screens, and BulkSetup.ViewLoaded starts a load and waits
 * until ShowBusyIndicator goes off. A save starts when the screen handles a SaveEvent, and the
 * test waits for the SaveDoneEvent it publishes.
 */
using ApiClients.CampaignAPI;
using ApiClients.TaskAPI;
using Architecture.Contracts;
using Autofac;
using BulkMailing;
using BulkMailing.Models;
using BulkMailing.ViewModels;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using ErpService.Contracts.DTO;
using Events;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests.BulkMail
{
    public class CampaignTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own StandIn,
        /// which Dispose shuts down.
        /// </summary>
        private readonly StandIn standIn = BulkSetup.StandIn();

        public void Dispose() => standIn.Dispose();

        /// <summary>
        /// Seeds campaign 5 in memory and one already-sent recipient at company 1. Unless
        /// withUnsent is false, it also seeds two unsent recipients, at companies 1 and 2. The
        /// StandIn answers each recipient read with the list seeded for its path.
        /// </summary>
        private ErpActions CampaignFive(bool withUnsent = true)
        {
            var erp = new ErpActions(standIn);
            // TaskGroupID and CreateTask are set so the load test can see them reach the content
            // screen.
            erp.Campaigns[5] = new BulkEmailCampaignDTO { ID = 5, WhiteLabelOperatorID = 7, Name = "Spring", EmailFrom = "sales@operator.example", EmailSubject = "News", EmailBody = "<p>Hi</p>", TaskGroupID = 3, CreateTask = true };
            standIn.Seed("/erp/api/Campaign/GetRecipientsAlreadySent",
                new BulkEmailRecipientDTO { ID = 1, CampaignID = 5, CompanyID = 1, CompanyName = "Acme", ContactPersonName = "Ann", ContactPersonEmailAddress = "ann@acme.example", SentDate = new DateTime(2024, 3, 1) });
            if (withUnsent)
                standIn.Seed("/erp/api/Campaign/GetRecipientsNotSent",
                    new BulkEmailRecipientDTO { ID = 2, CampaignID = 5, CompanyID = 1, CompanyName = "Acme", ContactPersonName = "Bo", ContactPersonEmailAddress = "bo@acme.example" },
                    new BulkEmailRecipientDTO { ID = 3, CampaignID = 5, CompanyID = 2, CompanyName = "Beta", ContactPersonName = "Cy", ContactPersonEmailAddress = "cy@beta.example" });
            return erp;
        }

        [Fact]
        public void The_configuration_builds_the_root_screen_with_two_separate_campaign_screens()
        {
            var builder = new ContainerBuilder();
            // What the host (066's IOC and its modules) registers for these screens.
            builder.Register(c => BulkSetup.Configuration()).As<IConfiguration>();
            // One aggregator per lifetime scope, so every screen resolved from this container
            // shares it.
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().InstancePerLifetimeScope();
            builder.RegisterType<TestUser>().As<IUser>();
            builder.Register(c => new HttpClient()).SingleInstance();
            builder.RegisterType<CampaignClient>().As<ICampaignClient>();
            builder.RegisterType<TaskClient>().As<ITaskClient>();
            // The module is registered last, after everything its screens need from the host.
            new BulkMailingConfiguration().RegisterIoC(builder);

            using (var container = builder.Build())
            {
                var root = container.Resolve<BulkMailRootViewModel>();

                root.CreateCampaign();
                var created = Assert.IsType<BulkMailingViewModel>(root.ActiveViewModel);
                root.LoadCampaign();
                var loaded = Assert.IsType<BulkMailingViewModel>(root.ActiveViewModel);
                // The two screens must be distinct instances, so the module cannot register
                // BulkMailingViewModel as one shared instance.
                Assert.NotSame(created, loaded);
                // -1 marks a new campaign; the loaded screen carries 16.
                Assert.Equal(-1, created.CampaignID);
                Assert.Equal(16, loaded.CampaignID);
                root.CreateMailingList();
                // A new mailing list opens with MailingID -1, the same marker a new campaign uses.
                Assert.Equal(-1, Assert.IsType<BulkMailingRecipientListsViewModel>(root.ActiveViewModel).MailingID);
                Assert.NotNull(container.Resolve<SendTestQmailViewModel>());
            }
        }

        [Fact]
        public async Task Opening_a_campaign_shows_its_content_and_splits_its_recipients_into_sent_and_unsent()
        {
            var screen = BulkSetup.Campaign(standIn, CampaignFive(), new EventAggregator());
            screen.CampaignID = 5;

            // Waits until the busy indicator is off, which is when the campaign and both recipient
            // lists have loaded.
            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);

            Assert.Equal("Spring", screen.BulkMailContent.CampaignName);
            Assert.Equal("<p>Hi</p>", screen.BulkMailContent.CampaignMailContent);
            Assert.Equal(3, screen.BulkMailContent.SelectedTaskGroupID);
            Assert.True(screen.BulkMailContent.CreateTask);
            var sent = Assert.Single(screen.Receivers.RecipientsAlreadySent);
            // The sent recipient keeps its campaign id and its sent time.
            Assert.Equal(("ann@acme.example", 5, (DateTime?)new DateTime(2024, 3, 1)), (sent.Email, sent.BulkCampaignID, sent.SentTime));
            Assert.Equal(new[] { "bo@acme.example", "cy@beta.example" }, screen.Receivers.RecipientsToSend.Select(x => x.Email));
            // The contact person's name becomes the recipient's Name.
            Assert.Equal("Bo", screen.Receivers.RecipientsToSend[0].Name);
            // A freshly loaded campaign shows no changes, neither on the screen nor on its content
            // child.
            Assert.False(screen.HasChanges);
            Assert.False(screen.BulkMailContent.HasChanges);
        }

        [Fact]
        public async Task A_new_campaign_starts_from_the_operators_danish_template_with_the_users_details()
        {
            var erp = new ErpActions(standIn);
            // Template tags arrive HTML-encoded, with the angle brackets as entities, and must
            // still be found and replaced.
            string Tag(string name) => WebUtility.HtmlEncode("<%" + name + "%>");
            // Document 35 for operator 7 in Danish is the template a new campaign reads. Its
            // EmailFrom is blank here.
            erp.Documents["35/7/da"] = new ERPDocumentDTO { EmailSubject = "Nyt", EmailFrom = " ", EmailBody = $"Hej {Tag("Description")}|{Tag("UserName")}|{Tag("directnumber")}" };
            var screen = BulkSetup.Campaign(standIn, erp, new EventAggregator());
            screen.CampaignID = -1;

            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);

            // The Description tag becomes empty, UserName becomes the user's display name, and
            // directnumber becomes a labelled line with the phone number split into pairs,
            // 12345678 giving 12 34 56 78.
            Assert.Equal("Hej |Jane Doe|Direkte: 12 34 56 78", screen.BulkMailContent.CampaignMailContent);
            // A blank sender in the template is replaced by a fixed no-reply sender.
            Assert.Equal("noreply@mailer.example", screen.BulkMailContent.EmailFrom);
            Assert.Equal("Nyt", screen.BulkMailContent.EmailSubject);
            // Filling a new campaign in from the template does not count as a change.
            Assert.False(screen.HasChanges);
            Assert.False(screen.BulkMailContent.HasChanges);
        }

        [Fact]
        public async Task A_user_without_a_phone_number_gets_no_direct_number_line()
        {
            var erp = new ErpActions(standIn);
            erp.Documents["35/7/da"] = new ERPDocumentDTO { EmailFrom = "info@operator.example", EmailBody = "A" + WebUtility.HtmlEncode("<%directnumber%>") + "B" };
            // With an empty phone number, the directnumber tag has to vanish without leaving its
            // label.
            var screen = BulkSetup.Campaign(standIn, erp, new EventAggregator(), new TestUser { PhoneNumber = "" });
            screen.CampaignID = -1;

            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);

            Assert.Equal("AB", screen.BulkMailContent.CampaignMailContent);
            // A non-blank sender in the template is kept as it is.
            Assert.Equal("info@operator.example", screen.BulkMailContent.EmailFrom);
        }

        [Fact]
        public async Task Saving_stores_the_campaign_and_its_kept_and_deleted_recipients_then_reports_done()
        {
            var erp = CampaignFive();
            var events = new EventAggregator();
            var done = new Recorder<SaveDoneEvent>();
            events.Subscribe(done);
            var screen = BulkSetup.Campaign(standIn, erp, events);
            screen.CampaignID = 5;
            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);

            screen.BulkMailContent.CampaignName = "Summer";
            // Deletes the second unsent recipient; the first stays to be sent.
            screen.Receivers.DeleteReceivers(new List<Recipient> { screen.Receivers.RecipientsToSend[1] });
            Assert.True(screen.HasChanges);
            var save = new SaveEvent(true);
            // Handling the SaveEvent starts the save without waiting, so the test waits for the
            // SaveDoneEvent instead.
            screen.Handle(save);
            await BulkSetup.Until(() => done.Received.Count == 1);

            Assert.Equal("Summer", erp.Campaigns[5].Name);
            // The operator id loaded with the campaign is kept through the save.
            Assert.Equal(7, erp.Campaigns[5].WhiteLabelOperatorID);
            // The kept recipient is saved and the deleted one removed, in that order, both under
            // campaign 5.
            Assert.Equal(new[] { "Save:5:bo@acme.example", "Delete:5:cy@beta.example" },
                erp.RecipientCalls.Select(x => $"{x.Call}:{x.Id}:{string.Join(",", x.Emails)}"));
            Assert.False(screen.HasChanges);
            // The SaveDoneEvent carries the very SaveEvent that started the save.
            Assert.Same(save, Assert.Single(done.Received).SaveEvent);
        }

        [Fact]
        public async Task A_new_campaign_saved_twice_is_created_once_and_keeps_its_recipients_under_its_new_id()
        {
            var erp = new ErpActions(standIn);
            erp.Documents["35/7/da"] = new ERPDocumentDTO { EmailFrom = "info@operator.example", EmailBody = "A" };
            var events = new EventAggregator();
            var done = new Recorder<SaveDoneEvent>();
            events.Subscribe(done);
            var screen = BulkSetup.Campaign(standIn, erp, events);
            screen.CampaignID = -1;
            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);
            // Naming the new campaign gives it a change to save.
            screen.BulkMailContent.CampaignName = "Autumn";

            // The first save creates the campaign and gets id 40 from ErpActions.NextId. The
            // second save has to find that id on the screen and update instead of creating again.
            screen.Handle(new SaveEvent(false));
            await BulkSetup.Until(() => done.Received.Count == 1);
            screen.Handle(new SaveEvent(false));
            await BulkSetup.Until(() => done.Received.Count == 2);

            Assert.Equal(new[] { 40 }, erp.Campaigns.Keys);
            // Every recipient action, from either save, used the new id 40 and not -1.
            Assert.All(erp.RecipientCalls, x => Assert.Equal(40, x.Id));
        }

        [Fact]
        public async Task Choosing_a_mailing_list_adds_its_entries_except_those_this_campaign_already_reached_at_that_company()
        {
            var erp = CampaignFive(withUnsent: false);
            // One list named Customers with three entries: company 1's already-sent contact, the
            // same address at company 3, and a second contact at company 1.
            standIn.Seed("/erp/api/Campaign/GetRecipientLists", new KeyValuePair<string, List<RecipientListDTO>>("Customers", new List<RecipientListDTO>
            {
                new RecipientListDTO { CompanyID = 1, ContactPersonName = "Ann", ContactPersonEmailAddress = "ann@acme.example" },
                new RecipientListDTO { CompanyID = 3, ContactPersonName = "Ann", ContactPersonEmailAddress = "ann@acme.example", CompanyName = "Gamma" },
                new RecipientListDTO { CompanyID = 1, ContactPersonName = "Dan", ContactPersonEmailAddress = "dan@acme.example", EmployeeID = 9 },
            }));
            var screen = BulkSetup.Campaign(standIn, erp, new EventAggregator());
            screen.CampaignID = 5;
            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);
            // The receivers screen loads its mailing lists on its own view load, so that load is
            // fired separately and the test waits until MailList has entries.
            await BulkSetup.ViewLoaded(screen.Receivers, () => screen.Receivers.MailList?.Count > 0);
            Assert.Equal("Customers", Assert.Single(screen.Receivers.MailList).Name);

            // Setting the list by name adds its entries at once, with no further call.
            screen.Receivers.SelectedMaillistName = "Customers";

            // The entry that campaign 5 already reached at company 1 is left out, while the same
            // address at company 3 is added. An entry without a company name shows an empty one.
            Assert.Equal(new[] { "Gamma:ann@acme.example", ":dan@acme.example" },
                screen.Receivers.RecipientsToSend.Select(x => $"{x.CompanyName}:{x.Email}"));
            Assert.True(screen.Receivers.HasChanges);
            Assert.True(screen.HasChanges);
        }

        [Fact]
        public void Adding_an_address_needs_a_valid_one_while_a_test_mail_needs_any_text()
        {
            // A bare receivers screen is enough to check the input rules; no view load is fired.
            var receivers = new ReceiversViewModel(new EventAggregator(), BulkSetup.Manager(standIn, new ErpActions(standIn)), BulkSetup.Configuration());
            // Empty input can't be added.
            Assert.False(receivers.CanAddEmail);

            receivers.TextEmailInput = "not an address";
            // Text that is not an address enables the test mail but not adding it as a recipient.
            Assert.Equal((false, true), (receivers.CanAddEmail, receivers.CanSendTest));

            receivers.TextEmailInput = "invoice@beta.example";
            Assert.Equal((true, true), (receivers.CanAddEmail, receivers.CanSendTest));
        }
    }
}
