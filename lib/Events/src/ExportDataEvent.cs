using Events.Enums;

namespace Events
{
    /// <summary>Asks the list to export its rows in ExportFormat, keeping the grouping when Grouping is true.</summary>
    public class ExportDataEvent
    {
        public ExportDataEvent(ExportDataFormat exportFormat, bool grouping)
        {
            ExportFormat = exportFormat;
            Grouping = grouping;
        }

        public ExportDataFormat ExportFormat { get; }

        public bool Grouping { get; }
    }
}
