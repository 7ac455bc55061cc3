using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace WpfWinforms
{
    /// <summary>
    /// An ElementHost that raises its KeyDown for the keys pressed inside its WPF content, which a
    /// plain ElementHost keeps to itself, so the hosting form's key handling (save, refresh, …)
    /// also works while the WPF view has the focus. A key a KeyDown handler marks handled goes no
    /// further.
    /// </summary>
    public class ElementHostWithKeyDown : ElementHost
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var e = new KeyEventArgs(keyData);
            OnKeyDown(e);
            if (e.Handled)
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
