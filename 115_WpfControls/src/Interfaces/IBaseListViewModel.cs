/*
 * Contract a list host drives on a grid view model: it receives the same four view hooks as the
 * detail contract and raises property-change and search events. It is called for company, language
 * and theme changes, search, refresh, filtering, export and grid display toggles.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Events.Enums;

namespace WpfControls.Interfaces
{
    /// <summary>
    /// Base interface for list (grid) view models.
    /// </summary>
    public interface IBaseListViewModel
    {
        event PropertyChangedEventHandler PropertyChanged;
        event global::Events.Delegates.ProgramDelegates.SearchChangedHandler SearchChanged;

        Layout.ISupportLayout LayoutView { get; set; }
        Layout.ISupportExport ExportView { get; set; }
        Layout.IExpandable ExpandView { get; set; }
        Layout.ITranslateView TranslateView { get; set; }

        void SetProgramDefinition(ProgramDefinition programDefinition);
        void Translate();
        void ViewLoaded();
        Task<bool> SaveData();
        Task LoadData();
        Task HandleChangeCompany(int companyId);
        void HandleSearch(string text);
        /// <summary>
        /// Date bounds are optional and default to null, so callers may refresh with only a reason
        /// and a company.
        /// </summary>
        Task HandleRefresh(RefreshReason refreshReason, int companyId, System.DateTime? fromDate = null, System.DateTime? toDate = null);
        void HandleNewEvent();
        void HandleLanguageChanged(string language);
        /// <summary>
        /// Receives a column name with the list of values to filter that column on.
        /// </summary>
        void HandleFiltering(string columnName, System.Collections.Generic.List<string> values);
        void HandleExpand(bool toggle);
        void HandleThemeChanged(string themeName);
        void HandleShowGroupPanel();
        void HandleShowRowCount();
        void HandleExportData(ExportDataFormat format, bool grouping);
        Task HandleLoadCompleted(int programId, int companyId);
    }
}
