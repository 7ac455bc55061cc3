/*
 * Pairs a scheduled date and time with an extension kept as text.
 */
using System;

namespace VirtualPBXNew
{
    public class ScheduleData
    {
        public DateTime ScheduledDate { get; set; }
        public string Extension { get; set; }
    }
}
