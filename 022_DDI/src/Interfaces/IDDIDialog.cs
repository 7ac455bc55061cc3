/*
 * Move and edit are awaited and hand back a typed result, and history returns nothing. GroupUpdate
 * runs synchronously, using a DDI service passed in by the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DDI.DialogResults;
using Telerik.Windows.Controls;

namespace DDI.Interfaces
{
    /// <summary>
    /// Opens the DDI dialogs: move, edit, history and group update.
    /// </summary>
    public interface IDDIDialog
    {
        Task<DialogResult<MoveDDIResult>> ShowMoveDDI(List<int> ddiIDs, string title = null);
        Task<DialogResult<Presentation.DisplayDDI>> ShowEditDDI(Presentation.DisplayDDI value, string title, Theme theme);
        void ShowDDIHistory(int companyID, int ddiID, string title);
        DialogResult GroupUpdate(List<Presentation.DisplayDDI> DDIs, List<Presentation.Company> companies, IDDIService dDIService);
    }
}
