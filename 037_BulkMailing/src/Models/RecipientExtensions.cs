using ErpService.Contracts.DTO;

namespace BulkMailing.Models
{
    /// <summary>
    /// Converts between the screens' <see cref="Recipient"/> and the ERP service's recipient rows.
    /// </summary>
    public static class RecipientExtensions
    {
        /// <summary>
        /// A mailing list entry as a recipient; it belongs to no campaign yet.
        /// </summary>
        public static Recipient ToModel(this RecipientListDTO recipient)
        {
            return new Recipient
            {
                Name = recipient.ContactPersonName,
                Email = recipient.ContactPersonEmailAddress,
                CompanyID = recipient.CompanyID,
                CompanyName = recipient.CompanyName,
                EmployeeID = recipient.EmployeeID
            };
        }

        /// <summary>
        /// A recipient as a mailing list entry.
        /// </summary>
        public static RecipientListDTO ToModel(this Recipient recipient)
        {
            return new RecipientListDTO
            {
                ContactPersonName = recipient.Name,
                ContactPersonEmailAddress = recipient.Email,
                CompanyID = recipient.CompanyID,
                CompanyName = recipient.CompanyName,
                EmployeeID = recipient.EmployeeID
            };
        }

        /// <summary>
        /// A campaign recipient row, with its send state, as a recipient.
        /// </summary>
        public static Recipient ToModel(this BulkEmailRecipientDTO recipient)
        {
            return new Recipient
            {
                ID = recipient.ID,
                BulkCampaignID = recipient.CampaignID,
                Name = recipient.ContactPersonName,
                Email = recipient.ContactPersonEmailAddress,
                CompanyID = recipient.CompanyID,
                CompanyName = recipient.CompanyName,
                Selected = recipient.Selected,
                Status = recipient.Status,
                SentTime = recipient.SentDate
            };
        }
    }
}
