/*
 * Carries one voicemail mailbox as GetMailboxes returns it: identity, contact, notification flags,
 * PIN and block dates, greeting flags and message counts. MailboxPresenter turns it into display
 * values, and when the nullable dates are absent it shows an empty PIN text or no block icon.
 */
using System;

namespace jalvoTra.Voicemail
{
    public class MailboxDTO
    {
        public string MailboxID { get; set; }
        public bool PinSet { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
        public bool MissedCallSMS { get; set; }
        public bool NewMessageSMS { get; set; }
        public bool NewMessagesEmail { get; set; }
        public DateTime? PinChangedDate { get; set; }
        public string PinChangedSource { get; set; }
        public DateTime? BlockedDate { get; set; }
        public DateTime Created { get; set; }
        public bool HasBusyMessage { get; set; }
        public bool HasUnavailableMessage { get; set; }
        public bool HasTempMessage { get; set; }
        public int NewMessages { get; set; }
        public int OldMessages { get; set; }
    }
}
