using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls;

namespace jalvoTra
{
    /// <summary>
    /// The main window's keyboard shortcuts (Ctrl+F5 and the like): the shortcuts it was given,
    /// kept until the window closes and disposes it.
    /// </summary>
    public class MyShortcutProvider : System.IDisposable
    {
        public List<RadShortcut> Shortcuts { get; } = new List<RadShortcut>();

        public void Dispose()
        {
            Shortcuts.Clear();
        }
    }
}
