/*
 * Declares asynchronous mailing-list maintenance: reading one or all lists, creating, updating or
 * removing a list, and adding or removing recipients.
 */
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.MailingListAPI
{
    public interface IMailingListClient
    {
        Task<BulkEmailListDTO> GetMailingList(int mailingListID);
        Task<List<BulkEmailListDTO>> GetMailingLists();
        /// <summary>
        /// CreateOrUpdateList returns an int, while the removal and recipient calls return a bool.
        /// </summary>
        Task<int> CreateOrUpdateList(BulkEmailListDTO mailingList);
        Task<bool> RemoveList(int mailingListID);
        Task<bool> CreateOrUpdateRecipients(int mailingListID, List<RecipientListDTO> recipients);
        Task<bool> RemoveRecipients(int mailingListID, List<RecipientListDTO> recipients);
    }
}
