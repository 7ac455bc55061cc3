/*
 * Copies an entry's event type and timestamp from a SecurityLogDTO into settable properties for
 * display.
 */
using System;

namespace jalvoTra.Voicemail
{
    class SecurityLogPresenter
    {
        public SecurityLogPresenter(SecurityLogDTO logDTO)
        {
            EventType = logDTO.EventType;
            Timestamp = logDTO.Timestamp;
        }
        public string EventType { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
