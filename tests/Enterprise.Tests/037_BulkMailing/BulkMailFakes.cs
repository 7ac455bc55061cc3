/*
 * Provides the fixtures for the bulk mailing tests. ErpActions implements the campaign, mailing
 * list and document clients at once. It answers reads by a single id and the recipient actions
 * from its own dictionaries and lists, while list reads go through the real clients to the
 * StandIn. BulkSetup wires the screens the way the application does, with ErpActions in every
 * client slot except the company one, and offers helpers that fire a screen's load and wait for
 * it. TestUser supplies a fixed user and Recorder captures published events.
 */
using ApiClients.CampaignAPI;
using ApiClients.CompanyAPI;
using ApiClients.ErpDocumentAPI;
using ApiClients.MailingListAPI;
using Architecture.Contracts;
using BulkMailing;
using BulkMailing.ViewModels;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests.BulkMail
{
    /// <summary>
    /// The ERP calls the stand-in can't answer in their reply shape, kept in memory: one campaign,
    /// mailing list or document read by a query value (the stand-in answers a query with a list),
    /// and the actions that answer a bare id or flag. Every other call goes through the real
    /// clients to the stand-in.
    /// </summary>
    internal class ErpActions : ICampaignClient, IMailingListClient, IErpDocumentClient
    {
        /// <summary>
        /// Real clients on one HttpClient pointed at the StandIn; they serve the calls that are
        /// passed through.
        /// </summary>
        private readonly CampaignClient campaigns;
        private readonly MailingListClient lists;
        private readonly ErpDocumentClient documents;

        public ErpActions(StandIn standIn)
        {
            var http = new HttpClient();
            campaigns = new CampaignClient(http, standIn.Configuration);
            lists = new MailingListClient(http, standIn.Configuration);
            documents = new ErpDocumentClient(http, standIn.Configuration);
        }

        /// <summary>
        /// Campaigns by id, filled by tests and by CreateOrUpdateCampaign. GetCampaign returns null
        /// for an id that is missing.
        /// </summary>
        public Dictionary<int, BulkEmailCampaignDTO> Campaigns = new Dictionary<int, BulkEmailCampaignDTO>();
        public Dictionary<int, BulkEmailListDTO> MailingLists = new Dictionary<int, BulkEmailListDTO>();
        /// <summary>
        /// Keyed as document id, operator id and language joined by slashes, for example 35/7/da.
        /// GetERPDocument builds its key the same way.
        /// </summary>
        public Dictionary<string, ERPDocumentDTO> Documents = new Dictionary<string, ERPDocumentDTO>();

        /// <summary>Each recipient action as (call, id, e-mail addresses sent).</summary>
        public List<(string Call, int Id, string[] Emails)> RecipientCalls = new List<(string, int, string[])>();
        /// <summary>
        /// Each list as it was when CreateOrUpdateList was called, copied field by field, so later
        /// changes to the passed object don't alter the record.
        /// </summary>
        public List<BulkEmailListDTO> SavedLists = new List<BulkEmailListDTO>();
        /// <summary>
        /// The next id for new campaigns and new lists, shared by both and starting at 40. The
        /// first campaign a test creates therefore gets 40.
        /// </summary>
        public int NextId = 40;

        public Task<BulkEmailCampaignDTO> GetCampaign(int campaignID) =>
            Task.FromResult(Campaigns.TryGetValue(campaignID, out var c) ? c : null);

        public Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO campaign)
        {
            // An id of zero or less means a new campaign. It gets the next id, written back onto
            // the passed object, so a second save of that object updates it instead of creating
            // another.
            if (campaign.ID <= 0)
                campaign.ID = NextId++;
            Campaigns[campaign.ID] = campaign;
            return Task.FromResult(campaign.ID);
        }

        private Task<ResponseResultDTO<bool>> Record(string call, int id, IEnumerable<BulkEmailRecipientDTO> recipients)
        {
            // Keeps only the e-mail addresses, in the order they were sent. Every call reports
            // success.
            RecipientCalls.Add((call, id, recipients.Select(x => x.ContactPersonEmailAddress).ToArray()));
            return Task.FromResult(new ResponseResultDTO<bool> { Result = true });
        }

        public Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> receipients) => Record("Send", campaignID, receipients);
        public Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID, List<BulkEmailRecipientDTO> recipients) => Record("Save", campaignID, recipients);
        public Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients) => Record("Delete", campaignID, recipients);
        /// <summary>
        /// The recipient reads go to the StandIn, which answers each with the list seeded for its
        /// path.
        /// </summary>
        public Task<List<BulkEmailRecipientDTO>> GetAlreadySentRecipients(int campaignID) => campaigns.GetAlreadySentRecipients(campaignID);
        public Task<List<BulkEmailRecipientDTO>> GetNotSentRecipients(int campaignID) => campaigns.GetNotSentRecipients(campaignID);
        public Task<List<KeyValuePair<string, List<RecipientListDTO>>>> GetRecipientLists() => campaigns.GetRecipientLists();
        public Task<ErpResponseDTO<int>> SendTestQmail(string emailFrom, string emailTo) => campaigns.SendTestQmail(emailFrom, emailTo);

        public Task<BulkEmailListDTO> GetMailingList(int mailingListID) =>
            Task.FromResult(MailingLists.TryGetValue(mailingListID, out var l) ? l : null);

        public Task<List<BulkEmailListDTO>> GetMailingLists() => lists.GetMailingLists();

        public Task<int> CreateOrUpdateList(BulkEmailListDTO mailingList)
        {
            SavedLists.Add(new BulkEmailListDTO
            {
                ID = mailingList.ID, Name = mailingList.Name, Description = mailingList.Description, WLOperatorID = mailingList.WLOperatorID,
                CreatedUser = mailingList.CreatedUser, LastEditUser = mailingList.LastEditUser
            });
            // Unlike CreateOrUpdateCampaign, this does not write a new id back onto the list
            // object; only the returned id tells the caller what was assigned.
            int id = mailingList.ID > 0 ? mailingList.ID : NextId++;
            MailingLists[id] = mailingList;
            return Task.FromResult(id);
        }

        public Task<bool> RemoveList(int mailingListID) => Task.FromResult(MailingLists.Remove(mailingListID));
        public Task<bool> CreateOrUpdateRecipients(int mailingListID, List<RecipientListDTO> recipients) => lists.CreateOrUpdateRecipients(mailingListID, recipients);

        public Task<bool> RemoveRecipients(int mailingListID, List<RecipientListDTO> recipients)
        {
            // Recorded as RemoveList in the same list as the campaign recipient actions, so one
            // list shows every recipient change in order.
            RecipientCalls.Add(("RemoveList", mailingListID, recipients.Select(x => x.ContactPersonEmailAddress).ToArray()));
            return Task.FromResult(true);
        }

        public Task<ERPDocumentDTO> GetERPDocument(int documentID, int wloperatorID, string language) =>
            Task.FromResult(Documents.TryGetValue($"{documentID}/{wloperatorID}/{language}", out var d) ? d : null);

        public Task<List<StandardTextDTO>> GetStandardTexts() => documents.GetStandardTexts();
    }

    internal class TestUser : IUser
    {
        /// <summary>
        /// Fixed user details. The campaign tests check that the display name and the phone number
        /// appear in a new campaign's body.
        /// </summary>
        public string DisplayName { get; set; } = "Jane Doe";
        public string PhoneNumber { get; set; } = "12345678";
        public string EmailAdress { get; set; } = "jane@operator.example";
    }

    /// <summary>
    /// Subscribe an instance to an event aggregator, and it keeps every T published to it, in
    /// order.
    /// </summary>
    internal class Recorder<T> : IHandle<T>
    {
        public List<T> Received = new List<T>();
        public void Handle(T message) => Received.Add(message);
    }

    internal static class BulkSetup
    {
        /// <summary>
        /// The operator id that both configurations carry. The document key 35/7/da and campaign
        /// 5's WhiteLabelOperatorID use the same 7.
        /// </summary>
        public const int Operator = 7;

        /// <summary>
        /// Configuration keys are case-insensitive, so this key and the WLoperatorID key below name
        /// the same setting.
        /// </summary>
        public static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["wloperatorID"] = Operator.ToString() })
            .Build();

        /// <summary>The stand-in, with the operator this program is set up for.</summary>
        public static StandIn StandIn() => new StandIn(new Dictionary<string, string> { ["WLoperatorID"] = Operator.ToString() });

        /// <summary>
        /// ErpActions fills the campaign, mailing list and document slots; only the company client
        /// is a real one over the StandIn.
        /// </summary>
        public static CampaignManager Manager(StandIn standIn, ErpActions erp) =>
            new CampaignManager(erp, erp, new ERPCompanyClient(new HttpClient(), standIn.Configuration), erp);

        /// <summary>
        /// Builds the campaign screen as the application composes it. The content, receivers and
        /// variables child screens are given the same event aggregator, and the receivers and
        /// variables screens the same CampaignManager.
        /// </summary>
        public static BulkMailingViewModel Campaign(StandIn standIn, ErpActions erp, IEventAggregator events, IUser user = null)
        {
            var manager = Manager(standIn, erp);
            // When no user is given, the fixed TestUser is used.
            user = user ?? new TestUser();
            return new BulkMailingViewModel(events, manager,
                new BulkMailContentViewModel(events, null, user, new StandardTextViewModel(null, null)),
                new ReceiversViewModel(events, manager, standIn.Configuration),
                new VariablesViewModel(events, manager),
                standIn.Configuration, user);
        }

        public static BulkMailingRecipientListsViewModel MailingList(StandIn standIn, ErpActions erp, IUser user) =>
            new BulkMailingRecipientListsViewModel(new EventAggregator(), Manager(standIn, erp), standIn.Configuration, user);

        /// <summary>What the view does once it has loaded: the screen's OnViewLoaded runs; then waits until the load is done.</summary>
        public static async Task ViewLoaded(Screen screen, Func<bool> done)
        {
            // Calls Caliburn.Micro's non-public Screen.ViewLoaded by reflection with a null view,
            // which runs OnViewLoaded the way a real view would. The name must match the library's
            // method, or GetMethod returns null and the Invoke call throws.
            typeof(Screen).GetMethod("ViewLoaded", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null });
            await Until(done);
        }

        public static async Task Until(Func<bool> done)
        {
            // Checks done every 10 ms for at most 300 rounds, about three seconds, then asserts
            // it, so a load that never finishes fails the test instead of hanging it.
            for (var i = 0; i < 300 && !done(); i++) await Task.Delay(10);
            Assert.True(done());
        }

        /// <summary>Keeps the stand-in's request lines ("POST /erp/api/… -> 200").</summary>
        public static StringWriter Log(StandIn standIn)
        {
            var log = new StringWriter();
            // Wrapped with TextWriter.Synchronized so concurrent writes from the host don't
            // interleave inside the StringWriter.
            standIn.Host.Log = TextWriter.Synchronized(log);
            return log;
        }
    }
}
