using BulkMailing.Models;
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BulkMailing
{
    /// <summary>
    /// What the bulk mailing screens ask of the ERP service: campaigns and their recipients,
    /// mailing lists, companies with their employees and contact persons, the default template,
    /// the template tags and a test mail.
    /// </summary>
    public interface ICampaignManager
    {
        Task<BulkEmailCampaignDTO> LoadCampaign(int campaignID);
        Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO bulkEmailCampaign);
        Task<List<Recipient>> GetAlreadySentRecipients(int campaignID);
        Task<List<Recipient>> GetNotSentRecipients(int campaignID);
        Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID, List<BulkEmailRecipientDTO> recipients);
        Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients);
        Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> recipients);
        Task<ErpResponseDTO<int>> SendTestQmail(string emailFrom, string emailTo);
        Task<List<KeyValuePair<string, List<RecipientListDTO>>>> GetRecipientLists();

        Task<BulkEmailListDTO> GetBulkMailingList(int mailingListID);
        Task<int> CreateOrUpdateBulkList(BulkEmailListDTO mailingList);
        Task<bool> RemoveBulkList(int mailingListID);
        Task<bool> CreateOrUpdateMailingRecipients(int mailingListID, List<RecipientListDTO> recipients);
        Task<bool> RemoveMailingRecipients(int mailingListID, List<RecipientListDTO> recipients);

        Task<List<CompanyDTO>> GetActiveCompanies(int wlOperatorID);
        Task<List<EmployeeDTO>> GetActiveEmployees(int companyID);
        Task<List<ContactPersonDTO>> GetContactPersons(int companyID);

        Task<ERPDocumentDTO> GetErpDocument(int documentID, int wlOperatorID, string language);

        /// <summary>
        /// The placeholder tags a campaign mail can use; each is filled per recipient when sent.
        /// </summary>
        List<string> GetTagList();
    }
}
