using System.Windows.Forms;

namespace jalvoTra
{
    public partial class RadMain
    {
        /// <summary>
        /// Runs the shell's shortcut for a key pressed in a child window, as the main window's own
        /// key handling does: F5 refreshes, Ctrl+S saves, Ctrl+Shift+S saves and closes, Ctrl+N
        /// adds and Ctrl+P prints. False for any other key.
        /// </summary>
        internal bool ProcessShortcut(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F5:
                    RadBtnRefresh_Click(null, null);
                    return true;
                case Keys.Control | Keys.S:
                    RadBtnSave_Click(null, null);
                    return true;
                case Keys.Control | Keys.Shift | Keys.S:
                    SaveAndClose();
                    return true;
                case Keys.Control | Keys.N:
                    RadBtnNew_Click(null, null);
                    return true;
                case Keys.Control | Keys.P:
                    RadBtnPrint_Click(null, null);
                    return true;
                default:
                    return false;
            }
        }
    }
}
