using ApiClients.CampaignAPI;
using ApiClients.CompanyAPI;
using ApiClients.ErpDocumentAPI;
using ApiClients.MailingListAPI;
using Architecture.Contracts;
using BulkMailing;
using BulkMailing.ViewModels;
using Caliburn.Micro;
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Enterprise.Tests.BulkMail
{
    /// <summary>
    /// The ERP service's campaign, mailing list, company and document calls, kept in memory.
    /// Every call answers at once, so a screen's load runs to its end before the call returns.
    /// </summary>
    internal class ErpFake : ICampaignClient, IMailingListClient, IERPCompanyClient, IErpDocumentClient
    {
        public Dictionary<int, BulkEmailCampaignDTO> Campaigns = new Dictionary<int, BulkEmailCampaignDTO>();
        public List<BulkEmailRecipientDTO> CampaignRecipients = new List<BulkEmailRecipientDTO>();
        public List<KeyValuePair<string, List<RecipientListDTO>>> RecipientLists = new List<KeyValuePair<string, List<RecipientListDTO>>>();
        public Dictionary<int, BulkEmailListDTO> MailingLists = new Dictionary<int, BulkEmailListDTO>();
        public List<CompanyDTO> Companies = new List<CompanyDTO>();
        public Dictionary<int, List<EmployeeDTO>> Employees = new Dictionary<int, List<EmployeeDTO>>();
        public Dictionary<int, List<ContactPersonDTO>> ContactPersons = new Dictionary<int, List<ContactPersonDTO>>();
        public Dictionary<string, ERPDocumentDTO> Documents = new Dictionary<string, ERPDocumentDTO>();

        /// <summary>Each recipient call as (call, id, e-mail addresses sent).</summary>
        public List<(string Call, int Id, string[] Emails)> RecipientCalls = new List<(string, int, string[])>();
        public List<BulkEmailListDTO> SavedLists = new List<BulkEmailListDTO>();
        public List<(string From, string To)> TestMails = new List<(string, string)>();
        public int NextId = 40;

        public Task<BulkEmailCampaignDTO> GetCampaign(int campaignID) =>
            Task.FromResult(Campaigns.TryGetValue(campaignID, out var c) ? c : null);

        public Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO campaign)
        {
            if (campaign.ID <= 0)
                campaign.ID = NextId++;
            Campaigns[campaign.ID] = campaign;
            return Task.FromResult(campaign.ID);
        }

        private Task<ResponseResultDTO<bool>> Record(string call, int id, IEnumerable<BulkEmailRecipientDTO> recipients)
        {
            RecipientCalls.Add((call, id, recipients.Select(x => x.ContactPersonEmailAddress).ToArray()));
            return Task.FromResult(new ResponseResultDTO<bool> { Result = true });
        }

        public Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> receipients) => Record("Send", campaignID, receipients);
        public Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID, List<BulkEmailRecipientDTO> recipients) => Record("Save", campaignID, recipients);
        public Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients) => Record("Delete", campaignID, recipients);

        public Task<List<BulkEmailRecipientDTO>> GetAlreadySentRecipients(int campaignID) =>
            Task.FromResult(CampaignRecipients.Where(x => x.CampaignID == campaignID && x.SentDate != null).ToList());

        public Task<List<BulkEmailRecipientDTO>> GetNotSentRecipients(int campaignID) =>
            Task.FromResult(CampaignRecipients.Where(x => x.CampaignID == campaignID && x.SentDate == null).ToList());

        public Task<List<KeyValuePair<string, List<RecipientListDTO>>>> GetRecipientLists() => Task.FromResult(RecipientLists);

        public Task<ErpResponseDTO<int>> SendTestQmail(string emailFrom, string emailTo)
        {
            TestMails.Add((emailFrom, emailTo));
            return Task.FromResult(new ErpResponseDTO<int>(TestMails.Count));
        }

        public Task<BulkEmailListDTO> GetMailingList(int mailingListID) =>
            Task.FromResult(MailingLists.TryGetValue(mailingListID, out var l) ? l : null);

        public Task<List<BulkEmailListDTO>> GetMailingLists() => Task.FromResult(MailingLists.Values.ToList());

        public Task<int> CreateOrUpdateList(BulkEmailListDTO mailingList)
        {
            SavedLists.Add(new BulkEmailListDTO
            {
                ID = mailingList.ID, Name = mailingList.Name, Description = mailingList.Description, WLOperatorID = mailingList.WLOperatorID,
                CreatedUser = mailingList.CreatedUser, LastEditUser = mailingList.LastEditUser
            });
            int id = mailingList.ID > 0 ? mailingList.ID : NextId++;
            MailingLists[id] = mailingList;
            return Task.FromResult(id);
        }

        public Task<bool> RemoveList(int mailingListID) => Task.FromResult(MailingLists.Remove(mailingListID));

        private Task<bool> Record(string call, int id, IEnumerable<RecipientListDTO> recipients)
        {
            RecipientCalls.Add((call, id, recipients.Select(x => x.ContactPersonEmailAddress).ToArray()));
            return Task.FromResult(true);
        }

        public Task<bool> CreateOrUpdateRecipients(int mailingListID, List<RecipientListDTO> recipients) => Record("SaveList", mailingListID, recipients);
        public Task<bool> RemoveRecipients(int mailingListID, List<RecipientListDTO> recipients) => Record("RemoveList", mailingListID, recipients);

        public Task<List<CompanyDTO>> GetCompanies(int wlOperatorId, bool showClosed) => GetActiveCompanies(wlOperatorId);
        public Task<List<CompanyDTO>> GetActiveCompanies(int wloperatorID) => Task.FromResult(Companies.Where(x => x.WLOperatorID == wloperatorID).ToList());
        public Task<List<EmployeeDTO>> GetActiveEmployees(int companyID) => Task.FromResult(Employees.TryGetValue(companyID, out var e) ? e : new List<EmployeeDTO>());
        public Task<List<ContactPersonDTO>> GetContactPersons(int companyID) => Task.FromResult(ContactPersons.TryGetValue(companyID, out var c) ? c : new List<ContactPersonDTO>());
        public Task<List<CompanyLocationDTO>> GetCompanyLocations(int companyID) => Task.FromResult(new List<CompanyLocationDTO>());

        public Task<ERPDocumentDTO> GetERPDocument(int documentID, int wloperatorID, string language) =>
            Task.FromResult(Documents.TryGetValue($"{documentID}/{wloperatorID}/{language}", out var d) ? d : null);

        public Task<List<StandardTextDTO>> GetStandardTexts() => Task.FromResult(new List<StandardTextDTO>());
    }

    internal class TestUser : IUser
    {
        public string DisplayName { get; set; } = "Jane Doe";
        public string PhoneNumber { get; set; } = "12345678";
        public string EmailAdress { get; set; } = "jane@operator.example";
    }

    internal class Recorder<T> : IHandle<T>
    {
        public List<T> Received = new List<T>();
        public void Handle(T message) => Received.Add(message);
    }

    internal static class BulkSetup
    {
        public const int Operator = 7;

        public static IConfiguration Configuration() => new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["wloperatorID"] = Operator.ToString() })
            .Build();

        public static CampaignManager Manager(ErpFake erp) => new CampaignManager(erp, erp, erp, erp);

        public static BulkMailingViewModel Campaign(ErpFake erp, IEventAggregator events, IUser user = null)
        {
            var manager = Manager(erp);
            user = user ?? new TestUser();
            return new BulkMailingViewModel(events, manager,
                new BulkMailContentViewModel(events, null, user, new StandardTextViewModel(null, null)),
                new ReceiversViewModel(events, manager, Configuration()),
                new VariablesViewModel(events, manager),
                Configuration(), user);
        }

        public static BulkMailingRecipientListsViewModel MailingList(ErpFake erp, IUser user) =>
            new BulkMailingRecipientListsViewModel(new EventAggregator(), Manager(erp), Configuration(), user);

        /// <summary>What the view does once it has loaded: the screen's OnViewLoaded runs.</summary>
        public static void ViewLoaded(Screen screen) =>
            typeof(Screen).GetMethod("ViewLoaded", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { null });
    }
}
