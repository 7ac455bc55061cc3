// Stand-in for Telerik.WinControls.PopupManager (Telerik UI for WinForms): keeps the popups (drop-down
// menus) that are open, so they can all be closed at once, e.g. when the application loses focus.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    public class PopupManager
    {
        private readonly List<ToolStripDropDown> popups = new List<ToolStripDropDown>();

        public static PopupManager Default { get; } = new PopupManager();

        /// <summary>Whether any popup is open.</summary>
        public bool ContainsPopups => popups.Any(p => p.Visible);

        internal void AddPopup(ToolStripDropDown popup)
        {
            if (!popups.Contains(popup)) popups.Add(popup);
        }

        internal void RemovePopup(ToolStripDropDown popup) => popups.Remove(popup);

        /// <summary>Closes every open popup.</summary>
        public void CloseAll(RadPopupCloseReason reason)
        {
            var close = reason == RadPopupCloseReason.Keyboard ? ToolStripDropDownCloseReason.Keyboard
                : reason == RadPopupCloseReason.AppFocusChange ? ToolStripDropDownCloseReason.AppFocusChange
                : reason == RadPopupCloseReason.Mouse ? ToolStripDropDownCloseReason.AppClicked
                : ToolStripDropDownCloseReason.CloseCalled;
            foreach (var popup in popups.ToList())
            {
                if (!popup.IsDisposed && popup.Visible) popup.Close(close);
                popups.Remove(popup);
            }
        }
    }
}
