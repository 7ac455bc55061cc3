using System.Collections.Generic;

namespace Events
{
    /// <summary>A filter set in the shell: the column it applies to and the values checked for it.</summary>
    public class FilteringEvent
    {
        public FilteringEvent()
        {
        }

        public FilteringEvent(string columnName, List<string> values)
        {
            ColumnName = columnName;
            Values = values;
        }

        public string ColumnName { get; set; }

        public List<string> Values { get; set; }
    }
}
