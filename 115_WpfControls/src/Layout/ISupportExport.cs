using Events.Enums;

namespace WpfControls.Layout
{
    /// <summary>
    /// Interface for programs that support data export.
    /// </summary>
    public interface ISupportExport
    {
        /// <summary>
        /// grouping tells the export whether to include grid grouping.
        /// </summary>
        void ExportData(ExportDataFormat format, bool grouping);
    }
}
