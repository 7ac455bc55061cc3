using SetVariables.Presentations;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace SetVariables.Interfaces
{
    /// <summary>
    /// Opens the set variable dialogs for the list view model.
    /// </summary>
    public interface ISetVariableDialog
    {
        /// <summary>
        /// Edits the given variable in place; the result tells how the dialog was closed.
        /// </summary>
        Task<DialogResult<SetVariableModel>> ShowEditSetVariable(SetVariableModel setVariableModel, string title, Theme theme);

        void ShowSetVariableHistory(int companyId, int setVariableId, string title);
    }
}
