/*
 * Contract between a host and an edit view model: it raises events to refresh, close, retitle or
 * report loading. It receives four view hooks for layout, export, expansion and translation, and
 * exposes translate, load and save calls.
 */
using System.Threading.Tasks;

namespace WpfControls.Interfaces
{
    /// <summary>
    /// Base interface for detail (edit/entry) view models.
    /// </summary>
    public interface IBaseDetailViewModel
    {
        event global::Events.Delegates.RefreshProgramDelegates.RefreshProgramByViewModelHandler RefreshProgramByViewModelEvent;
        event global::Events.Delegates.ProgramDelegates.CloseProgramHandler CloseProgramEvent;
        event global::Events.Delegates.ProgramDelegates.ChangeProgramTextHandler ChangeProgramTextEvent;
        event global::Events.Delegates.ProgramDelegates.ShowLoadedHandler ShowLoadedEvent;

        Layout.ISupportLayout LayoutView { get; set; }
        Layout.ISupportExport ExportView { get; set; }
        Layout.IExpandable ExpandView { get; set; }
        Layout.ITranslateView TranslateView { get; set; }

        void SetProgramDefinition(ProgramDefinition programDefinition);
        void Translate();
        Task<bool> SaveData();
        Task LoadData();
        /// <summary>
        /// Takes the program and company ids once loading has completed.
        /// </summary>
        Task HandleLoadCompleted(int programId, int companyId);
    }
}
