/*
 * Holds the note feature's two static helpers: one builds the docked Notes tool window and one
 * reads the notes of one program and record from jalvoTraNotes. `ERPNoteController` uses the
 * reader to fill its cache and to get an empty-table layout.
 */
using System.Data;
using Telerik.WinControls.UI.Docking;
using Translations;

namespace jalvoTra.ERPNote
{
    public class ERPNoteHelper
    {
        public static ToolWindow CreateERPNoteToolWindow(RadDock radDock)
        {
            ToolWindow erpNoteToolWindow = new ToolWindow()
            {
                Text = Translation.GetTranslation("Notes"),
                Name = "ERPNote",
                Image = Properties.Resources.ERPNote,
                AllowedDockState = AllowedDockState.Docked | AllowedDockState.TabbedDocument | AllowedDockState.AutoHide | AllowedDockState.Floating,
                Height = 550,
                Width = 300,
            };

            // Any exception from docking is swallowed, and the window is still set to auto-hide
            // and returned.
            try
            {
                radDock.DockWindow(erpNoteToolWindow, DockPosition.Left);
            }
            catch { }

            erpNoteToolWindow.AutoHide();

            return erpNoteToolWindow;
        }



        public static DataTable GetERPNotes(int programId,int recordId)
        {
            // The query is parameterized, reads with NOLOCK and orders rows by LastEdit, newest
            // first.
            string query = @"SELECT * FROM jalvoTraNotes WITH (NOLOCK) 
                              WHERE  jalvoTraID =@jalvoTraID AND RecordID=@RecordID ORDER BY LastEdit DESC ";


            return MDIMain.GetDataTable(query, "@jalvoTraID", "@RecordID", programId, recordId);
        }
    }
}
