/*
 * Names one mail list that the user can pick; the receivers screen fills in only Name.
 */
namespace BulkMailing.Models
{
    public class MailListItem
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
