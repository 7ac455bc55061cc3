/*
 * Passes each bulk mailing call straight to one of four API clients. Campaigns and their
 * recipients go to the campaign client, mailing lists to the mailing list client, companies and
 * contacts to the company client, and documents to the ERP document client. The only work done
 * here is turning recipient DTOs into Recipient models for the two read calls and copying the tag
 * list. No state is shared apart from the injected clients, and the calls need no particular
 * order.
 */
using ApiClients.CampaignAPI;
using ApiClients.CompanyAPI;
using ApiClients.ErpDocumentAPI;
using ApiClients.MailingListAPI;
using BulkMailing.Models;
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BulkMailing
{
    /// <summary>
    /// Gathers the ERP service clients the bulk mailing screens use behind one interface; campaign
    /// recipients are handed to the screens as <see cref="Recipient"/> models.
    /// </summary>
    public class CampaignManager : ICampaignManager
    {
        /// <summary>
        /// One tag per recipient field sent with each mail (<see cref="BulkEmailRecipientDTO"/>).
        /// </summary>
        private readonly List<string> tags = new List<string>
        {
            "<%ContactPersonName%>",
            "<%ContactPersonEmailAddress%>",
            "<%CompanyName%>"
        };

        /// <summary>
        /// The constructor stores the injected clients without checking them, so a null client
        /// fails only when a method that uses it is called.
        /// </summary>
        private readonly ICampaignClient campaignClient;
        private readonly IMailingListClient mailingListClient;
        private readonly IERPCompanyClient companyClient;
        private readonly IErpDocumentClient erpDocumentClient;

        public CampaignManager(ICampaignClient campaignClient, IMailingListClient mailingListClient, IERPCompanyClient companyClient, IErpDocumentClient erpDocumentClient)
        {
            this.campaignClient = campaignClient;
            this.mailingListClient = mailingListClient;
            this.companyClient = companyClient;
            this.erpDocumentClient = erpDocumentClient;
        }

        /// <summary>
        /// The client's task is returned without an await, so any exception surfaces at the
        /// caller's await and not here.
        /// </summary>
        public Task<BulkEmailCampaignDTO> LoadCampaign(int campaignID)
        {
            return campaignClient.GetCampaign(campaignID);
        }

        public Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO bulkEmailCampaign)
        {
            return campaignClient.CreateOrUpdateCampaign(bulkEmailCampaign);
        }

        public async Task<List<Recipient>> GetAlreadySentRecipients(int campaignID)
        {
            List<BulkEmailRecipientDTO> recipients = await campaignClient.GetAlreadySentRecipients(campaignID);
            // The null-conditional returns null when the client returns null, and an empty list
            // gives an empty list. Otherwise each DTO passes through ToModel, keeping the client's
            // order.
            return recipients?.Select(x => x.ToModel()).ToList();
        }

        public async Task<List<Recipient>> GetNotSentRecipients(int campaignID)
        {
            List<BulkEmailRecipientDTO> recipients = await campaignClient.GetNotSentRecipients(campaignID);
            // Uses the same mapping as the already-sent read: null stays null, otherwise there is
            // one Recipient per DTO.
            return recipients?.Select(x => x.ToModel()).ToList();
        }

        /// <summary>
        /// Save, delete and send take DTOs, not Recipient models, so callers holding models must
        /// convert them back first.
        /// </summary>
        public Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID, List<BulkEmailRecipientDTO> recipients)
        {
            return campaignClient.SaveRecipientsToSend(campaignID, recipients);
        }

        public Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients)
        {
            return campaignClient.DeleteSavedUnsentRecipients(campaignID, recipients);
        }

        public Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> recipients)
        {
            return campaignClient.SendBulkMail(campaignID, recipients);
        }

        public Task<ErpResponseDTO<int>> SendTestQmail(string emailFrom, string emailTo)
        {
            return campaignClient.SendTestQmail(emailFrom, emailTo);
        }

        /// <summary>
        /// Each pair groups recipient lists under a string key, in the form the campaign client
        /// returns them.
        /// </summary>
        public Task<List<KeyValuePair<string, List<RecipientListDTO>>>> GetRecipientLists()
        {
            return campaignClient.GetRecipientLists();
        }

        public Task<BulkEmailListDTO> GetBulkMailingList(int mailingListID)
        {
            return mailingListClient.GetMailingList(mailingListID);
        }

        public Task<int> CreateOrUpdateBulkList(BulkEmailListDTO mailingList)
        {
            return mailingListClient.CreateOrUpdateList(mailingList);
        }

        public Task<bool> RemoveBulkList(int mailingListID)
        {
            return mailingListClient.RemoveList(mailingListID);
        }

        public Task<bool> CreateOrUpdateMailingRecipients(int mailingListID, List<RecipientListDTO> recipients)
        {
            return mailingListClient.CreateOrUpdateRecipients(mailingListID, recipients);
        }

        public Task<bool> RemoveMailingRecipients(int mailingListID, List<RecipientListDTO> recipients)
        {
            return mailingListClient.RemoveRecipients(mailingListID, recipients);
        }

        /// <summary>
        /// Active companies are filtered by operator id, while employees and contact persons are
        /// filtered by company id.
        /// </summary>
        public Task<List<CompanyDTO>> GetActiveCompanies(int wlOperatorID)
        {
            return companyClient.GetActiveCompanies(wlOperatorID);
        }

        public Task<List<EmployeeDTO>> GetActiveEmployees(int companyID)
        {
            return companyClient.GetActiveEmployees(companyID);
        }

        public Task<List<ContactPersonDTO>> GetContactPersons(int companyID)
        {
            return companyClient.GetContactPersons(companyID);
        }

        public Task<ERPDocumentDTO> GetErpDocument(int documentID, int wlOperatorID, string language)
        {
            return erpDocumentClient.GetERPDocument(documentID, wlOperatorID, language);
        }

        public List<string> GetTagList()
        {
            // ToList returns a new list, so a caller who adds or removes tags leaves the field's
            // three entries unchanged for later calls.
            return tags.ToList();
        }
    }
}
