/*
 * Handles a table editor's context-menu opening, its update-table form, and new-program creation,
 * the last returning a bool.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;



namespace jalvoTra
{
    public interface ITableEditEventHandler
    {
        void ContextMenuOpening(RadTableEdit table, ContextMenuOpeningEventArgs e);
        void ShowUpdateTableForm(Rad3Program currentProgram);
        bool OnNewProgram(WebOrderModel.MyjalvoTraSystem program);
    }
}
