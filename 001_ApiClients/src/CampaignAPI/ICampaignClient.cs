/*
 * Contract for ERP campaign calls: loading and saving a bulk e-mail campaign, queueing mail,
 * saving, deleting and listing sent and unsent recipients, listing recipient lists, and sending a
 * test mail.
 */
using ErpService.Contracts.DTO;

namespace ApiClients.CampaignAPI
{
    public interface ICampaignClient
    {
        Task<BulkEmailCampaignDTO> GetCampaign(int campaignID);
        /// <summary>
        /// Returns only the int result, without the status and reason that the ResponseResultDTO
        /// members expose.
        /// </summary>
        Task<int> CreateOrUpdateCampaign(BulkEmailCampaignDTO bulkEmailCampaign);
        Task<ResponseResultDTO<bool>> SendBulkMail(int campaignID, List<BulkEmailRecipientDTO> receipients);
        Task<ResponseResultDTO<bool>> SaveRecipientsToSend(int campaignID, List<BulkEmailRecipientDTO> recipients);
        Task<ResponseResultDTO<bool>> DeleteSavedUnsentRecipients(int campaignID, List<BulkEmailRecipientDTO> recipients);
        Task<List<BulkEmailRecipientDTO>> GetAlreadySentRecipients(int campaignID);
        Task<List<BulkEmailRecipientDTO>> GetNotSentRecipients(int campaignID);
        Task<List<KeyValuePair<string, List<RecipientListDTO>>>> GetRecipientLists();
        Task<ErpResponseDTO<int>> SendTestQmail(string emailFrom, string emailTo);
    }
}
