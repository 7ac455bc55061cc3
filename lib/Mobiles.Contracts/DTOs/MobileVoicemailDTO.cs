/*
 * Holds voicemail settings: a Language string and five booleans (new-message SMS and email,
 * missed-call SMS, SayCID, Envelope), all false by default.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class MobileVoicemailDTO
    {
        public virtual string Language { get; set; }
        public virtual bool NewMessageSMS { get; set; }
        public virtual bool NewMessageEmail { get; set; }
        public virtual bool MissedCallSMS { get; set; }
        public virtual bool SayCID { get; set; }
        public virtual bool Envelope { get; set; }
    }
}
