// Stand-in for Telerik's WinForms controls: RadScrollablePanel.VerticalScrollbar.PerformScrollTo (the stand-in's
// VerticalScrollbar is the panel's WinForms VScrollProperties, so the member is given as an extension).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public static class ScrollBarPerformScrollTo
    {
        /// <summary>Scrolls the panel vertically so the given position (its Y) is at the top, within the scroll range.</summary>
        public static void PerformScrollTo(this VScrollProperties scroll, Point position)
        {
            int max = Math.Max(scroll.Minimum, scroll.Maximum - scroll.LargeChange + 1);
            scroll.Value = Math.Min(Math.Max(position.Y, scroll.Minimum), max);
        }
    }
}
