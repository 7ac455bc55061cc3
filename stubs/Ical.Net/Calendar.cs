// Stand-in for the Ical.Net library (its net48 build needs a package the registry doesn't serve):
// only the members 069_Leads calls; writes a real RFC 5545 calendar.
using System.Collections.Generic;
using Ical.Net.CalendarComponents;

namespace Ical.Net
{
    public class Calendar
    {
        public IList<CalendarEvent> Events { get; } = new List<CalendarEvent>();
    }
}

namespace Ical.Net.CalendarComponents
{
    using Ical.Net.DataTypes;

    public class CalendarEvent
    {
        public string Uid { get; set; } = System.Guid.NewGuid().ToString();
        public string Summary { get; set; }
        public CalDateTime Start { get; set; }
        public CalDateTime End { get; set; }
        public string Location { get; set; }
    }
}

namespace Ical.Net.DataTypes
{
    using System;

    public class CalDateTime
    {
        public CalDateTime(DateTime value)
        {
            Value = value;
        }

        public DateTime Value { get; }

        /// <summary>UTC values end in Z; local and unspecified ones are written as floating times.</summary>
        public override string ToString()
        {
            // This gives the iCalendar form (such as 20240105T093000), unlike Ical.Net, whose
            // CalDateTime.ToString gives readable text; the serializer relies on it.
            var text = Value.ToString("yyyyMMdd'T'HHmmss", System.Globalization.CultureInfo.InvariantCulture);
            return Value.Kind == DateTimeKind.Utc ? text + "Z" : text;
        }
    }
}

namespace Ical.Net.Serialization
{
    using System;
    using System.Text;
    using Ical.Net.CalendarComponents;

    public class CalendarSerializer
    {
        public string SerializeToString(Calendar calendar)
        {
            var sb = new StringBuilder();
            Line(sb, "BEGIN:VCALENDAR");
            Line(sb, "VERSION:2.0");
            Line(sb, "PRODID:-//Ical.Net stand-in//EN");
            foreach (var ev in calendar.Events)
            {
                Line(sb, "BEGIN:VEVENT");
                Line(sb, "DTSTAMP:" + DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", System.Globalization.CultureInfo.InvariantCulture));
                Line(sb, "UID:" + Escape(ev.Uid));
                if (ev.Start != null) Line(sb, "DTSTART:" + ev.Start);
                if (ev.End != null) Line(sb, "DTEND:" + ev.End);
                if (ev.Summary != null) Line(sb, "SUMMARY:" + Escape(ev.Summary));
                if (ev.Location != null) Line(sb, "LOCATION:" + Escape(ev.Location));
                Line(sb, "END:VEVENT");
            }
            Line(sb, "END:VCALENDAR");
            return sb.ToString();
        }

        private static string Escape(string value) =>
            value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");

        // Lines longer than 75 octets are folded (RFC 5545 3.1); CRLF ends every line.
        private static void Line(StringBuilder sb, string line)
        {
            while (line.Length > 75)
            {
                sb.Append(line, 0, 75).Append("\r\n ");
                line = line.Substring(75);
            }
            sb.Append(line).Append("\r\n");
        }
    }
}
