/*
 * Holds the editable notification flags and email that UpdateSettings posts as JSON.
 */
namespace jalvoTra.Voicemail
{
    public class MailboxOptionsDTO
    {
        public bool NewMessagesEmail { get; set; }
        public bool NewMessageSMS { get; set; }
        public bool MissedCallSMS { get; set; }
        public string UserEmail { get; set; }
    }
}
